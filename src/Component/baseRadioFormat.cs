/*
 * Abstract factory for a radio format: subclasses create its project manager, save/recall object
 * and quick-setup toolbar buttons, and set the application name and banner text, which start
 * empty.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Component
{
	public abstract class baseRadioFormat {
		protected string m_BaseAppName;
		protected string m_BannerStr;

		public baseRadioFormat() {
			m_BaseAppName = "";
			m_BannerStr = "";
		}



		public abstract baseProjectManager   CreateProjectManager();

		public abstract baseSaveRecall		 CreateSaveRecall();

		public string BaseApplicationName {
			get {
				return m_BaseAppName;
			}
		}

		public string BannerText {
			get {
				return m_BannerStr;
			}
		}

		public abstract ToolBarButton[] getQuickSetup();
	}
}
