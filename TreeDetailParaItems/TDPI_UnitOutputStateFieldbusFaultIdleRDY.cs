/*
 * Handles a Clear, Hold or Individual setting whose only device reads and writes go through the
 * slave-over-TCP hooks. These use TcpPara02_R and TcpPara02_W, addressed by the tree's channel and
 * slot index. The plain slave hooks return the incoming ret without any device call, and every
 * master and slot hook returns false. The read sets Text from the reply and resets Item_Selected
 * to -1. The write sends Item_Selected and resets it when the reply is empty.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_UnitOutputStateFieldbusFaultIdleRDY : TreeDetailParaItem
    {
        #region >> _updateMaster
        /// <summary>
        /// Returns the same label text as TDPI_UnitOutputStateFieldbusFaultIdle, so both items
        /// report one collection name.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Unit:OUTPUT State Fieldbus FaultIdle";
            }
        }
        /// <summary>
        /// Master mode is not served by this item, so it returns false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateSlotMaster
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateMSlave
        /// <summary>
        /// Passes ret through unchanged with no device call, so true stays true and Text and Itemm
        /// are not touched.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
            }
            return ret;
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
        /// Master over TCP is not served either, so it returns false.
        /// </summary>
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _updateMSlaveTCP
        /// <summary>
        /// The only update hook that reads from the device. It runs the TcpPara02_R read when ret
        /// is true.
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
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        #endregion

        #region >> _saveMSlave
        /// <summary>
        /// The slave save also reports the incoming ret without sending anything.
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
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
            return false;
        }
        #endregion

        #region >> _saveMSlaveTCP
        /// <summary>
        /// The only save hook that writes to the device. It runs the TcpPara02_W write when ret is
        /// true.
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
        /// Sends Cmd2_87 with the channel, slot 0 and type byte 98, and needs at least three reply
        /// elements. The second element, 0 to 2, picks Clear, Hold or Individual. Any other value
        /// shows "--" and returns false. A short reply or a failed command shows "--".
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
                    // The unboxing cast requires rec[1] to be a boxed byte. Any other boxed type
                    // throws InvalidCastException.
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
        /// Reads with TcpPara02_R at {channel, slot index}, followed by 0xFE and 0x00. For example,
        /// channel 2 and slot 0 give {2, 0}, and a first reply element of 1 shows "Hold". A value
        /// above 2 shows "--" and returns false.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            this.Text = "";
            this.Itemm = new List<String>();
            this.Itemm.Add("Clear");
            this.Itemm.Add("Hold");
            this.Itemm.Add("Individual");

            this.Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara02_R ccmd = new Quabelix.TCPParameterComand.TcpPara02_R();

            bool ret = true;

            List<Object> rec = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            byte t1 = 0xFE;
            byte t2 = 0x00;
            ret = ccmd._DoCmd(ret, new List<Object>() { new byte[2] { (byte)ch, (byte)ss }, t1, t2 }, rec);

            if (ret)
            {
                // An empty reply with ret true leaves Text as "" and still returns true.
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
        /// Reads with Cmd2_87 first, because its third reply element is passed as val1 in the
        /// Cmd2_88 write after the new value. A successful write with at least one reply element
        /// clears Text and the selection. A short read reply or a failed read shows "--" and keeps
        /// the selection.
        /// </summary>
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_87 ccmd1 = new Quabelix.AddCommand.Cmd2_87();
            Quabelix.AddCommand.Cmd2_88 ccmd2 = new Quabelix.AddCommand.Cmd2_88();

            bool ret = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = 0;
            byte type = 98;
            byte val = (byte)(Item_Selected);
            List<Object> rec = new List<object>();
            ret = ccmd1._DoCmd(ret, new List<Object>() { ch, ss, type }, rec);
            if (ret)
            {
                if (rec.Count >= 3)
                {
                    byte val1 = (byte)rec[2];

                    // A separate reply list keeps the write result apart from the read reply in
                    // rec.
                    List<Object> rec2 = new List<object>(); rec2.Clear();
                    ret = ccmd2._DoCmd(ret, new List<Object>() { ch, ss, type, val, val1 }, rec2);

                    if (ret && rec2.Count >= 1)
                    {
                        this.Text = "";
                        this.Item_Selected = -1;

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
            return ret;
        }
        #endregion

        #region >> _dosaveremotetcp
        /// <summary>
        /// Writes the selected index with TcpPara02_W to {channel, slot index}, followed by 0xFE
        /// and 0x00. A negative selection returns false before any command is built into a request.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara02_W ccmd = new Quabelix.TCPParameterComand.TcpPara02_W();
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
                // A true result with an empty reply counts as success and clears Text and the
                // selection. Otherwise the chosen index is kept.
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
        /// No work is done after an update, and true is returned.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
        #endregion  
    }
}
