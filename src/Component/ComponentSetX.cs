using System;
using System.Xml.Serialization;
using System.ComponentModel;
using SignalStudio.IO;

namespace SignalStudio.Component
{
	#region ENUM COLLECTION
	/// <summary>
	/// Wraps a clock-source choice; setting a different Value raises ValueChanged, setting the same
	/// value leaves the flag untouched.
	/// </summary>
	public class ClockSource : baseComponent
	{
		public enum Type
		{
		    Internal,
		    External
		}
		private Type m_value;
		public ClockSource()
		{
			m_value = Type.Internal;
		}
		public ClockSource(Type type)
		{
			m_value = type;
		}
		public Type Value
		{
			get{return m_value;}
			set{if(m_value!=value){m_value=value; ValueChanged=true;}}
		}
		public string name
		{
			get{return ToString();}
			set
			{
				// Matching is case-insensitive and accepts short or long forms; any other text is
				// ignored and the current value is kept.
				switch(value.ToUpper())
				{
					case "INT":
					case "INTERNAL"	: Value = Type.Internal; break;
					case "EXT":
					case "EXTERNAL"	: Value = Type.External; break;
				}		// switch
			}		// set	TEXT
		}
		public override string ToString()
		{
			// The initial string is only returned if m_value holds a number outside the declared
			// members.
			string str="Positive";
			switch(m_value)
			{
				case Type.Internal	: str="Internal"; break;
				case Type.External	: str="External"; break;
			}
			return str;
		}
		public string TEXT
		{
			get{return name;}	set{name=value;}
		}
	}
	#endregion

	/// <summary>
	/// Carries a command string plus one integer and one string argument; string fields start empty
	/// rather than null.
	/// </summary>
	public class CmdEventArgs : EventArgs
	{
		private int m_intArg;
		private string m_strArg;
		private string m_cmd;
		public CmdEventArgs()
		{
			m_cmd="";m_strArg="";
		}
		public CmdEventArgs(string cmd)
		{
			m_cmd=cmd;
			m_strArg="";
		}
		
		public string CmdText{get{return m_cmd;}set{m_cmd=value;}}
		public int IntArg{get{return m_intArg;}set{m_intArg=value;}}
		public string StrArg{get{return m_strArg;}set{m_strArg=value;}}
	}

