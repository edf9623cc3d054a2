/*
 * Shows the channel-21 ON/OFF counter, a 32-bit value, on a slot, and lets a save write zero to
 * it. The serial path uses Cmd2_80 to read and Cmd2_76 to write, and the TCP path uses
 * TcpPara03_R_4byte to read and TcpPara04_W to write. The saves take no input and run no
 * validation: the serial save sends four zero bytes and the TCP save sends one zero byte. The
 * overrides for the non-slot Master and MSlave targets return false, and the TCP Master-slot
 * overrides return ret unchanged. A read puts the rebuilt count in Text and leaves TextValue
 * empty.
 */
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
    public class TDPI_21OnOffCountValueRDX
        : TreeDetailParaItem
    {
        //~~~~
        public override string Collection_Name
        {
            get
            {
                return "Ch21:" + "ON/OFF Counter Value";
            }
        }//Collection.Name

        //*********************************************************
        protected override bool _updateMaster(bool ret)
        {
            // For the non-slot master there is no device read, and the result is false.
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // The read is skipped when an earlier step has already failed, and false is passed on.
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
            // The TCP master slot does nothing and returns the result it was given.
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
            // Saving to a non-slot target sends nothing and returns false.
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
                // This save runs no input check, since the written value is fixed rather than
                // typed.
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
            // No TCP write for the master slot; ret is returned as received.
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
            // Blanking first means a failed read shows nothing rather than an old count.
            this.Text = "";
            this.TextValue = "";

            Cmd2_80 nc80 = new Cmd2_80();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;
            int iItemNo = 21;       //慃励ï: 21:ON/OFF

            // The command fills li, and a false return leaves Text empty.
            bRetval = nc80._DoCmd(bRetval
                , new List<object> { ch_no, slt_no, iItemNo }
                , li
            );

            if (bRetval)
            {
                this.Text = "";
                if (li.Count >= 5)//[0]:backlog;[1~4]:22
                {
                    // The bytes are read big-endian, for example 0x00,0x00,0x01,0x00 gives 256.
                    int iValue = ((byte)li[1] << 24) + ((byte)li[2] << 16) + ((byte)li[3] << 8) + (byte)li[4];
                    this.Text = iValue.ToString();
                }
                else
                {
                    // "--" means a reply came back without all four value bytes.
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
            
            TcpPara03_R_4byte nc = new TcpPara03_R_4byte();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;

            // On TCP the slot goes out as SlotIndex plus one, and 21 and 0 fill the next two
            // positions of the request.
            byte sys_no = (byte)(21);
            byte addr = (byte)(0);

            bRetval = nc._DoCmd(
                bRetval
                , new List<object> {
                    new byte[]{(byte)ch_no, (byte)(slt_no+1) }, sys_no, addr
                }
                , li
            );

            if (bRetval)
            {
                // Without a leading backlog item, the count is read from indices 0 to 3. If fewer
                // than four items arrive, Text stays empty.
                if (li.Count >= 4)
                {
                    int iValue = ((byte)li[0] << 24) + ((byte)li[1] << 16) + ((byte)li[2] << 8) + (byte)li[3];
                    this.Text = iValue.ToString();
                }
            }

            return bRetval;
        }//

        //
        private bool _dosaveslot()
        {
            Cmd2_76 nc76 = new Cmd2_76();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;

            int iItemNo = 21;   //慃励ï: 21:ON/OFF

            // The four zero bytes make this write a count of 0 regardless of TextValue.
            bRetval = nc76._DoCmd(bRetval
                , new List<object> {
                    ch_no, slt_no, iItemNo, 
                    (byte)0, (byte)0, (byte)0, (byte)0
                }
                , li
            );

            if (bRetval)
            {
                this.Text = "";

                // A non-empty reply clears the input; an empty reply leaves it unchanged.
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
        private bool _dosaveslottcp()
        {
            // The input is emptied before the TCP write, so it stays empty even if the write
            // fails.
            this.TextValue = "";

            TcpPara04_W nc = new TcpPara04_W();
            bool bRetval = true;
            List<object> li = new List<object>();
            int ch_no = (int)TDIInfo_List.Channel.Content;
            int slt_no = (int)TDIInfo_List.SlotIndex.Content;

            byte sys_no = (byte)(21);
            byte addr = (byte)(0);

            // The value sent is the single zero byte at the end of the request.
            bRetval = nc._DoCmd(
                bRetval
                , new List<object> {
                    new byte[]{(byte)ch_no, (byte)(slt_no+1) }, sys_no, addr
                    , (byte)0
                }
                , li
            );

            if (bRetval)
            {
                // Success is an empty reply, which blanks the displayed count. Otherwise Text is
                // kept.
                if (li.Count == 0)//set command
                {
                    this.Text = "";
                }
                else
                {
                    this.Text = this.Text;                    
                }
            }
            else
            {
                this.Text = this.Text;                
            }

            return bRetval;
        }//

        //
        protected override bool _doAfterUpdate()
        {
            // There is no follow-up after an update; it always succeeds.
            bool bRetval = true;
            
            return bRetval;
        }        


        //--------------------------------------------

    }//class
}//namespace
