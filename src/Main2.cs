/*
 * A window that polls the application object on a timer and shows its connection state in labels,
 * menus, the connect button and a tray icon. MainViewTimer_Tick asks myApp for fresh status, and
 * ViewAppStatus dispatches on appStatus to one View method per state. Each View method redraws
 * menus, button and tray only on the tick the state changes, as tracked in oldAppStatus, and some
 * also refresh live values on every tick. User actions write into myApp.vncConfig and call myApp,
 * and later ticks show the result. The form closes only when the status reads QUIT; any other
 * close is cancelled and routed through the quit confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using VncGui;
using VncGuiApp;
using VncGuiAppLib;
using VncDiagnostics;

namespace VncGuiApp
{
    public class Main2 : Form
    {
        /// <summary>
        /// Polling period in milliseconds while the state is steady: not connected, connected or
        /// quitting.
        /// </summary>
        private const int view_interval = 1000;
        /// <summary>
        /// Faster polling in milliseconds while connecting or disconnecting, so the tray animation
        /// advances five times a second.
        /// </summary>
        private const int view_interval_connecting = 200;
        /// <summary>
        /// Timeout in milliseconds passed to ShowBalloonTip for the state-change balloons.
        /// </summary>
        private const int showing_balloon_tip = 500;

        /// <summary>
        /// Shows a modal error box whose text is the code's message followed by its number in
        /// parentheses, so code 5 gives "...(5)". The caption is the product name, a space and the
        /// error word.
        /// </summary>
        private void ShowErrorMessage(VncGuiApp.VncErrorCode errorCode)
        {
            MessageBox.Show(
                    VncGuiApp.GetErrorMessage(errorCode) +
                     "("+ ((int)errorCode).ToString() + ")",
                    Properties.Resources.ProductName
                    + " " + VncView.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        //--------------------------------------------
        //      メンバ
        //--------------------------------------------
        private VncGuiApp myApp;
        /// <summary>
        /// State rendered on the previous tick. It starts as NONE so that whatever state the first
        /// tick sees counts as a change and gets a full redraw.
        /// </summary>
        private VncStatus.AppStatus oldAppStatus;

        /// <summary>
        /// Stays null when the list fails to parse in Load. The connect path then skips the lookup
        /// and reports that no server entry was found.
        /// </summary>
        private VnmgList vnmgList;

        //--------------------------------------------
        //      インスタンス生成系メソッド
        //--------------------------------------------

        /// <summary>
        /// Windows Forms デザイナで自動的に生成されたスタブ
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns the timer, context menu and tray icon, so disposing it releases them
            // together with the form.
            if (disposing && (components != null)) components.Dispose();
            // The base class disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows Forms デザイナのためにインスタンスがつくられる
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(Main2));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveHardwareIdentifierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForupdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusImage = new System.Windows.Forms.PictureBox();
            this.accounts = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.DurationValueLabel = new System.Windows.Forms.Label();
            this.IPAddressValueLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.OutValueLabel = new System.Windows.Forms.Label();
            this.InValueLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.connectButton = new VncGuiAppLib.ConnectButton();
            this.MainViewTimer = new System.Windows.Forms.Timer(this.components);
            this.MainContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.connectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLogFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MainNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.StatusValueLabel = new System.Windows.Forms.Label();
            this.line4 = new VncGuiAppLib.Line();
            this.line3 = new VncGuiAppLib.Line();
            this.line2 = new VncGuiAppLib.Line();
            this.line1 = new VncGuiAppLib.Line();
            this.menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).BeginInit();
            this.panel1.SuspendLayout();
            this.MainContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuMToolStripMenuItem,
            this.supportToolStripMenuItem});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            // 
            // menuMToolStripMenuItem
            // 
            this.menuMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.menuMToolStripMenuItem.Name = "menuMToolStripMenuItem";
            resources.ApplyResources(this.menuMToolStripMenuItem, "menuMToolStripMenuItem");
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            resources.ApplyResources(this.connectToolStripMenuItem, "connectToolStripMenuItem");
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            resources.ApplyResources(this.disconnectToolStripMenuItem, "disconnectToolStripMenuItem");
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // supportToolStripMenuItem
            // 
            this.supportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.saveLogFileToolStripMenuItem,
            this.saveHardwareIdentifierToolStripMenuItem,
            this.diagnosticsToolStripMenuItem,
            this.checkForupdateToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            resources.ApplyResources(this.supportToolStripMenuItem, "supportToolStripMenuItem");
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // saveLogFileToolStripMenuItem
            // 
            this.saveLogFileToolStripMenuItem.Name = "saveLogFileToolStripMenuItem";
            resources.ApplyResources(this.saveLogFileToolStripMenuItem, "saveLogFileToolStripMenuItem");
            this.saveLogFileToolStripMenuItem.Click += new System.EventHandler(this.saveLogFileToolStripMenuItem_Click);
            // 
            // saveHardwareIdentifierToolStripMenuItem
            // 
            this.saveHardwareIdentifierToolStripMenuItem.Name = "saveHardwareIdentifierToolStripMenuItem";
            resources.ApplyResources(this.saveHardwareIdentifierToolStripMenuItem, "saveHardwareIdentifierToolStripMenuItem");
            this.saveHardwareIdentifierToolStripMenuItem.Click += new System.EventHandler(this.saveHardwareIdentifierToolStripMenuItem_Click);
            // 
            // diagnosticsToolStripMenuItem
            // 
            this.diagnosticsToolStripMenuItem.Name = "diagnosticsToolStripMenuItem";
            resources.ApplyResources(this.diagnosticsToolStripMenuItem, "diagnosticsToolStripMenuItem");
            this.diagnosticsToolStripMenuItem.Click += new System.EventHandler(this.diagnosticsToolStripMenuItem_Click);
            // 
            // checkForupdateToolStripMenuItem
            // 
            this.checkForupdateToolStripMenuItem.Name = "checkForupdateToolStripMenuItem";
            resources.ApplyResources(this.checkForupdateToolStripMenuItem, "checkForupdateToolStripMenuItem");
            this.checkForupdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusImage
            // 
            this.statusImage.BackColor = System.Drawing.Color.Transparent;
            this.statusImage.BackgroundImage = global::VncGuiApp.Properties.Resources.main2_status_off;
            resources.ApplyResources(this.statusImage, "statusImage");
            this.statusImage.Name = "statusImage";
            this.statusImage.TabStop = false;
            // 
            // accounts
            // 
            this.accounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.accounts.FormattingEnabled = true;
            resources.ApplyResources(this.accounts, "accounts");
            this.accounts.Name = "accounts";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.label2.Name = "label2";
            // 
            // DurationValueLabel
            // 
            resources.ApplyResources(this.DurationValueLabel, "DurationValueLabel");
            this.DurationValueLabel.ForeColor = System.Drawing.Color.Black;
            this.DurationValueLabel.Name = "DurationValueLabel";
            // 
            // IPAddressValueLabel
            // 
            resources.ApplyResources(this.IPAddressValueLabel, "IPAddressValueLabel");
            this.IPAddressValueLabel.ForeColor = System.Drawing.Color.Black;
            this.IPAddressValueLabel.Name = "IPAddressValueLabel";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            // 
            // OutValueLabel
            // 
            resources.ApplyResources(this.OutValueLabel, "OutValueLabel");
            this.OutValueLabel.ForeColor = System.Drawing.Color.Black;
            this.OutValueLabel.Name = "OutValueLabel";
            // 
            // InValueLabel
            // 
            resources.ApplyResources(this.InValueLabel, "InValueLabel");
            this.InValueLabel.ForeColor = System.Drawing.Color.Black;
            this.InValueLabel.Name = "InValueLabel";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::VncGuiApp.Properties.Resources.main2_bg;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.connectButton);
            this.panel1.Controls.Add(this.statusImage);
            this.panel1.Controls.Add(this.accounts);
            this.panel1.Name = "panel1";
            // 
            // connectButton
            // 
            this.connectButton.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.connectButton, "connectButton");
            this.connectButton.CurrentStatus = VncGuiAppLib.ConnectButton.Status.Offline_Disable;
            this.connectButton.Name = "connectButton";
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
            // 
            // MainViewTimer
            // 
            this.MainViewTimer.Interval = view_interval;
            this.MainViewTimer.Tick += new System.EventHandler(this.MainViewTimer_Tick);
            // 
            // MainContextMenuStrip
            // 
            this.MainContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem1,
            this.disconnectToolStripMenuItem1,
            this.toolStripMenuItem1,
            this.settingsToolStripMenuItem1,
            this.saveLogFileToolStripMenuItem1,
            this.aboutToolStripMenuItem1,
            this.helpToolStripMenuItem1,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem1});
            this.MainContextMenuStrip.Name = "MainContextMenuStrip";
            resources.ApplyResources(this.MainContextMenuStrip, "MainContextMenuStrip");
            // 
            // connectToolStripMenuItem1
            // 
            this.connectToolStripMenuItem1.Name = "connectToolStripMenuItem1";
            resources.ApplyResources(this.connectToolStripMenuItem1, "connectToolStripMenuItem1");
            this.connectToolStripMenuItem1.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem1
            // 
            this.disconnectToolStripMenuItem1.Name = "disconnectToolStripMenuItem1";
            resources.ApplyResources(this.disconnectToolStripMenuItem1, "disconnectToolStripMenuItem1");
            this.disconnectToolStripMenuItem1.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // settingsToolStripMenuItem1
            // 
            this.settingsToolStripMenuItem1.Name = "settingsToolStripMenuItem1";
            resources.ApplyResources(this.settingsToolStripMenuItem1, "settingsToolStripMenuItem1");
            this.settingsToolStripMenuItem1.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // saveLogFileToolStripMenuItem1
            // 
            this.saveLogFileToolStripMenuItem1.Name = "saveLogFileToolStripMenuItem1";
            resources.ApplyResources(this.saveLogFileToolStripMenuItem1, "saveLogFileToolStripMenuItem1");
            this.saveLogFileToolStripMenuItem1.Click += new System.EventHandler(this.saveLogFileToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            resources.ApplyResources(this.aboutToolStripMenuItem1, "aboutToolStripMenuItem1");
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            resources.ApplyResources(this.helpToolStripMenuItem1, "helpToolStripMenuItem1");
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            resources.ApplyResources(this.exitToolStripMenuItem1, "exitToolStripMenuItem1");
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // MainNotifyIcon
            // 
            this.MainNotifyIcon.ContextMenuStrip = this.MainContextMenuStrip;
            resources.ApplyResources(this.MainNotifyIcon, "MainNotifyIcon");
            this.MainNotifyIcon.DoubleClick += new System.EventHandler(this.MainNotifyIcon_DoubleClick);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.label5.Name = "label5";
            // 
            // StatusValueLabel
            // 
            resources.ApplyResources(this.StatusValueLabel, "StatusValueLabel");
            this.StatusValueLabel.ForeColor = System.Drawing.Color.Black;
            this.StatusValueLabel.Name = "StatusValueLabel";
            // 
            // line4
            // 
            this.line4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.line4, "line4");
            this.line4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.line4.LineWidth = 1;
            this.line4.Name = "line4";
            // 
            // line3
            // 
            this.line3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.line3, "line3");
            this.line3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.line3.LineWidth = 1;
            this.line3.Name = "line3";
            // 
            // line2
            // 
            this.line2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.line2, "line2");
            this.line2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.line2.LineWidth = 1;
            this.line2.Name = "line2";
            // 
            // line1
            // 
            this.line1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.line1, "line1");
            this.line1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.line1.LineWidth = 1;
            this.line1.Name = "line1";
            // 
            // Main2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.line4);
            this.Controls.Add(this.line3);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.StatusValueLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.InValueLabel);
            this.Controls.Add(this.OutValueLabel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.IPAddressValueLabel);
            this.Controls.Add(this.DurationValueLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "Main2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main2_FormClosing);
            this.Load += new System.EventHandler(this.Main2_Load);
            this.Shown += new System.EventHandler(this.Main2_Shown);
            this.Resize += new System.EventHandler(this.Main2_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).EndInit();
            this.panel1.ResumeLayout(false);
            this.MainContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Container passed to the timer, context menu and tray icon constructors. Dispose releases
        /// these through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip;
        private ToolStripMenuItem menuMToolStripMenuItem;
        private ToolStripMenuItem supportToolStripMenuItem;
        private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem saveLogFileToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private PictureBox statusImage;
        /// <summary>
        /// Its items are built in ResetAccounts in the same order as myApp.vncConfig.accounts, so
        /// SelectedIndex can index that list directly.
        /// </summary>
        private ComboBox accounts;
        private Label label1;
        private Label label2;
        private Label DurationValueLabel;
        private Label IPAddressValueLabel;
        private Label label7;
        private Label OutValueLabel;
        private Label InValueLabel;
        private Panel panel1;
        /// <summary>
        /// Its CurrentStatus is set by each View method to show online/offline and
        /// enabled/disabled. Clicks are routed by appStatus in connectButton_Click.
        /// </summary>
        private VncGuiAppLib.ConnectButton connectButton;
        /// <summary>
        /// Drives all status polling. It stops itself during each tick so that a modal error box
        /// cannot start overlapping ticks.
        /// </summary>
        private System.Windows.Forms.Timer MainViewTimer;
        private ContextMenuStrip MainContextMenuStrip;
        /// <summary>
        /// Tray icon with the same context menu. The View methods update its icon, tooltip and
        /// balloons, and double-clicking it restores the window after it was hidden on minimize.
        /// </summary>
        private NotifyIcon MainNotifyIcon;
        private ToolStripMenuItem connectToolStripMenuItem1;
        private ToolStripMenuItem disconnectToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem settingsToolStripMenuItem1;
        private ToolStripMenuItem saveLogFileToolStripMenuItem1;
        private ToolStripMenuItem aboutToolStripMenuItem1;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem exitToolStripMenuItem1;
        private Label label5;
        private Label StatusValueLabel;
        private ToolStripMenuItem diagnosticsToolStripMenuItem;
        private ToolStripMenuItem checkForupdateToolStripMenuItem;
        private VncGuiAppLib.Line line1;
        private VncGuiAppLib.Line line2;
        private VncGuiAppLib.Line line3;
        private VncGuiAppLib.Line line4;
        private ToolStripMenuItem saveHardwareIdentifierToolStripMenuItem;


        //--------------------------------------------
        //      コンストラクタ
        //--------------------------------------------
        public Main2(VncGuiApp vncGuiApp)
        {
            // Controls must exist before any field below is touched.
            InitializeComponent();

            // Every status read and every command in this form goes through this object.
            myApp = vncGuiApp;
            // Forces a full redraw on the first tick.
            oldAppStatus = VncStatus.AppStatus.NONE;
        }

        /// <summary>
        /// Runs before the window is first shown. It starts polling, fills the account list, and
        /// loads the server list used to resolve the host part of an account id.
        /// </summary>
        private void Main2_Load(object sender, EventArgs e)
        {
            // 既にエラーが設定されていたら、エラーを表示して終了する
            if (myApp.vncStatus.appStatus == VncStatus.AppStatus.QUIT)
            {
                // A QUIT status already present at load means startup failed. The error is shown
                // and the form closes, which FormClosing permits in QUIT. The tray icon is hidden
                // first: a form closed in Load is never disposed, so its icon would stay up.
                ShowErrorMessage(myApp.vncStatus.vncLastError);
                // Hiding the icon before Close keeps a stale icon from being left in the tray.
                MainNotifyIcon.Visible = false;
                // FormClosing lets this close through because the status is already QUIT.
                Close();
                return;
            }

            // 画面更新タイマーを起動する。
            MainViewTimer.Enabled = true;
            // Polling starts here, so the first tick fires one view_interval after load.
            MainViewTimer.Start();

            // Fills the account list before Shown checks whether any account is selected.
            UpdateUI();

            try
            {
                // Only ParseException is caught here. Other exceptions from loading propagate out
                // of Load.
                vnmgList = VnmgList.LoadDefault();
            }
            catch (VnmgList.ParseException)
            {
                // Startup continues without the list, and every later connect attempt reports
                // E_NO_VNMG.
                MessageBox.Show(VncErrorMessage.E_LOAD_VNMG_LIST,
                    VncView.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Covers the window close box and the Close calls alike. Outside QUIT the close is
        /// cancelled and the quit confirmation runs instead. The form then closes from
        /// ViewAppStatusQuit once a tick sees QUIT.
        /// </summary>
        private void Main2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close in ViewAppStatusQuit and in Load passes here only because the status is
            // already QUIT.
            if (myApp.vncStatus.appStatus != VncStatus.AppStatus.QUIT)
            {
                // Must be set before the confirmation, because the dialog result does not decide
                // whether this particular close proceeds.
                e.Cancel = true;
                exitToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Minimizing sends the window to the tray: the form is hidden and only the notify icon
        /// stays reachable.
        /// </summary>
        private void Main2_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                Hide();
            }
        }

        //--------------------------------------------
        //      Connectボタン
        //--------------------------------------------
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // -1 means ResetAccounts found no default account, or the list is empty.
            if (accounts.SelectedIndex < 0)
            {   // アカウントが設定されていないので初期設定へ入る
                // Routes the user into the settings dialog instead of connecting.
                MessageBox.Show(VncView.FirstSettingsDialogText, VncView.FirstSettingsDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                settingsToolStripMenuItem_Click(sender, e);
                return;
            }

            // Valid because the combo items were added in the same order as this list.
            VncConfig.AccountInfo account = myApp.vncConfig.accounts[accounts.SelectedIndex];

            // Rejects ids that fail these checks before the password prompt opens.
            if (AccountUtils.isTooLongUserId(account.id) ||
                AccountUtils.isIllformedUserId(account.id))
            {
                MessageBox.Show(VncErrorMessage.E_NO_DOMAIN, VncView.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Modal prompt that supplies the password. It is disposed on every exit path below.
            Identify2Form form = new Identify2Form();
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Splits the account id at '@': "user@host" gives userID "user" and userHost
                // "host". "user" alone gives an empty host, and "a@b@c" keeps only "a" and "b".
                string[] parts = account.id.Split(new char[] { '@' });

                string userID = parts[0].Length > 0 ? parts[0] : "";
                string userHost = parts.Length > 1 && parts[1].Length > 0 ? parts[1] : "";

                // These config fields are what VncConnect consumes. They are set before the
                // password and server checks, so a later failure leaves the id and domain already
                // overwritten.
                myApp.vncConfig.vnConfig.userID = new System.Text.StringBuilder(userID);
                myApp.vncConfig.vnConfig.domain = new System.Text.StringBuilder(userHost);

                string passwd = form.Password;
                // When hardware binding is on, the typed password is replaced by one derived from
                // it and the machine identity.
                if ( myApp.vncConfig.appConfig.useHardwareId )
                {
                    var hwId = HardwareIdentifier.Get();
                    if (hwId.HasEnoughInformation())
                    {
                        passwd = hwId.GeneratePassword(passwd);
                        myApp.Log(VirtualNetwork.LOG_LEVEL.INFO, "HardwareAuthentication_Active");
                    }
                    else
                    {
                        // Not enough machine information means no derived password can be made, so
                        // the connect is abandoned.
                        hwId.ShowErrorMessage(this);
                        form.Dispose();
                        return;
                    }
                }
                myApp.vncConfig.vnConfig.password = new System.Text.StringBuilder( passwd );
                //
                // サーバーアドレスを受信。
                //
                VnmgList.Vnmg? vng = null;
                // The host part selects the server address and port. An empty host or a null list
                // leaves vng null.
                if ( vnmgList != null )
                {
                    vng = vnmgList.Find(userHost);
                }
                // Without a matching entry there is no server to connect to, so the attempt stops
                // with a warning.
                if (vng != null)
                {
                    // get from vnmglist
                    myApp.vncConfig.vnConfig.vngHost = new System.Text.StringBuilder(vng.Value.Address);
                    myApp.vncConfig.vnConfig.vngPort = vng.Value.Port;
                }
                else
                {
                    MessageBox.Show(VncErrorMessage.E_NO_VNMG,
                        VncView.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    form.Dispose();
                    return;
                }

                // Keeps the button from being pressed again until a tick observes a new state.
                connectButton.DisableUntilStatusChange();

                // Only starts the connection. Its progress and errors are seen through later
                // polls.
                myApp.VncConnect();
            }

            form.Dispose();

            // Reached on OK after VncConnect and on Cancel alike. It leaves polling running
            // whatever happened before.
            MainViewTimer.Enabled = true;
            MainViewTimer.Start();
        }

        //--------------------------------------------
        //      Disconnectボタン
        //--------------------------------------------
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same double-press guard as in connect. Progress shows through the DISCONNECTING
            // state on later ticks.
            connectButton.DisableUntilStatusChange();
            myApp.VncDisconnect();
        }

        /// <summary>
        /// ConfigForm edits myApp.vncConfig. The using block disposes the dialog whether or not it
        /// was confirmed.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ConfigForm form = new ConfigForm(myApp.vncConfig))
            {
                form.ShowDialog(this);

                // Only a confirmed dialog applies the log level, saves the config and rebuilds the
                // account list. Rebuilding resets the selection to the default account.
                if (form.ok)
                {
                    myApp.SetLogLevel();
                    myApp.vncConfig.WriteVncConfig();
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Call after any change to the account list or the hardware-id setting.
        /// </summary>
        private void UpdateUI()
        {
            ResetAccounts();
            // Saving the hardware identifier is offered only while hardware binding is configured.
            saveHardwareIdentifierToolStripMenuItem.Enabled = myApp.vncConfig.appConfig.useHardwareId;
        }

        /// <summary>
        /// Rebuilds the combo from the config. If several accounts are marked default, the last one
        /// wins; if none is, nothing is selected.
        /// </summary>
        private void ResetAccounts()
        {
            accounts.Items.Clear();

            int i = 0;
            int index = -1;
            foreach (var account in myApp.vncConfig.accounts)
            {
                accounts.Items.Add(account.name);
                if (account.isDefault)
                {
                    index = i;
                }
                i++;
            }
            // -1 is a valid SelectedIndex and clears the selection.
            accounts.SelectedIndex = index;
        }


        //--------------------------------------------
        //      Quit VLAN button
        //--------------------------------------------
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reached from both exit menu items and from any cancelled window close.
            DialogResult result =
                MessageBox.Show(
                    VncView.QuitConfirmDialogText,
                    VncView.QuitConfirmDialogCaption,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question);
            // Cancel or closing the box leaves everything running.
            if(result != DialogResult.OK) {
                return;
            }

            // The window closes later, when a tick sees QUIT and ViewAppStatusQuit calls Close.
            myApp.VncQuit();
            // Hidden at once so the tray no longer offers actions during shutdown.
            MainNotifyIcon.Visible = false;
        }

        //--------------------------------------------
        //      バージョン情報表示ボタン
        //--------------------------------------------
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the version held in the config.
            VersionForm form = new VersionForm(myApp.vncConfig.vnConfig.appVersion.ToString());
            form.ShowDialog(this);
            form.Dispose();
        }

        //--------------------------------------------
        //      ログ保存ボタン
        //--------------------------------------------
        private void saveLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Disposed explicitly at the end rather than with using.
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.AddExtension = true;
            // The default name is today's date as yyyyMMdd followed by "_log.txt".
            saveFileDialog.FileName = DateTime.Now.ToString("yyyyMMdd") + "_log.txt";
            saveFileDialog.Filter = "TXT(*.txt)|*.txt|any file(*.*)|*.*";
            saveFileDialog.FilterIndex = 1;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A negative return from the save is treated as a write failure.
                if (myApp.VncSaveDebugInfo(saveFileDialog.FileName) < 0)
                {
                    ShowErrorMessage(VncGuiApp.VncErrorCode.E_WRITE_FILE);
                }
            }

            saveFileDialog.Dispose();
        }

        private void diagnosticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Modal diagnostics dialog, disposed after it closes.
            DiagForm form = new DiagForm();
            form.ShowDialog(this);
            form.Dispose();
        }

        //--------------------------------------------
        //      ヘルプ
        //--------------------------------------------
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the resource URL through the shell, which normally launches the default
            // browser.
            Process.Start(global::VncGuiApp.Properties.Resources.HelpWebURL);
        }

        //--------------------------------------------
        //      イベント
        //--------------------------------------------
        private void MainViewTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so that a modal box shown by ViewAppStatus cannot let another tick
            // start before this one ends.
            MainViewTimer.Stop();
            // Refreshes myApp.vncStatus, which ViewAppStatus then reads.
            myApp.VncGetStatus();
            ViewAppStatus();
            // If ViewAppStatusQuit has already closed the form, this restart still runs.
            MainViewTimer.Start();
        }

        private void MainNotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Undoes the Hide done on minimize. Minimized windows also get restored and brought to
            // the front.
            this.Visible = true;
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
                Activate();
            }
        }

        //--------------------------------------------
        //      状態に応じて画面のを切り替える
        //--------------------------------------------
        int ViewAppStatus()
        {
            // A pending error takes priority over state rendering. It is shown once and then
            // cleared so the next tick does not repeat it.
            if (myApp.vncStatus.vncLastError != VncGuiApp.VncErrorCode.NO_ERROR)
            {
                // エラー発生
                ShowErrorMessage(myApp.vncStatus.vncLastError);
                myApp.vncStatus.vncLastError = VncGuiApp.VncErrorCode.NO_ERROR;
                // Returning here skips the oldAppStatus update, so a state change seen on this
                // tick is still drawn in full on the next one.
                return -1;
            }

            // States without a case here, such as NONE, draw nothing but are still stored below.
            switch (myApp.vncStatus.appStatus)
            {
                case VncStatus.AppStatus.STARTING:
                    ViewAppStatusStarting();
                    break;
                case VncStatus.AppStatus.NOTCONNECTED:
                    ViewAppStatusNotConnected();
                    break;
                case VncStatus.AppStatus.CONNECTING:
                    ViewAppStatusConnecting();
                    break;
                case VncStatus.AppStatus.CONNECTED:
                    ViewAppStatusConnected();
                    break;
                case VncStatus.AppStatus.DISCONNECTING:
                    ViewAppStatusDisConnecting();
                    break;
                case VncStatus.AppStatus.QUIT:
                    ViewAppStatusQuit();
                    break;
            }

            // Recorded after rendering so each View method can compare the old value with the
            // current one.
            oldAppStatus = myApp.vncStatus.appStatus;

            return 0;
        }

        /// <summary>
        /// Startup state: every menu action, the account list and the button are disabled. The
        /// status image and tray icon are left as they were.
        /// </summary>
        int ViewAppStatusStarting()
        {
            if (oldAppStatus != myApp.vncStatus.appStatus)
            {   // 初期表示
                connectToolStripMenuItem.Enabled = 
                    connectToolStripMenuItem1.Enabled = false;

                disconnectToolStripMenuItem.Enabled =
                    disconnectToolStripMenuItem1.Enabled = false;

                settingsToolStripMenuItem.Enabled = 
                    settingsToolStripMenuItem1.Enabled = false;

                exitToolStripMenuItem.Enabled = 
                    exitToolStripMenuItem1.Enabled = false;

                aboutToolStripMenuItem.Enabled = 
                    aboutToolStripMenuItem1.Enabled = false;

                saveLogFileToolStripMenuItem.Enabled = 
                    saveLogFileToolStripMenuItem1.Enabled = false;

                accounts.Enabled = false;
                StatusValueLabel.Text = VncView.StatusStarting;

                connectButton.CurrentStatus = ConnectButton.Status.Offline_Disable;
            }

            return 0;
        }

        /// <summary>
        /// Idle state: connecting, settings, exit, about and log saving are enabled, and disconnect
        /// is disabled.
        /// </summary>
        int ViewAppStatusNotConnected()
        {
            if (oldAppStatus != myApp.vncStatus.appStatus)
            {   //再描画
                connectToolStripMenuItem.Enabled = 
                    connectToolStripMenuItem1.Enabled = true;

                disconnectToolStripMenuItem.Enabled = 
                    disconnectToolStripMenuItem1.Enabled = false;

                settingsToolStripMenuItem.Enabled = 
                    settingsToolStripMenuItem1.Enabled = true;

                exitToolStripMenuItem.Enabled = 
                    exitToolStripMenuItem1.Enabled = true;

                aboutToolStripMenuItem.Enabled =
                    aboutToolStripMenuItem1.Enabled = true;

                saveLogFileToolStripMenuItem.Enabled = 
                    saveLogFileToolStripMenuItem1.Enabled = true;

                accounts.Enabled = true;
                StatusValueLabel.Text = VncView.StatusNotConnected;

                connectButton.CurrentStatus = ConnectButton.Status.Offline_Enable;

                statusImage.BackgroundImage = Properties.Resources.main2_status_off;

                // Restores normal polling after the faster connecting or disconnecting rate.
                MainViewTimer.Interval = view_interval;
                MainNotifyIcon.Icon = Properties.Resources.gray1;
                MainNotifyIcon.Text = Properties.Resources.ProductName + ":" + VncView.StatusNotConnected;
                
                MainNotifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                MainNotifyIcon.BalloonTipTitle = Properties.Resources.ProductName;
                MainNotifyIcon.BalloonTipText = VncView.StatusNotConnected;

                // The balloon fires only on entering this state, including at startup when this is
                // the first state seen.
                MainNotifyIcon.ShowBalloonTip(showing_balloon_tip);
            }
            return 0;
        }

        /// <summary>
        /// Only exit and about stay enabled while connecting. Polling speeds up so the tray icon
        /// animates.
        /// </summary>
        int ViewAppStatusConnecting()
        {
            if (oldAppStatus != myApp.vncStatus.appStatus)
            {   // 再描画
                connectToolStripMenuItem.Enabled =
                    connectToolStripMenuItem1.Enabled = false;

                disconnectToolStripMenuItem.Enabled = 
                    disconnectToolStripMenuItem1.Enabled = false;

                settingsToolStripMenuItem.Enabled = 
                    settingsToolStripMenuItem1.Enabled = false;

                exitToolStripMenuItem.Enabled = 
                    exitToolStripMenuItem1.Enabled = true;

                aboutToolStripMenuItem.Enabled = 
                    aboutToolStripMenuItem1.Enabled = true;

                saveLogFileToolStripMenuItem.Enabled =
                    saveLogFileToolStripMenuItem1.Enabled = false;

                accounts.Enabled = false;

                connectButton.CurrentStatus = ConnectButton.Status.Offline_Disable;

                // Restarts the animation from its first frame on each entry into this state.
                Animation.init();
                MainViewTimer.Interval = view_interval_connecting;
                // Placeholder text without the product prefix. The switch below overwrites it when
                // the substatus matches one of its cases.
                MainNotifyIcon.Text = VncView.StatusCPlaneProcessing;

            }

            // Runs every tick: label and tray text follow the library's substatus. Any other
            // substatus leaves the previous text in place.
            switch (myApp.vncStatus.vnStatus.libraryStatus)
            {
                case VirtualNetwork.CONNECT_STATUS.VNS_CONNECTING:
                    MainNotifyIcon.Text = Properties.Resources.ProductName + ":" +
                        (StatusValueLabel.Text = VncView.StatusVNSConnecting);
                    break;
                case VirtualNetwork.CONNECT_STATUS.S_IP_ADDRESS:
                    MainNotifyIcon.Text = Properties.Resources.ProductName + ":" +
                        (StatusValueLabel.Text = VncView.StatusSettingIPAddress);
                    break;
                case VirtualNetwork.CONNECT_STATUS.S_DNS_SERVERS:
                    MainNotifyIcon.Text = Properties.Resources.ProductName + ":" +
                        (StatusValueLabel.Text = VncView.StatusSettingDNS);
                    break;
                case VirtualNetwork.CONNECT_STATUS.S_IP_ROUTES:
                    MainNotifyIcon.Text = Properties.Resources.ProductName + ":" +
                        (StatusValueLabel.Text = VncView.StatusSettingIPRoute);
                    break;
                case VirtualNetwork.CONNECT_STATUS.CSCP_PROCESSING:
                    MainNotifyIcon.Text = Properties.Resources.ProductName + ":" +
                        (StatusValueLabel.Text = VncView.StatusCPlaneProcessing);
                    break;
            }
            // Advances one frame per tick, so at view_interval_connecting each frame lasts 200 ms.
            Animation.incAnimate();
            MainNotifyIcon.Icon = Animation.getIcon();

            return 0;
        }

        /// <summary>
        /// On entry, enables disconnect and shows the green icon, the IP address and a balloon. On
        /// every tick it refreshes duration and traffic.
        /// </summary>
        int ViewAppStatusConnected()
        {
            if (oldAppStatus != myApp.vncStatus.appStatus)
            {   // 再描画
                connectToolStripMenuItem.Enabled =
                    connectToolStripMenuItem1.Enabled = false;

                disconnectToolStripMenuItem.Enabled = 
                    disconnectToolStripMenuItem1.Enabled = true;

                settingsToolStripMenuItem.Enabled = 
                    settingsToolStripMenuItem1.Enabled = false;

                exitToolStripMenuItem.Enabled = 
                    exitToolStripMenuItem1.Enabled = true;

                aboutToolStripMenuItem.Enabled = 
                    aboutToolStripMenuItem1.Enabled = true;

                saveLogFileToolStripMenuItem.Enabled =
                    saveLogFileToolStripMenuItem1.Enabled = true;

                accounts.Enabled = false;

                StatusValueLabel.Text = VncView.StatusConnected;
                // The IP address is read only on entry to this state, not on each tick.
                IPAddressValueLabel.Text = myApp.vncStatus.vnStatus.vnIPAddress;

                connectButton.CurrentStatus = ConnectButton.Status.Online_Enable;

                statusImage.BackgroundImage = Properties.Resources.main2_status_on;

                MainNotifyIcon.Icon = Properties.Resources.green1;
                MainNotifyIcon.Text = Properties.Resources.ProductName + ":" + VncView.StatusConnected;

                MainNotifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                MainNotifyIcon.BalloonTipTitle = Properties.Resources.ProductName;
                MainNotifyIcon.BalloonTipText = VncView.StatusConnected;

                MainNotifyIcon.ShowBalloonTip(showing_balloon_tip);

                // Returns to 1000 ms polling after the faster connecting rate.
                MainViewTimer.Interval = view_interval;

            }
            //
            // 稼動率表示
            //
            TimeSpan ts = myApp.vncStatus.vnStatus.duration;
            // Under a day the duration shows as hh:mm:ss, so 3 h 7 min 9 s gives "03:07:09". At a
            // day or more only whole days are shown, so 1 day 5 h gives "1" plus the suffix.
            if (ts.Days > 0)
            {
                DurationValueLabel.Text = Math.Floor(ts.TotalDays).ToString() +
                    VncView.ConnectTimeSuffix;
            }
            else
            {
                DurationValueLabel.Text =
                    ts.Hours.ToString("d2") +":"+ 
                    ts.Minutes.ToString("d2") +":"+ 
                    ts.Seconds.ToString("d2");
            }
            //
            // Traffic(IN)
            // 
            long bytes = myApp.vncStatus.vnStatus.vpathStatus.rx_traffic.giga_bytes * 1073741824 // 1024 * 1024 * 1024
                        + myApp.vncStatus.vnStatus.vpathStatus.rx_traffic.bytes;
            // Traffic is held as a giga-byte count plus remaining bytes. 1 GiB and 500 bytes give
            // 1073741824 + 500 = 1073742324.
            InValueLabel.Text = bytes.ToString();
            //
            // Traffic(OUT)
            //
            bytes = myApp.vncStatus.vnStatus.vpathStatus.tx_traffic.giga_bytes * 1073741824 // 1024 * 1024 * 1024
                  + myApp.vncStatus.vnStatus.vpathStatus.tx_traffic.bytes;
            // Same combination as the inbound count, using the transmit counters.
            OutValueLabel.Text = bytes.ToString();

            // Rebuilt every tick so the tray tooltip shows the state and the IP address on a
            // second line.
            MainNotifyIcon.Text = Properties.Resources.ProductName
                + ":" + VncView.StatusConnected + "\r\n"
                + IPAddressValueLabel.Text;

            return 0;
        }

        /// <summary>
        /// Disconnecting mirrors connecting: faster polling, an animated tray icon, and substatus
        /// text updated every tick.
        /// </summary>
        int ViewAppStatusDisConnecting()
        {
            if (oldAppStatus != myApp.vncStatus.appStatus)
            {
                connectToolStripMenuItem.Enabled =
                    connectToolStripMenuItem1.Enabled = false;

                disconnectToolStripMenuItem.Enabled =
                    disconnectToolStripMenuItem1.Enabled = false;

                settingsToolStripMenuItem.Enabled = 
                    settingsToolStripMenuItem1.Enabled = false;

                exitToolStripMenuItem.Enabled =
                    exitToolStripMenuItem1.Enabled = true;

                aboutToolStripMenuItem.Enabled = 
                    aboutToolStripMenuItem1.Enabled = true;

                saveLogFileToolStripMenuItem.Enabled =
                    saveLogFileToolStripMenuItem1.Enabled = false;

                accounts.Enabled = false;

                StatusValueLabel.Text = VncView.StatusDisConnecting;

                connectButton.CurrentStatus = ConnectButton.Status.Online_Disable;

                Animation.init();
                MainViewTimer.Interval = view_interval_connecting;
                MainNotifyIcon.Text = Properties.Resources.ProductName + ":" + VncView.StatusDisConnecting;

            }

            // Here the frame advances before the substatus text is set, the opposite order from
            // the connecting state.
            Animation.incAnimate();
            MainNotifyIcon.Icon = Animation.getIcon();

            // These cases set the same text on the label and the tray, without the product prefix.
            // NONE and ENDING already read as not connected.
            switch (myApp.vncStatus.vnStatus.libraryStatus)
            {
                case VirtualNetwork.CONNECT_STATUS.V_NETWORK_DISCONNECT:
                    StatusValueLabel.Text = MainNotifyIcon.Text = VncView.StatusDisConnecting;
                    break;
                case VirtualNetwork.CONNECT_STATUS.TAP_DEVICE_CLOSING:
                    StatusValueLabel.Text = MainNotifyIcon.Text = VncView.StatusTapClosing;
                    break;
                case VirtualNetwork.CONNECT_STATUS.NONE:
                case VirtualNetwork.CONNECT_STATUS.ENDING:
                    StatusValueLabel.Text = MainNotifyIcon.Text = VncView.StatusNotConnected;
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Final state: everything is disabled and the window is closed.
        /// </summary>
        int ViewAppStatusQuit()
        {
            if (oldAppStatus != myApp.vncStatus.appStatus)
            {
                connectToolStripMenuItem.Enabled =
                    connectToolStripMenuItem1.Enabled = false;

                disconnectToolStripMenuItem.Enabled = 
                    disconnectToolStripMenuItem1.Enabled = false;

                settingsToolStripMenuItem.Enabled = 
                    settingsToolStripMenuItem1.Enabled = false;

                exitToolStripMenuItem.Enabled = 
                    exitToolStripMenuItem1.Enabled = false;

                aboutToolStripMenuItem.Enabled = 
                    aboutToolStripMenuItem1.Enabled = false;

                saveLogFileToolStripMenuItem.Enabled =
                    saveLogFileToolStripMenuItem1.Enabled = false;

                accounts.Enabled = false;

                StatusValueLabel.Enabled = false;
                StatusValueLabel.Text = VncView.StatusQuit;
                DurationValueLabel.Enabled = false;
                IPAddressValueLabel.Enabled = false;

                connectButton.CurrentStatus = ConnectButton.Status.Offline_Disable;

                MainViewTimer.Interval = view_interval;
            }

            // Called on every tick that sees QUIT, not only on entry. FormClosing allows it
            // because the status is QUIT.
            Close();
            return 0;
        }

        /// <summary>
        /// The button's action follows the current state. In every other state a click does
        /// nothing.
        /// </summary>
        void connectButton_Click(object sender, EventArgs e)
        {
            switch (myApp.vncStatus.appStatus)
            {
                case VncStatus.AppStatus.NOTCONNECTED:
                    connectToolStripMenuItem_Click(sender, e);
                    break;
                case VncStatus.AppStatus.CONNECTED:
                    disconnectToolStripMenuItem_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// The manual check passes true so the user also hears when no update is needed.
        /// </summary>
        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckUpdate(true);
        }

        /// <summary>
        /// Runs once after the first display. It checks for updates quietly, then opens settings if
        /// no account is selected.
        /// </summary>
        private void Main2_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown even for a window closed in Load, as a failed start closes it.
            if (myApp.vncStatus.appStatus == VncStatus.AppStatus.QUIT)
            {
                return;
            }
            // Runs before the first-settings prompt, so the update dialog appears first.
            CheckUpdate(false);
            if (accounts.SelectedIndex < 0)
            {   // アカウントが設定されていない
                MessageBox.Show(VncView.FirstSettingsDialogText, VncView.FirstSettingsDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                settingsToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// showResult only controls whether a "no update" result is reported. Results other than OK
        /// and No are ignored.
        /// </summary>
        private void CheckUpdate(bool showResult)
        {
            // The modal dialog checks the resource URL and disposes itself at the end of the
            // block.
            using (var dialog = new AutoUpdate.UpdateCheckForm(Properties.Resources.AutoUpdateURL))
            {
                DialogResult result = dialog.ShowDialog();
                switch (result)
                {
                    // OK needs no further action here.
                    case DialogResult.OK:
                        break;
                    case DialogResult.No:
                        //更新確認に失敗 or アップデートの必要無し
                        if (showResult)
                        {
                            MessageBox.Show(VncView.NoUpdateDialogText,
                                VncView.NoUpdateDialogCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        break;
                }
            }
        }

        private void saveHardwareIdentifierToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same identity source as the connect path. Without enough information nothing can be
            // shown or saved.
            var hwId = HardwareIdentifier.Get();
            if (!hwId.HasEnoughInformation())
            {
                hwId.ShowErrorMessage(this);
                return;
            }
            // The hash is shown before saving, and only Yes continues to the save dialog.
            var message = string.Format(VncView.HardwareIdPopup, 
                            hwId.ComputeHash());
            if (DialogResult.Yes != 
                MessageBox.Show(this, 
                                message,
                                "",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Information ) )
            {
                return;
            }

            using (var dlg = new SaveFileDialog())
            {
                dlg.AddExtension = true;
                // Default name offered in the save dialog.
                dlg.FileName = "vapp_hardware_id.txt";
                dlg.Filter = "TXT(*.txt)|any file(*.*)";
                dlg.FilterIndex = 1;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Runs only when the user confirms a file name.
                    hwId.WriteTo(dlg.FileName);
                }
            }
        }
    }
}
