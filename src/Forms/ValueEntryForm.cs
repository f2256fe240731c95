/*
 * Modal value-entry dialog around a NumericControlBase that the caller supplies through
 * NumericControlBox before showing. Load adds that control at the top, sizes it and gives it the
 * first tab stop, and Activated refocuses it. OK has the control validate its text, then closes
 * with the button's DialogResult. Comments sets the label under the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	/// <summary>
	/// Summary description for ValueEntryForm.
	/// </summary>
	public class ValueEntryForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_OK_Button;
		private System.Windows.Forms.Button m_Cancel_Button;
		private System.Windows.Forms.Label m_CommnetLabel;
		private NumericControlBase m_numericControl;

		private System.ComponentModel.Container components = null;

		public ValueEntryForm()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ValueEntryForm));
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_Cancel_Button = new System.Windows.Forms.Button();
			this.m_CommnetLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(164, 112);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size(80, 24);
			this.m_OK_Button.TabIndex = 1;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.m_OK_Button_Click);
			// 
			// m_Cancel_Button
			// 
			this.m_Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Cancel_Button.Location = new System.Drawing.Point(252, 112);
			this.m_Cancel_Button.Name = "m_Cancel_Button";
			this.m_Cancel_Button.Size = new System.Drawing.Size(80, 24);
			this.m_Cancel_Button.TabIndex = 2;
			this.m_Cancel_Button.Text = "Cancel";
			this.m_Cancel_Button.Click += new System.EventHandler(this.m_Cancel_Button_Click);
			// 
			// m_CommnetLabel
			// 
			this.m_CommnetLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_CommnetLabel.Location = new System.Drawing.Point(8, 52);
			this.m_CommnetLabel.Name = "m_CommnetLabel";
			this.m_CommnetLabel.Size = new System.Drawing.Size(324, 52);
			this.m_CommnetLabel.TabIndex = 3;
			// 
			// ValueEntryForm
			// 
			this.AcceptButton = this.m_OK_Button;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.m_Cancel_Button;
			this.ClientSize = new System.Drawing.Size(338, 143);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_CommnetLabel,
																		  this.m_Cancel_Button,
																		  this.m_OK_Button});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ValueEntryForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter Value";
			this.Load += new System.EventHandler(this.ValueEntryForm_Load);
			this.Activated += new System.EventHandler(this.ValueEntryForm_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		private void ValueEntryForm_Load(object sender, System.EventArgs e)
		{
			if(m_numericControl!=null)
			{
				// Turning AutoSize off keeps the fixed 324 by 32 size set below.
				m_numericControl.AutoSize = false;
				// Added here rather than in InitializeComponent because the control is only
				// supplied after construction.
				Controls.Add(m_numericControl);

				m_numericControl.Location = new System.Drawing.Point(8,16);
				m_numericControl.Name = "NumericControl";
				m_numericControl.Size = new System.Drawing.Size(324,32);
				m_numericControl.TabIndex = 0;	
				m_numericControl.Text = "";

				m_Cancel_Button.Visible = true;
			}
			// The buttons' own DialogResult and the close box give the result.
			// This runs outside the null check, so NumericControlBox must be set before the form
			// is shown.
			m_numericControl.Focus();
		}

		private void m_OK_Button_Click(object sender, System.EventArgs e)
		{
			m_numericControl.ValidateText();
			Close();
		}

		private void m_Cancel_Button_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ValueEntryForm_Activated(object sender, System.EventArgs e)
		{
			// Like Load, activation uses the control unchecked, so NumericControlBox must stay set
			// while the dialog is open.
			m_numericControl.Focus();
		}

		/// <summary>
		/// Load runs once, so a control assigned after the form is shown is never added to it.
		/// </summary>
		public NumericControlBase NumericControlBox
		{
			get
			{
				return m_numericControl;
			}
			set
			{
				m_numericControl = value;
			}

		}
		public string Comments
		{
			get
			{
				return m_CommnetLabel.Text;
			}
			set
			{
				m_CommnetLabel.Text = value;
			}
		}
		
	}
}
