namespace SignalStudio.ESG_C.Component
{
	using System.ComponentModel;
	using System;
	using System.ComponentModel.Design.Serialization;
	using System.Globalization;
	using System.Collections;

	/// <summary>
	/// TrigExtSource type converter for 
	/// Property description at System.Windows.Forms
	/// </summary>
	public class TrigExtSourceTypeConverter : TypeConverter
	{
		/// <summary>
		/// Holds the enum values offered in the property grid drop-down, in display order.
		/// </summary>
		private ArrayList values;

		public TrigExtSourceTypeConverter()
		{
			// Only these two TrigExtSource.Type members are offered, so any other member of that
			// enum never appears in the list.
			values =
				new ArrayList (new TrigExtSource.Type[] {TrigExtSource.Type.TRIGGER,
															TrigExtSource.Type.PATT_TRIG_2}
								);
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// Exclusive means the grid shows a drop-down only, so free text that matches no standard
		/// value cannot be typed in.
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
			if (sourceType == typeof (TrigExtSource.Type))
				return true;
			return base.CanConvertFrom (context, sourceType);
		}
		/// <summary>
		/// A string goes to the enum and an enum goes to its display string. A null value throws on
		/// GetType before the base is reached.
		/// </summary>
		public override Object ConvertFrom(ITypeDescriptorContext context, 
											CultureInfo culture, 
											Object value)
		{
			if (value.GetType () == typeof (System.String))
				return this.fromStringToType((string)value);
			if (value.GetType () == typeof (TrigExtSource.Type))
				return fromTypeToString ((TrigExtSource.Type) value);
			
			// Always call the base to see if it can perform the conversion.
			return base.ConvertFrom (context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, 
											Type destinationType) 
		{
			if (destinationType == typeof(TrigExtSource.Type))
				return true;
			if (destinationType == typeof(String))
				return true;
			
			// Always call the base to see if it can perform the conversion.
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, 
											CultureInfo culture, 
											object value, 
											Type destinationType) 
		{
			// to a data-type value.
			if (destinationType == typeof(TrigExtSource.Type)
				&& value.GetType () == typeof(string))
				return this.fromStringToType ((string) value);
			
			// to a string value.
			if (destinationType == typeof(string)
				&& value.GetType () == typeof(TrigExtSource.Type))
				return fromTypeToString ((TrigExtSource.Type) value);
			
			// Always call base, in case it can convert
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Parsing goes through a TrigExtSource instance, so its name setter decides which strings
		/// are accepted and what an unmatched string falls back to.
		/// </summary>
		private TrigExtSource.Type fromStringToType (string val)
		{
			TrigExtSource ds = new TrigExtSource();
			ds.name = val;
			return ds.Value;
		}
		/// <summary>
		/// The display text comes from TrigExtSource.name, so this converter and that class always
		/// agree on the wording.
		/// </summary>
		private string fromTypeToString (TrigExtSource.Type type)
		{
			TrigExtSource ds = new TrigExtSource (type);
			return ds.name;
		}
	}
}
