/*
 * Three tree-detail parameter items read and write a two-state short-circuit detection setting for
 * a slot, shown as Disable or Enable. A non-TCP read sends Cmd2_82, takes bit 7 of the second
 * reply byte as the state, puts the matching text in Text and leaves Item_Selected at -1. A
 * non-TCP save repeats that read, replaces only bit 7 with Item_Selected, and sends the bytes back
 * through Cmd2_77. The RDY and RDX items add a slot-slave TCP path through TcpPara00_R and
 * TcpPara00_W, which carry the state as a whole byte. A save returns false without sending
 * anything while Item_Selected is negative.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Handles the EX600 slot type over the non-TCP hooks. The slot-master and slot-slave update
    /// and save hooks go through _doupdateslot and _dosaveslot. The non-slot master and slave hooks
    /// return false without sending a command.
    /// </summary>
    public class TDPI_ShortCircuitDetectionOutput : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:Short Circuit Detection(OUTPUT)"; }
        }

        /// <summary>
        /// Returns false whatever ret holds, so a non-slot master read always reports failure for
        /// this item.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Runs the device read only while ret is still true. A false from an earlier step passes
        /// through unchanged and the command is skipped.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        #region

        /// <summary>
        /// Like the master hooks, the non-slot slave read and both non-slot saves return false
        /// without contacting the device.
        /// </summary>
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

        /// <summary>
        /// Slot-master and slot-slave saves share _dosaveslot, so both send the same EX600 command
        /// pair.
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

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        #endregion

        #region functions

        /// <summary>
        /// Reads the current state with Cmd2_82 and shows it in Text as Disable or Enable.
        /// Item_Selected stays at -1, so a later save sends nothing until a choice is made. Text
        /// becomes -- when the command fails or returns fewer than three values.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            // Itemm is rebuilt on each read. Its order matters because indexes 0 and 1 are both
            // the display text and the bit value the save writes, so Disable must stay first.
            this.Itemm = new List<string>();
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");

            this.Text = "";
            this.Item_Selected = -1;

            //Cmd_82
            Cmd2_82 CMD_82;
            CMD_82 = new Cmd2_82();
            // The slot type chooses which form of Cmd2_82 is sent. This item uses EX600, while the
            // other two items use EXW1.
            CMD_82.SlotType = Cmd2_82.SlotTypes.EX600;
            bool ret = true;
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            int uiSelect = 0;//0 output
            //now check has ShortCircuit detection
            List<object> adResponseData;
            adResponseData = new List<object>();
            // Arguments go in channel, slot, select order. The command fills adResponseData in
            // place.
            ret = CMD_82._DoCmd(ret, new List<object> { uiChannel, uiSlot, uiSelect }, adResponseData);
            if (ret)
            {
                // A reply with fewer than three values is shown as --, but the method still
                // returns true because ret came from a successful command.
                if (adResponseData.Count >= 3)
                {
                    // Masks bit 7 of the second reply byte and shifts it down to an Itemm index.
                    // For example, 0xC5 gives 1 (Enable) and 0x45 gives 0 (Disable). The first and
                    // third bytes are not read here.
                    int shortstatus = ((((byte)adResponseData[1]) & Convert.ToByte("10000000", 2)) >> 7);
                    if (shortstatus == 0 || shortstatus == 1)
                    {
                        this.Text = this.Itemm[shortstatus];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    this.Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                this.Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        /// <summary>
        /// Writes Item_Selected into bit 7 of the slot's settings byte by read-modify-write.
        /// Cmd2_82 fetches the current bytes, bits 0 to 6 are kept, and Cmd2_77 sends the byte back
        /// with the third reply byte unchanged. A negative Item_Selected, which every read leaves
        /// behind, returns false before any command.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_82 CMD_82;
            CMD_82 = new Cmd2_82();
            CMD_82.SlotType = Cmd2_82.SlotTypes.EX600;
            Cmd2_77 CMD_77;
            CMD_77 = new Cmd2_77();
            bool ret = true;

            List<object> adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            int uiSelect = 0;//0 output
            // This check runs before any command, so no value is written until one has been
            // chosen.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected 0 or 1 is the Itemm index and also the bit value to store.
            byte ucStatus = (byte)Item_Selected;

            #region //Cmd_82
            //now check has ShortCircuit detection
            ret = CMD_82._DoCmd(ret, new List<object> { uiChannel, uiSlot, uiSelect }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count >= 3)
                {
                    byte bits01 = (byte)adResponseData[1];
                    // 0x7F clears bit 7 and keeps the other seven bits, so only the detection flag
                    // changes.
                    byte bits27 = (byte)(bits01 & (byte)0x7f);

                    // Worked example: a read byte of 0xC5 becomes 0x45 after the mask. With
                    // ucStatus 0 the new byte is 0x45; with ucStatus 1 it is 0x45 + (1 << 7) =
                    // 0xC5. Adding is the same as setting the bit because bit 7 was just cleared.
                    byte newbits01 = (byte)(bits27 + (ucStatus << 7));
                    // The third read byte is sent back as it is, so the write leaves that value
                    // unchanged.
                    byte curAmsStatus = (byte)adResponseData[2];

                    List<object> CMD_77Ret = new List<object>();
                    CMD_77Ret.Clear();
                    // Cmd2_77 takes channel, slot, select, the new settings byte and the unchanged
                    // third byte, in that order.
                    ret = CMD_77._DoCmd(ret, new List<object> { uiChannel, uiSlot, uiSelect, newbits01, curAmsStatus }, CMD_77Ret);
                    if (ret)
                    {
                        // A reply with at least one value counts as accepted. Text is cleared and
                        // Item_Selected goes back to -1, so the next read shows the stored state.
                        // A failed write leaves both as they were and returns false.
                        if (CMD_77Ret.Count >= 1)
                        {
                            //now update again
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // When the read reply is short, nothing is written. Text shows -- and the
                    // selection is kept so the save can be retried, and ret stays true.
                    this.Text = "--";
                    this.Item_Selected = Item_Selected;
                }
            }
            else
            {
                // When the read command fails, the selection is kept and false is returned.
                this.Text = "--";
                this.Item_Selected = Item_Selected;
            }
            
            #endregion
            return ret;
        }
        #endregion

        /// <summary>
        /// No extra step follows an update; this always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }

    /// <summary>
    /// Handles the same Disable/Enable setting for the EXW1 slot type and adds a slot-slave TCP
    /// path. The slot-master TCP hooks return ret unchanged without any command, and the non-slot
    /// hooks return false.
    /// </summary>
    public class TDPI_ShortCircuitDetectionOutput_RDY : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:Short Circuit Detection(OUTPUT)"; }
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
                //not matter
            }
            return ret;
        }

        /// <summary>
        /// The TCP slave read goes to _doupdateslottcp, which gets the state as a whole byte rather
        /// than as bit 7.
        /// </summary>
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

        /// <summary>
        /// Both non-TCP slot saves end in _dosaveslot with the EXW1 slot type.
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

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                //not matter
            }
            return ret;
        }

        /// <summary>
        /// The TCP slave save writes the state directly, with no read first.
        /// </summary>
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

        #region functions

        /// <summary>
        /// Same bit-7 read as the EX600 item. Unlike that item, a failed or short Cmd2_82 reply
        /// leaves Text empty rather than --, and the command's result is returned.
        /// </summary>
        private bool _doupdateslot()//Update EX-Wi-FiⅡ Slot From Master
        {
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");

            this.Item_Selected = -1;

            //Cmd_82
            Cmd2_82 CMD_82;
            CMD_82 = new Cmd2_82();
            // EXW1 selects the slot form of Cmd2_82 used by this item and the RDX item. The bit
            // layout decoded below is the same as for EX600.
            CMD_82.SlotType = Cmd2_82.SlotTypes.EXW1;
            bool ret = true;
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            int uiSelect = 0;//0 output
            //now check has ShortCircuit detection
            List<object> adResponseData;
            adResponseData = new List<object>();
            ret = CMD_82._DoCmd(ret, new List<object> { uiChannel, uiSlot, uiSelect }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count >= 3)
                {
                    int shortstatus = ((((byte)adResponseData[1]) & Convert.ToByte("10000000", 2)) >> 7);
                    if (shortstatus == 0 || shortstatus == 1)
                    {
                        this.Text = this.Itemm[shortstatus];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the state over TCP with TcpPara00_R. The address is a two-byte array of channel
        /// and slot + 1, so channel 2 with slot index 3 is sent as {2, 4}. It is followed by 0xFE
        /// for slave and select 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");

            Item_Selected = -1;

            //Cmd_82
            TcpPara00_R CMD_82;
            CMD_82 = new TcpPara00_R();
            bool ret = true;
            List<object> adResponseData;
            adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            ret = CMD_82._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect }, adResponseData);
            if (ret)
            {
                // An empty reply leaves Text empty and still returns true.
                if (adResponseData.Count >= 1)
                {
                    // The first reply byte is the state itself and is used directly as the Itemm
                    // index. Any value other than 0 or 1 shows -- and returns false.
                    byte shortstatus = (byte)(adResponseData[0]);
                    if (shortstatus == 0 || shortstatus == 1)
                    {
                        this.Text = this.Itemm[shortstatus];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same read-modify-write as the EX600 item, with Cmd2_82 sent for the EXW1 slot type;
        /// Cmd2_77 gets the same five arguments.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_82 CMD_82;
            CMD_82 = new Cmd2_82();
            CMD_82.SlotType = Cmd2_82.SlotTypes.EXW1;
            Cmd2_77 CMD_77;
            CMD_77 = new Cmd2_77();
            bool ret = true;


            List<object> adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            int uiSelect = 0;//0 output
            if (Item_Selected < 0)
            {
                return false;
            }
            byte ucStatus = (byte)Item_Selected;

            #region //Cmd_82
            //now check has ShortCircuit detection
            ret = CMD_82._DoCmd(ret, new List<object> { uiChannel, uiSlot, uiSelect }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count >= 3)
                {
                    byte bits01 = (byte)adResponseData[1];
                    byte bits27 = (byte)(bits01 & (byte)0x7f);

                    // Example: with ucStatus 1 and a read byte of 0x12, the byte sent is 0x12 +
                    // 0x80 = 0x92.
                    byte newbits01 = (byte)(bits27 + (ucStatus << 7));
                    byte curAmsStatus = (byte)adResponseData[2];

                    List<object> CMD_77Ret = new List<object>();
                    CMD_77Ret.Clear();
                    ret = CMD_77._DoCmd(ret, new List<object> { uiChannel, uiSlot, uiSelect, newbits01, curAmsStatus }, CMD_77Ret);
                    if (ret)
                    {
                        // A non-empty write reply clears Text and the selection so the next read
                        // reloads the device value.
                        if (CMD_77Ret.Count >= 1)
                        {
                            //now update again
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    this.Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                this.Text = "--";
                this.Item_Selected = Item_Selected;
            }
            
            #endregion
            return ret;
        }

        /// <summary>
        /// Writes the state over TCP as one byte after the same address, slave marker and select as
        /// the read. No read is made first.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara00_W CMD_82;
            CMD_82 = new TcpPara00_W();
            bool ret = true;
            List<object> adResponseData = new List<object>();

            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected 0 or 1 is sent as that byte value. A negative selection has already
            // returned false.
            byte ucStatus = (byte)Item_Selected;

            ret = CMD_82._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect, ucStatus }, adResponseData);
            if (ret)
            {
                // An empty reply counts as accepted: Text and Item_Selected are cleared so the
                // next read shows the device value. A non-empty reply keeps the selection and
                // still returns ret.
                if (adResponseData.Count == 0)
                {
                    this.Text = "";
                    this.Item_Selected = -1;
                }
                else
                {
                    this.Item_Selected = Item_Selected;
                }
            }
            return ret;
        }
        #endregion

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }


    /// <summary>
    /// Handles the item named Power in Collection_Name, and only the slave side does device I/O.
    /// Slot-slave reads and saves use Cmd2_82/Cmd2_77 or the TCP pair. The non-TCP slot-master
    /// hooks and the non-slot slave TCP hooks pass ret through with no command. The slot-master TCP
    /// hooks and all non-slot master hooks return false.
    /// </summary>
    public class TDPI_ShortCircuitDetectionRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Unit:Short Circuit Detection(Power)"; }
        }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Returns ret unchanged without reading, so a non-TCP slot-master update succeeds while
        /// changing nothing.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        #region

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
                //not matter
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
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                //not matter
            }
            return ret;
        }

        /// <summary>
        /// Unlike the non-TCP slot-master hook, this returns false even when ret is true, so a TCP
        /// slot-master read always reports failure.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                //not matter
            }
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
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
                //not matter
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                //not matter
            }
            return false;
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

        #endregion

        #region functions

        /// <summary>
        /// Same bit-7 decode and -- handling as the EX600 item, but Cmd2_82 gets only channel and
        /// slot, with no select value.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");

            this.Text = "";
            this.Item_Selected = -1;

            //Cmd_82
            Cmd2_82 CMD_82;
            CMD_82 = new Cmd2_82();
            CMD_82.SlotType = Cmd2_82.SlotTypes.EXW1;
            bool ret = true;
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            //now check has ShortCircuit detection
            List<object> adResponseData;
            adResponseData = new List<object>();
            ret = CMD_82._DoCmd(ret, new List<object> { uiChannel, uiSlot }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count >= 3)
                {
                    int shortstatus = ((((byte)adResponseData[1]) & Convert.ToByte("10000000", 2)) >> 7);
                    if (shortstatus == 0 || shortstatus == 1)
                    {
                        this.Text = this.Itemm[shortstatus];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    this.Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                this.Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        /// <summary>
        /// Read-modify-write like the other items, except the first Cmd2_82 reply byte is sent back
        /// as Cmd2_77's third argument, as an int, where the others send select 0.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_82 CMD_82;
            CMD_82 = new Cmd2_82();
            CMD_82.SlotType = Cmd2_82.SlotTypes.EXW1;
            Cmd2_77 CMD_77;
            CMD_77 = new Cmd2_77();
            bool ret = true;
            List<object> adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte ucStatus = (byte)Item_Selected;

            #region //Cmd_82
            //now check has ShortCircuit detection
            ret = CMD_82._DoCmd(ret, new List<object> { uiChannel, uiSlot }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count >= 3)
                {
                    // The first reply byte is kept only so the write can send it back in that
                    // third position.
                    byte outsidebyte = (byte)adResponseData[0];
                    byte bits01 = (byte)adResponseData[1];
                    byte bits27 = (byte)(bits01 & (byte)0x7f);

                    byte newbits01 = (byte)(bits27 + (ucStatus << 7));
                    byte curAmsStatus = (byte)adResponseData[2];

                    List<object> CMD_77Ret = new List<object>();
                    CMD_77Ret.Clear();
                    // Arguments are channel, slot, the first read byte, the new settings byte and
                    // the unchanged third read byte.
                    ret = CMD_77._DoCmd(ret, new List<object> { uiChannel, uiSlot, (int)outsidebyte, newbits01, curAmsStatus }, CMD_77Ret);
                    if (ret)
                    {
                        if (CMD_77Ret.Count >= 1)
                        {
                            //now update again
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    this.Text = "--";
                    this.Item_Selected = Item_Selected;
                }
            }
            else
            {
                this.Text = "--";
                this.Item_Selected = Item_Selected;
            }
            
            #endregion
            return ret;
        }

        /// <summary>
        /// Sends the same TcpPara00_R request as the RDY item, including select 0, and decodes the
        /// reply the same way.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.Itemm = new List<string>();
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");

            Item_Selected = -1;

            //Cmd_82
            TcpPara00_R CMD_82;
            CMD_82 = new TcpPara00_R();
            bool ret = true;
            List<object> adResponseData;
            adResponseData = new List<object>();
            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output

            ret = CMD_82._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count >= 1)
                {
                    byte shortstatus = (byte)(adResponseData[0]);
                    if (shortstatus == 0 || shortstatus == 1)
                    {
                        this.Text = this.Itemm[shortstatus];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same TCP write as the RDY item: the two-byte address with slot + 1, then 0xFE, select 0
        /// and the state byte.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara00_W CMD_82;
            CMD_82 = new TcpPara00_W();
            bool ret = true;
            List<object> adResponseData = new List<object>();

            int uiChannel = (int)TDIInfo_List.Channel.Content;
            int uiSlot = (int)TDIInfo_List.SlotIndex.Content;
            byte uiMSlave = 0xFE;//0 master 0xFE slave
            byte uiSelect = (byte)0;//0 output
            if (Item_Selected < 0)
            {
                return false;
            }
            byte ucStatus = (byte)Item_Selected;

            ret = CMD_82._DoCmd(ret,
                new List<object> { new byte[] {(byte)uiChannel, (byte)(uiSlot + 1)},
                                                uiMSlave, uiSelect, ucStatus }, adResponseData);
            if (ret)
            {
                if (adResponseData.Count == 0)
                {
                    this.Text = "";
                    this.Item_Selected = -1;
                }
                else
                {
                    this.Item_Selected = Item_Selected;
                }
            }
            return ret;
        }


        #endregion

        /// <summary>
        /// No extra step follows an update; this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }

}
