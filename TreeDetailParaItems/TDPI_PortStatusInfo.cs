/*
 * Shows a port's state as one of seven names in Itemm. Serial slots read it with Cmd2_70 and
 * parameter type 0x00; the MSlave TCP path uses TcpPara0C_R_1byte. The names are for display only:
 * Item_Selected is reset after every read, and both save helpers return true without sending, so
 * the state cannot be written from here. The Master and MSlave overrides return false, and the
 * MasterTCP ones return the incoming flag unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PortStatusInfo : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Port Status Info"; }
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

        /// <summary>
        /// Rebuilds the name list, reads the state byte and maps it to a name. On this serial path
        /// every failure shows "--": a command error, a short reply, or an out-of-range value.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.Itemm = new List<string>();
            // The order matters because the reply byte is used as the index: 0 is NO_DEVICE, 4 is
            // OPERATE and 6 is DO_C/Q.
            this.Itemm.Add("NO_DEVICE");
            this.Itemm.Add("DEACTIVATED");
            this.Itemm.Add("PORT_DIAG");
            this.Itemm.Add("PREOPERATE");
            this.Itemm.Add("OPERATE");
            this.Itemm.Add("DI_C/Q");
            this.Itemm.Add("DO_C/Q");
            this.Text = "";
            this.Item_Selected = -1;

            Cmd2_70 cmd = new Cmd2_70();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int preAddress = (int)0x0;
            // Type 0x00 selects the state from Cmd2_70; the quality and revision items use 0x01
            // and 0x02.
            Byte parameterType = 0x00;
            #endregion
            List<Object> outputDatas = new List<object>();
            ret = cmd._DoCmd(ret,
                   new List<Object>() { channnelID, slotID, preAddress, parameterType },
                   outputDatas);

            if (ret)
            {
                if (!(outputDatas.Count < 3))
                {
                    // Needs three reply elements; the second, unboxed as a byte, is the state.
                    int dataid = (byte)outputDatas[1];
                    // Seven names means indices 0 to 6. A reply of 7 or more shows "--" instead of
                    // indexing past the list.
                    if (dataid >= 0 && dataid < 7)
                    {
                        this.Text = this.Itemm[dataid];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
                else
                {
                    this.Text = "--";
                    this.Item_Selected = -1;
                }
            }
            else
            {
                this.Text = "--";
                this.Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// TCP counterpart with the same names. Unlike the serial path, a failed command or empty
        /// reply leaves Text empty rather than "--"; only an out-of-range byte shows "--".
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("NO_DEVICE");
            this.Itemm.Add("DEACTIVATED");
            this.Itemm.Add("PORT_DIAG");
            this.Itemm.Add("PREOPERATE");
            this.Itemm.Add("OPERATE");
            this.Itemm.Add("DI_C/Q");
            this.Itemm.Add("DO_C/Q");
            this.Text = "";
            this.Item_Selected = -1;


            TcpPara0C_R_1byte cmd = new TcpPara0C_R_1byte();
            bool ret = true;
            List<Object> outputDatas = new List<object>();
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte highAddress = (byte)0x00;
            byte lowAddress = (byte)0x00;

            #endregion
            // Channel and slot go as bytes, with the slot one above SlotIndex, and the address is
            // zero.
            ret = cmd._DoCmd(ret,
                   new List<Object>() { new byte[] { (byte)channnelID, (byte)(slotID + 1) }, highAddress, lowAddress},
                   outputDatas);

            if (ret)
            {
                if (!(outputDatas.Count < 1))
                {
                    byte dataid = (byte)outputDatas[0];
                    if (dataid >= 0 && dataid < 7)
                    {
                        this.Text = this.Itemm[(int)dataid];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Both save helpers return true without sending a command.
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
        /// Accepts whole numbers 0 to 191 from TextValue. Non-numeric text, including the empty
        /// string set by the update helpers, makes Convert.ToInt32 throw.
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
        /// Nothing runs after an update, and it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
