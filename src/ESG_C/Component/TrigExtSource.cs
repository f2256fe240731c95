/*
 * Wraps the external trigger source selection, Pattern Trigger In 1 or 2, as one value mapped to a
 * display name and to a SCPI mnemonic, and sets the inherited ValueChanged flag only when the
 * value really changes. TrigExtSourceTypeConverter, attached to the nested enum, gives a property
 * grid a fixed drop-down of the two inputs and converts between enum and name by building
 * temporary TrigExtSource instances. Undefined enum values, and in the converter unmatched text,
 * fall back to PATT_TRIG_1.
 */
using System.ComponentModel;

using SignalStudio.Component;

namespace SignalStudio.ESG_C.Component
{
    #region class TrigExtSource
    /// <summary>
    /// trigger source
    /// </summary>
    public class TrigExtSource : baseComponent
    {
        /// <summary>
        /// scpiでのコマンド
        /// </summary>
        [TypeConverter(typeof(TrigExtSourceTypeConverter))]
        public enum Type : int
        {            
            /// <summary>
            /// Values 0 and 1; any other number cast into this enum is shown as Pattern Trigger In
            /// 1 and sent as EPT1.
            /// </summary>
            PATT_TRIG_1 = 0,
            PATT_TRIG_2 = 1,
        }

        #region private member
        // name
        const string sPATT_TRIG_1 = "Pattern Trigger In 1";
        /// <summary>
        /// Match keys for the name setter, compared after ToUpper; the whole display text such as
        /// "Pattern Trigger In 2", in any case, is needed, not a shortened form.
        /// </summary>
        const string sUPATT_TRIG_1 = "PATTERN TRIGGER IN 1";
        const string SCPI_PATT_TRIG_1 = "EPT1";

        // name
        const string sPATT_TRIG_2 = "Pattern Trigger In 2";
        const string sUPATT_TRIG_2 = "PATTERN TRIGGER IN 2";
        const string SCPI_PATT_TRIG_2 = "EPT2";


        /// <summary>
        /// 値
        /// </summary>
        private Type m_value;
        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TrigExtSource()
            : this(Type.PATT_TRIG_1)
        {
        }
        /// <summary>
        /// Stores the source directly, so construction does not touch ValueChanged.
        /// </summary>
        public TrigExtSource(Type type)
        {
            m_value = type;
        }
        #endregion
        #region Public properties
        /// <summary>
        /// Value
        /// </summary>
        public Type Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Assigning the same source again leaves ValueChanged as it was.
                if (m_value != value)
                {
                    m_value = value;
                    ValueChanged = true;
                }
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public string name
        {
            get
            {
                switch (m_value)
                {
                    case Type.PATT_TRIG_1:
                        return sPATT_TRIG_1;
                    case Type.PATT_TRIG_2:
                        return sPATT_TRIG_2;
                }

                // Reached only for values outside the enum's two members, since both defined cases
                // return inside the switch.
                return sPATT_TRIG_1;
            }
            set
            {
                // Case-insensitive through ToUpper: "pattern trigger in 2" selects PATT_TRIG_2;
                // unknown text changes nothing, and matches assign through Value so ValueChanged
                // follows.
                switch (value.ToUpper())
                {
                    case sUPATT_TRIG_1:
                        Value = SignalStudio.ESG_C.Component.TrigExtSource.Type.PATT_TRIG_1;
                        break;
                    case sUPATT_TRIG_2:
                        Value = SignalStudio.ESG_C.Component.TrigExtSource.Type.PATT_TRIG_2;
                        break;
                }
            }
        }

        /// <summary>
        /// Alias of name in both directions.
        /// </summary>
        public string TEXT
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }


        /// <summary>
        /// SCPI
        /// </summary>
        public string SCPI
        {
            get
            {
                switch (m_value)
                {
                    case Type.PATT_TRIG_1:
                        return SCPI_PATT_TRIG_1;
                    case Type.PATT_TRIG_2:
                        return SCPI_PATT_TRIG_2;
                }

                // Undefined values are sent as EPT1, agreeing with the name fallback.
                return SCPI_PATT_TRIG_1;
            }
        }
        #endregion
        #region Public method
        #endregion
    }

    /// <summary>
    /// TypeConverter
    /// </summary>
    public class TrigExtSourceTypeConverter : TypeConverter
    {
        /// <summary>
        /// Drop-down entries for the property grid, in enum order.
        /// </summary>
        System.Collections.ArrayList values;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TrigExtSourceTypeConverter(){
            values = new System.Collections.ArrayList( 
                new TrigExtSource.Type[]{
                    TrigExtSource.Type.PATT_TRIG_1,
                    TrigExtSource.Type.PATT_TRIG_2
                });
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // 値のリストを選択できるかどうか
            // 選択できない時はComboBoxじゃなくテキストボックスが出る                               
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // 任意の値の入力を抑制するか
            return true;　//抑制する＝＝任意の値の入力ができない
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // 値のリストを返す
            TypeConverter.StandardValuesCollection collection = new TypeConverter.StandardValuesCollection(values);
            return collection;
        }
        
        public override  bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            if(sourceType == typeof(string))
            {
                return true;
            }
            if(sourceType == typeof(TrigExtSource.Type))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // String input becomes the enum and enum input becomes its display name; other types
            // go to the base converter.
            if(value.GetType() == typeof(string))
            {
                return fromStringToType((string)value);
            }
            if(value.GetType() == typeof(TrigExtSource.Type))
            {
                return fromTypeToString((TrigExtSource.Type)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// uiとの変換
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if(destinationType == typeof(TrigExtSource.Type))
            {
                return true;
            }
            if(destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// uiへの変換
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            // Handles only string to enum and enum to string; everything else is left to the base
            // TypeConverter.
            if(destinationType == typeof(TrigExtSource.Type) && value.GetType() == typeof(string))
            {
                return fromStringToType((string)value);
            }
            if(destinationType == typeof(string) && value.GetType() == typeof(TrigExtSource.Type))
            {
                return fromTypeToString((TrigExtSource.Type)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// stringをtypeに変換
        /// </summary>
        private TrigExtSource.Type fromStringToType(string val)
        {
            // The temporary instance starts at PATT_TRIG_1, so text that matches neither name,
            // such as the mnemonic "EPT2", converts to PATT_TRIG_1 instead of failing.
            TrigExtSource temp = new TrigExtSource();
            temp.name = val;

            return temp.Value;
        }

        /// <summary>
        /// typeをstringに変換
        /// </summary>
        private string fromTypeToString(TrigExtSource.Type type)
        {
            // Reuses the name getter so the grid shows the same strings and fallback as the
            // component.
            TrigExtSource temp = new TrigExtSource( type );
            return temp.name;
        }
    }

    #endregion
}
