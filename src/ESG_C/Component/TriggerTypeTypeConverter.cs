/*
 * Lets property editors present TriggerType.Type as a closed drop-down of its four modes, and
 * converts between the enum and its display text. Each conversion builds a temporary TriggerType
 * and reads or writes its name property, so both directions follow that class's text rules. Any
 * other source or destination type is left to the base TypeConverter.
 */
namespace SignalStudio.ESG_C.Component
{
	using System.ComponentModel;
	using System;
	using System.ComponentModel.Design.Serialization;
	using System.Globalization;
	using System.Collections;

	/// <summary>
	/// TriggerType type converter for 
	/// Property description at System.Windows.Forms
	/// </summary>
	public class TriggerTypeTypeConverter : TypeConverter
	{
		/// <summary>
		/// Lists CONTINUOUS, SINGLE, GATE and SEGMENT_ADVANCE in the order the editor shows them.
		/// </summary>
		private ArrayList values;

		public TriggerTypeTypeConverter()
		{
			values =
				new ArrayList (new TriggerType.Type[] {TriggerType.Type.CONTINUOUS,
				                                TriggerType.Type.SINGLE,
				                                TriggerType.Type.GATE,
												TriggerType.Type.SEGMENT_ADVANCE});
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive restricts the editor to these four values and rejects typed free text.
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
			if (sourceType == typeof (TriggerType.Type))
				return true;
			return base.CanConvertFrom (context, sourceType);
		}
		public override Object ConvertFrom(ITypeDescriptorContext context, 
											CultureInfo culture, 
											Object value)
		{
			// A null value throws at GetType before the base conversion runs.
			if (value.GetType () == typeof (System.String))
				return this.fromStringToType((string)value);
			if (value.GetType () == typeof (TriggerType.Type))
				return fromTypeToString ((TriggerType.Type) value);
			
			// Always call the base to see if it can perform the conversion.
			return base.ConvertFrom (context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, 
											Type destinationType) 
		{
			if (destinationType == typeof(TriggerType.Type))
				return true;
			if (destinationType == typeof(String))
				return true;
			
			// Always call the base to see if it can perform the conversion.
			return base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// Handles only the string-to-enum and enum-to-string pairs; any other combination is
		/// passed to the base, which may throw.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, 
											CultureInfo culture, 
											object value, 
											Type destinationType) 
		{
			// to a data-type value.
			if (destinationType == typeof(TriggerType.Type)
				&& value.GetType () == typeof(string))
				return this.fromStringToType ((string) value);
			
			// to a string value.
			if (destinationType == typeof(String)
				&& value.GetType () == typeof(TriggerType.Type))
				return fromTypeToString ((TriggerType.Type) value);
			
			// Always call base, in case it can convert
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// The default instance starts at CONTINUOUS, so unmatched text such as "Burst" converts to
		/// CONTINUOUS rather than raising an error.
		/// </summary>
		private TriggerType.Type fromStringToType (string val)
		{
			TriggerType ds = new TriggerType();
			ds.name = val;
			return ds.Value;
		}
		/// <summary>
		/// SEGMENT_ADVANCE comes back as "Segment Advance", with its space, through name.
		/// </summary>
		private string fromTypeToString (TriggerType.Type type)
		{
			TriggerType ds = new TriggerType (type);
			return ds.name;
		}
	}
}
