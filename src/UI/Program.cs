using System;
using System.Windows.Forms;
using SignalStudio.Forms;

namespace SignalStudio.UI
{
	/// <summary>
	/// The program's start: the main window, filled by MainApp.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.Run(new MainForm(new MainApp()));
		}
	}
}
