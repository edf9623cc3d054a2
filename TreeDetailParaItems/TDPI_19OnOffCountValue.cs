/*
 * Reads a slot's 4-byte ON/OFF counter and writes zero to it, using item number 19 over serial
 * (Cmd2_80 to read, Cmd2_76 to write) or over TCP (TcpPara09_R_4byte to read, TcpPara0A_W_1byte to
 * write). Each slot-level hook takes ret, the result so far, and runs its private worker only
 * while ret is true. The non-slot master and MSlave hooks return false. The workers take channel
 * and slot from TDIInfo_List, show a read value as decimal text in Text, and clear Text or
 * TextValue according to the reply. Neither write sends the user's entry; both send only zero
 * bytes.
 */
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Ch19:ON/OFF Counter Value
    /// </summary>
    public class TDPI_19OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {

            get { return "Ch19:ON/OFF Counter Value"; }

        }
        /// <summary>
        /// The non-slot master update is not supported here; it returns false whatever ret holds.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // Short-circuit: if an earlier step already failed, the device is not queried and
            // false is passed on.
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
        /// Serial read. Text and TextValue are blanked first, so a failed command leaves Text empty
        /// instead of showing an old count.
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

            int od = 19;
            // The arguments are channel, slot as stored (no offset) and item 19; the reply
            // elements are appended to Rev.
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od }, Rev);
            if (ret)
            {
                Text = "";
                // The reply has one leading element before the value, so five elements are needed;
                // a shorter reply shows "--".
                if (Rev.Count >= 5)
                {
                    // Rev[1..4] are combined high byte first. Each element is unboxed as a byte,
                    // so Rev must hold boxed bytes. Example: 0x00,0x01,0x02,0x03 gives 66051.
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
        /// TCP read. A reply shorter than four elements leaves Text empty here, not "--".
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

            int od = 19;
            byte dummy1 = 0;
            // The address is a two-byte array of channel and slot + 1, so a SlotIndex of 0 goes
            // out as 1. Item 19 and a zero byte follow.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1}, Rev);
            if (ret)
            {
                if (Rev.Count >= 4)
                {
                    // The value starts at Rev[0], with no leading element: 0x00,0x00,0x01,0x00
                    // gives 256.
                    int code = (((((((((byte)Rev[0] << 8) + (byte)Rev[1]) << 8) + (byte)Rev[2]) << 8) + (byte)Rev[3])));
                    Text = code.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Serial write for item 19. The four data bytes are fixed zeros, so TextValue has no
        /// effect on what is sent.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 cmd = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 19;
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od, (byte)0x00, (byte)0x00,(byte)0x00,(byte)0x00 }, Rev);
            // After a successful command Text is always cleared. TextValue is cleared only when
            // the reply has at least one element.
            if (ret)
            {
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
        /// TCP write of one zero byte for item 19. TextValue is blanked before sending, whatever
        /// the outcome.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;
            List<object> Rev = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 19;
            byte dummy1 = 0;
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1,(byte)0x00 }, Rev);
            if (ret)
            {
                // An empty reply is taken as success here and clears Text.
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
        /// There is no post-update step; the method always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;

        }
    }
}
