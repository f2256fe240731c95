/*
 * Groups the settings for one ESG setup: frequency, amplitude, IQ polarity, ARB settings and a
 * file name. Each is exposed as a get-only reference, so callers change a setting through the
 * returned object rather than by replacing it.
 */
using System;

using SignalStudio.ESG_C.Component;
using SignalStudio.Component;


namespace SignalStudio.ESG_C.Model
{
	public class EsgProperty
	{
		#region constructor

		public EsgProperty ()
		{
			// Frequency starts at 1000000000 and amplitude at -10, with the same remaining
			// NumValue arguments that the parameterized constructor uses.
			m_Frequency = new NumValue (1000000000M, 
										 6000000000M, 
										 10000000M,
										 0.01M, 2,
										 true, true);
			m_Amplitude = new NumValue (-10, 25, -135, 0.01M, 2, true, true);
			m_IqPolarity = new PhasePolarity (PhasePolarity.Type.NORMAL);
			m_arbProperty = new ArbProperty ();
			m_Filename = new EsgFilename ();
		}


		/// <summary>
		/// Only the starting frequency, amplitude, polarity and file name come from the caller. The
		/// other NumValue arguments and a fresh ArbProperty match the parameterless constructor.
		/// </summary>
		public EsgProperty (string filename, decimal frequency, decimal amplitude, PhasePolarity.Type iqPhase)
		{
			m_Frequency = new NumValue (frequency,
										6000000000M, 
										10000000M,
										0.01M, 2,
										true, true);

			m_Amplitude = new NumValue (amplitude, 25, -135, 0.01M, 2, true, true);
			m_IqPolarity = new PhasePolarity (iqPhase);
			m_arbProperty = new ArbProperty ();

			m_Filename = new EsgFilename (filename);
		}

		#endregion
		#region parement

		public NumValue EsgFrequency
		{
			get {return m_Frequency;}
		}

		public EsgFilename Filename
		{
			get {return m_Filename;}
		}

		public NumValue EsgAmplitude
		{
			get {return m_Amplitude;}
		}

		public PhasePolarity IqPolarity
		{
			get {return m_IqPolarity;}
		}

		public ArbProperty ArbSetting
		{
			get {return m_arbProperty;}
		}

		#endregion

		#region private member

		private NumValue m_Frequency;
		private EsgFilename m_Filename;
		private NumValue m_Amplitude;
		private PhasePolarity m_IqPolarity;
		private ArbProperty m_arbProperty;

		#endregion
	}
}
