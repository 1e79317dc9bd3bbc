/*
 * Drives a virtual network connection through native libraries: vncc.dll for the C-plane, vncm.dll
 * for the M-plane, vnc32.dll for the U-plane tunnel, and log.dll for logging. The constructor
 * preallocates the StringBuilder buffers in vnParam, and ConnectCPlane hands them to the native
 * side. SetUpMPlane and ConnectUPlane then read their values from those same buffers, so the three
 * must run in that order, as ConnectThread does. Connect and close run on worker threads and
 * report failures only by writing vnStatus.errCode under myStatusMutex. VnGetStatus is polled to
 * refresh vnStatus and to detect connection changes.
 */
using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using System.Management;
using System.Security.Cryptography;

namespace VncGuiApp
{
    public partial class VirtualNetwork
    {
        /// <summary>
        /// Sizes the fixed thread_status buffer in VpathStatus, so it sets how much memory
        /// VN_DLL_GetStatus fills and must agree with the native struct layout.
        /// </summary>
        public const Int32 vnMaxThread = 8;		//. 複数パケット配送するためのスレッド数

        /// <summary>
        /// The numeric values NONE=0 through ERROR=4 are what setLogLevel passes to Setloglevel, so
        /// reordering members changes the level sent to log.dll.
        /// </summary>
        public enum LOG_LEVEL
        {
            NONE = 0,
            DEBUG,
            INFO,
            WARNING,
            ERROR
        }

        /// <summary>
        /// Filters arrive as two parallel string arrays plus their count; ConnectUPlane always
        /// sends 8 entries each, including empty ones.
        /// </summary>
        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_Setup(
            StringBuilder driver,
            StringBuilder vns,
            Int32 vnsport,
            StringBuilder id,
            StringBuilder pass,
            StringBuilder algorithm,
            StringBuilder key,
            Int32 keylen,
            Int32 notifyint,
            String[] ipv4_filters,
            String[] netmask_filters,
            Int32 filter_size
        );

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_Close();

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_Start();

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_Stop();

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_GetVer(StringBuilder lpName, Int32 len);

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_Cleanup(String driver);

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_SendDisConnectReq(Int32 reasonCode, Int32 res_flg);

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_SendTrafficInfo();

        /// <summary>
        /// The struct is passed by ref and written in place, so VpathStatus must keep a sequential
        /// layout that matches the native definition field for field.
        /// </summary>
        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern void VN_DLL_GetStatus(ref VpathStatus stat);

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_GetLibraryStatus();

