// Stand-in for the waveform-file library, which can't be had here: only the members that
// ESG_C_Waveform.ExportWaveformData calls. The file it writes has a layout of its own:
//   a text part, one line each, in ASCII:
//     WAVEFORM <waveform type>
//     <field>=<value>          every header field set, in the order set (numbers invariant)
//     MARKERS=<markers a sample>
//     DATA
//   then every streamed sample, little-endian: I as a double, Q as a double, then its marker
//   bytes. Stream with the final flag set closes the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Agilent.SignalStudio.Data
{
	public class WPLHeaderInfo
	{
		public const int TEXT_SIZE = 256;

		private readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public IList<KeyValuePair<string, string>> Fields { get { return m_fields; } }

		/// <summary>
		/// The comment, cut to TEXT_SIZE characters.
		/// </summary>
		public void SetText(string text)
		{
			if (text.Length > TEXT_SIZE) text = text.Substring(0, TEXT_SIZE);
			Set("TEXT", text.Replace('\n', ' ').Replace('\r', ' '));
		}

		/// <summary>
		/// Marks the file as scaled by the runtime scaling of 0.8.
		/// </summary>
		public void SetRes48() { Set("RES48", 1); }
		public void SetFreq(double hz) { Set("FREQ", hz); }
		public void SetRate(double hz) { Set("RATE", hz); }
		public void SetScal(double scale) { Set("SCAL", scale); }
		public void SetModFilter(double hz) { Set("MOD_FILTER", hz); }
		public void SetOutputFilter(double hz) { Set("OUTPUT_FILTER", hz); }
		public void SetAutoAtten(int state) { Set("AUTO_ATTEN", state); }
		public void SetModAtten(double db) { Set("MOD_ATTEN", db); }
		public void SetAlcHoldRouting(int marker) { Set("ALC_HOLD_ROUTING", marker); }
		public void SetAltPowerRouting(int marker) { Set("ALT_POWER_ROUTING", marker); }
		public void SetPulseRouting(int marker) { Set("PULSE_ROUTING", marker); }
		public void SetHighCrest(int state) { Set("HIGH_CREST", state); }
		public void SetMarkerPolarity(int marker, int negative) { Set("MARKER" + marker + "_POLARITY", negative); }
		public void SetPeakPower(double peak) { Set("PEAK", peak); }
		public void SetRms(double rms) { Set("RMS", rms); }

		private void Set(string name, IFormattable value)
		{
			Set(name, value.ToString(null, CultureInfo.InvariantCulture));
		}

		private void Set(string name, string value)
		{
			m_fields.RemoveAll(f => f.Key == name);
			m_fields.Add(new KeyValuePair<string, string>(name, value));
		}
	}

	public class WPLStreamingExporter
	{
		private readonly BinaryWriter m_writer;
		private readonly WPLHeaderInfo m_header;
		private readonly string m_waveformType;
		private int m_markers;

		public WPLStreamingExporter(string fileName, string waveformType, WPLHeaderInfo wplHeader)
		{
			m_writer = new BinaryWriter(File.Create(fileName));
			m_header = wplHeader;
			m_waveformType = waveformType;
		}

		/// <summary>
		/// Writes the text part; each sample then carries markerNumber marker bytes.
		/// </summary>
		public void Start(int markerNumber)
		{
			m_markers = markerNumber;
			StringBuilder text = new StringBuilder("WAVEFORM " + m_waveformType + "\n");
			foreach (KeyValuePair<string, string> field in m_header.Fields)
			{
				text.Append(field.Key + "=" + field.Value + "\n");
			}
			text.Append("MARKERS=" + markerNumber + "\nDATA\n");
			m_writer.Write(Encoding.ASCII.GetBytes(text.ToString()));
		}

		/// <summary>
		/// Writes count samples from offset; markers holds m_markers bytes a sample, from offset.
		/// </summary>
		public void Stream(double[] re, double[] im, byte[] markers, int offset, int count, bool final)
		{
			for (int i = offset; i < offset + count; i++)
			{
				m_writer.Write(re[i]);
				m_writer.Write(im[i]);
				m_writer.Write(markers, i * m_markers, m_markers);
			}
			if (final) m_writer.Close();
		}
	}
}
