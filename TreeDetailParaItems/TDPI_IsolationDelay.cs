/*
 * Reads and writes a two-byte delay for a slot, only on the slot master-slave TCP path, with
 * TcpPara09_R_2byte/TcpPara09_W_2byte and index bytes 0xFE, 0x00. Every other update and save hook
 * returns false. A save first checks TextValue with _checkinput, then sends the number high byte
 * first. A read joins the two reply bytes in the same order and shows the result in decimal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_IsolationDelay : TreeDetailParaItem
    {
        /// <summary>
        /// Fixed label this item reports as its parameter name.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Isolation Delay";
            }
        }
        #region "UPDATE"
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only when ret arrives true.
        /// </summary>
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
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The range check runs first; if it fails, false is returned and no command is sent.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }

            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Clears Text and TextValue and reads at {channel, slotindex + 1}, needing at least two
        /// reply entries. With fewer entries Text stays empty while ret is still returned.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara09_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara09_R_2byte();

            bool ret = true;
            List<object> buf = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            Byte index0 = 0xFE;
            Byte index1 = 0x00;


            ret = cmd._DoCmd(ret, new List<object>() { 
                    new Byte[] {(Byte)channel,(Byte)(slotindex+1)},
                    index0,index1
                     }, buf);
            // Successfully Write frame.
            if (ret)
            {
                //save
                if (buf.Count < 2)
                {
                }
                else
                {
                    // buf[0] is the high byte. For example, 0x01 and 0xF4 give 256 + 244 = 500.
                    int buf2 = ((((Byte)buf[0]) << 8) + (byte)buf[1]);
                    Text = buf2.ToString();
                }//end of if Buf count
            }

            return ret;
        }
        private bool _dosaveslottcp()
        {
            // Writes the value in TextValue as two bytes to the same address and index bytes used
            // by the read.
            Quabelix.TCPParameterComand.TcpPara09_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara09_W_2byte();

            bool ret = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            Byte index1 = 0xFE;
            Byte index2 = 0x00;

            // TextValue has already passed _checkinput, so its 0 to 9999 value fits a UInt16.
            int temptext = System.Convert.ToUInt16(TextValue);
            // For example, 9999 = 0x270F gives a low byte of 0x0F here and a high byte of 0x27 on
            // the next line. The high byte is sent first, matching the read.
            Byte para1 = (Byte)(temptext & 0x00FF);
            Byte para0 = (Byte)(((temptext & 0xFF00)) >> 8);


            // do update
            List<object> buf = new List<object>();

            ret = cmd._DoCmd(ret, new List<object>() {
                	new Byte[] {(Byte)channel,(Byte)(slotindex+1)},
                    index1,
                    index2,
                    para0,
                    para1
                     }, buf);
            // Successfully Write frame.
            if (ret)
            {
                //save
                if (buf.Count == 0)
                {
                    // An empty reply counts as the accepted write and clears both fields until the
                    // next update.
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    // A non-empty reply leaves TextValue as the user typed it.
                    TextValue = TextValue;
                }//end of if Buf count
            }

            return ret;
        }

        #endregion
        /// <summary>
        /// Uses TryParse, so null, empty or non-numeric TextValue returns false without throwing.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int irange;
            bool isnumber = int.TryParse(TextValue, out irange);
            // Accepts 0 to 9999 inclusive; text that is not a number returns false.
            if (isnumber && (irange >= 0)&&(irange <= 9999))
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
