/*
 * Asks for a password in a masked text box and exposes it through Password. The join button checks
 * it with AccountUtils.IsValidPasword and closes with OK only when it passes. Cancel closes with
 * Cancel.
 */
using System;
using System.Windows.Forms;

namespace VncGuiApp
{
	public class Identify2Form : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox passwordText;
		private System.Windows.Forms.Button joinButton;
		private System.Windows.Forms.Button cancelButton;
		public Identify2Form()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Reads the text box each time, so it returns whatever the box holds at the moment of the
		/// call.
		/// </summary>
		public string Password { get { return this.passwordText.Text; } }

		private void joinButton_Click(object sender, EventArgs e)
		{
			if (!AccountUtils.IsValidPasword(this.Password))
			{
				MessageBox.Show(VncErrorMessage.E_PASSWORD_FROM, VncView.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Setting None keeps the dialog open after the warning so the password can be
				// retyped.
				this.DialogResult = DialogResult.None;
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

#region Dispose
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Identify2Form));
			this.label1 = new System.Windows.Forms.Label();
			this.passwordText = new System.Windows.Forms.TextBox();
			this.joinButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// passwordText
			// 
			resources.ApplyResources(this.passwordText, "passwordText");
			this.passwordText.Name = "passwordText";
			this.passwordText.UseSystemPasswordChar = true;
			// 
			// joinButton
			// 
			resources.ApplyResources(this.joinButton, "joinButton");
			this.joinButton.Name = "joinButton";
			this.joinButton.UseVisualStyleBackColor = true;
			this.joinButton.Click += new System.EventHandler(this.joinButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// Identify2Form
			// 
			this.AcceptButton = this.joinButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.joinButton);
			this.Controls.Add(this.passwordText);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Identify2Form";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
