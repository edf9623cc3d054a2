/*
 * Reads and writes the 16-bit counter limit for unit 20 of one slot, over a serial command pair or
 * a TCP parameter pair. Reads put the decoded number into Text; writes take the number typed into
 * TextValue, split it into high and low bytes and send it. Every slot save runs _checkinput first,
 * so no write starts unless TextValue parses as an integer in range, which also guarantees that
 * the later UInt16 conversion succeeds. As in the other items, each override acts only on a true
 * incoming flag, the non-slot overrides return false, and the master TCP slot overrides pass the
 * flag through.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_20CounterLimit : TreeDetailParaItem
    {
        /// <summary>
        /// The label quotes the same 1 to 65000 span that _checkinput enforces, with a k suffix
        /// added.
        /// </summary>
        public override string Collection_Name { get { return "Ch20:Counter Limit Value(1k-65000k)"; } }

        /// <summary>
        /// Returns false regardless of the flag, as _updateMSlave does.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Serial read for the master slot; the MSlave side shares the same helper.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Pass-through: no TCP read is issued, so Text is left as it was.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// TCP read on the MSlave side, through _doupdateslottcp.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }

        /// <summary>
        /// The non-slot saves return false regardless of input.
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Validation comes before the write; an invalid entry returns false, nothing is sent, and
        /// Text and TextValue are left untouched.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        /// <summary>
        /// Identical to the master slot save.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the incoming flag with no write, so a true flag reports success even though
        /// nothing is stored.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// The TCP save also has to pass the 1 to 65000 range check before anything is sent.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serial read for MSlave, using the same helper as the master side.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        // update the display from the memory block 
        private bool _doupdateslot()
        {
            // Clearing both fields first means a failed read leaves the display blank.
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_84 addOMcount = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            // Unit 20 matches the channel named in Collection_Name, and every helper in this class
            // uses it.
            int unit = 20;

            // The reply fills retlist, and ret takes the command's own success result.
            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit }, retlist);
            if (ret)
            {
                Text = "";
                // Three elements are needed because element 0 is skipped and elements 1 and 2 hold
                // the value high byte first; 0xFD and 0xE8 give 64768 + 232 = 65000.
                if (retlist.Count >= 3)
                {
                    int u = ((byte)retlist[1] << 8) +
                             (byte)retlist[2];
                    Text = u.ToString();
                }
                else
                {
                    // A successful but short reply shows a dash pair, while a failed exchange
                    // leaves Text empty instead.
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        // update the display from the memory block 
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            // The TCP read uses a two-byte parameter command with a channel/slot address rather
            // than the serial argument list.
            Quabelix.TCPParameterComand.TcpPara08_R_2byte cPara08 = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte unit = 20;

            byte ipage = 0;

            // The address is channel then slot+1, so slot 0 is sent as 1; unit and page 0 follow.
            ret = cPara08._DoCmd(ret
                    , new List<object> 
                        {  
                            new byte[] {(byte)ch , (byte)(slot+1)} 
                            , (byte)unit 
                            , ipage
                        }
                    , retlist);
            if (ret)
            {
                // Here the value starts at element 0, so 0x03 and 0xE8 give 1000; a reply with
                // fewer than two elements leaves Text blank with no dash.
                if (retlist.Count >= 2)
                {
                    int tmp = ((byte)retlist[0] << 8) +
                                (byte)retlist[1];
                    Text = tmp.ToString();
                }
            }
            return ret;
        }

        // save the value in the displayed text box into the memory block 
        private bool _dosaveslot()
        {
            // This helper relies on _checkinput having passed first, because Convert.ToUInt16
            // throws on non-numeric or oversized text.
            Quabelix.AddCommand.Cmd2_79 addOMcount = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            // Convert.ToUInt16 parses the same text that _checkinput validated, so any accepted
            // value up to 65000 fits.
            int setvalue = Convert.ToUInt16(TextValue);
            // The value is split into two bytes: 1000 (0x03E8) gives valueL 0xE8 and valueH 0x03,
            // and they are sent high byte first.
            byte valueL = (byte)((setvalue & 0x00ff) >> 0);
            byte valueH = (byte)((setvalue & 0xff00) >> 8);


            // The arguments are channel, slot and unit, followed by the two value bytes.
            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit, valueH, valueL }, retlist);
            if (ret)
            {
                // On success Text is cleared, and TextValue is cleared too if the reply has any
                // element; otherwise the typed entry stays.
                Text = "";
                if (retlist.Count >= 1)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        // save the value in the displayed text box into the memory block 
        private bool _dosaveslottcp()
        {
            // The TCP write pairs with the TcpPara08 read above.
            Quabelix.TCPParameterComand.TcpPara08_W_2byte cPara08 = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            byte ipage = 0;

            // Same conversion and byte split as the serial save.
            int setvalue = Convert.ToUInt16(TextValue);
            byte valueL = (byte)((setvalue & 0x00ff) >> 0);
            byte valueH = (byte)((setvalue & 0xff00) >> 8);

            // The address is channel and slot+1, followed by unit, page 0, and the high and low
            // bytes.
            ret = cPara08._DoCmd(ret
                    , new List<object> 
                        {  
                            new byte[] {(byte)ch , (byte)(slot+1)} 
                            , (byte)unit 
                            , ipage
                            , valueH
                            , valueL
                        }
                    , retlist);
            if (ret)
            {
                // Only an empty reply clears both Text and TextValue; a non-empty or failed reply
                // keeps TextValue.
                if (retlist.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        /// <summary>
        /// Accepts only 1 through 65000 (0xFDE8). A non-numeric entry returns false.
        /// </summary>
        private bool _checkinput()
        {
            // ret starts false, so a failed parse or an out-of-range value falls through the empty
            // else and returns false.
            bool ret = false;
            int setvalue;

            // Because of the && order, the range test runs only on a parsed value; 0, negatives
            // and 65001 fail, while 1 and 65000 pass.
            if (int.TryParse(TextValue, out setvalue) && setvalue >= 1 && setvalue <= 0XFDE8)
            {
                ret = true;
            }
            else
            {
            }

            return ret;
        }

        /// <summary>
        /// Returns true and does no post-update work.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
