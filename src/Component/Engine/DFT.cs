using System;

namespace SignalStudio.Component.Engine
{
	public partial class DFT
	{
		private const int cMaxFactorCount = 30;
		private int m_currSize = 0;
		private int m_numFactors = 0;
		private int[] m_factors = new int[cMaxFactorCount+1];

		private static double c31 = 0;
		private static double c32;
		private static double u5;
		private static double u25;
		private static double c51;
		private static double c52;
		private static double c53;
		private static double c54;
		private static double c55;
		private static double c8;


		public DFT()
		{
			initConstants();
		}

		public DFT(int length)
		{
			m_currSize = length;
			Factorize(m_currSize, out m_numFactors, out m_factors);
			initConstants();
		}

		private void initConstants()
		{
			// The static constants are computed once; c31 stays zero until the first DFT is built.
			if(c31 != 0) return;
			c31 = -1.5;
			// c32 is sin(60°), about 0.866, used by the radix-3 butterfly.
			c32 = Math.Sqrt(0.75);
			u5 = 2 * Math.PI / 5;
			u25 = 2 * u5;
			c51 = 0.5 * (Math.Cos(u5) + Math.Cos(u25)) - 1;
			c52 = 0.5 * (Math.Cos(u5) - Math.Cos(u25));
			c53 = - Math.Sin(u5);
			c54 = - Math.Sin(u5) - Math.Sin(u25);
			c55 =   Math.Sin(u5) - Math.Sin(u25);
			// c8 is cos(45°), about 0.7071, used to twiddle the odd outputs of the radix-8
			// butterfly.
			c8 = Math.Sqrt(0.5);
		}

		public double CostMetric(int nFactors, int[] Factors)
		{
			double Cost = 0;
			for(int i=1; i<=nFactors; i++){
				double f = Factors[i];
				Cost += f * f;
			}
			// Adds the square of each factor and scales it, e.g. factors 8 and 4 give
			// (64+16)*0.00035 = 0.028.
			Cost *= 0.00035000000000000005;
			return Cost;
		}

		/// <summary>
		/// Factorizes a positive integer into the factors 2, 3, 4, 5, 8 and 10
		/// so that the resulting list FFT(FactorCount,Factors>) of factors can be
		/// used as arguments to 'ForwardDFT' or to 'InverseDFT' in order
		/// to obtain the discrete Fourier transform or its inverse of an array
		/// 'A' of complex numbers.
		/// The length 'Count' of 'A' is any positive integer; if it has prime factors
		/// other than the admissible ones factorization is not possible and 'Factors'
		/// is set to '[1]' If factorization was found possible and 'Count' is not 1, the
		/// factors are returned in 'Factors[1]...FactorCount] and their product is 'Count'.
		/// If 'Count=1' then 'FactorCount=1' and 'Factors[1]=1'. In all cases, 'FactorCount<=30'
		/// is guaranteed by the limited range of integers. Ordering of factors is not
		/// optimised.
		/// </summary>
		public void Factorize( int Count, out int FactorCount, out int[] Fact )
		{
			int K;
			int[] Factor = new int[cMaxFactorCount+1];
			int[] Admissible = { 0, 2, 3, 4, 5, 8, 10 };

			if( Count == 1  ){
				FactorCount = 1;
				Factor[1] = 1;
			} else {
				FactorCount = 0;
			}
			K = 6;

			// Divides by the largest admissible radix first, from 10 down to 2. For example 80
			// gives 10 and 8.
			while(( Count > 1 ) && (K > 0)){
				if((Count % Admissible[K] ) == 0){
					Count /= Admissible [K];
					FactorCount += 1;
					Factor [FactorCount] = Admissible [K];
				} else {
					K -= 1;
				}
			}
			// A single trailing 2 is merged with an earlier 8 into two 4s, e.g. 16 = 8·2 becomes
			// 4·4.
			if( Factor[FactorCount] == 2 ){
				K = FactorCount - 1;
				while( (K > 0) && (Factor[K] != 8 )) K -= 1;
				if( K > 0 ){
					Factor[FactorCount] = 4;
					Factor[K] = 4;
				}
			}
			// Any leftover part is split by trial division into primes, which the prime-radix
			// butterfly handles.
			if( Count > 1 ){	// try to divide by other primes
				K = 2;
				while( K <= (int)Math.Sqrt(Count) ){
					while( Count % K == 0 ){
						Count /= K;
						FactorCount += 1;
						Factor[FactorCount] = K;
					}
					K += 1;
				}
				if( Count > 1){
					FactorCount += 1;
					Factor[FactorCount] = Count;
				}
			}
			Fact = new int[cMaxFactorCount+1];
			for(K=1; K<=FactorCount; K++){
				// Factors are stored in reverse order of discovery, starting at index 1; index 0
				// is not used.
				Fact[K] = Factor [FactorCount-K+1];
			}
		}

