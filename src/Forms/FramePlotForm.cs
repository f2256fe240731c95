/*
 * Serves as an abstract base control for plot views. UpdateAndRefresh stores a string and an int
 * in protected fields, lets the subclass react in ReceivedCommand, then repaints. In the other
 * direction, subclasses call m_ServiseRequest to wrap a command and its arguments in CmdEventArgs
 * and raise ServiseRequest.
 */
using System;
using System.Windows.Forms;
using SignalStudio.Component;

namespace SignalStudio.Forms {
	/// <summary>
	/// FramePlotForm の概要の説明です。
	/// </summary>
	public abstract class FramePlotForm : System.Windows.Forms.UserControl {
		protected string received_str;
		protected int received_int;

		private System.EventHandler m_serviceRequestHandler = null;
		public event EventHandler ServiseRequest {
			add { m_serviceRequestHandler += value; } remove { m_serviceRequestHandler-= value; }
		}
		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		protected void m_ServiseRequest(string cmd,string strarg, int intarg) {
			if( m_serviceRequestHandler != null) {
				CmdEventArgs ce = new CmdEventArgs(cmd);
				ce.StrArg = strarg;
				ce.IntArg = intarg;
				m_serviceRequestHandler(this, ce);
			}
		}

		public FramePlotForm() {
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
		}

    /// <summary>
    /// The fields are set first so ReceivedCommand can read them. Refresh runs last so the repaint
    /// reflects whatever the subclass changed.
    /// </summary>
    public void UpdateAndRefresh(string _str, int _int) {
      received_str = _str;
      received_int = _int;
      this.ReceivedCommand();
      this.Refresh();
    }

    public abstract void ReceivedCommand();
  }
}
