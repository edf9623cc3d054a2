/*
 * Shows and edits a slot's input hold time as one of four durations, over a serial command pair or
 * over TCP. Of the _update and _save overrides the base class calls, the slot M-slave pair for
 * each transport does the work, four pass ret through unchanged and the rest return false. The
 * serial read takes the third of the three values in a Cmd2_105 reply. The serial save rereads
 * those three values and sends them back through Cmd2_106 with only the third replaced. TCP uses
 * TcpPara03_R_1byte and TcpPara03_W_1byte on a single byte, and each Itemm index equals the value
 * sent or received.
 */
using System;
using System.Collections.Generic;

using Quabelix.AddCommand;
using Quabelix.DataModule;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_InputHoldTimeRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return ("Unit:INPUT Hold Time"); }
        }

        protected override bool _updateMaster(bool ret)
        {
            return (false);
        }

        /// <summary>
        /// Passes ret through without touching the device.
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
        /// Runs the serial read only when the chain has succeeded so far.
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
            Text = "";
            Itemm = new List<string>();
            // Index order is the encoding: 0 is 1.0ms, 1 is 15ms, 2 is 100ms and 3 is 200ms.
            Itemm.Add("1.0ms");
            Itemm.Add("15ms");
            Itemm.Add("100ms");
            Itemm.Add("200ms");
            Text = "";
            // Cleared so a save needs a fresh pick, since the save guard rejects -1.
            Item_Selected = -1;

            Cmd2_105 cmd = new Cmd2_105();
            cmd.SlotType = Cmd2_105.SlotTypes.EXW1;

            bool ret = true;
            int ichannel = (int)((TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((TDI_Info)TDIInfo_List).SlotIndex.Content;

            List<Object> rr = new List<object>();
            // Channel and slot index go out as ints, with no slot offset.
            ret = cmd._DoCmd(ret, new List<object>()
            {
                ichannel,islot
            }, rr);
            if (ret)
            {
                if (rr.Count >= 3)
                {
                    // Hold time is the third value; a reply {a, b, 1} shows 15ms. Any other byte
                    // leaves Text blank and ret true.
                    int irr = (byte)rr[2];
                    if (irr == 0 || irr == 1 || irr == 2 || irr == 3)
                    {
                        Text = Itemm[irr];
                        Item_Selected = -1;
                    }
                }
                else
                {
                    // A reply shorter than three values shows the placeholder without failing.
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }

            return (ret);
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("1.0ms");
            Itemm.Add("15ms");
            Itemm.Add("100ms");
            Itemm.Add("200ms");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara03_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara03_R_1byte();
            bool ret = true;

            List<Object> rr = new List<object>();
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            // The slot byte is SlotIndex plus one, so slot index 2 is sent as 3.
            ret = cmd._DoCmd(ret, new List<Object>()
                {
                   new byte[2]{(byte)ichannel,(byte)(islot+1)},dadr,cn,
                }, rr);
            if (ret)
            {
                if (rr.Count >= 1)
                {
                    byte bmode = (byte)rr[0];
                    // An out-of-range byte fails the read here, unlike the serial path.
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

            // No selection means no command is sent at all.
            if (Item_Selected < 0)
            {
                return false;
            }
            // The selected index is written as the third byte.
            byte fr_2 = (byte)Item_Selected;

            // The read supplies the first two values, which go back unchanged because the Cmd2_106
            // call carries all three values.
            ret = cmd._DoCmd(ret, new List<object>()
            {
                ichannel,islot
            }, rr);
            if (ret)
            {
                if (rr.Count >= 3)
                {
                    byte fr_0 = (byte)rr[0];
                    // The second value is the one the filtering time item edits; example: a read
                    // of {5, 2, 0} with 200ms selected (index 3) sends {5, 2, 3}.
                    byte fr_1 = (byte)rr[1];

                    List<Object> rr1 = new List<object>();
                    rr1.Clear();
                    ret = cmd1._DoCmd(ret, new List<object>()
	                        {
		                        ichannel,islot,fr_0,fr_1,fr_2
	                        }, rr1);
                    if (ret)
                    {
                        // Only a non-empty reply to the write clears Text and the selection.
                        if (rr1.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read sends no write; Text shows the placeholder, the pick is kept
                    // and ret stays true.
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
            Quabelix.TCPParameterComand.TcpPara03_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara03_W_1byte();
            bool ret = true;

            List<Object> rr = new List<object>();
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            // A missing selection fails the save before any request is built.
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
                // An empty reply after success is the accepted case, so Text and the selection are
                // cleared.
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
            // No post-update work; reports success.
            bool ret = true;
            return (ret);
        }
    }
}
