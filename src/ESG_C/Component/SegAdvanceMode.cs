/*
 * Wraps the segment advance mode setting, Single or Continuous, as one value that maps to a
 * display name and to a SCPI mnemonic, and sets the inherited ValueChanged flag only when the
 * value really changes. The nested enum carries SegAdvanceModeTypeConverter, so a property grid
 * shows a fixed drop-down of the two modes and converts between enum and name. The converter works
 * through temporary SegAdvanceMode instances, so the name tables live in one place and both
 * conversion directions share the same fallback to Continuous.
 */
using System.ComponentModel;

using SignalStudio.Component;

namespace SignalStudio.ESG_C.Component
{
    #region class SegAdvanceMode
    /// <summary>
    /// segment advance mode
    /// </summary>
    public class SegAdvanceMode : baseComponent
    {
        /// <summary>
        /// scpiでのコマンド
        /// </summary>
        [TypeConverter(typeof(SegAdvanceModeTypeConverter))]
        public enum Type : int
        {            
            /// <summary>
            /// The numeric values are fixed at 0 and 1; name and SCPI treat any other number cast
            /// into this enum as CONTINUOUS.
            /// </summary>
            SINGLE        = 0,
            CONTINUOUS    = 1,
        }

        #region private member
        // name
        const string sSINGLE			 = "Single";
        /// <summary>
        /// Upper-case forms are what the name setter compares against after calling ToUpper, so
        /// typed names match in any case; they have to stay upper-case copies of the display names
        /// or those names stop converting.
        /// </summary>
        const string sUSINGLE            = "SINGLE";
        const string SCPI_SINGLE		 = "SING";

        // name
        const string sCONTINUOUS			 = "Continuous";
        const string sUCONTINUOUS            = "CONTINUOUS";
        const string SCPI_CONTINUOUS		 = "CONT";


        /// <summary>
        /// 値
        /// </summary>
        private Type m_value;
        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SegAdvanceMode()
            : this(Type.CONTINUOUS)
        {
        }
        /// <summary>
        /// Stores the mode directly, so constructing never sets ValueChanged, unlike assigning
        /// through Value.
        /// </summary>
        public SegAdvanceMode(Type type)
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
                // Only a real change sets ValueChanged; assigning the current mode again leaves
                // the flag as it was.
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
                    case Type.SINGLE:
                        return sSINGLE;
                    case Type.CONTINUOUS:
                        return sCONTINUOUS;
                    // Undefined enum values, such as (Type)5, fall back to the Continuous name,
                    // matching the SCPI fallback below.
                    default:
                        return sCONTINUOUS;
                }
            }
            set
            {
                // Input is upper-cased before matching, so "single" or "Single" selects SINGLE;
                // text matching neither name leaves Value untouched, and matches assign through
                // Value so ValueChanged is set.
                switch (value.ToUpper())
                {
                    case sUSINGLE:
                        Value = SignalStudio.ESG_C.Component.SegAdvanceMode.Type.SINGLE;
                        break;
                    case sUCONTINUOUS:
                        Value = SignalStudio.ESG_C.Component.SegAdvanceMode.Type.CONTINUOUS;
                        break;
                }
            }
        }

        /// <summary>
        /// Another name for name, in both directions.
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
                    case Type.SINGLE:
                        return SCPI_SINGLE;
                    case Type.CONTINUOUS:
                        return SCPI_CONTINUOUS;
                    // Undefined values send CONT, the same fallback as name, so the shown text and
                    // the instrument command agree.
                    default:
                        return SCPI_CONTINUOUS;
                }
            }
        }

        #endregion
        #region Public method

        #endregion

    }
    #endregion

    /// <summary>
    /// TypeConverter
    /// </summary>
    public class SegAdvanceModeTypeConverter : TypeConverter
    {
        /// <summary>
        /// The standard values offered in the drop-down, in enum order, built once per converter
        /// instance.
        /// </summary>
        System.Collections.ArrayList values;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SegAdvanceModeTypeConverter(){
            values = new System.Collections.ArrayList( 
                new SegAdvanceMode.Type[]{
                    SegAdvanceMode.Type.SINGLE,
                    SegAdvanceMode.Type.CONTINUOUS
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
            if(sourceType == typeof(SegAdvanceMode.Type))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Dispatches on the runtime type: a string becomes the enum, an enum becomes its
            // display name, and anything else goes to the base converter.
            if(value.GetType() == typeof(string))
            {
                return fromStringToType((string)value);
            }
            if(value.GetType() == typeof(SegAdvanceMode.Type))
            {
                return fromTypeToString((SegAdvanceMode.Type)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// uiとの変換
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if(destinationType == typeof(SegAdvanceMode.Type))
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
            // Only the string-to-enum and enum-to-string pairs are handled here; other
            // combinations go to the base TypeConverter.
            if(destinationType == typeof(SegAdvanceMode.Type) && value.GetType() == typeof(string))
            {
                return fromStringToType((string)value);
            }
            if(destinationType == typeof(string) && value.GetType() == typeof(SegAdvanceMode.Type))
            {
                return fromTypeToString((SegAdvanceMode.Type)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// stringをtypeに変換
        /// </summary>
        private SegAdvanceMode.Type fromStringToType(string val)
        {
            // The temporary instance starts at CONTINUOUS and the name setter ignores unknown
            // text, so "Burst" converts to CONTINUOUS while "SINGLE" converts to SINGLE.
            SegAdvanceMode temp = new SegAdvanceMode();
            temp.name = val;

            return temp.Value;
        }

        /// <summary>
        /// typeをstringに変換
        /// </summary>
        private string fromTypeToString(SegAdvanceMode.Type type)
        {
            // Goes through the name getter so the display string comes from the same table and
            // fallback as the component itself.
            SegAdvanceMode temp = new SegAdvanceMode( type );
            return temp.name;
        }
    }
}
