/*
 * Holds the trigger mode, which is continuous, single, gate or segment advance, with continuous as
 * the default. Converts it to display text, from case-insensitive text and to a short instrument
 * command token. Changing the mode through Value or name sets the inherited ValueChanged flag only
 * when the new mode differs from the current one.
 */
namespace SignalStudio.ESG_C.Component
{
	using System.ComponentModel;
	using SignalStudio.Component;

	public class TriggerType : baseComponent
	{
		#region constant values

		private const string sCONTINUOUS = "Continuous";
		private const string sUCONTINUOUS = "CONTINUOUS";
		private const string SCPI_CONTINUOUS = "CONT";
		private const string sSINGLE = "Single";
		private const string sUSINGLE = "SINGLE";
		private const string SCPI_SINGLE = "SING";
		private const string sGATE = "Gate";
		private const string sUGATE = "GATE";
		private const string SCPI_GATE = "GATE";
		private const string sSADVANCE = "Segment Advance";
		private const string sUSADVANCE = "SEGMENT ADVANCE";
		private const string SCPI_SADVANCE = "SADV";
	
		#endregion


		#region definition

		[TypeConverter(typeof(TriggerTypeTypeConverter))]
		public enum Type {CONTINUOUS, SINGLE, GATE, SEGMENT_ADVANCE};


		#endregion

        
		#region private member

		private Type m_value;
   
		#endregion


		#region constructor

		public TriggerType () : this (Type.CONTINUOUS)
		{
		}

		public TriggerType (Type type)
		{
			m_value = type;
		}

		#endregion
        

		#region public method

		public SignalStudio.ESG_C.Component.TriggerType.Type Value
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
				// The default label shares the CONTINUOUS branch, so an integer outside the enum
				// cast to Type, such as (Type)7, is shown as "Continuous".
				switch (m_value)
				{
					case Type.CONTINUOUS:
					default:
						return TriggerType.sCONTINUOUS;
					case Type.SINGLE:
						return TriggerType.sSINGLE;
					case Type.GATE:
						return TriggerType.sGATE;
					case Type.SEGMENT_ADVANCE:
						return TriggerType.sSADVANCE;
				}
			}
			set
			{
				// Upper-casing makes "segment advance" match SEGMENT_ADVANCE. "SegmentAdvance"
				// without the space, empty text or any other text leaves the mode unchanged, and
				// null throws.
				switch (value.ToUpper ())
				{
					case sUCONTINUOUS:
						this.Value = Type.CONTINUOUS;
						break;

					case sUSINGLE:
						this.Value = Type.SINGLE;
						break;
						
					case sUGATE:
						this.Value = Type.GATE;
						break;

					case sUSADVANCE:
						this.Value = Type.SEGMENT_ADVANCE;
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
				// Command tokens are abbreviated: CONTINUOUS gives "CONT", SINGLE "SING" and
				// SEGMENT_ADVANCE "SADV", while GATE stays "GATE". Out-of-range values fall to
				// "CONT".
				switch (m_value)
				{
					case Type.CONTINUOUS:
					default:
						return SCPI_CONTINUOUS;
					case Type.SINGLE:
						return SCPI_SINGLE;
					case Type.GATE:
						return SCPI_GATE;
					case Type.SEGMENT_ADVANCE:
						return SCPI_SADVANCE;
				}
			}
		}

		#endregion

	}
}
