using System;
using System.Globalization;
using System.Collections;
using System.ComponentModel;
using SignalStudio.IO;
namespace SignalStudio.ESG_C.Component
{
	/// <summary>
	/// Lets a property grid offer the IQ output filter as a fixed drop-down of three choices and
	/// map them between display text and enum values.
	/// </summary>
	public class ArbIqOutFilterTypeConverter : TypeConverter
	{
		ArrayList values=new ArrayList(new ArbIqOutFilter.Type[]{
																   ArbIqOutFilter.Type.AUTO,
																   ArbIqOutFilter.Type.F40MHz,
																   ArbIqOutFilter.Type.THROUGH
															   });

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			StandardValuesCollection svc=new StandardValuesCollection(values);
			return svc;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType)
		{
			if(sourceType==typeof(string))
			{
				return true;
			}

			if(sourceType==typeof(ArbIqOutFilter.Type))
			{
				return true;
			}

			return base.CanConvertFrom (context, sourceType);
		}
		/// <summary>
		/// Converts both ways: a string becomes the enum, and an enum value becomes its display
		/// text.
		/// </summary>
		public override Object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,Object value)
		{
			if(value.GetType()==typeof(string))
			{
				switch ((string) value)
				{
					case "40 MHz":         return ArbIqOutFilter.Type.F40MHz;        
					case "Through":         return ArbIqOutFilter.Type.THROUGH;        
					// Any unrecognised text, including a differently cased label, falls back to
					// AUTO rather than failing.
					case "AUTO":default:    return ArbIqOutFilter.Type.AUTO;
				}
			}

			if(value.GetType()==typeof(ArbIqOutFilter.Type))
			{
				switch((ArbIqOutFilter.Type)value)
				{
					case ArbIqOutFilter.Type.F40MHz:return "40 MHz";      
					case ArbIqOutFilter.Type.THROUGH:return "Through";      
					case ArbIqOutFilter.Type.AUTO:default:return "AUTO";
				}
			}
		
			return base.ConvertFrom (context, culture, value);
		}
		public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType)
		{
			if(destinationType==typeof(ArbIqOutFilter.Type))
			{
				return true;
			}
			if(destinationType==typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override Object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,Object value,Type destinationType)
		{
			if(destinationType==typeof(ArbIqOutFilter.Type))
			{
				// This cast assumes the incoming value is a string, so passing an enum here throws
				// an InvalidCastException.
				switch ((string) value)
				{
					case "40 MHz":         return ArbIqOutFilter.Type.F40MHz;        
					case "Through":         return ArbIqOutFilter.Type.THROUGH;        
					case "AUTO":default:    return ArbIqOutFilter.Type.AUTO;
				}
			}

			if(destinationType==typeof(string) && value.GetType()==typeof(ArbIqOutFilter.Type))
			{
				switch((ArbIqOutFilter.Type)value)
				{
					case ArbIqOutFilter.Type.F40MHz:			return "40 MHz";      
					case ArbIqOutFilter.Type.THROUGH:			return "Through";      
					case ArbIqOutFilter.Type.AUTO:	default:	return "AUTO";
				}
			}
			return base.ConvertTo(context,culture,value,destinationType);
		}
	}
}
