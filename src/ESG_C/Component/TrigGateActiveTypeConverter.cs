/*
 * Lets property editors offer TrigGateActive.Type as a closed drop-down of LOW and HIGH, and
 * converts between the enum and its display text. Both directions go through a throwaway
 * TrigGateActive instance, so the text accepted and produced here is exactly what that class's
 * name property reads and writes. Source or destination types other than string and the enum fall
 * through to the base TypeConverter.
 */
namespace SignalStudio.ESG_C.Component
{
	using System.ComponentModel;
	using System;
	using System.ComponentModel.Design.Serialization;
	using System.Globalization;
	using System.Collections;

	/// <summary>
	/// TrigGateActive type converter for 
	/// Property description at System.Windows.Forms
	/// </summary>
	public class TrigGateActiveTypeConverter : TypeConverter
	{
		/// <summary>
		/// Fixed list of LOW then HIGH, which is also the order GetStandardValues offers to the
		/// editor.
		/// </summary>
		private ArrayList values;

		public TrigGateActiveTypeConverter()
		{
			values =
				new ArrayList (new TrigGateActive.Type[] {TrigGateActive.Type.LOW,
				                                TrigGateActive.Type.HIGH});
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive means the editor accepts only the listed values, not typed free text.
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
			if (sourceType == typeof (TrigGateActive.Type))
				return true;
			return base.CanConvertFrom (context, sourceType);
		}
		public override Object ConvertFrom(ITypeDescriptorContext context, 
											CultureInfo culture, 
											Object value)
		{
			// A null value throws at GetType before the base conversion is reached.
			if (value.GetType () == typeof (System.String))
				return this.fromStringToType((string)value);
			if (value.GetType () == typeof (TrigGateActive.Type))
				return fromTypeToString ((TrigGateActive.Type) value);
			
			// Always call the base to see if it can perform the conversion.
			return base.ConvertFrom (context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, 
											Type destinationType) 
		{
			if (destinationType == typeof(TrigGateActive.Type))
				return true;
			if (destinationType == typeof(String))
				return true;
			
			// Always call the base to see if it can perform the conversion.
			return base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// Only the string-to-enum and enum-to-string pairs are handled here; any other pair, such
		/// as the enum to int, goes to the base.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, 
											CultureInfo culture, 
											object value, 
											Type destinationType) 
		{
			// to a data-type value.
			if (destinationType == typeof(TrigGateActive.Type)
				&& value.GetType () == typeof(string))
				return this.fromStringToType ((string) value);
			
			// to a string value.
			if (destinationType == typeof(String)
				&& value.GetType () == typeof(TrigGateActive.Type))
				return fromTypeToString ((TrigGateActive.Type) value);
			
			// Always call base, in case it can convert
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Starts from the parameterless constructor's HIGH, so unrecognized text such as "Mid"
		/// converts to HIGH instead of failing.
		/// </summary>
		private TrigGateActive.Type fromStringToType (string val)
		{
			TrigGateActive ds = new TrigGateActive();
			ds.name = val;
			return ds.Value;
		}
		/// <summary>
		/// Round-trips through name, so LOW yields "Low" and HIGH yields "High".
		/// </summary>
		private string fromTypeToString (TrigGateActive.Type type)
		{
			TrigGateActive ds = new TrigGateActive (type);
			return ds.name;
		}
	}
}
