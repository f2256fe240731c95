/*
 * Modal pick-one dialog: the caller fills the list through the constructor or SelectionList, and
 * both select the first entry. Comments sets the prompt, and the caller reads SelectedIndex once
 * the dialog closes. OK closes with the button's DialogResult, and Escape closes through
 * ProcessDialogKey.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	/// <summary>
	/// Summary description for ListSelectionForm.
	/// </summary>
	public class ListSelectionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_OK_Button;
		private System.Windows.Forms.Button m_Cancel_Button;
		private System.Windows.Forms.Label m_CommnetLabel;
		private System.Windows.Forms.ListBox m_ListBox;

		private string[] m_list;

		private System.ComponentModel.Container components = null;

		public ListSelectionForm()
		{
			InitializeComponent();

			m_list = null;
			this.DialogResult = DialogResult.Cancel;
			// Cancel stays hidden, so Escape is the usual way to dismiss without choosing; a hidden
			// button can't be clicked, so ProcessDialogKey closes on Escape.
			m_Cancel_Button.Visible = false;
		}

		/// <summary>
		/// The array needs at least one string: setting SelectedIndex to 0 on an empty list box
		/// throws ArgumentOutOfRangeException, and a null array makes AddRange throw.
		/// </summary>
		public ListSelectionForm(string[] list) : this()
		{
			m_list = list;
			m_ListBox.Items.AddRange(m_list);
			m_ListBox.SelectedIndex = 0;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ListSelectionForm));
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_Cancel_Button = new System.Windows.Forms.Button();
			this.m_CommnetLabel = new System.Windows.Forms.Label();
			this.m_ListBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(124, 232);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size(80, 28);
			this.m_OK_Button.TabIndex = 1;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.m_OK_Button_Click);
			// 
			// m_Cancel_Button
			// 
			this.m_Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Cancel_Button.Location = new System.Drawing.Point(252, 232);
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
			this.m_CommnetLabel.Location = new System.Drawing.Point(8, 4);
			this.m_CommnetLabel.Name = "m_CommnetLabel";
			this.m_CommnetLabel.Size = new System.Drawing.Size(324, 61);
			this.m_CommnetLabel.TabIndex = 3;
			// 
			// m_ListBox
			// 
			this.m_ListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ListBox.ItemHeight = 16;
			this.m_ListBox.Location = new System.Drawing.Point(4, 76);
			this.m_ListBox.Name = "m_ListBox";
			this.m_ListBox.Size = new System.Drawing.Size(328, 132);
			this.m_ListBox.TabIndex = 4;
			// 
			// ListSelectionForm
			// 
			this.AcceptButton = this.m_OK_Button;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_Cancel_Button;
			this.ClientSize = new System.Drawing.Size(338, 267);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_ListBox,
																		  this.m_CommnetLabel,
																		  this.m_Cancel_Button,
																		  this.m_OK_Button});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ListSelectionForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Selection";
			this.ResumeLayout(false);

		}
		#endregion

		public string[] SelectionList
		{
			set
			{
				// Items are appended to any already listed, so using both the constructor and this
				// setter shows both arrays, and the first item is selected again.
				m_list = value;
				m_ListBox.Items.AddRange(m_list);
				m_ListBox.SelectedIndex = 0;
			}
		}
		public int SelectedIndex
		{
			get
			{
				return m_ListBox.SelectedIndex;
			}
		}

		private void m_OK_Button_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void m_Cancel_Button_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Returning true marks Escape as handled, so the base class does not process it again.
			if (keyData == Keys.Escape) { Close(); return true; }
			return base.ProcessDialogKey(keyData);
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
