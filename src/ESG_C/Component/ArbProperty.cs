/*
 * Gathers the settings of one arbitrary waveform as component objects: clock, scaling, marker
 * routing and polarity, IQ modulation and adjustment, triggering and noise. The full constructor
 * builds these objects once, and get-only properties expose them, so callers edit the objects
 * rather than replace them. SetValue copies another instance into these objects member by member,
 * and the copy constructor relies on it after the default settings are built. Two update methods
 * narrow the IQ skew, IQ delay and noise bandwidth factor limits from a sample clock.
 * GetHeaderArgString flattens part of the settings into one comma-separated argument string.
 */
using System;
using System.Globalization;
using SignalStudio.Component;
using SignalStudio.UI;

namespace SignalStudio.ESG_C.Component
{
	public class ArbProperty:baseComponent
	{
		
        #region member
        #region waveform property
		/// <summary>
		/// Kept to at most 32 characters by the Comment setter, and placed between quotes at the
		/// front of the header string.
		/// </summary>
		private string         m_comment="";
		private NumValue       m_samplingClock;
		private NumValue       m_RuntimeScaling;
        private SignalStudio.Component.State m_HighCrestMode;
        private ArbIqModAtten  m_IqModAtten;
        private ArbIqModFilter m_IqModFilter;
        private ArbIqOutFilter m_IqOutFilter;
        private NumValue m_extBbgReferenceFreqInHz;
        private SignalStudio.Component.ClockSource m_BbgRefrenceSource;
        /// <summary>
        /// The three marker routings below; forceRFBlankOff and forceRFBlankOn change only the
        /// burst pulse one.
        /// </summary>
        private ArbMarkerSelection m_ALC_HOLD_src;
        private ArbMarkerSelection m_ALT_POWER_src;
        private ArbMarkerSelection m_BURST_PULSE_src;
        /// <summary>
        /// Marker polarities reach the header together through MarkerPolaryString, not as one field
        /// each.
        /// </summary>
        private SignalStudio.Component.Polarity m_Marker1_Polarity;
        private SignalStudio.Component.Polarity m_Marker2_Polarity;
        private SignalStudio.Component.Polarity m_Marker3_Polarity;
        private SignalStudio.Component.Polarity m_Marker4_Polarity;
        #endregion
        #region IQAdjustment
        /// <summary>
        /// IQ adjustment values; the skew and delay limits start at ±250 and ±125 and are replaced
        /// by updateIQSkewRange.
        /// </summary>
        private SignalStudio.Component.State m_IqAdjState;
        private NumValue m_IqGainBalanceS1;
        private NumValue m_IOffset;
        private NumValue m_QOffset;
        private NumValue m_QuadSkew;
        private NumValue m_IQSkew;
        private NumValue m_IQDelay;
        #endregion
        #region triggerInformation
        /// <summary>
        /// Trigger settings, built in the constructor and copied by SetValue through their Value
        /// properties.
        /// </summary>
        private TriggerType m_TriggerType;
        private TriggerSource m_TriggerSource;
        private TrigExtSource m_TrigExtSource;
        private SignalStudio.Component.Polarity m_ExtTrigPolarity;
        private SignalStudio.Component.State m_TrigExtDelay;
        private NumValue m_ExtDelayTime;
        private ContinuousMode m_ContinuousMode;
        private RetriggerMode m_RetriggerMode;
        private SegAdvanceMode m_SegAdvanceMode;
        private TrigGateActive m_TrigGateActive;
        #endregion
        #region noise
        /// <summary>
        /// Noise settings; the bandwidth factor limit can be lowered by updateNoiseBWFactorRange.
        /// </summary>
        private SignalStudio.Component.State m_NoiseState;
        private NumValue m_NoiseCN;
        private NumValue m_NoiseIntegBW;
        private NumValue m_NoiseBWFactor;
        #endregion
        #endregion

