/*
 * Declares the library status values that VncGuiApp compares against, and the native logging entry
 * point.
 */
using System;
using System.Runtime.InteropServices;

namespace VncGuiApp
{
    public partial class VirtualNetwork
    {
        /// <summary>
        /// Library states that VN_DLL_GetLibraryStatus reports (VnGetStatus maps 0 with the
        /// adapter still up to DISCONNECT_ERROR).
        /// </summary>
        public static class CONNECT_STATUS
        {
            /// <summary>
            /// The values 1 to 4 and 7 are intermediate steps. While connecting, VncGuiApp leaves
            /// its own status unchanged on them and only moves on at CONNECTED, ERROR or
            /// DISCONNECT_ERROR.
            /// </summary>
            public const Int32 NONE = 0;
            public const Int32 VNS_CONNECTING = 1;
            public const Int32 S_IP_ADDRESS = 2;
            public const Int32 S_DNS_SERVERS = 3;
            public const Int32 S_IP_ROUTES = 4;
            public const Int32 CONNECTED = 5;
            public const Int32 ERROR = 6;
            public const Int32 CSCP_PROCESSING = 7;
            public const Int32 DISCONNECT_ERROR = 8;
            public const Int32 V_NETWORK_DISCONNECT = 9;
            public const Int32 TAP_DEVICE_CLOSING = 10;
            public const Int32 ENDING = 11;
        }

        /// <summary>
        /// The level is passed as a 32-bit integer and the message as an ANSI string.
        /// </summary>
        [DllImport("log.dll", CharSet = CharSet.Ansi)]
        private static extern void logging(Int32 level, String message);
    }
}
