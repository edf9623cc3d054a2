/*
 * Reads and writes the channel-21 counter limit, a 16-bit value, on a slot, over either the serial
 * command path (Cmd2_84 to read, Cmd2_79 to write) or the TCP parameter path (TcpPara08 read and
 * write). The overrides for the non-slot Master and MSlave targets return false. The TCP
 * Master-slot overrides pass the incoming result through without touching the device. Every save
 * path runs _checkinput before any write, so the write methods only ever convert text already
 * known to lie in 1..65000. Reads put the value into Text and clear TextValue, while saves take
 * the number typed into TextValue and split it into a high byte and a low byte.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.NoWire;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

//**************************************************************************
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_21CounterLimit
        : TreeDetailParaItem
    {
        //~~~~
        public override string Collection_Name
        {
            get
            {
                // The range wording in this label is display text only; the range actually
                // accepted is enforced by _checkinput as the raw number 1..65000.
                return "Ch21:" + "Counter Limit Value(1k-65000k)";
            }
        }//Collection.Name

        //*********************************************************
        protected override bool _updateMaster(bool ret)
        {
            // For the non-slot master, the update does no device read and reports failure
            // regardless of the incoming result.
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // Each hook runs its step only when the result so far is true, so a failure earlier in
            // the chain skips the read and is passed on as false.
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
            // On the TCP master slot there is no read, so the incoming result is returned
            // unchanged.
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
        }//

        //*********************************************************
        protected override bool _saveMaster(bool ret)
        {
            // Saving to a non-slot target is not supported here; it returns false without sending
            // anything.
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
                // Validation must come first, because _dosaveslot calls Convert.ToUInt16 on
                // TextValue and would throw on empty, non-numeric or out-of-range text.
                ret = _checkinput();
            }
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
                ret = _checkinput();
            }
            if (ret)
            {
                ret = _dosaveslot();
            }

            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            // On the TCP master slot nothing is validated or sent, and ret is returned as
            // received.
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                // The range check must pass before anything is sent over TCP.
                ret = _checkinput();
            }
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }//

        //-------------------------------------------
        //--------------------------------------------
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        //
        private bool _doupdateslot()
        {
            // Clearing both fields first means a failed or short read never leaves the previous
            // value on screen.
            this.Text = "";
            this.TextValue = "";

            Cmd2_84 nc84 = new Cmd2_84();
            bool bRetval = true;
            List<object> li = new List<object>();
            // Channel and slot come from the shared TDIInfo_List, and these unboxing casts need
            // Content to hold an int. The serial command gets the slot index as is.
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;
            int iItemNo = 21;//ch-1:21;ch-2:22;

            // The command fills li with the reply and returns false on failure, in which case Text
            // is left empty.
            bRetval = nc84._DoCmd(bRetval
                , new List<object> { ch_no, slt_no, iItemNo }
                , li
            );

            if (bRetval)
            {
                this.Text = "";
                if (li.Count >= 3)//[0]:backlog;[1~2]:22
                {
                    //[1] << 8
                    int iValue = ((byte)li[1] << 8) + (byte)li[2];

                    this.Text = "" + iValue.ToString();
                }
                else
                {
                    // "--" marks a reply that arrived but was too short to hold the two value
                    // bytes.
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }

            return bRetval;
        }//func

        //
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";

            TcpPara08_R_2byte nc = new TcpPara08_R_2byte();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;

            // The TCP read addresses the parameter by 21 with node 0 and passes the slot as
            // SlotIndex plus one, whereas the serial path passes the raw index.
            byte addr = (byte)(21);
            byte nodeid = (byte)(0);

            bRetval = nc._DoCmd(
                bRetval
                , new List<object> {
                    new byte[]{(byte)ch_no, (byte)(slt_no+1) }, addr, nodeid
                }
                , li
            );

            if (bRetval)
            {
                // The TCP reply has no leading backlog item, so the value bytes sit at indices 0
                // and 1. On a short reply Text stays empty and no "--" is shown.
                if (li.Count >= 2)
                {
                    //[1] << 8
                    int iValue = ((byte)li[0] << 8) + (byte)li[1];

                    this.Text = "" + iValue.ToString();
                }
            }

            return bRetval;
        }//

        //
        private bool _dosaveslot()
        {
            Cmd2_79 nc79 = new Cmd2_79();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;

            int iItemNo = 21;
            // This conversion is only reached after _checkinput has accepted the text, so 1..65000
            // always fits a UInt16.
            UInt16 iValue = System.Convert.ToUInt16(this.TextValue);

            // For 65000 (0xFDE8), low = 0xE8 (232) and high = 0xFD (253). These bytes are sent
            // high first, the same order the read rebuilds them in.
            byte low = (byte)(iValue & 0x00FF);
            byte high = (byte)((iValue & 0xFF00) >> 8);

            bRetval = nc79._DoCmd(bRetval
                , new List<object> {
                    ch_no, slt_no, iItemNo, 
                    (byte)(high), (byte)(low)                    
                }
                , li
            );

            if (bRetval)
            {
                this.Text = "";
                // When any reply item comes back, the input box is cleared to show the write went
                // through. Otherwise the typed value stays so it can be retried.
                if (li.Count >= 1)//[0]backlog;
                {
                    this.TextValue = "";
                }
                else
                {                    
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }

            return bRetval;
        }//

        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte nc = new TcpPara08_W_2byte();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;

            byte addr = (byte)(21);
            byte nodeid = (byte)(0);

            // Like the serial write, this relies on the earlier _checkinput so that ToUInt16
            // cannot throw here.
            UInt16 iValue = System.Convert.ToUInt16(this.TextValue);

            byte low = (byte)(iValue & 0x00FF);
            byte high = (byte)((iValue & 0xFF00) >> 8);

            bRetval = nc._DoCmd(
                bRetval
                , new List<object> { 
                    new byte[]{(byte)ch_no, (byte)(slt_no+1) }, (byte)addr, nodeid
                    , (byte)(high), (byte)(low)                    
                }
                , li
            );

            if (bRetval)
            {
                // For the TCP write, success is signalled by an empty reply, and only then are
                // both the display and the input cleared.
                if (li.Count == 0)//set command
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }

            return bRetval;
        }//

        //--------------------------------------------
        private bool _checkinput()
        {
            // The result starts as false, so anything that fails the parse or the bounds rejects
            // the save.
            bool bRetval = false;

            // Empty or non-numeric text returns false. The 1-65000
            // bound is stricter than UInt16, so the later ToUInt16 cannot overflow on this path.
            int iValue;
            if (int.TryParse(this.TextValue, out iValue) && iValue >= 1 && iValue <= 65000)
            {
                bRetval = true;
            }
            else
            {
            }


            return bRetval;
        }//

        //
        protected override bool _doAfterUpdate()
        {
            // There is no follow-up work after an update; it always reports success.
            bool bRetval = true;
            
            return bRetval;
        }        

        //--------------------------------------------

    }//class
}//namespace
