/*
 * Computes the peak, RMS and peak-to-RMS ratio of an IQ waveform, then one distribution curve per
 * RMS value. calculateCCDF takes the statistics stored on the input when they are valid and
 * otherwise measures them with calcPower. Curve 0 always covers the whole waveform; a second curve
 * for the burst mask is added only when a burst RMS and a mask both exist. Results stay in fields
 * read through the internal properties.
 */
using System;
using SignalStudio;

namespace SignalStudio.Component.Engine
{
	/// <summary>
	/// Summary description for CCDF.
	/// </summary>
	public partial class CCDF
	{
		/// <summary>
		/// Multiplier that turns an amplitude ratio into decibels: a peak of 2 over an RMS of 1
		/// gives 20 × log10(2) ≈ 6.02.
		/// </summary>
		private const double MAX_DB     =  20.0;
		private double[] m_rms;
		private double   m_peak;
		private double[] m_peak_ratio;
		private double[][] m_ccdf;
	
		public CCDF()
		{
			m_rms = new double[1];
			m_peak = 0;
			m_peak_ratio = new double[1];
			m_ccdf = null;
		}

		internal double[] RMS
		{
			get{ return m_rms; }
		}

		internal double Peak
		{
			get{ return m_peak; }
		}

		internal double[] PeakRatio
		{
			get{ return m_peak_ratio; }
		}

		internal double[][] GetCCDFcurve
		{
			get{ return m_ccdf; }
		}
	
		public void calculateCCDF(IQ_DATA input, int resolution)
		{
			if(input == null) return;
			if(input.IQ == null) return;
		
			// div counts the curves; it stays 1 whenever calcPower supplies the values.
			int div = 1;
			if(input.WaveStatistics != null)
			{
				if(input.WaveStatistics.Peak >= 0 && input.WaveStatistics.RMS_Overall >= 0)
				{
					m_peak = input.WaveStatistics.Peak;
				
					if(input.WaveStatistics.RMS_Burst >= 0 && input.BurstMask != null) div = 2;
					m_rms = new double[div];
					m_peak_ratio = new double[div];
					m_rms[0] = input.WaveStatistics.RMS_Overall;
					m_peak_ratio[0] = Math.Log10(m_peak / m_rms[0]) * MAX_DB;
					if(div == 2)
					{
						m_rms[1] = input.WaveStatistics.RMS_Burst;
						m_peak_ratio[1] = Math.Log10(m_peak / m_rms[1]) * MAX_DB;
					}
				}
				else calcPower(input.IQ);
			}
			else calcPower(input.IQ);
			
			m_ccdf = new double[div][];
			for(int i=0; i<div; i++)
			{
				DataBitArray burst = (i==0)? null : input.BurstMask;
				m_ccdf[i] = calcDistribution(input.IQ, burst,resolution, m_rms[i]);
			}
		}

		private void calcPower(Complex[] input)
		{
			if(input == null) return;
		
			int mLength = input.Length;
			double power = 0;
			double peak = 0;
			double amp;

			for(int i=0; i<mLength; i++)
			{
				double pow = input[i].MagnitudeSquared;
				power += pow;
				amp = Math.Sqrt(pow);
				if(peak < amp) peak = amp;
			}
			m_rms[0] = Math.Sqrt(power / mLength);
			m_peak = peak;
			m_peak_ratio[0] = Math.Log10(m_peak / m_rms[0]) * MAX_DB;
		}
	}
}
