#region nameSpace
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SignalStudio.Component;
#endregion

namespace SignalStudio.Forms
{
	public partial class WaveformPlotFrom : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The picture box fills the bottom panel, and its Paint event is where all plotting
		/// happens, so every redraw goes through Refresh on it.
		/// </summary>
		private System.Windows.Forms.PictureBox m_PlotPictureBox;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Read and written only through the WaveformData property, and set to null before the
		/// designer code runs; the plotting methods draw from m_PLOT_DATA instead.
		/// </summary>
		private Complex[] m_wave;
		private System.Windows.Forms.Panel m_BottomPanel;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ContextMenu m_waveformList_ContextMenu;
		// Toolbar
		private System.Windows.Forms.ToolBar m_ToolBar;
		/// <summary>
		/// Starts hidden in the designer; a click on it advances to the next waveform, and its
		/// drop-down lists one item per outer element of m_PLOT_DATA.
		/// </summary>
		private System.Windows.Forms.ToolBarButton m_waveform_ToolbarButton;
		private System.Windows.Forms.ToolBarButton m_PlotType_ToobarButton;
		/// <summary>
		/// Both zoom buttons start disabled and hidden, and no Click handler is attached to their
		/// 1x to 64x and 1x to 16x menu items.
		/// </summary>
		private System.Windows.Forms.ToolBarButton m_HoriZoomButton;
		private System.Windows.Forms.ToolBarButton m_VertZoomButton;
		private System.Windows.Forms.ContextMenu m_HoriZoomContextMenu;
		private System.Windows.Forms.ContextMenu m_VertZoomContextMenu;
		private System.Windows.Forms.ContextMenu m_PlotTypeContextMenu;
		private System.Windows.Forms.MenuItem m_Hori1X_menuItem;
		private System.Windows.Forms.MenuItem m_Hori2x_MenuItem;
		private System.Windows.Forms.MenuItem m_Hori4x_MenuItem;
		private System.Windows.Forms.MenuItem m_Hori8x_MenuItem;
		private System.Windows.Forms.MenuItem m_Hori16x_MenuItem;
		private System.Windows.Forms.MenuItem m_Hori32x_MenuItem;
		private System.Windows.Forms.MenuItem m_Vert1x_MenuItem;
		private System.Windows.Forms.MenuItem m_Vert2x_MenuItem;
		private System.Windows.Forms.MenuItem m_Vert4x_MenuItem;
		private System.Windows.Forms.MenuItem m_Vert8x_MenuItem;
		private System.Windows.Forms.MenuItem m_Vert16x_MenuItem;
		private System.Windows.Forms.MenuItem m_Hori64x_MenuItem;
		private System.Windows.Forms.MenuItem m_PlotPower_MenuItem;
		private System.Windows.Forms.MenuItem m_PlotIandQ_MenuItem;
		private System.Windows.Forms.MenuItem m_PlotIorQ_MenuItem;
		private System.Windows.Forms.MenuItem m_PlotSpectrum_MenuItem;

		private System.Windows.Forms.ImageList m_waveformPlot_ImageList;

		/// <summary>
		/// Index into the outer array of m_PLOT_DATA; m_CreateWaveformList resets it to 0 when
		/// there is no data or when it is at or past the new length, e.g. index 3 with a new
		/// 2-entry array becomes 0.
		/// </summary>
		private int			currentWFM = 0;
		/// <summary>
		/// The outer index selects a waveform; every plot reads only element [0] of the selected
		/// inner array, using its TD_Power, TD_I_Signal, TD_Q_Signal, TD_X_Max, FD_Span and
		/// FD_Power members.
		/// </summary>
		private Component.WaveformPlotData[][]	m_PLOT_DATA;
		/// <summary>
		/// Written on each spectrum paint; it is null when the selected entry has no span or when
		/// looking it up throws.
		/// </summary>
		private double[] m_spectrumPlot;

		/// <summary>
		/// Padding in pixels; the plots subtract twice margin_x plus a further 50 from the width,
		/// and twice margin_y from the height.
		/// </summary>
		const int margin_x = 10;
		const int margin_y = 10;
		#region Private methods.

