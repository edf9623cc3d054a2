using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.MasterSlave;
using Quabelix.Props;
using Quabelix.Tabs;
using Xunit;

namespace Quabelix.Tests
{
    [Collection("unit state")]
    public class TabTests
    {
        private static Prop_ComboBox_RF _combo(int block, int offset, int startbit, int endbit)
        {
            Prop_ComboBox_RF p = new Prop_ComboBox_RF("p", block, offset, startbit, endbit);
            p.Prop_Content.Options = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7" };
            return p;
        }

        // A prop's value goes into its bit field of the stored byte, the other bits stay, and the
        // value reads back from there.
        [Theory]
        [InlineData(7, 0, 4, 6, 3, 0xFF, 0xBF)]
        [InlineData(4, 3, 7, 6, 2, 0x3F, 0xBF)]
        public void PropValue_GoesIntoItsBitField_AndReadsBack(int block, int offset, int startbit, int endbit, byte value, byte stored, byte expected)
        {
            Collection_Tool_RF tool = new Collection_Tool_RF();
            List<List<byte>> llb = new List<List<byte>>();
            tool._Init_Collection_Data_RF(llb);
            llb[block][offset] = stored;
            Prop_ComboBox_RF prop = _combo(block, offset, startbit, endbit);
            prop.Prop_Value = value;

            tool._Return_Prop_Value_To_Collection(new List<object> { prop }, llb);
            Assert.Equal(expected, llb[block][offset]);

            prop.Prop_Value = 0;
            tool._Search_Value_From_Collection(new List<object> { prop }, llb);
            Assert.Equal(value, prop.Prop_Value);
        }

        // The blocks a page reads and writes: members without RF storage (block 0) do not count.
        [Fact]
        public void BlockRange_SpansTheMembersWithStorage()
        {
            Collection_Tool_RF tool = new Collection_Tool_RF();
            List<object> members = new List<object> { _combo(7, 0, 4, 6), new Prop_ComboBox_RF("display"), _combo(4, 8, 0, 7), "not a prop" };
            Assert.Equal(4, tool._Calc_block_first(members));
            Assert.Equal(7, tool._Calc_block_last(members));
            Assert.Equal(0, tool._Calc_block_first(new List<object> { new Prop_ComboBox_RF("display") }));
        }

        internal class IdentifyingTab : CommonTab_TAB
        {
            public bool Identify(List<List<byte>> llb)
            {
                rf_data_list = llb;
                return _check_standard_spc(_check_master_slave(true));
            }
        }

        // What a page's read sets for every page and converter: type, role, variant and firmware.
        [Fact]
        public void UnitState_IsSetFromTheBlocksRead()
        {
            List<List<byte>> llb = new List<List<byte>>();
            new Collection_Tool_RF()._Init_Collection_Data_RF(llb);
            int pid = 129 << 14;
            llb[1] = new List<byte> { (byte)(pid >> 24), (byte)(pid >> 16), (byte)(pid >> 8), (byte)pid };
            llb[8][6] = 0x01; llb[8][7] = 0x04; llb[8][8] = 0x02;

            Assert.True(new IdentifyingTab().Identify(llb));
            Assert.Equal(MachineTypeManager.MACHINE_TYPES.EIPMASTER_S, TAB.machine_type);
            Assert.True(TAB.If_Master_Common);
            Assert.False(TAB.If_Slave_Common);
            Assert.False(TAB.if_Standard_Common);
            Assert.False(TAB.IfNewFirmWare);
        }

        // Return to factory as far as it runs without WPF: the unit's type names its factory file
        // beside the program, the import reads it as rows 0..9 in the export format (rows 6 and 8
        // left as ff, registration mode off), and the unit's name goes into the tag row (block 3).
        [Fact]
        public void ReturnToFactory_ReadsTheTypesFileAsSettingsRows_WithTheUnitsTag()
        {
            string name = InitFile._TellInitFileName(MachineTypeManager.MACHINE_TYPES.EIPMASTER);
            string path = Path.Combine(AppContext.BaseDirectory, name.Replace('\\', Path.DirectorySeparatorChar));
            DataAdapter_From_File file = new DataAdapter_From_File();
            List<List<byte>> rows = new List<List<byte>>();

            Assert.True(file._Read_From_File(ConstantValues.TelegramCommandTypes.to_module, 10, rows, path));
            Assert.Equal(10, rows.Count);
            for (int r = 1; r < 10; r++)
            {
                Assert.Equal(16, rows[r].Count);
            }
            Assert.All(rows[6], b => Assert.Equal(0xFF, b));
            Assert.All(rows[8], b => Assert.Equal(0xFF, b));
            Assert.Equal(0, rows[7][0] & 0x80);

            Assert.True(file._WriteTagToDataList(rows, "EtherNet/IP master"));
            Assert.Equal(Encoding.ASCII.GetBytes("EtherNet/IP mast"), rows[3]);
        }

        // The defaults the pages give: AD sampling 100 ms on an EtherNet/IP master, the CC-Link
        // settings of action mode 1 (station 1) on the CC-Link master.
        [Theory]
        [InlineData(@"ini\ini0.wsc", 4, 8, new byte[] { 0x00, 0x64 })]
        [InlineData(@"ini\ini18.wsc", 5, 0, new byte[] { 0x01, 0x21, 0x01, 0x01 })]
        public void FactoryFile_HoldsThePageDefaults(string name, int row, int offset, byte[] expected)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Replace('\\', Path.DirectorySeparatorChar));
            List<List<byte>> rows = new List<List<byte>>();
            new DataAdapter_From_File()._Read_From_File(ConstantValues.TelegramCommandTypes.to_module, 10, rows, path);
            Assert.Equal(expected, rows[row].GetRange(offset, expected.Length).ToArray());
        }
    }
}
