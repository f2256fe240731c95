/*
 * Holds one of three continuous trigger modes, defaulting to reset-and-run, and presents it three
 * ways: as the enum value, as a display name, and as a short SCPI keyword. The name setter
 * upper-cases its input and compares it with the upper-case constants, so matching ignores case.
 * Text that matches none of them leaves the current value as it is.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;



namespace SignalStudio.ESG_C.Component
{
	public class ContinuousMode :SignalStudio.Component.baseComponent				   
	{

		private const string sFREE_RUN	= "Free Run";
		private const string sUFREE_RUN	= "FREE RUN";
		private const string SCPI_FREE_RUN	= "FREE";
		private const string sTRIGGER_RUN = "Trigger & Run";
		private const string sUTRIGGER_RUN = "TRIGGER & RUN";
		private const string SCPI_TRIGGER_RUN = "TRIG";
		private const string sRESET_RUN = "Reset & Run";
		private const string sURESET_RUN = "RESET & RUN";
		private const string SCPI_RESET_RUN = "RES";

		private ContinuousMode.Type m_value;

		[TypeConverterAttribute(typeof(ContinuousModeTypeConverter))]
		public enum Type
		{
			FREE_RUN = 0,
			TRIGGER_RUN = 1,
			RESET_RUN = 2
		}

		public ContinuousMode() :
			this(ContinuousMode.Type.RESET_RUN)
		{
		}

		public ContinuousMode (ContinuousMode.Type type)
		{
			m_value = type;
		}


		public ContinuousMode.Type	Value 
		{
			get {return m_value;} 
			set 
			{
				// Assigning the value the mode already holds leaves ValueChanged untouched, so
				// only a real change is flagged.
				if (m_value !=value)
				{
					m_value = value;
					ValueChanged = true;
				}
			}
		}

		public string	name
		{
			get 
			{
				switch (m_value)
				{
					case Type.FREE_RUN:
						return sFREE_RUN;
					case Type.TRIGGER_RUN:
						return sTRIGGER_RUN;
					case Type.RESET_RUN:
						return sRESET_RUN	;
					// Only an enum value outside the three defined members, such as one produced
					// by a cast, reaches this branch, and it is shown as free run.
					default:
						return sFREE_RUN;
				}
			}
			set
			{
				// For example, "trigger & run" becomes "TRIGGER & RUN" and selects TRIGGER_RUN; a
				// null string throws here.
				switch (value.ToUpper())
				{
					case sUFREE_RUN:
						Value = Type.FREE_RUN;
						break;
					case sUTRIGGER_RUN:
						Value = Type.TRIGGER_RUN;
						break;
					case sURESET_RUN:
						Value = Type.RESET_RUN;
						break;
					default:
						// leave alone
						break;
				}
			}
		}

		public string	TEXT
		{
			get 
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string SCPI
		{
			get
			{
				switch (m_value)
				{
					case Type.FREE_RUN:
						return SCPI_FREE_RUN;
					case Type.TRIGGER_RUN:
						return SCPI_TRIGGER_RUN;
					case Type.RESET_RUN:
						return SCPI_RESET_RUN;
					// As in name, an out-of-range enum value falls back to the free-run keyword.
					default:
						return SCPI_FREE_RUN;
				}
			}
		}
	}
}
