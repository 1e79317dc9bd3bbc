using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using VncGuiApp;

namespace AutoUpdate
{
	/// <summary>
	/// Reads the update information, &lt;update version="a.b.c.d" url="download page"/&gt;, at
	/// the URL given once it is shown. Closes with OK when a newer version's download page was
	/// opened, and with No otherwise.
	/// </summary>
	public class UpdateCheckForm : Form
	{
		private const int timeout = 10000;	// [ms]

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;

		private string url;

		public UpdateCheckForm(string url)
		{
			this.InitializeComponent();
			this.url = url;
		}

		private void UpdateCheckForm_Shown(object sender, EventArgs e)
		{
			// Drawn before the check blocks, so that the dialog reads "checking".
			this.Refresh();
			this.DialogResult = this.CheckForUpdate();
		}

		internal DialogResult CheckForUpdate()
		{
			XmlElement update;
			Version latest;
			try
			{
				WebRequest request = WebRequest.Create(this.url);
				request.Timeout = timeout;
				using (WebResponse response = request.GetResponse())
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(response.GetResponseStream());
					update = doc.DocumentElement;
				}
				latest = new Version(update.GetAttribute("version"));
			}
			catch (Exception)
			{
				return DialogResult.No;
			}

			if (latest <= Assembly.GetExecutingAssembly().GetName().Version ||
				MessageBox.Show(this, string.Format(VncView.UpdateAvailable, latest), VncView.Confirm,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return DialogResult.No;
			}

			try
			{
				Process.Start(update.GetAttribute("url"));
			}
			catch (Exception)
			{
				MessageBox.Show(this, VncErrorMessage.E_START_BROWSER, VncView.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return DialogResult.No;
			}
			return DialogResult.OK;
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
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 24);
			this.label1.Name = "label1";
			this.label1.Text = VncView.UpdateChecking;
			// 
			// UpdateCheckForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(280, 70);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateCheckForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = global::VncGuiApp.Properties.Resources.ProductName;
			this.Shown += new System.EventHandler(this.UpdateCheckForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