        /// <summary>
        /// Every default passes through the full constructor, which wraps each one in its component
        /// object; ALT_POWER starts unspecified and so appears as UNSPecified in the header.
        /// </summary>
        public ArbProperty():this(
                 100000000,         // SamplingClock in SamplesPerSec
                    85,             // RuntimeScaling in Percent
                    ArbMarkerSelection.Selection.Marker4,   //ALC/HOLD source
                    ArbMarkerSelection.Selection.UNSPecified, //ALT Power Source
                    ArbMarkerSelection.Selection.Marker3, // Burst Pulse Source
                    Polarity.Type.POSITIVE,     // Marker1 polarity
                    Polarity.Type.POSITIVE,     //Marker2 polarity
                    Polarity.Type.POSITIVE,     // Marker3 polarity
                    Polarity.Type.POSITIVE,     // Marker4 polarity
                    true,    // High Crest Mode
                    "AUTO",     // IqModulationAtten AUTO | %f:<ATT> | DB | Millivolt | PCPeak | PCRMs(<ATT>:7.0e6)
                    ArbIqModFilter.Type.AUTO,    // IqModulationFilter
                    ArbIqOutFilter.Type.AUTO,    // IqOutFilter
                    ClockSource.Type.Internal,   // BBG CLORREF source AUTO | EXTernal | INTernal
                    10e6M,           // exBbgRefFreqInHz [250e3,100e6]
                    false,    //IQAdjustState
                    0,        //IqGainBalanceS1 [-4,4]%
                    0,        //IOffset [-50,50]
                    0,       //QOffset [-50,50]
                    0,       //QuadSkew [-10,10]
                    0,        //IQSkew [-250,250]
                    0,        //IQDelay [-125,125]
                    TriggerType.Type.CONTINUOUS,    //TrigerTpye
                    TriggerSource.Type.EXTERNAL,    //TriggerSource
                    TrigExtSource.Type.PATT_TRIG_1, //TrigExtSource
                    Polarity.Type.NEGATIVE,         //Trigger Edge
                    false,    //TrigerExtDelay
                    1.0M,      //External Trigger Delay[1e-5,4.0e4 seg]
                    ContinuousMode.Type.FREE_RUN,    // ContinousMode
                    RetriggerMode.Type.ON,           // ReTiggerMode
                    SegAdvanceMode.Type.CONTINUOUS,  // SegmentAdvanceMode
                    TrigGateActive.Type.HIGH,        // TriggerGateActive
                    false,    // Noise On
                    0,       // [-30,30] dB
                    7e6M,    // [0,32e6] Hz
                    1)      // 1 or 2
		{}

