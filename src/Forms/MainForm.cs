/*
 * Main application window: the constructor hands itself and its status bar, menu, toolbar and
 * content panel to the supplied baseApp, then calls InitializeApplication and
 * InitializeApplicationSettlement in that order. CheckParamState opens or closes a side
 * CheckParamsForm placed at the main window's right edge. While that window exists,
 * MaximizedBounds is narrowed by its width, and Move and Resize keep the side window tracking the
 * main one. Its Closed handler restores full bounds, and m_KeepTrackParameterStatusWindow carries
 * its KeepTrack setting over to the next side window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList m_ToolBarButtonImageList;
		private System.Windows.Forms.MainMenu m_MainMenu;
		private System.Windows.Forms.Panel m_MainPanel;
		private System.Windows.Forms.ToolBar m_MainToolBar;
		private System.Windows.Forms.Splitter m_H_Splitter;
		private System.Windows.Forms.StatusBar m_StatusBar;
		private CheckParamsForm m_CheckParamsForm;


		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Copied from the side window when it closes and applied to the next one; starts true.
		/// </summary>
		private bool m_KeepTrackParameterStatusWindow = true;
		
		public MainForm(SignalStudio.Component.baseApp app)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.ControlBox = true;

			// These are set before the initialization calls below, which run after
			// InitializeComponent so the controls already exist.
			app.mainForm	= this;
			app.statusBar	= m_StatusBar;
			app.mainMenu	= m_MainMenu;
			app.mainToolBar = m_MainToolBar;
			app.appPanel	= m_MainPanel;


			// Let user to make some initializtion before windows message loop
			app.InitializeApplication();


			app.InitializeApplicationSettlement();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.m_StatusBar = new System.Windows.Forms.StatusBar();
			this.m_MainToolBar = new System.Windows.Forms.ToolBar();
			this.m_ToolBarButtonImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_H_Splitter = new System.Windows.Forms.Splitter();
			this.m_MainMenu = new System.Windows.Forms.MainMenu();
			this.m_MainPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// m_StatusBar
			// 
			this.m_StatusBar.Location = new System.Drawing.Point(0, 501);
			this.m_StatusBar.Name = "m_StatusBar";
			this.m_StatusBar.Size = new System.Drawing.Size(772, 22);
			this.m_StatusBar.TabIndex = 0;
			this.m_StatusBar.Text = "Initializing";
			// 
			// m_MainToolBar
			// 
			this.m_MainToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.m_MainToolBar.DropDownArrows = true;
			this.m_MainToolBar.ImageList = this.m_ToolBarButtonImageList;
			this.m_MainToolBar.Location = new System.Drawing.Point(0, 0);
			this.m_MainToolBar.Name = "m_MainToolBar";
			this.m_MainToolBar.ShowToolTips = true;
			this.m_MainToolBar.Size = new System.Drawing.Size(772, 28);
			this.m_MainToolBar.TabIndex = 1;
			this.m_MainToolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			// 
			// m_ToolBarButtonImageList
			// 
			this.m_ToolBarButtonImageList.ImageSize = new System.Drawing.Size(15, 15);
			this.m_ToolBarButtonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ToolBarButtonImageList.ImageStream")));
			this.m_ToolBarButtonImageList.TransparentColor = System.Drawing.Color.White;
			// 
			// m_H_Splitter
			// 
			this.m_H_Splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_H_Splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_H_Splitter.Enabled = false;
			this.m_H_Splitter.Location = new System.Drawing.Point(0, 28);
			this.m_H_Splitter.Name = "m_H_Splitter";
			this.m_H_Splitter.Size = new System.Drawing.Size(772, 4);
			this.m_H_Splitter.TabIndex = 2;
			this.m_H_Splitter.TabStop = false;
			// 
			// m_MainPanel
			// 
			this.m_MainPanel.AutoScroll = true;
			this.m_MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_MainPanel.Location = new System.Drawing.Point(0, 32);
			this.m_MainPanel.Name = "m_MainPanel";
			this.m_MainPanel.Size = new System.Drawing.Size(772, 469);
			this.m_MainPanel.TabIndex = 3;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(772, 523);
			this.Controls.Add(this.m_MainPanel);
			this.Controls.Add(this.m_H_Splitter);
			this.Controls.Add(this.m_MainToolBar);
			this.Controls.Add(this.m_StatusBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.m_MainMenu;
			this.MinimumSize = new System.Drawing.Size(400, 400);
			this.Name = "MainForm";
			this.Text = "Agilent Signal Studio for";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.Move += new System.EventHandler(this.MainForm_Move);
			this.ResumeLayout(false);

		}
		#endregion

		public SignalStudio.Forms.CheckParamsForm checkParamsForm
		{
			get
			{
				return m_CheckParamsForm;
			}
			set
			{
				m_CheckParamsForm = value;
			}

		}

		public bool CheckParamState {
			
			set {
				
				if(value)
				{
					if(m_CheckParamsForm == null)
					{
						// Created from the main window's right edge, top and height; Closed is
						// hooked only here, so a window assigned through checkParamsForm is not
						// hooked.
						m_CheckParamsForm = new CheckParamsForm(Right,Top,Height);
						m_CheckParamsForm.Closed += new System.EventHandler(m_CheckParamsForm_Closed);
					}

					m_CheckParamsForm.Show();

					m_CheckParamsForm.BringToFront();

					m_CheckParamsForm.KeepTrack = m_KeepTrackParameterStatusWindow;

					if(this.WindowState == FormWindowState.Maximized)
					{
						m_CheckParamsForm.TopMost = true;
					}
					else
					{
						m_CheckParamsForm.TopMost = false;
					}
				
					// Show and BringToFront activate the side window, so focus is handed back to
					// the main window.
					this.Focus();

					// Set Maximum Bounds
					MaximizedBounds = new Rectangle(0, 0, SystemInformation.WorkingArea.Width-m_GetStatusFormWidth(), SystemInformation.MaxWindowTrackSize.Height);

					// A maximized window keeps its old size, so dropping to Normal and back
					// applies the new bounds: with a 1280-pixel working area and a 250-pixel side
					// window, it re-maximizes 1030 wide.
					if(this.WindowState == FormWindowState.Maximized)
					{
					
						this.WindowState = FormWindowState.Normal;
						this.WindowState = FormWindowState.Maximized;
					}
				}
				else
				{
					if(m_CheckParamsForm!=null)
					{
						// Close raises Closed, whose handler saves KeepTrack, clears the field and
						// restores full bounds.
						m_CheckParamsForm.Close();
						m_CheckParamsForm = null;
					}
				}
			} 
		}
		
		private void m_CheckParamsForm_Closed(object sender, System.EventArgs e)
		{
			m_KeepTrackParameterStatusWindow = m_CheckParamsForm.KeepTrack;
			// Cleared so that showing it again creates a new window and the bounds below hold.
			m_CheckParamsForm = null;

			// Reset Maximum Bounds
			MaximizedBounds = new Rectangle(0, 0, SystemInformation.WorkingArea.Width, SystemInformation.WorkingArea.Height);

			if(this.WindowState == FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
				this.WindowState = FormWindowState.Maximized;
			}
		}
		
		/// <summary>
		/// Zero without a side window, so the bounds then span the full working width.
		/// </summary>
		private int m_GetStatusFormWidth()
		{
			if(m_CheckParamsForm != null)
				return m_CheckParamsForm.Width;
			else
				return 0;
		}
		
		private void m_TrackingParameterCheckWindow(int x, int y, int h, bool maximizedParent)
		{
			if(m_CheckParamsForm != null)
			{
				if(maximizedParent)
				{
					m_CheckParamsForm.TopMost = true;
					
				}
				else
				{
					m_CheckParamsForm.TopMost = false;
				}
					
				m_CheckParamsForm.TrackWindow(x,y,h);
			}
		}		

		/// <summary>
		/// Move narrows the bounds and repositions the side window only when one exists; unlike
		/// Resize, it leaves the bounds alone otherwise.
		/// </summary>
		private void MainForm_Move(object sender, System.EventArgs e)
		{
			if(m_CheckParamsForm != null)
			{
				// Set Maximum Bounds
				MaximizedBounds = new Rectangle(0, 0, SystemInformation.WorkingArea.Width-m_GetStatusFormWidth(), SystemInformation.MaxWindowTrackSize.Height);

				m_TrackingParameterCheckWindow(Right,Top,Height, this.WindowState == FormWindowState.Maximized);

				this.Focus();
			}
		}

		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			if(m_CheckParamsForm != null)
			{
				// Set Maximum Bounds
				MaximizedBounds = new Rectangle(0, 0, SystemInformation.WorkingArea.Width-m_GetStatusFormWidth(), SystemInformation.MaxWindowTrackSize.Height);

				m_TrackingParameterCheckWindow(Right,Top,Height, this.WindowState == FormWindowState.Maximized);

				this.Focus();
			}
			else
			{
				// Set Maximum Bounds
				MaximizedBounds = new Rectangle(0, 0, SystemInformation.WorkingArea.Width, SystemInformation.WorkingArea.Height);
			}

		}
	}
}
