/*
 * Shows the channel 12 ON/OFF counter of one slot as a four-byte, high-byte-first number, and on
 * save writes zero bytes to that counter instead of any typed text. Hooks chain on ret, so a false
 * ret skips the work. The non-TCP slot hooks use _doupdateslot and _dosaveslot, the TCP slave
 * hooks use the TCP helpers, and the TCP master hooks return ret untouched. No input check runs
 * before a save, because neither save sends TextValue.
 */
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Non-slot hooks report false, so this item only acts at slot level.
    /// </summary>
    public class TDPI_12OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name { get { return "Ch12:ON/OFF Counter Value"; } }

        protected override bool _updateMaster( bool ret )
        {
            return false;
        }
        protected override bool _updateSlotMaster( bool ret )
        {
            if ( ret )
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        protected override bool _updateMSlave( bool ret )
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP( bool ret )
        {
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP( bool ret )
        {
            if ( ret )
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }
        protected override bool _saveMaster( bool ret )
        {
            return false;
        }
        protected override bool _saveMSlave( bool ret )
        {
            return false;
        }
        /// <summary>
        /// There is no _checkinput step here, since the save sends fixed zeros rather than
        /// TextValue.
        /// </summary>
        protected override bool _saveSlotMaster( bool ret )
        {
            if ( ret )
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave( bool ret )
        {
            if ( ret )
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        /// <summary>
        /// A TCP master save sends nothing and returns ret unchanged.
        /// </summary>
        protected override bool _saveSlotMasterTCP( bool ret )
        {
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP( bool ret )
        {
            if ( ret )
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave( bool ret )
        {
            if ( ret )
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        private bool _doupdateslot()
        {
            // The display is cleared before reading, so any failure leaves it blank rather than
            // stale.
            Text      = "";
            TextValue = "";
            Cmd2_80 command = new Cmd2_80();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int d1 = 12;
            // The request is channel, slot and the fixed value 12, sent through Cmd2_80, and the
            // reply bytes are appended to retusbdata.
            ret = command._DoCmd(ret, new List<object> { ch, slot, d1 }, retusbdata);
            if ( ret )
            {
                Text = "";
                if ( retusbdata.Count >= 5 )
                {
                    // Byte 0 is skipped, and bytes 1 to 4 form the count high byte first. For
                    // example, 0x00, 0x01, 0x86 and 0xA0 give 65536+34464 = 100000.
                    int dd = ( (byte)retusbdata[1] << 24 ) + ((byte)retusbdata[2] << 16) + ((byte)retusbdata[3] << 8) + ((byte)retusbdata[4] << 0);
                    Text = dd.ToString();
                }
                else
                {
                    // A successful reply of fewer than five bytes shows "--".
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TCPParameterComand.TcpPara09_R_4byte obj = new TCPParameterComand.TcpPara09_R_4byte();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int d1 = 12;
            byte d2 = 0;
            // The TCP address is channel plus SlotIndex+1, followed by 12 and 0.
            ret = obj._DoCmd( ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)d1, d2 }, retusbdata );
            if ( ret )
            {
                // The TCP reply carries the four bytes from index 0. With fewer than four bytes,
                // Text stays empty.
                if ( retusbdata.Count >= 4 )
                {
                    int dd = ((byte)retusbdata[0] << 24) + ((byte)retusbdata[1] << 16) + ((byte)retusbdata[2] << 8) + ((byte)retusbdata[3] << 0);
                    Text = dd.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            Cmd2_76 command = new Cmd2_76();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int d1 = 12;

            // All four value bytes are zero, so this save sends zero whatever TextValue holds.
            byte d2 = 0;
            byte d3 = 0;
            byte d4 = 0;
            byte d5 = 0;
            ret = command._DoCmd( ret, new List<object> { ch, slot, d1, d2, d3, d4, d5 }, retusbdata );
            if ( ret )
            {
                Text = "";
                // On success Text is cleared, and TextValue is cleared only when at least one
                // reply byte came back.
                if ( retusbdata.Count >= 1 )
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
        private bool _dosaveslottcp()
        {
            // TextValue is emptied before sending, so it is empty afterwards whether or not the
            // command succeeds.
            TextValue = "";
            TCPParameterComand.TcpPara0A_W_1byte obj = new TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;
            List<object> retusbdata = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int d1 = 12;
            byte d2 = 0;
            byte d3 = 0;
            // Only two zero bytes follow the 12 here, against four in the non-TCP save.
            ret = obj._DoCmd(ret, new List<object> { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)d1, d2, d3 }, retusbdata);
            if ( ret )
            {
                // A successful empty reply clears Text, and any other outcome leaves the shown
                // count in place.
                if ( retusbdata.Count == 0 )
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
        /// An update needs no follow-up step, and this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