		private void FFT_2( Complex[] Z )
		{
			Complex T1;
			T1 = Z[0] + Z[1];
			Z[1] = Z[0] - Z[1];
			Z[0] = T1;
		}

		private void FFT_3( Complex[] Z )
		{
			Complex S, M1, M2;
			S = Z[1] + Z[2];
			Z[0] += S;
			M1 = c31 * S;
			M2.Re = c32*(Z[1].Im - Z[2].Im);
			M2.Im = c32*(Z[2].Re - Z[1].Re);
			S = Z[0] + M1;
			Z[1] = S + M2;
			Z[2] = S - M2; 
		}

		private void FFT_4( Complex[] Z )
		{
			Complex		T1, T2, M1, M2;
	
			T1 = Z[0] + Z[2];
			T2 = Z[1] + Z[3];
			M1 = Z[0] - Z[2];
			M2.Re = Z[1].Im - Z[3].Im;
			M2.Im = Z[3].Re - Z[1].Re;
			Z[0] = T1 + T2;
			Z[2] = T1 - T2;
			Z[1] = M1 + M2;
			Z[3] = M1 - M2;
		}

		private void FFT_5( Complex[] Z )
		{
			Complex S1, S2, D1, D2;
			Complex M0, M1, M2, S3, S5, S4;
			S1 = Z[1] + Z[4];
			S2 = Z[2] + Z[3];
			D1 = Z[1] - Z[4];
			D2 = Z[3] - Z[2];
			S3 = S1 + S2;
			Z[0] += S3;
			S5 = c51 * S3;
			S4 = c52 * (S1 - S2);
			M2.Re = -c53 * (D1.Im + D2.Im);
			M2.Im =  c53 * (D1.Re + D2.Re);
			M0.Re = -c54 * D2.Im;
			M0.Im =  c54 * D2.Re;
			M1.Re = -c55 * D1.Im;
			M1.Im =  c55 * D1.Re;
			Complex	S11=M2-M0, S12=M2+M1;
			Complex	S13=Z[0]+S5, S23=S13+S4, S24=S13-S4;
			Z[1]=S23+S11;
			Z[2]=S24+S12;
			Z[3]=S24-S12;
			Z[4]=S23-S11;
		}

		private void FFT_8( Complex[] Z )
		{
			Complex[]	CT1 = new Complex[4];
			Complex[]	CT2 = new Complex[4];
			double		S;

			CT1[0] = Z[0];
			CT2[0] = Z[1];
			CT1[1] = Z[2];
			CT2[1] = Z[3];
			CT1[2] = Z[4];
			CT2[2] = Z[5];
			CT1[3] = Z[6];
			CT2[3] = Z[7];
			FFT_4( CT1 );
			FFT_4( CT2 );
			S = c8 * (CT2[1].Re + CT2[1].Im);
			CT2[1].Im = c8 * (CT2[1].Im - CT2[1].Re);
			CT2[1].Re = S;
			S = CT2[2].Im;
			CT2[2].Im = -CT2[2].Re;
			CT2[2].Re = S;
			S = c8 * (CT2[3].Im - CT2[3].Re);
			CT2[3].Im = -c8 * (CT2[3].Re + CT2[3].Im);
			CT2[3].Re = S;
			Z[0] = CT1[0] + CT2[0];
			Z[4] = CT1[0] - CT2[0];
			Z[1] = CT1[1] + CT2[1];
			Z[5] = CT1[1] - CT2[1]; 
			Z[2] = CT1[2] + CT2[2];
			Z[6] = CT1[2] - CT2[2];
			Z[3] = CT1[3] + CT2[3];
			Z[7] = CT1[3] - CT2[3];
		}

		private void FFT_10( Complex[] Z )
		{
			Complex[]	CT1 = new Complex[5];
			Complex[]	CT2 = new Complex[5];
			CT1[0] = Z[0];
			CT2[0] = Z[5];
			CT1[1] = Z[2];
			CT2[1] = Z[7];
			CT1[2] = Z[4];
			CT2[2] = Z[9];
			CT1[3] = Z[6];
			CT2[3] = Z[1];
			CT1[4] = Z[8];
			CT2[4] = Z[3];
			FFT_5( CT1 );
			FFT_5( CT2 );
			Z[0] = CT1[0] + CT2[0];
			Z[5] = CT1[0] - CT2[0];
			Z[6] = CT1[1] + CT2[1];
			Z[1] = CT1[1] - CT2[1];
			Z[2] = CT1[2] + CT2[2];
			Z[7] = CT1[2] - CT2[2];
			Z[8] = CT1[3] + CT2[3];
			Z[3] = CT1[3] - CT2[3];
			Z[4] = CT1[4] + CT2[4];
			Z[9] = CT1[4] - CT2[4];
		}

