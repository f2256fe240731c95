/*
 * Converts between text, the DataSource.Type enum and DataSource objects for component-model
 * consumers such as property editors. Each conversion goes through a temporary DataSource, so that
 * object's name and Value properties do the actual mapping. Text becomes an enum by assigning name
 * and reading Value, and an enum becomes text by assigning Value and reading name. Types are
 * matched exactly with GetType, so derived types and any other input fall through to the
 * TypeConverter base methods.
 */
namespace SignalStudio.Component
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class DataSourceTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return null;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) { return true; }
            if (sourceType == typeof(DataSource.Type)) { return true; }
            if (sourceType == typeof(DataSource)) { return true; }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// The value must be non-null, since its runtime type is read first. An enum input yields
        /// its display string rather than an object, and a DataSource input yields its enum Value.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                DataSource lt = new DataSource();
                lt.name = (string)value;

                return lt.Value;
            }
            if (value.GetType() == typeof(DataSource.Type))
            {
                DataSource lt = new DataSource();

                lt.Value = (DataSource.Type)value;

                return lt.name;
            }
            if (value.GetType() == typeof(DataSource))
            {
                return ((DataSource)value).Value;
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// 指定したオブジェクトを、他の型のオブジェクトに変換できるかどうかを示す値を返します。
        /// </summary>
        /// <param name="context">書式指定コンテキスト</param>
        /// <param name="destinationType">変換先の型</param>
        /// <returns>変換できる場合は true。それ以外の場合は false。</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(DataSource.Type)) { return true; }
            if (destinationType == typeof(DataSource)) { return true; }
            if (destinationType == typeof(string)) { return true; }
            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// 指定したオブジェクトを、想定される型のオブジェクトに変換します。
        /// </summary>
        /// <param name="context">書式指定コンテキスト</param>
        /// <param name="culture">使用するカルチャ</param>
        /// <param name="value">変換するオブジェクト</param>
        /// <param name="destinationType">変換先の型</param>
        /// <returns>
        ///		変換に成功した場合は、変換されたオブジェクト。それ以外の場合は null。
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Each branch needs both the target type and the exact runtime type of value to match.
            // A pair not handled here, such as a DataSource.Type value with a DataSource target,
            // goes to base.ConvertTo.
            if (destinationType == typeof(DataSource.Type))
            {
                if (value.GetType() == typeof(string))
                {
                    DataSource lt = new DataSource();
                    lt.name = (string)value;

                    return lt.Value;
                }
                if (value.GetType() == typeof(DataSource))
                {
                    return ((DataSource)value).Value;
                }
            }
            // Returns the new DataSource itself, carrying only what its name setter derived from
            // the text.
            if (destinationType == typeof(DataSource) && value.GetType() == typeof(string))
            {
                DataSource lt = new DataSource();
                lt.name = (string)value;

                return lt;
            }
            // A DataSource is read back by its name, and an enum is named by loading it into a
            // fresh DataSource.
            if (destinationType == typeof(string))
            {
                if (value.GetType() == typeof(DataSource))
                {
                    return ((DataSource)value).name;
                }
                if (value.GetType() == typeof(DataSource.Type))
                {
                    DataSource lt = new DataSource();
                    lt.Value = (DataSource.Type)value;

                    return lt.name;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
