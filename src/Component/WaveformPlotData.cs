using System;

namespace SignalStudio.Component
{
    public class WaveformPlotData
    {


        /// <summary>
        /// CCDF data starts null, while the 2×6 result table is allocated up front and zero-filled
        /// by the runtime. This means Result is non-null even before any calculation, and
        /// SourceCCDF writes one row per CCDF curve into it.
        /// </summary>
        public WaveformPlotData()
        {
            m_ccdf_datas = null;
            m_results = new double[2][];
            m_results[0] = new double[6]; // NULL initialize.
            m_results[1] = new double[6]; // NULL initialize.
        }

        /// <summary>
        /// With a null source the object keeps its default state, so every cache stays null and
        /// FD_Span stays "- Hz". The span string is whatever Text a FrequencyMHzNumericControl
        /// shows for that value, so it follows that control's formatting.
        /// </summary>
        public WaveformPlotData( Engine.IQ_DATA m_source, Decimal span ) : this()
        {
            if (m_source == null)
            {
                return;
            }

            Calculate(m_source);
            Forms.FrequencyMHzNumericControl spanControl = new Forms.FrequencyMHzNumericControl();
            spanControl.Value = span;
            m_span = spanControl.Text;

        }

        // For communication .
        public event EventHandler ServiseRequest = null;
        /// <summary>
        /// Packs the command and its string and integer arguments into CmdEventArgs and raises
        /// ServiseRequest; with no subscriber nothing happens.
        /// </summary>
        protected void CallServiceRequest(string cmd, string argS, int argI)
        {
            if (ServiseRequest != null)
            {
                CmdEventArgs e = new CmdEventArgs(cmd);
                e.StrArg = argS;
                e.IntArg = argI;
                ServiseRequest(this, e);
            }
        }

        //Signal calculation.
        public void Calculate(SignalStudio.Component.Engine.IQ_DATA source)
        {
 
            Engine.CCDF   m_calculator = new SignalStudio.Component.Engine.CCDF();
            m_calculator.calculateCCDF(source, 50);

            // Assigning SourceCCDF converts the curves to dB and fills Result and PeakData, so
            // those getters reflect only the latest Calculate.
            SourceCCDF = m_calculator;

            // time domain
            m_CreateTimedomainWaveCash(source.IQ);
            // Both time-domain builders set TD_X_Max from the same clipped length, so the second
            // one writes the same text again.
            m_CreateTD_IQ_WaveCash(source.IQ);

            // frequnecy domain.
            m_CreateFD_POWER_WaveCash(source.IQ);

        }

        //Time Domain Plot Data.
        public const double minCCDF_Scale = -40.0;
        /// <summary>
        /// Each floor equals the log value at its clamp threshold. For time domain, 20·log10(1e-3)
        /// = -60. For frequency domain, 10·log10(1e-12) = -120. This keeps the plotted curves
        /// continuous at the floor.
        /// </summary>
        private const double m_TD_MinValue = -60.0;
        private const double m_FD_MinValue = -120.0;
        /// <summary>
        /// Only the first 2^20 samples feed the time-domain caches; longer inputs are truncated
        /// there, but not in the frequency-domain path.
        /// </summary>
        private const int MAX_SIZE_OF_PLOT = 1048576; // 2^20 .

        
        #region PRIVATE VARIABLES
        /// <summary>
        /// One dB curve per CCDF curve, produced by SourceCCDF; null until a calculation runs.
        /// </summary>
        private double[][]  m_ccdf_datas;
        private double[][]  m_results;
        /// <summary>
        /// One peak ratio per CCDF curve, copied in the same order as the curves.
        /// </summary>
        private double[]    m_peak;
        private double[]    m_TD_PowerWaveformCash;
        private double[]    m_TD_I_WaveformCash;
        private double[]    m_TD_Q_WaveformCash;