		private void FFT_Prime( int Radix, ref Complex[] Trig, ref Complex[] Z )
		{
			/* Complex Discrete Fourier Transform for prime radix > 3 */

			int		M1, M2, Index1;
			int		Even_Radix;
			Complex	Temp1, Temp2;
			Complex[]	SE, SO;

			// A prime radix pairs inputs m and Radix-m; for Radix 7 that gives three pairs and
			// Even_Radix is 4.
			Even_Radix = (Radix + 1) / 2;
			SE = new Complex[Even_Radix];
			SO = new Complex[Even_Radix];
			for(M1=1; M1<Even_Radix; M1++){
				SE[M1].Re = Z[M1].Re + Z[Radix - M1].Re;
				SE[M1].Im = Z[M1].Im - Z[Radix - M1].Im;
				SO[M1].Re = Z[M1].Re - Z[Radix - M1].Re;
				SO[M1].Im = Z[M1].Im + Z[Radix - M1].Im;
			}
			for(M1=1; M1<Even_Radix; M1++){

				Z[M1] = Z[0];
				Z[Radix-M1] = Z[0];
				Index1 = M1;

				for(M2=1; M2<Even_Radix; M2++){
					Temp1.Re = Trig[Index1].Re * SE[M2].Re;
					Temp2.Im = Trig[Index1].Im * SE[M2].Im;	  
					Temp1.Im = Trig[Index1].Re * SO[M2].Im;
					Temp2.Re = Trig[Index1].Im * SO[M2].Re;	 
					Z[Radix - M1].Re = Z[Radix-M1].Re + Temp1.Re + Temp2.Im;
					Z[Radix - M1].Im = Z[Radix-M1].Im + Temp1.Im - Temp2.Re;
					Z[M1].Re = Z[M1].Re + Temp1.Re - Temp2.Im;
					Z[M1].Im = Z[M1].Im + Temp1.Im + Temp2.Re;
					Index1 += M1;
					// Trig index is M1*M2 mod Radix, kept in range by subtracting instead of using
					// %.
					if(Index1 >= Radix) Index1 -= Radix;
				}
			}

			for(M1=1; M1<Even_Radix; M1++){
				// Z[0] is updated only after the loop above, because that loop still reads the
				// original Z[0].
				Z[0].Re = Z[0].Re + SE[M1].Re;
				Z[0].Im = Z[0].Im + SO[M1].Im;
			}
		}

		public void ForwardDFT(Complex[] Source, ref Complex[] Dest, int Count)
		{
			int K, L;
			int[] Factors;
			int[] N1 = new int[cMaxFactorCount+1];
			int[] N2 = new int[cMaxFactorCount+1];

			if(Count==0) return;
			// The factorization is cached and reused while the length stays the same.
			if(m_currSize == Count){
				L = m_numFactors;
				Factors = m_factors;
			} else {
				Factorize(Count, out L, out Factors);
				m_currSize = Count;
				m_numFactors = L;
				m_factors = Factors;
			}
			N2[0] = Count;
			N1[1] = 1;
			// N1[K] is the product of the earlier factors and N2[K] is what remains, e.g. 40 =
			// 10·4 gives N2 4 then 1.
			N2[1] = Count / Factors[1];
			for(K=2; K<=L; K++){
				N1[K] = N1[K-1] * Factors[K-1];
				N2[K] = N2[K-1] / Factors[K];
			}
			ReorderSeries(Count, Factors, N2, Source, ref Dest);
			for(K=1; K<=L; K++){
				SynthesizeFFT(N1[K],Factors[K], N2[K], ref Dest);
			}
		}

		public static Complex[] DFT_Shift(Complex[] X)
		{
			int Length = X.Length;
			Complex[] result = new Complex[Length]; 
			// Rotates by half the length, rounded up, so X[0] lands in the middle as FFT centres
			// it, e.g. length 8 means result[0] is X[4] and length 7 means result[0] is X[4].
			int n = (Length+1)/2;
			for (int i=0; i<Length; i++)
			{
				result[i] = X[(i + n) % Length];
			}
			return result;
		}
	}
}
