/*
 * Runs the client end to end through its public classes. It covers start-up with and without a
 * library, the settings dialog and persistence, connecting, disconnecting and quitting, error
 * messages, the debug-information file, the hardware identifier, the diagnostics and about
 * dialogs, and the update check. TestSupport supplies form-control lookup, connecting and polling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VncGuiApp.Properties;
using Xunit;

namespace VncGuiApp.Tests
{
    /// <summary>
    /// One test a job of the client, through the classes as Main2 joins them.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartReachesNotConnectedWithTheLibrariesAndQuitsWithoutOne()
        {
            // With every library present, start-up goes through STARTING to NOTCONNECTED.
            Assert.Equal(VncStatus.AppStatus.NOTCONNECTED, new VncGuiApp().vncStatus.appStatus);

            // A library that this process has loaded stays loaded, so the start without vncm.dll
            // runs in a domain of its own, from a folder that lacks it.
            string folder = Path.Combine(Path.GetTempPath(), "vncgui-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Every file except vncm.dll is copied, so the first three library checks pass and the
            // fourth, VNCM_DLL_Setup, fails.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                if (Path.GetFileName(file) != "vncm.dll")
                {
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                }
            }
            // The new domain resolves assemblies and native libraries from the copied folder.
            AppDomain domain = AppDomain.CreateDomain("start", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                domain.DoCallBack(StartInDomain);
                // The domain returns the status and the error number as one string, here "QUIT"
                // followed by the number of E_NO_VNCM_DLL.
                Assert.Equal("QUIT " + (int)VncGuiApp.VncErrorCode.E_NO_VNCM_DLL, domain.GetData("start"));
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, because its loaded files
                // stay open until then.
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        private static void StartInDomain()
        {
            VncStatus status = new VncGuiApp().vncStatus;
            // A plain string is used so the value can cross the domain boundary through SetData
            // and GetData.
            AppDomain.CurrentDomain.SetData("start", status.appStatus + " " + (int)status.vncLastError);
        }

        [Fact]
        public void SettingsOkRebuildsTheAccountsAndTheyPersist()
        {
            var config = new VncConfig(new VirtualNetwork.VnConfig());
            config.ReadVncConfig();
            config.accounts = new List<VncConfig.AccountInfo>
            {
                new VncConfig.AccountInfo("Office", "alice@portal.example", true),
                new VncConfig.AccountInfo("Home", "bob@portal.example", false),
            };
            // The log level starts at NONE, so ticking saveLogCheck should make OK set it to INFO.
            config.vnConfig.logLevel = VirtualNetwork.LOG_LEVEL.NONE;
            config.vnConfig.logPeriod = 7;
            config.appConfig.useHardwareId = false;

            using (var form = new ConfigForm(config))
            {
                form.Show();
                TestSupport.Find<CheckBox>(form, "saveLogCheck").Checked = true;
                TestSupport.Find<TextBox>(form, "LogPeriodTextBox").Text = "30";
                // Removing the second row leaves only "Office", which was marked default, so the
                // rebuilt list should have one default account.
                TestSupport.Find<ListView>(form, "accountList").Items.RemoveAt(1);
                TestSupport.Find<Button>(form, "OKButton").PerformClick();
                Assert.True(form.ok);
            }
            Assert.Equal(VirtualNetwork.LOG_LEVEL.INFO, config.vnConfig.logLevel);
            Assert.Equal(new[] { "Office" }, config.accounts.Select(a => a.name));
            Assert.True(config.accounts[0].isDefault);

            // This is changed after the dialog closes, so the assertions below show that
            // WriteVncConfig alone stores it.
            config.appConfig.useHardwareId = true;
            config.WriteVncConfig();
            // Reload drops the settings held in memory, so the read below comes from what was
            // saved.
            Settings.Default.Reload();
            var read = new VncConfig(new VirtualNetwork.VnConfig());
            read.ReadVncConfig();
            Assert.Equal(config.accounts, read.accounts);
            Assert.Equal(VirtualNetwork.LOG_LEVEL.INFO, read.vnConfig.logLevel);
            Assert.Equal(30, read.vnConfig.logPeriod);
            Assert.True(read.appConfig.useHardwareId);

            // A config with no account list yet takes the rows as a new list.
            read.accounts = null;
            using (var form = new ConfigForm(read))
            {
                form.Show();
                TestSupport.Find<Button>(form, "OKButton").PerformClick();
                Assert.True(form.ok);
            }
            Assert.Empty(read.accounts);
        }

        [Fact]
        public void ConnectShowsTheTunnelThenDisconnectAndExitTakeItDown()
        {
            // The certificate is looked for beside the program, wherever it was started from.
            string folder = Environment.CurrentDirectory;
            // The current directory is moved away so that the certificate path must come from
            // Application.StartupPath. It is restored right after connecting.
            Environment.CurrentDirectory = Path.GetTempPath();
            VncGuiApp app = TestSupport.Connect("password123");
            Environment.CurrentDirectory = folder;
            Assert.Equal(Application.StartupPath + @"\cacert.pem", app.vncConfig.vnConfig.caCertFilePath.ToString());
            Assert.Equal(VncStatus.AppStatus.CONNECTING, app.vncStatus.appStatus);
            TestSupport.PollUntil(app, VncStatus.AppStatus.CONNECTED);
            Assert.Equal("127.0.0.1", app.vncStatus.vnStatus.vnIPAddress);
            // A later poll must show more received bytes, which proves the status keeps updating
            // while traffic flows.
            uint received = app.vncStatus.vnStatus.vpathStatus.rx_traffic.bytes;
            app.VncGetStatus();
            Assert.True(app.vncStatus.vnStatus.vpathStatus.rx_traffic.bytes > received);
            Assert.True(app.vncStatus.vnStatus.vpathStatus.tx_traffic.bytes > 0);

            app.VncDisconnect();
            Assert.Equal(VncStatus.AppStatus.DISCONNECTING, app.vncStatus.appStatus);
            TestSupport.PollUntil(app, VncStatus.AppStatus.NOTCONNECTED);

            app = TestSupport.Connect("password123");
            TestSupport.PollUntil(app, VncStatus.AppStatus.CONNECTED);
            // Quitting from CONNECTED first goes to DISCONNECTING and reaches QUIT only after
            // polling. A clean shutdown leaves no error.
            app.VncQuit();
            Assert.Equal(VncStatus.AppStatus.DISCONNECTING, app.vncStatus.appStatus);
            TestSupport.PollUntil(app, VncStatus.AppStatus.QUIT);
            Assert.Equal(VncGuiApp.VncErrorCode.NO_ERROR, app.vncStatus.vncLastError);
        }

        [Fact]
        public void ErrorMessagesComeByCodeAndAnUnnamedCodeReadsAsALibraryError()
        {
            Assert.Equal(VncErrorMessage.E_VNG_PORT_FORM, VncGuiApp.GetErrorMessage(214));
            // 214 is a named code, while 699 has no name and falls back to the general library
            // error text.
            Assert.Equal(VncErrorMessage.E_CPLANE_OTHER, VncGuiApp.GetErrorMessage(699));
        }

        [Fact]
        public void SaveLogFileWritesEachSectionWithTheSecretsMasked()
        {
            string file = Path.GetTempFileName();
            VncGuiApp app = TestSupport.Connect("secret-pw-42");
            TestSupport.PollUntil(app, VncStatus.AppStatus.CONNECTED);
            try
            {
                // The command sections of the file come from the stub named by ComSpec.
                Environment.SetEnvironmentVariable("ComSpec", TestSupport.RepoFile("stubs/cmd"));
                Assert.Equal(0, app.VncSaveDebugInfo(file));
                string text = File.ReadAllText(file);
                // The U-Plane password and both keys must appear only in masked form, and the
                // typed password must not appear anywhere.
                foreach (string part in new[] { "== CONFIG", "== PARAMETER", "== STATUS", "== IPCONFIG", "== ROUTE",
                    "127.0.0.1", "U-Plane Password: ********", "Crypt Key: ********", "Initial Key: ********", "Rx Packets: " })
                {
                    Assert.Contains(part, text);
                }
                Assert.DoesNotContain("secret-pw-42", text);

                Environment.SetEnvironmentVariable("ComSpec", null);
                // With ComSpec unset, saving fails, which shows as a negative return.
                Assert.True(app.VncSaveDebugInfo(file) < 0);
            }
            finally
            {
                app.VncDisconnect();
                TestSupport.PollUntil(app, VncStatus.AppStatus.NOTCONNECTED);
                File.Delete(file);
            }
        }

        [Fact]
        public void HardwareIdentifierHashesTheMachineAndBindsThePassword()
        {
            string zeros = Path.GetTempFileName();
            string idFile = Path.GetTempFileName();
            try
            {
                // With the variable unset, HardwareIdentifier.Get reads the machine's own data.
                Environment.SetEnvironmentVariable("WMI_STANDIN_FILE", null);
                HardwareIdentifier id = HardwareIdentifier.Get();
                Assert.True(id.HasEnoughInformation());
                string hash = id.ComputeHash();
                // The hash is 16 lowercase hex digits and is the same for each new read of the
                // same machine.
                Assert.Matches("^[0-9a-f]{16}$", hash);
                Assert.Equal(hash, HardwareIdentifier.Get().ComputeHash());
                id.WriteTo(idFile);
                Assert.Equal("ID: " + hash, File.ReadAllText(idFile).TrimEnd());
                // GeneratePassword appends the hash and a vertical tab to the typed password.
                Assert.Equal("typed-pw" + hash + "\v", id.GeneratePassword("typed-pw"));

                // The copy of the stub data has two of its identifying values replaced. The test
                // expects too little information to remain, with error code 34.
                File.WriteAllText(zeros, File.ReadAllText(TestSupport.RepoFile("stubs/Wmi/wmi.txt"))
                    .Replace("6E8A7C2B-4F1D-4B3A-9C55-2D7E1F0A8B34", Guid.Empty.ToString())
                    .Replace("WD-WCC4N7KX2391", "W123"));
                Environment.SetEnvironmentVariable("WMI_STANDIN_FILE", zeros);
                id = HardwareIdentifier.Get();
                Assert.False(id.HasEnoughInformation());
                Assert.Equal(34, id.GetErrorCode());
            }
            finally
            {
                Environment.SetEnvironmentVariable("WMI_STANDIN_FILE", null);
                File.Delete(zeros);
                File.Delete(idFile);
            }
        }

        [Fact]
        public void DiagnosticsListsTheAdapters()
        {
            using (var form = new VncDiagnostics.DiagForm())
            {
                form.Show();
                // The loopback adapter's IPv4 address appears in the report, so the adapter
                // listing reached the text box.
                Assert.Contains("127.0.0.1", TestSupport.Find<TextBox>(form, "reportText").Text);
            }
        }

        [Fact]
        public void UpdateCheckFindsNoUpdateInAnOlderVersionOrAFailedRead()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18734/");
            listener.Start();
            // The server thread answers exactly one request, with an update document naming
            // version 0.9.0.0. The check is expected to treat that as no update.
            var server = new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = Encoding.UTF8.GetBytes("<update version=\"0.9.0.0\" url=\"http://127.0.0.1:18734/download\"/>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            server.Start();
            try
            {
                using (var form = new AutoUpdate.UpdateCheckForm("http://127.0.0.1:18734/update.xml"))
                {
                    Assert.Equal(DialogResult.No, form.CheckForUpdate());
                }
                // Join shows that the update check really fetched the document before it answered
                // No.
                Assert.True(server.Join(5000));
                // Nothing listens on port 1, so the read fails, and a failed read must also give
                // No.
                using (var form = new AutoUpdate.UpdateCheckForm("http://127.0.0.1:1/update.xml"))
                {
                    Assert.Equal(DialogResult.No, form.CheckForUpdate());
                }
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void AboutShowsTheVersionGiven()
        {
            using (var form = new VncGui.VersionForm("1.2.3.4"))
            {
                // The version is in the label as soon as the form is constructed, without showing
                // it.
                Assert.Contains("1.2.3.4", TestSupport.Find<Label>(form, "versionLabel").Text);
            }
        }
    }
}
