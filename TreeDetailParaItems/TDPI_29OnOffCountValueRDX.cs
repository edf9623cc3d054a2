/*
 * Reads and resets a 32-bit counter at data index 29 for one channel and slot, over a serial
 * command or a TCP command depending on which slot override the base class calls. Update overrides
 * decode the reply into decimal text in Text. Save overrides send zero bytes instead of anything
 * typed, then clear the edit fields. Each slot override acts only when the incoming ret is true
 * and otherwise returns it unchanged. The non-slot master and slave overrides return false, and
 * the master TCP overrides send nothing and return ret as given.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_29OnOffCountValueRDX:TreeDetailParaItem
    {
        /// <summary>
        /// Label text; its Ch29 prefix matches the data index 29 that every command in this class
        /// uses.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch29:ON/OFF Counter Value";
            }
        }

        /// <summary>
        /// The non-slot update and save overrides for master and slave report failure whatever ret
        /// holds.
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
        /// Serial read through Cmd2_80: both fields are cleared first, so a failed or short reply
        /// never leaves an earlier reading on screen.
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
            int dataindex = 29;

            ret = cmd._DoCmd(ret, new List<object> { ch, slot, dataindex }, retvalue);
            if (ret)
            {
                Text = "";
                // Reply element 0 is skipped, and elements 1 to 4 form a big-endian value, so
                // boxed bytes 00 00 01 2C give 0x12C, shown as 300. Each element must be a boxed
                // byte or the unboxing cast throws.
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
        /// The TCP read sends the slot one-based, so slot index 0 goes out as byte 1, packed with
        /// the channel into a two-byte array and followed by index 29 and group 0.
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
            int dataindex = 29;
            byte group = 0x00;

            ret=tcp._DoCmd(ret, new List<object>{new byte[]{(byte)ch,(byte)(slot+1)},(byte)dataindex,group}, retvalue);
            if (ret)
            {
                // Here the value starts at element 0. A failed or short reply leaves Text as the
                // empty string set on entry, not "--" as on the serial path.
                if (retvalue.Count >= 4)
                {
                    int ivalue = ((byte)retvalue[0] << 24) + ((byte)retvalue[1] << 16) + ((byte)retvalue[2] << 8) + (byte)retvalue[3];
                    Text = ivalue.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// The serial save sends four zero bytes through Cmd2_76 after channel, slot and index, so
        /// the contents of TextValue are never sent.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd = new Cmd2_76();
            bool ret=true;
            List<object> retvalue=new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 29;

            ret = cmd._DoCmd(ret, new List<object> { ch, slot, dataindex,(byte)0,(byte)0,(byte)0,(byte)0}, retvalue);
            if (ret)
            {
                // A successful write clears Text. TextValue is cleared only when the reply carries
                // at least one element.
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
        /// TextValue is cleared before sending, so typed text is gone even if the write fails. The
        /// payload after the one-based slot, index and group is a single zero byte.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            TcpPara04_W tcp = new TcpPara04_W();
            bool ret = true;
            List<object> retvalue = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int dataindex = 29;
            byte group = 0x00;

            ret = tcp._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)dataindex, group ,(byte)0}, retvalue);
            if (ret)
            {
                // On this path success means an empty reply, and only then is Text cleared.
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
