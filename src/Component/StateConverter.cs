/*
 * Supplies the property-grid converter for State.Type, offering ON and OFF as the only choices in
 * a fixed drop-down. Text and enum values are converted in both directions through a temporary
 * State object. Text becomes a State's name and its TypeValue is read back; an enum value is
 * passed to the State constructor and its name is read back. The spelling rules therefore live in
 * State, not here.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace SignalStudio.Component
{
    public class StateConverter : TypeConverter
    {
        
        /// <summary>
        /// The ON/OFF list that GetStandardValues wraps on every call; it is built once per
        /// converter instance in the constructor.
        /// </summary>
        ArrayList values;

        public StateConverter( )
        {
            State.Type[] v = { State.Type.ON, State.Type.OFF };

            values = new ArrayList(v);

        }


        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returning true makes the list exclusive, so a property grid shows a drop-down of the two
        /// values instead of accepting free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override  StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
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

            if (sourceType == typeof(State.Type))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Works in either direction depending on the runtime type: a string yields a State.Type
        /// and a State.Type yields its string name; any other input goes to the base converter.
        /// </summary>
        public override Object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
                return fromStringToType((string)value);

            if (value.GetType() == typeof(State.Type))
                return fromTypeToString((State.Type)value);

            return base.ConvertFrom(context, culture, value);

        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(State.Type))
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
           
            // Both the destination type and the runtime type of value must match a pair; for
            // example, asking for a string from a string falls through to the base converter.
            if (destinationType == typeof(State.Type) && value.GetType() == typeof(string)  )
            {
                return fromStringToType((string)value);
            }

            if (destinationType == typeof(string) && value.GetType() == typeof(State.Type))
            {
                return fromTypeToString((State.Type)value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// A new State is given the text as its name and then asked for its TypeValue, so which
        /// strings map to ON or OFF is decided by State.
        /// </summary>
        private State.Type fromStringToType(string val)
        {
            State	target;
		
	        target = new State();
	        target.name = val;

            return target.TypeValue;
        }

        /// <summary>
        /// The inverse of fromStringToType: a State built from the enum reports the text through
        /// name.
        /// </summary>
        private string fromTypeToString( State.Type type)
        {
            State src = new State(type);
            return src.name;
        }

    }



}
