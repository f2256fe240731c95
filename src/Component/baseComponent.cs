using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Component
{
	public class baseComponent
	{
		/// <summary>
		/// Starts true so a newly built component counts as changed.
		/// </summary>
		protected bool		m_valueChanged	= true;

		public baseComponent()
		{
		}

		public bool ValueChanged
		{
			get
			{
				return m_valueChanged;
			}
			set
			{
				m_valueChanged=value;
			}
		}

		/// <summary>
		/// This the event that fires when the UI componenet needs the Project manager to do
		/// some up call processing.
		/// </summary>
		public static event System.EventHandler ServiseRequest;


		/// <summary>
		/// Does nothing when no handler is attached. The event is static, so every component raises
		/// it to the same subscribers.
		/// </summary>
		protected void CallServiceRequest(string cmd, string argS, int argI) {
			if (ServiseRequest != null) {
				CmdEventArgs e = new CmdEventArgs(cmd);
				e.StrArg = argS;
				e.IntArg = argI;
				ServiseRequest(this, e);
			}
		}
    }
}
