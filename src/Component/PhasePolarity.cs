/*
 * Stores a normal or inverted phase setting and maps it to and from text.
 */
using System;

namespace SignalStudio.Component
{
	/// <summary>
	/// Summary description for Polarity.
	/// </summary>
	public class PhasePolarity : baseComponent
	{
		#region variables
		private Type m_value;
		#endregion
		#region enumerate
		public enum Type
		{
			NORMAL,
			INVERTED
		}
		#endregion

		#region property
		public Type Value
		{
			get {return m_value;}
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
			get {return ToString();}
			set 
			{
				// Case is ignored and short forms are accepted, so "inv" selects INVERTED. Text
				// that matches none of the cases leaves the value unchanged.
				switch (value.ToUpper())
				{
					case "NORM":
					case "NORMAL":
						Value = Type.NORMAL; 
						break;
					case "INV":
					case "INVERT":
					case "INVERTED":
						Value = Type.INVERTED;
						break;
				}
			}
		}
		#endregion
		/// <summary>
		/// The constructors write the field directly, so creating one never assigns ValueChanged.
		/// </summary>
		public PhasePolarity()
		{
			m_value = Type.NORMAL;
		}

		public PhasePolarity(Type type)
		{
			m_value = type;
		}

		#region public method
		public override string ToString()
		{
			// The initial "NORMAL" covers an integer cast outside the two members. The output is
			// the upper-case form that the name setter accepts back.
			String ret_val="NORMAL";
			switch(m_value)
			{
				case Type.NORMAL:
					ret_val = "NORMAL";
					break;
				case Type.INVERTED:
					ret_val = "INVERTED";
					break;
			}
			return ret_val;
		}
		public string TEXT
		{
			get {return name;}
			set {name = value;}
		}
		#endregion
	}
}
