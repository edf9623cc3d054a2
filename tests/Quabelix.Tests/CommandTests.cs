using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.AnalogModule;
using Quabelix.DataCollections;
using Quabelix.MasterSlave;
using Quabelix.Tabs;
using Quabelix.TCPCommand;
using Quabelix.TCPParameterComand;
using Quabelix.TreeDefinition;
using Quabelix.TreeDetailParaItems;
using Xunit;

namespace Quabelix.Tests
{
    /// <summary>
    /// Frame building and reply checks of the three command families, against frames worked out
    /// by hand. The send/poll steps go through DataAdapter_NFC, whose static messages need WPF, so
    /// the probes below run the other steps of _DoCmd in its order: arguments, frame, check, data.
    /// </summary>
    [Collection("unit state")]
    public class CommandTests
    {
        private class Add84 : Cmd2_84
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
            public bool Reply(byte[] reply, List<object> data) { RecvFrame = new List<byte>(reply); return _GiveDataOrganized(_CheckReplay(true), data); }
        }
        private class Add79 : Cmd2_79
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
            public bool Reply(byte[] reply, List<object> data) { RecvFrame = new List<byte>(reply); return _GiveDataOrganized(_CheckReplay(true), data); }
        }
        private class TcpR : Tcp3880_1
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
            public bool Reply(byte[] reply, List<object> data) { RecvFrame = new List<byte>(reply); return _GiveDataOrganized(_CheckReplay(true), data); }
        }
        private class TcpW : Tcp3880_1_W
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
            public bool Reply(byte[] reply, List<object> data) { RecvFrame = new List<byte>(reply); return _GiveDataOrganized(_CheckReplay(true), data); }
        }
        private class ParaR : TcpPara08_R_2byte
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
            public bool Reply(byte[] reply, List<object> data) { RecvFrame = new List<byte>(reply); return _GiveDataOrganized(_CheckReplay(true), data); }
        }
        private class ParaW : TcpPara08_W_2byte
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
            public bool Reply(byte[] reply, List<object> data) { RecvFrame = new List<byte>(reply); return _GiveDataOrganized(_CheckReplay(true), data); }
        }

        private class Add13 : Cmd1_13
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
        }
        private class Add20 : Cmd1_20
        {
            public List<byte> Frame(params object[] args) { _GetDataForSending(true, new List<object>(args)); _make_frame(); return SendFrame; }
        }

        [Fact]
        public void AddCmd_CounterLimitReadAndWrite()
        {
            // channel 2, slot 5, item 2: channel, destination 1, 0, 0, count, slot, CMD1, CMD2, data
            Add84 read = new Add84();
            Assert.Equal(new byte[] { 2, 1, 0, 0, 4, 5, 0x76, 0x75, 2 }, read.Frame(2, 5, 2));
            List<object> data = new List<object>();
            // echo header with the reply count 6, then 6 - 3 payload bytes
            Assert.True(read.Reply(new byte[] { 2, 1, 0, 0, 6, 5, 0x76, 0x75, 2, 0xFD, 0xE8 }, data));
            Assert.Equal(new object[] { (byte)2, (byte)0xFD, (byte)0xE8 }, data);

            Add79 write = new Add79();
            Assert.Equal(new byte[] { 2, 1, 0, 0, 6, 5, 0x77, 0x75, 2, 0xFD, 0xE8 }, write.Frame(2, 5, 2, (byte)0xFD, (byte)0xE8));
            Assert.True(write.Reply(new byte[] { 2, 1, 0, 0, 4, 5, 0x77, 0x75, 6 }, data));
            Assert.Equal(new object[] { (byte)6 }, data);

            // a reply echoing another slot fails and hands out nothing
            data.Clear();
            Add84 other = new Add84();
            other.Frame(2, 5, 2);
            Assert.False(other.Reply(new byte[] { 2, 1, 0, 0, 6, 4, 0x76, 0x75, 2, 0xFD, 0xE8 }, data));
            Assert.Empty(data);
        }

        [Fact]
        public void TcpCmd_RegisterReadAndWrite()
        {
            // length 13, 1 layer of 1 byte, address 0, read 0x0002, arg type 1, block 0x0007, index 0x3880, subindex 1
            TcpR read = new TcpR();
            Assert.Equal(new byte[] { 0, 0x0D, 1, 1, 0, 0, 2, 1, 0, 7, 0x38, 0x80, 1 }, read.Frame());
            List<object> data = new List<object>();
            // echo with 0x80 in the command and length 13 + 4 + 2 + 1, return code, data length, data
            byte[] reply = { 0, 0x14, 1, 1, 0, 0x80, 2, 1, 0, 7, 0x38, 0x80, 1, 0, 0, 0, 0, 0, 1, 5 };
            Assert.True(read.Reply(reply, data));
            Assert.Equal(new object[] { (byte)5 }, data);

            TcpW write = new TcpW();
            Assert.Equal(new byte[] { 0, 0x10, 1, 1, 0, 0, 1, 1, 0, 7, 0x38, 0x80, 1, 0, 1, 7 }, write.Frame((byte)7));
            Assert.True(write.Reply(new byte[] { 0, 0x11, 1, 1, 0, 0x80, 1, 1, 0, 7, 0x38, 0x80, 1, 0, 0, 0, 0 }, data));
            Assert.Empty(data);

            // the request echoed back unchanged (command high byte 0x00) is not a reply
            reply[5] = 0;
            Assert.False(new TcpR().Reply(reply, data));
        }

        [Fact]
        public void TcpParaCmd_CounterLimitReadAndWrite()
        {
            // length 15, address 0, read, arg type 1, block 0x0107, index {channel 2, slot 5 + 1}, subindex 2, ParaNo 8, Kind 0
            ParaR read = new ParaR();
            Assert.Equal(new byte[] { 0, 0x0F, 1, 1, 0, 0, 2, 1, 1, 7, 2, 6, 2, 8, 0 }, read.Frame(new byte[] { 2, 6 }, (byte)2, (byte)0));
            List<object> data = new List<object>();
            byte[] reply = { 0, 0x17, 1, 1, 0, 0x80, 2, 1, 1, 7, 2, 6, 2, 8, 0, 0, 0, 0, 0, 0, 2, 0xFD, 0xE8 };
            Assert.True(read.Reply(reply, data));
            Assert.Equal(new object[] { (byte)0xFD, (byte)0xE8 }, data);

            ParaW write = new ParaW();
            Assert.Equal(new byte[] { 0, 0x13, 1, 1, 0, 0, 1, 1, 1, 7, 2, 6, 2, 8, 0, 0, 2, 0xFD, 0xE8 },
                write.Frame(new byte[] { 2, 6 }, (byte)2, (byte)0, (byte)0xFD, (byte)0xE8));
            Assert.True(write.Reply(new byte[] { 0, 0x13, 1, 1, 0, 0x80, 1, 1, 1, 7, 2, 6, 2, 8, 0, 0, 0, 0, 0 }, data));
            Assert.Empty(data);

            // a reply for another slot fails
            ParaR other = new ParaR();
            other.Frame(new byte[] { 2, 7 }, (byte)2, (byte)0);
            Assert.False(other.Reply(reply, data));
        }

        // "100 " passes the counter limit check (int.TryParse takes the blanks) and must reach the
        // command, not throw in the save's conversion. Headless the send then stops in
        // DataAdapter_NFC (WPF), so only the conversion is checked here.
        [Fact]
        public void CounterLimitSave_TakesTheBlanksTheCheckLetThrough()
        {
            foreach (TreeDetailParaItem item in new TreeDetailParaItem[] { new TDPI_2CounterLimit(), new TDPI_3CounterLimit() })
            {
                item.TDIInfo_List.Channel.Content = 2;
                item.TDIInfo_List.SlotIndex.Content = 5;
                item.TextValue = "100 ";
                item.TDIInfo_List.UnitType.Content = TreeDef.TreeConstructTypes.SLOT_MASTER;
                Assert.IsNotType<System.FormatException>(Record.Exception(() => item._Save(true)));
                item.TDIInfo_List.UnitType.Content = TreeDef.TreeConstructTypes.SLOT_MSLAVE;
                Assert.IsNotType<System.FormatException>(Record.Exception(() => item._SaveTCP(true)));
            }
        }

        // A CC-Link master found by a page's read: the slave commands made after it go to
        // destination 1.
        [Fact]
        public void AddCmd_GoesToDestination1_AfterACcLinkMasterWasIdentified()
        {
            List<List<byte>> llb = new List<List<byte>>();
            new Collection_Tool_RF()._Init_Collection_Data_RF(llb);
            // the PID (ff ff ff ff) is in no table, so block 9 bytes 4-5 tell the type: 11 is CC-Link master
            llb[9][4] = 0; llb[9][5] = 11;

            Assert.True(new TabTests.IdentifyingTab().Identify(llb));
            Assert.Equal(new byte[] { 0, 1, 0, 0, 3, 0, 0x0B, 0 }, new Add13().Frame(0));
            TAB.machine_type = MachineTypeManager.MACHINE_TYPES.NOTSUPPORT;
            AddCmd.machine_type_add = MachineTypeManager.MACHINE_TYPES.NONE;
        }

        // Analog enforce on the master from the edit window: offset 16 and io_size 4, then the raw
        // values typed in hex, ff38 and 1234, high byte first after the header.
        [Fact]
        public void AnalogWrite_GoesIntoTheWriteFrame()
        {
            List<object> data = new List<object> { 16, 4 };
            bool over = false;
            List<List<object>> typed = new List<List<object>> { new List<object> { 0xFF38, 0 }, new List<object> { 0x1234, 1 } };
            Assert.True(AdModuleForTab2._EnforceAD(typed, 0, 2, 4, 16, data, ref over));
            Assert.Equal(new byte[] { 0, 1, 0, 0, 9, 0, 0x27, 0, 16, 4, 0xFF, 0x38, 0x12, 0x34 }, new Add20().Frame(data.ToArray()));
        }
    }
}
