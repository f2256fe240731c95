/*
 * Abstract base for an application object. Subclasses fill the splash, version, build-date and
 * help strings and implement InitializeApplication, while the host hands in the main menu,
 * toolbar, status bar, form and panel through the properties. The menu, toolbar and status bar are
 * write-only here and are kept only for subclasses to use.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SignalStudio;
using SignalStudio.UI;

namespace SignalStudio.Component
{
	/// <summary>
	/// Summary description for baseApp.
	/// </summary>
	public abstract class baseApp
	{
        protected string m_splashText = "";
        protected string m_versionText = "";
        protected string m_buildDateText = "";
        protected string m_HelpFileName = "";

        protected Form m_spWindow = null;

        protected MainMenu m_mainMenu;
		protected ToolBar m_toolBar;
		protected StatusBar m_statusBar;
		protected Panel m_appPanel;

        // Save for context sensitive help.
        protected Form m_mainForm;


		public baseApp()
		{
		}

		public void InitializeApplicationSettlement() {
			// Closes the splash window once and clears the field, so later calls do nothing.
			if (m_spWindow != null) {
				m_spWindow.Close();
				m_spWindow = null;
			}
		}

		public abstract void InitializeApplication();



        public string SplashText
		{
			get
			{
				return m_splashText;
			}
		}

		public string Version
		{
			get
			{
				return m_versionText;
			}
		}

		public string BuildDate
		{
			get
			{
				return m_buildDateText;
			}
		}

		public MainMenu mainMenu
        {
			set
			{
				m_mainMenu = value;
			}
		}

		public ToolBar mainToolBar
		{
			set
			{
				m_toolBar = value;
			}
		}

		public StatusBar statusBar
		{
			set
			{
				m_statusBar = value;
			}
		}

		public Form mainForm
		{
			get
			{
				return m_mainForm;
			}
			set
			{
				m_mainForm = value;
			}
		}

        public Panel appPanel
		{
			get
			{
				return m_appPanel;
			}
			set
			{
				m_appPanel = value;
			}
		}
    }
}
