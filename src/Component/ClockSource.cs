/*
 * Holds a clock source choice of Internal or External and converts it to and from text. Setting
 * Value, or setting the text through name or TEXT, raises ValueChanged only when the choice
 * actually changes.
 */
namespace SignalStudio.Component
{
	#region ENUM COLLECTION
	public class ClockSource : baseComponent
	{
		public enum Type
		{
		    Internal,
		    External
		}
		private Type m_value;
		public ClockSource()
		{
			m_value = Type.Internal;
		}
		public ClockSource(Type type)
		{
			m_value = type;
		}
		public Type Value
		{
			get{return m_value;}
			set{if(m_value!=value){m_value=value; ValueChanged=true;}}
		}
		public string name
		{
			get{return ToString();}
			set
			{
				// Matching ignores case and also accepts the short forms INT and EXT. Any other
				// text leaves the value unchanged, and a null string throws.
				switch(value.ToUpper())
				{
					case "INT":
					case "INTERNAL"	: Value = Type.Internal; break;
					case "EXT":
					case "EXTERNAL"	: Value = Type.External; break;
				}		// switch
			}		// set	TEXT
		}
		public override string ToString()
		{
			string str="Positive";
			switch(m_value)
			{
				case Type.Internal	: str="Internal"; break;
				case Type.External	: str="External"; break;
			}
			return str;
		}
		public string TEXT
		{
			get{return name;}	set{name=value;}
		}
	}
	#endregion
}
