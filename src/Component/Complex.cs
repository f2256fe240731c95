using System;

namespace SignalStudio.Component
{
	/// <summary>Holds a complex number and supports complex number operations.
	/// </summary>
	[Serializable]
	public struct Complex : IComparable, ICloneable
	{
		#region Constructor, Member, Clone, Hash
		/// <summary>Public member for real part.
		/// </summary>
		public double Re;
		/// <summary>Public member for imaginary part.
		/// </summary>
		public double Im;

		/// <summary>Constructs a new Complex number from the given real and imaginary
		/// values.
		/// </summary>
		/// <param name="re"> the real part of this complex number.</param>
		/// <param name="im"> the imaginary part of this complex number.</param>
		public Complex(double re, double im)
		{
			Re = re;
			Im = im;
		}

		/// <summary>Construct a new Complex number that's a copy of the given Complex.
		/// </summary>
		/// <param name="c"> the Complex number to copy.</param>
		public Complex(Complex c)
		{
			Re = c.Re;
			Im = c.Im;
		}

		public static Complex FromPolarComplex(double mag, double phase)
		{
			return new Complex(Math.Cos(phase)*mag, Math.Sin(phase)*mag);
		}

		/// <summary>return a clone of this Complex number.</summary>
		object ICloneable.Clone()
		{
			return new Complex(this);
		}

		/// <summary>return a clone of this Complex number.</summary>
		public Complex Clone()
		{
			return new Complex(this);
		}

		/// <summary>returns a hashcode for this Complex number.
		/// </summary>
		public override int GetHashCode()
		{
			// XOR of the two parts' hashes, so (a, b) and (b, a) hash alike; this is harmless
			// because equality still compares each part.
			return Re.GetHashCode() ^ Im.GetHashCode();
		}
		#endregion

		#region Conjugate, Magnitude, Phase
		/// <summary>Magnitude of this complex number.
		/// </summary>
		public double Magnitude
		{
			get{return Math.Sqrt(Re*Re + Im*Im);}
		}

		/// <summary>MagnitudeSquared of this complex number (avoids needing sqrt).
		/// </summary>
		public double MagnitudeSquared
		{
			get{return Re*Re + Im*Im;}
		}

		/// <summary>Phase of this complex number, in the range -Pi to Pi
		/// </summary>
		public double Phase
		{
			get{return Math.Atan2(Im, Re);}
		}

		/// <summary>The complex conjugate.
		/// </summary>
		public Complex Conjugate
		{
			get{return new Complex(Re, -Im);}
		}
		#endregion

		#region Normalize, Conversion from double
		/// <summary>Changes the magnitude of this complex number to 1, without
		/// changing its angle.
		/// </summary>
		public void Normalize()
		{
			double mag = Math.Sqrt(Re*Re + Im*Im);
			if(mag == 0) throw new DivideByZeroException("Attempt to normalize complex number equal to zero.");
			Re /= mag; Im /= mag;
		}

		/// <summary>Converts a double to a Complex with imaginary part zero.
		/// </summary>
		/// <param name="x"> the value to convert into a Complex number.</param>
		/// <returns> a Complex number with the specified value and imaginary
		///		zero.</returns>
		public static explicit operator Complex(double x)
		{
			return new Complex(x, 0);
		}
		#endregion

		#region IComparable impl.
		/// <summary>Implementation of IComparable.</summary>
		/// <param name="o">another Complex to compare this one to.</param>
		/// <returns>if both have the same magnitude, returns 0.
		///  if this one has greater magnitude, returns 1.  If the other one does, returns -1. </returns>
		public int CompareTo(object o)
		{
			if(o==null) return +1;
			// Orders by magnitude only, so distinct numbers of equal magnitude compare as 0 while
			// == reports them unequal.
			if (o is Complex) return(Magnitude).CompareTo(((Complex)o).Magnitude);
			else if (o is double) return(Magnitude).CompareTo((double)o);
			else if (o is float) return (Magnitude).CompareTo((float)o);
			else throw new System.ArgumentException();
		}
		#endregion

