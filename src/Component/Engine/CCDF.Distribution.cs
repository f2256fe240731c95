using System;

namespace SignalStudio.Component.Engine
{
	public partial class CCDF
	{
		/// <summary>
		/// One CCDF curve: element j is the percentage of the samples (those the burst mask marks,
		/// when one is given) whose power is at least j/resolution dB above the mean power rms^2,
		/// for j from 0 to MAX_DB*resolution.
		/// </summary>
		private double[] calcDistribution(Complex[] iq, DataBitArray burst, int resolution, double rms)
		{
			int top = (int)(MAX_DB * resolution);
			double[] curve = new double[top + 1];
			double meanPower = rms * rms;
			int total = 0;

			for(int i=0; i<iq.Length; i++)
			{
				if(burst != null && burst[i] == 0) continue;
				total++;
				double ratio = iq[i].MagnitudeSquared / meanPower;
				if(!(ratio >= 1)) continue;
				// Counted in the highest bin it reaches; the sums below spread it to the bins under it.
				double bin = Math.Floor(10 * Math.Log10(ratio) * resolution);
				curve[bin > top ? top : (int)bin] += 1;
			}
			for(int j=top-1; j>=0; j--)
			{
				curve[j] += curve[j+1];
			}
			for(int j=0; j<=top && total > 0; j++)
			{
				curve[j] = curve[j] * 100.0 / total;
			}
			return curve;
		}
	}
}