        /// <summary>
        /// Placeholder texts shown until a calculation replaces them.
        /// </summary>
        private string      m_span = "- Hz";
        private string      m_TD_X_Max = "max";

        private double[] m_FD_PowerWaveformCash;
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Amplitude to dB; anything under 1e-3 is clamped to -60 dB, which is also 20*log10(1e-3),
        /// so the floor is continuous and Log10(0) never yields -infinity.
        /// </summary>
        private double toLog10_inTD( double val )
        {
            if (val < 0.001)
            {
                return m_TD_MinValue;
            }
            else
            {
                return 20.0 * Math.Log10(val);
            }
        }

        /// <summary>
        /// The frequency path passes magnitude squared (power), which is why the factor is 10
        /// rather than 20; anything under 1e-12, including zero, maps to -120 so Log10(0) never
        /// occurs.
        /// </summary>
        private double toLog10_inFD(double val)
        {
            if (val < 0.000000000001)
            {
                return m_FD_MinValue;
            }
            else
            {
                return 10.0 * Math.Log10(val);
            }
        }

        /// <summary>
        /// The group size is length/500 rounded to nearest, with a minimum of 1. For 1,200 samples
        /// it is floor(2.4+0.5)=2, giving 600 groups, no remainder and 2,400 doubles. For 1,001
        /// samples it is also 2, giving 500 groups plus one leftover sample in an extra group, so
        /// 2,004 doubles. Under 250 samples the rounding gives 0, which is clamped to 1, so each
        /// sample is its own group.
        /// </summary>
        private void m_CreateTimedomainWaveCash(Complex[] srcWave)
        {
            if (srcWave == null)
            {
                m_TD_PowerWaveformCash = null;
                return;
            }

            int m_data_length = srcWave.Length > MAX_SIZE_OF_PLOT ? MAX_SIZE_OF_PLOT : srcWave.Length;
            // The index of the last plotted sample; for example "1199" for 1,200 samples.
            TD_X_Max = ( m_data_length - 1).ToString();
            

            int m_denomi = Convert.ToInt32(Math.Floor(m_data_length / 500.0 + 0.5));
            if (m_denomi < 1)
            {
                m_denomi = 1;
            }

            int m_length = m_data_length / m_denomi;
            int m_rest = m_data_length - m_length * m_denomi;

            m_TD_PowerWaveformCash = new double[(m_length + (m_rest == 0 ? 0 : 1)) * 4];

            double m_pos, m_avg, m_minVal, m_maxVal;

            int l_counter = 0;

            for (int i = 0; i < m_length; i++)
            {
                // The slot named m_avg holds the group's first sample, not a mean. m_pos ends as
                // the group's last sample, and for a one-sample group all four stored values are
                // equal.
                m_maxVal =  m_avg = m_minVal = toLog10_inTD(srcWave[l_counter++].Magnitude);
                m_pos = m_avg;

                for (int j = 1; j < m_denomi; j++)
                {
                    m_pos = toLog10_inTD(srcWave[l_counter++].Magnitude);
                    // An else-if is enough because max and min both start at the first value, so
                    // no value can be above the max and below the min at once.
                    if (m_pos > m_maxVal)
                    {
                        m_maxVal = m_pos;
                    }
                    else if (m_pos < m_minVal)
                    {
                        m_minVal = m_pos;
                    }
                }

                m_TD_PowerWaveformCash[i * 4] = m_avg;
                m_TD_PowerWaveformCash[i * 4 + 1] = m_maxVal;
                m_TD_PowerWaveformCash[i * 4 + 2] = m_minVal;
                m_TD_PowerWaveformCash[i * 4 + 3] = m_pos;
            }


            // Leftover samples, fewer than one full group, form one extra group at index m_length,
            // which matches the extra slot allocated above.
            if (m_rest > 0)
            {
                m_maxVal = m_avg = m_minVal = toLog10_inTD(srcWave[l_counter++].Magnitude);
                m_pos = m_avg;

                // l_counter is already past the leftover group's first sample, so the loop resumes
                // at the second and runs to the clipped length.
                for (   /*none*/; l_counter < m_data_length; l_counter++)
                {
                    m_pos = toLog10_inTD(srcWave[l_counter].Magnitude);
                    if (m_pos > m_maxVal)
                    {
                        m_maxVal = m_pos;
                    }
                    else if (m_pos < m_minVal)
                    {
                        m_minVal = m_pos;
                    }
                }

                m_TD_PowerWaveformCash[m_length * 4] = m_avg;
                m_TD_PowerWaveformCash[m_length * 4 + 1] = m_maxVal;
                m_TD_PowerWaveformCash[m_length * 4 + 2] = m_minVal;
                m_TD_PowerWaveformCash[m_length * 4 + 3] = m_pos;
            }

        }

