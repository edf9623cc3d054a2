using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;


namespace Quabelix
{
    /// <summary>
    /// Maps each machine type to the initialization file it loads, and returns a path in the ini
    /// folder.
    /// </summary>
    public class InitFile
    {

        /// <summary>
        /// The EXW, EtherCAT and DeviceNet masters and NONE have no init file and are left out.
        /// File numbers do not follow the enum order, so entries must be matched by key. Duplicate
        /// keys throw when the class is first used.
        /// </summary>
        private static Dictionary<MachineTypeManager.MACHINE_TYPES,string> _tellInitFileDic =
            new Dictionary<MachineTypeManager.MACHINE_TYPES, string> 
            {
                {MachineTypeManager.MACHINE_TYPES.EIPMASTER,"ini0.wsc"},
                {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER,"ini2.wsc"},
                {MachineTypeManager.MACHINE_TYPES.NORMALSLV,"ini1.wsc"},
                {MachineTypeManager.MACHINE_TYPES.EIPMASTER_S,"ini5.wsc"},
                {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_S,"ini6.wsc"},
                {MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43,"ini3.wsc"},
                {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_X43,"ini10.wsc"},
                {MachineTypeManager.MACHINE_TYPES.SLV_S,"ini7.wsc"},
                {MachineTypeManager.MACHINE_TYPES.SLV_X43,"ini4.wsc"},
                {MachineTypeManager.MACHINE_TYPES.IKAINPUTSLV,"ini8.wsc"},
                {MachineTypeManager.MACHINE_TYPES.IKAOUTPUTSLV,"ini9.wsc"},

                {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER,"ini11.wsc"},
                {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV,"ini12.wsc"},
                {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER_S,"ini13.wsc"},
                {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S,"ini14.wsc"},

                {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S,"ini15.wsc"},
                {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN,"ini16.wsc"},
                {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT,"ini17.wsc"},

                {MachineTypeManager.MACHINE_TYPES.CCLINKMASTER,"ini18.wsc"},

                {MachineTypeManager.MACHINE_TYPES.SLV_COMPACT,"ini19.wsc"},
                
                {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDX,"ini20.wsc"},
                {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDY,"ini21.wsc"},
                
                {MachineTypeManager.MACHINE_TYPES.RESERVESLV,"dontneed"},

                {MachineTypeManager.MACHINE_TYPES.NOTSUPPORT,"dontneed"}
            };


        /// <summary>
        /// Types missing from the table and the "dontneed" entries return the bare marker "dontneed"
        /// with no folder prefix, which the factory-reset caller skips.
        /// </summary>
        static public String _TellInitFileName(MachineTypeManager.MACHINE_TYPES machinetype)
        {
            string init_fileName = "dontneed";
            if (_tellInitFileDic.ContainsKey(machinetype) && _tellInitFileDic[machinetype] != "dontneed")
            {
                init_fileName = _tellInitFileDic[machinetype];
                // EIPMASTER yields "ini\ini0.wsc".
                init_fileName = @"ini\" + init_fileName;

            }
            return init_fileName;
        }


    }
}
