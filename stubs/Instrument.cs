// Stand-in for the signal generator, a device that can't be had here. It listens on a loopback
// TCP port, reads SCPI lines and IEEE 488.2 definite-length blocks, and prints each command:
//   *IDN? and *OPT?          answer the identity and options given on the command line
//   :MEM:DATA "name",#...    keeps the block under its file name; :MEM:DATA:APPEND adds to it
//   :MEM:DATA? "name"        answers the kept block as a definite-length block
//   any other query          answers the last value that its command set, or an empty line
// Start: Stubs.exe [port] [identity] [options]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
	public class Instrument
	{
		public const string DEFAULT_IDN = "Agilent Technologies, E4438C, MY00000001, C.05.20";
		public const string DEFAULT_OPT = "001,506,UNB,403";

		private readonly string m_idn;
		private readonly string m_opt;
		private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();
		private readonly Dictionary<string, byte[]> m_blocks = new Dictionary<string, byte[]>();
		private readonly List<string> m_commands = new List<string>();
		private TcpListener m_listener;

		public Instrument(string idn, string opt)
		{
			m_idn = idn;
			m_opt = opt;
		}

		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 5025;
			Instrument instrument = new Instrument(args.Length > 1 ? args[1] : DEFAULT_IDN, args.Length > 2 ? args[2] : DEFAULT_OPT);
			port = instrument.Start(port);
			Console.WriteLine("Instrument stand-in listening on 127.0.0.1:{0}", port);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>
		/// Listens on the loopback port given (0 picks a free one) and returns it.
		/// </summary>
		public int Start(int port)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			Thread accept = new Thread(AcceptLoop);
			accept.IsBackground = true;
			accept.Start();
			return ((IPEndPoint)m_listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			m_listener.Stop();
		}

		/// <summary>
		/// The commands received so far, blocks shown by their length.
		/// </summary>
		public string[] Commands
		{
			get { lock (m_commands) return m_commands.ToArray(); }
		}

		public byte[] Block(string name)
		{
			lock (m_blocks)
			{
				byte[] block;
				return m_blocks.TryGetValue(name, out block) ? block : null;
			}
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_listener.AcceptTcpClient();
					Thread session = new Thread(() => Serve(client));
					session.IsBackground = true;
					session.Start();
				}
			}
			catch (SocketException)
			{
				// Stop closes the listener.
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				Stream stream = client.GetStream();
				try
				{
					MemoryStream text = new MemoryStream();
					byte[] block = null;
					bool quoted = false;
					int b;
					while ((b = stream.ReadByte()) != -1)
					{
						if (b == '"') quoted = !quoted;
						if (b == '#' && !quoted)
						{
							block = ReadBlock(stream);
						}
						else if (b == '\n' && !quoted)
						{
							Handle(Encoding.ASCII.GetString(text.ToArray()).Trim(), block, stream);
							text.SetLength(0);
							block = null;
						}
						else
						{
							text.WriteByte((byte)b);
						}
					}
				}
				catch (IOException)
				{
					// The client went away.
				}
			}
		}

		private static byte[] ReadBlock(Stream stream)
		{
			int digits = stream.ReadByte() - '0';
			int length = int.Parse(Encoding.ASCII.GetString(ReadExactly(stream, digits)));
			return ReadExactly(stream, length);
		}

		private static byte[] ReadExactly(Stream stream, int count)
		{
			byte[] data = new byte[count];
			int done = 0;
			while (done < count)
			{
				int n = stream.Read(data, done, count - done);
				if (n <= 0) throw new IOException("Block cut short");
				done += n;
			}
			return data;
		}

		private void Handle(string text, byte[] block, Stream stream)
		{
			if (text.Length == 0 && block == null) return;
			string shown = block == null ? text : text + "#<" + block.Length + " bytes>";
			Console.WriteLine(shown);
			lock (m_commands) m_commands.Add(shown);

			int space = text.IndexOf(' ');
			string header = (space == -1 ? text : text.Substring(0, space)).TrimStart(':').ToUpperInvariant();
			string args = space == -1 ? "" : text.Substring(space + 1).Trim();
			string name = args.Trim(',', ' ', '"');

			if (header.EndsWith("?"))
			{
				header = header.TrimEnd('?');
				byte[] reply;
				if (header == "*IDN") reply = Line(m_idn);
				else if (header == "*OPT") reply = Line(m_opt);
				else if (header == "MEM:DATA") reply = BlockReply(Block(name));
				else
				{
					string value;
					lock (m_values) m_values.TryGetValue(header, out value);
					reply = Line(value ?? "");
				}
				stream.Write(reply, 0, reply.Length);
			}
			else if (block != null)
			{
				lock (m_blocks)
				{
					byte[] kept;
					if (header == "MEM:DATA:APPEND" && m_blocks.TryGetValue(name, out kept))
					{
						byte[] joined = new byte[kept.Length + block.Length];
						kept.CopyTo(joined, 0);
						block.CopyTo(joined, kept.Length);
						block = joined;
					}
					m_blocks[name] = block;
				}
			}
			else
			{
				lock (m_values) m_values[header] = args;
			}
		}

		private static byte[] Line(string text)
		{
			return Encoding.ASCII.GetBytes(text + "\n");
		}

		private static byte[] BlockReply(byte[] block)
		{
			if (block == null) return Line("");
			string length = block.Length.ToString();
			byte[] head = Encoding.ASCII.GetBytes("#" + length.Length + length);
			byte[] reply = new byte[head.Length + block.Length + 1];
			head.CopyTo(reply, 0);
			block.CopyTo(reply, head.Length);
			reply[reply.Length - 1] = (byte)'\n';
			return reply;
		}
	}
}
