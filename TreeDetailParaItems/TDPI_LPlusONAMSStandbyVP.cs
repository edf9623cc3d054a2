/*
 * Shows and sets Power ON (0) or Power OFF (1) for a slot, only on the slot master-slave TCP path,
 * with TcpPara11_R_1byte/TcpPara11_W_1byte and index bytes 0xFE, 0x00. Every other update and save
 * hook returns false. A read turns the reply byte into the matching Itemm text and fails for any
 * value other than 0 or 1. A save sends the picked list position and clears the view when the
 * reply is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    ///   0: Power ON 
    ///   1: Power OFF 
    /// </summary>
    public class TDPI_LPlusONAMSStandbyVP : TreeDetailParaItem
    {
        /// <summary>
        /// Fixed label this item reports as its parameter name.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "L+ Power ON AMS Standby/VP";
            }
        }
        #region "UPDATE"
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
        /// Reads only when ret arrives true.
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

        /// <summary>
        /// Saves only when ret arrives true; the pick is checked inside the helper.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds the two-entry list, then reads one byte at {channel, slotindex + 1} with index
        /// bytes 0xFE, 0x00. The Input Data Length item uses the same command with 0x00, 0x00.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";

            // List order equals the device values, so position 0 is "Power ON" both when shown and
            // when written.
            Itemm = new List<string>();
            Itemm.Add("Power ON");
            Itemm.Add("Power OFF");
            Item_Selected = -1;
            Quabelix.TCPParameterComand.TcpPara11_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara11_R_1byte();

            bool ret = true;
            List<object> buf = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            Byte index0 = 0xFE;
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
                    byte buf2 = (byte)buf[0];
                    // Only 0 and 1 have an entry; any other byte shows "--" and makes the read
                    // return false.
                    if (buf2 == 0 || buf2 == 1)
                    {
                        Text = Itemm[(int)buf2];
                        // Showing the value does not count as a pick, so a save still needs a
                        // choice.
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }


                }//end of if Buf count
            }

            return ret;
        }

        /// <summary>
        /// Writes the picked position as one byte to the same address and index bytes as the read.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara11_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara11_W_1byte();

            bool ret = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            Byte index1 = 0xFE;
            Byte index2 = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            // With nothing picked (-1) the save is refused above, so only 0 or 1 is sent.
            Byte para1 = (byte)Item_Selected;


            // do update
            List<object> buf = new List<object>();

            // The payload is the address pair, the two index bytes, then the value byte. For
            // example, picking "Power OFF" on slot 1, channel 0 sends {0, 2}, 0xFE, 0x00, 1.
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
                    // An empty reply counts as the accepted write, clearing the view and the pick.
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
