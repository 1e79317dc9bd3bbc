/*
 * Draws a connect button whose background image and Enabled state follow a two-bit status: bit 1
 * online, bit 0 enabled. The value 0 to 3 indexes the images array. realStatus keeps what the
 * caller set and fakeStatus what is shown. DisableUntilStatusChange clears the enabled bit in the
 * shown status until CurrentStatus is set to a different value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;

namespace VncGuiAppLib
{
	public class ConnectButton : System.Windows.Forms.UserControl
	{
		public enum Status
		{
			Offline_Disable	= 0,
			Offline_Enable	= 1,
			Online_Disable	= 2,
			Online_Enable	= 3,

			OnlineMask		= 2,
			Online			= 2,
			Offline			= 0,

			EnableMask		= 1,
			Enable			= 1,
			Disable			= 0,
		}

		public Status CurrentStatus
		{
			// Returns the shown status, which may be the disabled form of the one last set.
			get { return fakeStatus; }
			set
			{
				if (realStatus != value)
				{
					// Setting the same value again keeps a temporary disable in force.
					disableTemporary = false;
					realStatus = value;
				}
				UpdateStatus();
			}
		}

		public void DisableUntilStatusChange()
		{
			disableTemporary = true;
			UpdateStatus();

		}

		private void UpdateStatus()
		{
			if (disableTemporary)
			{
				// Example: Online_Enable (3) with the enable bit cleared gives Online_Disable (2),
				// so images[2] is drawn and the control is disabled.
				fakeStatus = realStatus & ~(Status.EnableMask);
			}
			else
			{
				fakeStatus = realStatus;
			}
			BackgroundImage = images[(int)fakeStatus];
			bool enable = ((fakeStatus & Status.EnableMask) != 0);
			if (Enabled != enable)
			{
				Enabled = enable;
			}
			Invalidate();
		}

		public ConnectButton()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			images = new Image[4] { global::VncGuiApp.Properties.Resources.main2_off_d,
				                    global::VncGuiApp.Properties.Resources.main2_off_e,
				                    global::VncGuiApp.Properties.Resources.main2_on_d,
				                    global::VncGuiApp.Properties.Resources.main2_on_e };
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ConnectButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.BackgroundImage = global::VncGuiApp.Properties.Resources.main2_off_e;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Name = "ConnectButton";
			this.Size = new System.Drawing.Size(80, 32);
			this.ResumeLayout(false);

		}
		#endregion

		private Status	realStatus;
		private Status	fakeStatus;
		private bool	disableTemporary;
		private Image[] images;
		private System.ComponentModel.IContainer components;
	}
}
