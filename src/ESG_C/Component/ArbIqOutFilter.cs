/*
 * Represents an IQ output filter choice of AUTO, 40 MHz or Through and keeps three spellings for
 * each. ToString/name give display text ("40MHz"), SCPI gives instrument text ("F40MHZ"), and the
 * type converter uses spaced grid text ("40 MHz"). Text set through name or TEXT is upper-cased
 * and matched, and unknown text falls back to AUTO. Value sets ValueChanged only when the mode
 * really changes. The converter restricts a property grid to the three modes.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace SignalStudio.ESG_C.Component
{
    public class ArbIqOutFilter : SignalStudio.Component.baseComponent
    {

        /// <summary>
        /// Ties this enum to ArbIqOutFilterTypeConverter, so a grid shows its spaced spellings and
        /// drop-down.
        /// </summary>
        [TypeConverter(typeof(ArbIqOutFilterTypeConverter))]
        public enum Type
        {
            AUTO, F40MHz, THROUGH, 
        }

        private Type m_type;

        public Type Value
        {
            get { return m_type; }
            // Assigning the current mode again leaves ValueChanged untouched.
            set {
                if (m_type != value)
                {
                    m_type = value;
                    ValueChanged = true;
                }
            }
        }

        public string name
        {
            get
            {
                return this.ToString();
            }
            set
            {
                // Matching is done on the upper-cased text, so "Through" and "THROUGH" both select
                // THROUGH and "40MHz" selects F40MHz; anything unmatched, including empty text,
                // becomes AUTO.
                switch (value.ToUpper())
                {
                    case "AUTO":    Value = Type.AUTO;      break;
                    case "F40MHZ":  Value = Type.F40MHz;    break;
                    case "40MHZ":   Value = Type.F40MHz;    break;
                    case "THROUGH": Value = Type.THROUGH;   break;
                    default:  Value = Type.AUTO;            break;
                }
            }
        }

        public override string ToString()
        {
            // "Auto" stays the result for an enum value outside the three cases.
            string ret_name = "Auto";
            switch (m_type)
            {
                case Type.AUTO: ret_name = "Auto"; break;
                case Type.F40MHz: ret_name = "40MHz"; break;
                case Type.THROUGH: ret_name = "Through"; break;
            }

            return ret_name;
        }

        /// <summary>
        /// Read-only instrument spelling; name accepts these same words when parsing back.
        /// </summary>
        public string SCPI
        {
            get
            {
                string ret_name = "AUTO";
                switch (m_type)
                {
                    case Type.AUTO: ret_name = "AUTO"; break;
                    case Type.F40MHz: ret_name = "F40MHZ"; break;
                    case Type.THROUGH: ret_name = "THROUGH"; break;
                }

                return ret_name;
            }
        }

        public string TEXT
        {
            get { return name; }
            set { name = value; }
        }

        public ArbIqOutFilter()
        {
            m_type = Type.AUTO;
        }

        /// <summary>
        /// Sets the field directly, so a new object starts without ValueChanged.
        /// </summary>
        public ArbIqOutFilter(Type type)
        {
            m_type = type;
        }

    }


    #region TypeConverter

    public class ArbIqOutFilterTypeConverter : TypeConverter
    {
        ArrayList values;

        public ArbIqOutFilterTypeConverter()
        {
            // Three standard values in enum order; GetStandardValuesExclusive keeps the grid to
            // these.
            ArbIqOutFilter.Type[] v = { ArbIqOutFilter.Type.AUTO, ArbIqOutFilter.Type.F40MHz, ArbIqOutFilter.Type.THROUGH };
            values = new ArrayList(v);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            StandardValuesCollection svc = new StandardValuesCollection(values);
            return svc;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            if (sourceType == typeof(ArbIqOutFilter.Type))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                // Case-sensitive match on the spaced grid spellings; "40MHz" without a space, or
                // any other text, maps to AUTO.
                switch ((string)value)
                {
                    case "40 MHz":
                        return ArbIqOutFilter.Type.F40MHz;
                    case "Through":
                        return ArbIqOutFilter.Type.THROUGH;
                    case "AUTO":
                    default:
                        return ArbIqOutFilter.Type.AUTO;
                }
            }

            // Enum to grid text; AUTO is written in capitals here, unlike ToString's "Auto".
            if (value.GetType() == typeof(ArbIqOutFilter.Type))
            {
                switch ((ArbIqOutFilter.Type)value)
                {
                    case ArbIqOutFilter.Type.F40MHz:
                        return "40 MHz";
                    case ArbIqOutFilter.Type.THROUGH:
                        return "Through";
                    case ArbIqOutFilter.Type.AUTO:
                    default:
                        return "AUTO";
                }
            }

            return base.ConvertFrom(context, culture, value);

        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ArbIqOutFilter.Type))
            {
                return true;
            }

            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);

        }

        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
        {
            // Only the destination type is checked here, and value is read as a string and matched
            // like ConvertFrom.
            if (destinationType == typeof(ArbIqOutFilter.Type) )
            {
                switch ((string)value)
                {
                    case "40 MHz":
                        return ArbIqOutFilter.Type.F40MHz;
                    case "Through":
                        return ArbIqOutFilter.Type.THROUGH;
                    case "AUTO":
                    default:
                        return ArbIqOutFilter.Type.AUTO;
                }
            }

            // Enum-to-text needs both the string destination and an enum runtime value; everything
            // else is handled by the base converter.
            if (destinationType == typeof(string) && value.GetType() == typeof(ArbIqOutFilter.Type))
            {
                switch ((ArbIqOutFilter.Type)value)
                {
                    case ArbIqOutFilter.Type.F40MHz:
                        return "40 MHz";
                    case ArbIqOutFilter.Type.THROUGH:
                        return "Through";
                    case ArbIqOutFilter.Type.AUTO:
                    default:
                        return "AUTO";
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
    
}
