/*
 * Holds the instrument connection kind, GPIB or LAN, defaulting to LAN. It maps that kind to
 * display text and to DirectIO.ConnectionType.
 */
using SignalStudio.IO;

namespace SignalStudio.Component
{
	public class Connection : baseComponent
	{
		public enum Type { GPIB, LAN }
		private Type m_type;

		public Connection(){m_type = Type.LAN;}
		public Connection(Type type){m_type = type;}

		public Type Value
		{
			get{return m_type;}
			set{if(m_type != value){m_type=value; ValueChanged=true;}}
		}
		public string name
		{
			get
			{
				switch(m_type)
				{
					case Type.GPIB	: return "GPIB";
					case Type.LAN	: return "LAN";
				}
				return "LAN";
			}
			set
			{
				// Only "GPIB", in any case, selects GPIB; every other string, including an empty
				// one, selects LAN, and null throws.
				switch(value.ToUpper())
				{
					case "GPIB"	: Value = Type.GPIB; break;
					default		: Value = Type.LAN; break;
				}
			}
		}
		public DirectIO.ConnectionType DIO_CONNECTION_TYPE
		{
			get{
				switch(m_type)
				{
					case Type.GPIB	: return DirectIO.ConnectionType.GPIB;
					default		: return DirectIO.ConnectionType.LAN;
				}
			}
		}
		public override string ToString() {return name;}
	}
}
