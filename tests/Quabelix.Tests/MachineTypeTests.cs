/*
 * Checks how a machine type gets its init file name and how the PID in block 1 of a read decides
 * the type and its master and slave role.
 */
using System.Collections.Generic;
using Quabelix;
using Quabelix.MasterSlave;
using Xunit;

namespace Quabelix.Tests
{
    public class MachineTypeTests
    {
        [Fact]
        public void InitFileName_MappedTypeGetsIniFolder_OtherTypeGetsMarker()
        {
            Assert.Equal(@"ini\ini0.wsc", InitFile._TellInitFileName(MachineTypeManager.MACHINE_TYPES.EIPMASTER));
            Assert.Equal(@"ini\ini18.wsc", InitFile._TellInitFileName(MachineTypeManager.MACHINE_TYPES.CCLINKMASTER));
            Assert.Equal("dontneed", InitFile._TellInitFileName(MachineTypeManager.MACHINE_TYPES.RESERVESLV));
            // A value outside the enum gets the same marker as a type without a file, not an
            // exception.
            Assert.Equal("dontneed", InitFile._TellInitFileName((MachineTypeManager.MACHINE_TYPES)999));
        }

        // block 1 holds the PID big-endian; bits 21-14 of it are the PID code
        private static List<List<byte>> _blocksWithPid(int pid)
        {
            List<List<byte>> llb = new List<List<byte>>();
            // Block 0 is only padding of 16 zero bytes, so the PID sits at index 1.
            llb.Add(new List<byte>(new byte[16]));
            llb.Add(new List<byte> { (byte)(pid >> 24), (byte)(pid >> 16), (byte)(pid >> 8), (byte)pid });
            return llb;
        }

        [Theory]
        [InlineData(133 << 14, MachineTypeManager.MACHINE_TYPES.EIPMASTER, true, false)]
        [InlineData(161562625, MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43, true, false)]
        [InlineData(0xFF << 14, MachineTypeManager.MACHINE_TYPES.NOTSUPPORT, false, false)]
        public void PidGivesTypeAndRole(int pid, MachineTypeManager.MACHINE_TYPES expected, bool master, bool slave)
        {
            bool ifmst, ifslv;
            MachineTypeManager.MACHINE_TYPES type = new MachineTypeManager()._TellMachineTypeByLLB(_blocksWithPid(pid), out ifmst, out ifslv);
            Assert.Equal(expected, type);
            Assert.Equal(master, ifmst);
            Assert.Equal(slave, ifslv);
        }
    }
}
