/*
 * Lets property editors show TriggerSource.Type as a closed drop-down of its three sources, and
 * converts between the enum and its display text. Both directions go through a temporary
 * TriggerSource, so the text rules here are the ones in that class's name property. Any other
 * source or destination type is passed to the base TypeConverter.
 */
namespace SignalStudio.ESG_C.Component
{
	using System.ComponentModel;
	using System;
	using System.ComponentModel.Design.Serialization;
	using System.Globalization;
	using System.Collections;

	/// <summary>
	/// TriggerSource type converter for 
	/// Property description at System.Windows.Forms
	/// </summary>
	public class TriggerSourceTypeConverter : TypeConverter
	{
		/// <summary>
		/// Holds TRIGGER_KEY, BUS and EXTERNAL in that order, which is the order the editor lists
		/// them.
		/// </summary>
		private ArrayList values;

		public TriggerSourceTypeConverter()
		{
			values =
				new ArrayList (new TriggerSource.Type[] {TriggerSource.Type.TRIGGER_KEY,
				                                TriggerSource.Type.BUS,
												TriggerSource.Type.EXTERNAL});
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// Exclusive means the editor rejects typed text and offers only the listed values.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			TypeConverter.StandardValuesCollection scollection = new
				TypeConverter.StandardValuesCollection (values);
			return scollection;
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context,
												Type sourceType)
		{
			if (sourceType == typeof (System.String))
				return true;
			if (sourceType == typeof (TriggerSource.Type))
				return true;
			return base.CanConvertFrom (context, sourceType);
		}
		public override Object ConvertFrom(ITypeDescriptorContext context, 
											CultureInfo culture, 
											Object value)
		{
			// A null value throws at GetType before the base is consulted.
			if (value.GetType () == typeof (System.String))
				return this.fromStringToType((string)value);
			if (value.GetType () == typeof (TriggerSource.Type))
				return fromTypeToString ((TriggerSource.Type) value);
			
			// Always call the base to see if it can perform the conversion.
			return base.ConvertFrom (context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, 
											Type destinationType) 
		{
			if (destinationType == typeof(TriggerSource.Type))
				return true;
			if (destinationType == typeof(String))
				return true;
			
			// Always call the base to see if it can perform the conversion.
			return base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// Only the string-to-enum and enum-to-string pairs are handled here; other pairs go to the
		/// base, which may throw.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, 
											CultureInfo culture, 
											object value, 
											Type destinationType) 
		{
			// to a data-type value.
			if (destinationType == typeof(TriggerSource.Type)
				&& value.GetType () == typeof(string))
				return this.fromStringToType ((string) value);
			
			// to a string value.
			if (destinationType == typeof(String)
				&& value.GetType () == typeof(TriggerSource.Type))
				return fromTypeToString ((TriggerSource.Type) value);
			
			// Always call base, in case it can convert
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// The default instance starts at EXTERNAL, so unmatched text such as "Timer" converts to
		/// EXTERNAL rather than failing.
		/// </summary>
		private TriggerSource.Type fromStringToType (string val)
		{
			TriggerSource ds = new TriggerSource();
			ds.name = val;
			return ds.Value;
		}
		/// <summary>
		/// TRIGGER_KEY comes back as "Trigger Key", with its space, through name.
		/// </summary>
		private string fromTypeToString (TriggerSource.Type type)
		{
			TriggerSource ds = new TriggerSource (type);
			return ds.name;
		}
	}
}
