/*
 * Shows a tool window that lists parameter status rows (name, description, note) with an icon for
 * each status type, placed at a screen position and height that the caller supplies. Assigning
 * ParamStatusList rebuilds the whole list. TrackWindow always stores the latest position, but
 * moves the window only between Load and Closing while the Track box is checked; re-checking the
 * box applies the stored position. Hovering shows the text of the cell under the pointer as a
 * tooltip. Double-clicking a row raises SelectedStatusLineClicked with a CmdEventArgs carrying
 * "SELECT_TREEVIEW" and the row's name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SignalStudio.Component;
namespace SignalStudio.Forms {
	/// <summary>
	/// CheckParamForm の概要の説明です。
	/// </summary>
	public class CheckParamsForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Panel m_Base_Panel;
		private System.Windows.Forms.Panel m_Top_Panel;
		private System.Windows.Forms.Splitter m_Splitter;
		private System.Windows.Forms.Panel m_Bottom_Panel;
		private System.Windows.Forms.CheckBox m_TrackingCheckBox;
		private System.Windows.Forms.ColumnHeader m_Name_ColumnHeader;
		private System.Windows.Forms.ColumnHeader m_Description_ColumnHeader;
		private System.Windows.Forms.ColumnHeader m_Hint_ColumnHeader;
		private System.Windows.Forms.ImageList m_ImageList;
		private System.Windows.Forms.ListView m_Paramter_ListView;
		/// <summary>
		/// m_x, m_y and m_h keep the last requested position and height even while tracking is off,
		/// so turning Track back on can apply them.
		/// </summary>
		private int m_x;
		private int m_y;
		private int m_h;
		/// <summary>
		/// True from Load until Closing; TrackWindow moves the form only while this is set.
		/// </summary>
		private bool m_opened = false;

		private System.Windows.Forms.ToolTip m_toolTip;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The position is applied directly, and because InitializeComponent sets StartPosition to
		/// Manual, Windows keeps these coordinates when the form is shown.
		/// </summary>
		public CheckParamsForm(int x, int y, int h) {
      InitializeComponent();
			m_x = x;
			m_y = y;
			m_h = h;
			this.Top = m_y;					// スクリーン左上から縦方向へのｐｉｘｅｌ数
			this.Left = m_x;				// スクリーン左上から横方向へのｐｉｘｅｌ数
			this.Height = m_h;
			m_opened = false;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			m_Paramter_ListView.Items.Clear();
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CheckParamsForm));
      this.m_Base_Panel = new System.Windows.Forms.Panel();
      this.m_Bottom_Panel = new System.Windows.Forms.Panel();
      this.m_Paramter_ListView = new System.Windows.Forms.ListView();
      this.m_Name_ColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.m_Description_ColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.m_Hint_ColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
      this.m_Splitter = new System.Windows.Forms.Splitter();
      this.m_Top_Panel = new System.Windows.Forms.Panel();
      this.m_TrackingCheckBox = new System.Windows.Forms.CheckBox();
      this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.m_Base_Panel.SuspendLayout();
      this.m_Bottom_Panel.SuspendLayout();
      this.m_Top_Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_Base_Panel
      // 
      this.m_Base_Panel.Controls.Add(this.m_Bottom_Panel);
      this.m_Base_Panel.Controls.Add(this.m_Splitter);
      this.m_Base_Panel.Controls.Add(this.m_Top_Panel);
      this.m_Base_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_Base_Panel.Location = new System.Drawing.Point(0, 0);
      this.m_Base_Panel.Name = "m_Base_Panel";
      this.m_Base_Panel.Size = new System.Drawing.Size(236, 523);
      this.m_Base_Panel.TabIndex = 0;
      // 
      // m_Bottom_Panel
      // 
      this.m_Bottom_Panel.Controls.Add(this.m_Paramter_ListView);
      this.m_Bottom_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_Bottom_Panel.Location = new System.Drawing.Point(0, 25);
      this.m_Bottom_Panel.Name = "m_Bottom_Panel";
      this.m_Bottom_Panel.Size = new System.Drawing.Size(236, 498);
      this.m_Bottom_Panel.TabIndex = 2;
      // 
      // m_Paramter_ListView
      // 
      this.m_Paramter_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                           this.m_Name_ColumnHeader,
                                                                                           this.m_Description_ColumnHeader,
                                                                                           this.m_Hint_ColumnHeader});
      this.m_Paramter_ListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_Paramter_ListView.FullRowSelect = true;
      this.m_Paramter_ListView.GridLines = true;
      this.m_Paramter_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.m_Paramter_ListView.LabelWrap = false;
      this.m_Paramter_ListView.Location = new System.Drawing.Point(0, 0);
      this.m_Paramter_ListView.MultiSelect = false;
      this.m_Paramter_ListView.Name = "m_Paramter_ListView";
      this.m_Paramter_ListView.Size = new System.Drawing.Size(236, 498);
      this.m_Paramter_ListView.SmallImageList = this.m_ImageList;
      this.m_Paramter_ListView.TabIndex = 0;
      this.m_Paramter_ListView.View = System.Windows.Forms.View.Details;
      this.m_Paramter_ListView.DoubleClick += new System.EventHandler(this.m_Paramter_ListView_DoubleClick);
      this.m_Paramter_ListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_Paramter_ListView_MouseMove);
      // 
      // m_Name_ColumnHeader
      // 
      this.m_Name_ColumnHeader.Text = "Name";
      this.m_Name_ColumnHeader.Width = 93;
      // 
      // m_Description_ColumnHeader
      // 
      this.m_Description_ColumnHeader.Text = "Description";
      this.m_Description_ColumnHeader.Width = 87;
      // 
      // m_Hint_ColumnHeader
      // 
      this.m_Hint_ColumnHeader.Text = "Note";
      this.m_Hint_ColumnHeader.Width = 52;
      // 
      // m_ImageList
      // 
      this.m_ImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
      this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // m_Splitter
      // 
      this.m_Splitter.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_Splitter.Enabled = false;
      this.m_Splitter.Location = new System.Drawing.Point(0, 24);
      this.m_Splitter.Name = "m_Splitter";
      this.m_Splitter.Size = new System.Drawing.Size(236, 1);
      this.m_Splitter.TabIndex = 1;
      this.m_Splitter.TabStop = false;
      // 
      // m_Top_Panel
      // 
      this.m_Top_Panel.Controls.Add(this.m_TrackingCheckBox);
      this.m_Top_Panel.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_Top_Panel.Location = new System.Drawing.Point(0, 0);
      this.m_Top_Panel.Name = "m_Top_Panel";
      this.m_Top_Panel.Size = new System.Drawing.Size(236, 24);
      this.m_Top_Panel.TabIndex = 0;
      // 
      // m_TrackingCheckBox
      // 
      this.m_TrackingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_TrackingCheckBox.Checked = true;
      this.m_TrackingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_TrackingCheckBox.Location = new System.Drawing.Point(164, 4);
      this.m_TrackingCheckBox.Name = "m_TrackingCheckBox";
      this.m_TrackingCheckBox.Size = new System.Drawing.Size(70, 16);
      this.m_TrackingCheckBox.TabIndex = 0;
      this.m_TrackingCheckBox.Text = "Track";
      this.m_toolTip.SetToolTip(this.m_TrackingCheckBox, "Tracking with main window moving.");
      this.m_TrackingCheckBox.CheckedChanged += new System.EventHandler(this.m_TrackingCheckBox_CheckedChanged);
      // 
      // CheckParamsForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(236, 523);
      this.Controls.Add(this.m_Base_Panel);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CheckParamsForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Parameter Status";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.CheckParams_Form_Closing);
      this.Load += new System.EventHandler(this.CheckParams_Form_Load);
      this.m_Base_Panel.ResumeLayout(false);
      this.m_Bottom_Panel.ResumeLayout(false);
      this.m_Top_Panel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

		public void TrackWindow(int x, int y, int h) {
			m_x = x;
			m_y = y;
			m_h = h;
			// Both conditions must hold, so calls made before the form is shown or while Track is
			// unchecked only record the values.
			if( m_opened && m_TrackingCheckBox.Checked) {
				this.Top = m_y;					// スクリーン左上から縦方向へのｐｉｘｅｌ数
				this.Left = m_x;				// スクリーン左上から横方向へのｐｉｘｅｌ数
				this.Height = m_h;
				this.BringToFront();
			}
		}

		private void CheckParams_Form_Load(object sender, System.EventArgs e) {
			m_opened = true;
		}

		private void CheckParams_Form_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			m_opened = false;

		}

		public SignalStudio.Component.ParameterStatusCollection ParamStatusList {
			set { m_createList(value); }
		}

		/// <summary>
		/// Gives the icon index in m_ImageList for a status type, so Warning2 gives 3. Types not
		/// listed fall back to 0, the same icon as Normal.
		/// </summary>
		private int m_getImageIndex(SignalStudio.Component.ParameterStatusType type) {
			switch(type) {
				case  SignalStudio.Component.ParameterStatusType.Normal:
					return 0;
				case  SignalStudio.Component.ParameterStatusType.Error:
					return 1;
				case  SignalStudio.Component.ParameterStatusType.Warning1:
					return 2;
				case  SignalStudio.Component.ParameterStatusType.Warning2:
					return 3;
				case  SignalStudio.Component.ParameterStatusType.Warning3:
					return 4;
				default:
					return 0;
			}
		}

		private void m_createList(SignalStudio.Component.ParameterStatusCollection list) {
			m_Paramter_ListView.Items.Clear();
			// A null or empty collection yields a single "OK" row. The double-click handler skips
			// rows named OK, so this placeholder raises no event.
			if( list == null || list.Count == 0) {
				string[] ss = { "OK", "No error", "" };
				ListViewItem lvi = new ListViewItem(ss, m_getImageIndex(SignalStudio.Component.ParameterStatusType.Normal));
				m_Paramter_ListView.Items.Add(lvi);
				return;
			}
			foreach(SignalStudio.Component.ParameterStatus param in list) {
				string[] ss = { param.Name, param.Desc, param.ToDo };
				ListViewItem lvi = new ListViewItem(ss, m_getImageIndex(param.Type));
				m_Paramter_ListView.Items.Add(lvi);
			}
		}

		private void m_TrackingCheckBox_CheckedChanged(object sender, System.EventArgs e) {
			if( m_TrackingCheckBox.Checked) {
				TrackWindow(m_x, m_y, m_h);
			}
		}

		private ListViewItem lastlvi = null;
		private int lastIndex = 0;
		/// <summary>
		/// Finds the column by subtracting header widths from left to right. With widths 93, 87 and
		/// 52 and x = 120, the first check fails (120 ≥ 93), leaving x = 27, which is below 87, so
		/// index is 1 (Description).
		/// </summary>
		private void m_Paramter_ListView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			ListView lv = (ListView)sender;
			int x = e.X;
			ListViewItem lvi = lv.GetItemAt(e.X,e.Y);
			int index = 0;
			if( lvi != null) {
				foreach( ColumnHeader ch in lv.Columns) {
					if( x < ch.Width) break;
					index++;
					x = x - ch.Width;
				}
			}
			// The tooltip is reset only when the pointer moves to a different row or column. Past
			// the last column the index reaches 3, which equals SubItems.Count, so no tooltip is
			// shown.
			if(lastlvi!=lvi || lastIndex!=index) {
				if( m_toolTip.Active) m_toolTip.Active = false; 
				if(lvi!=null && index<lvi.SubItems.Count) {
					m_toolTip.SetToolTip(lv, lvi.SubItems[index].Text);
					m_toolTip.Active=true;
				}
				lastlvi = lvi;
				lastIndex = index;
			}
		}

		private EventHandler m_selectedStatusLineClicked = null;
		public event EventHandler SelectedStatusLineClicked {
			add { m_selectedStatusLineClicked += value; } remove { m_selectedStatusLineClicked-= value; }
		}
		private void m_Paramter_ListView_DoubleClick(object sender, System.EventArgs e) {
			try {
				// When nothing is selected, SelectedItems[0] throws and the empty catch swallows
				// the exception, so the double-click does nothing.
				string tv_label = m_Paramter_ListView.SelectedItems[0].SubItems[0].Text;
				if( m_selectedStatusLineClicked != null && tv_label.ToUpper() != "OK") {
					CmdEventArgs ce = new CmdEventArgs();
					ce.CmdText = "SELECT_TREEVIEW";
					ce.StrArg = tv_label;
					m_selectedStatusLineClicked(this, ce);
				}
			} catch{}
		}

		/// <summary>
		/// Setting this raises CheckedChanged, so setting it to true immediately applies the stored
		/// position.
		/// </summary>
		public bool KeepTrack {
			get { return m_TrackingCheckBox.Checked; }
			set { m_TrackingCheckBox.Checked = value; }
		}
	}
}
