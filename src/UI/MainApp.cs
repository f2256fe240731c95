using System;
using System.IO;
using System.Windows.Forms;
using SignalStudio.Component;
using SignalStudio.Forms;

namespace SignalStudio.UI
{
	/// <summary>
	/// The concrete application: splash while starting, the status bar's panels and progress bar,
	/// the title with the radio format's name, and the View menu's parameter-status window.
	/// </summary>
	public class MainApp : baseApp
	{
		private FormStatus m_formStatus;
		private MenuItem m_ParameterStatus_MenuItem;

		public override void InitializeApplication()
		{
			RadioFormat format = new RadioFormat();
			m_splashText = format.name;
			m_versionText = Application.ProductVersion;
			m_buildDateText = File.GetLastWriteTime(Application.ExecutablePath).ToString("yyyy-MM-dd");
			m_HelpFileName = Path.ChangeExtension(Application.ExecutablePath, ".chm");

			SplashWindows splash = new SplashWindows();
			splash.Show();
			splash.BannerText = m_splashText;
			m_spWindow = splash;

			m_formStatus = new FormStatus();
			m_formStatus.SetStatusPanel(m_statusBar);
			m_mainForm.Controls.Add(m_formStatus.ProgBar);

			m_mainForm.Text += " " + format.name;

			m_ParameterStatus_MenuItem = new MenuItem("Parameter Status", new EventHandler(m_ParameterStatus_Click));
			MenuItem view = new MenuItem("&View");
			view.MenuItems.Add(m_ParameterStatus_MenuItem);
			m_mainMenu.MenuItems.Add(view);

			baseComponent.ServiseRequest += new EventHandler(m_ServiceRequest);
			m_mainForm.Closed += new EventHandler(m_MainForm_Closed);
		}

		private void m_ParameterStatus_Click(object sender, EventArgs e)
		{
			MainForm form = (MainForm)m_mainForm;
			m_ParameterStatus_MenuItem.Checked = !m_ParameterStatus_MenuItem.Checked;
			form.CheckParamState = m_ParameterStatus_MenuItem.Checked;
			if (form.checkParamsForm != null)
			{
				// Closing the side window by its own close box clears the check too.
				form.checkParamsForm.Closed += new EventHandler(m_CheckParamsForm_Closed);
			}
		}

		private void m_CheckParamsForm_Closed(object sender, EventArgs e)
		{
			m_ParameterStatus_MenuItem.Checked = false;
		}

		/// <summary>
		/// Status-bar work that the components ask for: PROGRESS_BAR with INIT (the count) or
		/// UPDATE (the position), and STATUSBAR_UPDATE_MESSAGE with the text.
		/// </summary>
		private void m_ServiceRequest(object sender, EventArgs e)
		{
			CmdEventArgs ce = e as CmdEventArgs;
			if (ce == null) return;
			switch (ce.CmdText)
			{
				case "PROGRESS_BAR":
					if (ce.StrArg == "INIT") m_formStatus.InitProgressBar(ce.IntArg, 0, 0);
					else if (ce.StrArg == "UPDATE") m_formStatus.UpdateProgressBar(ce.IntArg);
					break;
				case "STATUSBAR_UPDATE_MESSAGE":
					m_formStatus.MessagePanelText = ce.StrArg;
					break;
			}
		}

		private void m_MainForm_Closed(object sender, EventArgs e)
		{
			baseComponent.ServiseRequest -= new EventHandler(m_ServiceRequest);
		}
	}
}
