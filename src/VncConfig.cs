/*
 * Moves the client's configuration between the application's user settings and three in-memory
 * holders: a VnConfig supplied by the caller, a local AppConfig and a list of saved accounts. The
 * constructor upgrades the settings when the stored assembly version differs from the running one,
 * so this happens before anything is read. ReadVncConfig fills the holders from the settings, and
 * WriteVncConfig copies them back and saves. Writes are serialized by a mutex that the instance
 * owns.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using VncGuiApp.Properties;
using static VncGuiApp.VirtualNetwork;
using System.Reflection;

namespace VncGuiApp
{
  public class VncConfig
  {
    public enum VncConfigErr
    {
      E_CONFIG_READ = -1,
      E_CONFIG_WRITE = -2,
    };

    /// <summary>
    /// Each account is kept in settings as one tab-separated line of name, id and isDefault.
    /// </summary>
    public struct AccountInfo
    {
      public AccountInfo(String n, String i, bool d)
      {
        name = n;
        id = i;
        isDefault = d;
      }
      public String name;
      public String id;
      public bool isDefault;
    }
    
    public struct AppConfig
    {
      public bool autoConnect;
      public bool autoReConnect;
      public int reConnectInterval;
      public int reConnectTimes;
      public string passwordChangeUrl;
      public string latestVersionUrl;
      public bool useHardwareId;
    };

    public AppConfig appConfig;
    public VnConfig vnConfig;

    public List<AccountInfo> accounts;
    /// <summary>
    /// Unnamed, so it serializes writes only among threads of this process, and ReadVncConfig never
    /// takes it.
    /// </summary>
    private Mutex configMutex;

    public VncConfig(VnConfig myVnConfig)
    {
      configMutex = new Mutex(false);
      vnConfig = myVnConfig;      

      //read settings of the app version

      Version ver = Assembly.GetExecutingAssembly().GetName().Version;
      string vString = ver.ToString();
      //if app has been updated, need to upgrade
      if (Settings.Default.AssemblyVersion != vString)
      {
        // Upgrade brings in values saved under the earlier version. Storing the new version string
        // and saving keeps this from running again on the next start.
        Settings.Default.Upgrade();
        Settings.Default.AssemblyVersion = vString;
        Settings.Default.Save();
      }
    }


    /// <summary>
    /// Creates the StringBuilders and the accounts list that WriteVncConfig later reads, so call it
    /// first. It returns 0 on every path that completes, and malformed settings throw instead.
    /// </summary>
    public int ReadVncConfig()
    {
      // System Config
      vnConfig.userID = new StringBuilder(Settings.Default.UserID);
      vnConfig.domain = new StringBuilder(Settings.Default.Domain);
      vnConfig.vngDefaultHost = new StringBuilder(Settings.Default.VNGHost);
      vnConfig.vngDefaultPort = Settings.Default.VNGPort;
      vnConfig.vnsSipUri = new StringBuilder(Settings.Default.VnsSipUri);
      // The certificate path is made relative to the executable's folder, whatever the current
      // working directory.
      vnConfig.caCertFilePath = new StringBuilder(Application.StartupPath + @"\" + Settings.Default.CaCertFilePath);
      vnConfig.packetDump = Settings.Default.PacketDump;
      vnConfig.tap_driver = new StringBuilder(Settings.Default.VNICDevice);
      vnConfig.appVersion = new StringBuilder(Resources.AppVersion);

      appConfig.autoConnect = Settings.Default.AutoConnect;
      appConfig.autoReConnect = Settings.Default.AutoReConnect;
      appConfig.passwordChangeUrl = Settings.Default.PasswordChangeUrl;
      appConfig.latestVersionUrl = Settings.Default.LatestVncUrl;
      appConfig.reConnectInterval = Settings.Default.ReConnectInterval;
      appConfig.reConnectTimes = Settings.Default.ReConnectTimes;
      appConfig.useHardwareId = Settings.Default.UseHardwareId;

      vnConfig.logPeriod = Settings.Default.LogPeriod;
      // The stored name must match a LOG_LEVEL member, or Enum.Parse throws. WriteVncConfig stores
      // ToString(), so a saved level reads back unchanged.
      vnConfig.logLevel = (LOG_LEVEL)Enum.Parse(typeof(LOG_LEVEL), Settings.Default.LogLevel);

      // Accounts
      accounts = new List<AccountInfo>();
      if (Settings.Default.Accounts != null)
      {
        foreach (string line in (Settings.Default.Accounts))
        {
          // A line with fewer than three fields throws IndexOutOfRangeException, and a third field
          // other than True or False in any case throws FormatException. Fields past the third are
          // ignored. For example, "work\tabc\tTrue" gives name "work", id "abc" and isDefault
          // true.
          string[] parts = line.Split('\t');
          accounts.Add(new AccountInfo(parts[0], parts[1], Boolean.Parse(parts[2])));
        }
      }

      return 0;
    }

    /// <summary>
    /// Only the fields assigned here are persisted, so appVersion and caCertFilePath are not
    /// written back. It returns 0 whenever it returns.
    /// </summary>
    public int WriteVncConfig()
    {
      configMutex.WaitOne();
      try
      {
        // User
        Settings.Default.UserID = vnConfig.userID.ToString();
        Settings.Default.Domain = vnConfig.domain.ToString();
        Settings.Default.VNGHost = vnConfig.vngDefaultHost.ToString();
        Settings.Default.VNGPort = vnConfig.vngDefaultPort;
        Settings.Default.VnsSipUri = vnConfig.vnsSipUri.ToString();
        Settings.Default.PacketDump = vnConfig.packetDump;
        Settings.Default.VNICDevice = vnConfig.tap_driver.ToString();

        // Application
        Settings.Default.AutoConnect = appConfig.autoConnect;
        Settings.Default.AutoReConnect = appConfig.autoReConnect;
        Settings.Default.PasswordChangeUrl = appConfig.passwordChangeUrl;
        Settings.Default.LatestVncUrl = appConfig.latestVersionUrl;
        Settings.Default.ReConnectInterval = appConfig.reConnectInterval;
        Settings.Default.ReConnectTimes = appConfig.reConnectTimes;
        Settings.Default.UseHardwareId = appConfig.useHardwareId;

        // Log
        Settings.Default.LogPeriod = vnConfig.logPeriod;
        Settings.Default.LogLevel = vnConfig.logLevel.ToString();

        // Accounts
        if (accounts != null)
        {
          System.Collections.Specialized.StringCollection savedAccount = new System.Collections.Specialized.StringCollection();
          foreach (AccountInfo tmp in accounts)
          {
            // bool.ToString gives True or False, which Boolean.Parse accepts on the next read.
            string line = tmp.name + "\t" + tmp.id + "\t" + tmp.isDefault.ToString();
            savedAccount.Add(line);
          }
          Settings.Default.Accounts = savedAccount;
        }
        else
        {
          // Clears the stored list, so the next ReadVncConfig yields an empty accounts list.
          Settings.Default.Accounts = null;
        }

        Settings.Default.Save();
      }
      finally
      {
        // Released even when a write throws, so a later write does not wait on it.
        configMutex.ReleaseMutex();
      }
      return 0;
    }
  }
}
