/*
 * Reads and writes one selectable setting, shown as "Clear" or "Hold", through the
 * TreeDetailParaItem update and save hooks. Only the master and master-over-TCP hooks do work:
 * both update hooks call _doupdatebasetcp and both save hooks call _dosavebasetcp, while every
 * slot and slave hook returns false. A read rebuilds Itemm, sets Text from the device reply and
 * resets Item_Selected to -1. A save sends the index held in Item_Selected and resets it when the
 * device confirms. The read and write commands are chosen from Quabelix.Tabs.TAB.machine_type on
 * each call.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 입력 통신에 대한 설정(3)
    /// </summary>
    public class TDPI_UnitInputStateRFTimeout : TreeDetailParaItem
    {
        #region >> _updateMaster
        /// <summary>
        /// Fixed label that this item reports as its collection name.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Unit:INPUT State for RF Timeout";
            }
        }
        /// <summary>
        /// The base read runs only when the incoming ret is true, so a failure earlier in the chain
        /// skips the device call and false is passed on.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdatebasetcp();
            }
            return ret;
        }
        #endregion

        #region >> _updateSlotMaster
        /// <summary>
        /// This item does not handle slot mode, so it returns false whatever ret holds.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateMSlave
        /// <summary>
        /// This item does not handle slave mode, so it returns false whatever ret holds.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateSlotMSlave
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateMasterTCP
        /// <summary>
        /// The master-over-TCP path uses the same base read as the plain master path.
        /// </summary>
        protected override bool _updateMasterTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdatebasetcp();
            }
            return ret;
        }
        #endregion

        #region >> _updateMSlaveTCP
        /// <summary>
        /// Slave-over-TCP and both slot-over-TCP hooks below report failure without any device
        /// call.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateSlotMasterTCP
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateSlotMSlaveTCP
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _saveMaster
        /// <summary>
        /// The selection is written only when ret is true, and the result of _dosavebasetcp becomes
        /// the hook's result.
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosavebasetcp();
            }
            return ret;
        }
        #endregion

        #region >> _saveMSlave
        /// <summary>
        /// Slave and slot saves report failure and send nothing.
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _saveSlotMaster
        protected override bool _saveSlotMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _saveSlotMSlave
        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _saveMasterTCP
        /// <summary>
        /// Same base write as the plain master save.
        /// </summary>
        protected override bool _saveMasterTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosavebasetcp();
            }
            return ret;
        }
        #endregion

        #region >> _saveMSlaveTCP
        protected override bool _saveMSlaveTCP(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _saveSlotMasterTCP
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _saveSlotMSlaveTCP
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _doupdateremote
        /// <summary>
        /// Sends Cmd2_87 with the channel from TDIInfo_List, slot 0 and type byte 99, then maps the
        /// second reply element onto three labels. A value of 0, 1 or 2 shows Clear, Hold or
        /// Individual. Any other value shows "--" and returns false. A reply shorter than three
        /// elements, or a failed command, also shows "--". In the short-reply case ret stays true.
        /// </summary>
        private bool _doupdateremote()
        {
            this.Itemm = new List<String>();
            this.Itemm.Add("Clear");
            this.Itemm.Add("Hold");
            this.Itemm.Add("Individual");

            this.Text = "";
            this.Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_87 ccmd = new Quabelix.AddCommand.Cmd2_87();
            bool ret = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = 0;
            byte type = 99;

            List<Object> rec = new List<object>();
            // The command fills rec with its reply, and rec is read only after ret has been
            // checked.
            ret = ccmd._DoCmd(ret, new List<Object>() { ch, ss, type }, rec);

            if (ret)
            {
                if (rec.Count >= 3)
                {
                    // rec[1] must hold a boxed byte, because unboxing any other boxed type to byte
                    // throws InvalidCastException. The byte is then widened to int for the range
                    // test.
                    int t = (byte)rec[1];
                    if (t == 0 || t == 1 || t == 2)
                    {
                        this.Text = Itemm[t];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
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
        #endregion

        #region >> _doupdateremotetcp
        /// <summary>
        /// Reads through TcpPara04_R, addressed by the channel and slot index cast to one byte
        /// each. For example, channel 1 and slot 3 give the address bytes {1, 3}. A first reply
        /// element of 0 to 2 picks the label. Any other value shows "--" and returns false. An
        /// empty reply with ret true leaves Text as "" and returns true.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            this.Text = "";
            this.Itemm = new List<String>();
            this.Itemm.Add("Clear");
            this.Itemm.Add("Hold");
            this.Itemm.Add("Individual");

            this.Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara04_R ccmd = new Quabelix.TCPParameterComand.TcpPara04_R();

            bool ret = true;

            List<Object> rec = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            byte t1 = 0xFE;
            byte t2 = 0x00;
            ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { (byte)ch, (byte)ss }, t1, t2 }, rec);

            if (ret)
            {
                if (rec.Count >= 1)
                {
                    byte t = (byte)rec[0];
                    if (t == 0 || t == 1 || t == 2)
                    {
                        this.Text = Itemm[t];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }

            return ret;
        }
        #endregion

        #region >> _doupdatebasetcp
        /// <summary>
        /// Resets Itemm to just Clear and Hold, and clears Text and the selection. It then reads
        /// one value with address {0, 0} followed by the bytes 0xFE and 0x00. ETHERCATMASTER uses
        /// TcpPara03_R_1byte, and the EXW EtherNet/IP, PROFINET and DeviceNet master types use
        /// TcpPara02_R.
        /// </summary>
        private bool _doupdatebasetcp()
        {
            this.Text = "";
            this.Itemm = new List<String>();
            this.Itemm.Add("Clear");
            this.Itemm.Add("Hold");                     

            this.Item_Selected = -1;

            bool ret = true;
            List<Object> rec = new List<object>();
            byte t1 = 0xFE, t2 = 0x00;
            if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara03_R_1byte ccmd = new Quabelix.TCPParameterComand.TcpPara03_R_1byte();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2 }, rec);
            }
            else if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara02_R ccmd = new Quabelix.TCPParameterComand.TcpPara02_R();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2 }, rec);
            }
            else
            {

            }
            // For any other machine type no command runs, so rec stays empty and ret stays true.
            // Text then remains "" and the method returns true.
            if (ret)
            {
                if (rec.Count >= 1)
                {
                    // Only 0 and 1 are accepted, matching the two entries in Itemm, so Itemm[t]
                    // never goes past its end. For example, a reply of 1 shows "Hold", while a
                    // reply of 2 shows "--" and returns false.
                    byte t = (byte)rec[0];
                    if (t == 0 || t == 1 )
                    {
                        this.Text = Itemm[t];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }

            return ret;
        }
        #endregion

        #region >> _dosaveremote
        /// <summary>
        /// Reads first with Cmd2_87 (channel, slot 0, type 99) because the write needs the third
        /// element of that reply. Cmd2_88 then receives the channel, slot, type, the new value and
        /// that element as val1. A write that succeeds with at least one reply element clears Text
        /// and the selection. A short read reply or a failed read shows "--" and keeps
        /// Item_Selected.
        /// </summary>
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_87 ccmd1 = new Quabelix.AddCommand.Cmd2_87();
            Quabelix.AddCommand.Cmd2_88 ccmd2 = new Quabelix.AddCommand.Cmd2_88();

            bool ret = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = 0;
            byte type = 99;
            byte val = (byte)(Item_Selected);
            List<Object> rec = new List<object>();
            ret = ccmd1._DoCmd(ret, new List<Object>() { ch, ss, type }, rec);
            if (ret)
            {
                if (rec.Count >= 3)
                {
                    byte val1 = (byte)rec[2];

                    // A separate list keeps the write reply apart from the read reply still held
                    // in rec.
                    List<Object> rec2 = new List<object>(); rec2.Clear();
                    ret = ccmd2._DoCmd(ret, new List<Object>() { ch, ss, type, val, val1 }, rec2);

                    // If the write fails or its reply is empty, Text and the selection are left as
                    // they were.
                    if (ret && rec2.Count >= 1)
                    {
                        this.Text = "";
                        this.Item_Selected = -1;

                    }
                }
                else
                {
                    this.Text = "--";
                    // Assigning Item_Selected to itself keeps the chosen index in place after the
                    // unfinished save.
                    this.Item_Selected = Item_Selected;

                }
            }
            else
            {
                this.Text = "--";
                this.Item_Selected = Item_Selected;
            }
            return ret;
        }
        #endregion

        #region >> _dosaveremotetcp
        /// <summary>
        /// Writes the selected index with TcpPara04_W to the {channel, slot index} address,
        /// followed by 0xFE, 0x00 and the value. Success means a true result with an empty reply,
        /// which clears Text and the selection. A non-empty reply keeps the selection and leaves
        /// Text unchanged.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara04_W ccmd = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ret = true;

            List<Object> rec = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            byte t1 = 0xFE;
            byte t2 = 0x00;
            byte val = (byte)Item_Selected;
            ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { (byte)ch, (byte)ss }, t1, t2, val }, rec);

            if (ret)
            {
                if (rec.Count == 0)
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

        #region >> _dosavebasetcp
        /// <summary>
        /// Writes Item_Selected with the write command that pairs with the read in
        /// _doupdatebasetcp: TcpPara03_W_1byte for ETHERCATMASTER and TcpPara02_W for the three EXW
        /// master types. For example, with Hold chosen, Item_Selected is 1 and the arguments are
        /// {0, 0}, 0xFE, 0x00, 1.
        /// </summary>
        private bool _dosavebasetcp()
        {
            bool ret = true;

            List<Object> rec = new List<object>();
            byte t1 = 0xFE, t2 = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            // An unselected value of -1 is refused above.
            byte val = (byte)Item_Selected;
            if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara03_W_1byte ccmd = new Quabelix.TCPParameterComand.TcpPara03_W_1byte();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2, val }, rec);
            }
            else if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara02_W ccmd = new Quabelix.TCPParameterComand.TcpPara02_W();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2, val }, rec);
            }
            else
            {
                
            }
            // For any other machine type nothing is sent, but ret is still true and rec is empty.
            // The selection is therefore cleared and true is returned.
            if (ret)
            {
                // For these writes an empty reply counts as success. Any reply content keeps the
                // selection for the caller.
                if (rec.Count == 0)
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

        #region >> _doAfterUpdate
        /// <summary>
        /// No work is done after an update, and true is returned so the caller's chain goes on.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
        #endregion 
    }
}