		/// <summary>
		/// Converts an amplitude to dB as 20·log10. For example, 0.1 gives -20 dB and 1.0 gives 0
		/// dB. Anything below 1e-3, including zero and negatives, returns the -60 dB floor, so the
		/// log is never taken of a non-positive value.
		/// </summary>
		private double toLog10(double val)
		{
			if(val < 0.001) return m_MinValue;
			return 20.0*Math.Log10(val);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// The two helpers bracket InitializeComponent: m_CreateWaveformList must run after it,
		/// because it fills m_waveformList_ContextMenu and sets toolbar button captions, and those
		/// objects are only created there.
		/// </summary>
		public WaveformPlotFrom()
		{
			// This call is required by the Windows.Forms Designer.
			m_InitializeUserComponentBeforeSystemComponent();
			InitializeComponent();
			m_InitializeUserComponentAfterSystemComponet();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WaveformPlotFrom));
			this.m_PlotPictureBox = new System.Windows.Forms.PictureBox();
			this.m_ToolBar = new System.Windows.Forms.ToolBar();
			this.m_waveform_ToolbarButton = new System.Windows.Forms.ToolBarButton();
			this.m_waveformList_ContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_PlotType_ToobarButton = new System.Windows.Forms.ToolBarButton();
			this.m_PlotTypeContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_PlotPower_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_PlotIandQ_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_PlotIorQ_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_PlotSpectrum_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_HoriZoomButton = new System.Windows.Forms.ToolBarButton();
			this.m_HoriZoomContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_Hori1X_menuItem = new System.Windows.Forms.MenuItem();
			this.m_Hori2x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Hori4x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Hori8x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Hori16x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Hori32x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Hori64x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_VertZoomButton = new System.Windows.Forms.ToolBarButton();
			this.m_VertZoomContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_Vert1x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Vert2x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Vert4x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Vert8x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_Vert16x_MenuItem = new System.Windows.Forms.MenuItem();
			this.m_waveformPlot_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_BottomPanel = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.m_BottomPanel.SuspendLayout();
			this.SuspendLayout();
			// m_PlotPictureBox
			// 
			this.m_PlotPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_PlotPictureBox.Location = new System.Drawing.Point(0, 0);
			this.m_PlotPictureBox.Name = "m_PlotPictureBox";
			this.m_PlotPictureBox.Size = new System.Drawing.Size(552, 293);
			this.m_PlotPictureBox.TabIndex = 3;
			this.m_PlotPictureBox.TabStop = false;
			this.m_PlotPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.m_PlotPictureBox_Paint);
			// 
			// m_ToolBar
			// 
			this.m_ToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.m_ToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.m_waveform_ToolbarButton,
																						 this.m_PlotType_ToobarButton,
																						 this.m_HoriZoomButton,
																						 this.m_VertZoomButton});
			this.m_ToolBar.DropDownArrows = true;
			this.m_ToolBar.ImageList = this.m_waveformPlot_ImageList;
			this.m_ToolBar.Location = new System.Drawing.Point(0, 0);
			this.m_ToolBar.Name = "m_ToolBar";
			this.m_ToolBar.ShowToolTips = true;
			this.m_ToolBar.Size = new System.Drawing.Size(552, 27);
			this.m_ToolBar.TabIndex = 0;
			this.m_ToolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.m_ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_ToolBar_ButtonClick);
			// 
			// m_waveform_ToolbarButton
			// 
			this.m_waveform_ToolbarButton.DropDownMenu = this.m_waveformList_ContextMenu;
			this.m_waveform_ToolbarButton.ImageIndex = 0;
			this.m_waveform_ToolbarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_waveform_ToolbarButton.Text = "None";
			this.m_waveform_ToolbarButton.ToolTipText = "Selects the waveform for plotting";
			this.m_waveform_ToolbarButton.Visible = false;
			// 
			// m_PlotType_ToobarButton
			// 
			this.m_PlotType_ToobarButton.DropDownMenu = this.m_PlotTypeContextMenu;
			this.m_PlotType_ToobarButton.ImageIndex = 1;
			this.m_PlotType_ToobarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_PlotType_ToobarButton.Text = "Power";
			// 
			// m_PlotTypeContextMenu
			// 
			this.m_PlotTypeContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.m_PlotPower_MenuItem,
																								   this.m_PlotIandQ_MenuItem,
																								   this.m_PlotIorQ_MenuItem,
																								   this.m_PlotSpectrum_MenuItem});
			// 
			// m_PlotPower_MenuItem
			// 
			this.m_PlotPower_MenuItem.Index = 0;
			this.m_PlotPower_MenuItem.Text = "Power";
			this.m_PlotPower_MenuItem.Click += new System.EventHandler(this.m_PlotTypeButton_Clicked);
			// 
			// m_PlotIandQ_MenuItem
			// 
			this.m_PlotIandQ_MenuItem.Index = 1;
			this.m_PlotIandQ_MenuItem.Text = "I + Q";
			this.m_PlotIandQ_MenuItem.Click += new System.EventHandler(this.m_PlotTypeButton_Clicked);
			// 
			// m_PlotIorQ_MenuItem
			// 
			this.m_PlotIorQ_MenuItem.Index = 2;
			this.m_PlotIorQ_MenuItem.Text = "I | Q";
			this.m_PlotIorQ_MenuItem.Click += new System.EventHandler(this.m_PlotTypeButton_Clicked);
			// 
			// m_PlotSpectrum_MenuItem
			// 
			this.m_PlotSpectrum_MenuItem.Index = 3;
			this.m_PlotSpectrum_MenuItem.Text = "Spectrum";
			this.m_PlotSpectrum_MenuItem.Click += new System.EventHandler(this.m_PlotTypeButton_Clicked);
			// 
			// m_HoriZoomButton
			// 
			this.m_HoriZoomButton.DropDownMenu = this.m_HoriZoomContextMenu;
			this.m_HoriZoomButton.Enabled = false;
			this.m_HoriZoomButton.ImageIndex = 2;
			this.m_HoriZoomButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_HoriZoomButton.Text = "Hori  Zoom";
			this.m_HoriZoomButton.Visible = false;
			// 
			// m_HoriZoomContextMenu
			// 
			this.m_HoriZoomContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.m_Hori1X_menuItem,
																								   this.m_Hori2x_MenuItem,
																								   this.m_Hori4x_MenuItem,
																								   this.m_Hori8x_MenuItem,
																								   this.m_Hori16x_MenuItem,
																								   this.m_Hori32x_MenuItem,
																								   this.m_Hori64x_MenuItem});
			// 
			// m_Hori1X_menuItem
			// 
			this.m_Hori1X_menuItem.Index = 0;
			this.m_Hori1X_menuItem.Text = "1x";
			// 
			// m_Hori2x_MenuItem
			// 
			this.m_Hori2x_MenuItem.Index = 1;
			this.m_Hori2x_MenuItem.Text = "2x";
			// 
			// m_Hori4x_MenuItem
			// 
			this.m_Hori4x_MenuItem.Index = 2;
			this.m_Hori4x_MenuItem.Text = "4x";
			// 
			// m_Hori8x_MenuItem
			// 
			this.m_Hori8x_MenuItem.Index = 3;
			this.m_Hori8x_MenuItem.Text = "8x";
			// 
			// m_Hori16x_MenuItem
			// 
			this.m_Hori16x_MenuItem.Index = 4;
			this.m_Hori16x_MenuItem.Text = "16x";
			// 
			// m_Hori32x_MenuItem
			// 
			this.m_Hori32x_MenuItem.Index = 5;
			this.m_Hori32x_MenuItem.Text = "32x";
			// 
			// m_Hori64x_MenuItem
			// 
			this.m_Hori64x_MenuItem.Index = 6;
			this.m_Hori64x_MenuItem.Text = "64x";
			// 
			// m_VertZoomButton
			// 
			this.m_VertZoomButton.DropDownMenu = this.m_VertZoomContextMenu;
			this.m_VertZoomButton.Enabled = false;
			this.m_VertZoomButton.ImageIndex = 2;
			this.m_VertZoomButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_VertZoomButton.Text = "Vert  Zoom";
			this.m_VertZoomButton.Visible = false;
			// 
			// m_VertZoomContextMenu
			// 
			this.m_VertZoomContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.m_Vert1x_MenuItem,
																								   this.m_Vert2x_MenuItem,
																								   this.m_Vert4x_MenuItem,
																								   this.m_Vert8x_MenuItem,
																								   this.m_Vert16x_MenuItem});
			// 
			// m_Vert1x_MenuItem
			// 
			this.m_Vert1x_MenuItem.Index = 0;
			this.m_Vert1x_MenuItem.Text = "1x";
			// 
			// m_Vert2x_MenuItem
			// 
			this.m_Vert2x_MenuItem.Index = 1;
			this.m_Vert2x_MenuItem.Text = "2x";
			// 
			// m_Vert4x_MenuItem
			// 
			this.m_Vert4x_MenuItem.Index = 2;
			this.m_Vert4x_MenuItem.Text = "4x";
			// 
			// m_Vert8x_MenuItem
			// 
			this.m_Vert8x_MenuItem.Index = 3;
			this.m_Vert8x_MenuItem.Text = "8x";
			// 
			// m_Vert16x_MenuItem
			// 
			this.m_Vert16x_MenuItem.Index = 4;
			this.m_Vert16x_MenuItem.Text = "16x";
			// 
			// m_waveformPlot_ImageList
			// 
			this.m_waveformPlot_ImageList.ImageSize = new System.Drawing.Size(15, 15);
			this.m_waveformPlot_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_waveformPlot_ImageList.ImageStream")));
			this.m_waveformPlot_ImageList.TransparentColor = System.Drawing.Color.White;
			// 
			// m_BottomPanel
			// 
			this.m_BottomPanel.Controls.Add(this.m_PlotPictureBox);
			this.m_BottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_BottomPanel.Location = new System.Drawing.Point(0, 27);
			this.m_BottomPanel.Name = "m_BottomPanel";
			this.m_BottomPanel.Size = new System.Drawing.Size(552, 293);
			this.m_BottomPanel.TabIndex = 6;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 27);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(552, 1);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// WaveformPlotFrom
			// 
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.m_BottomPanel);
			this.Controls.Add(this.m_ToolBar);
			this.Name = "WaveformPlotFrom";
			this.Size = new System.Drawing.Size(552, 320);
			this.m_BottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Runs before the designer code, so m_wave is null before any control exists.
		/// </summary>
		private void m_InitializeUserComponentBeforeSystemComponent()
		{
			m_wave = null;
		}
		/// <summary>
		/// m_PLOT_DATA is still null here, so this builds the initial "none." waveform menu and
		/// triggers the first redraw.
		/// </summary>
		private void m_InitializeUserComponentAfterSystemComponet()
		{
			m_CreateWaveformList();
		}
		#region Toolbar Methods

		/// <summary>
		/// Only the waveform and plot-type buttons react to a click on the button body; choosing
		/// from a drop-down arrow menu goes through the menu item handlers instead.
		/// </summary>
		private void m_ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == m_waveform_ToolbarButton)
			{
				m_tryToSelectNextWFM();
			}
			else if(e.Button == m_PlotType_ToobarButton)
			{
				m_tryToSelectNextPlot();
			}
		}
		/// <summary>
		/// Shared Click handler for the four plot-type menu items; the sender is matched by
		/// reference, and an unrecognised sender falls back to POWER.
		/// </summary>
		private void m_PlotTypeButton_Clicked(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			if(menuItem == m_PlotPower_MenuItem)
			{
				m_plotType = DrawTypeEnum.POWER;

			}
			else if(menuItem == m_PlotSpectrum_MenuItem)
			{
				m_plotType = DrawTypeEnum.SPECTRUM;
			}
			else if(menuItem == m_PlotIandQ_MenuItem)
			{
				m_plotType = DrawTypeEnum.I_Q_Overwrapped;
			}
			else if(menuItem == m_PlotIorQ_MenuItem)
			{
				m_plotType = DrawTypeEnum.I_Q;
			}


			else
			{
				m_plotType = DrawTypeEnum.POWER;
			}
			redrawWFM();
		}

		#endregion

		#region Waveform menu handler
		/// <summary>
		/// Rebuilds the waveform drop-down from scratch, clearing old items first so that repeated
		/// assignments do not pile up entries. With no data it shows one disabled "none." item;
		/// otherwise it adds "WFM0", "WFM1" and so on, whose text m_menuClicked later parses back
		/// to an index.
		/// </summary>
		private void m_CreateWaveformList()
		{
			int num_playlist = (m_PLOT_DATA==null)?0:m_PLOT_DATA.Length;

			if(num_playlist == 0)
			{
				MenuItem menuItem = 
					new MenuItem("none.",new System.EventHandler(m_menuClicked));
				menuItem.Enabled = false;
				m_waveformList_ContextMenu.MenuItems.Clear();
				m_waveformList_ContextMenu.MenuItems.Add(menuItem);
				currentWFM = 0;
			}
			else
			{
				// Clamped before the redraw below, so the caption and the plots use an index
				// inside the new array.
				if(m_PLOT_DATA.Length <= currentWFM) currentWFM = 0;
				m_waveformList_ContextMenu.MenuItems.Clear();
				for(int idx=0;idx<num_playlist;idx++)
				{
					m_waveformList_ContextMenu.MenuItems.Add(
						new MenuItem("WFM" + idx.ToString(),new System.EventHandler(m_menuClicked)));
				}
			}
			redrawWFM();
		}

		private void m_menuClicked(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			Console.WriteLine("Select {0}",menuItem.Text);
			// Parses the digits after the three-character "WFM" prefix, e.g. "WFM12" gives 12, so
			// this depends on the item text set in m_CreateWaveformList; the disabled "none." item
			// cannot be clicked and so never reaches here.
			int idx = System.Convert.ToInt32(menuItem.Text.Substring(3));
			currentWFM = idx;
			redrawWFM();
		}
		private void m_tryToSelectNextWFM()
		{
			int scount = m_PLOT_DATA.Length;
			// With zero or one waveform there is nothing to cycle to, so no redraw happens.
			if(scount > 1)
			{
				// Wraps around, e.g. with 3 waveforms the index goes 0, 1, 2, 0.
				int newidx = ((currentWFM+1)%scount);
				if(newidx != currentWFM)
				{
					currentWFM = newidx;
					redrawWFM();
				}
			}
		}
		/// <summary>
		/// Cycles POWER, I_Q, I_Q_Overwrapped, SPECTRUM and back to POWER; any other value is
		/// treated as POWER and moves to I_Q.
		/// </summary>
		private void m_tryToSelectNextPlot()
		{
			switch(m_plotType)
			{
				case DrawTypeEnum.I_Q :
					m_plotType = DrawTypeEnum.I_Q_Overwrapped;
					break;
				case DrawTypeEnum.I_Q_Overwrapped :
					m_plotType = DrawTypeEnum.SPECTRUM;
					break;
				case DrawTypeEnum.SPECTRUM :
					m_plotType = DrawTypeEnum.POWER;
					break;
				case DrawTypeEnum.POWER :
				default :
					m_plotType = DrawTypeEnum.I_Q;
					break;
			}
			redrawWFM();
		}
		/// <summary>
		/// Brings both toolbar captions in line with currentWFM and m_plotType, then Refresh
		/// repaints the picture box at once, which runs the Paint handler with the new state.
		/// </summary>
		private void redrawWFM()
		{
			int num_playlist = (m_PLOT_DATA==null)?0:m_PLOT_DATA.Length;
			if(num_playlist == 0)
			{
				m_waveform_ToolbarButton.Text = "None.";
				m_waveform_ToolbarButton.Enabled = false;
			}
			else
			{
				m_waveform_ToolbarButton.Text = "WFM" + currentWFM.ToString();
				m_waveform_ToolbarButton.Enabled = true;
			}

			// These captions are "I|Q" and "I+Q" without spaces, unlike the menu item texts "I |
			// Q" and "I + Q".
			switch(m_plotType)
			{
				case DrawTypeEnum.I_Q :
					m_PlotType_ToobarButton.Text = "I|Q";
					break;
				case DrawTypeEnum.I_Q_Overwrapped :
					m_PlotType_ToobarButton.Text = "I+Q";
					break;
				case DrawTypeEnum.SPECTRUM :
					m_PlotType_ToobarButton.Text = "Spectrum";
					break;
				case DrawTypeEnum.POWER :
				default :
					m_PlotType_ToobarButton.Text = "Power";
					break;
			}

			m_PlotPictureBox.Refresh();
		}


		#endregion

		/// <summary>
		/// I_Q is drawn by m_PlotIandQ as two stacked panes, and I_Q_Overwrapped by m_PlotIorQ in
		/// one shared pane, matching the "I|Q" and "I+Q" captions.
		/// </summary>
		private void m_PlotPictureBox_Paint(object sender, PaintEventArgs e)
		{
			PictureBox ctrl = ( PictureBox )sender;

			switch(m_plotType)
			{
				case DrawTypeEnum.I_Q :
					m_PlotIandQ(ctrl,e.Graphics);
					break;
				case DrawTypeEnum.I_Q_Overwrapped :
					m_PlotIorQ(ctrl,e.Graphics);
					break;
				case DrawTypeEnum.SPECTRUM :
					m_PlotSpectrum(ctrl,e.Graphics);
					break;
				case DrawTypeEnum.POWER :
				default :
					m_PlotPower(ctrl,e.Graphics);
					break;

			}


		}
		/// <summary>
		/// The four plot modes; POWER is the value any switch here falls back to in its default
		/// branch.
		/// </summary>
		private enum DrawTypeEnum
		{
			POWER , I_Q , I_Q_Overwrapped , SPECTRUM
		}
		private DrawTypeEnum m_plotType = DrawTypeEnum.POWER;

		/// <summary>
		/// m_MinValue and m_MaxValue are the -60 dB and 0 dB ends of the power axis, and m_MinValue
		/// is also the floor of toLog10; the spectrum view reuses m_MaxValue as its top and uses
		/// m_SpectrumMinValue as its bottom.
		/// </summary>
		const double m_MinValue = -60;
		const double m_MaxValue = 0;
		const double m_SpectrumMinValue = -120;

		/// <summary>
		/// Clears to black, lays out a 10 by 6 grid, labels the time axis from "0" to TD_X_Max and
		/// the level axis from -60 dB to 0 dB, then draws TD_Power in green if it is present.
		/// </summary>
		private void m_PlotPower(PictureBox picBox, Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,picBox.Width,picBox.Height ); 
			g.SetClip(rect);
			g.Clear(Color.Black);

			// calc width
			int fontHeight;
			int x0;
			int y0;
			int xsize;
			int ysize;
			{
				SizeF size1 = g.MeasureString("0.0001%",this.Font);
				fontHeight = (int)size1.Height;
				// The left edge is fixed at 60 pixels to leave room for the right-aligned dB
				// labels. For a 552 by 293 box and a 13-pixel font, xsize is 552-20-50 = 482 and
				// ysize is 293-20-13-13 = 247, so the plot spans x 60..541 and y 23..269.
				x0 = 60;
				y0 = margin_y+fontHeight;
				xsize = picBox.Width-(margin_x*2)-50;
				ysize = picBox.Height-(margin_y*2)-(fontHeight*1)-fontHeight;
			}

			// Grid component
			int i_x0 = x0;
			int i_y0 = y0;
			int i_y1 = i_y0+ysize-1;
			int num_grid_x = 10;
			// Ten intervals give 11 vertical lines; with xsize 482 the gap is 48.2 and each
			// position is truncated, e.g. the line for i=3 lands at 60+144 = 204.
			double grid_gap_x = ((double)xsize/(double)num_grid_x);
			for(int i=0;i<=num_grid_x;i++)
			{
				int px = i_x0 + (int)(i*grid_gap_x);
				g.DrawLine(Pens.Gray,px,i_y0+ysize-1,px,i_y0);
			}

			g.DrawString("0",this.Font,Brushes.White,i_x0,i_y1+4);
			String drawStr = "max";
			try
			{
				// The try catches an index out of range from currentWFM or from an empty inner
				// array; any failure leaves the "max" label in place.
				if(m_PLOT_DATA != null && m_PLOT_DATA[currentWFM] != null && m_PLOT_DATA[currentWFM][0] != null && m_PLOT_DATA[currentWFM][0].TD_X_Max != null)
				{
					drawStr = m_PLOT_DATA[currentWFM][0].TD_X_Max;
				}
			}catch{}
			// Right-aligns the label so its right edge meets the end of the x axis.
			g.DrawString(drawStr,this.Font,Brushes.White,i_x0+xsize-(int)g.MeasureString(drawStr,this.Font).Width,i_y1+4);

			// Six intervals of 10 dB each; line i sits i*ysize/6 above the bottom, e.g. with ysize
			// 247 the -30 dB line (i=3) is at 269-123 = 146.
			double i_grid_gap_y = ysize/6.0;
			String[] i_str_part = {"-60 dB","-50 dB" , "-40 dB","-30 dB","-20 dB","-10 dB","0 dB"};
			int i_titleWidthMax  = 0;
			for(int i=0;i<=6;i++)
			{
				int y1 = y0+ysize-1;
				int py = y1 - (int)(i*i_grid_gap_y);
				g.DrawLine(Pens.Gray,x0           ,py     ,x0+xsize-1,py     );
				i_titleWidthMax  = (int)(g.MeasureString(i_str_part[i],this.Font).Width);
				// Each label is right-aligned against x0 and centred on its grid line by shifting
				// it up by half the font height.
				g.DrawString(i_str_part[i],this.Font,Brushes.White,i_x0-i_titleWidthMax,py-fontHeight/2);
			}

			{
				int lx0 = i_x0;
				g.DrawString("Power",this.Font,Brushes.Green,lx0,10);
			}

			// Draw Waveform from here.
			try
			{
				// Checked inside a try, so an out-of-range currentWFM or an empty inner array
				// returns with only the grid drawn.
				if(	m_PLOT_DATA == null || m_PLOT_DATA[currentWFM] == null || m_PLOT_DATA[currentWFM][0] == null || m_PLOT_DATA[currentWFM][0].TD_Power == null)
				{
					return;
				}
			}catch{return;}
			// m_MaxValue and m_MinValue are the same ends as the 0 dB and -60 dB axis labels.
			Point[] di = calculateXY(m_PLOT_DATA[currentWFM][0].TD_Power,i_x0,i_y1,xsize,ysize,m_MaxValue,m_MinValue);
			// A null result from calculateXY skips the curve.
			if(di != null) g.DrawLines(Pens.Green,di);

			return;
		}
		/// <summary>
		/// Uses the same layout as the power view, but the level axis runs from -120 dB to 0 dB,
		/// the right-hand caption shows the span, and no "0" label is drawn at the left end of the
		/// x axis.
		/// </summary>
		private void m_PlotSpectrum(PictureBox picBox, Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,picBox.Width,picBox.Height ); 
			g.SetClip(rect);
			g.Clear(Color.Black);

			// calc width
			int fontHeight;
			int x0;
			int y0;
			int xsize;
			int ysize;
			{
				SizeF size1 = g.MeasureString("0.0001%",this.Font);
				fontHeight = (int)size1.Height;
				x0 = 60;
				y0 = margin_y+fontHeight;
				xsize = picBox.Width-(margin_x*2)-50;
				ysize = picBox.Height-(margin_y*2)-(fontHeight*1)-fontHeight;
			}

			// Grid component
			int i_x0 = x0;
			int i_y0 = y0;
			int i_y1 = i_y0+ysize-1;
			int num_grid_x = 10;
			double grid_gap_x = ((double)xsize/(double)num_grid_x);
			for(int i=0;i<=num_grid_x;i++)
			{
				int px = i_x0 + (int)(i*grid_gap_x);
				g.DrawLine(Pens.Gray,px,i_y0+ysize-1,px,i_y0);
			}

			String drawStr = "Span - Hz";
			// Cleared first, so an entry without a spectrum draws none instead of the previous one.
			m_spectrumPlot = null;
			try
			{
				// An entry is accepted when FD_Span is set; the curve itself comes from FD_Power,
				// and if that is null the paint ends at the return below.
				if(m_PLOT_DATA != null && m_PLOT_DATA[currentWFM] != null && m_PLOT_DATA[currentWFM][0] != null && m_PLOT_DATA[currentWFM][0].FD_Span != null)
				{
					m_spectrumPlot = m_PLOT_DATA[currentWFM][0].FD_Power;
					drawStr = "Span " + m_PLOT_DATA[currentWFM][0].FD_Span;
				}
			}
			catch
			{
				m_spectrumPlot = null;
			}
			g.DrawString(drawStr,this.Font,Brushes.White,i_x0+xsize-(int)g.MeasureString(drawStr,this.Font).Width,i_y1+4);

			double i_grid_gap_y = ysize/6.0;
			// The spectrum axis is labelled from -120 dB to 0 dB in 20 dB steps, the same bounds
			// that are passed to calculateXY below.
			String[] i_str_part = {"-120 dB","-100 dB" , "-80 dB","-60 dB","-40 dB","-20 dB","0 dB"};
			int i_titleWidthMax  = 0;
			for(int i=0;i<=6;i++)
			{
				int y1 = y0+ysize-1;
				int py = y1 - (int)(i*i_grid_gap_y);
				g.DrawLine(Pens.Gray,x0           ,py     ,x0+xsize-1,py     );
				i_titleWidthMax  = (int)(g.MeasureString(i_str_part[i],this.Font).Width);
				g.DrawString(i_str_part[i],this.Font,Brushes.White,i_x0-i_titleWidthMax,py-fontHeight/2);
			}

			{
				int lx0 = i_x0;
				g.DrawString("Spectrum",this.Font,Brushes.Green,lx0,10);
			}

			// Draw Waveform from here.
			try
			{
				if(	m_spectrumPlot == null)
				{
					return;
				}
			}catch{return;}
			Point[] di = calculateXY(m_spectrumPlot,i_x0,i_y1,xsize,ysize,m_MaxValue,m_SpectrumMinValue);
			if(di != null) g.DrawLines(Pens.Green,di);

			return;
		}

		internal Complex[] WaveformData
		{ 
			get
			{
				return m_wave;
			}
			set
			{
				m_wave = value;
			}
		}

		/// <summary>
		/// Write-only; each assignment, including null, rebuilds the waveform menu and repaints,
		/// while changes made inside an array that is already assigned show only on the next
		/// repaint.
		/// </summary>
		public Component.WaveformPlotData[][] PLOT_DATA
		{ 
			set
			{
				m_PLOT_DATA = value;
				this.m_CreateWaveformList();
			}
		}

		private void m_PlotIandQ(PictureBox picBox, Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,picBox.Width,picBox.Height ); 
			g.SetClip(rect);
			g.Clear(Color.Black);

			// calc width
			int fontHeight;
			int x0;
			int y0;
			int xsize;
			int ysize;
			{
				SizeF size1 = g.MeasureString("0.0001%",this.Font);
				fontHeight = (int)size1.Height;
				x0 = 60;
				y0 = margin_y+fontHeight;
				xsize = picBox.Width-(margin_x*2)-50;
				ysize = picBox.Height-(margin_y*2)-(fontHeight*2)-fontHeight;
			}

			int i_x0 = x0;
			int i_y0 = y0;
			int yhalfsize = ysize/2;
			int q_y0h = i_y0+ysize-1+fontHeight;
			int i_y0h = q_y0h-yhalfsize-fontHeight;

			// Grid component
			int num_grid_x = 10;
			double grid_gap_x = ((double)xsize/(double)num_grid_x);
			for(int i=0;i<=num_grid_x;i++)
			{
				int px = i_x0 + (int)(i*grid_gap_x);
				g.DrawLine(Pens.Gray,px,i_y0h,px,i_y0h-yhalfsize);
				g.DrawLine(Pens.Gray,px,q_y0h,px,q_y0h-yhalfsize);
			}

			g.DrawString("0",this.Font,Brushes.White,i_x0,q_y0h+4);
			String drawStr = "max";
			try
			{
				if(m_PLOT_DATA != null && m_PLOT_DATA[currentWFM] != null && m_PLOT_DATA[currentWFM][0] != null && m_PLOT_DATA[currentWFM][0].TD_X_Max != null)
				{
					drawStr = m_PLOT_DATA[currentWFM][0].TD_X_Max;
				}
			}catch{}
			g.DrawString(drawStr,this.Font,Brushes.White,i_x0+xsize-(int)g.MeasureString(drawStr,this.Font).Width,q_y0h+4);

			// Each pane has two intervals, so with yhalfsize 117 the lines for -1, 0 and 1 sit 0,
			// 58 and 117 pixels above the pane bottom.
			double i_grid_gap_y = yhalfsize/2.0;
			String[] i_str_part = {"-1" , "0" , "1"};
			int i_titleWidthMax  = 0;
			for(int i=0;i<=2;i++)
			{
				int py = i_y0h - (int)(i*i_grid_gap_y);
				int qy = q_y0h - (int)(i*i_grid_gap_y);
				
				g.DrawLine(Pens.Gray,x0           ,py     ,x0+xsize-1,py     );
				g.DrawLine(Pens.Gray,x0           ,qy     ,x0+xsize-1,qy     );
				i_titleWidthMax  = (int)(g.MeasureString(i_str_part[i],this.Font).Width);
				g.DrawString(i_str_part[i],this.Font,Brushes.White,i_x0-i_titleWidthMax,py-fontHeight/2);
				g.DrawString(i_str_part[i],this.Font,Brushes.White,i_x0-i_titleWidthMax,qy-fontHeight/2);
			}
			String strQQQ = "QQQQ";
			int lx0 = i_x0-(int)g.MeasureString(strQQQ,this.Font).Width;
			g.DrawString("I",this.Font,Brushes.Blue,lx0,i_y0h-yhalfsize/2-fontHeight/2);
			g.DrawString("Q",this.Font,Brushes.Salmon,lx0,q_y0h-yhalfsize/2-fontHeight/2);

			// Draw Waveform from here.
			// I
			try
			{
				if(	m_PLOT_DATA == null || m_PLOT_DATA[currentWFM] == null || m_PLOT_DATA[currentWFM][0] == null || m_PLOT_DATA[currentWFM][0].TD_I_Signal == null)
				{
					return;
				}
			}catch{return;}
			// Each signal gets its own pane bottom and yhalfsize as its height, with bounds 1 and
			// -1 passed in the same order as the power plot's top and bottom values.
			Point[] di = calculateXY(m_PLOT_DATA[currentWFM][0].TD_I_Signal,i_x0,i_y0h,xsize,yhalfsize,1,-1);
			if(di != null) g.DrawLines(Pens.Blue,di);

			Point[] dq = calculateXY(m_PLOT_DATA[currentWFM][0].TD_Q_Signal,i_x0,q_y0h,xsize,yhalfsize,1,-1);
			if(dq != null) g.DrawLines(Pens.Salmon,dq);

			return;
		}
		private void m_PlotIorQ(PictureBox picBox, Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,picBox.Width,picBox.Height ); 
			g.SetClip(rect);
			g.Clear(Color.Black);

			// calc width
			int fontHeight;
			int x0;
			int y0;
			int xsize;
			int ysize;
			{
				SizeF size1 = g.MeasureString("0.0001%",this.Font);
				fontHeight = (int)size1.Height;
				x0 = 60;
				y0 = margin_y+fontHeight;
				xsize = picBox.Width-(margin_x*2)-50;
				ysize = picBox.Height-(margin_y*2)-(fontHeight*1)-fontHeight;
			}

			// Grid component
			int i_x0 = x0;
			int i_y0 = y0;
			int i_y1 = i_y0+ysize-1;
			int num_grid_x = 10;
			double grid_gap_x = ((double)xsize/(double)num_grid_x);
			for(int i=0;i<=num_grid_x;i++)
			{
				int px = i_x0 + (int)(i*grid_gap_x);
				g.DrawLine(Pens.Gray,px,i_y0+ysize-1,px,i_y0);
			}

			g.DrawString("0",this.Font,Brushes.White,i_x0,i_y1+4);
			String drawStr = "max";
			try
			{
				if(m_PLOT_DATA != null && m_PLOT_DATA[currentWFM] != null && m_PLOT_DATA[currentWFM][0] != null && m_PLOT_DATA[currentWFM][0].TD_X_Max != null)
				{
					drawStr = m_PLOT_DATA[currentWFM][0].TD_X_Max;
				}
			}catch{}
			g.DrawString(drawStr,this.Font,Brushes.White,i_x0+xsize-(int)g.MeasureString(drawStr,this.Font).Width,i_y1+4);

			// Four intervals, e.g. ysize 247 gives a gap of 61.75, so the 0 line (i=2) sits at
			// 269-123 = 146.
			double i_grid_gap_y = ysize/4.0;
			String[] i_str_part = {"-1" , "-0.5" , "0" , "+0.5" , "+1"};
			int i_titleWidthMax  = 0;
			for(int i=0;i<=4;i++)
			{
				int py = i_y1 - (int)(i*i_grid_gap_y);
				g.DrawLine(Pens.Gray,x0           ,py     ,x0+xsize-1,py     );
				i_titleWidthMax  = (int)(g.MeasureString(i_str_part[i],this.Font).Width);
				g.DrawString(i_str_part[i],this.Font,Brushes.White,i_x0-i_titleWidthMax,py-fontHeight/2);
			}

			{
				int lx0 = i_x0;
				g.DrawString("I",this.Font,Brushes.Blue,lx0,10);
				// Each title piece starts where the measured width of the text before it ends, so
				// the three colours read as one word.
				g.DrawString("+",this.Font,Brushes.Green,lx0+(int)g.MeasureString("I",this.Font).Width,10);
				g.DrawString("Q",this.Font,Brushes.Salmon,lx0+(int)g.MeasureString("I+",this.Font).Width,10);
			}

			// Draw Waveform from here.
			// I
			try
			{
				if(	m_PLOT_DATA == null || m_PLOT_DATA[currentWFM] == null || m_PLOT_DATA[currentWFM][0] == null || m_PLOT_DATA[currentWFM][0].TD_I_Signal == null)
				{
					return;
				}
			}catch{return;}
			Point[] di = calculateXY(m_PLOT_DATA[currentWFM][0].TD_I_Signal,i_x0,i_y1,xsize,ysize,1,-1);
			if(di != null) g.DrawLines(Pens.Blue,di);

			Point[] dq = calculateXY(m_PLOT_DATA[currentWFM][0].TD_Q_Signal,i_x0,i_y1,xsize,ysize,1,-1);
			if(dq != null) g.DrawLines(Pens.Salmon,dq);

			return;
		}

		/// <summary>
		/// Repaints the plot after the splitter moves; the splitter itself is docked at the top, is
		/// one pixel high and is disabled.
		/// </summary>
		private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			m_PlotPictureBox.Refresh();
		}
	}
}