		public ArbProperty(decimal SamplingClock,   //SamplingClock in SamplesPerSec [1,1e8]
			decimal RuntimeScaling,	//RuntimeScaling in Percent [1,100]
            ArbMarkerSelection.Selection ALC_HOLD,
            ArbMarkerSelection.Selection  ALT_POWER,
            ArbMarkerSelection.Selection  BURST_PULSE,
            Polarity.Type Marker1_Polarity,
            Polarity.Type Marker2_Polarity,
            Polarity.Type Marker3_Polarity,
            Polarity.Type Marker4_Polarity,
            bool HighCrestMode,
            string     IqModAtten,
            ArbIqModFilter.Type iqModFilter,
            ArbIqOutFilter.Type iqOutFilter,
            ClockSource.Type clockSource,
            decimal extBbgReferenceFreqInHz,
            bool IqAdjState,
            decimal IqGainBalanceS1,
            decimal IOffset,
            decimal QOffset,
            decimal QuadSkew,
            decimal IQSkew,
            decimal IQDelay,
            TriggerType.Type triggerType,
            TriggerSource.Type triggerSource,
            TrigExtSource.Type trigExtSource,
            Polarity.Type extTrigPolarity,
            bool trigExtDelay,
            decimal extDelayTime,
            ContinuousMode.Type continuousMode,
            RetriggerMode.Type retriggerMode,
            SegAdvanceMode.Type segAdvanceMode,
            TrigGateActive.Type trigGateActive,
            bool NoiseState,
            decimal NoiseCN,
            decimal NoiseIntegBW,
            Int32 NoiseBWFactor)
		{
            m_comment = "";
			// The two numbers after each value are the upper and lower ends listed in the default
			// constructor's comments, for example 100000000 and 1 for the sampling clock.
			m_samplingClock   = new NumValue(SamplingClock,       100000000,	      1,    1,0,true,true);
			m_RuntimeScaling   = new NumValue(RuntimeScaling,       100,     1,     .01M,2,true,true);
            m_ALC_HOLD_src = new ArbMarkerSelection(ALC_HOLD);
            m_ALT_POWER_src = new ArbMarkerSelection(ALT_POWER);
            m_BURST_PULSE_src = new ArbMarkerSelection(BURST_PULSE);
            m_Marker1_Polarity = new Polarity(Marker1_Polarity);
            m_Marker2_Polarity = new Polarity(Marker2_Polarity);
            m_Marker3_Polarity = new Polarity(Marker3_Polarity);
            m_Marker4_Polarity = new Polarity(Marker4_Polarity);
            m_HighCrestMode = new State(HighCrestMode);
            // Built without arguments; it gets its text from IqModAtten only at the end of the
            // constructor, through its name setter.
            m_IqModAtten = new ArbIqModAtten();
            m_IqModFilter = new ArbIqModFilter(iqModFilter);
            m_IqOutFilter = new ArbIqOutFilter(iqOutFilter);
            m_BbgRefrenceSource = new ClockSource(clockSource);
            m_extBbgReferenceFreqInHz = new NumValue(extBbgReferenceFreqInHz, 100e6M, 250e3M, 0.1M, 1, true, true);
            m_IqAdjState = new State(IqAdjState);
            m_IqGainBalanceS1 = new NumValue(IqGainBalanceS1, 4M, -4M, 0.01M, 2, true, true);
            m_IOffset = new NumValue(IOffset, 50M, -50M, 0.025M, 3, true, true);
            m_QOffset = new NumValue(QOffset, 50M, -50M, 0.025M, 3, true, true);
            m_QuadSkew = new NumValue(QuadSkew, 10, -10, 0.01M, 2, true, true);
            m_IQSkew = new NumValue(IQSkew, 250M, -250M, 0.001M, 3, true, true);
            m_IQDelay = new NumValue(IQDelay, 125M, -125M, 0.001M, 3, true, true);
            m_TriggerType = new TriggerType(triggerType);
            m_TriggerSource = new TriggerSource(triggerSource);
            m_TrigExtSource = new TrigExtSource(trigExtSource);
            m_ExtTrigPolarity = new Polarity(extTrigPolarity);
            m_TrigExtDelay = new State(trigExtDelay);
            // The lower end is 0.00001 rather than 0; the default delay is 1.
            m_ExtDelayTime = new NumValue(extDelayTime, 40000, 0.00001M, 0.00001M, 5, true, true);
            m_ContinuousMode = new ContinuousMode(continuousMode);
            m_RetriggerMode = new RetriggerMode(retriggerMode);
            m_SegAdvanceMode = new SegAdvanceMode(segAdvanceMode);
            m_TrigGateActive = new TrigGateActive(trigGateActive);
            m_NoiseState = new State(NoiseState);
            m_NoiseCN = new NumValue(NoiseCN, 30, -30, 0.01M, 2, true, true);
            m_NoiseIntegBW = new NumValue(NoiseIntegBW, 32000000M,0,0.01M, 2, true, true);
            // Limits of 2 and 1 are the starting range; updateNoiseBWFactorRange can lower the top
            // to 1.
            m_NoiseBWFactor = new NumValue(NoiseBWFactor, 2, 1, 1, 0, true, true);
            m_IqModAtten.name = IqModAtten;
           
            
        }
        /// <summary>
        /// Calls the default constructor first, so every member object exists before SetValue
        /// writes into it.
        /// </summary>
        public ArbProperty(ArbProperty arb):this()
        {
            SetValue(arb);
        }
        /// <summary>
        /// Writes into this instance's own member objects instead of taking arb's. Selections,
        /// states, filters and polarities are copied through their name text, and the rest through
        /// Value. Only values move: limits that updateIQSkewRange or updateNoiseBWFactorRange
        /// changed on arb are not carried over.
        /// </summary>
        public void SetValue(ArbProperty arb)
        {
            m_ALC_HOLD_src.name = arb.ALC_HOLD.name;
            m_ALT_POWER_src.name = arb.ALT_POWER.name;
            m_BURST_PULSE_src.name = arb.BURST_PULSE.name;
            // Goes through the Comment setter, so the text is cut to 32 characters and
            // ValueChanged is raised only if it differs.
            this.Comment=arb.Comment;
            m_HighCrestMode.name=arb.HighCrestMode.name;
            m_IqModAtten.name = arb.IqModulationAtten.name;
            m_IqModFilter.name = arb.IqModulationFitler.name;
            m_IqOutFilter.name= arb.IqOutputFitler.name;
            m_Marker1_Polarity.name = arb.Marker1_Polarity.name;
            m_Marker2_Polarity.name = arb.Marker2_Polarity.name;
            m_Marker3_Polarity.name = arb.Marker3_Polarity.name;
            m_Marker4_Polarity.name = arb.Marker4_Polarity.name;
            // Numeric values are assigned through Value, so NumValue's setter runs against this
            // instance's own limits.
            m_RuntimeScaling.Value=arb.RuntimeScaling.Value;
            m_samplingClock.Value=arb.SamplingClock.Value;
            m_BbgRefrenceSource.Value=arb.BbgReferenceSource.Value;
            m_extBbgReferenceFreqInHz.Value=arb.ExtBbgRefFreqInHz.Value;
            m_IqAdjState.Value=arb.IqAdjState.Value;
            m_IqGainBalanceS1.Value=arb.IqGainBalanceS1.Value;
            m_IOffset.Value=arb.IOffset.Value;
            m_QOffset.Value=arb.QOffset.Value;
            m_QuadSkew.Value=arb.QuadSkew.Value;
            m_IQSkew.Value=arb.IQSkew.Value;
            m_IQDelay.Value=arb.IQDelay.Value;
            m_TriggerType.Value=arb.Triggertype.Value;
            m_TriggerSource.Value=arb.Triggersource.Value;
            m_TrigExtSource.Value=arb.Trigextsource.Value;
            m_ExtTrigPolarity.Value=arb.ExtTrigPolarity.Value;
            m_TrigExtDelay.Value=arb.TrigExtDelay.Value;
            m_ExtDelayTime.Value=arb.ExtDelayTime.Value;
            m_ContinuousMode.Value=arb.Continuousmode.Value;
            m_RetriggerMode.Value=arb.Retriggermode.Value;
            m_SegAdvanceMode.Value=arb.SegAdvancemode.Value;
            m_TrigGateActive.Value=arb.Triggateactive.Value;
            m_NoiseState.Value=arb.NoiseState.Value;
            m_NoiseCN.Value=arb.NoiseCN.Value;
            m_NoiseIntegBW.Value=arb.NoiseIntegBW.Value;
            m_NoiseBWFactor.Value=arb.NoiseBWFactor.Value;
        }

