namespace VncGuiApp
{
    /// <summary>
    /// The application's state as Main2 shows it. vnStatus is the VirtualNetwork's own status,
    /// shared, not copied.
    /// </summary>
    public class VncStatus
    {
        public enum AppStatus
        {
            NONE,
            STARTING,
            NOTCONNECTED,
            CONNECTING,
            CONNECTED,
            DISCONNECTING,
            QUIT
        }

        public AppStatus appStatus;
        public VncGuiApp.VncErrorCode vncLastError;
        public VirtualNetwork.VnStatus vnStatus;
    }
}
