/*
 * Checks the machine type tables, DHCP import rules, firmware version test, channel list, bit
 * packing and analog scaling. It reads private static tables through reflection and compares other
 * results with values worked out by hand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Quabelix.AnalogModule;
using Quabelix.MasterSlave;
using Quabelix.ToolKits;
using Xunit;

namespace Quabelix.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Reads a private static table by name. If the field is renamed, GetField gives null and
        /// the test fails with a NullReferenceException instead of an assert.
        /// </summary>
        private static IDictionary _table(Type owner, string field)
        {
            return (IDictionary)owner.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Every type must be in the role, series, standard and group tables; a *MASTER name is a
        /// master only, a SLV name a slave only, NONE and NOTSUPPORT neither.
        /// </summary>
        [Fact]
        public void EveryMachineTypeIsInEveryTypeTable()
        {
            Type mtm = typeof(MachineTypeManager);
            IDictionary master = _table(mtm, "tellIfMasterFromTypeDic");
            IDictionary slave = _table(mtm, "tellIfSlaveFromTypeDic");
            IDictionary series = _table(mtm, "machineTypeToMachineSeriesDic");
            IDictionary standard = _table(typeof(MachineStandardManager), "tellIfStandardFromTypeDic");
            IDictionary special = _table(typeof(MachineStandardManager), "tellIfSpecialFromTypeDic");
            foreach (MachineTypeManager.MACHINE_TYPES t in Enum.GetValues(typeof(MachineTypeManager.MACHINE_TYPES)))
            {
                foreach (IDictionary table in new[] { master, slave, series, standard, special })
                {
                    Assert.True(table.Contains(t), t + " missing from a type table");
                }
                // Standard and special are exclusive: each type is exactly one of the two.
                Assert.NotEqual((bool)standard[t], (bool)special[t]);
                string name = t.ToString();
                // The role flags must follow the enum name. A new type named against this rule
                // fails here.
                Assert.Equal(name.Contains("MASTER"), (bool)master[t]);
                Assert.Equal(name.Contains("SLV"), (bool)slave[t]);
            }
        }

        [Theory]
        [InlineData(MachineTypeManager.MACHINE_TYPES.EIPMASTER, MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER, true)]
        [InlineData(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER, MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER, false)]
        [InlineData(MachineTypeManager.MACHINE_TYPES.EIPMASTER_S, MachineTypeManager.MACHINE_TYPES.EIPMASTER, false)]
        public void DhcpModeImportFollowsTargetList(MachineTypeManager.MACHINE_TYPES source, MachineTypeManager.MACHINE_TYPES target, bool allowed)
        {
            Assert.Equal(allowed, new MachineGroupManager()._TellIfDHCPModeImportRule(source, target));
        }

        [Fact]
        public void StandardTableGivesFlagAndTellsUnlistedType()
        {
            bool std;
            MachineStandardManager msm = new MachineStandardManager();
            Assert.True(msm._TellStandOrSpcByMachineType(MachineTypeManager.MACHINE_TYPES.SLV_X43, out std));
            Assert.False(std);
            // An unlisted type returns false. The out flag is still set, to true.
            Assert.False(msm._TellStandOrSpcByMachineType((MachineTypeManager.MACHINE_TYPES)999, out std));
            Assert.True(std);
        }

        [Theory]
        [InlineData(0x01, 0x05, 0x00, 10, true)]
        [InlineData(0x01, 0x04, 0xFF, 10, false)]
        [InlineData(0x02, 0x00, 0x00, 9, false)]
        public void FirmwareIsNewFrom010500(byte b6, byte b7, byte b8, int frames, bool isNew)
        {
            List<List<byte>> llb = new List<List<byte>>();
            // The version bytes sit at 6 to 8 of block 8, so at least nine blocks are built.
            for (int i = 0; i < frames; i++)
                llb.Add(new List<byte>(new byte[16]));
            llb[8][6] = b6; llb[8][7] = b7; llb[8][8] = b8;
            // Version 01 05 00 is new and 01 04 FF is not. With only nine blocks even 02 00 00
            // counts as not new, so the block count is checked too.
            Assert.Equal(isNew, new FirmWareManager()._TellIfNewFirmWare(llb));
        }

        [Fact]
        public void ChannelsArePaddedAndRestoredInOrder()
        {
            Channel ch = new Channel(12);
            // Channels are numbered from 1 and padded to three digits.
            Assert.Equal("001", ch.Channels[0]);
            Assert.Equal("012", ch.Channels[11]);
            ch._Del_Channel("003");
            ch._Del_Channel("010");
            ch._Add_Channel("010");
            ch._Add_Channel("003");
            // Re-adding in another order restores the sorted list. "099", outside the twelve
            // channels, is not added.
            ch._Add_Channel("099");
            Assert.Equal(new[] { "001", "002", "003", "004", "005", "006", "007", "008", "009", "010", "011", "012" }, ch.Channels);
        }

        [Theory]
        [InlineData(0xB4, 2, 4, 5)]
        [InlineData(0xB4, 4, 2, 5)]
        [InlineData(0xB4, 8, 2, 0xFF)]
        public void BitsAreReadFromByte(byte b, int bit1, int bit2, int expected)
        {
            // 0xB4 is 10110100, and bits 2 to 4 are 101 = 5 whichever bound comes first. Bit 8
            // lies outside a byte and gives 0xFF.
            Assert.Equal(expected, new Tool_TransKits_Bit()._Trans_Byte_To_Bit(b, bit1, bit2));
        }

        [Theory]
        [InlineData(0xFF, 1, 3, 2, 0xF5)]
        [InlineData(0x00, 1, 3, 8, Tool_TransKits_Bit.TRANSBIT2BYTEERR)]
        [InlineData(0x00, 0, 8, 1, Tool_TransKits_Bit.TRANSBIT2BYTEERR)]
        public void BitsAreWrittenIntoByte(byte b, int bit1, int bit2, int value, int expected)
        {
            // Bits 1 to 3 of 0xFF set to 010 give 11110101 = 0xF5. A value of 8 does not fit in
            // three bits, and a range reaching bit 8 leaves the byte. Both give TRANSBIT2BYTEERR.
            Assert.Equal(expected, new Tool_TransKits_Bit()._Trans_Bit_To_Byte(b, bit1, bit2, value));
        }

        [Theory]
        [InlineData(0xFF, 0x38, 33, -2.0)]
        [InlineData(0xFF, 0x38, 38, -20.0)]
        public void AnalogBytesGiveValue(byte high, byte low, int slot_id, double value)
        {
            // The same raw -200 gives -2.0 for slot 33 and -20.0 for slot 38, so the scale depends
            // on the slot id.
            Assert.Equal(value, AnalogSlotData._RawToValue(AnalogSlotData._BytesToRaw(high, low), slot_id), 3);
        }

        [Theory]
        [InlineData(4.5, 3, 450, false)]
        [InlineData(12.0, 3, 1000, true)]
        [InlineData(-400.0, -1, short.MinValue, true)]
        public void AnalogValueGivesRawAndOverRange(double value, int range, int raw, bool over)
        {
            bool overRange = false;
            // 4.5 in range 3 gives 450. 12.0 is clipped to 1000 and flagged over range. -400 in
            // range -1 gives short.MinValue, also flagged.
            Assert.Equal(raw, AnalogSlotData._ValueToRaw(value, range, ref overRange));
            Assert.Equal(over, overRange);
        }
    }
}