		/// <summary>
		/// Text longer than 32 characters is cut to its first 32; for example, a 40-character
		/// comment keeps characters 0 to 31.
		/// </summary>
		public string Comment 
		{
			get{return m_comment;}
			set{
                string sComment = "";
                if (value.Length > 32)
                    sComment = value.Substring(0, 32);
                else
                    sComment = value;

                // The comparison uses the cut text, so setting a longer string whose first 32
                // characters equal the stored comment does not raise ValueChanged.
                if (m_comment != sComment)
				{
					m_comment=sComment;
					ValueChanged=true;
				}
			}
		}
		/// <summary>
		/// Returns the object itself, so callers change the clock by setting its Value; the two
		/// update methods are not triggered here and take the clock as an argument.
		/// </summary>
		public NumValue SamplingClock
		{
			get{return m_samplingClock;}
		}
		public NumValue RuntimeScaling
		{
			get{return m_RuntimeScaling;}
		}
		public SignalStudio.Component.State HighCrestMode
        {
            get{return m_HighCrestMode;}
        }
        public ArbIqModAtten IqModulationAtten
        {
            get { return m_IqModAtten; }
        }
        public ArbIqModFilter IqModulationFitler
        {
            get { return m_IqModFilter; }
        }
        public ArbIqOutFilter IqOutputFitler
        {
            get { return m_IqOutFilter; }
        }
        public NumValue ExtBbgRefFreqInHz
        {
            get { return m_extBbgReferenceFreqInHz; }
        }
        public SignalStudio.Component.ClockSource BbgReferenceSource
        {
            get { return m_BbgRefrenceSource; }
        }
        public ArbMarkerSelection ALC_HOLD
        {
            get { return m_ALC_HOLD_src; }
        }
        public ArbMarkerSelection ALT_POWER
        {
            get { return m_ALT_POWER_src; }
        }
        public ArbMarkerSelection BURST_PULSE
        {
            get { return m_BURST_PULSE_src; }
        }
        public SignalStudio.Component.Polarity Marker1_Polarity
        {
            get { return m_Marker1_Polarity; }
        }
        public SignalStudio.Component.Polarity Marker2_Polarity
        {
            get { return m_Marker2_Polarity; }
        }
        public SignalStudio.Component.Polarity Marker3_Polarity
        {
            get { return m_Marker3_Polarity; }
        }
        public SignalStudio.Component.Polarity Marker4_Polarity
        {
            get { return m_Marker4_Polarity; }
        }
        /// <summary>
        /// Lists the markers set to NEGATIVE as codes run together in order 1 to 4, with no
        /// separator. Markers 1 and 3 negative give "M1M3", and no negative marker gives "NONE".
        /// </summary>
        private string MarkerPolaryString()
        {
            string negative = "";
            if (m_Marker1_Polarity.Value == Polarity.Type.NEGATIVE)
            {
                negative+="M1";
            }
            if (m_Marker2_Polarity.Value == Polarity.Type.NEGATIVE)
            {
                negative+="M2";
            }
            if (m_Marker3_Polarity.Value == Polarity.Type.NEGATIVE)
            {
                negative += "M3";
            }
            if (m_Marker4_Polarity.Value== Polarity.Type.NEGATIVE)
            {
                negative += "M4";
            }
            if (negative == "")
                negative = "NONE";
            return negative;

        }

