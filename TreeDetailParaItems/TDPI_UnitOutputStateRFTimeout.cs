/*
 * Reads and writes one three-choice setting (Clear, Hold, Individual) for the channel in
 * TDIInfo_List. It can do this over the Cmd2_87 and Cmd2_88 command pair or over the TcpPara04
 * read and write pair. Of the update and save overrides, only the MSlave and MSlaveTCP ones act,
 * and every other one returns false whatever flag it is passed. An update fills Itemm, shows the
 * unit's value as Text and resets Item_Selected to -1. A save sends Item_Selected as the new value
 * and, once the reply is accepted, empties Text and resets the selection until the next update
 * refills them.
 */
using Quabelix.AddCommand;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Controls;
using System.Threading;
using System.Windows;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_UnitOutputStateRFTimeout : TreeDetailParaItem
    {

        #region private method

        public override string Collection_Name
        {
            get
            {
                return "Unit:OUTPUT State for RF Timeout";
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

        /// <summary>
        /// The serial update runs only when the incoming flag is true; a false flag is passed
        /// straight back.
        /// </summary>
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
        /// Itemm is rebuilt on every call so that indices 0, 1 and 2 match the codes the unit
        /// returns.
        /// </summary>
        private Boolean _doupdateremote()
        {
            Itemm = new List<String>();
            Itemm.Add("Clear");
            Itemm.Add("Hold");
            Itemm.Add("Individual");
            this.Text = "";
            this.Item_Selected = -1;
            // Channel.Content has to convert to a byte; a value outside 0 to 255 makes
            // Convert.ToByte throw instead of returning false.
            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte slave = 0x00;
            byte idx = 0x63;
            Cmd2_87 cmd = new Cmd2_87();
            Boolean ret = true;
            List<object> RetList = new List<object>();
            // Channel, slave and index go in this order, and the save path sends the same three
            // values.
            ret = cmd._DoCmd(ret, new List<Object> { ch, slave, idx}, RetList);
            if (ret)
            {
                // The reply needs at least three items, and the setting is the second one; a reply
                // of 1 shows "Hold". With fewer items the text is "--", but the result stays true.
                if (RetList.Count >= 3)
                {
                    int value = (byte)RetList[1];
                    // A code other than 0, 1 or 2 would fall outside Itemm, so it is shown as "--"
                    // and reported as a failure.
                    if (value == 0 || value == 1 || value == 2)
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
        /// This is the TCP form of the update. It addresses the unit by a two-byte array of channel
        /// and slot, followed by index and data-list index.
        /// </summary>
        private Boolean _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Clear");
            Itemm.Add("Hold");
            Itemm.Add("Individual");

            this.Item_Selected = -1;

            TcpPara04_R cmd = new TcpPara04_R();
            Boolean ret = true;
            List<object> RetList = new List<object>();

            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte bid = Convert.ToByte(TDIInfo_List.SlotIndex.Content);
            byte idx = 0xFE;
            byte dlidx = 0x00;

            ret = cmd._DoCmd(ret, new List<Object> { new byte[] { ch, bid }, idx, dlidx }, RetList);
            if (ret)
            {
                // Unlike the serial path, an empty reply leaves Text blank and the result true.
                if (RetList.Count >= 1)
                {
                    byte value = (byte)RetList[0];
                    if (value == 0 || value == 1 || value == 2)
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
        /// Works as a read-modify-write: the current entry is read first so that its third reply
        /// item can be sent back with the new value.
        /// </summary>
        private Boolean _dosaveremote()
        {
            Cmd2_87 getcmd = new Cmd2_87();
            Cmd2_88 cmd = new Cmd2_88();
            Boolean ret = true;
            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte slave = 0x00;
            byte idx = 0x63;
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected is -1 when nothing is chosen; that is refused above.
            byte value = (byte)this.Item_Selected;
            List<object> RetList = new List<object>();

            ret = getcmd._DoCmd(ret, new List<object> { ch, slave, idx }, RetList);
            if (ret)
            {
                if (RetList.Count >= 3)
                {
                    // x carries the third reply item through to Cmd2_88 unchanged. Only the second
                    // position takes the user's choice, so choosing Individual sends 2.
                    byte x = (byte)RetList[2];
                    List<object> rt = new List<object>();
                    rt.Clear();
                    ret = cmd._DoCmd(ret, new List<Object> { ch, slave, idx, (byte)value, x }, rt);
                    // Text and the selection are cleared only when the write returns true with at
                    // least one reply item; otherwise they are left as they were.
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
                    // A short or failed read shows "--" but keeps the selection, so the same
                    // choice can be saved again.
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
        /// Writes the selection in one TCP command with no read first; -1, which means nothing is
        /// chosen, is refused before anything is sent.
        /// </summary>
        private Boolean _dosaveremotetcp()
        {
            TcpPara04_W cmd = new TcpPara04_W();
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
                // Here an empty reply counts as success, the opposite of the serial write. A
                // non-empty reply keeps the selection but still returns true.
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
        /// No work follows an update, so this always reports success.
        /// </summary>
        protected override Boolean _doAfterUpdate()
        {
            Boolean ret = true;

            return ret;
        }

        #endregion
    }

}
