/*
 * Reads and resets a 32-bit counter at data index 2 for one channel and slot. It uses Cmd2_80 and
 * Cmd2_76 over serial, and TcpPara03_R_4byte and TcpPara04_W over TCP. Updates turn four
 * big-endian reply bytes into decimal text in Text. Saves send zero bytes and ignore TextValue.
 * Slot overrides act only when the incoming ret is true, the non-slot master and slave overrides
 * return false, and the master TCP overrides send nothing and return ret unchanged.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_2OnOffCountValueRDX:TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The Ch2 label prefix matches the data index 2 that every command in this class
                // uses.
                return "Ch2:ON/OFF Counter Value";
            }
        }

        /// <summary>
        /// Non-slot master and slave paths, both update and save, report failure whatever ret is.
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
        /// Clearing both fields first means a failed or short serial read never shows the previous
        /// count.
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
                // The first reply element is skipped and the next four form the count high byte
                // first, so 00 01 00 00 gives 65536. A reply under five elements shows "--";
                // elements must be boxed bytes or the cast throws.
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
        /// The TCP slot byte is one-based, so slot index 1 is sent as 2, paired with the channel
        /// and followed by index 2 and group 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara03_R_4byte tcp = new TcpPara03_R_4byte();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;
            byte group = 0x00;

            ret=tcp._DoCmd(ret, new List<object>{new byte[]{(byte)ch,(byte)(slot+1)},(byte)dataindex,group}, retvalue);
            if (ret)
            {
                // The TCP reply holds the count from element 0. A failure or a reply under four
                // elements leaves Text as the empty string set on entry.
                if (retvalue.Count >= 4)
                {
                    int ivalue = ((byte)retvalue[0] << 24) + ((byte)retvalue[1] << 16) + ((byte)retvalue[2] << 8) + (byte)retvalue[3];
                    Text = ivalue.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// The serial save sends four zero bytes after channel, slot and index; TextValue is not
        /// read.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret=true;
            List<object> retvalue=new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;

            ret = cmd._DoCmd(ret, new List<object> { ch, slot, dataindex,(byte)0,(byte)0,(byte)0,(byte)0}, retvalue);
            if (ret)
            {
                // Text is cleared on success; TextValue is cleared only when the reply has one or
                // more elements.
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
        /// TextValue is emptied before sending, whatever the outcome. One zero byte follows the
        /// one-based slot, index and group.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            TcpPara04_W tcp = new TcpPara04_W();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 2;
            byte group = 0x00;

            ret = tcp._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)dataindex, group ,(byte)0}, retvalue);
            if (ret)
            {
                // For this write an empty reply is the success case that clears Text.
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
        /// No follow-up work after an update; reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