        [DllImport("vnc32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VN_DLL_GetLastError();

        /// <summary>
        /// The leading arguments are inputs. From tunnel_type onward, ConnectCPlane passes
        /// vnParam's preallocated buffers and ref fields, and later steps read the returned values
        /// from those same objects. The filter_strlen argument equals the capacity of each filter
        /// buffer.
        /// </summary>
        [DllImport("vncc.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VNCC_DLL_VNCC_Ex(
            StringBuilder username,
            StringBuilder domain,
            StringBuilder vng_host,
            Int32 vng_port,
            StringBuilder vns_sipuri,
            StringBuilder password,
            StringBuilder self_ip,
            Int32 port,
            StringBuilder cert_file,
            Int32 pktdump,
            Int32 filter_strlen,
            StringBuilder tun_type,
            StringBuilder transport,
            StringBuilder initmode,
            StringBuilder vns_address4,
            StringBuilder vns_address6,
            ref Int32 vns_port,
            StringBuilder auth_id,
            StringBuilder auth_passwd,
            StringBuilder c_algorith,
            StringBuilder c_initkey,
            ref Int32 c_keylen,
            StringBuilder vnm_ip,
            ref Int32 vnm_port,
            StringBuilder vnm_uri,
            ref Int32 notify_interval,
            StringBuilder vns_uri,
            StringBuilder ipv4_filter1,
            StringBuilder ipv4_filter2,
            StringBuilder ipv4_filter3,
            StringBuilder ipv4_filter4,
            StringBuilder ipv4_filter5,
            StringBuilder ipv4_filter6,
            StringBuilder ipv4_filter7,
            StringBuilder ipv4_filter8,
            StringBuilder netmask_filter1,
            StringBuilder netmask_filter2,
            StringBuilder netmask_filter3,
            StringBuilder netmask_filter4,
            StringBuilder netmask_filter5,
            StringBuilder netmask_filter6,
            StringBuilder netmask_filter7,
            StringBuilder netmask_filter8
        );

        /// <summary>
        /// This call returns void, so SetUpMPlane has no native result to pass on.
        /// </summary>
        [DllImport("vncm.dll", CharSet = CharSet.Ansi)]
        private static extern void VNCM_DLL_Setup(
            StringBuilder username,
            StringBuilder domain,
            StringBuilder vnm_host,
            Int32 vnm_port,
            StringBuilder vns_sipuri,
            StringBuilder auth_id,
            StringBuilder self_ip,
            Int32 port,
            StringBuilder cert_file,
            Int32 pktdump,
            StringBuilder vnm_uri,
            StringBuilder passwd,
            StringBuilder vnc_version
        );

        [DllImport("vncm.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VNCM_MfrmTrans(byte[] msgBody, Int32 msgLen, ref VnStatus stat, byte[] buff);

        [DllImport("vncm.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VNCM_Send_NOTIFY_VPATH_ALERT(Int32 reasoncode, ref VnStatus stat);

        [DllImport("vncm.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 VNCM_DLL_GetVer(StringBuilder lpName, Int32 len);

        [DllImport("log.dll", CharSet = CharSet.Ansi)]
        private static extern void log_init();

        [DllImport("log.dll", CharSet = CharSet.Ansi)]
        private static extern void Setloglevel(Int32 level, Int32 day, Int32 pkttype);

        [DllImport("log.dll", CharSet = CharSet.Ansi)]
        private static extern void log_close();

        /// <summary>
        /// Capacity, in characters, of most vnParam buffers and of each filter buffer; it is also
        /// passed to the C-plane call as filter_strlen.
        /// </summary>
        private const Int32 filter_strlen = 64;

        /// <summary>
        /// Caller-supplied settings. The constructor leaves every StringBuilder null, so userID,
        /// domain, password, vngHost, caCertFilePath, appVersion and tap_driver must be assigned
        /// before connecting; a null domain throws in ConnectCPlane. ConnectCPlane overwrites
        /// vnsSipUri itself.
        /// </summary>
        public class VnConfig
        {
            public StringBuilder userID;
            public StringBuilder domain;
            public StringBuilder password;
            public StringBuilder vngHost;
            public Int32 vngPort;
            public StringBuilder vngDefaultHost;
            public Int32 vngDefaultPort;
            public StringBuilder vnsSipUri;
            public StringBuilder caCertFilePath;
            public bool packetDump;
            public StringBuilder appVersion;
            public LOG_LEVEL logLevel;
            public Int32 logPeriod;
            public StringBuilder tap_driver;

            public VnConfig()
            {
            }
        }

        /// <summary>
        /// A struct held in the vnParam field, so the ref arguments in ConnectCPlane write straight
        /// into that field. Its StringBuilder members are references, so the native call fills the
        /// very buffers that SetUpMPlane and ConnectUPlane read later.
        /// </summary>
        public struct VnParam
        {
            public StringBuilder tunnel_type;
            public StringBuilder transport;
            public StringBuilder initiate_mode;
            public StringBuilder address_v4;
            public StringBuilder address_v6;
            public Int32 vnsport;
            public StringBuilder uplane_id;
            public StringBuilder uplane_password;
            public StringBuilder crypt_algoritm;
            public StringBuilder crypt_key;
            public StringBuilder initial_crypt_key;
            public Int32 qos;
            public Int32 crypt_key_length;
            public StringBuilder vnm_host;
            public Int32 vnm_port;
            public StringBuilder vnm_uri;
            public Int32 notify_interval;
            public StringBuilder vns_uri;
            public StringBuilder[] tmp_ipv4_filters;
            public StringBuilder[] tmp_netmask_filters;
        }

        /// <summary>
        /// Filled by VN_DLL_GetStatus only while the library reports CONNECTED. VnGetStatus tests
        /// setting_status against 1, and DisconnectThread tests vpath_status against 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct VpathStatus
        {
            public Int32 reason_code;
            public Int32 setting_status;
            public UInt32 vpath_status;
            public UInt32 serial;
            public UInt32 keep_alive;
            public UInt32 reserve1;
            public UInt32 reserve2;
            public UInt32 reserve3;
            public VnTraffic rx_traffic;
            public VnTraffic tx_traffic;
            private fixed UInt32 thread_status[vnMaxThread];
        }

        /// <summary>
        /// Explicit 24-byte layout of six UInt32 counters at 4-byte steps; the offsets fix where
        /// each field sits inside VpathStatus.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VnTraffic
        {
            [FieldOffset(0)]
            public UInt32 bytes;
            [FieldOffset(4)]
            public UInt32 giga_bytes;
            [FieldOffset(8)]
            public UInt32 packets;
            [FieldOffset(12)]
            public UInt32 giga_packets;
            [FieldOffset(16)]
            public UInt32 errors;
            [FieldOffset(20)]
            public UInt32 dropped;
        }

        /// <summary>
        /// Latest polled state, shared between the polling caller and the worker threads.
        /// </summary>
        public class VnStatus
        {
            public VpathStatus vpathStatus;
            public Int32 libraryStatus;
            public Int32 errCode;
            public String vnIPAddress;
            public DateTime connectedTime;

            /// <summary>
            /// Computed on every read; until connectedTime is first set, it counts from
            /// DateTime.MinValue.
            /// </summary>
            public TimeSpan duration {
                get {
                    return DateTime.Now - connectedTime;
                }
            }
        }

        public VnConfig vnConfig;
        public VnParam vnParam;
        public VnStatus vnStatus;
        public Int32 updateStatusInterval = 1000;               // unit is [ms]

        /// <summary>
        /// Process-local and not owned at creation; it serialises writes to vnStatus from
        /// VnGetStatus and from SetErrCode on the worker threads.
        /// </summary>
        private System.Threading.Mutex myStatusMutex;
        /// <summary>
        /// Status seen by the previous VnGetStatus call (0 at start), used to detect a change into
        /// CONNECTED.
        /// </summary>
        private Int32 oldLibraryStatus;

        /// <summary>
        /// Static, so every instance shares one flag: VnClose sets it, DisconnectThread clears it
        /// when done, and each constructor resets it to 0.
        /// </summary>
        private static Int32 disconnectThreadFlag;

        public VirtualNetwork()
        {
            // set default
            vnConfig = new VnConfig();
            vnStatus = new VnStatus();

            vnStatus.libraryStatus = 0;

            // Each capacity is the largest string the native side can write into that buffer.
            // Filter-sized fields get 64 characters, and id, password and URI fields get 255+1+1 =
            // 257.
            vnParam.tunnel_type = new StringBuilder(filter_strlen);
            vnParam.transport = new StringBuilder(filter_strlen);
            vnParam.initiate_mode = new StringBuilder(filter_strlen);
            vnParam.address_v4 = new StringBuilder(filter_strlen);
            vnParam.address_v6 = new StringBuilder(filter_strlen);
            vnParam.vnsport = 0;
            vnParam.uplane_id = new StringBuilder(255 + 1 + 1);
            vnParam.uplane_password = new StringBuilder(255 + 1 + 1);
            vnParam.crypt_algoritm = new StringBuilder(filter_strlen);
            vnParam.crypt_key = new StringBuilder(filter_strlen);
            vnParam.initial_crypt_key = new StringBuilder(filter_strlen);
            vnParam.crypt_key_length = 0;
            vnParam.vnm_host = new StringBuilder(filter_strlen);
            vnParam.vnm_port = 0;
            vnParam.vnm_uri = new StringBuilder(255 + 1 + 1);
            vnParam.notify_interval = 0;
            vnParam.vns_uri = new StringBuilder(255 + 1 + 1);

            // Eight slots, matching the eight ipv4/netmask parameters of VNCC_DLL_VNCC_Ex and the
            // count of 8 in ConnectUPlane; changing one count means changing all three.
            vnParam.tmp_ipv4_filters = new StringBuilder[8];

            for (Int32 i = 0; i < vnParam.tmp_ipv4_filters.Length; i++)
            {
                vnParam.tmp_ipv4_filters[i] = new StringBuilder(filter_strlen);
            }

            vnParam.tmp_netmask_filters = new StringBuilder[8];

            for (Int32 i = 0; i < vnParam.tmp_netmask_filters.Length; i++)
            {
                vnParam.tmp_netmask_filters[i] = new StringBuilder(filter_strlen);
            }

            myStatusMutex = new System.Threading.Mutex(false);

            disconnectThreadFlag = 0;
        }

        /// <summary>
        /// log_init must come before Setloglevel. Always returns 0.
        /// </summary>
        public Int32 init()
        {
            log_init();

            setLogLevel();

            return 0;
        }

        /// <summary>
        /// Can be called again after vnConfig changes; packetDump is sent as 1 or 0.
        /// </summary>
        public void setLogLevel()
        {
            Setloglevel((Int32)vnConfig.logLevel, vnConfig.logPeriod, vnConfig.packetDump ? 1 : 0);
        }

        /// <summary>
        /// Casts the level to its integer value and forwards it to the Int32 overload.
        /// </summary>
        public static void logging(LOG_LEVEL level, String message)
        {
            logging((Int32) level, message);
        }

        /// <summary>
        /// Returns 0 at once, whatever the outcome. A failure appears later in vnStatus.errCode,
        /// and progress is seen only by polling VnGetStatus. The new thread is a foreground thread,
        /// so it keeps the process alive until it finishes.
        /// </summary>
        public Int32 VnConnect()
        {
            Thread th = new Thread(new ThreadStart(ConnectThread));
            th.Start();

            return 0;
        }

        /// <summary>
        /// Returns the disconnect-request result, not VnClose's. The local close is started even
        /// when the request fails.
        /// </summary>
        public Int32 VnDisconnect()
        {
            Int32 ret = 0;

            if ((ret = VN_DLL_SendDisConnectReq(1, 0)) != 0)
            {
                vnStatus.errCode = ret;  //異常終了時にエラーコードを上書きしないよう、正常終了はエラーコード更新しない
            }

            VnClose();

            return ret;
        }

        public Int32 VnClose()
        {
            // A close is already in progress, so no second DisconnectThread is started.
            if (disconnectThreadFlag != 0)
            {
                return -1;
            }
            // Set before the thread starts, so a second call made meanwhile finds it.
            disconnectThreadFlag = 1;

            Thread th = new Thread(new ThreadStart(DisconnectThread));
            th.Start();

            return 0;
        }

        public void VnGetStatus()
        {
            // The wait blocks until SetErrCode on a worker thread has finished its write.
            myStatusMutex.WaitOne();

            vnStatus.libraryStatus = VN_DLL_GetLibraryStatus();

            // vpathStatus is refreshed only in this branch, so in any other state it keeps the
            // values from the last CONNECTED poll.
            if (vnStatus.libraryStatus == CONNECT_STATUS.CONNECTED)
            {
                VN_DLL_GetStatus(ref vnStatus.vpathStatus);

                // oldLibraryStatus is overwritten at the end of every poll, so the time and
                // address are stamped only on the first poll that reads CONNECTED after a different
                // value, not on each poll that stays CONNECTED.
                if (vnStatus.libraryStatus != oldLibraryStatus)
                {
                    // Connectコマンド発行時、Connecting -> Connectedへの変更を検知したら時刻を記録する
                    vnStatus.connectedTime = DateTime.Now;

                    // 状態取得し直して表示TAPのIPアドレスをメニュー上に記録する
                    vnStatus.vnIPAddress = GetVnIpAddress();
                }
            }

            myStatusMutex.ReleaseMutex();

            // This check runs after the mutex is released. A reported status of NONE while the
            // adapter still reports "Up" is shown as DISCONNECT_ERROR, and the tunnel is closed
            // unless setting_status is 1.
            if (vnStatus.libraryStatus == CONNECT_STATUS.NONE && GetVnNicStatus().CompareTo("Up") == 0)// Disconnect中
            {
                // The status is rewritten here, so the error branch below also runs for this case.
                // setting_status comes from the last CONNECTED poll.
                vnStatus.libraryStatus = CONNECT_STATUS.DISCONNECT_ERROR;
                //DisConnect中はチェックしない
                if(vnStatus.vpathStatus.setting_status != 1)
                {
                    VnClose();
                }
            }

            // カーネル内部から取得したエラーコードを読み替えする
            if (vnStatus.libraryStatus == CONNECT_STATUS.ERROR || vnStatus.libraryStatus == CONNECT_STATUS.DISCONNECT_ERROR /* DisConnect中のエラーも通知する */)
            {
                // Integer division keeps only the hundreds digit. For example, 633/100 = 6 keeps
                // 633, 512/100 = 5 is replaced, and a negative code such as -1 gives 0 and is
                // replaced too.
                vnStatus.errCode = VN_DLL_GetLastError();

                if ((vnStatus.errCode / 100) != 6)
                {
                    // 確立済みセッション(Connect完了後) の通信障害が発生したときのメッセージが
                    // "網制御プレーンのコネクションが切断されました。トンネルを終了します(633)"
                    // であるが、ライブラリからはTAP/ネットワークに異常があったと判別するエラー コードが通知されることがある。
                    // その場合はエラー コードの値を強制的に置き換える。
                    vnStatus.errCode = (Int32)VncGuiApp.VncErrorCode.E_UPLANE_DISCONNECT_BY_VNS;
                }
            }

            // The value stored here is the one after any rewrite to DISCONNECT_ERROR. A later
            // CONNECTED reading therefore still counts as a change, and connectedTime is stamped
            // again.
            oldLibraryStatus = vnStatus.libraryStatus;
        }

        private void ConnectThread()
        {
            Int32 ret;

            // One retry: if both C-plane attempts fail, the second code is recorded and neither
            // the M-plane nor the U-plane is attempted.
            if ((ret = ConnectCPlane()) != 0)
            {
                // 自動リトライ
                if ((ret = ConnectCPlane()) != 0)
                {
                    SetErrCode(ret);
                    return;
                }
            }

            // Mプレーン用アプリケーションの設定(IDやパスワード、VN情報、TAPデバイスの設定名称等の伝達)を行う
            ret = SetUpMPlane();

            // Only a U-plane failure is recorded here; the SetUpMPlane result is not checked.
            if ((ret = ConnectUPlane()) != 0)
            {
                SetErrCode(ret);
            }
        }

        private Int32 ConnectCPlane()
        {
            // Besides connecting, this rewrites vnConfig.vnsSipUri as "vns@" plus the domain, so a
            // domain of d gives vns@d. A null self IP and port 0 are passed.
            Int32 ret = VNCC_DLL_VNCC_Ex(
                vnConfig.userID,
                vnConfig.domain,
                vnConfig.vngHost,
                vnConfig.vngPort,
                vnConfig.vnsSipUri = new StringBuilder("vns@" + vnConfig.domain.ToString()),
                vnConfig.password,
                null,
                0,
                vnConfig.caCertFilePath,
                vnConfig.packetDump ? 1 : 0,
                filter_strlen,
                vnParam.tunnel_type,
                vnParam.transport,
                vnParam.initiate_mode,
                vnParam.address_v4,
                vnParam.address_v6,
                ref vnParam.vnsport,
                vnParam.uplane_id,
                vnParam.uplane_password,
                vnParam.crypt_algoritm,
                vnParam.crypt_key,
                ref vnParam.crypt_key_length,
                vnParam.vnm_host,
                ref vnParam.vnm_port,
                vnParam.vnm_uri,
                ref vnParam.notify_interval,
                vnParam.vns_uri,
                vnParam.tmp_ipv4_filters[0],
                vnParam.tmp_ipv4_filters[1],
                vnParam.tmp_ipv4_filters[2],
                vnParam.tmp_ipv4_filters[3],
                vnParam.tmp_ipv4_filters[4],
                vnParam.tmp_ipv4_filters[5],
                vnParam.tmp_ipv4_filters[6],
                vnParam.tmp_ipv4_filters[7],
                vnParam.tmp_netmask_filters[0],
                vnParam.tmp_netmask_filters[1],
                vnParam.tmp_netmask_filters[2],
                vnParam.tmp_netmask_filters[3],
                vnParam.tmp_netmask_filters[4],
                vnParam.tmp_netmask_filters[5],
                vnParam.tmp_netmask_filters[6],
                vnParam.tmp_netmask_filters[7]
            );

            return ret;
        }

        /// <summary>
        /// Reads vnm_host, vnm_port, vns_uri, vnm_uri and uplane_id from vnParam, so it only has
        /// real values after ConnectCPlane has filled them. Always returns 0.
        /// </summary>
        public Int32 SetUpMPlane()
        {
            Int32 ret = 0;

            VNCM_DLL_Setup(
                vnConfig.userID,
                vnConfig.domain,
                vnParam.vnm_host,
                vnParam.vnm_port,
                vnParam.vns_uri,
                vnParam.uplane_id,
                null,
                0,
                vnConfig.caCertFilePath,
                vnConfig.packetDump ? 1 : 0,
                vnParam.vnm_uri,
                vnConfig.password,
                vnConfig.appVersion
                );

            return ret;
        }

        private Int32 ConnectUPlane()
        {
            String[] tmp_ipv4_filters = new String[8];
            String[] tmp_netmask_filters = new String[8];

            Int32 i;
            // VN_DLL_Setup takes String[], so each buffer is copied to a string, and unused slots
            // become empty strings.
            for (i = 0; i < 8; i++)
            {
                tmp_ipv4_filters[i] = vnParam.tmp_ipv4_filters[i].ToString();
                tmp_netmask_filters[i] = vnParam.tmp_netmask_filters[i].ToString();
            }

            // address_v4 is passed as the vns argument, and port, credentials, key and notify
            // interval all come from what ConnectCPlane returned.
            Int32 ret = VN_DLL_Setup(
                vnConfig.tap_driver,
                vnParam.address_v4,
                vnParam.vnsport,
                vnParam.uplane_id,
                vnParam.uplane_password,
                vnParam.crypt_algoritm,
                vnParam.crypt_key,
                vnParam.crypt_key_length,
                vnParam.notify_interval,
                tmp_ipv4_filters,
                tmp_netmask_filters,
                8
            );

            // VN_DLL_Start is reached only after a successful setup, and its result becomes the
            // method's return value.
            if (ret != 0)
            {
                return ret;
            }

            ret = VN_DLL_Start();

            return ret;
        }

        private void DisconnectThread()
        {
            // Nonzero from VnClose until this thread ends. VnClose then returns -1 instead of
            // starting a second close. The flag is static, so it is shared by all instances.
            disconnectThreadFlag = 1;

            // When vpath_status is 8, neither Stop nor Close is called and only the flag is
            // cleared. Close is attempted only after Stop returns 0, and the first nonzero code is
            // recorded.
            if (vnStatus.vpathStatus.vpath_status != 8)
            {
                Int32 ret;

                if ((ret = VN_DLL_Stop()) != 0)
                {
                    SetErrCode(ret);
                }
                else if ((ret = VN_DLL_Close()) != 0)
                {
                    SetErrCode(ret);
                }
            }
            // Cleared on each normal return, which lets VnClose start another close.
            disconnectThreadFlag = 0;
        }

        /// <summary>
        /// Always returns 0; the code is stored under the mutex so pollers do not read a
        /// half-updated status.
        /// </summary>
        private Int32 SetErrCode(Int32 code)
        {
            myStatusMutex.WaitOne();

            vnStatus.errCode = code;

            myStatusMutex.ReleaseMutex();

            return 0;
        }

        /// <summary>
        /// Uses the first interface whose Description contains the tap_driver text, then the first
        /// unicast address whose text is under 16 characters. Dotted IPv4 text is at most 15
        /// characters, so such an address is taken and typical longer IPv6 text is skipped. Returns
        /// null if nothing matches. On NetworkInformationException it returns the exception text,
        /// which VnGetStatus stores as vnIPAddress.
        /// </summary>
        private String GetVnIpAddress()
        {
            String IpAddress = null;

            try
            {
                NetworkInterface[] interfaceList = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface nif in interfaceList)
                {
                    if (nif.Description.IndexOf(vnConfig.tap_driver.ToString()) >= 0)
                    {
                        IPInterfaceProperties properties = nif.GetIPProperties();

                        foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                        {
                            if (ip.Address.ToString().Length < 16)
                            {
                                IpAddress = ip.Address.ToString();
                                break;
                            }
                        }

                        break;
                    }
                }
            }
            catch (NetworkInformationException error)
            {
                return error.ToString();
            }

            return IpAddress;
        }

        /// <summary>
        /// Has no break, so the last interface whose Description matches wins. It returns "" when
        /// none match, so the "Up" test in VnGetStatus fails. OperationalStatus.ToString yields
        /// enum names such as "Up".
        /// </summary>
        private String GetVnNicStatus()
        {
            String strStatus = "";

            try
            {
                NetworkInterface[] interfaceList = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface nif in interfaceList)
                {
                    if (nif.Description.IndexOf(vnConfig.tap_driver.ToString()) >= 0)
                    {
                        strStatus = nif.OperationalStatus.ToString();
                    }
                }
            }
            catch (NetworkInformationException error)
            {
                // Records the failure, then returns the exception text, which never equals "Up",
                // so VnGetStatus does not treat the adapter as up.
                vnStatus.errCode = (Int32)VncGuiApp.VncErrorCode.E_GET_IF_INFO;

                return error.ToString();
            }

            return strStatus;
        }
    }
}
