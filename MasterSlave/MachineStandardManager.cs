/*
 * Sorts machine types into standard and special using two fixed lookup tables keyed by the
 * MACHINE_TYPES enum. _TellStandOrSpcByMachineType answers only from the standard table. Its
 * return value says whether the type is listed, and its out value gives the flag, or true when the
 * type is not listed. Both tables hold the same 29 keys, and each special flag is the opposite of
 * the standard flag for that key.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.IO.Ports;
using System.Timers;


namespace Quabelix.MasterSlave
{
    /// <summary>
    /// Both tables are static and the lookup method only reads them, so every instance gives the
    /// same answer for a given type.
    /// </summary>
    class MachineStandardManager
    {
        /// <summary>
        /// Exactly eight types map to false here: the _S and _X43 masters and slaves and the two
        /// IKA slaves. Every other listed type maps to true. The suffix alone does not decide the
        /// flag: UNKNOWN_MASTER_S and UNKNOWN_SLV_S are standard. A new enum value left out of this
        /// table takes the default from the lookup method.
        /// </summary>
        static Dictionary<MachineTypeManager.MACHINE_TYPES, bool> tellIfStandardFromTypeDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, bool>
        {
            {MachineTypeManager.MACHINE_TYPES.EIPMASTER,true},
            {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER,true},
            {MachineTypeManager.MACHINE_TYPES.NORMALSLV,true},

            {MachineTypeManager.MACHINE_TYPES.EIPMASTER_S,false},
            {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_S,false},
            {MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43,false},
            {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_X43,false},
            {MachineTypeManager.MACHINE_TYPES.SLV_S,false},
            {MachineTypeManager.MACHINE_TYPES.SLV_X43,false},
            {MachineTypeManager.MACHINE_TYPES.IKAINPUTSLV,false},
            {MachineTypeManager.MACHINE_TYPES.IKAOUTPUTSLV,false},

            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER,true},
            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV,true},
            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER_S,true},
            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S,true},

            {MachineTypeManager.MACHINE_TYPES.RESERVESLV,true},

            {MachineTypeManager.MACHINE_TYPES.NOTSUPPORT,true},

            {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S,true},
            {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN,true},
            {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT,true},

            {MachineTypeManager.MACHINE_TYPES.CCLINKMASTER,true},

            {MachineTypeManager.MACHINE_TYPES.SLV_COMPACT,true},
            {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDX,true},
            {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDY,true},

            {MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER,true},
            {MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER,true},
            {MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER,true},
            {MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER,true},
            {MachineTypeManager.MACHINE_TYPES.NONE,true},
        };


        /// <summary>
        /// Holds the complement of the standard table, key for key, so a type is special exactly
        /// where it is not standard. Keep the two tables in step when adding or moving a type.
        /// </summary>
        static Dictionary<MachineTypeManager.MACHINE_TYPES, bool> tellIfSpecialFromTypeDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, bool>
        {
            {MachineTypeManager.MACHINE_TYPES.EIPMASTER,false},
            {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER,false},
            {MachineTypeManager.MACHINE_TYPES.NORMALSLV,false},

            {MachineTypeManager.MACHINE_TYPES.EIPMASTER_S,true},
            {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_S,true},
            {MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43,true},
            {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_X43,true},
            {MachineTypeManager.MACHINE_TYPES.SLV_S,true},
            {MachineTypeManager.MACHINE_TYPES.SLV_X43,true},
            {MachineTypeManager.MACHINE_TYPES.IKAINPUTSLV,true},
            {MachineTypeManager.MACHINE_TYPES.IKAOUTPUTSLV,true},

            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER,false},
            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV,false},
            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER_S,false},
            {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S,false},

            {MachineTypeManager.MACHINE_TYPES.RESERVESLV,false},

            {MachineTypeManager.MACHINE_TYPES.NOTSUPPORT,false},

            {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S,false},
            {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN,false},
            {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT,false},

            {MachineTypeManager.MACHINE_TYPES.CCLINKMASTER,false},

            {MachineTypeManager.MACHINE_TYPES.SLV_COMPACT,false},
            {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDX,false},
            {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDY,false},

            {MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER,false},
            {MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER,false},
            {MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER,false},
            {MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER,false},
            {MachineTypeManager.MACHINE_TYPES.NONE,false},
        };



        /// <summary>
        /// The return value and the out value carry different facts: a false return means the type
        /// is absent from the table. In that case if_standard is still set, to true, so callers
        /// that ignore the return value treat unknown types as standard.
        /// </summary>
        public bool _TellStandOrSpcByMachineType(MachineTypeManager.MACHINE_TYPES machine_type,out bool if_standard)
        {
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for an
            // unlisted key. For example, SLV_S gives return true with if_standard false, and NONE
            // gives true and true.
            bool ans_if = tellIfStandardFromTypeDic.ContainsKey(machine_type);
            if (ans_if) { if_standard = tellIfStandardFromTypeDic[machine_type]; }
            else { if_standard = true; }
            return ans_if;
        }
    }
}
