/*
 * Borderless, topmost splash window centered on screen, showing a picture with a bold text label
 * over it that BannerText replaces.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

namespace SignalStudio.Forms
{
	/// <summary>
	/// Summary description for SplashWindows.
	/// </summary>
	public class SplashWindows : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label m_ContentsLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SplashWindows()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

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

		public string BannerText
		{
			get
			{
				return m_ContentsLabel.Text;
			}
			set
			{
				m_ContentsLabel.Text = value;
				// Refresh repaints at once rather than waiting for the message loop, so new text
				// shows even while the UI thread is busy.
				this.Refresh();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashWindows));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_ContentsLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(432, 300);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// m_ContentsLabel
			// 
			this.m_ContentsLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ContentsLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_ContentsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_ContentsLabel.Image")));
			this.m_ContentsLabel.Location = new System.Drawing.Point(158, 90);
			this.m_ContentsLabel.Name = "m_ContentsLabel";
			this.m_ContentsLabel.Size = new System.Drawing.Size(260, 92);
			this.m_ContentsLabel.TabIndex = 7;
			this.m_ContentsLabel.Text = "Cdma 1X EV - DO Forward";
			// 
			// SplashWindows
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 272);
			this.ControlBox = false;
			this.Controls.Add(this.m_ContentsLabel);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashWindows";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashWindows";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.SplashWindows_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void SplashWindows_Load(object sender, System.EventArgs e)
		{
		}
	
		/// <summary>
		/// Matches the System.Timers.Timer Elapsed signature and closes the splash window.
		/// </summary>
		private void OnTimedEvent(Object source, ElapsedEventArgs e)
		{
			Close();
		}				

	}
}
