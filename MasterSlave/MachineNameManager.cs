/*
 * Produces a display name for a unit, either from its raw data blocks or from a hex unit-id
 * string. _TellMachineName first compares the whole 32-bit PID from block 1 with two fixed lists.
 * Otherwise it builds an 8-bit code and looks up the resource key "p" plus that code as eight
 * binary digits. If that misses, it reads an ASCII name from block 10. _TellMachineNameByString
 * uses the same code but falls back to a name the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static Quabelix.LanguageResource.DisplayString;
using System.Resources;

namespace Quabelix.MasterSlave 
{
    public class MachineNameManager
    {
        /// <summary>
        /// Looked up once, on first use of the class. Every failed lookup returns this text, and
        /// the methods detect a miss by comparing strings with it.
        /// </summary>
        public static string UNKNOWN = showstr.GetString("rstr_tblock_unit_name_unknown");

        /// <summary>
        /// Whole PIDs, in the form _getPidFromLlb builds them, that get a fixed name before any
        /// 8-bit code is tried.
        /// </summary>
        int[] Special_Master = new int[]{161562625, 161562626};
        int[] Special_Slave = new int[]{160514049, 160514050, 160514051, 
        160514052};
        int Machine_Name_Block_Num = 10;
        public string _TellMachineName(List<List<byte>> llb)
        {
            string markout = string.Empty;

            int pid1_2bit = 0, pid2_6bit = 0;
            int pid_int = this._getPidFromLlb(llb);
            bool if_mas = this._checkIfSpecialPid(pid_int, this.Special_Master);
            bool if_slv = this._checkIfSpecialPid(pid_int, this.Special_Slave);
            // A special PID skips the 8-bit code entirely, whatever that code would map to.
            if (if_mas | (if_slv))
            {
                ResourceManager rm = new ResourceManager(typeof(MachineNameTable));
                if (if_mas)
                {
                    markout = rm.GetString("p10000110");
                }
                else
                {
                    markout = rm.GetString("p01000110");
                }
            }
            else
            {
                MachineNameManager._transLLBtoPID(llb, out pid1_2bit, out 
                pid2_6bit);
                markout = _tellMachineNameByPID12(pid1_2bit, pid2_6bit);
                if (markout == UNKNOWN)
                {
                    markout = _tellMachineNameByLLBName(llb);
                }
            }
            return markout;
        }
        private bool _checkIfSpecialPid(int pid_int, int[] mask)
        {
            bool chk = false;
            for (int i = 0; i < mask.Length; i++)
            {
                if (pid_int == mask[i])
                {
                    chk = true;
                    break;
                }
            }
            return chk;
        }
        /// <summary>
        /// Bytes 0 to 3 of block 1 are stored in reverse so that BitConverter on a little-endian
        /// host reads byte 0 as most significant; bytes 00 21 40 00 give 0x00214000. Block 1 needs
        /// at least 4 bytes, or the indexer throws.
        /// </summary>
        private int _getPidFromLlb(List<List<byte>> llb)
        {
            int pid_in_LLB;
            byte[] pid_blockdata = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                pid_blockdata[3 - i] = llb[1][i];
            }
            pid_in_LLB = BitConverter.ToInt32(pid_blockdata, 0);
            return pid_in_LLB;
        }
        private static void _transLLBtoPID(List<List<byte>> llb, 
        out int pid1_2bit, out int pid2_6bit)
        {
            // pid1 is bits 5 and 4 of byte 1 (0 to 3). pid2 is the low nibble of byte 1 followed
            // by the top two bits of byte 2 (0 to 63). Bytes 0x25, 0x80 give pid1 = 2 and pid2 =
            // (5 << 2) + 2 = 22.
            pid1_2bit = ((byte)(llb[1][1] & (byte)0x30)) >> 4;
            pid2_6bit = ((byte)((byte)((byte)(llb[1][1] & (byte)0x0F) << 2) 
            + (byte)((byte)(llb[1][2] & (byte)0xC0) >> 6)));
        }
        private string _tellMachineNameByPID12(int pid1_2bit, int pid2_6bit)
        {
            string machineName;
            // pid1 goes above pid2's six bits, giving 0 to 255. This equals
            // MachineTypeManager._transPidDataToPidCode for the same PID. pid1 = 1, pid2 = 5 give
            // 69, key "p01000101"; a key with no resource yields null, which becomes UNKNOWN.
            int temp = pid1_2bit << 6;
            int lo7_pidcode = temp + pid2_6bit;
            byte temp_byte = (byte)(lo7_pidcode & 0xff);
            string bin_lo7 = Convert.ToString(temp_byte, 2).PadLeft(8, '0');
            ResourceManager rm = new ResourceManager(typeof(MachineNameTable));
            machineName = rm.GetString("p" + bin_lo7);

            if (machineName == null)
            {
                machineName = UNKNOWN;
            }
            return machineName;
        }
        private string _tellMachineNameByLLBName(List<List<byte>> llb)
        {
            string markout;
            // Index 10 exists only when the list holds at least 11 blocks.
            if (llb.Count > Machine_Name_Block_Num)
            {
                List<byte> machinename_block = llb[Machine_Name_Block_Num];
                markout = _transMachineNameFromASCII2String(machinename_block);
            }
            else
            {
                markout = UNKNOWN;
            }
            return markout;
        }
        /// <summary>
        /// Takes printable ASCII (0x20-0x7E) up to 15 bytes and stops at the first byte outside
        /// that range. If the block is shorter than 15 bytes, it stops at the end of the block.
        /// An empty result becomes UNKNOWN.
        /// </summary>
        private string _transMachineNameFromASCII2String(List<byte> 
        machine_name_ascii)
        {
            string machine_name = string.Empty;
            for (int i = 0; i < 15 && i < machine_name_ascii.Count; i++)
            {
                if (machine_name_ascii[i] < 0x20 ||
                machine_name_ascii[i] > 0x7E)
                {
                    break;
                }
                // Every byte here has passed the range check, so decoding it alone gives exactly
                // one character.
                byte[] temparray = { machine_name_ascii[i] };
                machine_name += Encoding.ASCII.GetString(temparray);
            }
            if (machine_name == String.Empty || machine_name == null)
            {
                machine_name = UNKNOWN;
            }
            return machine_name;
        }
        internal string _TellMachineNameByString(string unitId, string 
        name_nfc)
        {
            string markout;
            int pid1_2bit, pid2_6bit;
            // Unlike _TellMachineName, this path has no whole-PID special check. name_nfc replaces
            // UNKNOWN only when it is non-empty.
            _transStringToPID(unitId, out pid1_2bit, out pid2_6bit);
            markout = this._tellMachineNameByPID12(pid1_2bit, pid2_6bit);
            if (markout == UNKNOWN)
            {
                if (name_nfc != string.Empty && name_nfc != null)
                {
                    markout = name_nfc;
                }
            }
            return markout;
        }
        private static void _transStringToPID(string uidstr, out int pid1_2bit,
         out int pid2_6bit)
        {
            // Characters 2-3 and 4-5 take the place of bytes 1 and 2 of block 1; "00214000" gives
            // h4 0x21 and h56 0x40. The id needs at least six characters, and these four must be
            // hex, or Substring or ToByte throws.
            byte h4 = Convert.ToByte(uidstr.Substring(2, 2), 16);
            byte h56 = Convert.ToByte(uidstr.Substring(4, 2), 16);
            pid1_2bit = (h4 & 0x30) >> 4;
            pid2_6bit = ((byte)((h4 & 0x0F) << 2) + (byte)((h56 & 0xC0) >> 6));
        }
    }
}
