/*
 * Writes a plain-text diagnostic report to a file. The report holds a header with the app name,
 * version and local time, then the configuration, tunnel parameters and vpath status counters,
 * then the output of ipconfig /all and route print, captured by running them through the command
 * interpreter. SaveDebugInfo gathers both command outputs before opening the file. GetIPConfig and
 * GetIPRoute each go through GetCmdOutput, and all three report failure by setting the shared err
 * field rather than throwing. If either capture fails, no file is created and the recorded error
 * code is returned.
 */
using System;
using System.Diagnostics;
using System.IO;
using static VncGuiApp.VncGuiApp;

namespace VncGuiApp {
  class DebugInfo {
    public DebugInfo()
    {
      this.err = VncErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Returns an int form of VncErrorCode: NO_ERROR on success, the capture failure held in err,
    /// or E_SAVE_DEBUGINFO when opening or writing the file throws; FileMode.Create replaces an
    /// existing file of the same name.
    /// </summary>
    public int SaveDebugInfo(string file_name, VncStatus vncStatus, VncConfig vncConfig, VirtualNetwork.VnParam vnParam)
    {
      // A failure left by an earlier call is cleared, so each save runs the commands again.
      this.err = VncErrorCode.NO_ERROR;
      string ipconfig = this.GetIPConfig();
      // route print still runs when the ipconfig step failed; err then keeps the earlier code
      // unless GetCmdOutput itself writes a new one.
      string iproute = this.GetIPRoute();

      // Checked before the file is opened, so a failed capture leaves any existing file at that
      // path untouched.
      if (this.err != VncErrorCode.NO_ERROR) {
        return (int)this.err;
      }

      StreamWriter sw = null;
      try {
        sw = new StreamWriter(new FileStream(file_name, System.IO.FileMode.Create));

        // Every line break is written as an explicit \r\n, so the report has CRLF endings whatever
        // the platform newline is.
        sw.Write("<<<" + Properties.Resources.AppName + "(" + vncConfig.vnConfig.appVersion + ") >>>\r\n");
        sw.Write("== DateTime: ");
        // Local time in the current culture's default format.
        sw.Write(System.DateTime.Now.ToString());
        sw.Write("\r\n");
        sw.Write("\r\n");

        sw.Write("== CONFIG ======================================================================");
        sw.Write("\r\n UserID: " + vncConfig.vnConfig.userID);
        sw.Write("\r\n Domain: " + vncConfig.vnConfig.domain);
        sw.Write("\r\n VNG Host: " + vncConfig.vnConfig.vngHost);
        sw.Write("\r\n VNG Port: " + vncConfig.vnConfig.vngPort.ToString());
        sw.Write("\r\n Default VNG Host: " + vncConfig.vnConfig.vngDefaultHost);
        sw.Write("\r\n Default VNG Port: " + vncConfig.vnConfig.vngDefaultPort.ToString());
        sw.Write("\r\n Log Level: " + vncConfig.vnConfig.logLevel.ToString());
        sw.Write("\r\n Log Days: " + vncConfig.vnConfig.logPeriod.ToString());
        sw.Write("\r\n CA Cert File: " + vncConfig.vnConfig.caCertFilePath);
        sw.Write("\r\n Packet Dump: " + vncConfig.vnConfig.packetDump.ToString());
        sw.Write("\r\n");

        sw.Write("\r\n== PARAMETER ===================================================================");
        sw.Write("\r\n VNM Host: " + vnParam.vnm_host);
        sw.Write("\r\n VNM Port: " + vnParam.vnm_port.ToString());
        sw.Write("\r\n VNM URI: " + vnParam.vnm_uri);
        sw.Write("\r\n Tunnel Type: " + vnParam.tunnel_type);
        sw.Write("\r\n Transport: " + vnParam.transport);
        sw.Write("\r\n Initiate Mode: " + vnParam.initiate_mode);
        sw.Write("\r\n VNS IPAddress: " + vnParam.address_v4);
        sw.Write("\r\n VNS IPv6Address: " + vnParam.address_v6);
        sw.Write("\r\n VNS Port: " + vnParam.vnsport.ToString());
        sw.Write("\r\n Crypt Alogoritm: " + vnParam.crypt_algoritm);
        // The crypt key, initial key and U-Plane password are written as SecretMask, so their
        // values never reach the report; every other field is written as held.
        sw.Write("\r\n Crypt Key: " + SecretMask);
        sw.Write("\r\n Crypt Key Length: " + vnParam.crypt_key_length.ToString());
        sw.Write("\r\n Initial Key: " + SecretMask);
        sw.Write("\r\n QOS: " + vnParam.qos);
        sw.Write("\r\n U-Plane ID: " + vnParam.uplane_id);
        sw.Write("\r\n U-Plane Password: " + SecretMask);
        sw.Write("\r\n Notify Interval: " + vnParam.notify_interval.ToString());
        sw.Write("\r\n");

        sw.Write("\r\n== STATUS =====================================================================");
        sw.Write("\r\n Reason Code: " + vncStatus.vnStatus.vpathStatus.reason_code.ToString());
        sw.Write("\r\n Setting Status: " + vncStatus.vnStatus.vpathStatus.setting_status.ToString());
        sw.Write("\r\n Vpath Status: " + vncStatus.vnStatus.vpathStatus.vpath_status.ToString());
        sw.Write("\r\n Serial: " + vncStatus.vnStatus.vpathStatus.serial.ToString());
        sw.Write("\r\n Keepalive: " + vncStatus.vnStatus.vpathStatus.keep_alive.ToString());
        sw.Write("\r\n Reserve1: " + vncStatus.vnStatus.vpathStatus.reserve1.ToString());
        sw.Write("\r\n Reserve2: " + vncStatus.vnStatus.vpathStatus.reserve2.ToString());
        sw.Write("\r\n Reserve3: " + vncStatus.vnStatus.vpathStatus.reserve3.ToString());
        // Each traffic counter is written on its own line exactly as stored, with no combining of
        // the giga and plain counts.
        sw.Write("\r\n Tx Giga Bytes: " + vncStatus.vnStatus.vpathStatus.tx_traffic.giga_bytes.ToString());
        sw.Write("\r\n Tx Bytes: " + vncStatus.vnStatus.vpathStatus.tx_traffic.bytes.ToString());
        sw.Write("\r\n Tx Giga Packets: " + vncStatus.vnStatus.vpathStatus.tx_traffic.giga_packets.ToString());
        sw.Write("\r\n Tx Packets: " + vncStatus.vnStatus.vpathStatus.tx_traffic.packets.ToString());
        sw.Write("\r\n Tx Errors: " + vncStatus.vnStatus.vpathStatus.tx_traffic.errors.ToString());
        sw.Write("\r\n Tx Drops: " + vncStatus.vnStatus.vpathStatus.tx_traffic.dropped.ToString());
        sw.Write("\r\n Rx Giga Bytes: " + vncStatus.vnStatus.vpathStatus.rx_traffic.giga_bytes.ToString());
        sw.Write("\r\n Rx Bytes: " + vncStatus.vnStatus.vpathStatus.rx_traffic.bytes.ToString());
        sw.Write("\r\n Rx Giga Packets: " + vncStatus.vnStatus.vpathStatus.rx_traffic.giga_packets.ToString());
        sw.Write("\r\n Rx Packets: " + vncStatus.vnStatus.vpathStatus.rx_traffic.packets.ToString());
        sw.Write("\r\n Rx Errors: " + vncStatus.vnStatus.vpathStatus.rx_traffic.errors.ToString());
        sw.Write("\r\n Rx Drops: " + vncStatus.vnStatus.vpathStatus.rx_traffic.dropped.ToString());

        sw.Write("\r\n");

        sw.Write("\r\n== IPCONFIG ====================================================================\r\n");
        sw.Write(ipconfig);
        sw.Write("\r\n");
        sw.Write("\r\n== ROUTE =======================================================================\r\n");
        sw.Write(iproute);

        sw.Flush();
        sw.Dispose();
      }
      catch (Exception) {
        // err is not set here, so it stays NO_ERROR; the failure is reported only through this
        // return value.
        return (int)VncErrorCode.E_SAVE_DEBUGINFO;
      }
      finally {
        // The file is closed even when a write throws.
        if (sw != null) {
          sw.Dispose();
        }
      }

      // err is clear here once the file has been written.
      this.err = VncErrorCode.NO_ERROR;
      return (int)VncErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Returns the ipconfig /all text, or null with err set; a code already set by GetCmdOutput is
    /// kept, and a null result with no code is recorded as E_GET_IF_INFO.
    /// </summary>
    private string GetIPConfig()
    {
      string output = this.GetCmdOutput("/c ipconfig /all");
      if (this.err != VncErrorCode.NO_ERROR) {
        return null;
      }
      if (output == null) {
        this.err = VncErrorCode.E_GET_IF_INFO;
      }

      return output;
    }

    /// <summary>
    /// Same contract as GetIPConfig, for the route print output.
    /// </summary>
    private string GetIPRoute()
    {
      string output = this.GetCmdOutput("/c route print");
      if (this.err != VncErrorCode.NO_ERROR) {
        return null;
      }
      if (output == null) {
        this.err = VncErrorCode.E_GET_IF_INFO;
      }

      return output;
    }

    /// <summary>
    /// Runs the command through the interpreter named by ComSpec, where /c makes it exit once the
    /// command ends, and returns its standard output; on success err is left unchanged rather than
    /// cleared.
    /// </summary>
    private string GetCmdOutput(string command)
    {
      ProcessStartInfo psi = new ProcessStartInfo();

      // The assignment sits inside the test: a missing ComSpec variable sets E_GET_COMSPEC before
      // any process starts.
      if ((psi.FileName = Environment.GetEnvironmentVariable("ComSpec")) == null) {
        this.err = VncErrorCode.E_GET_COMSPEC;
        return null;
      }

      psi.RedirectStandardInput = false;
      psi.RedirectStandardOutput = true;
      // Shell execution must be off for standard output to be redirected; CreateNoWindow keeps a
      // console from appearing.
      psi.UseShellExecute = false;
      psi.CreateNoWindow = true;
      psi.Arguments = command;

      Process p = Process.Start(psi);

      if (p == null) {
        // Process.Start returning null with no process to read from is recorded as E_CMD_EXECUTE.
        this.err = VncErrorCode.E_CMD_EXECUTE;
        return null;
      }
      // ReadToEnd blocks until the command closes its output stream, which with /c comes when the
      // command finishes.
      string output = p.StandardOutput.ReadToEnd();

      if (output == null) {
        p.WaitForExit();
      }
      p.Dispose();

      return output;
    }

    private const string SecretMask = "********";

    /// <summary>
    /// The shared result slot: each helper writes its failure here, and the caller checks it after
    /// the call instead of catching an exception.
    /// </summary>
    private VncErrorCode err;
  };
}
