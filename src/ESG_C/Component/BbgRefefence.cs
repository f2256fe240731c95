/*
 * Holds whether a baseband reference is internal or external and converts between that choice and
 * text. The Value setter raises the inherited ValueChanged flag only when the choice actually
 * changes. Both name and TEXT read ToString and parse short or long spellings.
 */
using System;
using SignalStudio.Component;
using SignalStudio.UI;

namespace SignalStudio.ESG_C.Component
{
	public class BbgRefefence:baseComponent
	{
        public enum Type
        {
            Internal,
            External
        }
        private Type m_value;

        public BbgRefefence()
		{
			m_value=Type.Internal;
		}
		public BbgRefefence(Type type)
		{
			m_value=type;
		}
		public Type Value
		{
			get{return m_value;}
			set{if(m_value!=value){m_value=value;ValueChanged=true;}}
		}
		public string name
		{
			get{return ToString();}
            set
            {
                // Accepts INT, INTERNAL, EXT or EXTERNAL in any case; any other text is ignored,
                // keeping the current value without raising ValueChanged.
                switch (value.ToUpper())
                {
                    case "INT": case "INTERNAL": Value = BbgRefefence.Type.Internal; break;
                    case "EXT": case "EXTERNAL": Value = BbgRefefence.Type.External; break;
                }
            }
		}
		public string TEXT
		{
            get { return name; }
            set
            {
                name = value;
            }
		}
        public override string ToString()
        {
            string s = "Internal";
            switch (m_value)
            {
                case Type.Internal: s = "Internal"; break;
                case Type.External: s = "External"; break;
            }
            return s;
        }
	}
}