        private void m_CreateTD_IQ_WaveCash(Complex[] srcWave)
        {
            if (srcWave == null)
            {
                m_TD_I_WaveformCash = null;
                m_TD_Q_WaveformCash = null;
                return;
            }

            int m_data_length = srcWave.Length > MAX_SIZE_OF_PLOT ? MAX_SIZE_OF_PLOT : srcWave.Length;
            TD_X_Max = (m_data_length - 1).ToString();
            
            int m_denomi = Convert.ToInt32(Math.Floor(m_data_length / 500.0 + 0.5));
            if (m_denomi < 1)
            {
                m_denomi = 1;
            }

            int m_length = m_data_length / m_denomi;
            int m_rest = m_data_length - m_length * m_denomi;


            m_TD_I_WaveformCash = new double[(m_length + (m_rest == 0 ? 0 : 1)) * 4];
            m_TD_Q_WaveformCash = new double[(m_length + (m_rest == 0 ? 0 : 1)) * 4];

            double m_posI, m_maxI, m_minI, m_avgI;
            double m_posQ, m_maxQ, m_minQ, m_avgQ;

            int l_counter = 0;

            for (int i = 0; i < m_length; i++)
            {
                // Re is read before the counter advances on the following Im read, so both come
                // from the same sample.
                m_maxI = m_avgI = m_minI = srcWave[l_counter].Re; m_posI = m_avgI;
                m_minQ = m_posQ = m_maxQ = m_avgQ = srcWave[l_counter++].Im;

                for (int j = 1; j < m_denomi; j++)
                {
                    m_posI = srcWave[l_counter].Re; m_posQ = srcWave[l_counter++].Im;

                    if (m_posI > m_maxI) { m_maxI = m_posI; }
                    else if (m_posI < m_minI) { m_minI = m_posI; }

                    if (m_posQ > m_maxQ) { m_maxQ = m_posQ; }
                    else if (m_posQ < m_minQ) { m_minQ = m_posQ; }

                }

                m_TD_I_WaveformCash[i * 4 + 0] = m_avgI;
                m_TD_I_WaveformCash[i * 4 + 1] = m_maxI;
                m_TD_I_WaveformCash[i * 4 + 2] = m_minI;
                m_TD_I_WaveformCash[i * 4 + 3] = m_posI;

                m_TD_Q_WaveformCash[i * 4 + 0] = m_avgQ;
                m_TD_Q_WaveformCash[i * 4 + 1] = m_maxQ;
                m_TD_Q_WaveformCash[i * 4 + 2] = m_minQ;
                m_TD_Q_WaveformCash[i * 4 + 3] = m_posQ;


            }

            if (m_rest > 0)
            {
                m_maxI = m_avgI = m_minI = srcWave[l_counter].Re; m_posI = m_avgI;
                m_minQ = m_posQ = m_maxQ = m_avgQ = srcWave[l_counter++].Im;

                for (/*NONE*/; l_counter < m_data_length; l_counter++)
                {
                    m_posI = srcWave[l_counter].Re; m_posQ = srcWave[l_counter].Im;

                    if (m_posI > m_maxI) { m_maxI = m_posI; }
                    else if (m_posI < m_minI) { m_minI = m_posI; }

                    if (m_posQ > m_maxQ) { m_maxQ = m_posQ; }
                    else if (m_posQ < m_minQ) { m_minQ = m_posQ; }
                }

                m_TD_I_WaveformCash[m_length * 4 + 0] = m_avgI;
                m_TD_I_WaveformCash[m_length * 4 + 1] = m_maxI;
                m_TD_I_WaveformCash[m_length * 4 + 2] = m_minI;
                m_TD_I_WaveformCash[m_length * 4 + 3] = m_posI;

                m_TD_Q_WaveformCash[m_length * 4 + 0] = m_avgQ;
                m_TD_Q_WaveformCash[m_length * 4 + 1] = m_maxQ;
                m_TD_Q_WaveformCash[m_length * 4 + 2] = m_minQ;
                m_TD_Q_WaveformCash[m_length * 4 + 3] = m_posQ;
            }
        }

