/*
 * Reads and writes one of three per-slot states (Clear/PD Out valid, Clear/PD Out invalid, Hold)
 * with parameter index 0x0A. It uses the Cmd2_72/Cmd2_71 pair on the slot paths and TcpPara0A
 * read/write commands on the slot master-slave TCP path. The update and save hooks gate on ret and
 * call four private helpers. The non-slot hooks return false, and the slot-master TCP hooks return
 * ret untouched. An update fills Itemm, clears the pick and shows the device value. A save sends
 * the picked list position back, so an entry must be chosen between update and save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// IO-Link typeA only.
    /// Status for slave 
    ///  0: Clear PD Out valid
    ///  1: Clear PD Out invalid 
    ///  2: Hold PD Out
    /// </summary>
    public class TDPI_IOLinkStateforFieldbusIdle : TreeDetailParaItem
    {
        /// <summary>
        /// Fixed label this item reports as its parameter name.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "IO-Link State for Fieldbus Idle";
            }
        }
        #region "UPDATE"
        /// <summary>
        /// Returns false without sending a command, whatever ret is.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Runs the read only when ret arrives true; otherwise false passes straight through.
        /// </summary>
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
        /// Sends nothing and returns ret unchanged, leaving Text as it was.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// Uses the TCP read helper, which addresses the slot as slotindex + 1.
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

        /// <summary>
        /// Both non-TCP slot save paths share _dosaveslot and its read-then-write sequence.
        /// </summary>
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

        /// <summary>
        /// Sends nothing and returns ret unchanged.
        /// </summary>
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
        /// <summary>
        /// Same read helper as _updateSlotMaster.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        #endregion
        #region "for slave only"
        /// <summary>
        /// Clears the view and reads index 0x0A with Cmd2_72, needing at least three reply entries.
        /// With fewer entries Text stays empty but the command's ret is still returned. For
        /// example, buf[1] = 0 shows "Clear/PD Out valid".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";

            // Itemm is rebuilt in value order so a list position equals the state number the save
            // helpers send.
            Itemm = new List<string>();
            Itemm.Add("Clear/PD Out valid");
            Itemm.Add("Clear/PD Out invalid");
            Itemm.Add("Hold");
            // Reset so a later save without a new pick is refused.
            Item_Selected = -1;


            Quabelix.AddCommand.Cmd2_72 cmd = new AddCommand.Cmd2_72();

            bool ret = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int subindex = 0;
            // 0x0A selects this parameter; the Fault item sends 0x09 through the same commands.
            Byte index = 0x0A;

            List<object> buf = new List<object>();
            // Arguments go in the order channel, slot, subindex, index, and the command's result
            // replaces ret.
            ret = cmd._DoCmd(ret, new List<object>() { 
                	channel,
                    slotindex,
                    subindex,
                    index
                     }, buf);
            // Successfully Write frame.
            if (ret)
            {
                //save
                if (buf.Count < 3)
                {
                }
                else
                {
                    // The state value sits in buf[1]; a value above 2 has no entry and shows "--".
                    int buf2 = (byte)buf[1];
                    Text = buf2 < Itemm.Count ? Itemm[buf2] : "--";
                    // The pick stays empty after display, so the user must choose before saving.
                    Item_Selected = -1;
                }//end of if Buf count
            }

            return ret;
        }
        /// <summary>
        /// Reads over TCP with TcpPara0A_R_1byte, addressing the slot as {channel, slotindex + 1}
        /// with two zero index bytes. For example, slot 2 on channel 0 goes out as {0, 3}. One
        /// reply entry is enough.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";

            Itemm = new List<string>();
            Itemm.Add("Clear/PD Out valid");
            Itemm.Add("Clear/PD Out invalid");
            Itemm.Add("Hold");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara0A_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_R_1byte();

            bool ret = true;
            List<object> buf = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            Byte index0 = 0x00;
            Byte index1 = 0x00;


            ret = cmd._DoCmd(ret, new List<object>() { 
                    new Byte[] {(Byte)channel,(Byte)(slotindex+1)},
                    index0,index1
                     }, buf);
            // Successfully Write frame.
            if (ret)
            {
                //save
                if (buf.Count < 1)
                {
                }
                else
                {
                    // The TCP reply carries the state in buf[0]; a value above 2 shows "--".
                    byte y = (byte)buf[0];
                    Text = y < Itemm.Count ? Itemm[(int)y] : "--";
                    // Showing the value does not count as a pick.
                    Item_Selected = -1;
                }//end of if Buf count
            }

            return ret;
        }
        /// <summary>
        /// Performs a read-modify-write. Cmd2_72 reads index 0x0A, and the byte at buftemp[2] is
        /// written back unchanged by Cmd2_71 next to the chosen state. A failed or short read means
        /// no write is sent.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_72 cmd = new AddCommand.Cmd2_72();
            Quabelix.AddCommand.Cmd2_71 cmd71 = new AddCommand.Cmd2_71();

            bool ret = true;
            List<object> buftemp = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int subindex = 0;
            Byte index = 0x0A;
            // Returns before any command when nothing is picked.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected is -1 when nothing is picked; that is refused above, so only a listed
            // state is sent.
            byte targetS0 = (byte)Item_Selected;

            // The read must come first, because its third entry is sent back in the write.
            ret = cmd._DoCmd(ret, new List<object>() { 
                	channel,
                    slotindex,
                    subindex,
                    index
                     }, buftemp);
            // Successfully Write frame.
            if (ret)
            {
                if (buftemp.Count >= 3)
                {
                    // get ini values
                    byte targetS1 = (byte)buftemp[2];

                    // do update
                    List<object> buf = new List<object>();

                    buf.Clear();
                    // Cmd2_71 takes channel, slot, subindex, new state, preserved byte, index. For
                    // example, picking "Clear/PD Out invalid" with buftemp[2] = 3 sends 1, 3,
                    // 0x0A.
                    ret = cmd71._DoCmd(ret, new List<object>() { 
                        channel,
                        slotindex,
                        subindex,
                        targetS0,
                        targetS1,
                        index
                         }, buf);
                    // Successfully Write frame.
                    if (ret)
                    {
                        //save
                        if (buf.Count < 1)
                        {
                        }
                        else
                        {
                            // Any reply entry clears the view and the pick until the next update.
                            Text = "";
                            Item_Selected = -1;
                        }//end of if Buf count
                    }
                }
                else
                {
                    // On a short read reply, "--" is shown, ret stays true and the pick is kept
                    // for another try.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                // On a failed read, ret is false, nothing is written and the pick is kept.
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }
        /// <summary>
        /// Writes Item_Selected as one byte with TcpPara0A_W_1byte to the same {channel, slotindex
        /// + 1} address as the TCP read.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();

            bool ret = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            Byte index1 = 0x00;
            Byte index2 = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            Byte para1 = (byte)Item_Selected;


            // do update
            List<object> buf = new List<object>();

            ret = cmd._DoCmd(ret, new List<object>() { 
                	new Byte[] {(Byte)channel,(Byte)(slotindex+1)},
                    index1,
                    index2,
                    para1
                     }, buf);
            // Successfully Write frame.
            if (ret)
            {
                //save
                if (buf.Count == 0)
                {
                    // An empty reply counts as the accepted write, the reverse of _dosaveslot's
                    // rule.
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    // A non-empty reply keeps the pick and leaves Text unchanged.
                    Item_Selected = Item_Selected;
                }//end of if Buf count
            }

            return ret;
        }
        #endregion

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
