/*
 * Holds an attenuation setting that is either AUTO or a manual decimal kept in a NumValue, and
 * sets ValueChanged only when something actually changes. Text enters through name or SCPI: "AUTO"
 * in any case selects auto, while any other text switches to manual and is parsed by NumValue's
 * SCPI setter. The text form is "AUTO" or the NumValue's SCPI text.
 */
using System;
using SignalStudio.Component;

namespace SignalStudio.ESG_C.Component
{
    public class ArbIqModAtten : SignalStudio.Component.baseComponent
    {
		public enum Type {
			AUTO, MANUAL ,
		}

        private Type m_type;
        private NumValue m_value;

        // property accesser.
        public Type type
        {
            get { return m_type; }
            set {
                if (m_type != value) {
                    m_type = value;
                    ValueChanged = true;
                }
            }
        }

		public string Type_SCPI
		{
			get {
				switch (type) {
					case Type.AUTO:		return "AUTO";
					case Type.MANUAL:	return "MANUAL";
				}
				// Reached only if type holds a value outside the two enum members.
				return "MANUAL";
			}
			set {
				switch(value.ToUpper()){
					case "AUTO":	type = Type.AUTO;		break;
					// Any text other than AUTO selects MANUAL without touching the numeric value.
					default:	    type = Type.MANUAL;		break;
				}
			}
		}

        public decimal Value
        {
            get { return m_value.Value; }
            set
            {
                if (m_value.Value != value)
                {
                    m_value.Value = value;
                    ValueChanged = true;
                }
            }
        }

        public string name
        {
            get{ return this.ToString(); }
            set{	
        	    string str = value.ToUpper();
        	    if(str == "AUTO"){
                    type = Type.AUTO;
                    return ;
        	    }

                type = Type.MANUAL;
                // The value is compared before and after the parse, so ValueChanged is set only if
                // parsing altered the number; a switch to MANUAL alone is flagged by the type
                // setter.
                decimal tmp = m_value.Value;
                m_value.SCPI = str;

                if (tmp != m_value.Value)
                {
                    ValueChanged = true;
                }
            }
        }

        public override string ToString()
        {
			if(m_type == Type.AUTO){
				return "AUTO";
			}

			return m_value.SCPI;
        }

		public string SCPI
		{
			get { return name; }
			set { name = value; }
		}

        public ArbIqModAtten()
        {
            m_type = Type.AUTO;
			// Starts in AUTO with a stored value of 6; the constructors assign fields directly, so
			// a new object does not set ValueChanged.
			m_value = new NumValue( 6M, 40, 0, .01M, 2, true, true);
		}

        public ArbIqModAtten(Type type, decimal attenValue)
        {
            m_type = type;
			m_value = new NumValue( attenValue, 40, 0, .01M, 2, true, true);
		}
       
    }
}
