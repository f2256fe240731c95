/*
 * Stores a positive or negative polarity, with a TypeConverter on its enum and separate text forms
 * for display and for SCPI. The display text is "Positive" or "Negative" and the SCPI text is
 * "POS" or "NEG". The name setter accepts either spelling in any case.
 */
using System;
using System.ComponentModel;

namespace SignalStudio.Component
{
	/// <summary>
	/// Summary description for Polarity.
	/// </summary>
	public class Polarity : baseComponent
	{
		#region variables
		private Type m_value;
		#endregion
		[TypeConverter(typeof(PolarityTypeConverter))]
		public enum Type
        {
            POSITIVE,
            NEGATIVE
		}

		#region property
		public Type Value
		{
            get { return m_value; }
			set 
				{
					if(m_value != value)
					{
						m_value = value; ValueChanged = true;
					}
				} 
		}
		public string name
		{
            get { return ToString(); }
			set 
			{
				// Text that matches none of the cases is ignored and the current value is kept.
				// PolarityTypeConverter relies on this to give POSITIVE for unknown text.
				switch (value.ToUpper())
				{
					case "POS":
					case "POSITIVE":
						Value = Type.POSITIVE; 
						break;
					case "NEG":
					case "NEGATIVE":
						Value = Type.NEGATIVE;
						break;
				}
			}
		}
		#endregion

        public Polarity()
        {
            m_value = Type.POSITIVE;
        }

        public Polarity(Type type)
        {
            m_value = type;
        }

		#region public method
		public override string ToString()
		{
			String ret_val="Positive";
			switch(m_value)
			{
				case Type.POSITIVE:
					ret_val = "Positive";
					break;
				case Type.NEGATIVE:
					ret_val = "Negative";
					break;
			}
			return ret_val;
		}

        public string TEXT
        {
            get { return name; }
            set { name = value; }
        }

		/// <summary>
		/// This property is read-only, so SCPI text is parsed through name or TEXT instead.
		/// </summary>
		public string SCPI
        {
            get
            {
				String ret_val="POS";
				switch(m_value)
				{
					case Type.POSITIVE:
						ret_val = "POS";
						break;
					case Type.NEGATIVE:
						ret_val = "NEG";
						break;
				}
				return ret_val;
            }
		}

		#endregion

	}
}
