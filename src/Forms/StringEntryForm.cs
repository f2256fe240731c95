/*
 * Modal text-entry dialog: Comments sets the prompt label, and ReulstString presets and reads the
 * text box. OK and Cancel each set DialogResult and close, and each activation puts focus back in
 * the text box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	/// <summary>
	/// Summary description for StringEntryform.
	/// </summary>
	public class StringEntryForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_OK_Button;
		private System.Windows.Forms.Button m_Cancel_Button;
		private System.Windows.Forms.Label m_CommnetLabel;
		private System.Windows.Forms.TextBox m_TextBox;

		private System.ComponentModel.Container components = null;

		public StringEntryForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.DialogResult = DialogResult.Cancel;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StringEntryForm));
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_Cancel_Button = new System.Windows.Forms.Button();
			this.m_CommnetLabel = new System.Windows.Forms.Label();
			this.m_TextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(160, 116);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size(80, 28);
			this.m_OK_Button.TabIndex = 1;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.m_OK_Button_Click);
			// 
			// m_Cancel_Button
			// 
			this.m_Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Cancel_Button.Location = new System.Drawing.Point(244, 116);
			this.m_Cancel_Button.Name = "m_Cancel_Button";
			this.m_Cancel_Button.Size = new System.Drawing.Size(80, 28);
			this.m_Cancel_Button.TabIndex = 2;
			this.m_Cancel_Button.Text = "Cancel";
			this.m_Cancel_Button.Click += new System.EventHandler(this.m_Cancel_Button_Click);
			// 
			// m_CommnetLabel
			// 
			this.m_CommnetLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_CommnetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_CommnetLabel.Location = new System.Drawing.Point(4, 0);
			this.m_CommnetLabel.Name = "m_CommnetLabel";
			this.m_CommnetLabel.Size = new System.Drawing.Size(324, 61);
			this.m_CommnetLabel.TabIndex = 3;
			// 
			// m_TextBox
			// 
			this.m_TextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_TextBox.Location = new System.Drawing.Point(4, 72);
			this.m_TextBox.Name = "m_TextBox";
			this.m_TextBox.Size = new System.Drawing.Size(324, 26);
			this.m_TextBox.TabIndex = 4;
			this.m_TextBox.Text = "";
			// 
			// StringEntryForm
			// 
			this.AcceptButton = this.m_OK_Button;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_Cancel_Button;
			this.ClientSize = new System.Drawing.Size(330, 151);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_TextBox,
																		  this.m_CommnetLabel,
																		  this.m_Cancel_Button,
																		  this.m_OK_Button});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StringEntryForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter Name";
			this.Activated += new System.EventHandler(this.StringEntryForm_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		private void m_OK_Button_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close gives the caller OK whether the form was shown
			// with ShowDialog or Show.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void m_Cancel_Button_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void StringEntryForm_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation, so returning to the dialog puts the caret back in the text
			// box.
			m_TextBox.Focus();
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
		/// <summary>
		/// Set before showing to prefill the entry; read afterwards for what the user typed.
		/// </summary>
		public string ReulstString
		{
			get
			{
				return m_TextBox.Text; 
			}
			set
			{
				m_TextBox.Text = value;
			}

		}

		
	}
}
