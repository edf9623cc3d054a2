/*
 * Shows and writes a port's output size in bytes. The choices sit in Itemm as a list of even
 * sizes, and the value travels through serial slot commands (Cmd2_72 to read, Cmd2_71 to write) or
 * one-byte TCP commands at address 0x0000. The overrides receive a running success flag. Only the
 * slot and MSlave TCP overrides do work; the plain Master and MSlave ones return false, and the
 * MasterTCP ones return the flag untouched. An update clears Item_Selected, so a save does nothing
 * until the user picks an entry. A list index maps to a size by doubling, and a size maps back by
 * halving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.MasterSlave;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PortOutIolinkSize : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Port OUTPUT IO-Link Size"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                // The slot read runs only when earlier steps succeeded, and its result replaces
                // the flag.
                ret = _doupdateslot();
            }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Returns the incoming flag without sending anything, so a master TCP update neither reads
        /// the size nor turns success into failure.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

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

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds the choices, then reads the size with Cmd2_72 and shows it. Text and
        /// Item_Selected are cleared first, so a failed or short reply leaves the field empty
        /// instead of keeping an old value.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            this.Itemm = new List<string>();
            // Content is unboxed as bool, so IfAdvance must hold a boolean. Only an advanced
            // CCLINKMASTER gets sizes up to 32 bytes (17 entries); every other case stops at 14
            // bytes (8 entries). Entry i always reads (2*i)byte, so index 5 is "10byte".
            if ((Tabs.TAB.machine_type == MasterSlave.MachineTypeManager.MACHINE_TYPES.CCLINKMASTER) && (bool)this.TDIInfo_List.IfAdvance.Content)
            {
                this.Itemm.Add("0byte");
                this.Itemm.Add("2byte");
                this.Itemm.Add("4byte");
                this.Itemm.Add("6byte");
                this.Itemm.Add("8byte");
                this.Itemm.Add("10byte");
                this.Itemm.Add("12byte");
                this.Itemm.Add("14byte");
                this.Itemm.Add("16byte");
                this.Itemm.Add("18byte");
                this.Itemm.Add("20byte");
                this.Itemm.Add("22byte");
                this.Itemm.Add("24byte");
                this.Itemm.Add("26byte");
                this.Itemm.Add("28byte");
                this.Itemm.Add("30byte");
                this.Itemm.Add("32byte");
            }
            else
            {
                this.Itemm.Add("0byte");
                this.Itemm.Add("2byte");
                this.Itemm.Add("4byte");
                this.Itemm.Add("6byte");
                this.Itemm.Add("8byte");
                this.Itemm.Add("10byte");
                this.Itemm.Add("12byte");
                this.Itemm.Add("14byte");
            }
            this.Item_Selected = -1;

            Cmd2_72 cmd = new Cmd2_72();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int preAddress = (int)0x0;
            // Parameter type 0x03 picks this value from Cmd2_72; the other port items here ask
            // Cmd2_70 for types 0x00 to 0x02.
            Byte parameterType = 0x03;
            #endregion
            List<Object> outputDatas = new List<object>();
            ret = cmd._DoCmd(ret,
                   new List<Object>() { channnelID, slotID, preAddress, parameterType },
                   outputDatas);

            if (ret)
            {
                // The reply needs at least three elements, though only the second is shown. Each
                // element is unboxed as a byte, so the command must store byte values.
                if (!(outputDatas.Count < 3))
                {
                    int size = (byte)outputDatas[1];
                    // Halving turns a byte count into a list index: a reply of 10 gives index 5,
                    // "10byte". A size beyond the list, such as 20 with the eight-entry list
                    // (index 10), is shown as "20byte" instead. An odd size rounds down, so 7
                    // shows "6byte".
                    this.Text = (size / 2 < this.Itemm.Count) ? this.Itemm[size / 2] : size + "byte";
                    this.Item_Selected = -1;
                }
            }
            return ret;
        }
        /// <summary>
        /// TCP counterpart of the update. It always offers the 17-entry list up to 32 bytes and
        /// reads one byte with TcpPara03_R_1byte.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            this.Itemm = new List<string>();            
            this.Itemm.Add("0byte");
            this.Itemm.Add("2byte");
            this.Itemm.Add("4byte");
            this.Itemm.Add("6byte");
            this.Itemm.Add("8byte");
            this.Itemm.Add("10byte");
            this.Itemm.Add("12byte");
            this.Itemm.Add("14byte");
            this.Itemm.Add("16byte");
            this.Itemm.Add("18byte");
            this.Itemm.Add("20byte");
            this.Itemm.Add("22byte");
            this.Itemm.Add("24byte");
            this.Itemm.Add("26byte");
            this.Itemm.Add("28byte");
            this.Itemm.Add("30byte");
            this.Itemm.Add("32byte");

            this.Item_Selected = -1;

            TcpPara03_R_1byte cmd = new TcpPara03_R_1byte();
            bool ret = true;
            List<Object> outputDatas = new List<object>();
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte highAddress = (byte)0x00;
            byte lowAddress = (byte)0x00;
            #endregion
            // The first argument packs channel and slot as bytes, with the slot sent one higher
            // than SlotIndex holds; both address bytes are zero.
            ret = cmd._DoCmd(ret,
                   new List<Object>() { new byte[] { (byte)channnelID, (byte)(slotID + 1) }, highAddress, lowAddress },
                   outputDatas);

            if (ret)
            {
                if (!(outputDatas.Count < 1))
                {
                    byte size = (byte)outputDatas[0];
                    // There is no range test on this path, so the reply byte halved must be below
                    // 17: replies 0 to 33 map to an entry.
                    this.Text = this.Itemm[size / 2];
                    this.Item_Selected = -1;
                }
            }
            return ret;
        }

        /// <summary>
        /// Saves by reading first and then writing. It reads the current reply with Cmd2_72 and
        /// writes the chosen size with Cmd2_71, reusing a read element as the Size argument.
        /// Without a selection it returns false before any command is sent.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_72 cmd_read = new Cmd2_72();
            Cmd2_71 cmd_write = new Cmd2_71();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            int preAddress = (int)0x0;
            Byte parameterType = 0x03;
            #endregion

            List<Object> outputDatas = new List<object>();
            if (Item_Selected < 0)
            {
                return false;
            }
            ret = cmd_read._DoCmd(ret,
                   new List<Object>() { channnelID, slotID, preAddress, parameterType },
                   outputDatas);
            if (ret)
            {
                if (!(outputDatas.Count < 3))
                {
                    #region Input Param
                    Byte HighPre = 0x00;
                    Byte parameter_type = (byte)0x03;
                    #endregion
                    // A list index of 5 becomes 10 bytes. Item_Selected is not -1 here; that was
                    // refused before the read.
                    HighPre = (byte)(this.Item_Selected * 2);
                    // The third read element, not the second one shown by the update, is carried
                    // into the write unchanged.
                    Byte Size = (byte)outputDatas[2];

                    // The list is cleared so the write's reply is judged on its own elements, not
                    // on leftovers from the read.
                    outputDatas.Clear();
                    ret = cmd_write._DoCmd(ret,
                           new List<Object>() { channnelID, slotID, preAddress, HighPre, Size, parameter_type },
                           outputDatas);

                    if (ret)
                    {
                        if (!((outputDatas.Count < 1)))
                        {
                            // A write with any reply element clears Text and the selection,
                            // leaving the field empty until the next update reads the new size.
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply shows "--" and keeps the user's choice, so the save can
                    // be repeated without picking again; a failed read does the same below.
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
        /// TCP save writes the doubled selection as one byte with TcpPara03_W_1byte at address
        /// 0x0000, with no read first. Index 16 sends 32.
        /// </summary>
        private bool _dosaveslottcp()
        {            
            TcpPara03_W_1byte cmd = new TcpPara03_W_1byte();
            bool ret = true;
            #region Input Param
            int channnelID = (int)this.TDIInfo_List.Channel.Content;
            int slotID = (int)this.TDIInfo_List.SlotIndex.Content;
            byte highAddress = (byte)0x00;
            byte lowAddress = (byte)0x00;
            byte size = (byte)0x00;
            #endregion

            if (Item_Selected < 0)
            {
                return false;
            }
            size = (byte)(this.Item_Selected * 2);
            List<Object> outputDatas = new List<object>();
            ret = cmd._DoCmd(ret,
                   new List<Object>() { new byte[] { (byte)channnelID, (byte)(slotID + 1) }, highAddress, lowAddress, size },
                   outputDatas);

            if (ret){
                // Success here means an empty reply list; only then are Text and the selection
                // cleared. Any reply element leaves the choice in place.
                if (outputDatas.Count == 0)
                {
                    this.Text = "";
                    this.Item_Selected = -1;
                }
                else{
                    this.Item_Selected = this.Item_Selected;
                }
            }
            return ret;
        }
        /// <summary>
        /// Nothing follows an update for this item, and it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

}
