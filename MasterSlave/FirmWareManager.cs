/*
 * Decides whether a device reports firmware at least as new as a fixed reference. It copies three
 * bytes from the ninth inner list into firmware, then compares their hyphenated hex text with
 * firmware_old; equal firmware also counts as new.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.MasterSlave
{
    public class FirmWareManager
    {
        public bool _TellIfNewFirmWare(List<List<byte>> llb)
        {
            _transLLBtofirmware(llb);
            bool ret = false;
            string f1str = BitConverter.ToString(firmware);
            string f2str = BitConverter.ToString(firmware_old);
            int val = String.Compare(f1str, f2str);
            if (val >= 0)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        private void _transLLBtofirmware(List<List<byte>> llb)
        {
            // Fewer than ten lists leaves firmware unchanged, which is all zeros on a fresh
            // instance.
            if (llb.Count > 9)
            {
                for (int i = 6; i < 9; i++)
                {
                    firmware[i - 6] = llb[8][i];
                }
            }
        }
        private byte[] firmware = new byte[3];
        private byte[] firmware_old = new byte[3] { 0x01, 0x05, 0x00 };
    }
}
