/*
 * Tests the rules the app's jobs depend on: how tunnel errors end a connection, what the settings
 * check returns for the port and log days, the limits on user IDs and passwords, how the gateway
 * list is parsed and searched by domain, account edit checks, the connect button's disabled state,
 * and the order of the status animation frames. Connection tests go through TestSupport.Connect
 * and then poll until a status is reached. The private settings check is called through
 * reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using VncGuiApp.Properties;
using VncGuiAppLib;
using Xunit;

namespace VncGuiApp.Tests
{
    /// <summary>
    /// The rules and branches that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TunnelErrorsAreKeptOnceAndLeaveTheAppNotConnected()
        {
            // The gateway gives no answer while connecting.
            VncGuiApp app = TestSupport.Connect("password123", "");
            // An empty gateway host must end in NOTCONNECTED with E_CPLANE_NO_RESPONSE as the last
            // error.
            TestSupport.PollUntil(app, VncStatus.AppStatus.NOTCONNECTED);
            Assert.Equal(VncGuiApp.VncErrorCode.E_CPLANE_NO_RESPONSE, app.vncStatus.vncLastError);

            // A connected tunnel drops with a library code, which is kept, or with another code,
            // which reads as the lost tunnel (633).
            foreach (var drop in new[] { Tuple.Create("612", 612), Tuple.Create("310", 633) })
            {
                // Each case sets VNSTUB_ERROR before connecting. The finally block clears it, so
                // later connects in this test and in other tests do not see it.
                Environment.SetEnvironmentVariable("VNSTUB_ERROR", drop.Item1);
                try
                {
                    app = TestSupport.Connect("password123");
                    // The app must first reach CONNECTED and then drop to NOTCONNECTED. Code 612
                    // is kept as it is, while 310 becomes 633.
                    TestSupport.PollUntil(app, VncStatus.AppStatus.CONNECTED);
                    TestSupport.PollUntil(app, VncStatus.AppStatus.NOTCONNECTED);
                    Assert.Equal(drop.Item2, (int)app.vncStatus.vncLastError);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("VNSTUB_ERROR", null);
                }
            }
        }

        [Fact]
        public void SettingsCheckThePortAndTheLogDays()
        {
            var config = new VncConfig(new VirtualNetwork.VnConfig());
            config.ReadVncConfig();
            // VncConfigCheck is a non-public instance method and takes no arguments. Its result
            // arrives boxed and is compared with an int code.
            MethodInfo check = typeof(ConfigForm).GetMethod("VncConfigCheck", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var form = new ConfigForm(config))
            {
                // logPeriod is held at 1 so that only the port affects the result. Ports 0 and
                // 65536 give 214, and the bounds 1 and 65535 give 0.
                config.vnConfig.logPeriod = 1;
                foreach (var port in new[] { Tuple.Create(0, 214), Tuple.Create(1, 0), Tuple.Create(65535, 0), Tuple.Create(65536, 214) })
                {
                    config.vnConfig.vngDefaultPort = port.Item1;
                    Assert.Equal(port.Item2, check.Invoke(form, null));
                }
                // With a valid port, a logPeriod of 0 alone gives 215.
                config.vnConfig.vngDefaultPort = 5061;
                config.vnConfig.logPeriod = 0;
                Assert.Equal(215, check.Invoke(form, null));
            }
        }

        [Fact]
        public void AccountUtilsBoundTheIdAndThePassword()
        {
            // "@portal.exam" is 12 characters, so the ID is accepted at 32 characters in total and
            // too long at 33.
            Assert.False(AccountUtils.isTooLongUserId(new string('a', 20) + "@portal.exam"));
            Assert.True(AccountUtils.isTooLongUserId(new string('a', 21) + "@portal.exam"));
            Assert.False(AccountUtils.isIllformedUserId("alice@sub.portal-1.example"));
            // Rejected cases, in order: no @, a domain with no dot, a dot before the @, and a
            // trailing space. The accepted ID above shows that subdomains, hyphens and digits are
            // allowed in the domain.
            foreach (string id in new[] { "alice", "alice@portal", "al.ice@portal.example", "alice@portal.example " })
            {
                Assert.True(AccountUtils.isIllformedUserId(id));
            }
            // Password lengths from 8 to 31 are valid, and 7 and 32 are not.
            Assert.True(AccountUtils.IsValidPasword(new string('p', 8)));
            Assert.True(AccountUtils.IsValidPasword(new string('p', 31)));
            Assert.False(AccountUtils.IsValidPasword(new string('p', 7)));
            Assert.False(AccountUtils.IsValidPasword(new string('p', 32)));
        }

        private static VnmgList Parse(string xml)
        {
            // Parse reads from a stream, so the text is wrapped as UTF-8 bytes in a MemoryStream.
            return VnmgList.Parse(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        [Fact]
        public void VnmgListRejectsEachMalformedList()
        {
            // Each input must throw ParseException. In order, they are: an unclosed root, the
            // wrong root name, a missing version, version 2.0, a child that is not vnmg, a vnmg
            // with a child element, a missing port, and port 65536.
            foreach (string xml in new[]
            {
                "<vnmgs version=\"1.0\">",
                "<gateways version=\"1.0\"/>",
                "<vnmgs/>",
                "<vnmgs version=\"2.0\"/>",
                "<vnmgs version=\"1.0\"><gateway/></vnmgs>",
                "<vnmgs version=\"1.0\"><vnmg domain=\"a\" address=\"b\" port=\"1\"><x/></vnmg></vnmgs>",
                "<vnmgs version=\"1.0\"><vnmg domain=\"a\" address=\"b\"/></vnmgs>",
                "<vnmgs version=\"1.0\"><vnmg domain=\"a\" address=\"b\" port=\"65536\"/></vnmgs>",
            })
            {
                Assert.Throws<VnmgList.ParseException>(() => Parse(xml));
            }
        }

        [Fact]
        public void VnmgListFindsTheLongestMatchingDomain()
        {
            VnmgList list = Parse("<vnmgs version=\"1.0\">" +
                "<vnmg domain=\"*.example\" address=\"wide\" port=\"1\"/>" +
                "<vnmg domain=\"*.portal.example\" address=\"first\" port=\"2\"/>" +
                "<vnmg domain=\"a.portal.example\" address=\"later\" port=\"3\"/>" +
                "</vnmgs>");
            // An exact domain beats any wildcard. "b.portal.example" takes "*.portal.example" over
            // the shorter "*.example". "portal.example" matches only "*.example", so a wildcard
            // needs at least one label in front of its suffix. Find returns a nullable struct,
            // which is null when nothing matches.
            Assert.Equal("later", list.Find("a.portal.example").Value.Address);
            Assert.Equal("first", list.Find("b.portal.example").Value.Address);
            Assert.Equal("wide", list.Find("portal.example").Value.Address);
            Assert.Null(list.Find("example"));
            Assert.Null(list.Find("other.test"));

            // The list from LoadDefault must map portal.example to vng.portal.example on port
            // 5061.
            VnmgList.Vnmg? gateway = VnmgList.LoadDefault().Find("portal.example");
            Assert.Equal("vng.portal.example", gateway.Value.Address);
            Assert.Equal(5061, gateway.Value.Port);
        }

        [Fact]
        public void AccountEditChecksTheNameAndTheId()
        {
            var list = new ListView();
            list.Items.Add(new ListViewItem(new[] { "Office", "alice@portal.example" }));
            list.Items.Add(new ListViewItem(new[] { "Home", "bob@portal.example" }));
            // The cases, in order, are: empty name, empty ID, an ID without a domain, a name
            // already in the list, an ID already in the list, and finally a new pair that passes.
            using (var form = new AccountEditForm(list, true))
            {
                foreach (var entry in new[]
                {
                    Tuple.Create("", "carol@portal.example", VncGuiApp.VncErrorCode.E_NO_NAME),
                    Tuple.Create("Lab", "", VncGuiApp.VncErrorCode.E_NO_USERID),
                    Tuple.Create("Lab", "carol", VncGuiApp.VncErrorCode.E_USERID_FORM),
                    Tuple.Create("Home", "carol@portal.example", VncGuiApp.VncErrorCode.E_EXIST_NAME),
                    Tuple.Create("Lab", "bob@portal.example", VncGuiApp.VncErrorCode.E_EXIST_USERID),
                    Tuple.Create("Lab", "carol@portal.example", VncGuiApp.VncErrorCode.NO_ERROR),
                })
                {
                    form.AccountName = entry.Item1;
                    form.AccountID = entry.Item2;
                    Assert.Equal(entry.Item3, form.CheckAccount());
                }
            }
            // With the second row selected and false passed, that row's own name and ID are not
            // counted as duplicates, but the other row's name still is.
            list.Items[1].Selected = true;
            using (var form = new AccountEditForm(list, false))
            {
                form.AccountName = "Home";
                form.AccountID = "bob@portal.example";
                Assert.Equal(VncGuiApp.VncErrorCode.NO_ERROR, form.CheckAccount());
                form.AccountName = "Office";
                Assert.Equal(VncGuiApp.VncErrorCode.E_EXIST_NAME, form.CheckAccount());
            }
        }

        [Fact]
        public void ConnectButtonStaysDisabledUntilTheStatusChanges()
        {
            using (var button = new ConnectButton())
            {
                // DisableUntilStatusChange turns Offline_Enable into Offline_Disable. Setting
                // Offline_Enable again leaves the button disabled, and only a change to
                // Online_Enable enables it again.
                button.CurrentStatus = ConnectButton.Status.Offline_Enable;
                button.DisableUntilStatusChange();
                Assert.Equal(ConnectButton.Status.Offline_Disable, button.CurrentStatus);
                button.CurrentStatus = ConnectButton.Status.Offline_Enable;
                Assert.False(button.Enabled);
                button.CurrentStatus = ConnectButton.Status.Online_Enable;
                Assert.Equal(ConnectButton.Status.Online_Enable, button.CurrentStatus);
                Assert.True(button.Enabled);
            }
        }

        /// <summary>
        /// Pixels are compared over a's size, so b must be at least as large, because GetPixel
        /// throws outside the bitmap's bounds.
        /// </summary>
        private static bool Same(Bitmap a, Bitmap b)
        {
            for (int x = 0; x < a.Width; x++)
            {
                for (int y = 0; y < a.Height; y++)
                {
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        [Fact]
        public void AnimationBouncesBetweenTheFourFrames()
        {
            Bitmap[] frames = { Resources.connectStatus1, Resources.connectStatus2, Resources.connectStatus3, Resources.connectStatus4 };
            // init starts the animation at the first frame. The expected sequence 0,1,2,3,2,1,0,1
            // shows that incAnimate turns back at both ends instead of wrapping around.
            Animation.init();
            foreach (int frame in new[] { 0, 1, 2, 3, 2, 1, 0, 1 })
            {
                Assert.True(Same(frames[frame], Animation.getPicture()));
                Assert.NotNull(Animation.getIcon());
                Animation.incAnimate();
            }
        }
    }
}
