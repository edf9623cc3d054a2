/*
 * Reads and writes the channel-22 counter limit, a 16-bit value, on a slot. It mirrors the
 * channel-21 counter-limit item but uses 22 both as the serial item number and as the TCP
 * parameter address. The serial path uses Cmd2_84 to read and Cmd2_79 to write, and the TCP path
 * uses TcpPara08_R_2byte and TcpPara08_W_2byte. The overrides for the non-slot Master and MSlave
 * targets return false, and the TCP Master-slot overrides pass ret through. Each save first runs
 * _checkinput, so the writes only convert text in 1..65000. Reads show the value in Text and clear
 * TextValue.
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
    public class TDPI_22CounterLimit
        : TreeDetailParaItem
    {
        //~~~~
        public override string Collection_Name
        {
            get
            {
                // The range wording here is display text only; the accepted range 1..65000 is
                // enforced by _checkinput.
                return "Ch22:" + "Counter Limit Value(1k-65000k)";
            }
        }//Collection.Name

        //*********************************************************
        protected override bool _updateMaster(bool ret)
        {
            // For the non-slot master there is no read, and the result is false.
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // The read runs only if everything before it in the chain succeeded.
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
            // The TCP master slot does no read and returns the incoming result.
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
            // Non-slot saves are rejected with false and send nothing.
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
                // Validating first protects the Convert.ToUInt16 call in _dosaveslot from empty,
                // non-numeric or out-of-range text.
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
            // No TCP write for the master slot; the result passes through unchanged.
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            // The range check runs first, so an invalid value makes the whole save return false
            // before anything is sent.
            if (ret)
            {
                ret = _checkinput();
            }
            if (ret)
            {
                // The range check must pass before the TCP save.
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
            // Both fields are cleared up front so a failed read leaves nothing stale on screen.
            this.Text = "";
            this.TextValue = "";

            Cmd2_84 nc84 = new Cmd2_84();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;
            // This item number 22 is what separates this item from the channel-21 one, which sends
            // 21 with the same command.
            int iItemNo = 22;//ch-1:21;ch-2:22;

            // The reply is collected in li, and a false return leaves Text empty.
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
                    this.Text = iValue.ToString();
                }
                else
                {
                    // "--" marks a reply too short to contain both value bytes.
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
        private bool _dosaveslot()
        {
            Cmd2_79 nc79 = new Cmd2_79();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;
            int iItemNo = 22;       //Ch-2

            // The conversion relies on _checkinput having already confirmed 1..65000, which always
            // fits a UInt16.
            UInt16 iValue = System.Convert.ToUInt16(this.TextValue);

            // Example: 1000 (0x03E8) splits into low 0xE8 and high 0x03. They are sent high first,
            // the same order the read rebuilds them in.
            byte low = (byte)(iValue & 0x00FF);         //Lo
            byte high = (byte)((iValue & 0xFF00) >> 8); //Hi
            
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
                // Any reply item clears the input to show the write went through. With no items,
                // the typed value is kept for another try.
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

            // The TCP read uses address 22 and node 0, and it sends the slot as SlotIndex plus
            // one, unlike the serial path.
            byte addr = (byte)22;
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
                // With no backlog item in the TCP reply, the value bytes are at indices 0 and 1. A
                // short reply leaves Text empty.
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
        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte nc = new TcpPara08_W_2byte();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;

            byte addr = (byte)(22);
            byte nodeid = (byte)(0);

            // Safe only because _checkinput runs before this method on the TCP save path.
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
                // For the TCP write, an empty reply means success, and only then are Text and
                // TextValue cleared.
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
            // The result starts as false, so text that fails to parse or lies outside 1..65000
            // blocks the save.
            bool bRetval = false;

            // Empty or non-numeric text returns false. With the
            // 1-65000 bound, the later UInt16 conversion cannot overflow.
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
            // There is no extra work after an update, and the result is always true.
            bool bRetval = true;
            
            return bRetval;
        }        

        //--------------------------------------------

    }//class
}//namespace
