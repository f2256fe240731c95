/*
 * Builds six Windows Forms status bar panels (instrument number, connection, frequency, amplitude,
 * message and progress) plus a progress bar positioned over the last panel. SetStatusPanel must
 * attach these to a StatusBar before StatusBarUpdateRequest, InitProgressBar or UpdateProgressBar
 * run, because those refresh the stored bar. Callers set panel text through the string properties.
 * Message text containing "!" also shows a caution icon loaded from an embedded resource.
 */
namespace SignalStudio.Forms
{
	using System;
    using System.IO;
	using System.Drawing;
	using System.Windows.Forms;
	using SignalStudio.Forms.Components;
    using System.Reflection;

	public class FormStatus
	{

		#region status bar

		private StatusBarPanel[] m_panels;
		private StatusBarPanel m_InstNo_Panel;
		private StatusBarPanel m_Inst_Panel;
		private StatusBarPanel m_Freq_Panel;
		private StatusBarPanel m_Ampl_Panel;
		private StatusBarPanel m_Message_Panel;
		private StatusBarPanel m_Progress_Panel;

		private ProgressBar m_Progress_Bar;

		private SGFrequencyNumericControl	m_freqFormatter;
		private AbsolutePowerNumericControl m_amplFormatter;

		private Icon m_cautionIcon = null;

		#endregion

		private StatusBar m_bar;
		public FormStatus()
		{
			m_freqFormatter		= new SGFrequencyNumericControl();
			m_freqFormatter.Precision = 2;
			m_amplFormatter		= new AbsolutePowerNumericControl();
            m_amplFormatter.Precision = 3;

			m_InstNo_Panel	= new StatusBarPanel();
			m_Inst_Panel	= new StatusBarPanel();
			m_Freq_Panel	= new StatusBarPanel();
			m_Ampl_Panel	= new StatusBarPanel();
			m_Message_Panel	= new StatusBarPanel();
			m_Progress_Panel= new StatusBarPanel();

			m_Progress_Bar = new ProgressBar();


			#region status bar panel

			// Contents auto-size lets these panels widen to fit later text.
			m_InstNo_Panel.AutoSize = StatusBarPanelAutoSize.Contents;
			m_InstNo_Panel.Text = "0";
			m_InstNo_Panel.Width = 20;							//set initial size
			m_InstNo_Panel.ToolTipText = "Current instrument number";

			m_Inst_Panel.AutoSize = StatusBarPanelAutoSize.Contents;
			m_Inst_Panel.Text = "GPIB0::19::INSTR";
			m_Inst_Panel.Width = 104;							//set initial size
			m_Inst_Panel.ToolTipText = "Instrument Host name/IP address/GPIB name of Current connection ";

			m_Freq_Panel.Alignment = HorizontalAlignment.Right;
			m_Freq_Panel.AutoSize = StatusBarPanelAutoSize.Contents;
			m_Freq_Panel.Text = "1.00000000000 GHz";
			m_Freq_Panel.Width = 117;							//set initial size
			m_Freq_Panel.ToolTipText = "Instrument center frequency";

			m_Ampl_Panel.Alignment = HorizontalAlignment.Right;
			m_Ampl_Panel.AutoSize = StatusBarPanelAutoSize.Contents;
			m_Ampl_Panel.Text = "-10.0 dBm";
			m_Ampl_Panel.Width = 69;							//set initial size
			m_Ampl_Panel.ToolTipText = "Instrument RF amplitude";


			// Spring gives the message panel whatever width the other panels leave.
			m_Message_Panel.AutoSize = StatusBarPanelAutoSize.Spring;
			m_Message_Panel.Width = 366;
			m_Message_Panel.ToolTipText = "Status message";

			m_Progress_Panel.AutoSize = StatusBarPanelAutoSize.None;
			m_Progress_Panel.Width = 120;
			m_Progress_Panel.ToolTipText = "Progress indicator for current operation";
			// OwnerDraw makes the status bar raise DrawItem for this panel, which is how
			// OnDrawItem learns where to place the progress bar.
			m_Progress_Panel.Style = StatusBarPanelStyle.OwnerDraw;
			#endregion

			#region progress bar
			//progress bar
			m_Progress_Bar.Location = new Point(656, 20);
			m_Progress_Bar.Minimum = 0;
			m_Progress_Bar.Maximum = 100;
			m_Progress_Bar.Width = 120;
			m_Progress_Bar.Step   = 5;
			m_Progress_Bar.Value  = 0;
			#endregion

			//create and add status Bar Panel
			m_panels = new StatusBarPanel[] 
						{
							m_InstNo_Panel,
							m_Inst_Panel,
							m_Freq_Panel,
							m_Ampl_Panel,
							m_Message_Panel,
							m_Progress_Panel
						};
		
			m_cautionIcon = getCautionIcon ();
		}


