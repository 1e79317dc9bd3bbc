/*
 * Provides the helpers the rule tests share: finding files under the folder that holds "stubs",
 * finding a named control, connecting a VncGuiApp with a fixed account, and polling its status
 * until a target is reached. The assembly attribute runs tests one at a time, since they share
 * environment variables and static state.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VncGuiApp.Tests
{
    static class TestSupport
    {
        public static string RepoFile(string relative)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The loop climbs from the test binary's folder. TrimEnd removes any trailing
            // separator, so GetDirectoryName moves up one level instead of only stripping the
            // slash.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(dir, relative);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Nested controls are searched too and the first match is taken. If no control has the
            // name, indexing [0] throws IndexOutOfRangeException.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Polls as Main2's timer does, until the status is reached or about five seconds pass.
        /// </summary>
        public static void PollUntil(VncGuiApp app, VncStatus.AppStatus status)
        {
            // The status is checked before each sleep, so the method returns at once if it is
            // already reached. It waits at most 100 × 50 ms.
            for (int i = 0; i < 100 && app.vncStatus.appStatus != status; i++)
            {
                Thread.Sleep(50);
                app.VncGetStatus();
            }
            Assert.Equal(status, app.vncStatus.appStatus);
        }

        /// <summary>
        /// Connects the account's ID as Main2's connect does once the password is given.
        /// </summary>
        public static VncGuiApp Connect(string password, string gateway = "vng.portal.example")
        {
            var app = new VncGuiApp();
            var config = app.vncConfig.vnConfig;
            config.userID = new StringBuilder("alice");
            config.domain = new StringBuilder("portal.example");
            config.password = new StringBuilder(password);
            config.vngHost = new StringBuilder(gateway);
            config.vngPort = 5061;
            config.tap_driver = new StringBuilder("lo");
            // VncConnect returns without waiting for the status to settle, so callers follow it
            // with PollUntil.
            app.VncConnect();
            return app;
        }
    }
}
