// Stand-in for a GPIB driver and card, which these machines lack. A device opened by its GPIB
// address carries the session over TCP to the instrument stand-in, at the host:port given by the
// environment variable GPIB_STANDIN_ADDRESS (localhost:5025 when it is not set).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Stubs.Gpib
{
	public class GpibDevice
	{
		public const string ADDRESS_VARIABLE = "GPIB_STANDIN_ADDRESS";

		private TcpClient m_client;
		private NetworkStream m_stream;

		/// <summary>
		/// Opens the device at a GPIB address such as "GPIB0::19::INSTR"; throws IOException when
		/// nothing answers.
		/// </summary>
		public GpibDevice(string address, int timeoutMs)
		{
			string target = Environment.GetEnvironmentVariable(ADDRESS_VARIABLE);
			if (string.IsNullOrEmpty(target)) target = "localhost:5025";
			int colon = target.LastIndexOf(':');
			try
			{
				m_client = new TcpClient(target.Substring(0, colon), int.Parse(target.Substring(colon + 1)));
			}
			catch (SocketException e)
			{
				throw new IOException("No device at " + address, e);
			}
			m_client.ReceiveTimeout = timeoutMs;
			m_client.SendTimeout = timeoutMs;
			m_stream = m_client.GetStream();
		}

		public void Write(byte[] data)
		{
			m_stream.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Reads up to the line end, which is left out.
		/// </summary>
		public string ReadLine()
		{
			StringBuilder line = new StringBuilder();
			int b;
			while ((b = m_stream.ReadByte()) != -1 && b != '\n')
			{
				line.Append((char)b);
			}
			return line.ToString();
		}

		public void Close()
		{
			m_client.Close();
		}
	}
}
