/*
 * Reads and writes a three-way setting, shown as Clear, Hold or Individual, through the
 * TreeDetailParaItem update and save hooks. The master and master-over-TCP hooks use the base read
 * and write, which pick a command from Quabelix.Tabs.TAB.machine_type and use the fixed address
 * {0, 0}. The slave hooks use Cmd2_87 and Cmd2_88 with type byte 98. The slave-over-TCP hooks use
 * TcpPara01_R and TcpPara01_W, addressed by the channel and slot index. Every slot hook returns
 * false. Reads set Text from the reply and reset Item_Selected to -1, while writes send
 * Item_Selected and reset it once the device confirms.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 출력에 대한 설정(2)
    /// </summary>    
    public class TDPI_UnitOutputStateFieldbusFaultIdle : TreeDetailParaItem
    {
        #region >> _updateMaster
        /// <summary>
        /// Fixed label that this item reports as its collection name.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Unit:OUTPUT State Fieldbus FaultIdle";
            }
        }
        /// <summary>
        /// The base read runs only when ret is true; otherwise false passes through with no device
        /// call.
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
        /// Slot mode is not handled by this item, so it returns false whatever ret holds.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateMSlave
        /// <summary>
        /// Slave mode reads through the Cmd2_87 path instead of a TCP parameter command.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }
        #endregion

        #region >> _updateSlotMSlave
        /// <summary>
        /// Slot-slave mode is not handled, so it returns false.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateMasterTCP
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
        /// Slave over TCP reads through _doupdateremotetcp, which is addressed by the tree's
        /// channel and slot index.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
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
        /// The master save goes through the machine-type switch in _dosavebasetcp.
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
        /// The slave save runs the read-then-write pair in _dosaveremote.
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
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
        /// <summary>
        /// The slave-over-TCP save writes with TcpPara01_W to the channel and slot address.
        /// </summary>
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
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
        /// Resets the three labels, Text and the selection before the read, so a failure shows "--"
        /// instead of an old value. Cmd2_87 is sent with the channel, slot 0 and type byte 98. The
        /// reply must have at least three elements, and the second holds the state. For example, a
        /// reply whose second element is 2 shows "Individual". Values outside 0 to 2 show "--" and
        /// return false. A shorter reply shows "--" while ret stays true.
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
            byte type = 98;

            List<Object> rec = new List<object>();
            ret = ccmd._DoCmd(ret, new List<Object>() { ch, ss, type }, rec);

            if (ret)
            {
                if (rec.Count >= 3)
                {
                    // rec[1] has to be a boxed byte for the unboxing cast to succeed. It is then
                    // widened to int for the comparisons.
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
        /// Reads with TcpPara01_R at address {channel, slot index}, each cast to one byte, followed
        /// by 0xFE and 0x00. A first reply element of 0, 1 or 2 selects the label. Any other value
        /// shows "--" and returns false. An empty reply with ret true leaves Text as "" and returns
        /// true.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            this.Text = "";
            this.Itemm = new List<String>();
            this.Itemm.Add("Clear");
            this.Itemm.Add("Hold");
            this.Itemm.Add("Individual");

            this.Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara01_R ccmd = new Quabelix.TCPParameterComand.TcpPara01_R();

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
        /// Uses the fixed address {0, 0} and chooses the read by machine type. ETHERCATMASTER uses
        /// TcpPara02_R, and the three EXW master types use TcpPara01_R. All three labels are loaded
        /// here, so reply values 0 to 2 are accepted.
        /// </summary>
        private bool _doupdatebasetcp()
        {
            this.Text = "";
            this.Itemm = new List<String>();
            this.Itemm.Add("Clear");
            this.Itemm.Add("Hold");
            this.Itemm.Add("Individual");

            this.Item_Selected = -1;

            bool ret = true;
            List<Object> rec = new List<object>();
            byte t1 = 0xFE, t2 = 0x00;
            if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara02_R ccmd = new Quabelix.TCPParameterComand.TcpPara02_R();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2 }, rec);
            }
            else if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara01_R ccmd = new Quabelix.TCPParameterComand.TcpPara01_R();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2 }, rec);
            }
            else
            {

            }
            // For any other machine type no command is sent and rec stays empty. Text therefore
            // stays "" and true is returned.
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

        #region >> _dosaveremote
        /// <summary>
        /// Refuses a negative selection before sending anything. The read comes first because its
        /// third reply element is passed as val1 after the new value in the Cmd2_88 write. Both
        /// commands use type byte 98 and slot 0.
        /// </summary>
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_87 ccmd1 = new Quabelix.AddCommand.Cmd2_87();
            Quabelix.AddCommand.Cmd2_88 ccmd2 = new Quabelix.AddCommand.Cmd2_88();

            bool ret = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = 0;
            byte type = 98;
            if (Item_Selected < 0)
            {
                return false;
            }
            // A value of -1, meaning nothing selected, is refused above.
            byte val = (byte)(Item_Selected);
            List<Object> rec = new List<object>();
            ret = ccmd1._DoCmd(ret, new List<Object>() { ch, ss, type }, rec);
            if (ret)
            {
                if (rec.Count >= 3)
                {
                    byte val1 = (byte)rec[2];

                    // A fresh list keeps the write reply separate from the read reply in rec.
                    List<Object> rec2 = new List<object>(); rec2.Clear();
                    ret = ccmd2._DoCmd(ret, new List<Object>() { ch, ss, type, val, val1 }, rec2);

                    // This write counts as confirmed when it succeeds with at least one reply
                    // element. The TCP writes below instead treat an empty reply as success.
                    if (ret && rec2.Count >= 1)
                    {
                        this.Text = "";
                        this.Item_Selected = -1;
                    }
                }
                else
                {
                    // When the read reply is too short, the chosen index is kept and "--" is
                    // shown.
                    this.Text = "--";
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
        /// Writes with TcpPara01_W to {channel, slot index}, followed by 0xFE, 0x00 and the
        /// selected index. A negative selection returns false before anything is sent. A true
        /// result with an empty reply clears Text and the selection, while a non-empty reply keeps
        /// the selection.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara01_W ccmd = new Quabelix.TCPParameterComand.TcpPara01_W();
            bool ret = true;

            List<Object> rec = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            byte t1 = 0xFE;
            byte t2 = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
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
        /// Mirrors _doupdatebasetcp with the write commands: TcpPara02_W for ETHERCATMASTER and
        /// TcpPara01_W for the three EXW master types. For example, choosing Individual gives
        /// Item_Selected 2 and the arguments {0, 0}, 0xFE, 0x00, 2.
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
            byte val = (byte)Item_Selected;
            if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara02_W ccmd = new Quabelix.TCPParameterComand.TcpPara02_W();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2, val }, rec);
            }
            else if (Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER
                || Quabelix.Tabs.TAB.machine_type == Quabelix.MasterSlave.MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER)
            {
                Quabelix.TCPParameterComand.TcpPara01_W ccmd = new Quabelix.TCPParameterComand.TcpPara01_W();
                ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { 0, 0 }, t1, t2, val }, rec);
            }
            else
            {
                
            }
            // For any other machine type nothing is sent, yet ret is true and rec is empty. The
            // selection is therefore cleared and true is returned.
            if (ret)
            {
                // An empty reply counts as success for these writes. A non-empty reply keeps the
                // chosen index.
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
        /// No work is done after an update, and true is returned so the caller continues.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
        #endregion 
    }
}
