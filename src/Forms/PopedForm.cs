/*
 * Dialog that hosts a caller-supplied UserControl in a fill panel above a bottom Close button. The
 * button is both AcceptButton and CancelButton with DialogResult Cancel, so Enter, Escape or a
 * click all close the dialog with Cancel. Content arrives only through the write-only UserPanel
 * setter.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	public class PopedForm : System.Windows.Forms.Form
	{
        private Panel m_B_Panel;
        private Button m_Close_Button;
        private Splitter splitter1;
        private Panel m_T_Panel;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PopedForm()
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PopedForm));
            this.m_B_Panel = new System.Windows.Forms.Panel();
            this.m_Close_Button = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.m_T_Panel = new System.Windows.Forms.Panel();
            this.m_B_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_B_Panel
            // 
            this.m_B_Panel.Controls.Add(this.m_Close_Button);
            this.m_B_Panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_B_Panel.Location = new System.Drawing.Point(0, 438);
            this.m_B_Panel.Name = "m_B_Panel";
            this.m_B_Panel.Size = new System.Drawing.Size(672, 32);
            this.m_B_Panel.TabIndex = 0;
            // 
            // m_Close_Button
            // 
            this.m_Close_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Close_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_Close_Button.Location = new System.Drawing.Point(580, 4);
            this.m_Close_Button.Name = "m_Close_Button";
            this.m_Close_Button.Size = new System.Drawing.Size(88, 24);
            this.m_Close_Button.TabIndex = 0;
            this.m_Close_Button.Text = "Close";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 434);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(672, 4);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // m_T_Panel
            // 
            this.m_T_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_T_Panel.Location = new System.Drawing.Point(0, 0);
            this.m_T_Panel.Name = "m_T_Panel";
            this.m_T_Panel.Size = new System.Drawing.Size(672, 434);
            this.m_T_Panel.TabIndex = 2;
            // 
            // PopedForm
            // 
            this.AcceptButton = this.m_Close_Button;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_Close_Button;
            this.ClientSize = new System.Drawing.Size(672, 470);
            this.Controls.Add(this.m_T_Panel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.m_B_Panel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "PopedForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Parameter Dialog";
            this.m_B_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region ~UserPanel
        public UserControl UserPanel {
            set {
                // Each assignment adds another control to the panel rather than replacing the
                // previous one.
                m_T_Panel.Controls.Add( value );
                value.Dock = DockStyle.Fill;
            }
        }
		#endregion
	}
}
