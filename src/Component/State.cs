/*
 * Stores an on/off setting as a bool and exposes it three ways: as the ON/OFF enum, as display
 * text "On"/"Off" and as SCPI text "1"/"0".
 */
using System;
using System.ComponentModel;

namespace SignalStudio.Component
{
	public class State : baseComponent
	{
		#region variables
		private bool m_state;

		#endregion

		#region enumerate

		[TypeConverter(typeof(StateConverter))]
		public enum Type
        {
            ON,
            OFF
		}

		#endregion


		#region property

		public bool Value
		{
			get {return m_state;}
			set 
				{
					if (m_state != value)
					{
						m_state = value;
						ValueChanged = true;
					}
				}
		}

		public Type TypeValue
		{
            get { return m_state ? Type.ON : Type.OFF; }
			set { Value = (value == Type.ON); }
		}

		public string name
		{
            get { return m_state ? "On" : "Off"; }
			// Parsing goes through SCPI, which accepts "On" as well as "1", so the display text
			// reads back correctly.
			set { SCPI = value;}
		}

		public string SCPI
		{
            get { return m_state ? "1" : "0"; }
			set 
			{
				switch (value.ToUpper())
				{
					case "ON":
					case "1":
						Value = true; 
						break;
					case "OFF":
					case "0":
						Value = false;
						break;
					// Any other text, including an empty string, turns the state off.
					default:
						Value = false;
						break;
				}
			}
		}
		#endregion
		#region public method

		public string TEXT
		{
			get {return SCPI;}
			set {SCPI = value;}
		}

		public override string ToString()
		{
			return name;
		}
		#endregion

		#region コンストラクタ

		public State()
		{
			Value = false;
		}
		
		/// <summary>
		/// The constructors go through the setters, so State(true) assigns ValueChanged true.
		/// State() does not, since the field already starts false.
		/// </summary>
		public State(bool state)
		{
			Value = state;
		}

		public State(Type stateType)
		{
			TypeValue = stateType;
		}
        #endregion
	}
}
