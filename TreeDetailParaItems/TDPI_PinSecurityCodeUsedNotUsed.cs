/*
 * Shows and sets whether a slot's security code is in use, as the two-entry choice
 * "Unused"/"Used", over TCP commands TcpPara0B_R_1byte and TcpPara0B_W_1byte. Only the slot MSlave
 * TCP update and save paths act; the rest return false. A read rebuilds the choice list, clears
 * the selection and maps the single reply byte to a label. A save sends the selected index as that
 * byte, so 0 means unused and 1 means used. Every read resets Item_Selected to -1, so a save needs
 * a selection made after the last read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PinSecurityCodeUsedNotUsed : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Pin(Security Code Used/Not Used)";
            }
        }

        #region _updateXX

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlaveTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// A false flag is passed straight back; only a true flag leads to a device read.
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

        #region _saveXX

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
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlaveTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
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

        #endregion

        private bool _doupdateslottcp()
        {
            Text = "";
            // The list is rebuilt on every read, and its index order is the byte encoding that
            // _dosaveslottcp also relies on.
            Itemm = new List<string>();
            Itemm.Add("Unused");
            Itemm.Add("Used");

            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara0B_R_1byte TCPCmd = new Quabelix.TCPParameterComand.TcpPara0B_R_1byte();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0xfe;      //平台
            byte tcppara = 0;

            // The address is the channel and SlotIndex plus one, followed by the 0xfe selector and
            // parameter 0.
            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara }, ReadVal);

            if (ISOk)
            {
                // An empty reply keeps Text empty and still returns the command's result.
                if (!(ReadVal.Count < 1))
                {
                    byte idx = (byte)ReadVal[0];
                    // Byte 0 shows "Unused" and byte 1 shows "Used". Any other value turns a
                    // successful command into a false result and shows "--".
                    if (idx == 0 || idx == 1)
                    {
                        Text = Itemm[idx];
                        // The selection is reset even on success, so the displayed value is never
                        // also a pending selection.
                        Item_Selected = -1;
                    }
                    else
                    {
                        ISOk = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }

            return ISOk;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara0B_W_1byte TCPCmd = new Quabelix.TCPParameterComand.TcpPara0B_W_1byte();
            bool ISOk = true;

            List<object> WriteVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0xfe;      //平台
            byte tcppara = 0;
            // With nothing selected (-1) no value is sent.
            if (Item_Selected != 0 && Item_Selected != 1)
            {
                return false;
            }
            // Only 0 or 1 reaches this cast, so the byte written is exactly the chosen list index.
            byte val = (byte)Item_Selected;

            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara, val }, WriteVal);

            if (ISOk)
            {
                // An empty reply list clears the text and the selection; a non-empty reply keeps
                // the selection.
                if (WriteVal.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return ISOk;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
