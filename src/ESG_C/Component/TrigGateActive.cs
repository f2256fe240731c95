/*
 * Holds one of two gate-active levels, LOW or HIGH, with HIGH as the default, and maps it to
 * display text, from case-insensitive text and to an instrument command token. Assigning a
 * different level through Value or name sets the inherited ValueChanged flag, while assigning the
 * current level again leaves the flag untouched.
 */
using System;
using System.ComponentModel;
using SignalStudio.Component;

namespace SignalStudio.ESG_C.Component
{
	public class TrigGateActive : baseComponent
	{
		#region constant values

		private const string sLOW = "Low";
		private const string sULOW = "LOW";
		private const string sHIGH = "High";
		private const string sUHIGH = "HIGH";
	
		#endregion


		#region definition

		[TypeConverter(typeof(TrigGateActiveTypeConverter))]
		public enum Type {LOW, HIGH};

		#endregion

        
		#region private member

		private Type m_value;
   
		#endregion


		#region constructor

		public TrigGateActive (): this (Type.HIGH)
		{
		}

		public TrigGateActive (Type type)
		{
			m_value = type;
		}

		#endregion
        

		#region public method

		public SignalStudio.ESG_C.Component.TrigGateActive.Type Value
		{
			get
			{
				return m_value;
			}

			set
			{
				if (m_value != value)
				{
					m_value = value;
					ValueChanged = true; //base class methods
				}
			}
		}

		public string name
		{
			get 
			{ 
				switch (m_value)
				{
					case Type.LOW:
						return TrigGateActive.sLOW;
					case Type.HIGH:
					default:
						return TrigGateActive.sHIGH;
				}
			}
			set
			{
				// Matching uses the upper-cased input, so "low", "Low" and "LOW" all select LOW.
				// Any other text, including empty text, leaves the level unchanged, and null
				// throws here.
				switch (value.ToUpper ())
				{
					case sULOW:
						this.Value = Type.LOW;
						break;
						
					case sUHIGH:
						this.Value = Type.HIGH;
						break;

					default:
						break;
				}
			}
		}

		public string TEXT
		{
			get
			{
				return this.name;
			}

			set
			{
				this.name = value;
			}
		}

		public string SCPI
		{
			get
			{
				switch (m_value)
				{
					case Type.LOW:
						return "LOW";
					case Type.HIGH:
					default:
						return "HIGH";
				}
			}
		}

		#endregion

	}
}
