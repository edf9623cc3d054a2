/*
 * Handles the same Clear, Hold and Individual setting, under the same display name, as the plain
 * RF Timeout item, but with different commands. Only the MSlaveTCP update and save do any work,
 * through TcpPara03_R_1byte and TcpPara03_W_1byte. The MSlave overrides hand their flag back
 * unchanged, and every other override returns false. _doupdateremote and _dosaveremote use Cmd2_85
 * and Cmd2_86, which are keyed by channel and a one-byte index with no slave byte. A TCP update
 * shows the unit's value and clears the selection; a TCP save sends Item_Selected and clears Text
 * when the reply is empty.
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
    public class TDPI_UnitOutputStateRFTimeoutRDY : TreeDetailParaItem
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
        /// Hands back the incoming flag as it is, and no serial command is sent.
        /// </summary>
        protected override Boolean _updateMSlave(Boolean ret)
        {
            if (ret)
            {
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



        /// <summary>
        /// Like the serial update, this sends nothing and returns the flag unchanged.
        /// </summary>
        protected override Boolean _saveMSlave(Boolean ret)
        {
            if (ret)
            {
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
        /// Serial read through Cmd2_85, addressed by channel and index only. The setting is the
        /// second of at least three reply items, so a second item of 0 shows "Clear".
        /// </summary>
        private Boolean _doupdateremote()
        {
            Itemm = new List<String>();
            Itemm.Add("Clear");
            Itemm.Add("Hold");
            Itemm.Add("Individual");
            this.Text = "";
            this.Item_Selected = -1;
            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte idx = 0x01;
            Cmd2_85 cmd = new Cmd2_85();
            Boolean ret = true;
            List<object> RetList = new List<object>();
            ret = cmd._DoCmd(ret, new List<Object> { ch, idx }, RetList);
            if (ret)
            {
                // Fewer than three items shows "--" with a true result, while a code outside 0 to
                // 2 shows "--" with false.
                if (RetList.Count >= 3)
                {
                    int value = (byte)RetList[1];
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
        /// Itemm is rebuilt before the read so the reply code picks the right label. The unit is
        /// addressed by a channel-and-slot byte array plus index and data-list index.
        /// </summary>
        private Boolean _doupdateremotetcp()
        {


            Text = "";
            Itemm = new List<String>();
            Itemm.Add("Clear");
            Itemm.Add("Hold");
            Itemm.Add("Individual");

            this.Item_Selected = -1;

            TcpPara03_R_1byte cmd = new TcpPara03_R_1byte();
            Boolean ret = true;
            List<object> RetList = new List<object>();

            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte bid = Convert.ToByte(TDIInfo_List.SlotIndex.Content);
            byte idx = 0xFE;
            byte dlidx = 0x00;

            ret = cmd._DoCmd(ret, new List<Object> { new byte[] { ch, bid }, idx, dlidx }, RetList);
            if (ret)
            {
                // An empty reply leaves Text blank and the result true; a code above 2 shows "--"
                // and returns false.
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
        /// Reads the entry with Cmd2_85 and writes it with Cmd2_86. The new choice takes the place
        /// of the second item, and the third read item goes back as it was.
        /// </summary>
        private Boolean _dosaveremote()
        {
            Cmd2_85 getcmd = new Cmd2_85();
            Cmd2_86 cmd = new Cmd2_86();
            Boolean ret = true;
            byte ch = System.Convert.ToByte(TDIInfo_List.Channel.Content);
            byte idx = 0x01;
            byte value = (byte)this.Item_Selected;
            List<object> RetList = new List<object>();

            ret = getcmd._DoCmd(ret, new List<object> { ch, idx }, RetList);
            if (ret)
            {
                if (RetList.Count >= 3)
                {
                    // This third item is carried over untouched into the write.
                    byte x = (byte)RetList[2];
                    List<object> rt = new List<object>();
                    rt.Clear();
                    ret = cmd._DoCmd(ret, new List<Object> { ch, idx, (byte)value, x }, rt);
                    // Text and the selection clear only when the write is true with at least one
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
                    // A failed read, or one with too few items, shows "--" and keeps the
                    // selection.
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
        /// A single TCP write of the selection with no read first; -1 means nothing is chosen and
        /// stops here with false.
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
                // An empty reply counts as done and clears Text and the selection. Any reply items
                // keep the selection while still returning true.
                if (RetList.Count == 0)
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
        /// Nothing follows an update, so this always returns true.
        /// </summary>
        protected override Boolean _doAfterUpdate()
        {
            Boolean ret = true;

            return ret;
        }

        #endregion
    }

}