	/// <summary>
	/// In-place helpers for Complex buffers; every method returns quietly on a null array.
	/// </summary>
	public class ComplexUtility
	{
		public static void Normalize(Complex[] input)
		{
			if(input == null) return;
			double val = MaxAbs(input);
			// An all-zero buffer has MaxAbs 0 and is left unscaled instead of dividing by zero.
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

		/// <summary>
		/// The sum covers the whole array but is divided by Count, so a Count below the length
		/// gives a larger result than the true RMS. Count of zero or less returns 0.
		/// </summary>
		public static double Rms(Complex[] input, int Count)
		{
			if (Count <= 0 || input == null) return 0;
			double ret = 0; 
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
			// A zero RMS leaves the buffer as it is.
			if(val>0) Scale(input, 1.0/val);
		}

		public static void ClipByPowerValue(Complex[] input, double clipValue)
		{
			if(input == null) return;
			for(int i=0;i<input.Length;i++)
			{
				double power = input[i].MagnitudeSquared;
				if(power > clipValue) input[i] *= Math.Sqrt(clipValue / power);
			}
		}

		/// <summary>
		/// Multiplies each sample by e^(j*phase) in place and returns the same array; phase
		/// advances by deltaPhaseInRadian per sample.
		/// </summary>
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
                // Keeping phase within about one turn stops it growing without bound over long
                // buffers, so Cos and Sin keep their precision. One subtraction is enough as long
                // as the step is under 2*pi.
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

	/// <summary>
	/// Selects the instrument link; any name other than "GPIB" (case-insensitive) maps to LAN.
	/// </summary>
	public class Connection : baseComponent
	{
		public enum Type { GPIB, LAN }
		private Type m_type;

		public Connection(){m_type = Type.LAN;}
		public Connection(Type type){m_type = type;}

		public Type Value
		{
			get{return m_type;}
			set{if(m_type != value){m_type=value; ValueChanged=true;}}
		}
		public string name
		{
			get
			{
				switch(m_type)
				{
					case Type.GPIB	: return "GPIB";
					case Type.LAN	: return "LAN";
				}
				return "LAN";
			}
			set
			{
				switch(value.ToUpper())
				{
					case "GPIB"	: Value = Type.GPIB; break;
					default		: Value = Type.LAN; break;
				}
			}
		}
		public DirectIO.ConnectionType DIO_CONNECTION_TYPE
		{
			get{
				switch(m_type)
				{
					case Type.GPIB	: return DirectIO.ConnectionType.GPIB;
					default		: return DirectIO.ConnectionType.LAN;
				}
			}
		}
		public override string ToString() {return name;}
	}

	/// <summary>
	/// Packed bit store, most significant bit first within each byte. With wrap on, indices outside
	/// [0, Length) are reduced modulo Length.
	/// </summary>
	public class DataBitArray
	{
		protected byte[] m_bits;
		private bool m_wrap;
		private int m_length = 0;
		private int m_sequenceIndex = 0;

		#region Constructor
		/// <summary>
		/// Constructor, all bits set to zero
		/// </summary>
		/// <param name="length"></param>
		public DataBitArray(int length)
		{
			m_wrap = true;
		    if(length<0)
		    {
		        throw new ArgumentException();
		    }
			// Rounds up to whole bytes, e.g. 10 bits need (10+7)>>3 = 2 bytes.
			m_bits = new byte[(length+7)>>3];
		    for(int i=0; i<m_bits.Length; i++)
		    {
		        m_bits[i] = 0;
		    }
			m_length = length;
			m_sequenceIndex = 0;
		}
		public DataBitArray (string initialSequence)
		{
			m_wrap = true;
			m_length=initialSequence.Length;
			m_bits = new byte[(m_length+7)>>3];
			m_sequenceIndex = 0;
			// Only '1' sets a bit; every other character, including '0', gives 0.
			for (int i=0;i<m_length;i++) 
				this[i]=((initialSequence[i]=='1')?1:0);	//turn string into bits	
		}
		#endregion

		#region Class Interface
		#region Methods
		public int Length {get{return m_length;}}

		public bool wrap {get{return m_wrap;} set{m_wrap=value;}}

		/// <summary>
		/// read the bit data, either return 0 or non-0
		/// </summary>
		public int this[int index]
		{
			get
			{	// this function can return index as is OR as wrapped index, ie. m_length+index or m_length-index
				if (m_wrap)	// if exceeds the range, return out of range index as wrapped index
				{
					// C# % keeps the sign of the dividend, so the remainder is shifted up by
					// Length, e.g. index -1 with Length 8 gives -1 + 8 = 7. With Length 0 the
					// modulo throws DivideByZeroException.
					if (index<0) index = index%m_length+m_length;
					if (index>=m_length) index%=m_length;	// wrap to the valid range
				}
				else
					if((index<0) || (index>=m_length)) {throw new IndexOutOfRangeException();}
				// Bit 0 of a byte is its high bit, e.g. index 10 is byte 1, mask 0x80>>2 = 0x20.
				byte tmp = (byte)(0x80>>(index&0x7));
				if((m_bits[index>>3]&tmp)==0) {return 0;}
				return 1;
			} // get
			set
			{
				if (m_wrap)
				{
					if (index<0) index = index%m_length+m_length;
					if (index>=m_length) index%=m_length;
				}
				else
					if((index<0) || (index>=m_length)) {throw new IndexOutOfRangeException();}
				byte tmp = (byte)(0x80>>(index&0x7));
				if(value==0) m_bits[index>>3] &= (byte)~tmp;
				else m_bits[index>>3] |= tmp;
			}
		}

		/// <summary>
		/// return the byte data array
		/// </summary>
		public byte[] ByteData
		{
			get { return m_bits; }
			set 
			{
				// An array of a different size is ignored. A matching one is copied, so later
				// changes to the caller's array do not show through.
				if(value.Length==m_bits.Length)
				{
					m_bits = new byte[value.Length]; 
					value.CopyTo(m_bits, 0);
				}
			} // set
		}
		#endregion

		#region Object Manipulation
		#region Sequence Manipulation
		/// <summary>
		/// Returns the bit at the cursor, then advances it, wrapping to 0 at the end.
		/// </summary>
		public int sequenceRead()
		{
			int ret = m_sequenceIndex++; ;
            if (m_sequenceIndex >= m_length)
			{
			  m_sequenceIndex = 0;
			}
			return this[ret];
		}

		/// <summary>
		/// Reset sequence index to 0.
		/// </summary>
		public void sequenceReset()
		{
			m_sequenceIndex=0;
		}
		#endregion
		#region operation
		public void SetValue(int val)
		{
			// Fills whole bytes, so padding bits past Length in the last byte are set as well.
			byte tmp = ((val==0) ? (byte)(0):(byte)(0xff));
		    int length = m_bits.Length;
		    for(int i=0;i<length;i++)
			{ m_bits[i]=tmp; }
		}

		/// <summary>
		/// AND and OR work byte by byte and only when both lengths match; otherwise they return
		/// false and change nothing.
		/// </summary>
		public bool OperationAndValue(DataBitArray data)
		{
			if(Length!=data.Length) return false;
		  int length=m_bits.Length;
		  for(int i=0; i<length; i++)
		  {
		    m_bits[i] = (byte)(m_bits[i] & data.m_bits[i]);
		  }
		  return true;
		}

		public bool OperationOrValue(DataBitArray data)
		{
			if(Length!=data.Length) return false;
		  int length=m_bits.Length;
		  for(int i=0; i<length; i++)
		  {
		    m_bits[i] = (byte)(m_bits[i] | data.m_bits[i]);
		  }
		  return true;
		}

		public bool CopyValue(DataBitArray from)
		{
			return CopyValue(from, 0, from.Length-1, m_sequenceIndex);	// SequenceIndex
		}
		public bool CopyValue(DataBitArray from, int srcStart, int srcEnd)
		{
			return CopyValue(from, srcStart, srcEnd, m_sequenceIndex);	// SequenceIndex
		}
		/// <summary>
		/// Copies from[srcStart..srcEnd] to this array starting at dstStart. The count is cut short
		/// at this array's end, then the sequence cursor is left just after the last bit written,
		/// wrapping to 0.
		/// </summary>
		public bool CopyValue(DataBitArray from, int srcStart, int srcEnd, int dstStart)
		{
			int numBitsToCopy = srcEnd-srcStart+1;
			int dstEnd = dstStart+numBitsToCopy-1;		// notice the dst end can be beyond Length-1
			// A start at or past the source end is clamped to the source's last bit.
			if (from.Length<=srcStart) srcStart=from.Length-1;
			if (srcStart>srcEnd || dstStart<0 || srcStart<0) return false;
			if (dstEnd>=m_length)
			{
				dstEnd=m_length-1;
				// Example: Length 8, dstStart 6, 5 bits requested gives dstEnd 7, so only 2 bits
				// are copied.
				numBitsToCopy=dstEnd-dstStart+1;
			}
			for(int i=0; i<numBitsToCopy; i++) {this[i+dstStart]=from[i+srcStart];}
			m_sequenceIndex=dstEnd+1;
			if (m_sequenceIndex>=m_length) m_sequenceIndex%=m_length;
			return true;
		}

		public DataBitArray GetCopy()
		{
			DataBitArray ret = new DataBitArray(m_length);
			ret.wrap=m_wrap;
			ret.m_sequenceIndex=m_sequenceIndex;
			// Writes go straight into the new array's byte buffer, because ByteData returns the
			// live array.
			for(int i=0;i<m_bits.Length;i++){ret.ByteData[i]=m_bits[i];}
			return ret;
		}
		#endregion
		#endregion
		#region Data Access
		public int SequenceIndex
		{
			get{return m_sequenceIndex;}
			set
			{
				if (value >= 0)
				{
					// The cursor is always kept within [0, Length), e.g. -3 with Length 8 gives 5.
					m_sequenceIndex = value%m_length;
				}
				else
				{
					m_sequenceIndex = (value%m_length + m_length)%m_length;
				}
			}
		}
		#endregion
		#region I/O
		public override string ToString()
		{
			char[] chrs = new char[m_length];
			for(int i=0; i<m_length; i++)
			{
				chrs[i]=((this[i]!=0)?'1':'0');
			}
			string ret = new string(chrs);
			chrs=null;
			return ret;
		} // ToString

		/// <summary>
		/// Reads length bits from the sequence cursor and advances it, wrapping past the end. An
		/// empty array gives an empty string.
		/// </summary>
		public string sequenceRead(int length)
		{
			if(length<0) return "";
			if (m_length<=0) return "";
			char[] chrs = new char[length];
			for(int i=0; i<length; i++)
			{
				chrs[i]= ((sequenceRead()!=0)?'1':'0');
			}
			string ret = new string(chrs);
			chrs = null;
			return ret;
		} // sequenceRead

		#endregion

		#endregion // Class Interface
	} // DataBitArray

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
			double mag = (double)System.Math.Pow(Re * Re + Im * Im, exponent * 0.5f);
			double phase = (double)System.Math.Atan2(Im, Re) * exponent;
			c.Re = mag * (double)System.Math.Cos(phase);
			c.Im = mag * (double)System.Math.Sin(phase);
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
			double phase0 = (double)System.Math.Atan2(Im, Re);
			// For z^(a+bi) = e^((a+bi) ln z), the magnitude is |z|^a * e^(-b*arg z) and the phase
			// is a*arg z + b*ln|z|.
			double mag0 = (double)System.Math.Pow(Re*Re+Im*Im, 0.5*exponent.Re) * (double)System.Math.Exp(-exponent.Im*phase0);
			double phase = exponent.Re * phase0 + exponent.Im * 0.5 * System.Math.Log(Re*Re+Im*Im);
			return new Complex(mag0 * (double)System.Math.Cos(phase), mag0 * (double)System.Math.Sin(phase));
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
