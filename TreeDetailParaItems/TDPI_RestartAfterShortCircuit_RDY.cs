/*
 * Shows and sets a Manual/Auto setting for an EXW1 slot, over serial or, for MSlave TCP, over TCP.
 * The serial path works like the EX600 item: Cmd2_82 reads the slot bytes, bit 6 of the second
 * element gives the index, and a save rewrites only that bit through Cmd2_77. The TCP path instead
 * reads and writes a whole byte at address 0xFE 0x00 with TcpPara01_R and TcpPara01_W, where the
 * byte itself is the index. Each read clears Item_Selected, and the Master and MSlave overrides
 * return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_RestartAfterShortCircuit_RDY : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            // Shares its name with TDPI_RestartAfterShortCircuit; the two differ by slot type and
            // by the names offered.
            get { return "Unit:Restart After Short Circuit"; }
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
        /// Returns the incoming flag without any command, so a master TCP update leaves the field
        /// untouched.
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

        private bool _doupdateslot()
        {
            this.Text = "";
            this.Itemm = new List<string>();
            // Index 0 is Manual and 1 is Auto, in both the bit-6 serial encoding and the
            // whole-byte TCP one.
            this.Itemm.Add("Manual");
            this.Itemm.Add("Auto");
            this.Item_Selected = -1;

            Cmd2_82 cmd = new Cmd2_82();
            // EXW1 selects the slot type Cmd2_82 reads for this item.
            cmd.SlotType = Cmd2_82.SlotTypes.EXW1;
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int preAddress = (int)0x0;
            #endregion
            List<Object> outputDatas = new List<object>();
            ret = cmd._DoCmd(ret,
                   new List<Object>() { channnelID, slotID, preAddress },
                   outputDatas);

            // Unlike the EX600 item, failures on this path leave Text empty instead of showing
            // "--".
            if (ret)
            {
                if (!(outputDatas.Count < 3))
                {
                    // The mask is 64 and keeps bit 6. A second reply element of 0x40 gives 1,
                    // "Auto"; 0x3F gives 0, "Manual".
                    int byteId = (((byte)outputDatas[1]) & Convert.ToByte("01000000", 2)) >> 6;
                    this.Text = this.Itemm[(int)byteId];
                    this.Item_Selected = -1;
                }
                else
                {
                }

            }
            else
            {
            }
            return ret;
        }
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("Manual");
            this.Itemm.Add("Auto");
            this.Item_Selected = -1;

            TcpPara01_R cmd = new TcpPara01_R();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            // 0xFE and 0x00 form the address of this setting, and the same pair is used for the
            // write.
            byte highAddress = (byte)0xFE;
            byte lowAddress = (byte)0x00;
            #endregion
            List<Object> outputDatas = new List<object>();
            // Channel and slot go as bytes, with the slot one above SlotIndex.
            ret = cmd._DoCmd(ret,
                   new List<Object>() { new byte[] { (byte)channnelID, (byte)(slotID + 1)}, highAddress, lowAddress },
                   outputDatas);

            if (ret)
            {
                if (!(outputDatas.Count < 1))
                {
                    byte byteId = (byte)outputDatas[0];
                    // Only 0 or 1 maps to an entry. Any other reply byte shows "--".
                    this.Text = byteId < this.Itemm.Count ? this.Itemm[(int)byteId] : "--";
                    this.Item_Selected = -1;
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads the slot bytes first so that only bit 6 changes in the write.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_82 cmd_read = new Cmd2_82();
            cmd_read.SlotType = Cmd2_82.SlotTypes.EXW1;
            Cmd2_77 cmd_write = new Cmd2_77();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int preAddress = (int)0x0;
            #endregion
            if (Item_Selected < 0)
            {
                return false;
            }
            // Must be 0 or 1 before the shift. An index of -1 is refused above.
            byte waterConTemp = (byte)Item_Selected;


            List<Object> outputDatas = new List<object>();
            ret = cmd_read._DoCmd(ret,
                   new List<Object>() { channnelID, slotID, preAddress },
                   outputDatas);

            if (ret)
            {
                if (!(outputDatas.Count < 3))
                {
                    // Bit 6 is cleared with 191 before the shifted choice is added, so the
                    // addition acts as setting that bit. For example, 0x81 & 191 = 0x81, and
                    // adding 0x40 for Auto gives 0xC1.
                    byte temp = (byte)(((byte)outputDatas[1]) & 191);
                    byte data0 = (byte)(temp + (byte)(waterConTemp << 6));
                    // The third read element goes back unchanged as the second data byte.
                    byte data3 = (byte)outputDatas[2];


                    outputDatas.Clear();
                    ret = cmd_write._DoCmd(ret,
                           new List<Object>() { channnelID, slotID, preAddress, data0, data3 },
                           outputDatas);

                    if (ret)
                    {
                        if (!((outputDatas.Count < 1)))
                        {
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply shows "--" and keeps the choice so the save can be
                    // repeated; a failed read below does the same.
                    this.Text = "--";
                    this.Item_Selected = this.Item_Selected;
                }

            }
            else
            {

                this.Text = "--";
                this.Item_Selected = this.Item_Selected;
            }
            return ret;
        }
        /// <summary>
        /// TCP save sends the selection index as the whole byte, 0 or 1, with no read first. The
        /// selection check sits inside the parameter region but still runs before any command.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara01_W cmd = new TcpPara01_W();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte highAddress = (byte)0xFE;
            byte lowAddress = (byte)0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte waterConTemp = (byte)Item_Selected;
            #endregion            
            List<Object> outputDatas = new List<object>();
            ret = cmd._DoCmd(ret,
                   new List<Object>() { new byte[] { (byte)channnelID, (byte)(slotID + 1) }, highAddress, lowAddress, waterConTemp},
                   outputDatas);

            if (ret)
            {
                // Success here is an empty reply list, which clears the field and the selection;
                // any reply element keeps the choice.
                if (outputDatas.Count == 0)
                {
                    this.Text = "";
                    this.Item_Selected = -1;
                }
                else
                {
                    this.Item_Selected = this.Item_Selected;
                }
            }
            return ret;
        }
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
