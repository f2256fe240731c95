using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Stubs.Gpib;

namespace SignalStudio.IO
{
	/// <summary>
	/// A session to the signal generator: SCPI text commands, IEEE 488.2 binary blocks and query
	/// replies, over a LAN socket or GPIB. A failed write returns false and a failed query "".
	/// </summary>
	public class DirectIO
	{
		public enum ConnectionType { GPIB, LAN }

		public const int SCPI_PORT = 5025;
		private const int TIMEOUT_MS = 10000;

		private ConnectionType m_type;
		private string m_address;
		private TcpClient m_client = null;
		private NetworkStream m_stream = null;
		private GpibDevice m_gpib = null;

		/// <summary>
		/// LAN addresses are "host" or "host:port"; GPIB addresses are the driver's, such as
		/// "GPIB0::19::INSTR". The link is opened by the first command.
		/// </summary>
		public DirectIO(ConnectionType type, string address)
		{
			m_type = type;
			m_address = address;
		}

		public bool Write(string cmd)
		{
			return WriteBytes(Encoding.ASCII.GetBytes(cmd + "\n"));
		}

		/// <summary>
		/// Sends cmd followed by block as a definite-length block: #, the count of length digits,
		/// the length, then the bytes.
		/// </summary>
		public bool SendIEEEblock(string cmd, byte[] block)
		{
			string length = block.Length.ToString();
			byte[] head = Encoding.ASCII.GetBytes(cmd + "#" + length.Length + length);
			byte[] data = new byte[head.Length + block.Length + 1];
			head.CopyTo(data, 0);
			block.CopyTo(data, head.Length);
			data[data.Length - 1] = (byte)'\n';
			return WriteBytes(data);
		}

		public string SendAndGetQuery(string cmd)
		{
			if (!Write(cmd)) return "";
			try
			{
				return ReadLine().TrimEnd('\r');
			}
			catch (Exception)
			{
				Close();
				return "";
			}
		}

		public void Close()
		{
			if (m_client != null) m_client.Close();
			if (m_gpib != null) m_gpib.Close();
			m_client = null;
			m_stream = null;
			m_gpib = null;
		}

		private bool WriteBytes(byte[] data)
		{
			try
			{
				Open();
				if (m_gpib != null) m_gpib.Write(data);
				else m_stream.Write(data, 0, data.Length);
				return true;
			}
			catch (Exception)
			{
				Close();
				return false;
			}
		}

		private void Open()
		{
			if (m_stream != null || m_gpib != null) return;
			if (m_type == ConnectionType.GPIB)
			{
				m_gpib = new GpibDevice(m_address, TIMEOUT_MS);
				return;
			}
			string host = m_address;
			int port = SCPI_PORT;
			int colon = m_address.LastIndexOf(':');
			if (colon != -1)
			{
				host = m_address.Substring(0, colon);
				port = int.Parse(m_address.Substring(colon + 1));
			}
			m_client = new TcpClient(host, port);
			m_client.ReceiveTimeout = TIMEOUT_MS;
			m_client.SendTimeout = TIMEOUT_MS;
			m_stream = m_client.GetStream();
		}

		private string ReadLine()
		{
			if (m_gpib != null) return m_gpib.ReadLine();
			StringBuilder line = new StringBuilder();
			int b;
			while ((b = m_stream.ReadByte()) != -1 && b != '\n')
			{
				line.Append((char)b);
			}
			return line.ToString();
		}
	}
}
