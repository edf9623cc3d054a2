/*
 * Shows and edits a slot's input filtering time as one of four durations, either over a serial
 * command pair or over TCP. Of the _update and _save overrides the base class calls, the slot
 * M-slave pair for each transport does the work, four pass ret through untouched and the rest
 * return false. Serial reads use Cmd2_105, whose reply holds three values with the filter setting
 * in the second. Serial saves read that record first and write all three values back with
 * Cmd2_106, changing only the second. TCP reads and writes the single value with TcpPara02_R and
 * TcpPara02_W, and in both paths the Itemm index is the value sent or received.
 */
using System;
using System.Collections.Generic;

using Quabelix.AddCommand;
using Quabelix.DataModule;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_InputFilteringTimeRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return ("Unit:INPUT Filtering Time"); }
        }

        protected override bool _updateMaster(bool ret)
        {
            return (false);
        }

        /// <summary>
        /// Returns ret unchanged, so it neither fails the chain nor touches the device.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            return (ret);
        }

        protected override bool _updateMSlave(bool ret)
        {
            return (false);
        }

        protected override bool _saveMaster(bool ret)
        {
            return (false);
        }

        protected override bool _saveMSlave(bool ret)
        {
            return (false);
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            return (ret);
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return (ret);
        }

        /// <summary>
        /// Runs the serial read only when the earlier steps succeeded.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return (ret);
        }
        


        protected override bool _updateMasterTCP(bool ret)
        {
            return (false);
        }

        protected override bool _updateMSlaveTCP(bool ret)
        {
            return (ret);
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return (false);
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return (ret);
        }

        protected override bool _saveMasterTCP(bool ret)
        {
            return (false);
        }

        protected override bool _saveMSlaveTCP(bool ret)
        {
            return (ret);
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return (false);
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return (ret);
        }



        private bool _doupdateslot()
        {
            // List order is the encoding: index 0 is 0.1ms through index 3 is 20ms, and the same
            // index is what a save writes back.
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("0.1ms");
            Itemm.Add("1.0ms");
            Itemm.Add("10ms");
            Itemm.Add("20ms");
            Item_Selected = -1;

            // The save path sets the same EXW1 slot type on its own Cmd2_105, so read and save
            // issue the same request.
            Cmd2_105 cmd = new Cmd2_105();
            cmd.SlotType = Cmd2_105.SlotTypes.EXW1;

            bool ret = true;
            int ichannel = (int)((TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((TDI_Info)TDIInfo_List).SlotIndex.Content;

            List<Object> rr = new List<object>();
            // The serial request takes channel and slot index as plain ints, unlike the TCP path,
            // which sends slot index plus one.
            ret = cmd._DoCmd(ret, new List<object>()
            {
                ichannel,islot
            }, rr);

            if (ret)
            {
                // Fewer than three reply values is shown as the placeholder, though ret stays
                // true.
                if (rr.Count >= 3)
                {
                    // The filtering time is the second of the three values; a reply {a, 2, b}
                    // shows 10ms. A byte above 3 leaves Text empty without failing the read.
                    int irr = (byte)rr[1];
                    if (irr == 0 || irr == 1 || irr == 2 || irr == 3)
                    {
                        Text = Itemm[irr];
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                // A failed command shows the placeholder and passes the failure on.
                Text = "--";
                Item_Selected = -1;
            }

            return (ret);
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("0.1ms");
            Itemm.Add("1.0ms");
            Itemm.Add("10ms");
            Itemm.Add("20ms");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara02_R cmd = new Quabelix.TCPParameterComand.TcpPara02_R();
            bool ret = true;

            List<Object> rr = new List<object>();
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            // Example: channel 1 with slot index 0 goes out as the pair {1, 1}.
            ret = cmd._DoCmd(ret, new List<Object>()
                {
                   new byte[2]{(byte)ichannel,(byte)(islot+1)},dadr,cn,
                }, rr);
            if (ret)
            {
                if (rr.Count >= 1)
                {
                    byte bmode = (byte)rr[0];
                    // Unlike the serial read, an out-of-range TCP byte turns ret false.
                    if (bmode == 0 || bmode == 1 || bmode == 2 || bmode == 3)
                    {
                        Text = Itemm[bmode];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }

            return (ret);
        }

        private bool _dosaveslot()
        {
            Cmd2_105 cmd = new Cmd2_105();
            cmd.SlotType = Cmd2_105.SlotTypes.EXW1;
            Cmd2_106 cmd1 = new Cmd2_106();

            bool ret = true;
            List<Object> rr = new List<object>();
            int ichannel = (int)((TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((TDI_Info)TDIInfo_List).SlotIndex.Content;

            // Checked before any traffic: with no selection, nothing is read or written and the
            // save fails.
            if (Item_Selected < 0)
            {
                return false;
            }
            // The selected index becomes the new second byte.
            byte fr_3 = (byte)Item_Selected;

            // Reads the current three-value record first, so the values this item does not edit
            // can be sent back as they were.
            ret = cmd._DoCmd(ret, new List<object>()
            {
                ichannel,islot
            }, rr);
            if (ret)
            {
                if (rr.Count >= 3)
                {
                    // Example: a read of {5, 0, 7} with 20ms selected (index 3) sends {5, 3, 7}.
                    byte fr_0 = (byte)rr[0];
                    byte fr_1 = fr_3;
                    byte fr_2 = (byte)rr[2];

                    List<Object> rr1 = new List<object>();
                    rr1.Clear();
                    ret = cmd1._DoCmd(ret, new List<object>()
	                        {
		                        ichannel,islot,fr_0,fr_1,fr_2
	                        }, rr1);
                    if (ret)
                    {
                        // Only a non-empty Cmd2_106 reply clears Text and the selection; an empty
                        // reply leaves both as they were while ret carries the command's own
                        // result.
                        if (rr1.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read sends no write; Text shows the placeholder, the chosen index is
                    // kept and ret stays true.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return (ret);
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara02_W cmd = new Quabelix.TCPParameterComand.TcpPara02_W();
            bool ret = true;

            List<Object> rr = new List<object>();
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            // Only a missing selection is rejected here; the index is sent as a single byte.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte fr_1 = (byte)Item_Selected;

            ret = cmd._DoCmd(ret, new List<Object>()
                {
                   new byte[2]{(byte)ichannel,(byte)(islot+1)},dadr,cn,fr_1,
                }, rr);
            if (ret)
            {
                // Success with an empty reply clears Text and the selection, while a non-empty
                // reply keeps the selection.
                if (rr.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return (ret);
        }

        protected override bool _doAfterUpdate()
        {
            // Nothing to do after an update; always succeeds.
            bool ret = true;
            return (ret);
        }
    }
}
