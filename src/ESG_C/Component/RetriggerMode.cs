/*
 * Models a retrigger mode with three states, OFF, ON and IMMEDIATE, defaulting to ON. It converts
 * the mode among its enum, its display text (Off, On, Immediate) and its SCPI keyword (OFF, ON,
 * IMM). Setting Value, directly or through name or TEXT, raises ValueChanged only on an actual
 * change. RetriggerModeTypeConverter is attached to the enum so a property grid offers exactly
 * these three values in a dropdown. It converts between strings and the enum by going through a
 * temporary RetriggerMode, so parsing and display text both come from the name property.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

using SignalStudio.Component;
using SignalStudio.ESG_C.Model;
using System.Runtime.InteropServices;

namespace SignalStudio.ESG_C.Component
{
    #region class RetriggerMode
    /// <summary>
    /// retrigger mode
    /// </summary>
    public class RetriggerMode : baseComponent
    {
        /// <summary>
        /// scpiでのコマンド
        /// </summary>
        [TypeConverter(typeof(RetriggerModeTypeConverter))]
        public enum Type : int
        {            
            OFF        = 0,
            ON         = 1,
            IMMEDIATE  = 2
        }

        #region private member
        //  name
        const string sOFF     = "Off";
        /// <summary>
        /// The upper-case forms are the case labels that the name setter matches after ToUpper; OFF
        /// and ON also serve as the SCPI keywords.
        /// </summary>
        const string sUOFF    = "OFF";
        const string sON      = "On";
        const string sUON     = "ON";
        const string sIMMEDIATE = "Immediate";
        const string sUIMMEDIATE = "IMMEDIATE";

        // scpi keyword
        const string SCPI_IMMEDIATE    = "IMM";

        /// <summary>
        /// 値
        /// </summary>
        private Type m_value;
        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RetriggerMode()
            : this(Type.ON)
        {
        }
        public RetriggerMode(Type type)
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
                // Assigning the mode already held leaves ValueChanged as it was.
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
                    case Type.OFF:
                        return sOFF;
                    case Type.ON:
                        return sON;
                    case Type.IMMEDIATE:
                        return sIMMEDIATE;
                    // The three declared members never reach this branch; an undeclared value cast
                    // to Type reads as On.
                    default:
                        return sON;
                }
            }
            set
            {
                // Matching ignores case, so "on", "On" and "ON" all select ON. Unknown text keeps
                // the current mode, and null throws.
                switch (value.ToUpper())
                {
                    case sUOFF:
                        Value = SignalStudio.ESG_C.Component.RetriggerMode.Type.OFF;
                        break;
                    case sUON:
                        Value = SignalStudio.ESG_C.Component.RetriggerMode.Type.ON;
                        break;
                    case sUIMMEDIATE:
                        Value = SignalStudio.ESG_C.Component.RetriggerMode.Type.IMMEDIATE;
                        break;
                }
            }
        }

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
                    case Type.OFF:
                        return sUOFF;
                    case Type.ON:
                        return sUON;
                    case Type.IMMEDIATE:
                        // IMMEDIATE is sent in the short SCPI form IMM, while OFF and ON use their
                        // full upper-case names.
                        return SCPI_IMMEDIATE;
                    default:
                        return sUON;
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
    public class RetriggerModeTypeConverter : TypeConverter
    {
        System.Collections.ArrayList values;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RetriggerModeTypeConverter(){
            // The order of this list is the order in which GetStandardValues offers the three
            // modes.
            values = new System.Collections.ArrayList( 
                new RetriggerMode.Type[]{
                    RetriggerMode.Type.OFF,
                    RetriggerMode.Type.ON,
                    RetriggerMode.Type.IMMEDIATE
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

        /// <summary>
        /// Each call wraps the same list built in the constructor.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // 値のリストを返す
            TypeConverter.StandardValuesCollection collection = new TypeConverter.StandardValuesCollection(values);
            return collection;
        }
        
        public override  bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            // Strings and the enum are the two source types that ConvertFrom handles itself; any
            // other type goes to the base class.
            if(sourceType == typeof(string))
            {
                return true;
            }
            if(sourceType == typeof(RetriggerMode.Type))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // value.GetType() throws on null. A string is parsed to the enum, while an enum is
            // turned into its display text, so converting from an enum yields a string.
            if(value.GetType() == typeof(string))
            {
                return fromStringToType((string)value);
            }
            if(value.GetType() == typeof(RetriggerMode.Type))
            {
                return fromTypeToString((RetriggerMode.Type)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// uiとの変換
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if(destinationType == typeof(RetriggerMode.Type))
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
            // Only string to enum and enum to string are handled here; other pairs fall through to
            // the base TypeConverter.
            if(destinationType == typeof(RetriggerMode.Type) && value.GetType() == typeof(string))
            {
                return fromStringToType((string)value);
            }
            if(destinationType == typeof(string) && value.GetType() == typeof(RetriggerMode.Type))
            {
                return fromTypeToString((RetriggerMode.Type)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// stringをtypeに変換
        /// </summary>
        private RetriggerMode.Type fromStringToType(string val)
        {
            // The temporary starts as ON and the name setter ignores unknown text, so any
            // unrecognized string becomes ON. For example, "imm" gives ON because only "IMMEDIATE"
            // is matched, not the SCPI short form.
            RetriggerMode temp = new RetriggerMode();
            temp.name = val;

            return temp.Value;
        }

        /// <summary>
        /// typeをstringに変換
        /// </summary>
        private string fromTypeToString(RetriggerMode.Type type)
        {
            // Yields the display text, e.g. IMMEDIATE gives "Immediate" rather than the SCPI
            // keyword IMM.
            RetriggerMode temp = new RetriggerMode( type );
            return temp.name;
        }
    }
}
