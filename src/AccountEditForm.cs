/*
 * Lets the user add or edit one account, a name and an ID, in the account list that the caller
 * passes in. The caller reads the result back through AccountName, AccountID and IsDefault.
 * Because OK is also the AcceptButton, pressing Enter runs the same check.
 */
using System;
using System.Windows.Forms;

namespace VncGuiApp
{
	/// <summary>
	/// Adds or edits one row of the settings dialog's account list. OK closes the dialog only
	/// when CheckAccount passes.
	/// </summary>
	public class AccountEditForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.TextBox idText;
		public System.Windows.Forms.CheckBox DefalutCheck;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// The caller's list, read only to look for duplicates. Column 0 holds the name and
		/// SubItems[1] holds the ID, so every row needs at least two columns.
		/// </summary>
		private ListView accounts;
		/// <summary>
		/// When false, the selected row is taken to be the one being edited.
		/// </summary>
		private bool isNew;

		public AccountEditForm(ListView accounts, bool isNew)
		{
			this.InitializeComponent();
			this.accounts = accounts;
			this.isNew = isNew;
		}

		public string AccountName
		{
			get { return this.nameText.Text; }
			set { this.nameText.Text = value; }
		}

		public string AccountID
		{
			get { return this.idText.Text; }
			set { this.idText.Text = value; }
		}

		public bool IsDefault
		{
			get { return this.DefalutCheck.Checked; }
			set { this.DefalutCheck.Checked = value; }
		}

		/// <summary>
		/// Returns NO_ERROR, or the first mistake in the name and ID typed. When editing, the
		/// selected row is the one edited and is not compared with itself.
		/// </summary>
		internal VncGuiApp.VncErrorCode CheckAccount()
		{
			// The checks run in a fixed order and the first failure wins, so a name and ID that
			// are both empty report only E_NO_NAME.
			if (this.AccountName.Length == 0)
			{
				return VncGuiApp.VncErrorCode.E_NO_NAME;
			}
			if (this.AccountID.Length == 0)
			{
				return VncGuiApp.VncErrorCode.E_NO_USERID;
			}
			if (AccountUtils.isTooLongUserId(this.AccountID) || AccountUtils.isIllformedUserId(this.AccountID))
			{
				return VncGuiApp.VncErrorCode.E_USERID_FORM;
			}
			// The comparisons are exact and case-sensitive. "Office" clashes with an existing
			// "Office", but "office" does not.
			foreach (ListViewItem item in this.accounts.Items)
			{
				if (!this.isNew && item.Selected)
				{
					continue;
				}
				if (item.Text == this.AccountName)
				{
					return VncGuiApp.VncErrorCode.E_EXIST_NAME;
				}
				// Each row is checked for a name clash before an ID clash, so a row matching both
				// reports E_EXIST_NAME.
				if (item.SubItems[1].Text == this.AccountID)
				{
					return VncGuiApp.VncErrorCode.E_EXIST_USERID;
				}
			}
			return VncGuiApp.VncErrorCode.NO_ERROR;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			VncGuiApp.VncErrorCode result = this.CheckAccount();
			if (result != VncGuiApp.VncErrorCode.NO_ERROR)
			{
				MessageBox.Show(VncGuiApp.GetErrorMessage(result), VncView.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// None keeps the dialog open so the user can correct the entry.
				this.DialogResult = DialogResult.None;
				return;
			}
			// This is reached only after CheckAccount returns NO_ERROR, so the caller can trust
			// the values whenever the result is OK.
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.nameText = new System.Windows.Forms.TextBox();
			this.idText = new System.Windows.Forms.TextBox();
			this.DefalutCheck = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Text = VncView.AccountNameLabel;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 50);
			this.label2.Name = "label2";
			this.label2.Text = VncView.AccountIDLabel;
			// 
			// nameText
			// 
			this.nameText.Location = new System.Drawing.Point(100, 15);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(220, 19);
			this.nameText.TabIndex = 0;
			// 
			// idText
			// 
			this.idText.Location = new System.Drawing.Point(100, 47);
			this.idText.Name = "idText";
			this.idText.Size = new System.Drawing.Size(220, 19);
			this.idText.TabIndex = 1;
			// 
			// DefalutCheck
			// 
			this.DefalutCheck.AutoSize = true;
			this.DefalutCheck.Location = new System.Drawing.Point(100, 78);
			this.DefalutCheck.Name = "DefalutCheck";
			this.DefalutCheck.TabIndex = 2;
			this.DefalutCheck.Text = VncView.DefaultAccountCheck;
			this.DefalutCheck.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(154, 110);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 26);
			this.okButton.TabIndex = 3;
			this.okButton.Text = VncView.OK;
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(240, 110);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 26);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = VncView.Cancel;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// AccountEditForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(340, 150);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.DefalutCheck);
			this.Controls.Add(this.idText);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AccountEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = VncView.AccountEditCaption;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
