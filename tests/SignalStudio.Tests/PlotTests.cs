/*
 * Checks the plot data built from I/Q samples: the CCDF curves with and without a burst mask, the
 * time-domain traces, the centred spectrum and the value floor. It then checks the form's private
 * mapping of values to screen points.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using SignalStudio.Component;
using SignalStudio.Component.Engine;
using SignalStudio.Forms;
using Xunit;

namespace SignalStudio.Tests
{
	public class PlotTests
	{
		private static IQ_DATA Data(Complex[] iq)
		{
			IQ_DATA data = new IQ_DATA();
			data.IQ = iq;
			return data;
		}

		[Fact]
		public void ConstantEnvelopeHasNoSampleAboveItsMeanPower()
		{
			Complex[] iq = new Complex[400];
			// Every sample has magnitude 1, so each sample's power equals the mean power.
			for (int i = 0; i < iq.Length; i++) iq[i] = new Complex[] { new Complex(1, 0), new Complex(0, 1), new Complex(-1, 0), new Complex(0, -1) }[i % 4];

			double[] curve = new WaveformPlotData(Data(iq), 1000000).CurveData[0];

			// The expected values fit 50 points per decibel over 0 to 20 dB, each point holding
			// 10·log10 of the percentage of samples at or above that level. Here 100% gives 20 at
			// 0 dB, and no sample lies above that.
			Assert.Equal(20 * 50 + 1, curve.Length);
			Assert.Equal(20, curve[0], 9);
			Assert.All(curve.Skip(1), v => Assert.Equal(WaveformPlotData.minCCDF_Scale, v));
		}

		[Fact]
		public void ShareOfSamplesTenDecibelsUpWithAndWithoutBurstMask()
		{
			// Ten samples of power 1 among a hundred: the mean power is 0.1, so they stand 10 dB
			// up. The burst holds them and ten zeros: mean 0.5, so 3 dB up.
			Complex[] iq = new Complex[100];
			for (int i = 0; i < 10; i++) iq[i] = new Complex(0, 1);
			IQ_DATA data = Data(iq);
			data.BurstMask = new DataBitArray(100);
			for (int i = 0; i < 20; i++) data.BurstMask[i] = 1;
			data.WaveStatistics = new WaveStatistics();
			data.WaveStatistics.Peak = 1;
			data.WaveStatistics.RMS_Overall = Math.Sqrt(0.1);
			data.WaveStatistics.RMS_Burst = Math.Sqrt(0.5);

			WaveformPlotData plot = new WaveformPlotData(data, 1000000);
			double[] all = plot.CurveData[0];
			double[] burst = plot.CurveData[1];

			// 10% of the samples reach 10 dB, and 10·log10(10) = 10; this holds through index 495
			// (9.9 dB), and index 505 (10.1 dB) is at the floor.
			Assert.Equal(10, all[0], 9);
			Assert.Equal(10, all[495], 9);
			Assert.Equal(WaveformPlotData.minCCDF_Scale, all[505]);
			// Within the burst, 10 of 20 samples (50%) reach 3.01 dB, so index 150 (3.0 dB) holds
			// 10·log10(50) and index 151 drops to the floor.
			Assert.Equal(10 * Math.Log10(50), burst[100], 9);
			Assert.Equal(10 * Math.Log10(50), burst[150], 9);
			Assert.Equal(WaveformPlotData.minCCDF_Scale, burst[151]);
			// A peak of 1 against a mean of 0.1 is 10 dB.
			Assert.Equal(10, plot.PeakData[0], 9);
		}

		[Fact]
		public void ToneGivesFlatPowerUnitTracesAndOneSpectralPeak()
		{
			Complex[] iq = new Complex[1024];
			// A unit-magnitude tone in bin 64 of 1024, so its power is 0 dB at every sample.
			for (int i = 0; i < iq.Length; i++) iq[i] = Complex.FromPolarComplex(1, 2 * Math.PI * 64 * i / 1024);
			Complex[] twoTones = new Complex[1024];
			for (int i = 0; i < iq.Length; i++) twoTones[i] = iq[i] + Complex.FromPolarComplex(0.01, 2 * Math.PI * 200 * i / 1024);

			WaveformPlotData plot = new WaveformPlotData(Data(iq), 20000000);

			Assert.All(plot.TD_Power, v => Assert.Equal(0, v, 9));
			Assert.All(plot.TD_I_Signal.Concat(plot.TD_Q_Signal), v => Assert.InRange(v, -1.0, 1.0));
			Assert.Equal(1, plot.TD_I_Signal.Max(), 9);
			// The time axis ends at the last sample index.
			Assert.Equal("1023", plot.TD_X_Max);
			// Centred, bin 64 is at 576, in the decimated group 288 of two bins.
			double[] spectrum = plot.FD_Power;
			Assert.Equal(288, Array.IndexOf(spectrum, spectrum.Max()) / 4);
			Assert.Equal(0, spectrum.Max(), 9);
			Assert.Equal("20.000 MHz", plot.FD_Span);
			// A tone 40 dB below the carrier, bin 200 centred at 712, reads -40 dB.
			Assert.Equal(-40, new WaveformPlotData(Data(twoTones), 20000000).FD_Power[356 * 4 + 1], 3);
			// Samples under the -60 dB floor read -60 dB, the fainter no higher than the others.
			Complex[] faint = Enumerable.Repeat(new Complex(1e-4, 0), 8).Concat(Enumerable.Repeat(new Complex(1e-7, 0), 8)).ToArray();
			// Amplitudes 1e-4 and 1e-7 are −80 dB and −140 dB in power, and both read as the
			// floor.
			Assert.All(new WaveformPlotData(Data(faint), 1).TD_Power, v => Assert.Equal(-60, v, 9));
		}

		[Fact]
		public void PlotPointsSpanTheBandAndHoldValuesOutsideIt()
		{
			// calculateXY is private, so reflection calls it.
			MethodInfo calculateXY = typeof(WaveformPlotFrom).GetMethod("calculateXY", BindingFlags.NonPublic | BindingFlags.Instance);
			using (WaveformPlotFrom plot = new WaveformPlotFrom())
			{
				double[] data = { -60, 0, -60, -30, 10, -100, -30, -30 };
				// The expected points put −60 at y 200, 0 at y 80 and −30 halfway at 140; 10 and
				// −100 are held at 80 and 200, and x takes only the values 60 and 160.
				Point[] points = (Point[])calculateXY.Invoke(plot, new object[] { data, 60, 200, 101, 121, 0.0, -60.0 });

				Assert.Equal(new[] { new Point(60, 200), new Point(60, 80), new Point(60, 200), new Point(60, 140) }, points.Take(4));
				Assert.Equal(new[] { new Point(160, 80), new Point(160, 200), new Point(160, 140), new Point(160, 140) }, points.Skip(4));
				// Null data gives null points.
				Assert.Null(calculateXY.Invoke(plot, new object[] { null, 60, 200, 101, 121, 0.0, -60.0 }));
			}
		}
	}
}
