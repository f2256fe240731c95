/*
 * Holds one selected bit pattern: one of sixteen fixed 4-bit values, a PN9 or PN15 pseudo-random
 * sequence, or user-supplied bits. Choosing a pattern, whether through Value, name or SCPI, goes
 * through makeValues, which refreshes the display name, both SCPI strings and the DataBit pattern
 * together. The PN9 and PN15 sequences and their text forms are static, so they are generated once
 * and shared by every instance. Copy takes the type and user bits from another instance without
 * raising ValueChanged.
 */
using System;
using System.ComponentModel;

namespace SignalStudio.Component
{
	public class DataSource : baseComponent
	{
		[TypeConverter(typeof(DataSourceTypeConverter))]
		public enum Type
		{
			/// <summary>
			/// Each F member's binary digits equal its numeric value; for example, F1010 is 10.
			/// </summary>
			F0000 = 0,
			F0001 = 1,
			F0010 = 2,
			F0011 = 3,
			F0100 = 4,
			F0101 = 5,
			F0110 = 6,
			F0111 = 7,
			F1000 = 8,
			F1001 = 9,
			F1010 = 10,
			F1011 = 11,
			F1100 = 12,
			F1101 = 13,
			F1110 = 14,
			F1111 = 15,
			PN9 = 16,
			PN15 = 17,
			USER = 18
		}

		Type m_type;
		/// <summary>
		/// Built on first use; instances take copies through GetCopy so they never edit these
		/// shared arrays.
		/// </summary>
		static DataBitArray m_PN9  = null;
		static DataBitArray m_PN15 = null;
		static string       m_PN9_TXT  = null;
		static string       m_PN15_TXT = null;
		/// <summary>
		/// m_dataPattern is what DataBit returns; in USER mode it is the same reference as m_Bits.
		/// </summary>
		DataBitArray m_Bits = null;
		DataBitArray m_dataPattern = null;

		string       m_SCPI;
		string       m_SCPI_Type;
		string       m_SCPI_Fix4;
		string       m_name;

		public DataSource()
			: this(Type.F0000)
		{
		}


		public DataSource(Type type)
		{
			// The sequences must exist before makeValues runs, because its PN9 and PN15 cases call
			// GetCopy on them.
			if (m_PN9 == null)
			{
				m_PN9 = new DataBitArray(511);
				makePN9();
				m_PN9_TXT = m_PN9.ToString();
			}
			if (m_PN15 == null)
			{
				m_PN15 = new DataBitArray(32767);
				makePN15();
				m_PN15_TXT = m_PN15.ToString();
			}
			// The setter acts only when the type changes, and m_type starts as F0000. For F0000 it
			// does nothing, so makeValues is called explicitly below. For any other type, the
			// setter has already run makeValues and set ValueChanged.
			this.Value = type;
			makeValues();
		}

		public string PN9
		{
			// Returns the text cached when the sequence was generated, not a fresh ToString each
			// call.
			get {
				if (m_PN9 == null)
				{
					m_PN9 = new DataBitArray(511);
					makePN9();
					m_PN9_TXT = m_PN9.ToString();
				}
				return m_PN9_TXT;
			}
		}

		public string PN15
		{
			get
			{
				if (m_PN15 == null)
				{
					m_PN15 = new DataBitArray(32767);
					makePN15();
					m_PN15_TXT = m_PN15.ToString();
				}
				return m_PN15_TXT;
			}
		}

		public Type Value
		{
			get
			{
				return m_type;
			}
			set
			{
				// Assigning the current type again neither rebuilds the fields nor sets
				// ValueChanged.
				if (m_type != value)
				{
					m_type = value;
					makeValues();
					ValueChanged = true;
				}
			}
		}