		internal void Refresh()
		{
		}

		/// <summary>
		/// process for progress bar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal void OnDrawItem(object sender, StatusBarDrawItemEventArgs e)
		{
			// The bar is moved to the panel's bounds offset by the status bar's location. For
			// example, a status bar at (0, 400) and a panel at (650, 2) put it at (650, 402). It
			// is then brought to the front so it sits over the panel.
			if(e.Panel == m_Progress_Panel)
			{
				StatusBar sb = (StatusBar)sender;
				Rectangle r = e.Bounds;
				this.m_Progress_Bar.SetBounds(sb.Location.X + r.X, 
					sb.Location.Y + r.Y, r.Width, r.Height);
				this.m_Progress_Bar.BringToFront();
			}	
		}

		internal StatusBarPanel[] StatusPanels
		{
			get {return m_panels;}
		}

		public void StatusBarUpdateRequest(object sender, EventArgs e)
		{
			m_bar.Refresh();
		}


		public void SetStatusPanel(StatusBar bar)
		{
			// Stored for later refreshes; the methods that refresh it throw if this has not run.
			m_bar = bar;

			#region add panels for status bar

			// Panels are added in m_panels order, so the progress panel ends up rightmost.
			m_bar.Panels.AddRange(StatusPanels);
			#endregion

			#region view panels

			m_bar.ShowPanels = true;

			#endregion

			#region set call back for drawing item event

			//for ProgressBar
			m_bar.DrawItem += 
				new StatusBarDrawItemEventHandler(this.OnDrawItem);
			#endregion
		}

		public string InstNoPanelText
		{
			get {return m_InstNo_Panel.Text;}
			set	{m_InstNo_Panel.Text = value;}
		}

		public string InstPanelText
		{
			get {return m_Inst_Panel.Text;}
			set	{m_Inst_Panel.Text = value;}
		}

		public string FreqPanelText
		{
			get {return m_Freq_Panel.Text;}
			set	{m_Freq_Panel.Text = value;}
		}

		public string AmplPanelText
		{
			get {return m_Ampl_Panel.Text;}
			set {m_Ampl_Panel.Text = value;}
		}

		

		private Icon getCautionIcon()
		{				
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream s = assembly.GetManifestResourceStream("SignalStudio.Forms.Components.CautionIcon.ico");
            // With no such resource the icon stays null, and messages containing "!" then show no
            // icon.
            if (s == null)
				return null;

            StreamReader sr = new StreamReader (s);
			Icon icon = new Icon(sr.BaseStream);
			sr.Close();
			return icon;
		}
		
		
		public string MessagePanelText
		{
			get {return m_Message_Panel.Text;}
			set 
			{
				// Any "!" in the text, as in "Connection failed!", shows the caution icon, while
				// other text clears it. Null text throws here.
				if (value.IndexOf("!") != -1)
				{
					m_Message_Panel.Icon = m_cautionIcon;
					
				}
				else
				{
					m_Message_Panel.Icon = null;
				}
				m_Message_Panel.Text = value;
			}
		}

		public ProgressBar ProgBar
		{
			get {return m_Progress_Bar;}
		}

		/// <summary>
		/// The parameter order is max, min, current. No clamping is done, so a cur outside the
		/// range makes ProgressBar throw.
		/// </summary>
		public void InitProgressBar(int max, int min, int cur)
		{
			m_Progress_Bar.Maximum = max;
			m_Progress_Bar.Minimum = min;
			m_Progress_Bar.Value = cur;
			m_bar.Invalidate();
			m_bar.Refresh();
		}

		public void UpdateProgressBar(int cur)
		{
			// Clamps into range first, so with a range of 0 to 100, 130 becomes 100 and -5 becomes
			// 0.
			if (cur < m_Progress_Bar.Minimum)
			{
				cur = m_Progress_Bar.Minimum;
			}
			if (cur > m_Progress_Bar.Maximum)
			{
				cur = m_Progress_Bar.Maximum;
			}
			m_Progress_Bar.Value = cur;
			// Forces an immediate repaint, so DrawItem fires again for the progress panel.
			m_bar.Invalidate();
			m_bar.Refresh();
		}
	}
}
