/*
 * Reads a slot's 4-byte ON/OFF counter and writes zero to it, using item number 1. The serial path
 * reads with Cmd2_80 and writes with Cmd2_76; the TCP path reads with TcpPara09_R_4byte and writes
 * with TcpPara0A_W_1byte. Slot-level overrides call their worker only when the incoming ret is
 * true, and the non-slot master and MSlave overrides return false. The workers take channel and
 * slot from TDIInfo_List and put a read value into Text as decimal text. The writes carry only
 * zero bytes, never the entered text.
 */
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Ch1:ON/OFF Counter Value
    /// </summary>
    public class TDPI_1OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {

            get { return "Ch1:ON/OFF Counter Value"; }

        }
        /// <summary>
        /// The non-slot master update is not supported here; it returns false whatever is passed
        /// in.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // If ret is already false, the device is not contacted and false is returned.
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
        /// Serial read of item 1. Text and TextValue are emptied first, so a failed command leaves
        /// no old count on screen.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_80 cmd = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int od = 1;
            // The request is channel, slot index as stored and item 1; Rev receives the reply.
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od }, Rev);
            if (ret)
            {
                Text = "";
                // The value comes after one leading element, so five elements are required;
                // anything shorter shows "--".
                if (Rev.Count >= 5)
                {
                    // Rev[1..4] are combined high byte first. Example: 0x00,0x0F,0x42,0x40 gives
                    // 1000000. The elements must be boxed bytes for the unboxing casts.
                    int code = (((((((((byte)Rev[1] << 8) + (byte)Rev[2]) << 8) + (byte)Rev[3]) << 8) + (byte)Rev[4])));
                    Text = code.ToString();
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
        /// TCP read. A reply shorter than four elements leaves Text empty, not "--".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara09_R_4byte cmd = new Quabelix.TCPParameterComand.TcpPara09_R_4byte();
            bool ret = true;
            List<object> Rev = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;
            int od = 1;
            byte dummy1 = 0;

            // The address array holds channel and slot + 1, so slot index 0 is addressed as 1.
            // Item 1 and a zero byte follow.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1 }, Rev);
            if (ret)
            {
                if (Rev.Count >= 4)
                {
                    // Here the value starts at Rev[0], with no leading element:
                    // 0x00,0x00,0x00,0xFF gives 255.
                    int code = (((((((((byte)Rev[0] << 8) + (byte)Rev[1]) << 8) + (byte)Rev[2]) << 8) + (byte)Rev[3])));
                    Text = code.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial write for item 1 with four fixed zero data bytes; TextValue does not shape the
        /// command.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 cmd = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 1;
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 }, Rev);
            if (ret)
            {
                 // A successful command clears Text. TextValue is cleared only when the reply has
                 // at least one element.
                 Text = "";
                if (Rev.Count >= 1)
                {
                    TextValue = ""; ;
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
        /// TCP write of one zero data byte for item 1. TextValue is cleared before sending,
        /// regardless of the result.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;
            List<object> Rev = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 1;
            byte dummy1 = 0;
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1, (byte)0x00 }, Rev);
            if (ret)
            {
                // An empty reply counts as success on this path and clears Text.
                if (Rev.Count == 0)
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
        /// There is nothing to do after an update, so the method returns true every time.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;

        }
    }
}