		#region Comparison Operators, Equals, GetHasCode(implicitly defined)
		/// <summary>Checks for equality among Complex numbers.</summary>
		/// <returns>True if both real and imaginary parts are the same; false otherwise.
		/// </returns>
		public static bool operator==(Complex a, Complex b)
		{
			if(a.Re == b.Re && a.Im == b.Im) return true; else return false;
		}

		/// <summary>Checks for non-equality.</summary>
		/// <returns>False if both real and imaginary parts are the same; true otherwise.
		/// </returns>
		public static bool operator!=(Complex a, Complex b)
		{
			if(a.Re != b.Re || a.Im != b.Im) return true; else return false;
		}

		/// <summary>Checks for equality among Complex numbers. </summary>
		/// <returns>True if both real and imaginary parts are the same; false otherwise.
		///</returns>
		public override bool Equals(object o)
		{
			if(!(o is Complex)) return false;
			Complex c = (Complex)o;
			if(this == c) return true; else return false;
		}
		#endregion

		#region +, -, *, / operators
		public static Complex operator+(Complex c)
		{
			return c;
		}

		/// <summary>Allows Complex and double to be added.
		///</summary>
		/// <returns>a new Complex number equal to the c+x.
		///</returns>
		public static Complex operator+(Complex c, double x)
		{
			return new Complex(c.Re + x, c.Im);
		}
		
		/// <summary>Allows double and Complex to be added.
		///</summary>
		/// <returns>a new Complex number equal to the c+x.
		///</returns>
		public static Complex operator+(double x, Complex c)
		{
			return new Complex(c.Re + x, c.Im);
		}
		
		/// <summary>Allows two Complex's to be added together.
		///</summary>
		/// <returns>a new Complex number equal to the summed Complex numbers.
		///</returns>
		public static Complex operator+(Complex a, Complex b)
		{
			return new Complex(a.Re+b.Re, a.Im+b.Im);
		}

		public static Complex operator-(Complex c)
		{
			return new Complex(-c.Re, -c.Im);
		}

		/// <summary>Allows Complex and double to be subtracted.
		///</summary>
		/// <returns>a new Complex number equal to the c-x.
		///</returns>
		public static Complex operator-(Complex c, double x)
		{
			return new Complex(c.Re - x, c.Im);
		}

		/// <summary>Allows double and Complex to be subtracted.
		///</summary>
		/// <returns>a new Complex number equal to the x-c.
		///</returns>
		public static Complex operator-(double x, Complex c)
		{
			return new Complex(x - c.Re, -c.Im);
		}

		/// <summary>Allows two Complex's to be subtracted.
		///</summary>
		/// <returns>a new Complex number equal to the difference of the Complex numbers.
		///</returns>
		public static Complex operator-(Complex a, Complex b)
		{
			return new Complex(a.Re - b.Re, a.Im - b.Im);
		}

		/// <summary>Allows a Complex to be multiplied by a double.
		///</summary>
		/// <returns>a new Complex number equal to the product of the parameters.
		///</returns>
		public static Complex operator*(Complex c, double x) 
		{
			return new Complex(x*c.Re, x*c.Im);
		}

		/// <summary>Allows a Complex to be multiplied by a double.
		///</summary>
		/// <returns>a new Complex number equal to the product of the parameters.
		///</returns>
		public static Complex operator*(double x, Complex c) 
		{
			return new Complex(x*c.Re, x*c.Im);
		}

		/// <summary>Allows two Complex's to be multiplied.
		///</summary>
		/// <returns>a new Complex number equal to the product of the Complexes.
		///</returns>
		public static Complex operator*(Complex a, Complex b)
		{
			return new Complex(a.Re*b.Re - a.Im*b.Im, a.Re*b.Im + a.Im*b.Re);
		}

