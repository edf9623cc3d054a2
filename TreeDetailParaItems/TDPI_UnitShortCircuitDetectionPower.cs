/*
 * Shows and sets an on/off setting (Disable, Enable) using the same serial layout as the L+,C/Q
 * item. Cmd2_87 reads a byte whose bit 7 holds the setting, and Cmd2_88 writes it back with that
 * bit replaced. Over TCP it uses TcpPara03_R_1byte and TcpPara03_W_1byte, where the setting is a
 * whole byte. Only the MSlave and MSlaveTCP update and save overrides act, and the rest return
 * false. An update resets Item_Selected to -1 and shows the current label. A save uses
 * Item_Selected as the new value and clears Text and the selection once the reply is accepted.
 */
using Quabelix.AddCommand;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Controls;
using System.Windows;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_UnitShortCircuitDetectionPower : TreeDetailParaItem
    {

        #region private method

        public override string Collection_Name
        {
            get
            {
                return "Unit:Short Circuit Detection(Power)";
            }
        }

        protected override Boolean _updateMaster(Boolean ret)
        {
            return false;
        }

        protected override Boolean _updateSlotMaster(Boolean ret)
        {
            return false;
        }

        protected override Boolean _updateMSlave(Boolean ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }

        protected override Boolean _updateSlotMSlave(Boolean ret)
        {
            return false;
        }

        protected override Boolean _updateMasterTCP(Boolean ret)
        {
            return false;
        }

        protected override Boolean _updateMSlaveTCP(Boolean ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }

        protected override Boolean _updateSlotMasterTCP(Boolean ret)
        {
            return false;
        }

        protected override Boolean _updateSlotMSlaveTCP(Boolean ret)
        {
            return false;
        }

        protected override Boolean _saveMaster(Boolean ret)
        {
            return false;
        }



        protected override Boolean _saveMSlave(Boolean ret)
        {
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
        }


        protected override Boolean _saveSlotMaster(Boolean ret)
        {
            return false;
        }

        protected override Boolean _saveSlotMSlave(Boolean ret)
        {
            return false;
        }

        protected override Boolean _saveMasterTCP(Boolean ret)
        {
            return false;
        }



        protected override Boolean _saveMSlaveTCP(Boolean ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }


        protected override Boolean _saveSlotMasterTCP(Boolean ret)
        {
            return false;
        }

        protected override Boolean _saveSlotMSlaveTCP(Boolean ret)
        {
            return false;
        }

        /// <summary>
        /// Uses the same command, index and bit as the serial path of the L+,C/Q item.
        /// </summary>
        private Boolean _doupdateremote()
        {
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            this.Text = "";
            this.Item_Selected = -1;
            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte slave = 0x00;
            byte idx = 0x61;
            Cmd2_87 cmd = new Cmd2_87();
            Boolean ret = true;
            List<object> RetList = new List<object>();
            ret = cmd._DoCmd(ret, new List<Object> { ch, slave, idx}, RetList);
            if (ret)
            {
                // With fewer than three reply items, "--" is shown and the result stays true.
                if (RetList.Count >= 3)
                {
                    /*　R 
                       0(Disable)
                       1(Enable)
                     */
                         byte byte_value = (byte)RetList[1];
                         // Isolates bit 7 of the second reply item: 0x7F (127) masks to 0 and
                         // shows "Disable", while 0x80 (128) shifts to 1 and shows "Enable".
                         int value = ((byte_value & Convert.ToByte("10000000", 2)) >> 7);
                        if (value == 0 || value == 1)
                        {
                            this.Text = Itemm[value];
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
        /// <summary>
        /// Over TCP the whole reply byte is the setting. Values other than 0 or 1 show "--" and
        /// fail, and an empty reply leaves Text blank while returning true.
        /// </summary>
        private Boolean _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            this.Item_Selected = -1;

            TcpPara03_R_1byte cmd = new TcpPara03_R_1byte();
            Boolean ret = true;
            List<object> RetList = new List<object>();

            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte bid = Convert.ToByte(TDIInfo_List.SlotIndex.Content);
            byte idx = 0xFE;
            byte dlidx = 0x00;

            // The unit is named by a channel-and-slot byte array, followed by index and data-list
            // index.
            ret = cmd._DoCmd(ret, new List<Object> { new byte[] { ch, bid }, idx, dlidx }, RetList);
            if (ret)
            {
                if (RetList.Count >= 1)
                {
                    byte value = (byte)RetList[0];
                    if (value == 0 || value == 1)
                    {
                        this.Text = Itemm[value];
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
        /// <summary>
        /// Reads the live byte before writing so that the seven bits this item does not handle are
        /// written back as they were.
        /// </summary>
        private Boolean _dosaveremote()
        {
            Cmd2_87 getcmd = new Cmd2_87();
            Cmd2_88 cmd = new Cmd2_88();
            Boolean ret = true;
            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte slave = 0x00;
            byte idx = 0x61;
            if (Item_Selected < 0)
            {
                return false;
            }
            // No selection (-1) is refused above.
            byte value = (byte)this.Item_Selected;
            List<object> RetList = new List<object>();

            ret = getcmd._DoCmd(ret, new List<object> { ch, slave, idx }, RetList);
            if (ret)
            {
                if (RetList.Count >= 3)
                {
                    // Keeps bits 0 to 6 and puts the choice into bit 7. If the read gives 0x7F,
                    // Disable writes 0x7F and Enable writes 0x7F + 0x80 = 0xFF.
                    byte x = (byte)((byte)RetList[1] & 0x7F);
                    byte set_value = (byte)(x+(value<<7));
                    // The third read item is passed to Cmd2_88 unchanged.
                    byte x1 = (byte)RetList[2];
                    List<object> rt = new List<object>();
                    rt.Clear();
                    ret = cmd._DoCmd(ret, new List<Object> { ch, slave, idx, set_value, x1 }, rt);
                    // The display and selection are cleared only on a true write with at least one
                    // reply item.
                    if (ret)
                    {
                        if (rt.Count >= 1)
                        {
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // If the read fails or is short, "--" is shown and the selection is kept for
                    // another save.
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
        /// The TCP write sends the choice as a whole byte with no read first; -1, meaning no
        /// choice, returns false without sending.
        /// </summary>
        private Boolean _dosaveremotetcp()
        {
            TcpPara03_W_1byte cmd = new TcpPara03_W_1byte();
            Boolean ret = true;
            List<object> RetList = new List<object>();

            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte bid = Convert.ToByte(TDIInfo_List.SlotIndex.Content);
            byte idx = 0xFE;
            byte dlidx = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte value = (byte)this.Item_Selected;
            ret = cmd._DoCmd(ret, new List<Object> { new byte[] { ch, bid }, idx, dlidx, value }, RetList);
            if (ret)
            {
                // An empty reply is taken as done. Reply items keep the selection, but the method
                // still returns true.
                if(RetList.Count == 0)
                {
                    this.Text = "";
                    this.Item_Selected = -1;
                }
                else
                {
                    this.Item_Selected = this.Item_Selected;
                }
            }
            return ret;
        }

        #endregion

        #region Virtual Method

        /// <summary>
        /// Nothing runs after an update, so this always returns true.
        /// </summary>
        protected override Boolean _doAfterUpdate()
        {
            Boolean ret = true;

            return ret;
        }

        #endregion
    }

}
