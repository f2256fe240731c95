using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Globalization;


namespace SignalStudio.ESG_C.Component
{
	/// <summary>
	/// Lets a property grid offer the three modes as a fixed drop-down and convert them to and from
	/// their display text.
	/// </summary>
	public class ContinuousModeTypeConverter : TypeConverter
	{ 
		// create an arraylist to hold the values
		private ArrayList values;
		
		// constructor
		public ContinuousModeTypeConverter() 
		{
			// Initializes the arraylist
			values = new ArrayList (new ContinuousMode.Type []{
																  ContinuousMode.Type.FREE_RUN, 
																  ContinuousMode.Type.TRIGGER_RUN, 
																  ContinuousMode.Type.RESET_RUN 
															  });
		}


		// method overrides
		// Returns whether this object supports a standard set of values that can be picked from a list
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true; 
		}
	
		//Returns whether the collection of standard values returned from GetStandardValues 
		//is an exclusive list of possible values, using the specified context.
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			// Exclusive, so the grid allows only these three values and no typed-in text.
			return true;
		}
	
		// Returns a collection of standard values for the data type this type converter is designed for 
		// when provided with a format context.
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			TypeConverter.StandardValuesCollection baseValues = new TypeConverter.StandardValuesCollection(values);
			return baseValues;
		}
	
		// Returns whether this converter can convert an object of the given type to the type of this converter, 
		// using the specified context. 
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			if (sourceType == typeof(string)) 
				return true;
			if (sourceType == typeof(ContinuousMode.Type)) 
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
	
		// Converts the given object to the type of this converter, using the specified context and culture information.
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			// value is dereferenced without a null check, so a null value throws here instead of
			// reaching the base converter.
			if (value.GetType()==typeof(string)) 
				return fromStringToType((string)value);
			if (value.GetType()==typeof(ContinuousMode.Type)) 
				return fromTypeToString((ContinuousMode.Type)value);
			return base.ConvertFrom(context, culture, value);
		}
	
		// Returns whether this converter can convert the object to the specified type, using the specified context. 
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(ContinuousMode.Type)) 
				return true;
			if (destinationType == typeof(string)) 
				return true;
			return base.CanConvertTo(context, destinationType);
		}
	
		// Converts the given value object to the specified type, using the specified context and culture information.
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == typeof(ContinuousMode.Type) && 
				(value.GetType()==typeof(string)) ) 
				return fromStringToType((string)value);
			if (destinationType == typeof(string) && 
				(value.GetType()==typeof(ContinuousMode.Type)))
				return fromTypeToString((ContinuousMode.Type)value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Unrecognised text yields RESET_RUN, the default of a new ContinuousMode, since the name
		/// setter leaves it unchanged.
		/// </summary>
		private ContinuousMode.Type fromStringToType(string val)
		{
			ContinuousMode component = new ContinuousMode();
			component.name = val;
			return component.Value;
		}

		private string fromTypeToString(ContinuousMode.Type type)
		{
			ContinuousMode component = new ContinuousMode(type);
			return component.name;
		}
	}
}
