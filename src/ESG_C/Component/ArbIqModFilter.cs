/*
 * Represents an IQ modulation filter choice among four modes and keeps three spellings for each.
 * ToString/name give display text such as "2.1MHz", SCPI gives instrument text such as "F2MHZ",
 * and the type converter uses spaced grid text such as "2.1 MHz". The name setter parses
 * case-insensitively and accepts both the SCPI and display spellings. Any unrecognised text
 * selects AUTO. Changing Value sets ValueChanged only on an actual change. The converter offers
 * the four modes as a fixed drop-down in a property grid.
 */
using System;
using System.Collections;
using System.ComponentModel;


namespace SignalStudio.ESG_C.Component
{
    public class ArbIqModFilter : SignalStudio.Component.baseComponent
    {

        /// <summary>
        /// The attribute makes TypeDescriptor use ArbIqModFilterTypeConverter for this enum, which
        /// is where the grid spellings come from.
        /// </summary>
        [TypeConverter(typeof(ArbIqModFilterTypeConverter))]
        public enum Type
        {
            AUTO, F2MHz, F40MHz, THROUGH,
        }

        private Type m_type;

        public Type Value
        {
            get { return m_type; }
            // ValueChanged is set on a real change only; it is never cleared here.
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
                // Input is upper-cased first, so "40MHz" from ToString becomes "40MHZ" and selects
                // F40MHz, and "2.1MHz" round-trips the same way. Empty or unknown text selects
                // AUTO.
                switch (value.ToUpper())
                {
                    case "AUTO":    Value = Type.AUTO;    break;
                    case "F2MHZ":   Value = Type.F2MHz;   break;
                    case "2.1MHZ":  Value = Type.F2MHz;   break;
                    case "F40MHZ":  Value = Type.F40MHz;  break;
                    case "40MHZ":   Value = Type.F40MHz;  break;
                    case "THROUGH": Value = Type.THROUGH; break;
                    default:        Value = Type.AUTO;    break;
                }
            }
        }

        public override string ToString()
        {
            // The "Auto" initial value covers any enum value outside the four listed cases.
            string ret_name = "Auto";
            switch (m_type)
            {
                case Type.AUTO:     ret_name = "Auto";       break;
                case Type.F2MHz:    ret_name = "2.1MHz";     break;
                case Type.F40MHz:   ret_name = "40MHz";      break;
                case Type.THROUGH:  ret_name = "Through";    break;
            }

            return ret_name;
        }

        /// <summary>
        /// Read-only: instrument spellings can be read here but are parsed back through name, which
        /// accepts the same words.
        /// </summary>
        public string SCPI
        {
            get
            {
                string ret_name = "AUTO";
                switch (m_type)
                {
                    case Type.AUTO:     ret_name = "AUTO";       break;
                    case Type.F2MHz:    ret_name = "F2MHZ";      break;
                    case Type.F40MHz:   ret_name = "F40MHZ";     break;
                    case Type.THROUGH:  ret_name = "THROUGH";    break;
                }

                return ret_name;
            }
        }

        public string TEXT
        {
            get { return name; }
            set { name = value; }
        }

        public ArbIqModFilter()
        {
            m_type = Type.AUTO;
        }

        /// <summary>
        /// Assigns the field directly, so construction does not set ValueChanged.
        /// </summary>
        public ArbIqModFilter(Type type)
        {
            m_type = type;
        }

    }


    #region TypeConverter

    public class ArbIqModFilterTypeConverter : TypeConverter
    {
        /// <summary>
        /// The four modes in enum order, as offered by GetStandardValues.
        /// </summary>
        ArrayList values;

        public ArbIqModFilterTypeConverter()
        {
            ArbIqModFilter.Type[] v = { ArbIqModFilter.Type.AUTO, ArbIqModFilter.Type.F2MHz, ArbIqModFilter.Type.F40MHz, ArbIqModFilter.Type.THROUGH };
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

            if (sourceType == typeof(ArbIqModFilter.Type))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// String input is matched case-sensitively against the spaced grid spellings. Anything
        /// else, including "Auto" in mixed case, gives AUTO. Enum input gives the grid text, where
        /// AUTO is spelled "AUTO" rather than ToString's "Auto".
        /// </summary>
        public override Object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                switch ((string)value)
                {
                    case "2.1 MHz":
                        return ArbIqModFilter.Type.F2MHz;
                    case "40 MHz":
                        return ArbIqModFilter.Type.F40MHz;
                    case "Through":
                        return ArbIqModFilter.Type.THROUGH;
                    case "AUTO":
                    default:
                        return ArbIqModFilter.Type.AUTO;
                }
            }

            if (value.GetType() == typeof(ArbIqModFilter.Type))
            {
                switch ((ArbIqModFilter.Type)value)
                {
                    case ArbIqModFilter.Type.F2MHz:
                        return "2.1 MHz";
                    case ArbIqModFilter.Type.F40MHz:
                        return "40 MHz";
                    case ArbIqModFilter.Type.THROUGH:
                        return "Through";
                    case ArbIqModFilter.Type.AUTO:
                    default:
                        return "AUTO";
                }
            }

            return base.ConvertFrom(context, culture, value);

        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ArbIqModFilter.Type))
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
            // This branch checks only the destination type and treats value as a string, matching
            // the same spellings as ConvertFrom.
            if (destinationType == typeof(ArbIqModFilter.Type) )
            {
                switch ((string)value)
                {
                    case "2.1 MHz":
                        return ArbIqModFilter.Type.F2MHz;
                    case "40 MHz":
                        return ArbIqModFilter.Type.F40MHz;
                    case "Through":
                        return ArbIqModFilter.Type.THROUGH;
                    case "AUTO":
                    default:
                        return ArbIqModFilter.Type.AUTO;
                }
            }

            // Enum-to-text needs the runtime type of value to be the enum; other pairs go to the
            // base converter.
            if (destinationType == typeof(string) && value.GetType() == typeof(ArbIqModFilter.Type))
            {
                switch ((ArbIqModFilter.Type)value)
                {
                    case ArbIqModFilter.Type.F2MHz:
                        return "2.1 MHz";
                    case ArbIqModFilter.Type.F40MHz:
                        return "40 MHz";
                    case ArbIqModFilter.Type.THROUGH:
                        return "Through";
                    case ArbIqModFilter.Type.AUTO:
                    default:
                        return "AUTO";
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion

}
