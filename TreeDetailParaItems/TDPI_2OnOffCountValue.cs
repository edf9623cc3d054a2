/*
 * Reads and resets a 32-bit counter at data index 2 for one channel and slot. It uses Cmd2_80 and
 * Cmd2_76 over serial, and TcpPara09_R_4byte and TcpPara0A_W_1byte over TCP. Updates decode the
 * reply bytes into decimal text in Text. Saves send zero bytes and never read TextValue. Each slot
 * override runs only on a true incoming ret, the non-slot master and slave overrides return false,
 * and the master TCP overrides send nothing and pass ret back.
 */
using System.Collections.Generic;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_2OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The Ch2 in the label matches data index 2 used by every command here.
                return "Ch2:ON/OFF Counter Value";
            }
        }

        /// <summary>
        /// The non-slot update and save overrides always report failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;

        }
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Both fields are emptied before the serial read, so any failure shows blank or "--"
        /// instead of an old count.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Cmd2_80 cmd = new Cmd2_80();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;

            ret = cmd._DoCmd(ret, new List<object> { ch, slot, dataindex }, retvalue);
            if (ret)
            {
                Text = "";
                // Element 0 is skipped; elements 1 to 4 are the count high byte first, so 00 00 03
                // E8 gives 1000. Elements must be boxed bytes for the unboxing cast to succeed.
                if (retvalue.Count >= 5)
                {
                    int ivalue = ((byte)retvalue[1] << 24) + ((byte)retvalue[2] << 16) + ((byte)retvalue[3] << 8) + (byte)retvalue[4];
                    Text = ivalue.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }
        /// <summary>
        /// The TCP read uses a one-based slot byte, so slot index 0 becomes 1, packed with the
        /// channel and followed by index 2 and group 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara09_R_4byte tcp = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;
            byte group = 0x00;

            ret=tcp._DoCmd(ret, new List<object>{new byte[]{(byte)ch,(byte)(slot+1)},(byte)dataindex,group}, retvalue);
            if (ret)
            {
                // The count starts at element 0 in the TCP reply. A failed or short reply leaves
                // Text empty rather than "--".
                if (retvalue.Count >= 4)
                {
                    int ivalue = ((byte)retvalue[0] << 24) + ((byte)retvalue[1] << 16) + ((byte)retvalue[2] << 8) + (byte)retvalue[3];
                    Text = ivalue.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// The serial save writes four zero bytes after channel, slot and index, whatever the user
        /// typed.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret=true;
            List<object> retvalue=new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;

            ret = cmd._DoCmd(ret, new List<object> {ch,slot,dataindex,(byte)0,(byte)0,(byte)0,(byte)0}, retvalue);
            if (ret)
            {
                // On success Text is cleared, and TextValue is cleared only if the reply has at
                // least one element.
                Text = "";
                if (retvalue.Count >= 1)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// TextValue is cleared before the send, so it stays empty even when the write fails. A
        /// single zero byte follows the one-based slot, index and group.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            TcpPara0A_W_1byte tcp = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;
            byte group = 0x00;

            ret = tcp._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)dataindex, group ,(byte)0}, retvalue);
            if (ret)
            {
                // An empty reply counts as success here and clears Text.
                if (retvalue.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }
            return ret;
        }
        /// <summary>
        /// Nothing to do after an update; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
