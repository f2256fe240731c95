/*
 * Shows a modal three-way choice after settings change. "Use the last calculated waveform" returns
 * No, "Re-calculate" returns Yes, and "Cancel" returns Cancel. Each button's own DialogResult
 * supplies the result, and its Click handler closes the form. Enter triggers the No button and Esc
 * triggers Cancel. Comments lets the caller replace the message text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SignalStudio.Forms {
	/// <summary>
	/// GenrationConfirmForm の概要の説明です。
	/// </summary>
	public class GenrationConfirmForm : System.Windows.Forms.Form {
    private System.Windows.Forms.Label m_CommnetLabel;
    private System.Windows.Forms.Button m_Cancel_Button;
    private System.Windows.Forms.Button m_OK_Button;
    private System.Windows.Forms.Button button1;
    /// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GenrationConfirmForm() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			} base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GenrationConfirmForm));
      this.m_Cancel_Button = new System.Windows.Forms.Button();
      this.m_OK_Button = new System.Windows.Forms.Button();
      this.m_CommnetLabel = new System.Windows.Forms.Label();
      this.button1 = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // m_Cancel_Button
      // 
      this.m_Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.No;
      this.m_Cancel_Button.Location = new System.Drawing.Point(4, 112);
      this.m_Cancel_Button.Name = "m_Cancel_Button";
      this.m_Cancel_Button.Size = new System.Drawing.Size(128, 48);
      this.m_Cancel_Button.TabIndex = 1;
      this.m_Cancel_Button.Text = "Use the last calculated waveform.";
      this.m_Cancel_Button.Click += new System.EventHandler(this.m_Button_Click);
      // 
      // m_OK_Button
      // 
      this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.m_OK_Button.Location = new System.Drawing.Point(136, 112);
      this.m_OK_Button.Name = "m_OK_Button";
      this.m_OK_Button.Size = new System.Drawing.Size(112, 48);
      this.m_OK_Button.TabIndex = 2;
      this.m_OK_Button.Text = "Re-calculate";
      this.m_OK_Button.Click += new System.EventHandler(this.m_Button_Click);
      // 
      // m_CommnetLabel
      // 
      this.m_CommnetLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_CommnetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.m_CommnetLabel.Location = new System.Drawing.Point(8, 8);
      this.m_CommnetLabel.Name = "m_CommnetLabel";
      this.m_CommnetLabel.Size = new System.Drawing.Size(352, 84);
      this.m_CommnetLabel.TabIndex = 3;
      this.m_CommnetLabel.Text = "Settings have changed since last calculating the waveform. will use the last calc" +
        "ulated waveform. Do you wish to recalc anyway ?";
      // 
      // button1
      // 
      this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button1.Location = new System.Drawing.Point(252, 112);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(112, 48);
      this.button1.TabIndex = 4;
      this.button1.Text = "Cancel";
      this.button1.Click += new System.EventHandler(this.m_Button_Click);
      // 
      // GenrationConfirmForm
      // 
      this.AcceptButton = this.m_Cancel_Button;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.button1;
      this.ClientSize = new System.Drawing.Size(370, 166);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.m_CommnetLabel);
      this.Controls.Add(this.m_OK_Button);
      this.Controls.Add(this.m_Cancel_Button);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GenrationConfirmForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Selects Action";
      this.Load += new System.EventHandler(this.GenrationConfirmForm_Load);
      this.Activated += new System.EventHandler(this.GenrationConfirmForm_Activated);
      this.ResumeLayout(false);
    }
		#endregion

    //ボタンがクリックされると閉じる
    private void GenrationConfirmForm_Load(object sender, System.EventArgs e) {
      // Closing the window without a button reports Cancel, as the close box gives it.
      m_Cancel_Button.Visible = true;
    }

    /// <summary>
    /// The button's DialogResult is already set before Click runs, so closing here keeps that
    /// result for ShowDialog.
    /// </summary>
    private void m_Button_Click(object sender, System.EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// This property is internal, so only code in the same assembly can change the message.
    /// </summary>
    internal string Comments { 
      get { return m_CommnetLabel.Text; }
      set { m_CommnetLabel.Text = value; }
    }

    /// <summary>
    /// Nothing to do on activation: the buttons' own DialogResult gives the result.
    /// </summary>
    private void GenrationConfirmForm_Activated(object sender, System.EventArgs e) {
    }

  }
}