		/// <summary>Scale down the complex number.  Throws on division by zero.</summary>
		/// <returns>a new Complex number equal to the division by a double.</returns>
		public static Complex operator/(Complex c, double x)
		{
			if (x == 0) throw new DivideByZeroException();
			return new Complex(c.Re/x, c.Im/x);
		}

		/// <summary>Allows two Complex's to be divided.
		///</summary>
		/// <returns>a new Complex number equal to the division of two Complex's.</returns>
		public static Complex operator/(Complex a, Complex b)
		{
			Complex vector;
			// Multiplying by the conjugate over |b|^2 avoids a complex divide. A zero divisor
			// gives infinity or NaN rather than an exception.
			double tmp = 1 / (b.Re * b.Re + b.Im * b.Im);
			vector.Re = (a.Re * b.Re + a.Im * b.Im) * tmp;
			vector.Im = (a.Im * b.Re - a.Re * b.Im) * tmp;

			return vector;
		}
		#endregion

		#region Sqrt, Power
		/// <summary>sqrt of this Complex number.
		///</summary>
		/// <returns>a new Complex number equal to the sqrt of this complex number.
		///</returns>
		public Complex Sqrt
		{
			get
			{
				Complex c;
				double r = Math.Sqrt(Re * Re + Im * Im);
				// Principal square root, with the imaginary part's sign following Im, e.g. (-4, 0)
				// gives (0, 2) and (3, 4) gives (2, 1).
				c.Re = Math.Sqrt(0.5f * (r + Re));
				if(Im >= 0) c.Im = Math.Sqrt(0.5f * (r - Re));
				else	c.Im = -Math.Sqrt(0.5f * (r - Re));
				return c;
			}
		}

		/// <summary>Power of this Complex.
		///</summary>
		/// <returns>a new Complex number equal to the specified power of this complex number.
		///</returns>
		/// <param name="exponent">Raises x to the specified power.
		///</param>
		public Complex Pow(double exponent)
		{
			Complex c;
			double mag = System.Math.Pow(Re * Re + Im * Im, exponent * 0.5f);
			double phase = System.Math.Atan2(Im, Re) * exponent;
			c.Re = mag * System.Math.Cos(phase);
			c.Im = mag * System.Math.Sin(phase);
			return c;
		}

		/// <summary>Power of this Complex.
		///</summary>
		/// <returns>a new Complex number equal to the specified power of this complex number.
		///</returns>
		/// <param name="exponent">Raises x to the specified power.
		///</param>
		public Complex Pow(Complex exponent)
		{
			double phase0 = System.Math.Atan2(Im, Re);
			// For z^(a+bi) = e^((a+bi) ln z), the magnitude is |z|^a * e^(-b*arg z) and the phase
			// is a*arg z + b*ln|z|.
			double mag0 = System.Math.Pow(Re*Re+Im*Im, 0.5*exponent.Re) * System.Math.Exp(-exponent.Im*phase0);
			double phase = exponent.Re * phase0 + exponent.Im * 0.5 * System.Math.Log(Re*Re+Im*Im);
			return new Complex(mag0 * System.Math.Cos(phase), mag0 * System.Math.Sin(phase));
		}

		/// <summary>Gets the textual description of this Complex number.</summary>
		/// <returns>a textual description of this Complex number.
		///</returns>
		public override string ToString()
		{
			if(Im >= 0) return String.Format("({0} + {1}i)", Re, Im);
			else return String.Format("({0} - {1}i)", Re, -Im);
		}
		#endregion

		#region Constants: Zero, I
		/// <summary>the value of Complex number 0.
		///</summary>
		public static Complex Zero
		{
			get{return new Complex(0, 0);}
		}

		/// <summary>the imaginary unit.
		///</summary>
		public static Complex I
		{
			get{return new Complex(0, 1);}
		}
		#endregion
	} // public struct Complex
}
