/*
 * Provides a shared log window with a read-only text box. GetAccess returns the instance
 * registered by the last constructor and builds one if none exists. Closing clears that reference,
 * so the next GetAccess creates a fresh window. DiagAddLine appends lines up to the text box's
 * MaxLength of 65536 characters.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace SignalStudio.Forms {
	/// <summary>
	/// DiagForm の概要の説明です。
	/// </summary>
	public class DiagForm : System.Windows.Forms.Form {
		public static bool IsOpened = false;

		private System.Windows.Forms.Panel m_B_Panel;
		private System.Windows.Forms.TextBox m_Diag_TextBox;

		private static DiagForm m_DiagForm = null;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DiagForm() {
			InitializeComponent();
			// The constructor registers the new form as the shared instance.
			m_DiagForm = this;
		}

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if( components != null ) components.Dispose();
      }
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiagForm));
      this.m_B_Panel = new System.Windows.Forms.Panel();
      this.m_Diag_TextBox = new System.Windows.Forms.TextBox();
      this.m_B_Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_B_Panel
      // 
      this.m_B_Panel.Controls.Add(this.m_Diag_TextBox);
      this.m_B_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_B_Panel.Location = new System.Drawing.Point(0, 0);
      this.m_B_Panel.Name = "m_B_Panel";
      this.m_B_Panel.Size = new System.Drawing.Size(448, 342);
      this.m_B_Panel.TabIndex = 3;
      // 
      // m_Diag_TextBox
      // 
      this.m_Diag_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_Diag_TextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.m_Diag_TextBox.Location = new System.Drawing.Point(0, 0);
      this.m_Diag_TextBox.MaxLength = 65536;
      this.m_Diag_TextBox.Multiline = true;
      this.m_Diag_TextBox.Name = "m_Diag_TextBox";
      this.m_Diag_TextBox.ReadOnly = true;
      this.m_Diag_TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.m_Diag_TextBox.Size = new System.Drawing.Size(448, 342);
      this.m_Diag_TextBox.TabIndex = 3;
      this.m_Diag_TextBox.Text = "";
      // 
      // DiagForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(448, 342);
      this.Controls.Add(this.m_B_Panel);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "DiagForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Waveform Generation Log";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.DiagForm_Closing);
      this.m_B_Panel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
		#endregion

		public static DiagForm GetAccess() {
			if( m_DiagForm == null) {
				// The result is discarded because the constructor has already stored itself in
				// m_DiagForm.
				new DiagForm();
			}
			return m_DiagForm;
		}

		public void DiagAddLine(string bits) {
			// Once the text reaches MaxLength, further lines are dropped. Otherwise the new text
			// is cut to fit: 65530 existing characters plus a 10-character line and CRLF gives
			// 65542, which is truncated to 65536.
			if(m_Diag_TextBox.Text.Length < m_Diag_TextBox.MaxLength) {
				string text = m_Diag_TextBox.Text + bits + "\r\n";
				if( text.Length < m_Diag_TextBox.MaxLength) {
					m_Diag_TextBox.Text = text;
				} else {
					m_Diag_TextBox.Text = text.Substring(0, m_Diag_TextBox.MaxLength);
				}
				// Puts the caret back at the start after each append.
				m_Diag_TextBox.SelectionStart  = 0;
				m_Diag_TextBox.SelectionLength = 0;
			}
		}

		public void DiagClear() {
			m_Diag_TextBox.Text = "";
		}

		private void DiagForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			IsOpened = false;
			m_DiagForm = null;
		}
	}
}