        /// <summary>
        /// Forwards an incoming CmdEventArgs through CallServiceRequest; if the args are of another
        /// type, the cast throws and the empty catch drops the event.
        /// </summary>
        private void m_ServiceHandler(Object sender, EventArgs e)
        {
            try
            {
                CmdEventArgs ce = (CmdEventArgs) e;
                CallServiceRequest(ce.CmdText, ce.StrArg, ce.IntArg);
            }
            catch { }
        }


        /// <summary>
        /// The spectrum comes from Engine.FFT with 1024 passed in, and the null check is on its
        /// Result rather than on the input. For a 1024-point result the group size is
        /// floor(2.048+0.5)=2, giving 512 groups and 2,048 doubles; no MAX_SIZE_OF_PLOT cap applies
        /// here.
        /// </summary>
        private void m_CreateFD_POWER_WaveCash(Complex[] src)
        {
            
            Engine.FFT m_FFTPostDisp = new SignalStudio.Component.Engine.FFT(src, 1024);
            Complex[] m_source = m_FFTPostDisp.Result;
            

            if (m_source == null)
            {
                m_FD_PowerWaveformCash = null;
                return;
            }

            int m_denomi = Convert.ToInt32(Math.Floor(m_source.Length / 500.0 + 0.5));
            if (m_denomi < 1)
            {
                m_denomi = 1;
            }

            int m_length = m_source.Length / m_denomi;
            int m_rest = m_source.Length - m_length * m_denomi;

            m_FD_PowerWaveformCash = new double[(m_length + (m_rest == 0 ? 0 : 1)) * 4];

            double m_pos, m_avg, m_minVal, m_maxVal;

            int l_counter = 0;

            for (int i = 0; i < m_length; i++)
            {
                m_maxVal = m_avg = m_minVal = toLog10_inFD(m_source[l_counter++].MagnitudeSquared);
                m_pos = m_avg;

                for (int j = 1; j < m_denomi; j++)
                {
                    m_pos = toLog10_inFD(m_source[l_counter++].MagnitudeSquared);
                    if (m_pos > m_maxVal)
                    {
                        m_maxVal = m_pos;
                    }
                    else if (m_pos < m_minVal)
                    {
                        m_minVal = m_pos;
                    }
                }

                m_FD_PowerWaveformCash[i * 4] = m_avg;
                m_FD_PowerWaveformCash[i * 4 + 1] = m_maxVal;
                m_FD_PowerWaveformCash[i * 4 + 2] = m_minVal;
                m_FD_PowerWaveformCash[i * 4 + 3] = m_pos;
            }


            if (m_rest > 0)
            {
                m_maxVal = m_avg = m_minVal = toLog10_inFD(m_source[l_counter++].MagnitudeSquared);
                m_pos = m_avg;

                for (/*none*/; l_counter < m_source.Length; l_counter++)
                {
                    m_pos = toLog10_inFD(m_source[l_counter].MagnitudeSquared);
                    if (m_pos > m_maxVal)
                    {
                        m_maxVal = m_pos;
                    }
                    else if (m_pos < m_minVal)
                    {
                        m_minVal = m_pos;
                    }
                }

                m_FD_PowerWaveformCash[m_length * 4] = m_avg;
                m_FD_PowerWaveformCash[m_length * 4 + 1] = m_maxVal;
                m_FD_PowerWaveformCash[m_length * 4 + 2] = m_minVal;
                m_FD_PowerWaveformCash[m_length * 4 + 3] = m_pos;
            }
        }


