/*
 * Holds the trigger source, which is the trigger key, bus or external, with external as the
 * default. Translates it to display text, from case-insensitive text and to a short instrument
 * command token. Changing the value through Value or name sets the inherited ValueChanged flag,
 * but setting the value it already holds does not.
 */
namespace SignalStudio.ESG_C.Component
{
	using System.ComponentModel;
	using SignalStudio.Component;

	public class TriggerSource : baseComponent
	{
		#region constant values

		private const string sTRIGGERKEY = "Trigger Key";
		private const string sUTRIGGER_KEY = "TRIGGER KEY";
		private const string SCPI_TRIGGER_KEY = "KEY";
		private const string sBUS = "Bus";
		private const string sUBUS = "BUS";
		private const string SCPI_BUS = "BUS";
		private const string sEXTERNAL = "External";
		private const string sUEXTERNAL = "EXTERNAL";
		private const string SCPI_EXTERNAL = "EXT";
	
		#endregion


		#region definition

		[TypeConverter(typeof(TriggerSourceTypeConverter))]
		public enum Type {TRIGGER_KEY, BUS, EXTERNAL};


		#endregion

        
		#region private member

		private Type m_value;
   
		#endregion


		#region constructor

		public TriggerSource ()  : this (Type.EXTERNAL)
		{
		}

		public TriggerSource (Type type)
		{
			m_value = type;
		}

		#endregion
        

		#region public method

		public SignalStudio.ESG_C.Component.TriggerSource.Type Value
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
					case Type.TRIGGER_KEY:
						return TriggerSource.sTRIGGERKEY;
					case Type.BUS:
						return TriggerSource.sBUS;
					case Type.EXTERNAL:
					default:
						return TriggerSource.sEXTERNAL;
				}
			}
			set
			{
				// Input is upper-cased before matching, so "trigger key" selects TRIGGER_KEY. The
				// space is required, unmatched text leaves the value as it was, and null throws.
				switch (value.ToUpper ())
				{
					case sUTRIGGER_KEY:
						this.Value = Type.TRIGGER_KEY;
						break;

					case sUBUS:
						this.Value = Type.BUS;
						break;
						
					case sUEXTERNAL:
						this.Value = Type.EXTERNAL;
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

		/// <summary>
		/// Command tokens differ from the display text: TRIGGER_KEY gives "KEY", EXTERNAL gives
		/// "EXT" and BUS gives "BUS". Any out-of-range value falls to "EXT".
		/// </summary>
		public string SCPI
		{
			get
			{
				switch (m_value)
				{
					case Type.TRIGGER_KEY:
						return SCPI_TRIGGER_KEY;
					case Type.BUS:
						return SCPI_BUS;
					case Type.EXTERNAL:
					default:
						return SCPI_EXTERNAL;
				}
			}
		}

		#endregion

	}
}
