/*
 * Reads a slot's 4-byte ON/OFF counter and resets it to zero for item number 19. The serial path
 * reads with Cmd2_80 and writes with Cmd2_76; the TCP path reads with TcpPara03_R_4byte and writes
 * with TcpPara04_W. Each slot-level override runs its worker only when the incoming ret is true
 * and returns that worker's result. The non-slot master and MSlave overrides return false. The
 * read value appears in Text as a decimal number. Both writes send fixed zero data rather than
 * anything the user entered.
 */
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Ch19:ON/OFF Counter Value
    /// </summary>
    public class TDPI_19OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {

            get { return "Ch19:ON/OFF Counter Value"; }

        }
        /// <summary>
        /// The non-slot master update is unsupported and reports false for any input.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // The worker runs only while ret is true; an earlier failure is passed straight
            // through.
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
        /// Serial read. Text and TextValue are reset first, so a failed call leaves the display
        /// blank.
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
            // The arguments are channel, unshifted slot index and item 19; the reply lands in Rev.
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od }, Rev);
            if (ret)
            {
                Text = "";
                // The value follows one leading reply element, so at least five are needed; fewer
                // shows "--".
                if (Rev.Count >= 5)
                {
                    // Rev[1..4] are read high byte first. The casts unbox, so each element must be
                    // a boxed byte. Example: 0x00,0x00,0x27,0x10 gives 10000.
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
        /// TCP read. Unlike the serial read, a short reply leaves Text blank, not "--".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
           
            Quabelix.TCPParameterComand.TcpPara03_R_4byte cmd = new Quabelix.TCPParameterComand.TcpPara03_R_4byte();
            bool ret = true;
            List<object> Rev = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 19;
            byte dummy1 = 0;
            // The first argument packs channel and slot + 1 into two bytes, so slot index 2 is
            // addressed as 3. Item 19 and a zero byte follow.
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1 }, Rev);
            if (ret)
            {
                if (Rev.Count >= 4)
                {
                    // The four value bytes start at Rev[0]. Example: 0x00,0x00,0x00,0x05 gives 5.
                    int code = (((((((((byte)Rev[0] << 8) + (byte)Rev[1]) << 8) + (byte)Rev[2]) << 8) + (byte)Rev[3])));
                    Text = code.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Serial write for item 19 with four zero data bytes; TextValue is not used to build the
        /// command.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 cmd = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> Rev = new List<object>();
            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 19;
            ret = cmd._DoCmd(ret, new List<object> { ch, slot, od, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 }, Rev);
            if (ret)
            {
                // On success Text is cleared. TextValue is cleared only if the reply holds at
                // least one element.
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
        /// TCP write of a single zero data byte for item 19. TextValue is blanked up front, whether
        /// or not the write succeeds.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara04_W cmd = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ret = true;
            List<object> Rev = new List<object>();

            int ch = (int)this.TDIInfo_List.Channel.Content;
            int slot = (int)this.TDIInfo_List.SlotIndex.Content;

            int od = 19;
            byte dummy1 = 0;
            ret = cmd._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)od, (byte)dummy1, (byte)0x00 }, Rev);
            if (ret)
            {
                // An empty reply is treated as acknowledgement and clears Text.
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
        /// There is no follow-up work; the method returns true in every case.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;

        }
    }
}
