/*
 * Reads and writes the channel-20 counter limit of one slot. It uses the same serial commands,
 * byte layout and 1 to 65000 check as TDPI_20CounterLimit, but a different TCP parameter pair on
 * the MSlave TCP path. Reads decode two bytes into Text; slot saves validate TextValue with
 * _checkinput, split it into high and low bytes and send it. Each override acts only when its
 * incoming flag is true and returns the helper's outcome, the non-slot overrides return false, and
 * the master TCP slot overrides return the flag unchanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_20CounterLimitRDX : TreeDetailParaItem
    {
        /// <summary>
        /// Carries the same label text as TDPI_20CounterLimit.
        /// </summary>
        public override string Collection_Name { get { return "Ch20:Counter Limit Value(1k-65000k)"; } }

        /// <summary>
        /// Whatever the flag, the result is false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            // RDX is a read only Data so it can not be seleted on the MASTER
            return false;
        }

        /// <summary>
        /// Serial slot read, shared with the MSlave side.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Returns false regardless of the flag.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Pass-through with no TCP read; Text is not touched.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// The only update override that uses TCP, through the TcpPara02 read.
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
        /// The non-slot saves return false for any input.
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
        /// Runs _checkinput before the serial write, so Convert.ToUInt16 in _dosaveslot only ever
        /// sees a valid 1 to 65000 value; a rejected entry leaves both fields as they were.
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
        /// Same sequence as the master slot save.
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
        /// Returns the flag unchanged without writing.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// The range check runs before the TCP write, as on the serial path.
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
        /// MSlave serial read, identical to the master side.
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
            // Blanking both fields first means a failed command leaves nothing stale on screen.
            Text = "";
            TextValue = "";

            // Same serial read command and unit as TDPI_20CounterLimit.
            Quabelix.AddCommand.Cmd2_84 addOMcount = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            // retlist receives the reply, and ret becomes the command's result.
            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit }, retlist);
            if (ret)
            {
                Text = "";
                // Element 0 is not part of the value; elements 1 and 2 are the high and low bytes,
                // so 0x00 and 0x64 give 100.
                if (retlist.Count >= 3)
                {
                    int u = ((byte)retlist[1] << 8) +
                             (byte)retlist[2];
                    Text = u.ToString();
                }
                else
                {
                    // Success with fewer than three elements shows a dash pair, while failure
                    // leaves Text empty.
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

            // TcpPara02 replaces the TcpPara08 read used by TDPI_20CounterLimit; the argument
            // shape is unchanged.
            Quabelix.TCPParameterComand.TcpPara02_R_2byte cPara02 = new Quabelix.TCPParameterComand.TcpPara02_R_2byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte unit = 20;

            byte ipage = 0;

            // The address pair is channel and slot+1, so slot 2 is sent as 3, and each cast keeps
            // only the low byte.
            ret = cPara02._DoCmd(ret
                    , new List<object> 
                        {  
                            new byte[] {(byte)ch , (byte)(slot+1)} 
                            , (byte)unit 
                            , ipage
                        }
                    , retlist);
            if (ret)
            {
                // In the TCP reply the value begins at element 0; with fewer than two elements,
                // Text stays blank with no dash.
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
            // Requires a TextValue that _checkinput has accepted, because Convert.ToUInt16 throws
            // on non-numeric text or values above 65535.
            Quabelix.AddCommand.Cmd2_79 addOMcount = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            int setvalue = Convert.ToUInt16(TextValue);
            // 65000 (0xFDE8) splits into valueH 0xFD and valueL 0xE8, which are sent high byte
            // first.
            byte valueL = (byte)((setvalue & 0x00ff) >> 0);
            byte valueH = (byte)((setvalue & 0xff00) >> 8);


            // The arguments are channel, slot, unit, high byte and low byte.
            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit, valueH,valueL }, retlist);
            if (ret)
            {
                // Text is cleared on success; TextValue is cleared only if the reply is non-empty,
                // and otherwise keeps the typed number.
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
            // The TCP write pairs with the TcpPara02 read above.
            Quabelix.TCPParameterComand.TcpPara02_W_2byte cPara02 = new Quabelix.TCPParameterComand.TcpPara02_W_2byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            byte ipage = 0;

            // Same UInt16 conversion and byte split as the serial write.
            int setvalue = Convert.ToUInt16(TextValue);
            byte valueL = (byte)((setvalue & 0x00ff) >> 0);
            byte valueH = (byte)((setvalue & 0xff00) >> 8);

            // The written bytes follow the address, unit and page 0, high byte first.
            ret = cPara02._DoCmd(ret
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
                // Only an empty reply clears both fields; a non-empty reply or a failure keeps
                // TextValue and leaves Text unchanged.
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
        /// Accepts only 1 through 65000 (0xFDE8); non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            // ret starts false, so every rejected case reaches the return unchanged.
            bool ret = false;
            int setvalue;

            // The parse must succeed before the range is tested; 1000 passes, while 0 and 65001 do
            // not.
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
        /// Returns true; nothing else happens after an update.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
