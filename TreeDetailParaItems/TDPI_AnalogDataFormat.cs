/*
 * Reads and writes a slot's analog data format, shown as one of three labels. Slot master and slot
 * slave updates call _doupdateslot, which rebuilds the labels, runs Cmd2_47 on block 0 and shows
 * the label picked by the third reply byte. Slot master and slot slave saves call _dosaveslot,
 * which reads with Cmd2_47 and then writes through Cmd2_108, passing back the first two reply
 * bytes together with a format code. All master-side TCP overrides return false, and all
 * slave-side TCP overrides hand ret back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Quabelix;
using Quabelix.Props;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_AnalogDataFormat : TreeDetailParaItem       
    {

        public override string Collection_Name  { get { return "Unit:Analog Data Format"; } }     

        /// <summary>
        /// Returns false for any ret, so a non-slot master update always fails.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {

            if (ret)
                ret = _doupdateslot();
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

                if (ret)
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

        /// <summary>
        /// Master-side TCP calls fail outright, while the slave-side TCP overrides below hand ret
        /// through unchanged.
        /// </summary>
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
                ret = _doupdateslot();
            return ret;
        }

        /// <summary>
        /// Rebuilding the three labels on each read keeps list positions 0 to 2 equal to the format
        /// codes.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Offset binary");
            Itemm.Add("Signed magnitude");
            Itemm.Add("2's complement");
            Text = "";
            Item_Selected = -1;
            Cmd2_47 cmd1 = new Cmd2_47();
            bool ret = true;
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 0x00;
            List<object> vars = new List<object>();
            ret = cmd1._DoCmd(ret, new List<object> { Channel, SlotIndex, BlockIndex }, vars);
            if (ret)
            {
                // A reply with fewer than three values shows "--" but keeps ret true.
                if (vars.Count < 3)
                {
                    Text = "--";
                    Item_Selected = -1;
                }
                else
                {

                    byte x1 = (byte)vars[2];

                    // Only codes 0, 1 and 2 have labels; for example, code 2 shows "2's
                    // complement".
                    if ((x1 == 0x00) || (x1 == 0x01) || (x1 == 0x02))
                    {
                        Text = Itemm[(int)x1];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // Any other code makes the update fail and shows "--".
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }

                }

            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        /// <summary>
        /// Reads the block before writing, because the write must carry the first two reply bytes.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_47 cmd1 = new Cmd2_47();
            Cmd2_108 cmd2 = new Cmd2_108();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 0x00;
            // With nothing selected, the format code read back from the device is written again.
            byte x1 = (byte)Item_Selected;
            ret = cmd1._DoCmd(ret, new List<object>{
                                                                Channel,SlotIndex, BlockIndex,
                                                 }, vars);
            if (ret)
            {
                // With a short reply, no write is made and ret stays true.
                if (vars.Count < 3)
                {

                    Text = "--";
                    Item_Selected = Item_Selected;
                }
                else
                {
                    byte Hi, Lo;
                    Hi = (byte)vars[0];
                    Lo = (byte)vars[1];
                    // For example, with Item_Selected -1 and a device code of 2, the code 2 is
                    // sent; with Item_Selected 1, the code 1 is sent.
                    byte maj = Item_Selected < 0 ? (byte)vars[2] : x1;


                    List<object> vars2 = new List<object>();
                    vars2.Clear();
                    // Arguments go in this order: channel, slot, the first reply byte as an int,
                    // the second reply byte, then the format code.
                    ret = cmd2._DoCmd(ret, new List<object> { 

                        Channel,SlotIndex,
                        (int)Hi,Lo,
                        maj
                     }, vars2);
                    if (ret)
                    {
                        // After a write that returns at least one value, Text is cleared and the
                        // selection goes back to -1.
                        if (vars2.Count >= 1)

                        {

                            this.Text = "";
                            Item_Selected = -1;
                        }
                    }

                }

            }
            else
            {

                this.Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }



        /// <summary>
        /// Nothing runs after an update, so this step always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }


    }
    
}
