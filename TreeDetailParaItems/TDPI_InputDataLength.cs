/*
 * Reads one byte for a slot and shows it as decimal text, either with Cmd2_70 at index 0x05 or
 * over TCP with TcpPara11_R_1byte. The non-slot hooks return false, and the slot-master TCP hooks
 * return ret untouched. The slot save hooks reach helpers that send nothing and return true, so a
 * save reports success without changing the device. _checkinput tests TextValue against 0 to 191.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_InputDataLength : TreeDetailParaItem
    {
        /// <summary>
        /// Fixed label this item reports as its parameter name.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "INPUT Data Length";
            }
        }
        #region "UPDATE"
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only when ret arrives true.
        /// </summary>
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

        /// <summary>
        /// Sends nothing and returns ret unchanged.
        /// </summary>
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
        #endregion
        #region "SAVE"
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

        /// <summary>
        /// Leads to _dosaveslot, which writes nothing and returns true.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                    ret = _dosaveslot();
                }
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

        /// <summary>
        /// Leads to _dosaveslottcp, which writes nothing and returns true.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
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
        #endregion

        #region "for slave only"
        /// <summary>
        /// Clears Text and TextValue, then reads index 0x05 with Cmd2_70, needing at least three
        /// reply entries. buf[1] is shown in decimal, so a byte of 0x20 shows "32". TextValue stays
        /// empty after the read.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_70 cmd = new AddCommand.Cmd2_70();

            bool ret = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int subindex = 0;
            Byte index = 0x05;

            List<object> buf = new List<object>();
            // Arguments go in the order channel, slot, subindex, index.
            ret = cmd._DoCmd(ret, new List<object>() { 
                	channel,
                    slotindex,
                    subindex,
                    index
                     }, buf);
            // Successfully Write frame.
            if (ret)
            {
                //save
                if (buf.Count < 3)
                {
                }
                else
                {
                    int buf2 = (byte)buf[1];
                    Text = buf2.ToString() ;
                }//end of if Buf count
            }

            return ret;
        }
        /// <summary>
        /// Reads over TCP with TcpPara11_R_1byte at {channel, slotindex + 1} with index bytes 0x00,
        /// 0x00. The L+ item uses the same command with 0xFE, 0x00. One reply entry is enough.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara11_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara11_R_1byte();

            bool ret = true;
            List<object> buf = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            Byte index0 = 0x00;
            Byte index1 = 0x00;


            ret = cmd._DoCmd(ret, new List<object>() { 
                    new Byte[] {(Byte)channel,(Byte)(slotindex+1)},
                    index0,index1
                     }, buf);
            // Successfully Write frame.
            if (ret)
            {
                //save
                if (buf.Count < 1)
                {
                }
                else
                {
                    byte buf2 = (byte)buf[0];
                    Text = buf2.ToString();
                }//end of if Buf count
            }

            return ret;
        }

        /// <summary>
        /// Sends no command and returns true, so Text and TextValue stay as the last update left
        /// them.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            return ret;
        }
        /// <summary>
        /// Returns true without sending anything over TCP.
        /// </summary>
        private bool _dosaveslottcp()
        {
            bool ret = true;
            //no support
            return ret;
        }

        #endregion

        /// <summary>
        /// Accepts 0 to 191 inclusive. Convert.ToInt32 returns 0 for a null string, which passes,
        /// but throws FormatException on non-numeric text instead of returning false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int irange = System.Convert.ToInt32(TextValue);
            if ((irange >= 0) && (irange <= 191))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// No follow-up work after an update; this always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }

    }
}
