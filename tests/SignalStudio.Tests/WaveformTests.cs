/*
 * Tests how waveforms are built, sent and transformed. Waveforms are assembled from sample arrays
 * and marker bit arrays. They are downloaded over LAN to an in-process stub instrument that
 * records blocks and commands, and exported to a file whose text header and binary samples are
 * read back. Normalizing, clipping and frequency shifting are checked against hand-worked numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SignalStudio.Component;
using SignalStudio.Component.Engine;
using SignalStudio.ESG_C.Component;
using SignalStudio.ESG_C.Model;
using SignalStudio.IO;
using Stubs;
using Xunit;

namespace SignalStudio.Tests
{
	public class WaveformTests
	{
		/// <summary>
		/// Builds a bit array of the given length, with a 1 wherever the predicate is true and a 0
		/// elsewhere.
		/// </summary>
		private static DataBitArray Bits(int length, Func<int, bool> set)
		{
			DataBitArray bits = new DataBitArray(length);
			for (int i = 0; i < length; i++) bits[i] = set(i) ? 1 : 0;
			return bits;
		}

		/// <summary>
		/// Every sample is set in the ALC mask, statistics start empty and the sampling rate is 1
		/// MHz. Callers choose the markers, and null leaves a marker out.
		/// </summary>
		private static IQ_Waveform Waveform(Complex[] iq, DataBitArray marker1, DataBitArray marker2)
		{
			IQ_DATA data = new IQ_DATA();
			data.IQ = iq;
			data.Marker1 = marker1;
			data.Marker2 = marker2;
			data.ALCMask = Bits(iq.Length, i => true);
			data.WaveStatistics = new WaveStatistics();
			IQ_Waveform wave = new IQ_Waveform();
			wave.waveformData = data;
			wave.samplingRatio = 1000000;
			return wave;
		}

		private static Complex[] Samples()
		{
			// Magnitudes are 2, 1, √2 and about 0.559. The first sample is the peak, so peak
			// normalizing divides every sample by 2.
			return new[] { new Complex(2, 0), new Complex(0, -1), new Complex(1, 1), new Complex(-0.5, 0.25) };
		}

		[Fact]
		public void DownloadSendsSamplesMarkersAndHeader()
		{
			// Marker 1 is set on samples 0 and 2, and marker 2 on samples 2 and 3. In the marker
			// block, marker 1 is bit 0 and marker 2 is bit 1, which gives bytes 1, 0, 3, 2.
			IQ_Waveform wave = Waveform(Samples(), Bits(4, i => i % 2 == 0), Bits(4, i => i >= 2));
			Assert.True(wave.waveformData.applyNormalizePeak());
			ESG_C_Waveform esgWave = new ESG_C_Waveform("Test", wave);
			EsgProperty esg = new EsgProperty();
			esg.ArbSetting.Comment = "tone";

			Instrument instrument = new Instrument(Instrument.DEFAULT_IDN, Instrument.DEFAULT_OPT);
			// The LAN address below uses the port that Start returns. Stop in the finally block
			// shuts the stub down even when an assertion fails.
			int port = instrument.Start(0);
			try
			{
				DirectIO io = new DirectIO(DirectIO.ConnectionType.LAN, "localhost:" + port);
				Assert.True(esgWave.CreateScpiCommands(esg, 12).Send(io));
				// A query is answered once every command before it has been taken.
				new ScpiCommand("*OPC?").SendQuery(io);
				io.Close();

				byte[] samples = instrument.Block("WFM1:Test");
				Assert.Equal(new byte[] { 0x7f, 0xff, 0x00, 0x00, 0x00, 0x00, 0xc0, 0x00, 0x40, 0x00, 0x40, 0x00, 0xe0, 0x00, 0x10, 0x00 }, samples);
				Assert.Equal(new byte[] { 0x01, 0x00, 0x03, 0x02 }, instrument.Block("MKR1:Test"));
				double peak = wave.waveformData.WaveStatistics.Peak;
				double rms = wave.waveformData.WaveStatistics.RMS_Leveling;
				// The header command takes its arguments from the statistics left by normalizing.
				// The comment, the 100000000 rate and the 85.00 scaling lead the string.
				Assert.Contains(":RAD:ARB:HEAD:WRIT \"WFM1:Test\"," + esg.ArbSetting.GetHeaderArgString(peak, rms), instrument.Commands);
				Assert.StartsWith("\"tone\",100000000,85.00,NONE,M4,", esg.ArbSetting.GetHeaderArgString(peak, rms));
			}
			finally
			{
				instrument.Stop();
			}
		}

		[Fact]
		public void WaveformWithoutMarker1KeepsTheOtherMarkers()
		{
			IQ_Waveform wave = Waveform(Samples(), null, Bits(4, i => i == 1));
			wave.waveformData.applyNormalizePeak();
			ESG_C_Waveform esgWave = new ESG_C_Waveform("NoM1", wave);
			// With no marker 1, marker 2 still occupies bit 1. Its only set sample, index 1,
			// becomes 0x02.
			Assert.Equal(new byte[] { 0x00, 0x02, 0x00, 0x00 }, esgWave.MakerData);
		}

		/// <summary>
		/// Reads bytes one at a time up to each newline. Each line is split either at '=' or at the
		/// first space into key and value. On the DATA line it returns the header, with the reader
		/// left at the first sample byte. The caller owns and must dispose the reader.
		/// </summary>
		private static Dictionary<string, string> ReadExport(string file, out BinaryReader data)
		{
			Dictionary<string, string> header = new Dictionary<string, string>();
			data = new BinaryReader(File.OpenRead(file));
			StringBuilder line = new StringBuilder();
			while (true)
			{
				char c = (char)data.ReadByte();
				if (c != '\n') { line.Append(c); continue; }
				string text = line.ToString();
				line.Clear();
				if (text == "DATA") return header;
				int eq = text.IndexOf('=');
				header[eq == -1 ? text.Split(' ')[0] : text.Substring(0, eq)] = eq == -1 ? text.Split(' ')[1] : text.Substring(eq + 1);
			}
		}

		[Fact]
		public void ExportWritesHeaderSamplesAndMarkers()
		{
			string file = Path.GetTempFileName();
			IQ_Waveform wave = Waveform(Samples(), Bits(4, i => i == 0), Bits(4, i => i == 3));
			wave.waveformData.applyNormalizePeak();
			EsgProperty esg = new EsgProperty("Test", 2000000000M, -20, PhasePolarity.Type.NORMAL);
			esg.ArbSetting.Marker2_Polarity.Value = Polarity.Type.NEGATIVE;
			esg.ArbSetting.IqModulationFitler.Value = ArbIqModFilter.Type.F40MHz;
			Assert.True(new ESG_C_Waveform("Test").ExportWaveformData(file, wave, esg, 12));

			BinaryReader data;
			Dictionary<string, string> header = ReadExport(file, out data);
			using (data)
			{
				Assert.Equal("WT12", header["WAVEFORM"]);
				Assert.Equal("2000000000", header["FREQ"]);
				Assert.Equal("100000000", header["RATE"]);
				Assert.Equal("85", header["SCAL"]);
				Assert.Equal("40000000", header["MOD_FILTER"]);
				Assert.Equal("-2", header["OUTPUT_FILTER"]);
				Assert.Equal("3", header["PULSE_ROUTING"]);
				Assert.Equal("0", header["MARKER1_POLARITY"]);
				Assert.Equal("1", header["MARKER2_POLARITY"]);
				Assert.Equal("1", header["PEAK"]);
				Assert.Equal("2", header["MARKERS"]);
				Complex[] iq = wave.waveformData.IQ;
				// Each exported sample is two doubles (I, Q) followed by one byte per marker.
				// Marker 1 is set only on sample 0 and marker 2 only on sample 3.
				byte[][] markers = { new byte[] { 1, 0 }, new byte[] { 0, 0 }, new byte[] { 0, 0 }, new byte[] { 0, 1 } };
				for (int i = 0; i < 4; i++)
				{
					Assert.Equal(iq[i].Re, data.ReadDouble());
					Assert.Equal(iq[i].Im, data.ReadDouble());
					Assert.Equal(markers[i], data.ReadBytes(2));
				}
				// The data section ends exactly after the fourth sample, with nothing trailing.
				Assert.Equal(data.BaseStream.Length, data.BaseStream.Position);
			}
			File.Delete(file);
		}

		[Fact]
		public void ExportOneSamplePastAChunkIsWholeAndInOrder()
		{
			string file = Path.GetTempFileName();
			// This uses one sample more than 1024·1024. With no markers, each sample takes 16
			// bytes, so the data section must be exactly count·16 bytes.
			int count = 1024 * 1024 + 1;
			Complex[] iq = new Complex[count];
			for (int i = 0; i < count; i++) iq[i] = new Complex(i / (double)count, -i / (double)count);
			IQ_Waveform wave = Waveform(iq, null, null);
			new ESG_C_Waveform("Long").ExportWaveformData(file, wave, new EsgProperty(), 12);

			BinaryReader data;
			Assert.Equal("0", ReadExport(file, out data)["MARKERS"]);
			using (data)
			{
				Assert.Equal(count * 16L, data.BaseStream.Length - data.BaseStream.Position);
				// The seek is relative to the start of the data and lands on the second-to-last
				// sample, so the final two samples are checked in order.
				data.BaseStream.Seek((count - 2) * 16L, SeekOrigin.Current);
				Assert.Equal(iq[count - 2].Re, data.ReadDouble());
				Assert.Equal(iq[count - 2].Im, data.ReadDouble());
				Assert.Equal(iq[count - 1].Re, data.ReadDouble());
				Assert.Equal(iq[count - 1].Im, data.ReadDouble());
			}
			File.Delete(file);
		}

		[Fact]
		public void NormalizingAndClippingScaleSamplesAndStatistics()
		{
			IQ_DATA peak = Waveform(Samples(), null, null).waveformData;
			peak.BurstMask = Bits(4, i => i < 2);
			Assert.True(peak.applyNormalizePeak());
			Assert.Equal(new Complex(1, 0), peak.IQ[0]);
			Assert.Equal(new Complex(0.5, 0.5), peak.IQ[2]);
			Assert.Equal(1, peak.WaveStatistics.Peak);
			// Powers 4, 1, 2 and 0.3125 over 4 samples, then halved.
			Assert.Equal(Math.Sqrt(7.3125 / 4) / 2, peak.WaveStatistics.RMS_Overall, 12);
			// The burst mask covers the first two samples, whose powers are 4 and 1. Their RMS is
			// √(5/2), halved by the peak scaling.
			Assert.Equal(Math.Sqrt(5 / 2.0) / 2, peak.WaveStatistics.RMS_Burst, 12);

			IQ_DATA rms = Waveform(Samples(), null, null).waveformData;
			// The ALC mask holds only sample 1, whose power is already 1. The leveling RMS is
			// therefore 1 from the start, and every sample, including the peak of 2, stays as it
			// was.
			rms.ALCMask = Bits(4, i => i == 1);
			Assert.True(rms.applyNormalizeRMS());
			Assert.Equal(new Complex(2, 0), rms.IQ[0]);
			Assert.Equal(1, rms.WaveStatistics.RMS_Leveling);
			Assert.Equal(2, rms.WaveStatistics.Peak);
			// Without an ALC mask the whole waveform sets the level.
			IQ_DATA noMask = Waveform(Samples(), null, null).waveformData;
			noMask.ALCMask = null;
			Assert.True(noMask.applyNormalizeRMS());
			Assert.Equal(2 / Math.Sqrt(7.3125 / 4), noMask.IQ[0].Re, 12);
			Assert.Equal(1, noMask.WaveStatistics.RMS_Leveling);

			// All-zero samples still normalize successfully, with an RMS of 0. An IQ_DATA with no
			// samples makes RMS normalizing return false.
			IQ_DATA silent = Waveform(new Complex[4], null, null).waveformData;
			Assert.True(silent.applyNormalizePeak());
			Assert.Equal(0, silent.WaveStatistics.RMS_Overall);
			Assert.False(new IQ_DATA().applyNormalizeRMS());

			// Clipping at power 1 brings (2,0) and (1,1) back to it and keeps their phase.
			Complex[] clipped = Samples();
			ComplexUtility.ClipByPowerValue(clipped, 1);
			Assert.Equal(new Complex(1, 0), clipped[0]);
			Assert.Equal(new Complex(0, -1), clipped[1]);
			Assert.Equal(Math.Sqrt(0.5), clipped[2].Re, 12);
			Assert.Equal(Math.Sqrt(0.5), clipped[2].Im, 12);
			// Samples at or below power 1, such as (0,-1) and (-0.5,0.25), are left unchanged.
			Assert.Equal(new Complex(-0.5, 0.25), clipped[3]);
		}

		[Fact]
		public void FrequencyShiftRotatesByWholeCyclesFromTheInitialPhase()
		{
			// Holds 100 unit samples at 1 kHz with no oversampling, so the phase of each sample is
			// the rotation itself.
			IQ_Waveform wave = Waveform(Enumerable.Repeat(new Complex(1, 0), 100).ToArray(), null, null);
			wave.samplingRatio = 1000;
			wave.oversampleRatio = 1;
			// 10.4 Hz over 100 samples at 1 kHz rounds to one cycle; -90 degrees starts at 270.
			Assert.True(wave.applyFrequencyShift(-90, 10.4));
			for (int i = 0; i < 100; i++)
			{
				double phase = 1.5 * Math.PI + 2 * Math.PI * i / 100;
				Assert.Equal(Math.Cos(phase), wave.waveformData.IQ[i].Re, 9);
				Assert.Equal(Math.Sin(phase), wave.waveformData.IQ[i].Im, 9);
			}
			// -10.4 Hz rounds to one whole cycle down, not to none.
			IQ_Waveform down = Waveform(Enumerable.Repeat(new Complex(1, 0), 100).ToArray(), null, null);
			down.samplingRatio = 1000;
			down.oversampleRatio = 1;
			Assert.True(down.applyFrequencyShift(0, -10.4));
			// One cycle down puts sample 25 a quarter turn back, at -π/2, so its Q value is -1.
			Assert.Equal(Math.Sin(-2 * Math.PI * 25 / 100), down.waveformData.IQ[25].Im, 9);
			// A waveform without data cannot be shifted and returns false.
			Assert.False(new IQ_Waveform().applyFrequencyShift(0, 1));
		}
	}
}
