/*
 * Stores a bit sequence packed most-significant bit first, eight bits per byte. Single bits are
 * read or written by index, and when wrap is on, out-of-range indices fold back into the length. A
 * cursor, m_sequenceIndex, is advanced by sequenceRead and moved past each block that CopyValue
 * writes, so later reads and copies continue after the last copied bit. AND and OR merge another
 * array of equal length byte by byte.
 */
using System;

namespace SignalStudio.Component
{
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
			// (length+7)>>3 rounds up to whole bytes; e.g. 10 bits need 2 bytes, with the last 6
			// bits as padding.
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
			// A null string throws here. Only '1' characters set bits; any other character stores
			// 0.
			m_length=initialSequence.Length;
			m_bits = new byte[(m_length+7)>>3];
			m_sequenceIndex = 0;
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
					// Negative indices count back from the end: with length 10, index -3 becomes
					// 7, and -10 becomes 10, which the next line folds to 0. A zero length makes %
					// throw DivideByZeroException.
					if (index<0) index = index%m_length+m_length;
					if (index>=m_length) index%=m_length;	// wrap to the valid range
				}
				else
					if((index<0) || (index>=m_length)) {throw new IndexOutOfRangeException();}
				// Index 0 is the top bit of each byte; e.g. index 10 tests byte 1 with mask
				// 0x80>>2 = 0x20.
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
				// Only the addressed bit changes, and any non-zero value is stored as 1.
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
				// An array of a different byte length is ignored without error. The data is
				// copied, so later changes to the argument don't reach this array.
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
		public int sequenceRead()
		{
			// Returns the bit at the cursor, then moves the cursor on, wrapping to 0 at the end,
			// so repeated calls cycle through the sequence.
			int ret = m_sequenceIndex++;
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
			// Whole bytes are filled, so when val is non-zero the padding bits past Length are set
			// too.
			byte tmp = ((val==0) ? (byte)(0):(byte)(0xff));
		    int length = m_bits.Length;
		    for(int i=0;i<length;i++)
			{ m_bits[i]=tmp; }
		}

		public bool OperationAndValue(DataBitArray data)
		{
			// Returns false and changes nothing when the lengths differ; equal lengths mean equal
			// byte counts.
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
		public bool CopyValue(DataBitArray from, int srcStart, int srcEnd, int dstStart)
		{
			// e.g. copying source bits 2..5 to dstStart 8 in a 10-bit array would end at 11, so
			// dstEnd is clamped to 9 and only 2 bits are copied.
			int numBitsToCopy = srcEnd-srcStart+1;
			int dstEnd = dstStart+numBitsToCopy-1;		// notice the dst end can be beyond Length-1
			// A srcStart past the source end is pulled back to its last bit before the range
			// checks.
			if (from.Length<=srcStart) srcStart=from.Length-1;
			if (srcStart>srcEnd || dstStart<0 || srcStart<0) return false;
			if (dstEnd>=m_length)
			{
				dstEnd=m_length-1;
				numBitsToCopy=dstEnd-dstStart+1;
			}
			for(int i=0; i<numBitsToCopy; i++) {this[i+dstStart]=from[i+srcStart];}
			// The cursor lands just past the copied block and wraps to 0 at the end, so a copy
			// without dstStart appends after this one.
			m_sequenceIndex=dstEnd+1;
			if (m_sequenceIndex>=m_length) m_sequenceIndex%=m_length;
			return true;
		}

		public DataBitArray GetCopy()
		{
			DataBitArray ret = new DataBitArray(m_length);
			ret.wrap=m_wrap;
			ret.m_sequenceIndex=m_sequenceIndex;
			// ByteData returns the new array's live byte buffer, so writing through it fills the
			// copy directly.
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
					// The cursor is always folded into 0..Length-1; e.g. -3 with length 10 gives
					// (-3%10+10)%10 = 7.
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

		public string sequenceRead(int length)
		{
			// The bits are read through the cursor, so this advances it and cycles past the end. A
			// negative length or an empty array gives an empty string.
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
}
