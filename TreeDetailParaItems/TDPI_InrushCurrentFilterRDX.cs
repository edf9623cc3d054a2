/*
 * Shows and toggles a slot's inrush current filter, a Disable/Enable choice, over a serial command
 * pair or over TCP. Of the base class's _update and _save overrides, the slot M-slave pair for
 * each transport does the work, four pass ret through unchanged and the rest return false. On
 * serial, the setting is bit 6 of the second of three values in a Cmd2_82 reply. A serial save
 * rewrites that byte with only bit 6 changed before sending the three values through Cmd2_77. On
 * TCP, the whole byte is the setting, read with TcpPara01_R and written with TcpPara01_W.
 */
using System;
using System.Collections.Generic;

using Quabelix.AddCommand;
using Quabelix.DataModule;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_InrushCurrentFilterRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return ("Unit:Inrush Current Filter"); }
        }

        protected override bool _updateMaster(bool ret)
        {
            return (false);
        }

        /// <summary>
        /// Returns ret as given, leaving the device untouched.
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
        /// Runs the serial read only when ret is still true.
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
            // Index 0 is Disable and 1 is Enable, matching the bit value on serial and the byte
            // value on TCP.
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Text = "";
            Item_Selected = -1;

            // Read and save both set EXW1 as the slot type, so they issue the same Cmd2_82
            // request.
            Cmd2_82 cmd = new Cmd2_82();
            cmd.SlotType = Cmd2_82.SlotTypes.EXW1;

            bool ret = true;
            int ichannel = (int)((TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((TDI_Info)TDIInfo_List).SlotIndex.Content;

            List<Object> rr = new List<object>();
            ret = cmd._DoCmd(ret, new List<object>()
            {
                ichannel,islot
            }, rr);
            if (ret)
            {
                if (rr.Count >= 3)
                {
                    // Masks bit 6 (0x40) and shifts it down, so the result can only be 0 or 1;
                    // example: a second value of 0x47 gives 1 (Enable) and 0x07 gives 0 (Disable).
                    int irr = ((byte)rr[1] & Convert.ToByte("01000000", 2)) >> 6;
                    if (irr == 0 || irr == 1)
                    {
                        Text = Itemm[irr];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    // Fewer than three values shows the placeholder, but ret stays true.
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
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara01_R cmd = new Quabelix.TCPParameterComand.TcpPara01_R();
            bool ret = true;

            List<Object> rr = new List<object>();
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            // The slot byte is SlotIndex plus one; channel 3 with slot index 0 goes out as {3, 1}.
            ret = cmd._DoCmd(ret, new List<Object>()
                {
                   new byte[2]{(byte)ichannel,(byte)(islot+1)},dadr,cn,
                }, rr);
            if (ret)
            {
                if (rr.Count >= 1)
                {
                    byte bmode = (byte)rr[0];
                    // Any byte other than 0 or 1 fails the read and shows the placeholder.
                    if (bmode == 0 || bmode == 1)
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
            Cmd2_82 cmd = new Cmd2_82();
            cmd.SlotType = Cmd2_82.SlotTypes.EXW1;
            Cmd2_77 cmd1 = new Cmd2_77();

            bool ret = true;
            List<Object> rr = new List<object>();
            int ichannel = (int)((TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((TDI_Info)TDIInfo_List).SlotIndex.Content;
            // Without a selection, the save fails before any traffic.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte fr_3 = (byte)Item_Selected;

            // Reads the current three values so that the bits and values this item does not edit
            // go back unchanged.
            ret = cmd._DoCmd(ret, new List<object>()
            {  
                ichannel,islot
            }, rr);
            if (ret)
            {
                if (rr.Count >= 3)
                {
                    byte fr_0 = (byte)rr[0];
                    // 0xBF clears bit 6 and keeps the other seven bits of the second value.
                    byte fr_2 = (byte)((byte)rr[1] & 0xBF);
                    // Puts the choice into bit 6, and addition acts as OR because that bit was
                    // just cleared; example: 0x47 with Disable (0) gives 0x07, and 0x07 with
                    // Enable (1) gives 0x47.
                    byte fr_1 = (byte)(fr_2 + (byte)(fr_3 << 6));
                    byte fr_4 = (byte)rr[2];
                    List<Object> rr1 = new List<object>();
                    rr1.Clear();
                    // The first and third values are sent back exactly as read.
                    ret = cmd1._DoCmd(ret, new List<object>()
	                    {
		                    ichannel,islot,(int)fr_0,fr_1,fr_4
	                    }, rr1);
                    if (ret)
                    {
                        // Only a non-empty reply clears Text and the selection; otherwise both
                        // stay while ret reflects the write.
                        if (rr1.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read sends no write, shows the placeholder and keeps the pick, with
                    // ret still true.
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
            Quabelix.TCPParameterComand.TcpPara01_W cmd = new Quabelix.TCPParameterComand.TcpPara01_W();
            bool ret = true;

            List<Object> rr = new List<object>();
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            if (Item_Selected < 0)
            {
                return false;
            }
            // The index goes out unmasked as the whole TCP byte, so 0 or 1 is sent directly.
            byte fr_1 = (byte)Item_Selected;

            ret = cmd._DoCmd(ret, new List<Object>()
                {
                   new byte[2]{(byte)ichannel,(byte)(islot+1)},dadr,cn,fr_1,
                }, rr);
            if (ret)
            {
                // Success with an empty reply clears Text and the selection; a non-empty reply
                // keeps the pick.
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
            // No post-update step; always reports success.
            bool ret = true;
            return (ret);
        }
    }
}
