/*
 * Classifies a unit as a MACHINE_TYPES value, then derives master and slave flags and a
 * MACHINE_SERIES from that type. A 4-byte PID, taken from block 1 or from a hex unit id, is looked
 * up in pidCodeToTypeDic, first whole and then as an 8-bit code. On NOTSUPPORT, a 16-bit identify
 * code is tried, first exactly and then by its high byte. The static constructor fills every table
 * except the series table before any member runs. The static IfTemporaryType is rewritten by each
 * classification and shared by all instances, so read it right after the call it describes.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.MasterSlave 
{
    public class MachineTypeManager 
    {
        /// <summary>
        /// A series does not follow the master flag: ETHERCATMASTER is a master but maps to OTHER.
        /// </summary>
        public enum MACHINE_SERIES {
            EIP_SERIES = 0,
            PROFI_SERIES = 1,
            IOLINK_SERIES = 2,
            CCLINK_SERIES = 3,
            UNKNOWN_MASTER_SERIES = 4,
            OTHER = 5,
        }
        /// <summary>
        /// Every MACHINE_TYPES member has an entry, so the OTHER default in _TellMachineSeries
        /// applies only to an integer cast outside the enum.
        /// </summary>
        private static Dictionary<MACHINE_TYPES, MACHINE_SERIES> 
        machineTypeToMachineSeriesDic = 
        new Dictionary<MACHINE_TYPES, MACHINE_SERIES>
         {
            {MACHINE_TYPES.EIPMASTER, MACHINE_SERIES.EIP_SERIES},
            {MACHINE_TYPES.PROFINETMASTER, MACHINE_SERIES.PROFI_SERIES},
            {MACHINE_TYPES.NORMALSLV, MACHINE_SERIES.OTHER},

            {MACHINE_TYPES.EIPMASTER_S, MACHINE_SERIES.EIP_SERIES},
            {MACHINE_TYPES.PROFINETMASTER_S, MACHINE_SERIES.PROFI_SERIES},

            {MACHINE_TYPES.EIPMASTER_X43, MACHINE_SERIES.EIP_SERIES},
            {MACHINE_TYPES.PROFINETMASTER_X43, MACHINE_SERIES.PROFI_SERIES},
            {MACHINE_TYPES.SLV_S, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.SLV_X43, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.IKAINPUTSLV, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.IKAOUTPUTSLV, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.UNKNOWN_MASTER, 
            MACHINE_SERIES.UNKNOWN_MASTER_SERIES},
            {MACHINE_TYPES.UNKNOWN_SLV, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.UNKNOWN_MASTER_S, 
            MACHINE_SERIES.UNKNOWN_MASTER_SERIES},
            {MACHINE_TYPES.UNKNOWN_SLV_S, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.RESERVESLV, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.NOTSUPPORT, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.SLV_IOLINK_S, MACHINE_SERIES.IOLINK_SERIES},
            {MACHINE_TYPES.SLV_IOLINK_IN, MACHINE_SERIES.IOLINK_SERIES},
            {MACHINE_TYPES.SLV_IOLINK_OUT, MACHINE_SERIES.IOLINK_SERIES},
            {MACHINE_TYPES.CCLINKMASTER, MACHINE_SERIES.CCLINK_SERIES},
            {MACHINE_TYPES.SLV_COMPACT, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.SLV_EXW1_RDX, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.SLV_EXW1_RDY, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.EXWEIPMASTER, MACHINE_SERIES.EIP_SERIES},
            {MACHINE_TYPES.EXWPROFINETMASTER, MACHINE_SERIES.PROFI_SERIES},
            {MACHINE_TYPES.ETHERCATMASTER, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.EXWDEVICENETMASTER, MACHINE_SERIES.OTHER},
            {MACHINE_TYPES.NONE, MACHINE_SERIES.OTHER},
        };
        public static MACHINE_SERIES _TellMachineSeries
        (MACHINE_TYPES machine_type)
        {
            MACHINE_SERIES markout = MACHINE_SERIES.OTHER;
            bool aff = machineTypeToMachineSeriesDic.ContainsKey
            (machine_type);
            if (aff)
            {
                markout = machineTypeToMachineSeriesDic[machine_type];
            }
            return markout;
        }
        /// <summary>
        /// Each table gets all 29 types in the static constructor. No type is true in both, and
        /// NOTSUPPORT and NONE are false in both.
        /// </summary>
        private static Dictionary<MACHINE_TYPES, bool> 
        tellIfMasterFromTypeDic;
        private static Dictionary<MACHINE_TYPES, bool> 
        tellIfSlaveFromTypeDic;
        /// <summary>
        /// A type missing from a table leaves that flag false.
        /// </summary>
        private void _tellMasterSlave(MACHINE_TYPES machine_type, 
        out bool if_master, out bool if_slave)
        {
            if_master = false;
            if_slave = false;
            bool aft = tellIfMasterFromTypeDic.ContainsKey(machine_type);
            if (aft)
            {
                if_master = tellIfMasterFromTypeDic[machine_type];
            }
            aft = tellIfSlaveFromTypeDic.ContainsKey(machine_type);
            if (aft)
            {
                if_slave = tellIfSlaveFromTypeDic[machine_type];
            }
        }

        /// <summary>
        /// Uses the same split as MachineNameManager._transStringToPID; "00214000" gives pid1 = 2
        /// and pid2 = 5.
        /// </summary>
        private static void _transStringToPID(string uidstr, 
        out int pid1_2bit, out int pid2_6bit)
        {
            byte h4 = Convert.ToByte(uidstr.Substring(2, 2), 16);
            byte h56 = Convert.ToByte(uidstr.Substring(4, 2), 16);
            pid1_2bit = (h4 & 0x30) >> 4;
            pid2_6bit = ((byte)((h4 & 0x0F) << 2) + (byte)((h56 & 0xC0) >> 6));
        }

        /// <summary>
        /// Keys 0 to 11 have high byte 0x00, and keys 4097 to 4110 (0x1001 to 0x100E) have high
        /// byte 0x10. These are the two bytes _doMoreCheckUseIdentifyCode2 falls back on for
        /// unlisted codes.
        /// </summary>
        private static Dictionary<int, MACHINE_TYPES> 
        identiCodeToTypeDic;
        /// <summary>
        /// Holds both whole 32-bit PIDs and 8-bit codes from 65 to 136. _TellRawMachineTypeByPID12
        /// tries a whole PID first.
        /// </summary>
        private static Dictionary<int, MACHINE_TYPES> 
        pidCodeToTypeDic;
        /// <summary>
        /// The code is read only when there are at least 10 blocks, and block 9 needs at least 6
        /// bytes.
        /// </summary>
        private const int Identify_Code_Block_Num = 9;
        /// <summary>
        /// Both classification entry points reset this to false before the lookup. Only the
        /// high-byte fallback sets it true, so true means the last result came from the identify
        /// code's high byte alone.
        /// </summary>
        public static bool IfTemporaryType = false;
        public MACHINE_TYPES _TellMachineTypeByLLB(List<List<byte>> llb, 
        out bool ifmstout, out bool ifslvout)
        {
            int pid_int;

            // Block 1 bytes 00 21 40 00 give PID 0x00214000. That is not a whole-PID key, so code
            // 133 is used, giving EIPMASTER: master true, slave false.
            _transLLBtoPID(llb, out pid_int);
            MACHINE_TYPES markout = 
            _tellMachineTypeByPID12(pid_int);
            // The reset is needed so that a result found by PID does not keep a true left over
            // from an earlier fallback.
            IfTemporaryType = false;
            if (markout == MACHINE_TYPES.NOTSUPPORT)
            {
                int identity_code_2;
                // With fewer than 10 blocks the code is 0. Its entry is NOTSUPPORT, so the result
                // stays NOTSUPPORT and is not temporary.
                _transLLBtoIndentifyCode(llb, out identity_code_2);
                markout = this._doMoreCheckUseIdentifyCode2
                (identity_code_2);
            }
            this._tellMasterSlave(markout, out ifmstout, out ifslvout);
            return markout;
        }
        private MACHINE_TYPES _tellMachineTypeByPID12(int pid_int)
        {
            MACHINE_TYPES markout = this._TellRawMachineTypeByPID12(pid_int);          
            return markout;
        }

        private MACHINE_TYPES _doMoreCheckUseIdentifyCode2(int identify_code2)
        {
            MACHINE_TYPES markout = MACHINE_TYPES.NOTSUPPORT;
            bool chk = identiCodeToTypeDic.ContainsKey(identify_code2);
            if (chk)
            {
                markout = identiCodeToTypeDic[identify_code2];
            }
            else
            {
                // An exact hit wins. Otherwise, 0x000C is unlisted with high byte 0x00 and gives
                // EIPMASTER; 0x100F gives NORMALSLV; 0x2001 stays NOTSUPPORT.
                int ipcode = 0xFF00;
                int ipdata = identify_code2 & ipcode;
                if (ipdata == 0x0000)
                {
                    markout = MACHINE_TYPES.EIPMASTER;
                    IfTemporaryType = true;
                }
                else if (ipdata == 0x1000)
                {
                    markout = MACHINE_TYPES.NORMALSLV;
                    IfTemporaryType = true;
                }
                else
                {
                    IfTemporaryType = false;
                }
            }
            return markout;
        }
        private void _transLLBtoIndentifyCode(List<List<byte>> llb, 
        out int identify_code2)
        {
            if (llb.Count > Identify_Code_Block_Num)
            {
                List<byte> identify_code_block = llb[
                Identify_Code_Block_Num];
                // Bytes 4 and 5 of block 9 form a big-endian value: 0x10, 0x03 give 0x1003 = 4099,
                // which maps to SLV_X43.
                uint ic41 = (((uint)identify_code_block[4] << 8) & 
                0x0000FF00);
                uint ic42 = (uint)identify_code_block[5];
                uint ic4 = ic41 + ic42;
                identify_code2 = (int)ic4;
            }
            else
            {
                identify_code2 = 0;
            }
        }
        /// <summary>
        /// (pid1 &lt;&lt; 6) + pid2 from this split equals the code _transPidDataToPidCode takes
        /// from the whole PID.
        /// </summary>
        private static void _transLLBtoPID(List<List<byte>> llb, 
        out int pid1_2bit, out int pid2_6bit)
        {
            pid1_2bit = ((byte)(llb[1][1] & (byte)0x30)) >> 4;
            pid2_6bit = ((byte)((byte)((byte)(llb[1][1] & (byte)0x0F) << 2) 
            + (byte)((byte)(llb[1][2] & (byte)0xC0) >> 6)));            
        }

        /// <summary>
        /// NOTSUPPORT is 0, the enum default. It is also the miss value that sends classification
        /// on to the identify code. The tables add entries by these members, and Dictionary.Add
        /// throws on a repeated key.
        /// </summary>
        public enum MACHINE_TYPES {
            NOTSUPPORT = 0,
            EIPMASTER = 1,
            PROFINETMASTER = 2,
            NORMALSLV = 3,
            EIPMASTER_S = 4,
            PROFINETMASTER_S = 5,
            EIPMASTER_X43 = 6,
            PROFINETMASTER_X43 = 7,
            SLV_S = 8,
            SLV_X43 = 9,
            IKAINPUTSLV = 10,
            IKAOUTPUTSLV = 11,
            UNKNOWN_MASTER = 12,
            UNKNOWN_SLV = 13,
            UNKNOWN_MASTER_S = 14,
            UNKNOWN_SLV_S = 15,
            SLV_IOLINK_S = 16,
            SLV_IOLINK_IN = 17,
            SLV_IOLINK_OUT = 18,
            CCLINKMASTER = 19,
            SLV_COMPACT = 20,
            SLV_EXW1_RDX = 21,
            SLV_EXW1_RDY = 22,
            RESERVESLV = 23,
            EXWEIPMASTER = 24,
            EXWPROFINETMASTER = 25,
            ETHERCATMASTER = 26,
            EXWDEVICENETMASTER = 27,
            NONE = 28,
        }
        private static void _transLLBtoPID(List<List<byte>> llb, 
        out int pid_int)
        {
            byte[] pid_blockdata = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Reversing the bytes makes BitConverter on a little-endian host read byte 0 of
                // block 1 as the most significant byte.
                pid_blockdata[3 - i] = llb[1][i];
            }
            pid_int = BitConverter.ToInt32(pid_blockdata, 0);
        }
        internal bool _CheckIfTypeFromFileSameWithUnit(List<List<byte>> llb
        , bool if_Master_Common, bool if_Slave_Common, MACHINE_TYPES 
        fileMachineType)
        {
            bool if_mas_unit, if_slv_unit;
            // Reclassifying also resets or sets IfTemporaryType as a side effect. The unit matches
            // only if the type and both flags all agree.
            MACHINE_TYPES machine_type_unit = _TellMachineTypeByLLB(llb
            , out if_mas_unit, out if_slv_unit);
            bool issame = false;
            if (if_mas_unit == if_Master_Common && if_slv_unit == 
            if_Slave_Common && machine_type_unit == fileMachineType)
            {
                issame = true;
            }
            return issame;
        }

        internal MACHINE_TYPES _TellMachineTypeByString(string unitId, int identifycode)
        {
            MACHINE_TYPES markout;
            byte[] pid_blockdata = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Parses characters 0 to 7 as four hex bytes in block-1 order, so "00214000" gives
                // 0x00214000. A shorter or non-hex id throws. This path computes no master or
                // slave flags.
                pid_blockdata[3 - i] = System.Convert.ToByte(unitId.Substring(i * 2, 2), 16);
            }
            int pid_int = System.BitConverter.ToInt32(pid_blockdata, 0);

            IfTemporaryType = false;
            markout = this._TellRawMachineTypeByPID12(pid_int);
            if (markout == MACHINE_TYPES.NOTSUPPORT)
            {
                markout = this._doMoreCheckUseIdentifyCode2(identifycode);
            }
            return markout;
        }

        /// <summary>
        /// True when the unit id's whole 32-bit PID is itself a key of the PID table, that is one
        /// of the special units named directly (the PID codes there are 8-bit). An id that is not
        /// 8 hex characters gives false.
        /// </summary>
        internal static bool _TellIfSpecialPID(string unitId)
        {
            bool ret = false;
            try
            {
                int pid_int = Convert.ToInt32(unitId.Substring(0, 8), 16);
                // "00000041" parses to 65, which is a key, but > 0xFF rules out 8-bit codes. An id
                // of 0x80000000 or more parses as negative and gives false.
                ret = pid_int > 0xFF && pidCodeToTypeDic.ContainsKey(pid_int);
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        private MACHINE_TYPES _TellRawMachineTypeByPID12(int pid_int)
        {
            MACHINE_TYPES markout;
            // A whole-PID entry wins over whatever the PID's 8-bit code maps to. A PID whose whole
            // value lies between 65 and 136 also matches at this step.
            bool chk = pidCodeToTypeDic.ContainsKey(pid_int);
            if (chk)
            {
                markout = pidCodeToTypeDic[pid_int];
            }
            else
            {
                int pid_code;
                _transPidDataToPidCode(pid_int, out pid_code);
                chk = pidCodeToTypeDic.ContainsKey(pid_code);
                if (chk)
                {
                    markout = pidCodeToTypeDic[pid_code];
                }
                else
                {
                    markout = MACHINE_TYPES.NOTSUPPORT;
                }
            }
            return markout;
        }

        private static void _transPidDataToPidCode(int pid_int, out int pid_code)
        {
            // Keeps bits 21 to 14: the low six bits of byte 1, then the top two bits of byte 2,
            // giving 0 to 255. 0x00214000 & 0x3FC000 is 0x214000, and shifting it right by 14
            // gives 133.
            int temp = pid_int & 0x3FC000;
            int pidcode1 = temp >> 14;
            pid_code = pidcode1;
        }

        static MachineTypeManager()
        {
            // The static constructor runs once, before first use, so every table is ready. A
            // repeated key would make Add throw and fail type initialization.
            tellIfMasterFromTypeDic = 
            new Dictionary<MACHINE_TYPES, bool>();
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.EIPMASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.PROFINETMASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.NORMALSLV, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.EIPMASTER_S, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.PROFINETMASTER_S, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.EIPMASTER_X43, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.PROFINETMASTER_X43, 
            true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_S, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_X43, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.IKAINPUTSLV, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.IKAOUTPUTSLV, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_MASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_SLV, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_MASTER_S, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_SLV_S, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.RESERVESLV, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.NOTSUPPORT, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_IOLINK_S, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_IOLINK_IN, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_IOLINK_OUT, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.CCLINKMASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_COMPACT, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_EXW1_RDX, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.SLV_EXW1_RDY, false);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.EXWEIPMASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.EXWPROFINETMASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.ETHERCATMASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.EXWDEVICENETMASTER, true);
            tellIfMasterFromTypeDic.Add(MACHINE_TYPES.NONE, false);

            tellIfSlaveFromTypeDic = new Dictionary<MACHINE_TYPES, bool>();
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.EIPMASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.PROFINETMASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.NORMALSLV, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.EIPMASTER_S, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.PROFINETMASTER_S, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.EIPMASTER_X43, false);
            tellIfSlaveFromTypeDic.Add(
            MACHINE_TYPES.PROFINETMASTER_X43,
            false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_S, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_X43, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.IKAINPUTSLV, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.IKAOUTPUTSLV, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_MASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_SLV, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_MASTER_S, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.UNKNOWN_SLV_S, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_IOLINK_S, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.RESERVESLV, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.NOTSUPPORT, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_IOLINK_IN, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_IOLINK_OUT, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.CCLINKMASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_COMPACT, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_EXW1_RDX, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.SLV_EXW1_RDY, true);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.EXWEIPMASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.EXWPROFINETMASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.ETHERCATMASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.EXWDEVICENETMASTER, false);
            tellIfSlaveFromTypeDic.Add(MACHINE_TYPES.NONE, false);
            
            MachineTypeManager.identiCodeToTypeDic = 
            new Dictionary<int, MACHINE_TYPES>
            {
                {0, MACHINE_TYPES.NOTSUPPORT},
                {1, MACHINE_TYPES.EIPMASTER},
                {2, MACHINE_TYPES.EIPMASTER},
                {3, MACHINE_TYPES.EIPMASTER_X43},
                {4, MACHINE_TYPES.EIPMASTER_X43},
                {5, MACHINE_TYPES.PROFINETMASTER},
                {6, MACHINE_TYPES.PROFINETMASTER},
                {7, MACHINE_TYPES.PROFINETMASTER_X43},
                {8, MACHINE_TYPES.PROFINETMASTER_X43},
                {9, MACHINE_TYPES.UNKNOWN_MASTER},
                {10, MACHINE_TYPES.UNKNOWN_MASTER_S},
                {11, MACHINE_TYPES.CCLINKMASTER},
                {4097, MACHINE_TYPES.NORMALSLV},
                {4098, MACHINE_TYPES.NORMALSLV},
                {4099, MACHINE_TYPES.SLV_X43},
                {4100, MACHINE_TYPES.SLV_X43},
                {4101, MACHINE_TYPES.IKAINPUTSLV},
                {4102, MACHINE_TYPES.IKAOUTPUTSLV},
                {4105, MACHINE_TYPES.UNKNOWN_SLV},
                {4106, MACHINE_TYPES.UNKNOWN_SLV_S},
                {4103, MACHINE_TYPES.SLV_IOLINK_S},
                {4104, MACHINE_TYPES.SLV_IOLINK_IN},
                {4107, MACHINE_TYPES.SLV_IOLINK_OUT},
                {4108, MACHINE_TYPES.SLV_COMPACT},
                {4109, MACHINE_TYPES.SLV_EXW1_RDX},
                {4110, MACHINE_TYPES.SLV_EXW1_RDY},
            };

            // The six whole-PID keys are the values of MachineNameManager's Special_Master
            // (EIPMASTER_X43) and Special_Slave (SLV_X43).
            MachineTypeManager.pidCodeToTypeDic = 
            new Dictionary<int, MACHINE_TYPES>
            {
                {161562625,MACHINE_TYPES.EIPMASTER_X43},
                {161562626,MACHINE_TYPES.EIPMASTER_X43},
                {160514049,MACHINE_TYPES.SLV_X43},
                {160514050,MACHINE_TYPES.SLV_X43},
                {160514051,MACHINE_TYPES.SLV_X43},
                {160514052,MACHINE_TYPES.SLV_X43},
                {65,MACHINE_TYPES.SLV_S},
                {66,MACHINE_TYPES.SLV_S},
                {67,MACHINE_TYPES.IKAINPUTSLV},
                {68,MACHINE_TYPES.IKAOUTPUTSLV},
                {69,MACHINE_TYPES.NORMALSLV},
                {70,MACHINE_TYPES.SLV_X43},                
                {129,MACHINE_TYPES.EIPMASTER_S},
                {130,MACHINE_TYPES.EIPMASTER_S},
                {131,MACHINE_TYPES.PROFINETMASTER_S},
                {132,MACHINE_TYPES.PROFINETMASTER_S},
                {133,MACHINE_TYPES.EIPMASTER},
                {134,MACHINE_TYPES.EIPMASTER_X43},
                {135,MACHINE_TYPES.PROFINETMASTER_X43},
                {136,MACHINE_TYPES.PROFINETMASTER},
            };
        }
    }
}
