/*
 * Reads one byte for a port and shows it as two-digit hex. Serial slots use Cmd2_70 with parameter
 * type 0x01; the MSlave TCP path uses TcpPara0D_R_1byte. Both save helpers return true without
 * sending anything, and the plain Master and MSlave overrides return false, so the value is only
 * ever read. Text and TextValue are cleared before each read, so a failed or short reply leaves
 * the field empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PortQualityInfo : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Port Quality Info"; }
        }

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

        /// <summary>
        /// Hands back the incoming flag without reading, so a master TCP update does not touch the
        /// field.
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

        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_70 cmd = new Cmd2_70();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int preAddress = (int)0x0;
            // Type 0x01 selects this value from Cmd2_70; the status and revision items use 0x00
            // and 0x02.
            Byte parameterType = 0x01;
            #endregion
            List<Object> outputDatas = new List<object>();
            ret = cmd._DoCmd(ret,
                   new List<Object>() { channnelID, slotID, preAddress, parameterType },
                   outputDatas);

            if (ret)
            {
                // Three reply elements are required, though only the second is shown; it is
                // unboxed as a byte.
                if (!(outputDatas.Count < 3))
                {
                    int size = (byte)outputDatas[1];
                    // "X2" pads to two uppercase hex digits: 26 shows "0x1A" and 5 shows "0x05".
                    this.Text = "0x" + size.ToString("X2");
                }
            }
            return ret;
        }
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara0D_R_1byte cmd = new TcpPara0D_R_1byte();
            bool ret = true;
            List<Object> outputDatas = new List<object>();
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte highAddress = (byte)0x00;
            byte lowAddress = (byte)0x00;

            #endregion
            // Channel and slot travel as bytes, with the slot one above SlotIndex; both address
            // bytes are zero.
            ret = cmd._DoCmd(ret,
                   new List<Object>() { new byte[] { (byte)channnelID, (byte)(slotID + 1) }, highAddress, lowAddress },
                   outputDatas);

            if (ret)
            {
                if (!(outputDatas.Count < 1))
                {
                    byte size = (byte)outputDatas[0];
                    this.Text = "0x" + size.ToString("X2");
                }
            }
            return ret;
        }

        /// <summary>
        /// Both save helpers report success without sending a command, so a save on this item
        /// changes nothing on the device.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            return ret;
        }
        private bool _dosaveslottcp()
        {
            bool ret = true;
            return ret;
        }
        /// <summary>
        /// Accepts TextValue only when it parses to a whole number from 0 to 191. Convert.ToInt32
        /// throws on text that is not a number, such as the empty string the update helpers leave,
        /// instead of returning false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            int inputvalue = System.Convert.ToInt32(this.TextValue);
            if ((inputvalue >= 0) && (inputvalue <= 191))
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// No work follows an update, and it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
