/*
 * Tests four pieces of UI-side logic: log lines written to a file, the admin password checked
 * against a settings file, the text-to-byte conversions of PropDef_ValueType_Text, and splitting
 * and joining a dotted address across text props. The log and password tests point a static file
 * path at a new temp file and restore the old path in finally. Without that restore, later tests
 * and other code sharing the static path would write to or read from the temp file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.Windows;
using Xunit;

namespace Quabelix.Tests
{
    public class UiLogicTests
    {
        [Fact]
        public void GeLog_AppendsLineWithLevelToItsFile()
        {
            string saved = GeLog.LogFilePath;
            // A GUID in the name keeps runs from sharing or overwriting each other's log file.
            string path = Path.Combine(Path.GetTempPath(), "quabelix-log-" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                GeLog.LogFilePath = path;
                GeLog._LogLog("first line", GeLog.LogLevels.PredefinedError);
                GeLog._LogLog("second line");
                string[] lines = File.ReadAllLines(path);
                // Each written line holds the level name somewhere and ends with the message text.
                Assert.Contains(lines, l => l.Contains("PredefinedError") && l.EndsWith("first line"));
                Assert.Contains(lines, l => l.Contains("CommonDebugLog") && l.EndsWith("second line"));
            }
            finally
            {
                GeLog.LogFilePath = saved;
                File.Delete(path);
            }
        }

        [Fact]
        public void AdminPassword_RefusedWithoutSetting_CheckedAgainstSettingsFile()
        {
            string saved = AdminPasswordFile.FilePath;
            string path = Path.Combine(Path.GetTempPath(), "quabelix-ini-" + Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                AdminPasswordFile.FilePath = path;
                // The file does not exist yet, so every password is refused, the empty one
                // included.
                Assert.False(AdminPasswordFile._CheckPassword(""));
                Assert.False(AdminPasswordFile._CheckPassword("anything"));

                File.WriteAllLines(path, new[] { "; other settings", "AdminPassword=" });
                // A key that is present but empty still refuses the empty password, so a blank
                // setting never grants access.
                Assert.False(AdminPasswordFile._CheckPassword(""));

                File.WriteAllLines(path, new[] { "; other settings", "AdminPassword=Test-Pw1" });
                Assert.True(AdminPasswordFile._CheckPassword("Test-Pw1"));
                // Changing only the letter case fails, so the comparison is case-sensitive.
                Assert.False(AdminPasswordFile._CheckPassword("test-pw1"));
                Assert.False(AdminPasswordFile._CheckPassword(""));
            }
            finally
            {
                AdminPasswordFile.FilePath = saved;
                File.Delete(path);
            }
        }

        /// <summary>
        /// Each case is conversion, typed text, stored byte, and text shown afterwards. "7" stores
        /// 7 and shows "007" with three digits. Hex "0a" stores 10 and shows "0A". With WHEN0CLR,
        /// empty text stores 0 and shows empty again. Only an exact "YES" stores 1, so "yes" stores
        /// 0 and shows "NO".
        /// </summary>
        [Theory]
        [InlineData(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT_000, "042", 42, "042")]
        [InlineData(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT_000, "7", 7, "007")]
        [InlineData(PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00, "0a", 10, "0A")]
        [InlineData(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT_000_WHEN0CLR, "", 0, "")]
        [InlineData(PropDef_ValueType_Text.CONV_TYPES.ONE2YES_ZERO2NO, "YES", 1, "YES")]
        [InlineData(PropDef_ValueType_Text.CONV_TYPES.ONE2YES_ZERO2NO, "yes", 0, "NO")]
        public void ValueTypeText_ConvertsTextToStoredByteAndBack(PropDef_ValueType_Text.CONV_TYPES conv, string text, byte value, string shown)
        {
            // Setting Text parses it into Value, and reading Text formats Value again, which is
            // why the shown text can differ from the typed text.
            PropDef_ValueType_Text t = new PropDef_ValueType_Text(conv);
            t.Text = text;
            Assert.Equal(value, t.Value);
            Assert.Equal(shown, t.Text);
        }

        [Theory]
        [InlineData("256")]
        public void ValueTypeText_RejectedDecimalKeepsStoredByte(string bad)
        {
            // 200 is accepted first so that the failed assignment has a stored byte to keep. 256
            // is past the byte range and leaves 200 in place.
            PropDef_ValueType_Text t = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT);
            t.Text = "200";
            t.Text = bad;
            Assert.Equal(200, t.Value);
        }

        /// <summary>
        /// Four decimal parts "ips" and the whole address "ip", as the IP address pages hold them.
        /// </summary>
        private class IpTexts : PropCollection_Text
        {
            public override string Collection_Name { get { return "test ip"; } }
            public override bool _Update() { return true; }
            protected override void _defineMembers()
            {
                // The four parts come first, so indices 0 to 3 are the parts and index 4 is the
                // whole address, which the test indexes directly.
                for (int i = 0; i < 4; i++)
                {
                    // DEC2TXT lets each part hold one decimal byte of the address.
                    memberList.Add(new Prop_Text("ips", PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
                }
                memberList.Add(new Prop_Text("ip"));
            }
            /// <summary>
            /// Splits "ip" on "." into the props named "ips". It returns false when the piece count
            /// differs from parts.
            /// </summary>
            public bool Divide(int parts) { return _divide_Text("ips", "ip", parts, ".", memberList); }
            public void Combine() { _combineText("ips", "ip", 4, ".", memberList); }
        }

        [Fact]
        public void TextCollection_DividesAndCombinesAddress()
        {
            IpTexts ip = new IpTexts();
            ((Prop_Text)ip.MemberList[4]).Text = "192.168.0.10";
            Assert.True(ip.Divide(4));
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < 4; i++)
            {
                bytes.Add(((Prop_Text)ip.MemberList[i]).Prop_Value);
            }
            Assert.Equal(new byte[] { 192, 168, 0, 10 }, bytes);

            ((Prop_Text)ip.MemberList[3]).Text = "11";
            ip.Combine();
            Assert.Equal("192.168.0.11", ((Prop_Text)ip.MemberList[4]).Text);

            // a part count that does not match the page changes nothing
            Assert.False(ip.Divide(3));
        }
    }
}
