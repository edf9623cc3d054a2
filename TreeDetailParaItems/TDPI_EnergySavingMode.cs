/*
 * Shows and edits a slot's energy saving mode as one of four named entries, over the TCP path
 * only. The base class calls the _update and _save overrides, and every one returns false except
 * the slot M-slave TCP pair. That pair hands off to _doupdateslottcp and _dosaveslottcp when the
 * incoming ret is true. The read fills Itemm with the four names, sends a TcpPara0A_R_1byte
 * request and maps the reply byte to Text. The write sends the chosen Item_Selected index through
 * TcpPara0A_W_1byte. The Itemm index and the byte exchanged with the device are the same number,
 * so the list order has to match the device's encoding.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_EnergySavingMode : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return ("Energy Saving Mode"); }
        }

        protected override bool _updateMaster(bool ret)
        {
            return (false);
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return (false);
        }

        protected override bool _updateMSlave(bool ret)
        {
            return (false);
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            return (false);
        }

        protected override bool _updateMasterTCP(bool ret)
        {
            return (false);
        }

        protected override bool _updateMSlaveTCP(bool ret)
        {
            return (false);
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return (false);
        }

        /// <summary>
        /// Chains on the caller's result: a false ret skips the device read and is returned
        /// unchanged.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return (ret);
        }

        protected override bool _saveMaster(bool ret)
        {
            return (false);
        }

        protected override bool _saveMSlave(bool ret)
        {
            return (false);
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            return (false);
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return (false);
        }

        protected override bool _saveMasterTCP(bool ret)
        {
            return (false);
        }

        protected override bool _saveMSlaveTCP(bool ret)
        {
            return (false);
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return (false);
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return (ret);
        }

        private bool _doupdateslottcp()
        {
            // Resets the display and rebuilds the choices; list positions 0 to 3 are the mode
            // bytes themselves, so reordering the list changes what is read and written.
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("AMS");
            Itemm.Add("Operation");
            Itemm.Add("Standby");
            Itemm.Add("Isolation");
            Item_Selected = -1;


            Quabelix.TCPParameterComand.TcpPara0A_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_R_1byte();
            bool ret = true;

            List<Object> rr = new List<object>();
            // Channel and slot come from the item's TDI_Info; the cast throws InvalidCastException
            // if TDIInfo_List holds another type.
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            // The address pair is channel, then slot index plus one: channel 2 with slot index 3
            // goes out as {2, 4}.
            ret = cmd._DoCmd(ret, new List<Object>()
                {
                   new byte[2]{(byte)ichannel,(byte)(islot+1)},dadr,cn,
                }, rr);
            if (ret)
            {
                // An empty reply with ret true leaves Text empty, and the call still reports
                // success.
                if (rr.Count >= 1)
                {
                    byte bmode = (byte)rr[0];
                    // Example: a reply byte of 2 shows Standby; a byte above 3 has no entry, so
                    // the read fails and Text shows the placeholder.
                    if (bmode == 0 || bmode == 1 || bmode == 2 || bmode == 3)
                    {
                        Text = Itemm[bmode];
                        // Selection is cleared after every read, so a later save sees -1 and sends
                        // nothing until a new entry is picked.
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }

            return (ret);
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;

            List<Object> rr = new List<object>();
            int ichannel = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).Channel.Content;
            int islot = (int)((Quabelix.DataModule.TDI_Info)TDIInfo_List).SlotIndex.Content;

            byte dadr = 0xFE;
            byte cn = 0;

            // Rejects both no selection (-1) and any index past the four modes before a command is
            // built, returning false without contacting the device.
            if (Item_Selected < 0 || Item_Selected > 3)
            {
                return (false);
            }
            byte fr_1 = (byte)Item_Selected;

            ret = cmd._DoCmd(ret, new List<Object>()
                {
                   new byte[2]{(byte)ichannel,(byte)(islot+1)},dadr,cn,fr_1,
                }, rr);
            if (ret)
            {
                // An empty reply after a successful command counts as the accepted write: Text is
                // blanked and the selection cleared.
                if (rr.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }
            return (ret);
        }

        protected override bool _doAfterUpdate()
        {
            // No follow-up work after an update; it always reports success.
            bool ret = true;
            return (ret);
        }
    }
}
