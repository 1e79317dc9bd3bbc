/*
 * Shows a tabbed settings dialog over the VncConfig passed to the constructor. ConfigForm_Load
 * copies its values into the controls. OKButton_Click writes them back, validates port and log
 * period through VncConfigCheck, rebuilds the account list and closes with ok set to true. On the
 * account tab, image index 0 marks the default account; the add and edit handlers move that mark
 * and delete refuses it, while updateButtonStates keeps the buttons in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VncGuiApp
{
	public class ConfigForm : Form
	{
		private System.ComponentModel.IContainer components;
		TabControl ConfigTabControl;
		TabPage CommonTabPage;
		CheckBox AutoReconnectCheckBox;
		TextBox VNGPortTextBox;
		TextBox VNGHostTextBox;
		Label VNGPortLabel;
		Label VNGHostLabel;
		TabPage LogTabPage;
		private Button OKButton;
		private Button CancelButton;
		private TextBox LogPeriodTextBox;
		private ComboBox LogLevelComboBox;
		private Label LogLevelLabel;
		private Label LogPeriodLabel;
		private TabPage accountsPage;
		private Button deleteButton;
		private Button editButton;
		private Button addButton;
		private ListView accountList;
		private ColumnHeader accountName;
		private ColumnHeader accountID;
		private ImageList accountStatus;
		private Label label1;
		private CheckBox saveLogCheck;
		private TabPage modeTabPage;
		private CheckBox hardwareIdCheckBox;

		/// <summary>
		/// True only after OK passes validation and writes the settings back; the cancel handler
		/// resets it to false.
		/// </summary>
		public bool ok = false;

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
			this.ConfigTabControl = new System.Windows.Forms.TabControl();
			this.accountsPage = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.deleteButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.accountList = new System.Windows.Forms.ListView();
			this.accountName = new System.Windows.Forms.ColumnHeader();
			this.accountID = new System.Windows.Forms.ColumnHeader();
			this.accountStatus = new System.Windows.Forms.ImageList(this.components);
			this.CommonTabPage = new System.Windows.Forms.TabPage();
			this.AutoReconnectCheckBox = new System.Windows.Forms.CheckBox();
			this.VNGPortTextBox = new System.Windows.Forms.TextBox();
			this.VNGHostTextBox = new System.Windows.Forms.TextBox();
			this.VNGPortLabel = new System.Windows.Forms.Label();
			this.VNGHostLabel = new System.Windows.Forms.Label();
			this.LogTabPage = new System.Windows.Forms.TabPage();
			this.saveLogCheck = new System.Windows.Forms.CheckBox();
			this.LogPeriodTextBox = new System.Windows.Forms.TextBox();
			this.LogLevelComboBox = new System.Windows.Forms.ComboBox();
			this.LogLevelLabel = new System.Windows.Forms.Label();
			this.LogPeriodLabel = new System.Windows.Forms.Label();
			this.modeTabPage = new System.Windows.Forms.TabPage();
			this.hardwareIdCheckBox = new System.Windows.Forms.CheckBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.ConfigTabControl.SuspendLayout();
			this.accountsPage.SuspendLayout();
			this.CommonTabPage.SuspendLayout();
			this.LogTabPage.SuspendLayout();
			this.modeTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// ConfigTabControl
			// 
			resources.ApplyResources(this.ConfigTabControl, "ConfigTabControl");
			this.ConfigTabControl.Controls.Add(this.accountsPage);
			this.ConfigTabControl.Controls.Add(this.CommonTabPage);
			this.ConfigTabControl.Controls.Add(this.LogTabPage);
			this.ConfigTabControl.Controls.Add(this.modeTabPage);
			this.ConfigTabControl.Name = "ConfigTabControl";
			this.ConfigTabControl.SelectedIndex = 0;
			// 
			// accountsPage
			// 
			resources.ApplyResources(this.accountsPage, "accountsPage");
			this.accountsPage.Controls.Add(this.label1);
			this.accountsPage.Controls.Add(this.deleteButton);
			this.accountsPage.Controls.Add(this.editButton);
			this.accountsPage.Controls.Add(this.addButton);
			this.accountsPage.Controls.Add(this.accountList);
			this.accountsPage.Name = "accountsPage";
			this.accountsPage.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// editButton
			// 
			resources.ApplyResources(this.editButton, "editButton");
			this.editButton.Name = "editButton";
			this.editButton.UseVisualStyleBackColor = true;
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.Name = "addButton";
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// accountList
			// 
			resources.ApplyResources(this.accountList, "accountList");
			this.accountList.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.accountList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.accountName,
            this.accountID});
			this.accountList.FullRowSelect = true;
			this.accountList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.accountList.HideSelection = false;
			this.accountList.MultiSelect = false;
			this.accountList.Name = "accountList";
			this.accountList.SmallImageList = this.accountStatus;
			this.accountList.UseCompatibleStateImageBehavior = false;
			this.accountList.View = System.Windows.Forms.View.Details;
			this.accountList.SelectedIndexChanged += new System.EventHandler(this.accountList_SelectedIndexChanged);
			this.accountList.DoubleClick += new System.EventHandler(this.accountList_DoubleClick);
			// 
			// accountName
			// 
			resources.ApplyResources(this.accountName, "accountName");
			// 
			// accountID
			// 
			resources.ApplyResources(this.accountID, "accountID");
			// 
			// accountStatus
			// 
			this.accountStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("accountStatus.ImageStream")));
			this.accountStatus.TransparentColor = System.Drawing.Color.Transparent;
			this.accountStatus.Images.SetKeyName(0, "checked.png");
			// 
			// CommonTabPage
			// 
			resources.ApplyResources(this.CommonTabPage, "CommonTabPage");
			this.CommonTabPage.Controls.Add(this.AutoReconnectCheckBox);
			this.CommonTabPage.Controls.Add(this.VNGPortTextBox);
			this.CommonTabPage.Controls.Add(this.VNGHostTextBox);
			this.CommonTabPage.Controls.Add(this.VNGPortLabel);
			this.CommonTabPage.Controls.Add(this.VNGHostLabel);
			this.CommonTabPage.Name = "CommonTabPage";
			this.CommonTabPage.UseVisualStyleBackColor = true;
			// 
			// AutoReconnectCheckBox
			// 
			resources.ApplyResources(this.AutoReconnectCheckBox, "AutoReconnectCheckBox");
			this.AutoReconnectCheckBox.Name = "AutoReconnectCheckBox";
			this.AutoReconnectCheckBox.UseVisualStyleBackColor = true;
			// 
			// VNGPortTextBox
			// 
			resources.ApplyResources(this.VNGPortTextBox, "VNGPortTextBox");
			this.VNGPortTextBox.Name = "VNGPortTextBox";
			// 
			// VNGHostTextBox
			// 
			resources.ApplyResources(this.VNGHostTextBox, "VNGHostTextBox");
			this.VNGHostTextBox.Name = "VNGHostTextBox";
			// 
			// VNGPortLabel
			// 
			resources.ApplyResources(this.VNGPortLabel, "VNGPortLabel");
			this.VNGPortLabel.Name = "VNGPortLabel";
			this.VNGPortLabel.Enter += new System.EventHandler(this.VNGPortLabel_Enter);
			// 
			// VNGHostLabel
			// 
			resources.ApplyResources(this.VNGHostLabel, "VNGHostLabel");
			this.VNGHostLabel.Name = "VNGHostLabel";
			this.VNGHostLabel.Enter += new System.EventHandler(this.VNGHostLabel_Enter);
			// 
			// LogTabPage
			// 
			resources.ApplyResources(this.LogTabPage, "LogTabPage");
			this.LogTabPage.Controls.Add(this.saveLogCheck);
			this.LogTabPage.Controls.Add(this.LogPeriodTextBox);
			this.LogTabPage.Controls.Add(this.LogLevelComboBox);
			this.LogTabPage.Controls.Add(this.LogLevelLabel);
			this.LogTabPage.Controls.Add(this.LogPeriodLabel);
			this.LogTabPage.Name = "LogTabPage";
			this.LogTabPage.UseVisualStyleBackColor = true;
			// 
			// saveLogCheck
			// 
			resources.ApplyResources(this.saveLogCheck, "saveLogCheck");
			this.saveLogCheck.Name = "saveLogCheck";
			this.saveLogCheck.UseVisualStyleBackColor = true;
			// 
			// LogPeriodTextBox
			// 
			resources.ApplyResources(this.LogPeriodTextBox, "LogPeriodTextBox");
			this.LogPeriodTextBox.Name = "LogPeriodTextBox";
			// 
			// LogLevelComboBox
			// 
			resources.ApplyResources(this.LogLevelComboBox, "LogLevelComboBox");
			this.LogLevelComboBox.FormattingEnabled = true;
			this.LogLevelComboBox.Name = "LogLevelComboBox";
			// 
			// LogLevelLabel
			// 
			resources.ApplyResources(this.LogLevelLabel, "LogLevelLabel");
			this.LogLevelLabel.Name = "LogLevelLabel";
			this.LogLevelLabel.Enter += new System.EventHandler(this.LogLevelLabel_Enter);
			// 
			// LogPeriodLabel
			// 
			resources.ApplyResources(this.LogPeriodLabel, "LogPeriodLabel");
			this.LogPeriodLabel.Name = "LogPeriodLabel";
			this.LogPeriodLabel.Enter += new System.EventHandler(this.LogPeriodLabel_Enter);
			// 
			// modeTabPage
			// 
			resources.ApplyResources(this.modeTabPage, "modeTabPage");
			this.modeTabPage.Controls.Add(this.hardwareIdCheckBox);
			this.modeTabPage.Name = "modeTabPage";
			this.modeTabPage.UseVisualStyleBackColor = true;
			// 
			// hardwareIdCheckBox
			// 
			resources.ApplyResources(this.hardwareIdCheckBox, "hardwareIdCheckBox");
			this.hardwareIdCheckBox.Name = "hardwareIdCheckBox";
			this.hardwareIdCheckBox.UseVisualStyleBackColor = true;
			// 
			// OKButton
			// 
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Name = "OKButton";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelButton
			// 
			resources.ApplyResources(this.CancelButton, "CancelButton");
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// ConfigForm
			// 
			this.AcceptButton = this.OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ConfigTabControl);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.ConfigForm_Load);
			this.ConfigTabControl.ResumeLayout(false);
			this.accountsPage.ResumeLayout(false);
			this.accountsPage.PerformLayout();
			this.CommonTabPage.ResumeLayout(false);
			this.CommonTabPage.PerformLayout();
			this.LogTabPage.ResumeLayout(false);
			this.LogTabPage.PerformLayout();
			this.modeTabPage.ResumeLayout(false);
			this.modeTabPage.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Held from the constructor and written to directly by OK, so changes land in the object
		/// the caller passed in.
		/// </summary>
		private VncConfig	myConfig;

		public ConfigForm(VncConfig vncConfig)
		{
			InitializeComponent();
			this.myConfig = vncConfig;
		}

		/**
		 *	フォームのロード完了時のイベント
		 */
		private void ConfigForm_Load(object sender, EventArgs e)
		{
			VNGHostTextBox.Text = myConfig.vnConfig.vngDefaultHost.ToString();
			VNGPortTextBox.Text = myConfig.vnConfig.vngDefaultPort.ToString();
			AutoReconnectCheckBox.Checked = myConfig.appConfig.autoReConnect;
			LogPeriodTextBox.Text = myConfig.vnConfig.logPeriod.ToString();
			// Each name is added in the order Enum.GetValues returns. The row just added is
			// selected when it equals the configured level, so Items.Count - 1 is that row's
			// index. If none matches, nothing is selected.
			foreach	(VirtualNetwork.LOG_LEVEL	level in Enum.GetValues(typeof(VirtualNetwork.LOG_LEVEL)))
			{
				LogLevelComboBox.Items.Add(level.ToString());
				if (level == myConfig.vnConfig.logLevel)
				{
					LogLevelComboBox.SelectedIndex = LogLevelComboBox.Items.Count - 1;
				}
			}
			// Logging shows as on for any level but NONE. OK maps the box back to INFO or NONE, so
			// any other stored level comes back as INFO.
			saveLogCheck.Checked = (myConfig.vnConfig.logLevel != VirtualNetwork.LOG_LEVEL.NONE);

			if (myConfig.accounts != null)
			{
				foreach (VncConfig.AccountInfo account in myConfig.accounts)
				{
					ListViewItem item = accountList.Items.Add(account.name);
					item.SubItems.Add(account.id);
					// Image 0 is the checked icon marking the default account, and -1 shows none;
					// OK reads the same index back as isDefault.
					item.ImageIndex = account.isDefault ? 0 : -1;
				}
			}

			hardwareIdCheckBox.Checked = myConfig.appConfig.useHardwareId;
			// Subscribed after the initial Checked assignment, so loading a stored true does not
			// run the hardware check and prompt.
			hardwareIdCheckBox.CheckedChanged += new EventHandler(hardwareIdCheckBox_CheckedChanged);

			// The common tab is removed, so host, port and auto-reconnect keep their loaded values
			// and OK writes those same values back.
			ConfigTabControl.TabPages.Remove(CommonTabPage);
		}

		/**
		 *	OKボタンが押下された時のイベント
		 */
		private void OKButton_Click(object sender, EventArgs e)
		{
			// ログレベル取得
			myConfig.vnConfig.logLevel = saveLogCheck.Checked ? VirtualNetwork.LOG_LEVEL.INFO : VirtualNetwork.LOG_LEVEL.NONE;
			// The fields are read back before the check. Text that is not a number reads as 0, so
			// the check rejects it.
			myConfig.vnConfig.vngDefaultHost = new System.Text.StringBuilder(VNGHostTextBox.Text);
			int.TryParse(VNGPortTextBox.Text, out myConfig.vnConfig.vngDefaultPort);
			myConfig.appConfig.autoReConnect = AutoReconnectCheckBox.Checked;
			int.TryParse(LogPeriodTextBox.Text, out myConfig.vnConfig.logPeriod);

			// パラメータチェック
			int result = VncConfigCheck();
			if (result != 0)
			{
				// Shows the message for the code followed by the code in parentheses; returning
				// keeps the dialog open with ok still false.
				MessageBox.Show(VncGuiApp.GetErrorMessage(result) + "(" + result.ToString() + ")", global::VncGuiApp.Properties.Resources.AppName + " " + VncView.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The list is rebuilt from the rows in display order. Subitem 1 holds the ID. A config
			// loaded with no list gets a new one.
			if (myConfig.accounts == null)
			{
				myConfig.accounts = new List<VncConfig.AccountInfo>();
			}
			myConfig.accounts.Clear();
			foreach (ListViewItem item in accountList.Items)
			{
				VncConfig.AccountInfo account = new VncConfig.AccountInfo(item.Text, item.SubItems[1].Text, item.ImageIndex == 0);
				myConfig.accounts.Add(account);
			}
			myConfig.appConfig.useHardwareId = hardwareIdCheckBox.Checked;

			// 完了処理へ(自動終了)
			ok = true;
			Close();
		}

		/**
		 *	Cancelボタンが押下された時のイベント
		 */
		private void CancelButton_Click(object sender, EventArgs e)
		{
			ok = false;
			Close();
		}

		/**
		 *	パラメータチェック
		 */
		private int VncConfigCheck()
		{
			// 1～65535の範囲内かチェック
			if (myConfig.vnConfig.vngDefaultPort < 1 || 65535 < myConfig.vnConfig.vngDefaultPort)
			{
				// E_VNG_PORT_FORM (214) means the port is outside 1 to 65535, E_LOG_DAYS_FORM (215)
				// means the log period is below 1, and 0 means both pass.
				return (int)VncGuiApp.VncErrorCode.E_VNG_PORT_FORM;
			}

			// 1以上のValueかチェック
			if (myConfig.vnConfig.logPeriod < 1)
			{
				// The port is tested first, so with port 0 and log period 0 only the port code
				// comes back.
				return (int)VncGuiApp.VncErrorCode.E_LOG_DAYS_FORM;
			}

			return 0;
		}

		/**
		 *	ラベルへのカーソル移動を担うイベント
		 */
		private void VNGHostLabel_Enter(object sender, EventArgs e)
		{
			// Each label's Enter handler passes focus on to the input it names.
			VNGHostTextBox.Focus();
		}
		private void VNGPortLabel_Enter(object sender, EventArgs e)
		{
			VNGPortTextBox.Focus();
		}
		private void LogPeriodLabel_Enter(object sender, EventArgs e)
		{
			LogPeriodTextBox.Focus();
		}
		private void LogLevelLabel_Enter(object sender, EventArgs e)
		{
			LogLevelComboBox.Focus();
		}

		private void updateButtonStates()
		{
			// Edit needs a selection. Delete needs exactly one selected row that is not the
			// default, the same test deleteButton_Click repeats before removing.
			this.editButton.Enabled = (accountList.SelectedItems.Count > 0);
			this.deleteButton.Enabled = (accountList.Items.Count > 0 && accountList.SelectedItems.Count == 1 && accountList.SelectedItems[0].ImageIndex != 0);
		}

		/**
		 *	アカウント追加ボタンのクリックイベント
		 */
		private void addButton_Click(object sender, EventArgs e)
		{
			AccountEditForm dialog = new AccountEditForm(this.accountList, true);
			// The first account has to be the default, so the dialog is preset to default with the
			// box locked.
			if (accountList.Items.Count == 0)
			{
				dialog.IsDefault = true;
				dialog.DefalutCheck.Enabled = false;
			}
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				if (dialog.IsDefault)
				{
					// A new default takes the mark from every existing row before its own row is
					// added with image 0.
					foreach(ListViewItem item in accountList.Items)
					{
						item.ImageIndex = -1;
					}
				}
				ListViewItem account = new ListViewItem(new string[] { dialog.AccountName, dialog.AccountID });
				account.ImageIndex = dialog.IsDefault ? 0 : -1;
				this.accountList.Items.Add(account);
			}
			// Forms shown with ShowDialog are not disposed on close, so the dialog is disposed
			// here whatever button ended it.
			dialog.Dispose();
			updateButtonStates();
		}

		/**
		 *	アカウント編集ボタンのクリックイベント
		 */
		private void editButton_Click(object sender, EventArgs e)
		{
			if(accountList.SelectedItems.Count == 1)
			{
				ListViewItem account = accountList.SelectedItems[0];
				AccountEditForm dialog = new AccountEditForm(this.accountList, false);
				dialog.AccountName = account.Text;
				dialog.AccountID = account.SubItems[1].Text;
				dialog.IsDefault = (account.ImageIndex == 0);
				if (dialog.IsDefault)
				{
					// An existing default can't be unmarked here; the mark only moves when another
					// account is made default.
					dialog.DefalutCheck.Enabled = false;
				}
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					account.Text = dialog.AccountName;
					account.SubItems[1].Text = dialog.AccountID;
					if (dialog.IsDefault)
					{
						foreach(ListViewItem item in accountList.Items)
						{
							item.ImageIndex = (account == item) ? 0 : -1;
						}
					}
                }
				dialog.Dispose();
            }
			updateButtonStates();
		}

		/**
		 *	アカウント削除ボタンのクリックイベント
		 */
		private void deleteButton_Click(object sender, EventArgs e)
		{
			if (accountList.Items.Count > 0 && accountList.SelectedItems.Count == 1 && accountList.SelectedItems[0].ImageIndex != 0)
			{
				// MultiSelect is off, so SelectedIndices[0] is the one selected row.
				accountList.Items.RemoveAt(accountList.SelectedIndices[0]);
			}
			updateButtonStates();
		}

		/**
		 *	アカウントリスト選択状態が変更された時のイベント
		 */
		private void accountList_SelectedIndexChanged(object sender, EventArgs e)
		{
			updateButtonStates();
		}

		/**
		 *	アカウントリストがダブルクリックされたときのイベント
		 */
		private void accountList_DoubleClick(object sender, EventArgs e)
		{
			// Double-click takes the edit button's path, including its single-selection guard.
			editButton_Click(sender, e);
		}

		/**
		 *	ハードウェア認証のチェックボタン変更時のイベント
		 */
		private void hardwareIdCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (hardwareIdCheckBox.Checked)
			{
				HardwareIdentifier identifier = HardwareIdentifier.Get();
				if (!( identifier.HasEnoughInformation() ))
				{
					identifier.ShowErrorMessage(this);
					// Clearing the box raises CheckedChanged again, but with Checked false the
					// handler does nothing, so it does not loop.
					hardwareIdCheckBox.Checked = false;
					return;
				}
				// Cancel at the confirmation also unticks the box; only OK leaves hardware
				// authentication selected.
				if (MessageBox.Show(this, VncView.EnableHardwareAuth, VncView.Confirm, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					hardwareIdCheckBox.Checked = false;
				}
			}
		}

	}
}
