/*
 * Builds a text report when the form loads. It has one tab-separated line per network adapter: its
 * name, description, operational status and IPv4 addresses. A closing line says whether an adapter
 * whose description contains the VNICDevice setting was seen. If the adapter information cannot be
 * read, an error box appears and the report box stays empty.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using VncGuiApp;
using VncGuiApp.Properties;

namespace VncDiagnostics
{
	/// <summary>
	/// Lists this machine's network adapters and says whether the virtual adapter that the
	/// VNICDevice setting names is there.
	/// </summary>
	public class DiagForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox reportText;
		private System.Windows.Forms.Button closeButton;

		public DiagForm()
		{
			this.InitializeComponent();
		}

		private void DiagForm_Load(object sender, EventArgs e)
		{
			try
			{
				StringBuilder report = new StringBuilder();
				// If several adapters match, the last one in enumeration order is reported.
				NetworkInterface virtualAdapter = null;
				foreach (NetworkInterface nif in NetworkInterface.GetAllNetworkInterfaces())
				{
					// Only IPv4 addresses are listed, so an adapter with only IPv6 addresses ends
					// its line with an empty column.
					var addresses = nif.GetIPProperties().UnicastAddresses
						.Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)
						.Select(ip => ip.Address.ToString());
					report.AppendLine(nif.Name + "\t" + nif.Description + "\t" + nif.OperationalStatus + "\t" + string.Join(", ", addresses));
					// Matched as VirtualNetwork matches it: by a part of the description.
					if (nif.Description.IndexOf(Settings.Default.VNICDevice) >= 0)
					{
						virtualAdapter = nif;
					}
				}
				report.AppendLine();
				// The found message also gives that adapter's operational status.
				report.AppendLine(virtualAdapter != null
					? string.Format(VncView.DiagVirtualAdapterFound, Settings.Default.VNICDevice, virtualAdapter.OperationalStatus)
					: string.Format(VncView.DiagVirtualAdapterMissing, Settings.Default.VNICDevice));
				this.reportText.Text = report.ToString();
			}
			catch (NetworkInformationException)
			{
				// The numeric code is appended to the message, so this shows the E_GET_IF_INFO
				// text followed by "(310)".
				VncGuiApp.VncGuiApp.VncErrorCode code = VncGuiApp.VncGuiApp.VncErrorCode.E_GET_IF_INFO;
				MessageBox.Show(VncGuiApp.VncGuiApp.GetErrorMessage(code) + "(" + (int)code + ")", VncView.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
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
			this.reportText = new System.Windows.Forms.TextBox();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// reportText
			// 
			this.reportText.Location = new System.Drawing.Point(12, 12);
			this.reportText.Multiline = true;
			this.reportText.Name = "reportText";
			this.reportText.ReadOnly = true;
			this.reportText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.reportText.Size = new System.Drawing.Size(456, 220);
			this.reportText.TabIndex = 1;
			this.reportText.WordWrap = false;
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(388, 242);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(80, 26);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = VncView.Close;
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// DiagForm
			// 
			this.AcceptButton = this.closeButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(480, 280);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.reportText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiagForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = VncView.DiagCaption;
			this.Load += new System.EventHandler(this.DiagForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