        #endregion



        #region Interfaces : Source

        /// <summary>
        /// Write-only. For curve i, each slot k of m_results[i] ends as the largest index j whose
        /// value is at least the threshold 10, 1, 0.1, 0.01, 1e-3 or 1e-4. This holds because later
        /// matches overwrite earlier ones. A threshold never reached leaves the slot's earlier
        /// content.
        /// </summary>
        public Engine.CCDF SourceCCDF
        {
            set
            {
                int count = value.GetCCDFcurve.Length;

                m_ccdf_datas = new double[count][];
                m_peak = new double[count];

                for (int i = 0; i < count; ++i)
                {
                    double[] pix = value.GetCCDFcurve[i];
                    m_ccdf_datas[i] = new double[pix.Length];

                    for (int j = 0; j < pix.Length; ++j)
                    {
                        double elem = pix[j];

                        if ( elem >= 1E+1) m_results[i][0] = j;
                        if ( elem >= 1E-0) m_results[i][1] = j;
                        if ( elem >= 1E-1) m_results[i][2] = j;
                        if ( elem >= 1E-2) m_results[i][3] = j;
                        if ( elem >= 1E-3) m_results[i][4] = j;
                        if ( elem >= 1E-4) m_results[i][5] = j;
                        
                        // Values below 1e-4 plot at -40, which equals 10·log10(1e-4), so the curve
                        // meets its floor smoothly; for example, 0.01 becomes -20.
                        m_ccdf_datas[i][j] = elem < 1E-4 ? minCCDF_Scale : 10 * Math.Log10(elem);
                    }

                    m_peak[i] = value.PeakRatio[i];
                }
            }
        }
        #endregion

        #region Interfaces : Time Domain ( CCDF )
        /// <summary>
        /// Returns the internal array, so changes made by a caller alter this object's data.
        /// </summary>
        public double[][] CurveData
        {
            get 
            {
                return m_ccdf_datas;
            }
        }

        public double[]   PeakData
        {
            get
            {
                return m_peak;
            }
        }

        public double[][] Result
        {
            get
            {
                return m_results;
            }
        }
       
        #endregion

        #region Interfaces : Time Domain Waveform
        
        /// <summary>
        /// Four doubles per group, in the order first, max, min, last, all in dB; null when
        /// Calculate last saw a null IQ array.
        /// </summary>
        public double[] TD_Power
        {
            get
            {
                return m_TD_PowerWaveformCash;
            }
        }

        public double[] TD_I_Signal
        {
            get
            {
                return m_TD_I_WaveformCash;
            }
        }

        public double[] TD_Q_Signal
        {
            get
            {
                return m_TD_Q_WaveformCash;
            }
        }

        /// <summary>
        /// Also written by both time-domain builders on every Calculate, which overwrites any value
        /// set from outside.
        /// </summary>
        public string TD_X_Max
        {
            get { return m_TD_X_Max; }
            set { m_TD_X_Max = value; }
        }
        #endregion

        #region Interfaces : Frequency Domain Waveform
        
        public double[] FD_Power
        {
            get
            {
                return m_FD_PowerWaveformCash;
            }
        }

        /// <summary>
        /// Changes from "- Hz" only through the constructor that takes a non-null source.
        /// </summary>
        public string FD_Span 
        {
            get { return m_span; }
        }

        #endregion


    }

}
