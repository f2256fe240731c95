/*
 * Implements a modal dialog that lets the user choose a DataSource's type: one of sixteen fixed
 * 4-bit patterns, PN9, PN15, or a user-defined bit string. The constructor that takes a DataSource
 * copies its current type and, for USER, its bit data into the dialog. The OK button writes the
 * chosen type back into that same object, plus a DataBitArray built from the text for USER. The
 * editor text is filtered to '0'/'1' characters and capped at 65536 bits, with the noCheck flag
 * stopping the TextChanged handler from re-filtering its own updates. PN insertion, file import
 * and file export all read or write the editor text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SignalStudio.IO;

namespace	SignalStudio.Component
{
	public class	DataSourceEditorControl : System.Windows.Forms.Form
	{
		/// <summary>
		/// Upper limit on the number of bits kept in the editor, the insert-length spinner and the
		/// import buffers.
		/// </summary>
		private const int m_MaxLength = 65536;
        /// <summary>
        /// Position of the USER button in m_fb; the editor group box is enabled only while this
        /// button is checked.
        /// </summary>
        private const int USER_EDITOR_INDEX = 18;
		private System.Windows.Forms.Button m_ok_Button;
		private System.Windows.Forms.Button m_Cancel_Button;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox m_USER_DATA_EDIR_GroupBox;
		private System.Windows.Forms.RichTextBox m_USER_DATE_EDIT_TextBox;
		private System.Windows.Forms.Button m_InsertPN9_Button;
		private System.Windows.Forms.Button m_InsertPN15_Button;
		private System.Windows.Forms.Button m_Clear_Button;
		private System.Windows.Forms.Label   m_TotalPoints_Label;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button m_Import_Button;
		private System.Windows.Forms.Button m_Export_Button;
		private System.Windows.Forms.ImageList	m_ImageList;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown m_numUD_InsLen;
		/// <summary>
		/// Static, so the last insert length chosen carries over to every later instance of the
		/// dialog in the same process.
		/// </summary>
		private static int m_trancateLength=0;
		private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.Panel m_Top_Panel;
        private System.Windows.Forms.Panel m_Bottom_Panel;
        private System.Windows.Forms.Splitter m_Top_Splitter;
        private System.Windows.Forms.Splitter m_Bottom_Splitter;
        private System.Windows.Forms.Panel m_Middle_Panel;
        private System.Windows.Forms.Panel m_MR_Panel;
        private System.Windows.Forms.Splitter m_MV_Splitter;
        private System.Windows.Forms.Panel m_ML_Panel;
        private System.Windows.Forms.Panel m_MLT_Panel;
        private System.Windows.Forms.Panel m_MLB_Panel;
        private IContainer components;
		/// <summary>
		/// When true, TextChanged skips the 0/1 filter and only refreshes the bit count.
		/// </summary>
		private bool noCheck = false;

		/// <summary>
		/// Pending selection, set by the radio buttons; it is copied into m_src only when OK is
		/// pressed.
		/// </summary>
		private DataSource.Type m_type;
		private DataSource		m_src;
		/// <summary>
		/// The nineteen type buttons; each Tag holds the DataSource.Type that it selects.
		/// </summary>
		private System.Windows.Forms.RadioButton[]	m_fb;

		private System.Windows.Forms.OpenFileDialog	m_SetupLoadDialog;
		private System.Windows.Forms.SaveFileDialog	m_SetupSaveDialog;

		public	DataSourceEditorControl()
		{
			InitializeComponent();
			// The box accepts up to twice the bit limit, while the TextChanged filter and
			// updateTotalUserDataLength keep at most 65536 characters; these values replace the
			// designer's 81920 and 470016.
			m_USER_DATE_EDIT_TextBox.MaxLength = m_MaxLength*2;
			m_numUD_InsLen.Maximum			   = m_MaxLength;
			m_numUD_InsLen.Value			   = m_trancateLength;
			m_InitializeDialogs();
			m_CreateTypeRadioButtons();
			this.DialogResult = DialogResult.OK;
			updateTotalUserDataLength();
		}


		/// <summary>
		/// Requires a non-null src, because both OK and UpdateCheckedButton read from and write to
		/// it.
		/// </summary>
		public	DataSourceEditorControl( DataSource src) : this()
		{
			m_src = src;
			// Seeding m_type means that pressing OK without touching the buttons keeps the
			// source's current type.
			m_type = m_src.Value;

			// Any failure while reading the user bits is swallowed, which leaves the editor empty.
			try
			{
				if( m_src.Value == DataSource.Type.USER )
				{
					Cursor.Current = Cursors.WaitCursor;
					m_USER_DATE_EDIT_TextBox.Text = readDataBitSource( m_src.UserBitData );
					Cursor.Current = Cursors.Default;
				}
			}
			catch { }
			// Checking the matching button raises m_fb_CheckedChanged, which also enables or
			// disables the editor group.
			updateTotalUserDataLength();
			UpdateCheckedButton();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataSourceEditorControl));
			this.m_ok_Button = new System.Windows.Forms.Button();
			this.m_Cancel_Button = new System.Windows.Forms.Button();
			this.m_USER_DATE_EDIT_TextBox = new System.Windows.Forms.RichTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_InsertPN9_Button = new System.Windows.Forms.Button();
			this.m_InsertPN15_Button = new System.Windows.Forms.Button();
			this.m_Clear_Button = new System.Windows.Forms.Button();
			this.m_USER_DATA_EDIR_GroupBox = new System.Windows.Forms.GroupBox();
			this.m_ML_Panel = new System.Windows.Forms.Panel();
			this.m_MLT_Panel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.m_TotalPoints_Label = new System.Windows.Forms.Label();
			this.m_MV_Splitter = new System.Windows.Forms.Splitter();
			this.m_MR_Panel = new System.Windows.Forms.Panel();
			this.m_Import_Button = new System.Windows.Forms.Button();
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_Export_Button = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_numUD_InsLen = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_Top_Panel = new System.Windows.Forms.Panel();
			this.m_Bottom_Panel = new System.Windows.Forms.Panel();
			this.m_Top_Splitter = new System.Windows.Forms.Splitter();
			this.m_Bottom_Splitter = new System.Windows.Forms.Splitter();
			this.m_Middle_Panel = new System.Windows.Forms.Panel();
			this.m_MLB_Panel = new System.Windows.Forms.Panel();
			this.m_USER_DATA_EDIR_GroupBox.SuspendLayout();
			this.m_ML_Panel.SuspendLayout();
			this.m_MLT_Panel.SuspendLayout();
			this.m_MR_Panel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.m_numUD_InsLen.BeginInit();
			this.m_Top_Panel.SuspendLayout();
			this.m_Bottom_Panel.SuspendLayout();
			this.m_Middle_Panel.SuspendLayout();
			this.m_MLB_Panel.SuspendLayout();
			this.SuspendLayout();
			// m_ok_Button
			// 
			this.m_ok_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ok_Button.Location = new System.Drawing.Point(136, 8);
			this.m_ok_Button.Name = "m_ok_Button";
			this.m_ok_Button.Size = new System.Drawing.Size(112, 32);
			this.m_ok_Button.TabIndex = 0;
			this.m_ok_Button.Text = "OK";
			this.m_toolTip.SetToolTip(this.m_ok_Button, "OK");
			this.m_ok_Button.Click += new System.EventHandler(this.m_ok_Button_Click);
			// 
			// m_Cancel_Button
			// 
			this.m_Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Cancel_Button.Location = new System.Drawing.Point(256, 8);
			this.m_Cancel_Button.Name = "m_Cancel_Button";
			this.m_Cancel_Button.Size = new System.Drawing.Size(104, 32);
			this.m_Cancel_Button.TabIndex = 1;
			this.m_Cancel_Button.Text = "Cancel";
			this.m_toolTip.SetToolTip(this.m_Cancel_Button, "Cancel");
			this.m_Cancel_Button.Click += new System.EventHandler(this.m_Cancel_Button_Click);
			// 
			// m_USER_DATE_EDIT_TextBox
			// 
			this.m_USER_DATE_EDIT_TextBox.AutoSize = true;
			this.m_USER_DATE_EDIT_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_USER_DATE_EDIT_TextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_USER_DATE_EDIT_TextBox.Location = new System.Drawing.Point(0, 0);
			this.m_USER_DATE_EDIT_TextBox.MaxLength = ((int)(81920));
			this.m_USER_DATE_EDIT_TextBox.Name = "m_USER_DATE_EDIT_TextBox";
			this.m_USER_DATE_EDIT_TextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
			this.m_USER_DATE_EDIT_TextBox.Size = new System.Drawing.Size(233, 189);
			this.m_USER_DATE_EDIT_TextBox.TabIndex = 21;
			this.m_USER_DATE_EDIT_TextBox.Text = "";
			this.m_USER_DATE_EDIT_TextBox.TextChanged += new System.EventHandler(this.m_USER_DATE_EDIT_TextBox_TextChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 124);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			// 
			// m_InsertPN9_Button
			// 
			this.m_InsertPN9_Button.Location = new System.Drawing.Point(8, 16);
			this.m_InsertPN9_Button.Name = "m_InsertPN9_Button";
			this.m_InsertPN9_Button.Size = new System.Drawing.Size(112, 24);
			this.m_InsertPN9_Button.TabIndex = 24;
			this.m_InsertPN9_Button.Text = "Insert PN9 ";
			this.m_toolTip.SetToolTip(this.m_InsertPN9_Button, "Insert PN9 with the specified length");
			this.m_InsertPN9_Button.Click += new System.EventHandler(this.m_InsertPN9_Button_Click);
			// 
			// m_InsertPN15_Button
			// 
			this.m_InsertPN15_Button.Location = new System.Drawing.Point(8, 40);
			this.m_InsertPN15_Button.Name = "m_InsertPN15_Button";
			this.m_InsertPN15_Button.Size = new System.Drawing.Size(112, 24);
			this.m_InsertPN15_Button.TabIndex = 26;
			this.m_InsertPN15_Button.Text = "Insert PN15";
			this.m_toolTip.SetToolTip(this.m_InsertPN15_Button, "Insert PN15 with the specified length");
			this.m_InsertPN15_Button.Click += new System.EventHandler(this.m_InsertPN15_Button_Click);
			// 
			// m_Clear_Button
			// 
			this.m_Clear_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Clear_Button.Location = new System.Drawing.Point(4, 60);
			this.m_Clear_Button.Name = "m_Clear_Button";
			this.m_Clear_Button.Size = new System.Drawing.Size(128, 24);
			this.m_Clear_Button.TabIndex = 26;
			this.m_Clear_Button.Text = "Clear";
			this.m_toolTip.SetToolTip(this.m_Clear_Button, "Clear all user data bits");
			this.m_Clear_Button.Click += new System.EventHandler(this.m_Clear_Button_Click);
			// 
			// m_USER_DATA_EDIR_GroupBox
			// 
			this.m_USER_DATA_EDIR_GroupBox.Controls.Add(this.m_ML_Panel);
			this.m_USER_DATA_EDIR_GroupBox.Controls.Add(this.m_MV_Splitter);
			this.m_USER_DATA_EDIR_GroupBox.Controls.Add(this.m_MR_Panel);
			this.m_USER_DATA_EDIR_GroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_USER_DATA_EDIR_GroupBox.Location = new System.Drawing.Point(0, 0);
			this.m_USER_DATA_EDIR_GroupBox.Name = "m_USER_DATA_EDIR_GroupBox";
			this.m_USER_DATA_EDIR_GroupBox.Size = new System.Drawing.Size(376, 240);
			this.m_USER_DATA_EDIR_GroupBox.TabIndex = 27;
			this.m_USER_DATA_EDIR_GroupBox.TabStop = false;
			this.m_USER_DATA_EDIR_GroupBox.Text = "User Bits Editor";
			// 
			// m_ML_Panel
			// 
			this.m_ML_Panel.Controls.Add(this.m_MLB_Panel);
			this.m_ML_Panel.Controls.Add(this.m_MLT_Panel);
			this.m_ML_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ML_Panel.Location = new System.Drawing.Point(3, 16);
			this.m_ML_Panel.Name = "m_ML_Panel";
			this.m_ML_Panel.Size = new System.Drawing.Size(233, 221);
			this.m_ML_Panel.TabIndex = 34;
			// 
			// m_MLT_Panel
			// 
			this.m_MLT_Panel.Controls.Add(this.label1);
			this.m_MLT_Panel.Controls.Add(this.m_TotalPoints_Label);
			this.m_MLT_Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_MLT_Panel.Location = new System.Drawing.Point(0, 0);
			this.m_MLT_Panel.Name = "m_MLT_Panel";
			this.m_MLT_Panel.Size = new System.Drawing.Size(233, 32);
			this.m_MLT_Panel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 24);
			this.label1.TabIndex = 28;
			this.label1.Text = "Length :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_toolTip.SetToolTip(this.label1, "The length of user data");
			// 
			// m_TotalPoints_Label
			// 
			this.m_TotalPoints_Label.Location = new System.Drawing.Point(60, 4);
			this.m_TotalPoints_Label.Name = "m_TotalPoints_Label";
			this.m_TotalPoints_Label.Size = new System.Drawing.Size(104, 24);
			this.m_TotalPoints_Label.TabIndex = 27;
			this.m_TotalPoints_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_MV_Splitter
			// 
			this.m_MV_Splitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_MV_Splitter.Enabled = false;
			this.m_MV_Splitter.Location = new System.Drawing.Point(236, 16);
			this.m_MV_Splitter.Name = "m_MV_Splitter";
			this.m_MV_Splitter.Size = new System.Drawing.Size(1, 221);
			this.m_MV_Splitter.TabIndex = 33;
			this.m_MV_Splitter.TabStop = false;
			// 
			// m_MR_Panel
			// 
			this.m_MR_Panel.Controls.Add(this.m_Import_Button);
			this.m_MR_Panel.Controls.Add(this.m_Export_Button);
			this.m_MR_Panel.Controls.Add(this.m_Clear_Button);
			this.m_MR_Panel.Controls.Add(this.groupBox2);
			this.m_MR_Panel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_MR_Panel.Location = new System.Drawing.Point(237, 16);
			this.m_MR_Panel.Name = "m_MR_Panel";
			this.m_MR_Panel.Size = new System.Drawing.Size(136, 221);
			this.m_MR_Panel.TabIndex = 32;
			// 
			// m_Import_Button
			// 
			this.m_Import_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Import_Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_Import_Button.ImageIndex = 0;
			this.m_Import_Button.ImageList = this.m_ImageList;
			this.m_Import_Button.Location = new System.Drawing.Point(4, 4);
			this.m_Import_Button.Name = "m_Import_Button";
			this.m_Import_Button.Size = new System.Drawing.Size(128, 24);
			this.m_Import_Button.TabIndex = 30;
			this.m_Import_Button.Text = "Import from file";
			this.m_toolTip.SetToolTip(this.m_Import_Button, "read from existing file");
			this.m_Import_Button.Click += new System.EventHandler(this.m_ImportButton_Click);
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageSize = new System.Drawing.Size(15, 15);
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.White;
			// 
			// m_Export_Button
			// 
			this.m_Export_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Export_Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_Export_Button.ImageIndex = 1;
			this.m_Export_Button.ImageList = this.m_ImageList;
			this.m_Export_Button.Location = new System.Drawing.Point(4, 28);
			this.m_Export_Button.Name = "m_Export_Button";
			this.m_Export_Button.Size = new System.Drawing.Size(128, 24);
			this.m_Export_Button.TabIndex = 31;
			this.m_Export_Button.Text = "Export to file";
			this.m_toolTip.SetToolTip(this.m_Export_Button, "write the user data to file");
			this.m_Export_Button.Click += new System.EventHandler(this.m_ExportButton_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.m_numUD_InsLen);
			this.groupBox2.Controls.Add(this.m_InsertPN9_Button);
			this.groupBox2.Controls.Add(this.m_InsertPN15_Button);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(4, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(128, 120);
			this.groupBox2.TabIndex = 29;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Fill Pattern";
			// 
			// m_numUD_InsLen
			// 
			this.m_numUD_InsLen.Location = new System.Drawing.Point(16, 88);
			this.m_numUD_InsLen.Maximum = new System.Decimal(new int[] {
                                                                        470016,
                                                                        0,
                                                                        0,
                                                                        0});
			this.m_numUD_InsLen.Name = "m_numUD_InsLen";
			this.m_numUD_InsLen.Size = new System.Drawing.Size(104, 20);
			this.m_numUD_InsLen.TabIndex = 33;
			this.m_numUD_InsLen.Validating += new System.ComponentModel.CancelEventHandler(this.m_ValidaterNumericUpDown_Validating);
			this.m_numUD_InsLen.ValueChanged += new System.EventHandler(this.m_numUD_InsLen_ValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label2.Size = new System.Drawing.Size(96, 24);
			this.label2.TabIndex = 32;
			this.label2.Text = "Insert Bits Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_toolTip.SetToolTip(this.label2, "Specify how many bits are inserted. If set to 0, a whole PNx is inserted.");
			// 
			// m_Top_Panel
			// 
			this.m_Top_Panel.Controls.Add(this.groupBox1);
			this.m_Top_Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_Top_Panel.Location = new System.Drawing.Point(0, 0);
			this.m_Top_Panel.Name = "m_Top_Panel";
			this.m_Top_Panel.Size = new System.Drawing.Size(376, 124);
			this.m_Top_Panel.TabIndex = 28;
			// 
			// m_Bottom_Panel
			// 
			this.m_Bottom_Panel.BackColor = System.Drawing.Color.Transparent;
			this.m_Bottom_Panel.Controls.Add(this.m_ok_Button);
			this.m_Bottom_Panel.Controls.Add(this.m_Cancel_Button);
			this.m_Bottom_Panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_Bottom_Panel.Location = new System.Drawing.Point(0, 366);
			this.m_Bottom_Panel.Name = "m_Bottom_Panel";
			this.m_Bottom_Panel.Size = new System.Drawing.Size(376, 48);
			this.m_Bottom_Panel.TabIndex = 29;
			// 
			// m_Top_Splitter
			// 
			this.m_Top_Splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_Top_Splitter.Enabled = false;
			this.m_Top_Splitter.Location = new System.Drawing.Point(0, 124);
			this.m_Top_Splitter.Name = "m_Top_Splitter";
			this.m_Top_Splitter.Size = new System.Drawing.Size(376, 1);
			this.m_Top_Splitter.TabIndex = 30;
			this.m_Top_Splitter.TabStop = false;
			// 
			// m_Bottom_Splitter
			// 
			this.m_Bottom_Splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_Bottom_Splitter.Enabled = false;
			this.m_Bottom_Splitter.Location = new System.Drawing.Point(0, 365);
			this.m_Bottom_Splitter.Name = "m_Bottom_Splitter";
			this.m_Bottom_Splitter.Size = new System.Drawing.Size(376, 1);
			this.m_Bottom_Splitter.TabIndex = 31;
			this.m_Bottom_Splitter.TabStop = false;
			// 
			// m_Middle_Panel
			// 
			this.m_Middle_Panel.Controls.Add(this.m_USER_DATA_EDIR_GroupBox);
			this.m_Middle_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Middle_Panel.Location = new System.Drawing.Point(0, 125);
			this.m_Middle_Panel.Name = "m_Middle_Panel";
			this.m_Middle_Panel.Size = new System.Drawing.Size(376, 240);
			this.m_Middle_Panel.TabIndex = 32;
			// 
			// m_MLB_Panel
			// 
			this.m_MLB_Panel.Controls.Add(this.m_USER_DATE_EDIT_TextBox);
			this.m_MLB_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_MLB_Panel.Location = new System.Drawing.Point(0, 32);
			this.m_MLB_Panel.Name = "m_MLB_Panel";
			this.m_MLB_Panel.Size = new System.Drawing.Size(233, 189);
			this.m_MLB_Panel.TabIndex = 1;
			// 
			// DataSourceEditorControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 414);
			this.Controls.Add(this.m_Middle_Panel);
			this.Controls.Add(this.m_Bottom_Splitter);
			this.Controls.Add(this.m_Top_Splitter);
			this.Controls.Add(this.m_Bottom_Panel);
			this.Controls.Add(this.m_Top_Panel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(370, 440);
			this.Name = "DataSourceEditorControl";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Data Type Entry";
			this.m_USER_DATA_EDIR_GroupBox.ResumeLayout(false);
			this.m_ML_Panel.ResumeLayout(false);
			this.m_MLT_Panel.ResumeLayout(false);
			this.m_MR_Panel.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.m_numUD_InsLen.EndInit();
			this.m_Top_Panel.ResumeLayout(false);
			this.m_Bottom_Panel.ResumeLayout(false);
			this.m_Middle_Panel.ResumeLayout(false);
			this.m_MLB_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Returns the low four bits of i, most significant bit first; for example, 5 gives "0101".
		/// </summary>
		private string to4Bin(int i)
		{
			string s="";
			s+= (i&8) !=0? "1":"0";
			s+= (i&4) !=0? "1":"0";
			s+= (i&2) !=0? "1":"0";
			s+= (i&1) !=0? "1":"0";

			return s;
		}


		/// <summary>
		/// Builds the nineteen type buttons in code and places them all in groupBox1, so only one
		/// of them can be checked at a time.
		/// </summary>
		private void m_CreateTypeRadioButtons()
		{
			m_fb = new RadioButton[ 19 ];

			for(int i=0; i< 19; i++ )
			{
				m_fb[i] = new RadioButton( );
				// The buttons form a grid four rows high, with each column 70 px wide and each row
				// 24 px high; index 18 (USER) lands in column 4, row 2, at (288, 64).
				m_fb[i].Location = new Point( 8+70*(i/4), 16+24*(i%4) );
				m_fb[i].Name = "radioButton1";
				m_fb[i].Size = new System.Drawing.Size(70, 24);
				m_fb[i].TabIndex = 2;
				// For indexes 16 to 18, to4Bin would give "0000" to "0010", but this text is
				// replaced further down.
				m_fb[i].Text = to4Bin(i);
				m_fb[i].CheckedChanged += new System.EventHandler(this.m_fb_CheckedChanged);
				m_fb[i].Appearance = System.Windows.Forms.Appearance.Button;
				m_fb[i].BackColor = SystemColors.Control;
			}

			// The Tag order must match the to4Bin captions, so that each button selects the
			// pattern its label shows.
			m_fb[0].Tag  = DataSource.Type.F0000;
			m_fb[1].Tag  = DataSource.Type.F0001;
			m_fb[2].Tag  = DataSource.Type.F0010;
			m_fb[3].Tag  = DataSource.Type.F0011;
			m_fb[4].Tag  = DataSource.Type.F0100;
			m_fb[5].Tag  = DataSource.Type.F0101;
			m_fb[6].Tag  = DataSource.Type.F0110;
			m_fb[7].Tag  = DataSource.Type.F0111;
			m_fb[8].Tag  = DataSource.Type.F1000;
			m_fb[9].Tag  = DataSource.Type.F1001;
			m_fb[10].Tag = DataSource.Type.F1010;
			m_fb[11].Tag = DataSource.Type.F1011;
			m_fb[12].Tag = DataSource.Type.F1100;
			m_fb[13].Tag = DataSource.Type.F1101;
			m_fb[14].Tag = DataSource.Type.F1110;
			m_fb[15].Tag = DataSource.Type.F1111;
			m_fb[16].Tag = DataSource.Type.PN9;
			m_fb[17].Tag = DataSource.Type.PN15;
			m_fb[USER_EDITOR_INDEX].Tag = DataSource.Type.USER;

			m_fb[16].Text = "PN9";
			m_fb[17].Text = "PN15";
			m_fb[USER_EDITOR_INDEX].Text = "USER";
            

			this.groupBox1.Controls.AddRange( m_fb );
		}


		/// <summary>
		/// Raised for both the button that loses its check and the one that gains it; only the
		/// checked button sets m_type.
		/// </summary>
		public void m_fb_CheckedChanged( object sender, System.EventArgs e )
		{
			RadioButton fb = (RadioButton)sender;

			if( fb.Checked )
			{
				m_type = (DataSource.Type)( ((RadioButton)sender).Tag );
				fb.BackColor = Color.LimeGreen;
			}
			else
				fb.BackColor = SystemColors.Control;

			if( m_fb[USER_EDITOR_INDEX].Checked )
				m_USER_DATA_EDIR_GroupBox.Enabled = true;
			else
				m_USER_DATA_EDIR_GroupBox.Enabled = false;
		}

		/// <summary>
		/// Checks the first button whose Tag equals m_src.Value; setting Checked raises
		/// m_fb_CheckedChanged, which updates m_type.
		/// </summary>
		public void	UpdateCheckedButton()
		{
			foreach( RadioButton fb in this.m_fb)
			{
				if( ((DataSource.Type)(fb.Tag)) == this.m_src.Value)
				{
					fb.Checked = true;
					break;
				}
			}
			if(m_fb[USER_EDITOR_INDEX].Checked)
				m_USER_DATA_EDIR_GroupBox.Enabled = true;
			else
				m_USER_DATA_EDIR_GroupBox.Enabled = false;
		}

		/// <summary>
		/// For USER, an empty editor blocks closing; otherwise the text becomes the new UserBitData
		/// before the type is stored.
		/// </summary>
		private void m_ok_Button_Click(object sender, System.EventArgs e)
		{
			if( m_type == DataSource.Type.USER )
			{
				if( this.m_USER_DATE_EDIT_TextBox.Text.Length == 0 )
				{
					System.Windows.Forms.MessageBox.Show( "At least one data bit must be enterd for USER DATA.", "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}

			DataBitArray	temp = new DataBitArray( m_USER_DATE_EDIT_TextBox.Text );
				m_src.UserBitData = temp;
			}
			m_src.Value = m_type;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Closing with Cancel comes from the button's DialogResult set in the designer; m_src is
		/// left unchanged.
		/// </summary>
		private void m_Cancel_Button_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// After a user edit, the text is reduced to '0'/'1' characters and the caret index is
		/// restored. The reassignment runs under noCheck, so the nested TextChanged only recounts.
		/// </summary>
		private void m_USER_DATE_EDIT_TextBox_TextChanged(object sender, System.EventArgs e)
		{
			if( !noCheck )
			{
			int		start = m_USER_DATE_EDIT_TextBox.SelectionStart;
			string	data = m_formatData( m_USER_DATE_EDIT_TextBox.Text );

				noCheck = true;
				m_USER_DATE_EDIT_TextBox.Text = data;
				noCheck = false;

				m_USER_DATE_EDIT_TextBox.SelectionStart = start;
				updateTotalUserDataLength();
			}
			else
			{
				updateTotalUserDataLength();
			}

		}

		/// <summary>
		/// If the text exceeds 65536 characters, it is cut to the first 65536 and the caret is
		/// clamped to the end. Reassigning Text raises TextChanged again, which then finds the
		/// length within the limit.
		/// </summary>
		private void updateTotalUserDataLength()
		{
			if(m_USER_DATE_EDIT_TextBox.Text.Length > m_MaxLength)
			{
				int start = m_USER_DATE_EDIT_TextBox.SelectionStart;
				string data = m_USER_DATE_EDIT_TextBox.Text.Substring(0,m_MaxLength);

				m_USER_DATE_EDIT_TextBox.Text = data;

				if(start >= m_MaxLength)
					start = m_MaxLength;
				m_USER_DATE_EDIT_TextBox.SelectionStart = start;
			}
			// The label counts characters, which equal bits once the text has been filtered.
			m_TotalPoints_Label.Text = m_USER_DATE_EDIT_TextBox.Text.Length.ToString() + " bits.";
		}

		/// <summary>
		/// Keeps only '0' and '1' characters, in order, and stops at 65536 of them; for example,
		/// "1a0 1" gives "101".
		/// </summary>
		private string	m_formatData( string src )
		{
		System.Text.StringBuilder	bld = new System.Text.StringBuilder( m_MaxLength, m_MaxLength );
		int							index = 0;
		char						ch;

			while( index < src.Length && bld.Length < m_MaxLength )
			{
				ch = src[ index++ ];

				if( ch == '0' )
					bld.Append( "0" );
				else	if( ch == '1' )
					bld.Append( "1" );
			}

		string	new_str = bld.ToString( );

			return new_str;
		}

		/// <summary>
		/// Expands each hex digit, in either case, to four bits, most significant first, and skips
		/// every other character; for example, "A3" gives "10100011". Each append adds 4 characters
		/// and the limit is a multiple of 4, so the builder never goes past 65536.
		/// </summary>
		private string	m_formatHexData( string src )
		{
		System.Text.StringBuilder	bld = new System.Text.StringBuilder( m_MaxLength, m_MaxLength );
		int							index = 0;
		char						ch;

			while( index < src.Length && bld.Length < m_MaxLength )
			{
				ch = src[ index++ ];

				switch(ch)
				{
					case '0'	:	bld.Append( "0000" );	break;
					case '1'	:	bld.Append( "0001" );	break;
					case '2'	:	bld.Append( "0010" );	break;
					case '3'	:	bld.Append( "0011" );	break;
					case '4'	:	bld.Append( "0100" );	break;
					case '5'	:	bld.Append( "0101" );	break;
					case '6'	:	bld.Append( "0110" );	break;
					case '7'	:	bld.Append( "0111" );	break;
					case '8'	:	bld.Append( "1000" );	break;
					case '9'	:	bld.Append( "1001" );	break;
					case 'A'	:	bld.Append( "1010" );	break;
					case 'a'	:	bld.Append( "1010" );	break;
					case 'B'	:	bld.Append( "1011" );	break;
					case 'b'	:	bld.Append( "1011" );	break;
					case 'C'	:	bld.Append( "1100" );	break;
					case 'c'	:	bld.Append( "1100" );	break;
					case 'D'	:	bld.Append( "1101" );	break;
					case 'd'	:	bld.Append( "1101" );	break;
					case 'E'	:	bld.Append( "1110" );	break;
					case 'e'	:	bld.Append( "1110" );	break;
					case 'F'	:	bld.Append( "1111" );	break;
					case 'f'	:	bld.Append( "1111" );	break;
				}
			}

		string	new_str = bld.ToString( );

			return new_str;
		}

		/// <summary>
		/// Turns each byte into eight characters, most significant bit first; for example, 0xA5
		/// gives "10100101".
		/// </summary>
		private string	m_formatData( byte[] src )
		{
		char[]	ch = new char[src.Length*8];
		int		index = 0;

			for( int i=0; i<src.Length; i++ )
			{
			byte	mask = 0x80;
				for( int j=0; j<8; j++ )
				{
					ch[ index++ ] = ((mask&src[i])!=0? '1' : '0');
					mask >>= 1;
				}
			}

		string	str = new string(ch);
			return str;
		}

		private void m_Clear_Button_Click(object sender, System.EventArgs e)
		{
			m_USER_DATE_EDIT_TextBox.Text = "";
		}

		/// <summary>
		/// Inserts the PN9 text at the caret without replacing any selected text. It bypasses the
		/// filter, but the nested TextChanged still enforces the 65536 limit.
		/// </summary>
		private void m_InsertPN9_Button_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

		DataSource	src = new DataSource( DataSource.Type.PN9 );
		int			c = m_USER_DATE_EDIT_TextBox.SelectionStart;
		string		orig = m_USER_DATE_EDIT_TextBox.Text;
		string		insert = prepareDataBitLength( src.PN9, m_trancateLength );			

			noCheck = true;

			m_USER_DATE_EDIT_TextBox.Text = orig.Insert( c, insert);
			// Places the caret just after the inserted bits and scrolls to it.
			m_USER_DATE_EDIT_TextBox.SelectionStart = c + insert.Length;
			m_USER_DATE_EDIT_TextBox.SelectionLength = 0;
			m_USER_DATE_EDIT_TextBox.ScrollToCaret();
			m_USER_DATE_EDIT_TextBox.Focus();

			noCheck = false;

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Same steps as the PN9 insert, using the PN15 sequence.
		/// </summary>
		private void m_InsertPN15_Button_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

		DataSource	src = new DataSource( DataSource.Type.PN15 );
		int			c = m_USER_DATE_EDIT_TextBox.SelectionStart;
		string		orig = m_USER_DATE_EDIT_TextBox.Text;
		string		insert = prepareDataBitLength( src.PN15, m_trancateLength );

			noCheck = true;

			m_USER_DATE_EDIT_TextBox.Text = orig.Insert( c, insert);
			m_USER_DATE_EDIT_TextBox.SelectionStart = c + insert.Length;
			m_USER_DATE_EDIT_TextBox.SelectionLength = 0;
			m_USER_DATE_EDIT_TextBox.ScrollToCaret();
			m_USER_DATE_EDIT_TextBox.Focus();

			noCheck = false;

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// A Length of 0, or one equal to the input length, returns the whole input. A shorter
		/// Length keeps the first Length characters. A longer Length doubles the input until it is
		/// long enough, then truncates; for example, "110" with Length 7 gives "1101101".
		/// </summary>
		private string	prepareDataBitLength( string input, int Length )
		{
			if( Length == 0 || Length == input.Length)
				return input;
			
			if(Length < input.Length)
				return input.Remove(Length, input.Length-Length);
			
			input = prepareDataBitLength( input+input, Length );

			return input;
		}

		private string readDataBitSource( DataBitArray src )
		{

			src.sequenceReset( );
		string	str = src.ToString( );

			return str;
		}

		/// <summary>
		/// Both dialogs list the same four filters in the same order, and the 1-based FilterIndex
		/// selects the matching case in the import and export handlers.
		/// </summary>
		private void	m_InitializeDialogs()
		{
			m_SetupSaveDialog = new SaveFileDialog( );
			m_SetupSaveDialog.RestoreDirectory = true;
			m_SetupSaveDialog.Filter = "Text, binary files (*.txt)|*.txt" 
		                           + "|Text, hexadecimal files (*.txt)|*.txt"
			 					   + "|CSV, binary files (*.csv)|*.csv"
								   + "|Binary files (*.bin)|*.bin";
			m_SetupSaveDialog.FilterIndex = 1;
			m_SetupSaveDialog.Title = "Save user defined data";
			m_SetupSaveDialog.OverwritePrompt = true;

			m_SetupLoadDialog = new OpenFileDialog( );
			m_SetupLoadDialog.RestoreDirectory = true;
			m_SetupLoadDialog.Filter = "Text, binary files (*.txt)|*.txt" 
		                           + "|Text, hexadecimal files (*.txt)|*.txt"
								   + "|CSV, binary files (*.csv)|*.csv"
								   + "|Binary files (*.bin)|*.bin";
			m_SetupLoadDialog.FilterIndex = 1;
			m_SetupLoadDialog.Title = "Open user defined data";
		}

		/// <summary>
		/// Failures while opening or reading the file are shown in a message box, and the editor
		/// keeps its previous text.
		/// </summary>
		private void m_ImportButton_Click(object sender, System.EventArgs e)
		{
		    try
            {
			    if( m_SetupLoadDialog.ShowDialog( ) == DialogResult.OK )
			    {
				    Cursor.Current = Cursors.WaitCursor;
				    string	file = m_SetupLoadDialog.FileName;
    								
				    switch( m_SetupLoadDialog.FilterIndex)
				    {
						    // Plain text and CSV files are read whole and filtered to '0'/'1', so
						    // commas, spaces and newlines are dropped.
						    case 1	:	// binary
						    case 3	:	// csv,binary
						    default	:
							    string	str;
							    System.IO.StreamReader sr = new System.IO.StreamReader(file);
    									
							    sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
    									
							    str = sr.ReadToEnd();
    									
							    sr.Close();
    
							    m_USER_DATE_EDIT_TextBox.Text = m_formatData( str );
							    break;
    									
						    case 2	:	// hex
							    string	hstr;
							    System.IO.StreamReader hsr = new System.IO.StreamReader(file);
    									
							    hsr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
    									
							    hstr = hsr.ReadToEnd();
    									
							    hsr.Close();
    
							    m_USER_DATE_EDIT_TextBox.Text = m_formatHexData( hstr );
							    break;
    									
						    // Reads at most 0x2000 bytes; 8192 bytes at 8 bits each gives exactly
						    // the 65536-bit limit.
						    case 4	:	// bin
							    System.IO.FileStream fs =
								    new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
						    System.IO.BinaryReader bin_r = new System.IO.BinaryReader(fs);
    									
					            int iLen	= 0x2000;
							    int fileLen = (int)fs.Length;
    		
							    if (fileLen < iLen)
								    iLen = fileLen;
    		
							    byte[] Tmpz = new byte[iLen]; 
							    Tmpz = bin_r.ReadBytes(iLen);
    		
							    bin_r.Close();
    								
							    m_USER_DATE_EDIT_TextBox.Text = m_formatData( Tmpz );
							    break;
						    }
						    // Setting Text above also raises TextChanged, which recounts the bits;
						    // here the caret is moved to the start.
						    m_USER_DATE_EDIT_TextBox.SelectionStart = 0;
    								
						    Cursor.Current = Cursors.Default;
					    }
                    }
			catch( Exception ex )
			{
				Cursor.Current = Cursors.Default;
				System.Windows.Forms.MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Write errors from any format are shown in a message box instead of propagating.
		/// </summary>
		private void m_ExportButton_Click(object sender, System.EventArgs e)
		{

			try
			{
			if( m_SetupSaveDialog.ShowDialog( ) == DialogResult.OK )
			{
				Cursor.Current = Cursors.WaitCursor;
				
				switch( this.m_SetupSaveDialog.FilterIndex )
				{
					// CSV export writes the same bare bit string as text export, with no
					// separators.
					case 1	:	// text-bin
					case 3	:	// text-csv
					default	:
						System.IO.StreamWriter	sw = new System.IO.StreamWriter( m_SetupSaveDialog.FileName );
						if( sw != null )
						{
							sw.Write( m_USER_DATE_EDIT_TextBox.Text );
							sw.Close( );
						}
						break;

					case 2	:	// text-hex
						m_exportHexText( m_SetupSaveDialog.FileName );
						break;

					case 4	:	// bin
						m_exportBinary( m_SetupSaveDialog.FileName );
						break;
				}

				Cursor.Current = Cursors.Default;
			}
			}
			catch( Exception ex )
			{
				Cursor.Current = Cursors.Default;
				System.Windows.Forms.MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Packs the bits into bytes, most significant bit first, and writes each byte as two
		/// uppercase hex digits. A newline follows every 16th byte and a space follows each other
		/// byte, except that the final byte always ends with a newline.
		/// </summary>
		private void	m_exportHexText( string filename )
		{
		System.IO.StreamWriter	sw = null;
		string					str;

			try
			{
				sw = new System.IO.StreamWriter( filename );
				if( sw != null )
				{
					str = m_USER_DATE_EDIT_TextBox.Text;
				
				// Despite its name, bit_count holds the byte count, the bit length divided by 8
				// and rounded up; each byte takes exactly three characters, so the builder's fixed
				// capacity fits.
				int		bit_count = (str.Length+7)/8;
				int		char_count = bit_count*3;		// 16진수 2글자 + 공백 == 3
				System.Text.StringBuilder	bld = new System.Text.StringBuilder( char_count, char_count);
				int		idx = 0;
				int		count=1;
					// Only full bytes are handled here; the final byte, full or partial, is packed
					// separately.
					for( int i=0; i<bit_count-1; i++ )
					{
					byte	temp = 0;

						if( str[idx++] == '1' )		temp += 0x80;
						if( str[idx++] == '1' )		temp += 0x40;
						if( str[idx++] == '1' )		temp += 0x20;
						if( str[idx++] == '1' )		temp += 0x10;
						if( str[idx++] == '1' )		temp += 0x08;
						if( str[idx++] == '1' )		temp += 0x04;
						if( str[idx++] == '1' )		temp += 0x02;
						if( str[idx++] == '1' )		temp += 0x01;			

						bld.Append( temp.ToString("X2") );
						if( ( count & 0xF ) == 0 )		bld.Append( "\n" );
						else							bld.Append( " " );
						count++;
					}

					// 남은 bit는 0으로 채워서 8bit pattern을 만듬.
				byte	last = 0;
				byte	mask = 0x80;
					// The final byte takes the remaining (length-1)%8+1 bits, padded with zeros at
					// the low end; for example, 20 bits "10100011000011111011" give "A3 0F B0".
					for( int i=0; i< ((str.Length-1)%8)+1; i++ )
					{
						if( str[idx++] == '1' )
							last += mask;
						mask >>= 1;
					}
					bld.Append( last.ToString("X2") );
					bld.Append( "\n" );

						sw.Write( bld.ToString() );
						sw.Close( );
				}
			}
			catch
			{
				// Closes the writer before rethrowing, so the caller's handler reports the error.
				if( sw != null )		sw.Close( );
				throw;
			}
		}

		/// <summary>
		/// Uses the same most-significant-bit-first packing and zero padding as the hex export. For
		/// empty text, the final-byte loop runs zero times, so a single zero byte is written.
		/// </summary>
		private void	m_exportBinary( string filename )
		{
		System.IO.FileStream	fs = new System.IO.FileStream( filename, System.IO.FileMode.Create,
										System.IO.FileAccess.Write );

		System.IO.BinaryWriter	bw= new System.IO.BinaryWriter( fs );
		string					str = m_USER_DATE_EDIT_TextBox.Text;

		int		bit_count = (str.Length+7)/8;
		int		idx = 0;

			for( int i=0; i<bit_count-1; i++ )
			{
			byte	temp = 0;

				if( str[idx++] == '1' )		temp += 0x80;
				if( str[idx++] == '1' )		temp += 0x40;
				if( str[idx++] == '1' )		temp += 0x20;
				if( str[idx++] == '1' )		temp += 0x10;
				if( str[idx++] == '1' )		temp += 0x08;
				if( str[idx++] == '1' )		temp += 0x04;
				if( str[idx++] == '1' )		temp += 0x02;
				if( str[idx++] == '1' )		temp += 0x01;

				bw.Write( temp );
			}

			// 남은 bit는 0으로 채워서 8bit pattern을 만듬.
		byte	last = 0;
		byte	mask = 0x80;
			for( int i=0; i< ((str.Length-1)%8)+1; i++ )
			{
				if( str[idx++] == '1' )		last += mask;
				mask >>= 1;
			}
			bw.Write( last);
			bw.Close();

		}

		/// <summary>
		/// The stored length is read by both PN insert handlers, where 0 means insert the whole
		/// sequence.
		/// </summary>
		private void m_numUD_InsLen_ValueChanged(object sender, System.EventArgs e)
		{
			m_trancateLength = (int)this.m_numUD_InsLen.Value;
		}

		private void m_ValidaterNumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			NumericUpDown nud = (NumericUpDown)sender;

			// Reading Value parses any text typed into the spinner, so the assignment commits that
			// text to Value, raising ValueChanged, before focus leaves.
			nud.Value = nud.Value;
		}
	}
}