		/// <summary>
		/// SCPI_Fix4 is the decimal value of the 4-bit pattern (F1101 gives "13"); PN9, PN15 and
		/// USER use "0". The default case covers integers cast to Type outside the declared
		/// members.
		/// </summary>
		private void makeValues()
		{
			switch(m_type)
			{
				case Type.F0000:
					m_name = "0000"; 
					m_SCPI = "F0000"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "0";
					m_dataPattern = new DataBitArray("0000");
					break;
				case Type.F0001:
					m_name = "0001"; 
					m_SCPI = "F0001"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "1";
					m_dataPattern = new DataBitArray("0001");
					break;
				case Type.F0010:
					m_name = "0010"; 
					m_SCPI = "F0010"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "2";
					m_dataPattern = new DataBitArray("0010");
					break;
				case Type.F0011:
					m_name = "0011"; 
					m_SCPI = "F0011"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "3";
					m_dataPattern = new DataBitArray("0011");
					break;
				case Type.F0100:
					m_name = "0100"; 
					m_SCPI = "F0100"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "4";
					m_dataPattern = new DataBitArray("0100");
					break;
				case Type.F0101:
					m_name = "0101"; 
					m_SCPI = "F0101"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "5";
					m_dataPattern = new DataBitArray("0101");
					break;
				case Type.F0110:
					m_name = "0110"; 
					m_SCPI = "F0110"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "6";
					m_dataPattern = new DataBitArray("0110");
					break;
				case Type.F0111:
					m_name = "0111"; 
					m_SCPI = "F0111"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "7";
					m_dataPattern = new DataBitArray("0111");
					break;
				case Type.F1000:
					m_name = "1000"; 
					m_SCPI = "F1000"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "8";
					m_dataPattern = new DataBitArray("1000");
					break;
				case Type.F1001:
					m_name = "1001"; 
					m_SCPI = "F1001"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "9";
					m_dataPattern = new DataBitArray("1001");
					break;
				case Type.F1010:
					m_name = "1010"; 
					m_SCPI = "F1010"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "10";
					m_dataPattern = new DataBitArray("1010");
					break;
				case Type.F1011:
					m_name = "1011"; 
					m_SCPI = "F1011"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "11";
					m_dataPattern = new DataBitArray("1011");
					break;
				case Type.F1100:
					m_name = "1100"; 
					m_SCPI = "F1100"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "12";
					m_dataPattern = new DataBitArray("1100");
					break;
				case Type.F1101:
					m_name = "1101"; 
					m_SCPI = "F1101"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "13";
					m_dataPattern = new DataBitArray("1101");
					break;
				case Type.F1110:
					m_name = "1110"; 
					m_SCPI = "F1110"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "14";
					m_dataPattern = new DataBitArray("1110");
					break;
				case Type.F1111:
					m_name = "1111"; 
					m_SCPI = "F1111"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "15";
					m_dataPattern = new DataBitArray("1111");
					break;
				case Type.PN9:
					m_name = "PN9"; 
					m_SCPI = "PN9"; 
					m_SCPI_Type = "PN9"; 
					m_SCPI_Fix4 = "0";
					m_dataPattern = m_PN9.GetCopy();
					break;
				case Type.PN15:
					m_name = "PN15"; 
					m_SCPI = "PN15"; 
					m_SCPI_Type = "PN15"; 
					m_SCPI_Fix4 = "0";
					m_dataPattern = m_PN15.GetCopy();
					break;
				case Type.USER:
					m_name = "USER"; 
					m_SCPI = "USER"; 
					m_SCPI_Type = "USER"; 
					m_SCPI_Fix4 = "0";
					// Shares the user array rather than copying it, so this is null until
					// UserBitData has been set.
					m_dataPattern = m_Bits;
					break;
				default:
					m_name = "0000"; 
					m_SCPI = "F0000"; 
					m_SCPI_Type = "FIX4"; 
					m_SCPI_Fix4 = "0";
					m_dataPattern = new DataBitArray("0000");
					break;
			}
		}

		public string name
		{
			set
			{
				// A string matching no case, null included, selects F0000, so a bad name cannot
				// leave the fields stale.
				switch (value)
				{
					case "0000":
						Value = Type.F0000;
						break;
					case "0001":
						Value = Type.F0001;
						break;
					case "0010":
						Value = Type.F0010;
						break;
					case "0011":
						Value = Type.F0011;
						break;
					case "0100":
						Value = Type.F0100;
						break;
					case "0101":
						Value = Type.F0101;
						break;
					case "0110":
						Value = Type.F0110;
						break;
					case "0111":
						Value = Type.F0111;
						break;
					case "1000":
						Value = Type.F1000;
						break;
					case "1001":
						Value = Type.F1001;
						break;
					case "1010":
						Value = Type.F1010;
						break;
					case "1011":
						Value = Type.F1011;
						break;
					case "1100":
						Value = Type.F1100;
						break;
					case "1101":
						Value = Type.F1101;
						break;
					case "1110":
						Value = Type.F1110;
						break;
					case "1111":
						Value = Type.F1111;
						break;
					case "PN9":
						Value = Type.PN9;
						break;
					case "PN15":
						Value = Type.PN15;
						break;
					case "USER":
						Value = Type.USER;
						break;
					default:
						Value = Type.F0000;
						break;
				}
			}
			get
			{
				return m_name;
			}
		}

