/*
 * Holds complex IQ sample arrays with their marker and mask bit arrays and summary levels, and
 * rescales or frequency-shifts the samples. IQ_DATA keeps a WaveStatistics object whose -1 values
 * mean a level is unknown. Its normalize methods compute levels from the samples and masks only
 * when the chosen level is negative, then divide the samples and every stored level by that
 * reference so it becomes 1. Stale positive levels left after IQ is replaced are used as they
 * stand. IQ_Waveform pairs an original and a working IQ_DATA with two decimal ratios, from which
 * the frequency shift derives a per-sample phase step that rotates the working samples.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;


namespace SignalStudio.Component.Engine
{
    /// <summary>
    /// One block of IQ samples plus per-sample bit arrays and the cached levels used to rescale it.
    /// </summary>
    public class IQ_DATA
    {
        private Complex[] m_iq_waveform;
        private DataBitArray m_marker1;
        private DataBitArray m_marker2;
        private DataBitArray m_marker3;
        private DataBitArray m_marker4;
        /// <summary>
        /// Burst and ALC masks count in the statistics only where a bit is 1, and only when the
        /// mask length equals the sample count.
        /// </summary>
        private DataBitArray m_BurstMask;
        private DataBitArray m_ALCMask;
        /// <summary>
        /// Null until first needed; the normalize methods and calculateWaveformStatistics create it
        /// with all levels at -1.
        /// </summary>
        private WaveStatistics m_waveformStatistics;

        public IQ_DATA()
        {
            m_iq_waveform = null;
            m_marker1 = null;
            m_marker2 = null;
            m_marker3 = null;
            m_marker4 = null;
            m_BurstMask = null;
            m_ALCMask = null;
            m_waveformStatistics = null;
        }

        public Complex[] IQ
        {
            get { return this.m_iq_waveform; }
            set { m_iq_waveform = value; }
        }

        public DataBitArray Marker1
        {
            get { return this.m_marker1; }
            set { m_marker1 = value; }
        }

        public DataBitArray Marker2
        {
            get { return this.m_marker2; }
            set { m_marker2 = value; }
        }

        public DataBitArray Marker3
        {
            get { return this.m_marker3; }
            set { m_marker3 = value; }
        }

        public DataBitArray Marker4
        {
            get { return this.m_marker4; }
            set { m_marker4 = value; }
        }

        public DataBitArray BurstMask
        {
            get { return this.m_BurstMask; }
            set { m_BurstMask = value; }
        }

        public DataBitArray ALCMask
        {
            get { return this.m_ALCMask; }
            set { m_ALCMask = value; }
        }

        public WaveStatistics WaveStatistics
        {
            get { return this.m_waveformStatistics; }
            set { m_waveformStatistics = value; }
        }

        public bool applyNormalizePeak()
        {
            return applyNormalizePeak(PhasePolarity.Type.NORMAL);
        }

        /// <summary>
        /// Returns false only when there are no samples; otherwise it returns true whether or not
        /// anything was scaled.
        /// </summary>
        public bool applyNormalizePeak(PhasePolarity.Type pol)
        {
            if (m_iq_waveform == null) return false;
            if (m_waveformStatistics == null) m_waveformStatistics = new WaveStatistics();
            // A peak of exactly 0 is taken as a known silent waveform, so the RMS levels are
            // zeroed and the samples are not touched.
            if (m_waveformStatistics.Peak == 0)
            {
                m_waveformStatistics.RMS_Leveling = 0;
                m_waveformStatistics.RMS_Burst = 0;
                m_waveformStatistics.RMS_Overall = 0;
            }
            else
            {
                // A negative peak is the -1 "not yet computed" value, so the levels are filled in
                // from the samples first.
                if (m_waveformStatistics.Peak < 0) calculateWaveformStatistics();
                if (m_waveformStatistics.Peak > 0)
                {
                    // The only difference for INVERTED is the extra true passed to Scale.
                    if (pol == PhasePolarity.Type.INVERTED)
                    {
                        ComplexUtility.Scale(m_iq_waveform, 1.0 / m_waveformStatistics.Peak, true);
                    }
                    else
                    {
                        ComplexUtility.Scale(m_iq_waveform, 1.0 / m_waveformStatistics.Peak);
                    }
                    // The RMS levels are divided by the same factor so their ratio to the peak is
                    // kept; peak 5 with RMS_Overall 3.606 becomes peak 1 with RMS_Overall 0.721.
                    m_waveformStatistics.RMS_Leveling /= m_waveformStatistics.Peak;
                    m_waveformStatistics.RMS_Burst /= m_waveformStatistics.Peak;
                    m_waveformStatistics.RMS_Overall /= m_waveformStatistics.Peak;
                    m_waveformStatistics.Peak = 1;
                }
                else
                {
                    // Reached when the computed peak is 0, as for all-zero samples, or for an
                    // empty array, where RMS_Overall came out NaN from 0/0.
                    m_waveformStatistics.Peak = 0;
                    m_waveformStatistics.RMS_Leveling = 0;
                    m_waveformStatistics.RMS_Burst = 0;
                    m_waveformStatistics.RMS_Overall = 0;
                }

            }
            return true;
        }

        /// <summary>
        /// Scales so the leveling RMS becomes 1, with the same false/true return rule as the peak
        /// version.
        /// </summary>
        public bool applyNormalizeRMS()
        {
            if (m_iq_waveform == null) return false;
            if (m_waveformStatistics == null) m_waveformStatistics = new WaveStatistics();
            // Zero leveling RMS is treated as silence: other levels are zeroed and samples are
            // left unscaled.
            if (m_waveformStatistics.RMS_Leveling == 0)
            {
                m_waveformStatistics.Peak = 0;
                m_waveformStatistics.RMS_Overall = 0;
                m_waveformStatistics.RMS_Burst = 0;
            }
            else
            {
                // If no ALC mask matches the waveform length, the whole waveform is the leveling
                // RMS; a mask with no sample set leaves it -1 and the else branch zeroes the rest.
                if (m_waveformStatistics.RMS_Leveling < 0) this.calculateWaveformStatistics();
                if (m_waveformStatistics.RMS_Leveling > 0)
                {
                    // RMS_Leveling is a double, so 1 / RMS_Leveling is floating division; a
                    // leveling RMS of 2 halves every sample and the peak.
                    ComplexUtility.Scale(m_iq_waveform, 1 / m_waveformStatistics.RMS_Leveling);
                    m_waveformStatistics.Peak /= m_waveformStatistics.RMS_Leveling;
                    m_waveformStatistics.RMS_Overall /= m_waveformStatistics.RMS_Leveling;
                    m_waveformStatistics.RMS_Burst /= m_waveformStatistics.RMS_Leveling;
                    m_waveformStatistics.RMS_Leveling = 1;
                }
                else
                {
                    m_waveformStatistics.Peak = 0;
                    m_waveformStatistics.RMS_Overall = 0;
                    m_waveformStatistics.RMS_Burst = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// One pass over the samples accumulates peak power, total power and the masked sums, then
        /// takes square roots at the end.
        /// </summary>
        private void calculateWaveformStatistics()
        {
            if (m_iq_waveform == null) return;
            if (m_waveformStatistics == null) m_waveformStatistics = new WaveStatistics();
            double sumOfPower = 0;
            double burstPower = 0;
            double levelingPower = 0;
            double peakPowerSquared = 0;
            int countBurst = 0, countLeveling = 0;
            bool calcBurstPower = false, calcLevelingPower = false;
            if (m_BurstMask != null
                && m_iq_waveform.Length == m_BurstMask.Length) calcBurstPower = true;
            if (m_ALCMask != null
                && m_iq_waveform.Length == m_ALCMask.Length) calcLevelingPower = true;
            for (int i = 0; i < m_iq_waveform.Length; i++)
            {
                // Working in squared magnitude avoids a square root per sample; only the final
                // peak and means are rooted.
                double power = m_iq_waveform[i].MagnitudeSquared;
                if (power > peakPowerSquared) peakPowerSquared = power;
                sumOfPower += power;
                if (calcBurstPower && m_BurstMask[i] == 1)
                {
                    burstPower += power;
                    countBurst++;
                }
                if (calcLevelingPower && m_ALCMask[i] == 1)
                {
                    levelingPower += power;
                    countLeveling++;
                }
            }
            // For samples (3,4) and (0,1), powers are 25 and 1, so Peak is 5 and RMS_Overall is
            // sqrt(13), about 3.606; an ALC mask of 1,0 gives RMS_Leveling 5.
            m_waveformStatistics.Peak = System.Math.Sqrt(peakPowerSquared);
            m_waveformStatistics.RMS_Overall = System.Math.Sqrt(sumOfPower / m_iq_waveform.Length);
            // With no masked samples, RMS_Burst and RMS_Leveling keep their previous values;
            // without a matching ALC mask, the leveling RMS is the overall one.
            if (countBurst > 0) m_waveformStatistics.RMS_Burst = System.Math.Sqrt(burstPower / countBurst);
            if (countLeveling > 0) m_waveformStatistics.RMS_Leveling = System.Math.Sqrt(levelingPower / countLeveling);
            else if (!calcLevelingPower) m_waveformStatistics.RMS_Leveling = m_waveformStatistics.RMS_Overall;
        }
    }

    /// <summary>
    /// Pairs the source samples with a working copy; the frequency shift acts on the working data
    /// only.
    /// </summary>
    public class IQ_Waveform
    {
        private IQ_DATA m_srcData = null;
        private IQ_DATA m_wfmData = null;
        /// <summary>
        /// The shift divides by samplingRatio when turning hertz into whole cycles over the
        /// waveform length.
        /// </summary>
        private decimal m_samplingRatio;
        private decimal m_oversampleRatio;

        public IQ_Waveform()
        {
            // Both ratios start at zero and are divisors in applyFrequencyShift, so they are set
            // before it is called.
            m_oversampleRatio=new decimal(0);
        }

        public IQ_DATA originalIqWaveform
        {
            get { return this.m_srcData; }
            set { m_srcData = value; }
        }

        public IQ_DATA waveformData
        {
            get { return this.m_wfmData; }
            set { m_wfmData = value; }
        }

        public decimal oversampleRatio
        {
            get { return m_oversampleRatio; }
            set { m_oversampleRatio = value; }
        }

        public decimal samplingRatio
        {
            get { return m_samplingRatio; }
            set { m_samplingRatio = value; }
        }

        public bool applyPreFirClip()
        {
            if (m_srcData == null) return false;
            return true;
        }

        public bool applyPostFirClip()
        {
            if (m_srcData == null) return false;
            return true;
        }

        /// <summary>
        /// Folds the start phase by whole turns, converts it to radians, derives a per-sample phase
        /// step from an integer cycle count, and replaces IQ with the rotated samples.
        /// </summary>
        public bool applyFrequencyShift(double initialPhaseInDegree, double offsetInHz)
        {
            if (m_wfmData == null) return false;
            double deltaPhaseInRadian;
            // The sign is taken before folding, so the +360 step below depends on the caller's
            // value, not the folded one.
            double sign = Math.Sign (initialPhaseInDegree);
//********* the initial input is -360< < 360 degree. need to fix them first
            Console.WriteLine ("Before {0}",initialPhaseInDegree);
			double quotient;
			// Ceiling removes whole turns toward zero for negatives: -450 gives quotient -1 and
			// -90, which the sign step turns into 270; 720 gives 0.
			if ((initialPhaseInDegree>=360)||(initialPhaseInDegree<=-360))
			{
				quotient=Math.Ceiling(initialPhaseInDegree/360);
				initialPhaseInDegree=initialPhaseInDegree-quotient*360;
			}
            // A negative start such as -30 becomes the same angle 330.
            if (sign < 0)
            {
                initialPhaseInDegree = 360 + initialPhaseInDegree;
            }
			Console.WriteLine ("after {0}",initialPhaseInDegree);
			initialPhaseInDegree = initialPhaseInDegree * Math.PI * 2 / 360.0;		// in Radian
			// cal. the delta phases in deltaf. Use integer solution. Otherwise, too much numerical errors
			long OffsetInHz = (long)Math.Round(offsetInHz * m_wfmData.IQ.LongLength / (double)m_samplingRatio, MidpointRounding.AwayFromZero);
			// With k whole cycles, the step is k·2π/oversampleRatio/N, so N steps total
			// k·2π/oversampleRatio; k=2, N=1000, ratio 1 gives about 0.012566 rad per sample.
			deltaPhaseInRadian = (double)OffsetInHz * 2*Math.PI / (double)m_oversampleRatio / m_wfmData.IQ.LongLength;
			// The rotated array replaces IQ; WaveStatistics is not touched here.
			m_wfmData.IQ = ComplexUtility.RotateIQ (m_wfmData.IQ, initialPhaseInDegree, deltaPhaseInRadian);
            return true;
        }

    }

    /// <summary>
    /// Cached waveform levels in linear amplitude units.
    /// </summary>
    public class WaveStatistics
    {
        /// <summary>
        /// -1 marks a level as not yet computed; the normalize methods test for negative values to
        /// trigger calculation.
        /// </summary>
        private double m_RMS_Leveling = -1;
        private double m_RMS_Burst = -1;
        private double m_RMS_Overall = -1;
        private double m_Peak = -1;
        private double m_PeakI = -1;
        private double m_PeakQ = -1;

        public WaveStatistics()
        {
        }

        public double RMS_Leveling
        {
            get { return m_RMS_Leveling; }
            set { m_RMS_Leveling = value; }
        }

        public double RMS_Overall
        {
            get { return m_RMS_Overall; }
            set { m_RMS_Overall = value; }
        }
        public double RMS_Burst
        {
            get { return m_RMS_Burst; }
            set { m_RMS_Burst = value; }
        }
        public double Peak
        {
            get { return m_Peak; }
            set { m_Peak = value; }
        }
        public double PeakI
        {
            get { return m_PeakI; }
            set { m_PeakI = value; }
        }
        public double PeakQ
        {
            get { return m_PeakQ; }
            set { m_PeakQ = value; }
        }
    }
}
