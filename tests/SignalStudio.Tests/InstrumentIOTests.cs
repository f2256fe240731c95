using System;
using System.Collections.Generic;
using SignalStudio.Component;
using SignalStudio.Component.Elements;
using SignalStudio.ESG_C.Component;
using SignalStudio.IO;
using Stubs;
using Stubs.Gpib;
using Xunit;

namespace SignalStudio.Tests
{
	public class InstrumentIOTests : IDisposable
	{
		private readonly Instrument m_instrument = new Instrument(Instrument.DEFAULT_IDN, Instrument.DEFAULT_OPT);
		private readonly int m_port;

		public InstrumentIOTests()
		{
			// Port 0 lets the listener pick a free port, which Start returns.
			m_port = m_instrument.Start(0);
		}

		public void Dispose()
		{
			m_instrument.Stop();
		}

		private DirectIO Open(string linkName)
		{
			Connection link = new Connection();
			link.name = linkName;
			Environment.SetEnvironmentVariable(GpibDevice.ADDRESS_VARIABLE, "localhost:" + m_port);
			return new DirectIO(link.DIO_CONNECTION_TYPE, link.Value == Connection.Type.LAN ? "localhost:" + m_port : "GPIB0::19::INSTR");
		}

		[Theory]
		[InlineData("LAN")]
		[InlineData("GPIB")]
		public void CommandsAndBlockArriveAndQueryReadsBack(string linkName)
		{
			Assert.Contains(new ConnectionElements().Items, e => e.name == linkName);
			byte[] block = new byte[70000];
			for (int i = 0; i < block.Length; i++) block[i] = (byte)(i * 7);
			DirectIO io = Open(linkName);

			ScpiCommands commands = new ScpiCommands();
			commands.Add(":SOUR:FREQ:CW 1500000000");
			commands.Add(":MEM:DATA \"WFM1:TEST\",", block);
			commands.Add(":MEM:DATA:APPEND \"WFM1:TEST\",", new byte[] { (byte)'\n', (byte)'#' });
			Assert.True(commands.Send(io));

			Assert.Equal("1500000000", new ScpiCommand(":SOUR:FREQ:CW?").SendQuery(io));
			byte[] kept = m_instrument.Block("WFM1:TEST");
			// The 70000 bytes of the first block plus the 2 appended, in order.
			Assert.Equal(block.Length + 2, kept.Length);
			Assert.Equal(block, new ArraySegment<byte>(kept, 0, block.Length));
			Assert.Equal((byte)'#', kept[kept.Length - 1]);
			io.Close();
		}

		[Fact]
		public void SendWithNoInstrumentFailsAtTheFirstCommand()
		{
			// Stopped first, so nothing is listening on the port the link opens.
			m_instrument.Stop();
			List<string> requests = new List<string>();
			EventHandler record = (s, e) => requests.Add(((CmdEventArgs)e).StrArg + " " + ((CmdEventArgs)e).IntArg);
			baseComponent.ServiseRequest += record;
			try
			{
				ScpiCommands commands = new ScpiCommands();
				commands.Add(":OUTP ON");
				commands.Add(":OUTP:MOD ON");
				Assert.False(commands.Send(Open("LAN")));
				Assert.Equal("", new ScpiCommand("*IDN?").SendQuery(Open("LAN")));
			}
			finally
			{
				baseComponent.ServiseRequest -= record;
			}
			// The service event is expected to fire with INIT 2 and then INIT 0.
			Assert.Equal(new[] { "INIT 2", "INIT 0" }, requests);
		}

		[Fact]
		public void OptionsFromIdentityAndOptionReplies()
		{
			DirectIO io = Open("LAN");
			ESG_C_Options options = new ESG_C_Options();
			string idn = new ScpiCommand("*IDN?").SendQuery(io);
			options.IdnString = idn;
			options.OptString = new ScpiCommand("*OPT?").SendQuery(io);
			// The firmware field is the text after the last comma and space of the identity.
			options.FwVersionString = idn.Substring(idn.LastIndexOf(", ") + 2);
			io.Close();

			Assert.Equal("E4438C", options.InstrumentName);
			Assert.Equal("MY00000001", options.SerialNumber);
			Assert.Equal(520, options.FwVersion);
			Assert.Equal("250kHz - 6GHz", options.GetOptionInfo("506"));
			Assert.Equal("Mechanical ATT", options.GetOptionInfo("UNB"));
			Assert.Equal("Not Installed", options.GetOptionInfo("602"));
			Assert.Equal(25.0m, options.MaxAmilitudeIndBm);
		}
	}
}