		public string SCPI
		{
			set
			{
				// Accepts the same strings the SCPI getter produces; PN9, PN15 and USER read the
				// same here as in name.
				switch (value)
				{
					case "F0000":
						Value = Type.F0000;
						break;
					case "F0001":
						Value = Type.F0001;
						break;
					case "F0010":
						Value = Type.F0010;
						break;
					case "F0011":
						Value = Type.F0011;
						break;
					case "F0100":
						Value = Type.F0100;
						break;
					case "F0101":
						Value = Type.F0101;
						break;
					case "F0110":
						Value = Type.F0110;
						break;
					case "F0111":
						Value = Type.F0111;
						break;
					case "F1000":
						Value = Type.F1000;
						break;
					case "F1001":
						Value = Type.F1001;
						break;
					case "F1010":
						Value = Type.F1010;
						break;
					case "F1011":
						Value = Type.F1011;
						break;
					case "F1100":
						Value = Type.F1100;
						break;
					case "F1101":
						Value = Type.F1101;
						break;
					case "F1110":
						Value = Type.F1110;
						break;
					case "F1111":
						Value = Type.F1111;
						break;
					case "PN9":
						Value = Type.PN9;
						break;
					case "PN15":
						Value = Type.PN15;
						break;
					case "USER":
						Value = Type.USER;
						break;
					default:
						Value = Type.F0000;
						break;
				}
			}
			get
			{
				return m_SCPI;
			}
		}

		public string SCPI_Type
		{
			get
			{
				return m_SCPI_Type;
			}
		}

		public string SCPI_Fix4
		{
			get
			{
				return m_SCPI_Fix4;
			}
		}


		public override string ToString()
		{
			return m_name;
		}
		
		public DataBitArray UserBitData
		{
			get
			{
				return m_Bits;
			}
			set
			{
				// ValueChanged is decided by reference. Outside USER mode, the new bits are only
				// stored, and makeValues picks them up when Value later becomes USER.
				if( m_Bits != value ) ValueChanged = true;
				m_Bits = value;
				if(m_type == Type.USER)
					m_dataPattern = m_Bits;
			}
		}

		public DataBitArray DataBit
		{
			get
			{
				return m_dataPattern;
			}
		}

		#region private

		/// <summary>
		/// Nine-stage register seeded with all ones, producing 511 = 2^9 - 1 bits. The index walks
		/// the ring backwards (0, 8, 7, ...). Each step outputs a slot and then XORs it with the
		/// slot five places ahead. Since all nine slots are read before any updated slot comes
		/// round again, the first nine bits are all 1.
		/// </summary>
		private void makePN9()
		{
			int i, index;
			int[] register = new int[9];
			for (i = 0; i < 9; i++)
			{
				register[i] = 1;
			}

			i = 0;
			for (index = 0; index < 511; index++)
			{
				// Writes 1 when the register slot is nonzero; makePN15 writes the opposite.
				m_PN9[index] = register[i]==0 ? 0 : 1;
				register[i] = register[i] ^ register[(i+5)%9];
				i = (i + 9 - 1)%9;
			}
		}

		/// <summary>
		/// Fifteen-stage register seeded with all ones producing 32767 = 2^15 - 1 bits; only the
		/// first 15 register slots are used.
		/// </summary>
		private void makePN15()
		{
			int i, index;
			int[] register = new int[31]; 
			for (i = 0; i < 15; i++)
			{
				register[i] = 1;
			}

			i = 0;
			for (index = 0; index < 32767; index++)
			{
				// Output is inverted, so with the all-ones seed the first 15 bits are 0.
				m_PN15[index] = register[i]==0? 1:0;
				// (i + 14) % 15 is the slot visited next. For example, from i = 0 the tap is slot
				// 14, and the walk then moves to 14.
				register[i] = register[i] ^ register[(i+15- 1)%15];
				i = (i + 15 - 1)%15;
			}
		}
		#endregion

		/// <summary>
		/// Sets m_type directly rather than through Value, so ValueChanged is not set. It takes a
		/// GetCopy of the source's user bits instead of sharing them as the UserBitData setter
		/// does. A null source throws NullReferenceException, and every other path returns true.
		/// </summary>
		public bool Copy(DataSource source)
		{
			if (source.UserBitData == null)
				m_Bits = null;
			else
				m_Bits = source.UserBitData.GetCopy();
			m_type = source.Value;
			// Rebuilds the pattern from the copied state; in USER mode this points m_dataPattern
			// at the newly copied m_Bits.
			makeValues();
			return true;
		}
	}

}
