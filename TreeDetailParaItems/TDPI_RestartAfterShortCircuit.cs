/*
 * Shows and sets one on/off setting held in bit 6 of a byte read from an EX600 slot. Reading uses
 * Cmd2_82 with SlotType EX600. Saving reads the same bytes, replaces bit 6 with the chosen index
 * and writes both bytes back with Cmd2_77, so the other seven bits and the third reply element are
 * kept. Only serial slot paths exist here; the Master and MSlave overrides return false. Each read
 * clears the selection, so a save needs a fresh choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_RestartAfterShortCircuit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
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
            // Index 0 is Disable and 1 is Enable, matching the value of bit 6.
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");
            this.Text = "";
            this.Item_Selected = -1;
           
            Cmd2_82 cmd = new Cmd2_82();
            // The slot type is set before the command runs. This item uses EX600, while the _RDY
            // item uses EXW1 with the same bit.
            cmd.SlotType = Cmd2_82.SlotTypes.EX600;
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

            if (ret)
            {
                if (!(outputDatas.Count < 3))
                {
                    // Convert.ToByte("01000000", 2) is 64, so the mask keeps bit 6 and the shift
                    // makes the result 0 or 1. For example, 0xC1 masks to 0x40, shifts to 1 and
                    // shows "Enable". The result can only index the two entries.
                    int byteId = (((byte)outputDatas[1]) & Convert.ToByte("01000000", 2)) >> 6;
                    this.Text = this.Itemm[(int)byteId];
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
            return ret;
        }
        /// <summary>
        /// Reads the current bytes from Cmd2_82 first, so the write can keep everything except bit
        /// 6.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_82 cmd_read = new Cmd2_82();
            cmd_read.SlotType = Cmd2_82.SlotTypes.EX600;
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
            // Item_Selected must be 0 or 1. A larger index would reach bits above bit 6; -1 is
            // refused above.
            byte waterConTemp = (byte)Item_Selected;
            

            List<Object> outputDatas = new List<object>();
            ret = cmd_read._DoCmd(ret,
                   new List<Object>() { channnelID, slotID, preAddress },
                   outputDatas);

            if (ret)
            {
                if (!(outputDatas.Count < 3))
                {                    
                    // 191 is binary 1011 1111, which clears only bit 6. With a read of 0x45: 0x45
                    // & 191 = 0x05, then Enable adds 1 << 6 = 0x40 for 0x45, and Disable leaves
                    // 0x05.
                    byte temp = (byte)(((byte)outputDatas[1]) & 191);
                    byte data0 = (byte)(temp + (byte)(waterConTemp << 6));
                    byte data3 = (byte)outputDatas[2];


                    // Clearing the list lets the write's reply be judged on its own.
                    outputDatas.Clear();
                    ret = cmd_write._DoCmd(ret,
                           new List<Object>() { channnelID, slotID, preAddress, data0, data3 },
                           outputDatas);

                    if (ret)
                    {
                        // Any reply element from the write clears the field and the selection; the
                        // next update shows the stored value.
                        if (!((outputDatas.Count < 1)))
                        {
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply shows "--" but keeps the choice, so the save can be
                    // retried; a failed read below does the same.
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
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        } 
    }
}
