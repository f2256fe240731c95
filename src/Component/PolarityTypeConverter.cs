/*
 * Converts between text and Polarity.Type for component-model consumers and offers the two enum
 * members as a fixed list. Both directions use a throwaway Polarity object, so the parsing and
 * naming rules are those of its name property.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;

namespace SignalStudio.Component
{
	/// <summary>
	/// Summary description for PolarityTypeConverter.
	/// </summary>
	public class PolarityTypeConverter : TypeConverter
	{
		ArrayList values;

		public PolarityTypeConverter()
		{
			// The order here is the order of the standard values list.
			this.values = new ArrayList( new Polarity.Type[2]{Polarity.Type.POSITIVE, Polarity.Type.NEGATIVE } );
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true; 
		}
 
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			// Marks the two listed values as the only valid ones.
			return true; 
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			StandardValuesCollection svc = new StandardValuesCollection(values);
			return svc;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// sourceType が文字列なら、値を変換できる
			if(sourceType == typeof(string))
				{return true;}
			if(sourceType == typeof(Polarity.Type))
				{return true;}

			// それ以外なら、基底クラスの挙動に任せる
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// The value must be non-null, since its runtime type is read first. An enum input is
		/// turned into its display text.
		/// </summary>
		public override Object ConvertFrom(ITypeDescriptorContext context,
			CultureInfo culture, Object value)
		{
			// value が文字列なら、スクリプトに変更する
			if(value.GetType() == typeof(string))
			{
				return fromStringToType( (string)value );
			}
			if(value.GetType() == typeof(Polarity.Type))
			{
				return fromTypeToString( (Polarity.Type)value );
			}

			// それ以外なら、基底クラスの挙動に任せる
			return base.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType == typeof(Polarity.Type))
				{return true;}
			if(destinationType == typeof(string))
				{return true;}
			return base.CanConvertTo (context, destinationType);
		}
		public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType) 
		{
			// Both the target type and the exact runtime type of value must match, and any other
			// pair goes to base.ConvertTo.
			if (destinationType == typeof(Polarity.Type) && value.GetType() == typeof(string))
			{
				return fromStringToType( (string)value );
			}
			if (destinationType == typeof(string) && value.GetType() == typeof(Polarity.Type))
			{
				return fromTypeToString( (Polarity.Type)value );
			}
			return base.ConvertTo(context, culture, value, destinationType);
        }
		#region private method
		
		/// <summary>
		/// A new Polarity starts as POSITIVE, and its name setter ignores unknown text. So "neg"
		/// gives NEGATIVE, while "xyz" or an empty string gives POSITIVE.
		/// </summary>
		private Polarity.Type fromStringToType(string val)
		{
			Polarity lt = new Polarity();
            lt.name = val;
            return lt.Value;
        }
        
		/// <summary>
		/// Yields "Positive" or "Negative", the display form rather than the SCPI form.
		/// </summary>
		private string fromTypeToString(Polarity.Type type)
        {
            Polarity lt = new Polarity(type);
            return lt.name;
        }
		#endregion
	}
}
