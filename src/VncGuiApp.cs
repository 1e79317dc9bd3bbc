/*
 * Drives the client's life cycle. The constructor checks that each native library loads, reads the
 * configuration and initialises VirtualNetwork, and ends in NOTCONNECTED, or in QUIT with
 * vncLastError set at the first failure. VncConnect and VncDisconnect start library work and set a
 * transitional status. The caller must then call VncGetStatus repeatedly; it polls the library and
 * moves CONNECTING, CONNECTED and DISCONNECTING on. VncQuit sets a flag so that the next time the
 * tunnel comes down the status becomes QUIT instead of NOTCONNECTED. GetErrorMessage turns codes
 * into resource strings.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VncGuiApp
{
    /// <summary>
    /// Runs the client: reads the settings, starts the tunnel libraries and moves the
    /// application status as the library reports it. Main2 shows that status.
    /// </summary>
    public class VncGuiApp
    {
        /// <summary>
        /// Each code but NO_ERROR and E_SAVE_DEBUGINFO has the VncErrorMessage string of the same
        /// name. 1xx start-up, 2xx settings and input, 3xx this machine, 4xx gateway and
        /// servers, 6xx the tunnel library's own codes, 7xx the management plane.
        /// </summary>
        public enum VncErrorCode
        {
            NO_ERROR = 0,

            E_DUPPLICATE_PROCESS = 101,
            E_ADMIN_AUTHORITY = 102,
            E_NO_LOG_DLL = 103,
            E_NO_VNC32_DLL = 104,
            E_NO_VNCC_DLL = 105,
            E_NO_VNCM_DLL = 106,
            E_NO_VNIC = 107,
            E_OS_VERSION_UNCORRESPONDED = 108,
            E_CREATE_THREAD = 109,
            E_NO_MEMORY = 110,
            E_SERVICE_RPC = 111,
            E_UPDATE_FAILED = 112,
            E_START_BROWSER = 113,

            E_LOAD_CONFIG = 201,
            E_SAVE_CONFIG = 202,
            E_READ_FILE = 203,
            E_WRITE_FILE = 204,
            E_AUTHORITY_READ_FILE = 205,
            E_AUTHORITY_WRITE_FILE = 206,
            E_DELETE_LOG = 207,
            E_OUTPUT_LOG = 208,
            E_NO_NAME = 209,
            E_NO_USERID = 210,
            E_USERID_FORM = 211,
            E_EXIST_NAME = 212,
            E_EXIST_USERID = 213,
            E_VNG_PORT_FORM = 214,
            E_LOG_DAYS_FORM = 215,
            E_NO_PASSWORD = 216,
            E_PASSWORD_FROM = 217,
            E_DOMAIN_FORM = 218,
            E_VNG_HOST_FROM = 219,
            E_VNM_HOST_FORM = 220,
            E_VNS_SIP_URI_FORM = 221,
            E_SET_LOGLEVEL = 222,
            E_NO_DOMAIN = 223,
            E_NO_VNG_HOST = 224,
            E_NO_VNG_PORT = 225,
            E_NO_VNMG = 226,
            E_LOAD_VNMG_LIST = 227,
            E_NO_CA_CERT = 228,

            E_GET_COMSPEC = 301,
            E_CMD_EXECUTE = 302,
            E_GET_CMD_OUTPUT = 303,
            E_SAVE_DEBUGINFO = 304,
            E_SET_IP_ADDRESS = 305,
            E_SET_DNS_SERVER = 306,
            E_SET_IP_ROUTE = 307,
            E_GET_IF_INFO = 310,
            E_VNIC_OPEN = 311,
            E_VNIC_CLOSE = 312,
            E_VNIC_LINKUP = 313,
            E_VNIC_LINKDOWN = 314,

            E_VNG__CA_CERT = 401,
            E_VNG_IP_COMM = 402,
            E_VNG_SERVER_CERT = 403,
            E_VNG_SERVER_CERT_AUTH = 404,
            E_VNG_TLS_NO_RESPONSE = 405,
            E_VNG_TLS_SEND = 406,
            E_VNG_TLS_TIMEOUT = 407,
            E_VNM_CA_CERT = 421,
            E_VNM_IP_COMM = 422,
            E_VNM_SERVER_CERT = 423,
            E_VNM_SERVER_CERT_AUTH = 424,
            E_VNM_TLS_NO_RESPONSE = 425,
            E_VNM_TLS_SEND = 426,
            E_VNM_TLS_TIMEOUT = 427,
            E_VNS_IP_COMM = 441,

            E_CPLANE_ACCESS_LIST = 601,
            E_CPLANE_ALREADY_CONNECTED = 602,
            E_CPLANE_AUTHENTICATION = 603,
            E_CPLANE_BUSY = 604,
            E_CPLANE_NO_RESPONSE = 605,
            E_CPLANE_OTHER = 606,
            E_CPLANE_PROC_TIMEOUT = 607,
            E_CPLANE_SIP_OTHER = 608,
            E_CPLANE_TIMEOUT = 609,
            E_CPLANE_VNC_CONFIG = 610,
            E_CPLANE_VNS_NO_RESPONSE = 611,
            E_CPLANE_VNS_NOT_FOUND = 612,
            E_CPLANE_XML_PARSE = 613,
            E_UPLANE_ACCESS_LIST = 631,
            E_UPLANE_AUTHENTICATION = 632,
            E_UPLANE_DISCONNECT_BY_VNS = 633,
            E_UPLANE_AUTHENTICATION_TIMEOUT = 634,
            E_UPLANE_AUTHORITY = 635,
            E_UPLANE_AUTHORITY_TIMEOUT = 636,
            E_UPLANE_INDEX_TIMEOUT = 637,
            E_UPLANE_INIT_CRYPT = 638,
            E_UPLANE_INITIAL_KEY = 639,
            E_UPLANE_INITIALIZE_UDP = 640,
            E_UPLANE_KEEPALIVE_TIMEOUT = 641,
            E_UPLANE_MTU_INVALIED = 642,
            E_UPLANE_MTU_TIMEOUT = 643,
            E_UPLANE_NO_RESPONSE = 644,
            E_UPLANE_OTHER = 645,
            E_UPLANE_PROC_TIMEOUT = 646,
            E_UPLANE_REGISTER_UDP = 647,
            E_UPLANE_REKEY = 648,
            E_UPLANE_REKEY_TIMEOUT = 649,
            E_UPLANE_SEND = 650,

            E_MPLANE_ALREADY_CONNECTED = 701,
            E_MPLANE_AUTHENTICATION = 702,
            E_MPLANE_CREATE_MSG = 703,
            E_MPLANE_CREATE_VNAP_BAD_PARAMETER = 704,
            E_MPLANE_NO_RESPONSE = 705,
            E_MPLANE_OTHER = 706,
            E_MPLANE_PROC_TIMEOUT = 707,
            E_MPLANE_REQUEST = 708,
            E_MPLANE_SEND = 709,
            E_MPLANE_TIMEOUT = 710,
            E_MPLANE_VNAP_PARSE = 711,
            E_MPLANE_VNAPM_MARSHALL = 712,
        }

        /// <summary>
        /// One import of each native library, checked at start so that a missing library is
        /// reported with its own code.
        /// </summary>
        private static readonly string[] libraryEntries = { "log_init", "VN_DLL_GetLibraryStatus", "VNCC_DLL_VNCC_Ex", "VNCM_DLL_Setup" };
        /// <summary>
        /// This array runs parallel to libraryEntries by index. For example, a failure to load for
        /// "VNCM_DLL_Setup", at index 3, reports E_NO_VNCM_DLL.
        /// </summary>
        private static readonly VncErrorCode[] libraryErrors = { VncErrorCode.E_NO_LOG_DLL, VncErrorCode.E_NO_VNC32_DLL, VncErrorCode.E_NO_VNCC_DLL, VncErrorCode.E_NO_VNCM_DLL };

        public VncStatus vncStatus;
        /// <summary>
        /// This stays null when a library fails to load, because the constructor returns before
        /// reading the configuration.
        /// </summary>
        public VncConfig vncConfig;
        private VirtualNetwork virtualNetwork;
        /// <summary>
        /// Set only by VncQuit and never cleared. TunnelDown reads it to choose between QUIT and
        /// NOTCONNECTED.
        /// </summary>
        private bool quitting;

        public static string GetErrorMessage(VncErrorCode errorCode)
        {
            // A code with no name of its own, such as one the library adds, reads as a general
            // library error.
            if (!Enum.IsDefined(typeof(VncErrorCode), errorCode))
            {
                errorCode = VncErrorCode.E_CPLANE_OTHER;
            }
            // The resource key is the member name. For example, 214 looks up "E_VNG_PORT_FORM".
            return VncErrorMessage.ResourceManager.GetString(errorCode.ToString(), VncErrorMessage.Culture);
        }

        public static string GetErrorMessage(int errorCode)
        {
            // The cast accepts any integer, and the overload above handles values with no name.
            return GetErrorMessage((VncErrorCode)errorCode);
        }

        public VncGuiApp()
        {
            virtualNetwork = new VirtualNetwork();
            vncStatus = new VncStatus();
            // VncGetStatus reads the library's results through vncStatus.vnStatus right after
            // calling virtualNetwork.VnGetStatus, so it relies on this being the status that
            // virtualNetwork fills.
            vncStatus.vnStatus = virtualNetwork.vnStatus;
            vncStatus.appStatus = VncStatus.AppStatus.STARTING;

            // Libraries are tried in array order, so only the first one that fails to load is
            // reported.
            for (int i = 0; i < libraryEntries.Length; i++)
            {
                try
                {
                    // Prelink binds the import for that method now, so a library that cannot be
                    // found throws DllNotFoundException here instead of at first use.
                    Marshal.Prelink(typeof(VirtualNetwork).GetMethod(libraryEntries[i], BindingFlags.NonPublic | BindingFlags.Static));
                }
                catch (DllNotFoundException)
                {
                    // Fail sets QUIT, and the return skips the configuration and init steps.
                    Fail(libraryErrors[i]);
                    return;
                }
            }

            try
            {
                // Any exception from building or reading the configuration is reported as
                // E_LOAD_CONFIG.
                vncConfig = new VncConfig(virtualNetwork.vnConfig);
                vncConfig.ReadVncConfig();
            }
            catch (Exception)
            {
                Fail(VncErrorCode.E_LOAD_CONFIG);
                return;
            }

            // This runs only after every library loaded and the configuration was read. Only then
            // does the status leave STARTING for NOTCONNECTED.
            virtualNetwork.init();
            vncStatus.appStatus = VncStatus.AppStatus.NOTCONNECTED;
        }

        private void Fail(VncErrorCode errorCode)
        {
            vncStatus.vncLastError = errorCode;
            vncStatus.appStatus = VncStatus.AppStatus.QUIT;
        }

        public void VncConnect()
        {
            // The previous failure's code is cleared so that the first poll in CONNECTING does not
            // count it as a new failure.
            vncStatus.vnStatus.errCode = 0;
            vncStatus.appStatus = VncStatus.AppStatus.CONNECTING;
            virtualNetwork.VnConnect();
        }

        public void VncDisconnect()
        {
            vncStatus.appStatus = VncStatus.AppStatus.DISCONNECTING;
            virtualNetwork.VnDisconnect();
        }

        public void VncQuit()
        {
            quitting = true;
            // When a tunnel is up or starting, it is disconnected and QUIT comes later from
            // TunnelDown. When a disconnect is already running, the flag alone is enough. In any
            // other state the status becomes QUIT at once.
            switch (vncStatus.appStatus)
            {
                case VncStatus.AppStatus.CONNECTING:
                case VncStatus.AppStatus.CONNECTED:
                    VncDisconnect();
                    break;
                case VncStatus.AppStatus.DISCONNECTING:
                    break;
                default:
                    vncStatus.appStatus = VncStatus.AppStatus.QUIT;
                    break;
            }
        }

        public void VncGetStatus()
        {
            VncStatus.AppStatus appStatus = vncStatus.appStatus;
            // In STARTING, NOTCONNECTED and QUIT the library is not polled, so calling this is
            // harmless there.
            if (appStatus != VncStatus.AppStatus.CONNECTING &&
                appStatus != VncStatus.AppStatus.CONNECTED &&
                appStatus != VncStatus.AppStatus.DISCONNECTING)
            {
                return;
            }

            virtualNetwork.VnGetStatus();
            VirtualNetwork.VnStatus vnStatus = vncStatus.vnStatus;
            // ERROR and DISCONNECT_ERROR count as a tunnel failure in both CONNECTING and
            // CONNECTED.
            bool tunnelError = vnStatus.libraryStatus == VirtualNetwork.CONNECT_STATUS.ERROR ||
                vnStatus.libraryStatus == VirtualNetwork.CONNECT_STATUS.DISCONNECT_ERROR;

            switch (appStatus)
            {
                case VncStatus.AppStatus.CONNECTING:
                    // While connecting, a nonzero errCode also counts as failure. Any other
                    // library status leaves CONNECTING unchanged until the library reports
                    // CONNECTED.
                    if (vnStatus.errCode != 0 || tunnelError)
                    {
                        TunnelFailed();
                    }
                    else if (vnStatus.libraryStatus == VirtualNetwork.CONNECT_STATUS.CONNECTED)
                    {
                        vncStatus.appStatus = VncStatus.AppStatus.CONNECTED;
                    }
                    break;
                case VncStatus.AppStatus.CONNECTED:
                    // Once connected, only a tunnel error status ends the connection, and errCode
                    // on its own is ignored.
                    if (tunnelError)
                    {
                        TunnelFailed();
                    }
                    break;
                case VncStatus.AppStatus.DISCONNECTING:
                    // The disconnect is complete only when the library reports NONE or ENDING. Any
                    // other status keeps DISCONNECTING.
                    if (vnStatus.libraryStatus == VirtualNetwork.CONNECT_STATUS.NONE ||
                        vnStatus.libraryStatus == VirtualNetwork.CONNECT_STATUS.ENDING)
                    {
                        TunnelDown();
                    }
                    break;
            }
        }

        private void TunnelFailed()
        {
            // The library's code is taken as the application error. For example, errCode 641
            // becomes E_UPLANE_KEEPALIVE_TIMEOUT.
            vncStatus.vncLastError = (VncErrorCode)vncStatus.vnStatus.errCode;
            // The library is closed before the status changes, so a caller that sees NOTCONNECTED
            // or QUIT finds the tunnel already closed.
            virtualNetwork.VnClose();
            TunnelDown();
        }

        private void TunnelDown()
        {
            vncStatus.appStatus = quitting ? VncStatus.AppStatus.QUIT : VncStatus.AppStatus.NOTCONNECTED;
        }

        public int VncSaveDebugInfo(string fileName)
        {
            int result = new DebugInfo().SaveDebugInfo(fileName, vncStatus, vncConfig, virtualNetwork.vnParam);
            // Success maps to 0 and an error code to its negative. For example, a result of 301
            // returns -301.
            return result == (int)VncErrorCode.NO_ERROR ? 0 : -result;
        }

        public void SetLogLevel()
        {
            virtualNetwork.setLogLevel();
        }

        public void Log(VirtualNetwork.LOG_LEVEL level, string message)
        {
            VirtualNetwork.logging(level, message);
        }
    }
}
