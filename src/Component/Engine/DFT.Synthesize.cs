using System;

namespace SignalStudio.Component.Engine
{
	public partial class DFT
	{
		/// <summary>
		/// Copies Source into Dest in the digit-reversed order of the factors: with digits j[K] in
		/// 0..Factors[K]-1, Dest[j[1] + Factors[1]*(j[2] + Factors[2]*(...))] is
		/// Source[sum of j[K]*N2[K]], so that each stage finds its sub-transforms side by side.
		/// </summary>
		private void ReorderSeries(int Count, int[] Factors, int[] N2, Complex[] Source, ref Complex[] Dest)
		{
			int[] Digit = new int[cMaxFactorCount+2];
			int K, Index = 0;

			if(Dest == null || Dest.Length < Count) Dest = new Complex[Count];
			for(int i=0; i<Count; i++){
				Dest[i] = Source[Index];
				// Counts in mixed radix, first digit fastest, moving the source index with it.
				K = 1;
				Digit[K]++;
				Index += N2[K];
				while(Digit[K] == Factors[K] && K < m_numFactors){
					Index -= Factors[K] * N2[K];
					Digit[K] = 0;
					K++;
					Digit[K]++;
					Index += N2[K];
				}
			}
		}

		/// <summary>
		/// One synthesis stage: each of the N2 groups joins radix transforms of length N1, lying
		/// side by side, into one of length N1*radix. Each input is twiddled by
		/// e^(-j2*pi*j*k1/(N1*radix)) before the butterfly of that radix.
		/// </summary>
		private void SynthesizeFFT(int N1, int radix, int N2, ref Complex[] Dest)
		{
			int M = N1 * radix;
			Complex[] Z = new Complex[radix];
			Complex[] Twiddle = new Complex[radix];
			Complex[] Trig = null;

			if(radix == 1) return;
			if(radix != 2 && radix != 3 && radix != 4 && radix != 5 && radix != 8 && radix != 10){
				Trig = new Complex[radix];
				for(int k=0; k<radix; k++){
					Trig[k] = Complex.FromPolarComplex(1, -2 * Math.PI * k / radix);
				}
			}
			for(int k1=0; k1<N1; k1++){
				// The twiddles depend on k1 alone, so every group shares them.
				for(int j=0; j<radix; j++){
					Twiddle[j] = Complex.FromPolarComplex(1, -2 * Math.PI * j * k1 / M);
				}
				for(int g=0; g<N2; g++){
					int Start = g * M + k1;
					for(int j=0; j<radix; j++){
						Z[j] = Dest[Start + j * N1];
						if(k1 != 0) Z[j] *= Twiddle[j];
					}
					switch(radix){
						case 2:		FFT_2(Z); break;
						case 3:		FFT_3(Z); break;
						case 4:		FFT_4(Z); break;
						case 5:		FFT_5(Z); break;
						case 8:		FFT_8(Z); break;
						case 10:	FFT_10(Z); break;
						default:	FFT_Prime(radix, ref Trig, ref Z); break;
					}
					for(int j=0; j<radix; j++){
						Dest[Start + j * N1] = Z[j];
					}
				}
			}
		}
	}
}
