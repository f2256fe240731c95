using System;

namespace SignalStudio.Component.Engine
{
	/// <summary>
	/// Summary description for FFT.
	/// </summary>
	public class FFT
	{
		private const int MAX_SIZE_OF_FFT = 65536;
	
		private int		m_fftLength   = 0;
		private Complex[]		m_buf		  = null;

		public FFT(Complex[] src, int min_size_of_fft)
		{
			// Length is rounded up to a power of two, e.g. 1000 samples give 1024, then limited to
			// the minimum and to 65536.
			int exponent = System.Convert.ToInt32(System.Math.Ceiling(System.Math.Log(src.Length, 2)));
			m_fftLength = 1<<exponent;

			if(m_fftLength < min_size_of_fft) m_fftLength = min_size_of_fft;
			else if(m_fftLength > MAX_SIZE_OF_FFT) m_fftLength = MAX_SIZE_OF_FFT;
		
			m_buf = new Complex[m_fftLength];
			m_FillInputArrays(src);

			//1. BSA - radix 2 FFT
			this.m_Radix2FFT();
			//2. Digit Reverse
			this.m_DigitReverseOrder();
			//3. centerize
			this.m_Centerize();
			//4. Normalization
			ComplexUtility.Normalize(m_buf);
		}

		public Complex[] Result
		{
			get {
				return m_buf;
			}
		}

		private void m_FillInputArrays(Complex[] src)
		{
			int len = src.Length;
			// A short input is centred and wrapped around to fill the pad, e.g. len 6 in 8 gives
			// top 1 copied from src[5] and end 1 from src[0]; a pad longer than the input wraps
			// it again.
			int top = (m_fftLength - len)/2;
			int end = m_fftLength - len - top;

			if(m_fftLength >= len)
			{
				if(top > 0)
				{
					int s = len-top;
					for(int i=0; i<top; i++) m_buf[i] = src[((s+i)%len+len)%len];
				}
				for(int i=0; i<len; i++) m_buf[i+top] = src[i];
				if(end > 0)
				{
					int s = len+top;
					for(int i=0; i<end; i++) m_buf[s+i] = src[i%len];
				}
			}
			else
			{
				// Input longer than the FFT length is cut to its first m_fftLength samples.
				for(int i=0;i<m_fftLength; i++) m_buf[i] = src[i];
			}

			// Hann window over the whole buffer; both end samples are weighted to zero.
			double w = 2 * Math.PI / (m_fftLength-1);
			for(int i=0; i<m_fftLength; i++)
			{
				double cof = 0.5 - 0.5 * Math.Cos(w*i);
				m_buf[i] *= cof;
			}
		}

		private void m_Radix2FFT()
		{
			int m = System.Convert.ToInt32(System.Math.Ceiling(System.Math.Log(m_fftLength, 2)));
			int distance = m_fftLength;

			for(int stage = 1; stage <= m; stage++)
			{
				int spacing = distance;
				distance = distance/2;

				// initialize buffers by block diagram of BSA.
				int top = 0;
				// Decimation-in-frequency butterflies, with the first pair of each block needing
				// no rotation.
				while(top + distance< m_fftLength)
				{
					int low = top + distance;
					Complex temp = m_buf[top] - m_buf[low];
					m_buf[top] += m_buf[low];
					m_buf[low] = temp;
					top += spacing;
				}

				// the last stage does not need to " twiddle factor' rotations
				if(stage == m) break;

				//We now perform the "twiddle factor" rotations etc { exp(-2*Pi * i / 2^stage) }
				double deltaTheta = 2 * Math.PI / spacing;		//{ Angle between twiddle factors }		
				double theta = deltaTheta;
				for(int i = 1; i < distance; i++)
				{
					double Cosine = Math.Cos(theta);
					double Sine   = -Math.Sin(theta);
					theta = (i + 1) * deltaTheta;
					
					top = i;
					while(top < m_fftLength)
					{
						int low = top + distance;

						Complex temp = m_buf[top] - m_buf[low];
						m_buf[top] += m_buf[low];
						m_buf[low].Re = temp.Re * Cosine - temp.Im * Sine;
						m_buf[low].Im = temp.Re * Sine   + temp.Im * Cosine;
						top += spacing;
					}
				}
			}
		}

		//
		// The DS320 algorithm is based on a bit reversing procedure whose Fortran code is
		//shown on page 8 of the "Digital Signal Analyzer-Second Edition" document. The Fortran
		//code is shown as follows. Note: Array's index runs from 1 to npw and j is the reversed
		//array's index
		//
		//       INTEGER: i, j, k 
		//       j = 0 
		//       DO 200 i = 1, npw - 1
		//           k = npw / 4 
		//   10      IF(k .GT. j) GOTO 20
		//           j = j - k 
		//           k = k / 4 
		//           GOTO 10
		//   20      j = j + k 
		//           IF(i .GE. j) GOTO 200 
		//           TMP = Arr(1,i+1)
		//           Arr(1,i+1) = Arr(1,j+1)
		//           Arr(1,j+1) = TMP
		//           TMP = Arr(2,i+1)
		//           Arr(2,i+1) = Arr(2,j+1)
		//           Arr(2,j+1) = TMP
		//   200 CONTINUE
		//
		// The above Fortran code uses labels and go to statements which are undesirable in C#.
		// The C# implementation of the DS320 Fortran code that we use here avoids the use of
		// labels and go to statements.
		//
		private void m_DigitReverseOrder()
		{
			int i1  = 1;
			int num = m_fftLength - 1;
			int i2  = 1;
			while( i2 <= num)
			{
				Complex temp; // local variable "temp" used for swapping 

				//
				// Below "(i2 < i1)" checks for i = j in the algorithm. This line was added (as an addendum of sorts)
				// to DS320 Fortran code which does not include it.
				//
				if (i2 < i1)
				{
					temp = m_buf[i1-1];
					m_buf[i1-1] = m_buf[i2 - 1];
					m_buf[i2-1] = temp;
				}

				// Moves i1 through bit-reversed order; swapping only when i2 < i1 exchanges each
				// pair once.
				int k = m_fftLength / 2;
				while ( k < i1 ) 
				{    
					i1 -= k; k /= 2;
				}
				i1 += k;
				i2++;
			} 
		}

		private void m_Centerize()
		{
			Complex[] nBuf = new Complex[m_buf.Length];
			// Swaps the two halves so the zero-frequency bin sits at the centre.
			for(int i=0; i<m_buf.Length/2; i++)
			{
				nBuf[i] = m_buf[i + m_buf.Length/2];
				nBuf[i+m_buf.Length/2] = m_buf[i];
			}
			m_buf = nBuf;
		}
	}
}