        /// <summary>
        /// Clears the burst pulse routing when it names a marker and returns true. If it is already
        /// NONE or UNSPecified, nothing changes and false is returned, so the result tells the
        /// caller whether anything was switched off.
        /// </summary>
        public bool forceRFBlankOff()
        {
            if ((m_BURST_PULSE_src.Value == ArbMarkerSelection.Selection.NONE)||
                (m_BURST_PULSE_src.Value == ArbMarkerSelection.Selection.UNSPecified))
                return false;
            else
            {
                m_BURST_PULSE_src.Value = ArbMarkerSelection.Selection.NONE;
                return true;
            }
        }
        /// <summary>
        /// Only a NONE routing is turned on, and always to Marker3; an UNSPecified routing or one
        /// already on any marker is left alone, and false is returned.
        /// </summary>
        public bool forceRFBlankOn()
        {
            if ((m_BURST_PULSE_src.Value == ArbMarkerSelection.Selection.NONE))
            {
                m_BURST_PULSE_src.Value = ArbMarkerSelection.Selection.Marker3;
                return true;
            }
            else
                return false;
        }
        


		
        public SignalStudio.Component.State IqAdjState
        {
            get { return m_IqAdjState; }
        }
        public NumValue IqGainBalanceS1
        {
            get { return m_IqGainBalanceS1; }
        }
        public NumValue IOffset
        {
            get { return m_IOffset; }
        }
        public NumValue QOffset
        {
            get { return m_QOffset; }
        }
        public NumValue QuadSkew
        {
            get { return m_QuadSkew; }
        }
        public NumValue IQSkew
        {
            get { return m_IQSkew; }
        }
        public NumValue IQDelay
        {
            get { return m_IQDelay; }
        }

        /// <summary>
        /// Sets both limits from the period of one sample. 1e12 over the clock in hertz is the
        /// period in picoseconds, and dividing the floored result by 1000 gives nanoseconds. IQ
        /// skew may span two periods either way and IQ delay one. At 100e6 samples per second, t is
        /// 10000, so skew is limited to ±20 and delay to ±10.
        /// </summary>
        public void updateIQSkewRange(double sampleClock)
        {

            double t = 1e12/sampleClock;

            double skewRange = Math.Floor(2*t)/1000.0;
            double delayRange = Math.Floor(t)/1000.0;
            // IQSkew and m_IQSkew are the same object, so the property and field forms here set
            // limits on one value.
            IQSkew.doubleMax = skewRange;
            m_IQSkew.doubleMin = -skewRange;
            // Assigning the value to itself makes NumValue's setter handle the current value
            // against the new limits.
            m_IQSkew.Value = m_IQSkew.Value;
            IQDelay.doubleMax = delayRange;
            IQDelay.doubleMin = -delayRange;
            IQDelay.Value = IQDelay.Value;
        }

