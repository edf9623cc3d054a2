using System;
using System.Resources;
using Quabelix.LanguageResource;
using Quabelix.MasterSlave;
using Xunit;

namespace Quabelix.Tests
{
    // MachineNameManager and Slot read DisplayString (whose language comes from a WPF window), so
    // the tables are read here the way their code reads them: new ResourceManager(typeof(table)).
    public class ResourceTests
    {
        [Theory]
        [InlineData(65)]
        [InlineData(72)]
        [InlineData(129)]
        public void MachineNameTable_PidCodeKeyAsMachineNameManagerBuildsIt_HasName(int pidCode)
        {
            // MachineNameManager._tellMachineNameByPID12: "p" + the code as 8 binary digits
            string key = "p" + Convert.ToString((byte)pidCode, 2).PadLeft(8, '0');
            Assert.False(string.IsNullOrEmpty(new ResourceManager(typeof(MachineNameTable)).GetString(key)));
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(38, true)]
        [InlineData(99, false)]
        public void UnitNameTable_SlotTypeKey_NamedOrNullForUnknownFallback(int slotId, bool named)
        {
            string name = new ResourceManager(typeof(UnitNameTable)).GetString("SlotType" + slotId);
            Assert.Equal(named, name != null);
        }

        [Fact]
        public void EveryLanguage_HoldsDesignerKeyAndLiteralOnlyKey()
        {
            foreach (ResourceManager rm in new[] { DisplayString_EN.ResourceManager, DisplayString_CN.ResourceManager, DisplayString_JP.ResourceManager })
            {
                Assert.False(string.IsNullOrEmpty(rm.GetString("rstr_tblock_unit_name_unknown")));
                // looked up by literal (Tab3_Collection_SubnetGateway) but declared by no Designer class
                Assert.False(string.IsNullOrEmpty(rm.GetString("rstr_message_subnetmaskwrong")));
            }
        }
    }
}
