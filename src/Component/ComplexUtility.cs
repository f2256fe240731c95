/*
 * Static helpers that change arrays of Complex samples in place: peak and RMS normalization,
 * scaling with an optional sign flip of the imaginary (Q) part, power clipping and phase rotation.
 * Every helper skips a null array or returns 0 or null for it.
 */
using System;

namespace SignalStudio.Component
{
	public class ComplexUtility
	{
		public static void Normalize(Complex[] input)
		{
			if(input == null) return;
			double val = MaxAbs(input);
			// Skipped when the peak is 0 (an empty or all-zero array), which avoids dividing by
			// zero; e.g. a peak magnitude of 4 scales every sample by 0.25.
			if(val > 0) Scale(input, 1.0/val);
		}

		public static double MaxAbs(Complex[] input)
		{
			if(input == null) return 0;
			double val = 0;
			for(int i=0;i<input.Length;i++)
			{
				double val2 = input[i].Magnitude;
				if(val2 > val) val = val2;
			}
			return val;
		}

		public static void Scale(Complex[] input, double scaleValue)
		{
			if(input == null) return;
			for(int i=0;i<input.Length;i++)
			{
				input[i] *= scaleValue;
			}
		}

		public static void Scale(Complex[] input, double scaleValue, bool QAxisInverted)
		{
			if(input == null) return;
			double scaleValueQ = scaleValue;
			if (QAxisInverted)
			{
				scaleValueQ = -scaleValueQ;
			}
			for (int i = 0; i < input.Length; i++)
			{
				input[i].Re *= scaleValue;
				input[i].Im *= scaleValueQ;
			}
		}

		public static double Rms(Complex[] input, int Count)
		{
			if (Count <= 0 || input == null) return 0;
			double ret = 0; 
			// Power is summed over the whole array but divided by Count; e.g. powers 1 and 3 with
			// Count 2 give sqrt(4/2) = 1.414.
			for(int i=0;i<input.Length;i++)
			{
				ret += input[i].MagnitudeSquared;
			}
			ret = Math.Sqrt(ret/Count);
			return ret;
		}

		public static void NormalizeRMS(Complex[] input, int Count)
		{
			double val = Rms(input, Count);
			if(val>0) Scale(input, 1.0/val);
		}

		public static void ClipByPowerValue(Complex[] input, double clipValue)
		{
			if(input == null) return;
			for(int i=0;i<input.Length;i++)
			{
				double power = input[i].MagnitudeSquared;
				// Scaling by sqrt(clipValue/power) keeps the phase and brings the power exactly to
				// clipValue; e.g. power 4 with clip 1 scales the sample by 0.5.
				if(power > clipValue) input[i] *= Math.Sqrt(clipValue / power);
			}
		}

		public static Complex[] RotateIQ(Complex[] srcBuf, double initialPhase, double deltaPhaseInRadian)
		{
			if (srcBuf == null) return srcBuf;
            double phase = initialPhase;
            double deltaPhase = deltaPhaseInRadian;
			for (int i = 0; i < srcBuf.Length; i++)
			{
				Complex tmp = new Complex(Math.Cos(phase), Math.Sin(phase));
				srcBuf[i] *= tmp;
                phase += deltaPhase;
                // One wrap per step keeps the running phase near ±2π, so the cos/sin arguments
                // stay small over long buffers.
                if (phase > 2 * Math.PI)
                {
                    phase -= 2 * Math.PI;
                }
                else if (phase < -2 * Math.PI)
                {
                    phase += 2 * Math.PI;
                }
			}
			return srcBuf;
		}
	}
}
