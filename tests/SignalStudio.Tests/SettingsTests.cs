/*
 * Checks settings objects: saving and recalling a setup file through a small baseSaveRecall
 * subclass, splitting setup paths, NumValue clamping and rounding, text and converter round trips
 * of the enumerated setting kinds, their display and command names, ArbProperty copying and its
 * rules, bit arrays with PN sequences, and complex arithmetic. InCommaCulture runs parts of the
 * tests under a German culture, to show that numbers written for the instrument keep a point as
 * the decimal separator.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using SignalStudio.Component;
using SignalStudio.ESG_C.Component;
using Xunit;

namespace SignalStudio.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// Fills in the three hooks of baseSaveRecall with one Frequency element; a recalled file
		/// must match both the type string and the version string.
		/// </summary>
		private class Setup : baseSaveRecall
		{
			public string Frequency = "";

			public Setup(string type, string version)
			{
				m_FileTypeStr = type;
				m_FileTypeVersionStr = version;
			}

			protected override void WriteAppSetups(XmlTextWriter writer) { writer.WriteElementString("Frequency", Frequency); }
			/// <summary>
			/// A missing element reads as none instead of failing.
			/// </summary>
			protected override void ReadAppSetups(XPathNavigator navigator) { Frequency = XPathQuery(navigator, m_baseStr + "/Frequency", "none"); }
			/// <summary>
			/// RecallDefaultValues uses this, as the last assert shows.
			/// </summary>
			protected override void SetInitialDefaultValues() { Frequency = "1 GHz"; }
		}

		[Fact]
		public void SaveThenRecallAndOnlyOwnFilesAreAccepted()
		{
			string file = Path.GetTempFileName();
			Setup saved = new Setup("WAVE", "1.00");
			saved.Frequency = "2.5 GHz";
			Assert.True(saved.SaveSetup(file));

			Setup recalled = new Setup("WAVE", "1.00");
			Assert.True(recalled.RecallSetup(file));
			Assert.Equal("2.5 GHz", recalled.Frequency);
			// The saved file is recognised from its stream by a setup of the same type.
			using (FileStream fs = File.OpenRead(file)) Assert.True(recalled.CheckFileIsMine(fs));

			// Same type but another version: refused.
			Assert.False(new Setup("WAVE", "2.00").RecallSetup(file));
			Assert.False(new Setup("OTHER", "1.00").RecallSetup(file));
			using (FileStream fs = File.OpenRead(file)) Assert.False(new Setup("OTHER", "1.00").CheckFileIsMine(fs));
			// Cut-off XML is refused rather than thrown.
			File.WriteAllText(file, "<SignalStudio_SC VERSION=");
			Assert.False(recalled.RecallSetup(file));
			File.Delete(file);
			// A missing file is refused too.
			Assert.False(recalled.RecallSetup(file));

			Assert.True(recalled.RecallDefaultValues());
			Assert.Equal("1 GHz", recalled.Frequency);
		}

		[Fact]
		public void SetupFileSplitsAndJoinsAFullPath()
		{
			SetupFile setup = new SetupFile();
			setup.FullPathFileName = @"D:\data\wave.xml";
			Assert.Equal(@"D:\data", setup.Directory);
			Assert.Equal("wave.xml", setup.FileName);
			setup.Directory = @"E:\setups\";
			// An empty file name is expected to become Untitled.xml.
			setup.FileName = "";
			Assert.Equal(@"E:\setups\Untitled.xml", setup.FullPathFileName);
			setup.FullPathFileName = "plain.xml";
			// A name without a directory is expected to land under C:\.
			Assert.Equal(@"C:\plain.xml", setup.FullPathFileName);
			setup.FullPathFileName = @"D:\b.xml";
			Assert.Equal(@"D:\b.xml", setup.FullPathFileName);
		}

		// Runs act where the decimal separator is a comma.
		private static void InCommaCulture(Action act)
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try { act(); }
			finally { Thread.CurrentThread.CurrentCulture = culture; }
		}

		[Fact]
		public void NumValueClampsAndRoundsToTheStep()
		{
			// The asserts show this value clamping to 0 through 1 and rounding to steps of 0.001.
			NumValue value = new NumValue(0.5M, 1, 0, 0.001M, 3, true, true);
			value.Value = 0.2237M;
			// 0.2237 rounds to the nearer step, 0.224, and 0.2234 rounds to 0.223.
			Assert.Equal(0.224M, value.Value);
			value.Value = 0.2234M;
			Assert.Equal("0.223", value.SCPI);
			value.Value = 5;
			Assert.Equal(1M, value.Value);
			value.Value = -1;
			Assert.Equal(0M, value.Value);
			value.SCPI = "not a number";
			// Unreadable text is expected to leave the value at 0 without throwing.
			Assert.Equal(0M, value.Value);
			value.Value = 0.22M;
			// Writes SCPI and reads it back under a comma culture; 0.22 comes through only if both
			// directions use the invariant point.
			InCommaCulture(() => value.SCPI = value.SCPI);
			Assert.Equal(0.22M, value.Value);

			NumValue free = new NumValue();
			// A default NumValue keeps all four decimals.
			free.Value = 0.2237M;
			Assert.Equal(0.2237M, free.Value);
		}

		// Every kind: its text form read back gives the same value.
		[Theory]
		[InlineData(typeof(ClockSource))]
		[InlineData(typeof(Connection))]
		[InlineData(typeof(RadioFormat))]
		[InlineData(typeof(Polarity))]
		[InlineData(typeof(PhasePolarity))]
		[InlineData(typeof(FirFilter))]
		[InlineData(typeof(DataSource))]
		[InlineData(typeof(ArbIqModFilter))]
		[InlineData(typeof(ArbIqOutFilter))]
		[InlineData(typeof(ArbMarkerSelection))]
		[InlineData(typeof(BbgRefefence))]
		[InlineData(typeof(ContinuousMode))]
		[InlineData(typeof(TriggerSource))]
		[InlineData(typeof(TriggerType))]
		[InlineData(typeof(TrigGateActive))]
		[InlineData(typeof(RetriggerMode))]
		[InlineData(typeof(SegAdvanceMode))]
		[InlineData(typeof(TrigExtSource))]
		public void TextFormReadsBackAsTheSameValue(Type kind)
		{
			// Each kind is reached by reflection, through an enum Value property and a text name
			// property.
			System.Reflection.PropertyInfo value = kind.GetProperty("Value");
			System.Reflection.PropertyInfo name = kind.GetProperty("name");
			foreach (object v in Enum.GetValues(value.PropertyType))
			{
				object from = Activator.CreateInstance(kind);
				value.SetValue(from, v, null);
				// Start the reader from another value, so that text it can't read shows.
				object to = Activator.CreateInstance(kind);
				Array all = Enum.GetValues(value.PropertyType);
				// Takes the next value, wrapping from the last to the first, so that to never
				// starts out equal to v.
				value.SetValue(to, all.GetValue((Array.IndexOf(all, v) + 1) % all.Length), null);
				// Copying the text form alone must bring to to v.
				name.SetValue(to, name.GetValue(from, null), null);
				Assert.Equal(v, value.GetValue(to, null));
			}
		}

		[Theory]
		[InlineData(typeof(State.Type))]
		[InlineData(typeof(Polarity.Type))]
		[InlineData(typeof(DataSource.Type))]
		[InlineData(typeof(ArbIqModFilter.Type))]
		[InlineData(typeof(ArbIqOutFilter.Type))]
		[InlineData(typeof(ContinuousMode.Type))]
		[InlineData(typeof(TriggerSource.Type))]
		[InlineData(typeof(TriggerType.Type))]
		[InlineData(typeof(TrigGateActive.Type))]
		[InlineData(typeof(RetriggerMode.Type))]
		[InlineData(typeof(SegAdvanceMode.Type))]
		[InlineData(typeof(TrigExtSource.Type))]
		public void ConverterRoundTripsItsStandardValues(Type enumType)
		{
			// The converter that TypeDescriptor finds for the enum type.
			TypeConverter converter = TypeDescriptor.GetConverter(enumType);
			// The data source's converter offers no list: its editor does the choosing.
			foreach (object v in (System.Collections.IEnumerable)converter.GetStandardValues() ?? Enum.GetValues(enumType))
			{
				string text = (string)converter.ConvertTo(v, typeof(string));
				// Converting to text and back must give the same value.
				Assert.Equal(v, converter.ConvertFrom(text));
			}
		}

		[Fact]
		public void NamesAndCommandForms()
		{
			Assert.Equal("External", new TriggerSource().name);
			Assert.Equal("EXT", new TriggerSource().SCPI);
			Assert.Equal("Unspecified", new ArbMarkerSelection().name);
			Assert.Equal("UNSPecified", new ArbMarkerSelection().SCPI);
			BbgRefefence reference = new BbgRefefence(BbgRefefence.Type.External);
			Assert.Equal("External", reference.name);
			reference.name = "internal";
			// Text is expected to be matched without regard to case and shown in the kind's own
			// spelling.
			Assert.Equal("Internal", reference.name);
			reference.name = "EXT";
			reference.name = "int";
			// The short command forms EXT and int are also accepted as names.
			Assert.Equal(BbgRefefence.Type.Internal, reference.Value);
			Assert.Equal("F1010", new DataSource(DataSource.Type.F1010).SCPI);
			Assert.Equal("10", new DataSource(DataSource.Type.F1010).SCPI_Fix4);
			Assert.Equal("1", new State(true).SCPI);
			// The storage type and the contents type choose the prefix before the colon.
			Assert.Equal("MKR1:Wave", new EsgFilename("Wave").GetScpiFilename(EsgFilename.StorageType.BBG1, EsgFilename.ContentsType.Marker));
			Assert.Equal("NVWFM:Wave", new EsgFilename("Wave").GetScpiFilename(EsgFilename.StorageType.NVRAM, EsgFilename.ContentsType.Waveform));
		}

		[Fact]
		public void ArbPropertyCopiesItsSettingsAndWritesTheHeader()
		{
			ArbProperty arb = new ArbProperty();
			// This comment is longer than 32 characters; the copy holds only the first 32, ending
			// at thirty-.
			arb.Comment = "A comment that runs past thirty-two characters";
			arb.SamplingClock.Value = 1000000;
			arb.ALC_HOLD.Value = ArbMarkerSelection.Selection.Marker2;
			arb.Marker1_Polarity.Value = Polarity.Type.NEGATIVE;
			arb.Marker3_Polarity.Value = Polarity.Type.NEGATIVE;
			arb.IqModulationAtten.name = "10";
			arb.IqModulationFitler.Value = ArbIqModFilter.Type.F40MHz;
			arb.Triggersource.Value = TriggerSource.Type.BUS;
			arb.IQDelay.Value = 1.5M;

			ArbProperty copy = new ArbProperty(arb);
			// Changed after copying, to show that the copy holds its own trigger source.
			arb.Triggersource.Value = TriggerSource.Type.TRIGGER_KEY;

			Assert.Equal("A comment that runs past thirty-", copy.Comment);
			Assert.Equal(TriggerSource.Type.BUS, copy.Triggersource.Value);
			Assert.Equal(1.5M, copy.IQDelay.Value);
			Assert.Equal(arb.GetHeaderArgString(0, 0), copy.GetHeaderArgString(0, 0));
			// The comment goes first in the header arguments, quoted and cut to 32 characters.
			Assert.Equal("\"A comment that runs past thirty-\",1000000,85.00,M1M3,M2,UNSPecified,M3,10.00,40MHz,Auto", copy.GetHeaderArgString(0, 1));
			// Under a comma culture the last argument still reads 0.5.
			InCommaCulture(() => Assert.EndsWith(",Auto,1,0.5", copy.GetHeaderArgString(1, 0.5)));
		}

		[Fact]
		public void RFBlankAndRangeRules()
		{
			ArbProperty arb = new ArbProperty();
			// forceRFBlankOff is expected to return true when it changes BURST_PULSE to NONE, and
			// false when there is nothing to change.
			Assert.True(arb.forceRFBlankOff());
			Assert.Equal(ArbMarkerSelection.Selection.NONE, arb.BURST_PULSE.Value);
			Assert.False(arb.forceRFBlankOff());
			Assert.True(arb.forceRFBlankOn());
			// forceRFBlankOn is expected to set Marker3.
			Assert.Equal(ArbMarkerSelection.Selection.Marker3, arb.BURST_PULSE.Value);
			arb.BURST_PULSE.Value = ArbMarkerSelection.Selection.UNSPecified;
			Assert.False(arb.forceRFBlankOn());
			// With UNSPecified, neither call reports a change.
			Assert.False(arb.forceRFBlankOff());

			arb.IQSkew.Value = 100;
			arb.updateIQSkewRange(100e6);
			Assert.Equal(20, arb.IQSkew.doubleMax);
			// At 100e6 the skew maximum is expected to be 20, and the value 100 is clamped to it.
			Assert.Equal(20M, arb.IQSkew.Value);
			Assert.Equal(-10, arb.IQDelay.doubleMin);

			arb.NoiseBWFactor.intValue = 2;
			arb.updateNoiseBWFactorRange(60e6);
			// At 60e6 the factor 2 is expected to be forced down to 1; at 40e6, 2 is allowed
			// again.
			Assert.Equal(1, arb.NoiseBWFactor.intValue);
			arb.updateNoiseBWFactorRange(40e6);
			arb.NoiseBWFactor.intValue = 2;
			Assert.Equal(2, arb.NoiseBWFactor.intValue);
		}

		[Fact]
		public void BitArrayWrapsCopiesAndHoldsPNSequences()
		{
			DataBitArray bits = new DataBitArray("10110");
			// With wrapping on, index −1 reads the last bit, 0, and index 7 reads bit 7 mod 5 = 2,
			// which is 1.
			Assert.Equal(0, bits[-1]);
			Assert.Equal(1, bits[7]);
			bits.wrap = false;
			// With wrapping off, index 5 is past the end of the five bits and throws.
			Assert.Throws<IndexOutOfRangeException>(() => bits[5]);

			DataBitArray target = new DataBitArray(8);
			Assert.True(target.CopyValue(bits, 0, 4, 5));
			Assert.Equal("00000101", target.ToString());
			Assert.Equal(0, target.SequenceIndex);
			Assert.Equal("10110", bits.GetCopy().ToString());
			// Reading 7 bits from five wraps round: 10110, then 10.
			Assert.Equal("1011010", new DataBitArray("10110").sequenceRead(7));

			string pn9 = new DataSource(DataSource.Type.PN9).DataBit.ToString();
			string pn15 = new DataSource(DataSource.Type.PN15).DataBit.ToString();
			Assert.Equal(511, pn9.Length);
			// A 9-stage maximal-length sequence is 511 bits with 256 ones, and its longest run of
			// zeros is 8; doubling the string also checks runs across the wrap.
			Assert.Equal(256, pn9.Count(c => c == '1'));
			Assert.DoesNotContain("000000000", pn9 + pn9);
			// 2^15 − 1 = 32767 bits.
			Assert.Equal(32767, pn15.Length);
			Assert.Equal(16383, pn15.Count(c => c == '1'));
		}

		[Fact]
		public void ComplexDivisionSquareRootAndPower()
		{
			// (3+4i)/(1+2i) = (3+4i)(1−2i)/5 = (11−2i)/5 = 2.2 − 0.4i.
			Complex q = new Complex(3, 4) / new Complex(1, 2);
			Assert.Equal(2.2, q.Re, 12);
			Assert.Equal(-0.4, q.Im, 12);
			// The principal roots: √−4 = 2i, and (2+i)² = 3+4i.
			Assert.Equal(new Complex(0, 2), new Complex(-4, 0).Sqrt);
			Assert.Equal(new Complex(2, 1), new Complex(3, 4).Sqrt);
			Complex square = new Complex(0, 1).Pow(2.0);
			// i² = −1.
			Assert.Equal(-1, square.Re, 12);
			Assert.Equal(0, square.Im, 12);
			// 2^i = e^(i ln 2); i^i = e^(-pi/2).
			Complex twoToI = new Complex(2, 0).Pow(new Complex(0, 1));
			Assert.Equal(Math.Cos(Math.Log(2)), twoToI.Re, 12);
			Assert.Equal(Math.Sin(Math.Log(2)), twoToI.Im, 12);
			Complex iToI = Complex.I.Pow(Complex.I);
			Assert.Equal(Math.Exp(-Math.PI / 2), iToI.Re, 12);
			Assert.Equal(0, iToI.Im, 12);
		}
	}
}
