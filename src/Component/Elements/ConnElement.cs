/*
 * Builds a fixed list of two named connection choices, LAN first and GPIB second; each item
 * returns its name from ToString, so it shows as that name wherever text is taken from it.
 */
using SignalStudio;

namespace SignalStudio.Component.Elements
{
	public class ConnectionElements
	{
		protected ConnElement[] list;
      
		public ConnectionElements()
		{
			list = new ConnElement[2] {
				new ConnElement("LAN"),
				new ConnElement("GPIB"),
			};
		}

		public ConnElement[] Items
		{
			get
			{
				return list;
			}
		}
	}

	public class ConnElement
	{
		private string m_name;

		public ConnElement(string name)
		{
			m_name = name;
		}

		public string name
		{
			get
			{
				return m_name;
			}
		}

		public override string ToString()
		{
			return m_name;
		}
	}
}
