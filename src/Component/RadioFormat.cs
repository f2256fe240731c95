/*
 * Wraps the wave standard choice, an enum with one member, and maps it to and from the text
 * "802.16e-OFDMA".
 */
using System;
using SignalStudio.IO;

namespace SignalStudio.Component
{
	/// <summary>
	/// Wave Standard
	/// </summary>
	public class RadioFormat : baseComponent
	{
		#region variables

		private Type m_value;

		#endregion
		#region enumerate
		public enum Type
		{
            I802_16E_OFDMA
		}
		#endregion

		#region property

		public Type Value
		{
			get {return m_value;}
			set
			{
				if (m_value != value)
				{
					m_value = value;
					ValueChanged = true; 
				}
			}
		}

		#endregion

		#region コンストラクタ

		public RadioFormat() : this(Type.I802_16E_OFDMA)
		{}
		
		public RadioFormat(Type type)
		{
			m_value = type;
		}
        #endregion

		#region property

		public string name
		{
			get
			{
				switch(Value)
				{
					case Type.I802_16E_OFDMA:
						return "802.16e-OFDMA";
				}
				// Reached only for an integer cast outside the enum, and it returns the same text
				// as the one member.
				return "802.16e-OFDMA";
			}
			
			set
			{
				// With one member, every input maps to I802_16E_OFDMA. Matching upper-cases the
				// text, so "802.16e-ofdma" also hits the explicit case.
				switch (value.ToUpper())
				{
					case "802.16E-OFDMA":
						Value = Type.I802_16E_OFDMA;
						break;
					default:
						Value = Type.I802_16E_OFDMA;
						break;
					}
			}
		}
        #endregion

		public override string ToString()
		{
			return name;
		}

	}	// class RadioFormat.	
}//end of namespace
