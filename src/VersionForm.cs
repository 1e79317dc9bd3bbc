/*
 * Shows the product name from resources and a version string that the constructor formats into the
 * VersionText resource.
 */
using System;
using System.Windows.Forms;
using VncGuiApp;

namespace VncGui
{
	/// <summary>
	/// About dialog: the product name and the version given.
	/// </summary>
	public class VersionForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label productLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Button okButton;

		public VersionForm(string version)
		{
			this.InitializeComponent();
			// The designer leaves versionLabel without text, so this must run after
			// InitializeComponent. The text is set before the form is shown.
			this.versionLabel.Text = string.Format(VncView.VersionText, version);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// OK is also the AcceptButton, so Enter closes the dialog with the same result.
			this.DialogResult = DialogResult.OK;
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
			this.productLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// productLabel
			// 
			this.productLabel.AutoSize = true;
			this.productLabel.Location = new System.Drawing.Point(20, 20);
			this.productLabel.Name = "productLabel";
			this.productLabel.Text = global::VncGuiApp.Properties.Resources.ProductName;
			// 
			// versionLabel
			// 
			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new System.Drawing.Point(20, 48);
			this.versionLabel.Name = "versionLabel";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(180, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 26);
			this.okButton.TabIndex = 0;
			this.okButton.Text = VncView.OK;
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// VersionForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(280, 120);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.productLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = VncView.AboutCaption;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
