/*
 * Carries a command string with an optional integer and string argument on an event; both
 * constructors start the string fields empty rather than null.
 */
using System;

namespace SignalStudio.Component
{
	public class CmdEventArgs : EventArgs
	{
		private int m_intArg;
		private string m_strArg;
		private string m_cmd;
		public CmdEventArgs()
		{
			m_cmd="";m_strArg="";
		}
		public CmdEventArgs(string cmd)
		{
			m_cmd=cmd;
			m_strArg="";
		}
		
		public string CmdText{get{return m_cmd;}set{m_cmd=value;}}
		public int IntArg{get{return m_intArg;}set{m_intArg=value;}}
		public string StrArg{get{return m_strArg;}set{m_strArg=value;}}
	}
}
