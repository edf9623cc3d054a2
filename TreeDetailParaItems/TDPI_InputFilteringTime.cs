/*
 * Shows and sets one slot's input filtering time as one of four fixed choices, using Cmd2 commands
 * only. The non-TCP slot Master and slot MSlave overrides share one update helper and one save
 * helper. The other non-TCP overrides and the Master TCP overrides return false, while the MSlave
 * TCP overrides pass their flag through unchanged. Updates read the time code with Cmd2_105 set to
 * EX600 slots. Saves read again to get the attribute and index bytes, then write the chosen code
 * with Cmd2_106.
 */
using System.Collections.Generic;
using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 输入滤波时间设定
    /// </summary>
    public class TDPI_InputFilteringTime : Quabelix.TreeDetailParaItems.TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Unit:INPUT Filtering Time";
            }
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
        private bool _doupdateslot()
        {
            this.Text = "";
            // Each list index equals the time code, so code 2 shows "10ms".
            Itemm = new List<string>();
            Itemm.Add("0.1ms");
            Itemm.Add("1.0ms");
            Itemm.Add("10ms");
            Itemm.Add("20ms");

            this.Item_Selected = -1;
            Cmd2_105 cmder = new Cmd2_105();
            // The slot type is set before the call, and the save path sets the same type on its
            // read.
            cmder.SlotType = Cmd2_105.SlotTypes.EX600;
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int nPointNo = 0;
            List<object> outpara = new List<object>();
            ret = cmder._DoCmd(ret, new List<object> { channel, slotno, nPointNo }, outpara);
            if (ret)
            {
                if (outpara.Count >= 3)
                {
                    // The code is the second reply entry. A value outside 0 to 3 leaves Text empty
                    // and the return value true, with no "--".
                    int status = (byte)outpara[1];
                    if (status == (int)0 || status == (int)1 || status == (int)2 || status == (int)3)
                    {
                        this.Text = Itemm[status];
                        this.Item_Selected = -1;
                    }
                }
                else
                {
                    // A reply with fewer than three entries shows "--", and so does a failed
                    // command.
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
        private bool _dosaveslot()
        {
            Cmd2_105 cmder_get = new Cmd2_105();
            cmder_get.SlotType = Cmd2_105.SlotTypes.EX600;
            Cmd2_106 cmder_set = new Cmd2_106();
            bool ret = true;

            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int nPointNo = 0;
            // With nothing selected, the save stops before any command and returns false, so no
            // write is sent for an untouched item.
            if (Item_Selected < 0)
            {
                return false;
            }
            // The selection index is the code written, so choosing "20ms" (index 3) writes 3.
            byte status = (byte)Item_Selected;
            ret = cmder_get._DoCmd(ret, new List<object> { channel, slotno, nPointNo }, outpara);
            if (ret)
            {
                if (outpara.Count >= 3)
                {
                    // attr and index come from the fresh read and are echoed in the write, in the
                    // order attr, logic, index; only the logic byte comes from the selection.
                    byte attr = (byte)outpara[0];
                    byte logic =status;
                    byte index = (byte)outpara[2];
                    List<object> outpara2 = new List<object>();
                    outpara2.Clear();
                    ret = cmder_set._DoCmd(ret, new List<object> { channel, slotno, attr,logic,index }, outpara2);
                    if (ret)
                    {
                        // At least one returned value confirms the write and clears Text and the
                        // selection. An empty reply leaves both unchanged.
                        if (outpara2.Count >= 1)
                        {
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply or a failed read sends no write, shows "--" and keeps the
                    // current selection.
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
        /// No step follows an update, so this always reports true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }


    }
}