        public TriggerType Triggertype
        {
            get { return m_TriggerType; }
        }
        public TriggerSource Triggersource
        {
            get { return m_TriggerSource; }
        }
        public TrigExtSource Trigextsource
        {
            get { return m_TrigExtSource; }
        }
        public SignalStudio.Component.Polarity ExtTrigPolarity
        {
            get { return m_ExtTrigPolarity; }
        }
        public SignalStudio.Component.State TrigExtDelay
        {
            get { return m_TrigExtDelay; }
        }
        public NumValue ExtDelayTime
        {
            get { return m_ExtDelayTime; }
        }
        public ContinuousMode Continuousmode
        {
            get { return m_ContinuousMode; }
        }
        public RetriggerMode Retriggermode
        {
            get { return m_RetriggerMode; }
        }
        public SegAdvanceMode SegAdvancemode
        {
            get { return m_SegAdvanceMode; }
        }
        public TrigGateActive Triggateactive
        {
            get { return m_TrigGateActive; }
        }
        public SignalStudio.Component.State NoiseState
        {
            get { return m_NoiseState; }
        }
        public NumValue NoiseCN
        {
            get { return m_NoiseCN; }
        }
        public NumValue NoiseIntegBW
        {
            get { return m_NoiseIntegBW; }
        }
        public NumValue NoiseBWFactor
        {
            get { return m_NoiseBWFactor; }
        }
        public void updateNoiseBWFactorRange(double sampleClock)
        {
           
            // Above 50 MHz the factor may only be 1; at exactly 50e6 or below, 2 is allowed again.
            if (sampleClock > 50e6) // 50MHz
            {
                m_NoiseBWFactor.intMax = 1;
                // Reapplies the current factor so the setter sees it against the lowered top; the
                // other branch only raises the limit and needs no such step.
                m_NoiseBWFactor.intValue = m_NoiseBWFactor.intValue;
            }
            else
                m_NoiseBWFactor.intMax = 2;
        }

        

        

        

        


        /// <summary>
        /// Builds the header text in a fixed field order: quoted comment, sampling clock, runtime
        /// scaling and the negative marker list. Then come the ALC hold, alternate power and burst
        /// pulse sources as SCPI codes, the IQ modulation attenuation and both filters. With
        /// default settings the marker part reads NONE,M4,UNSPecified,M3. The sampling clock,
        /// scaling and filters use their own ToString.
        /// </summary>
        public string GetHeaderArgString(double peak, double rms)
        { 
            string args= "\""
                    + m_comment + "\","   // comments
                    + m_samplingClock.ToString() + ","		//SamplingClock in SamplesPerSec
                    + m_RuntimeScaling.ToString() + ","		//RuntimeScaling in Percent
                    + MarkerPolaryString() + ","	//Polarity Markers
                    + m_ALC_HOLD_src.SCPI + "," // ALC Hold SOURCE
                    + m_ALT_POWER_src.SCPI + ","   // Alt Power Source
                    + m_BURST_PULSE_src.SCPI + "," // Burst Pulse Source
                    + m_IqModAtten.SCPI + ","   // IQ Modulation Atten  AUTO | %f:<ATT> | DB | Millivolt | PCPeak | PCRMs <ATT>|7.0e6
                    + m_IqModFilter.ToString() + "," // IQ Modulation Filter
                    + m_IqOutFilter.ToString();   // IQ Output FILTER

            // The peak and rms are added only when both are positive. A zero or negative value
            // leaves both out, which prevents a header with only one of them. They are written
            // with a "." decimal point, so no culture adds a field.
            if ((peak > 0) && (rms > 0))
            {
                args += "," + peak.ToString(CultureInfo.InvariantCulture) + "," + rms.ToString(CultureInfo.InvariantCulture);

            }
            // No trailing comma is added when peak and rms are left out.
            return args;
        }

	}
}
