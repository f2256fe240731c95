/*
 * Holds one filter choice as an enum, plus two bounded numeric settings, Alpha and BT, and maps
 * the enum to and from display text. The strings from the name getter, upper-cased, are exactly
 * the labels its setter matches. So text written by name, TEXT or ToString reads back to the same
 * enum.
 */
using System;
using System.ComponentModel;

using SignalStudio.IO;

namespace SignalStudio.Component
{
	/// <summary>
	/// '--------------------------------
	/// ' FirFilter Enumerate
	/// '--------------------------------
	/// </summary>
	public class FirFilter : baseComponent
	{
		#region FirFilter Enumerate

		public enum Type
		{
			NONE,
			ROOT_NYQUIST,
			NYQUIST,
			GAUSSIAN,
			IS95_STD,
			IS95_STD_EQ,
			IS95_ACP,
			IS95_ACP_EQ,
			IS95_EVM_EQ
		}
		#endregion

		#region variables

		private Type m_filter;
		private NumValue m_alpha;
		private NumValue m_BT;

		#endregion

		#region filter Property

		public Type Value
		{
			get {return m_filter;}
			set
			{
				// Only a real change assigns ValueChanged. The constructor writes m_filter
				// directly, so creating a filter does not set it.
				if (m_filter != value)
				{
					m_filter = value;
					ValueChanged = true;
				}
			}
		}

		public string name
		{
			get
			{
				switch (m_filter)
				{
					case Type.NONE:
						return "NONE";
					case Type.ROOT_NYQUIST:
						return "Root Nyquist";
					case Type.NYQUIST:
						return "Nyquist";
					case Type.GAUSSIAN:
						return "Gaussian";
					case Type.IS95_STD:
						return "IS95 STD";
					case Type.IS95_STD_EQ:
						return "IS95 STD EQ";
					case Type.IS95_ACP:
						return "IS95 ACP";
					case Type.IS95_ACP_EQ:
						return "IS95 ACP EQ";
					case Type.IS95_EVM_EQ:
						return "IS95 EVM EQ";
					// Reached only for an integer cast outside the declared members.
					default:
						return "Root Nyquist";
				}
			}
			
			set
			{
				// Matching ignores case, and any unrecognized text, including an empty string,
				// selects ROOT_NYQUIST.
				switch (value.ToUpper())
				{
					case "NONE":
						Value = Type.NONE;
						break;
					case "ROOT NYQUIST":
						Value = Type.ROOT_NYQUIST;
						break;
					case "NYQUIST":
						Value = Type.NYQUIST;
						break;
					case "GAUSSIAN":
						Value = Type.GAUSSIAN;
						break;
					case "IS95 STD":
						Value = Type.IS95_STD;
						break;
					case "IS95 STD EQ":
						Value = Type.IS95_STD_EQ;
						break;
					case "IS95 ACP":
						Value = Type.IS95_ACP;
						break;
					case "IS95 ACP EQ":
						Value = Type.IS95_ACP_EQ;
						break;
					case "IS95 EVM EQ":
						Value = Type.IS95_EVM_EQ;
						break;
					default:
						Value = Type.ROOT_NYQUIST;
						break;
				}
			}
		}
		#endregion

		public override string ToString()
		{
			return name;
		}

		public string TEXT
		{
			get {return name;}
			set {name = value;}
		}

		public NumValue Alpha
		{
			get {return m_alpha;}
			set {m_alpha = value;}

		}

		public NumValue BT
		{
			get {return m_BT;}
			set {m_BT = value;}

		}

		#region コンストラクタ

		public FirFilter() : this(Type.ROOT_NYQUIST)
		{}
		
		public FirFilter(Type type)
		{
			m_filter = type;
			// Alpha starts at 0.22 within 0 to 1.00 in steps of 0.001 and is shown with three
			// decimals, for example "0.220". BT starts at 0.30 within 0 to 4.00. Both have range
			// and step checks on.
			m_alpha = new NumValue(new Decimal(0.22),new Decimal(1.00),new Decimal(0.0),new Decimal(0.001),3,true,true);
			m_BT = new NumValue(new Decimal(0.30),new Decimal(4.00),new Decimal(0.0),new Decimal(0.001),3,true,true);
		}
        #endregion
	}	// class FirFilter.	
}//名前空間宣言
