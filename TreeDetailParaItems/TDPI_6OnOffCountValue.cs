/*
 * Reads a 32-bit ON/OFF counter for channel 6 of a slot into Text and, on save, writes zero to it,
 * over a command link or over TCP. Each hook passes a false result straight through and otherwise
 * calls a private worker that sends a request and decodes the reply. The save workers never read
 * TextValue: they send fixed zero bytes, so no input check precedes them. Non-slot Master and
 * MSlave hooks return false.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_6OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch6:ON/OFF Counter Value";
            }
        }

        /// <summary>
        /// Always false; the non-slot master path is not served by this item.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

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
                // No validation is needed, since _dosaveslot sends fixed zero bytes and ignores
                // TextValue.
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

                // Like the command-link save, this sends zero regardless of what TextValue holds.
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

        private bool _doupdateslot()
        {
            // Cleared first so that a failed or short read leaves nothing old on display.
            Text = "";
            TextValue = "";
            Cmd2_80 Cmd2_80Work = new Cmd2_80();
            bool ret = true;
            List<object> inputsWork = new List<object>();
            // Content must hold a boxed int, or the unboxing cast throws InvalidCastException.
            int chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;
            int paranoWork = 6; // ON/OFF Counter Value

            // Sends channel, slot index and parameter 6, matching the Ch6 label; the reply fills
            // inputsWork.
            ret = Cmd2_80Work._DoCmd(ret, new List<object>() { chno, slotid, paranoWork }, inputsWork);

            if (ret)
            {
                Text = "";
                // Needs at least five elements: element 0 is skipped and elements 1 to 4 carry the
                // value; a shorter reply shows "--".
                if (4 < inputsWork.Count)
                {
                    // Big-endian assembly: bytes 00 00 01 2C give 256 + 44 = 300. Each element
                    // must be a boxed byte for the cast.
                    int val = (((byte)inputsWork[1]) << 24) + (((byte)inputsWork[2]) << 16) + (((byte)inputsWork[3]) << 8) + ((byte)inputsWork[4]);
                    Text = val.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }

            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            bool ret = true;
            List<object> inputsWork = new List<object>();
            int chno = 0;
            byte brano = 6;
            byte datano = 0; // ON/OFF Counter Value

            chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;

            TcpPara09_R_4byte Tcp09_R_4byte = new TcpPara09_R_4byte();
            // Address bytes are the channel and slotid + 1, so slot index 0 goes out as 1, unlike
            // the command-link request.
            ret = Tcp09_R_4byte._DoCmd(
                    ret
                    , new List<object>()
                    {
                          new byte[] { (byte)chno, (byte)(slotid + 1) }
                        , brano
                        , datano
                    }
                    , inputsWork
                    );

            if (ret)
            {
                // The TCP reply carries the four value bytes from element 0; fewer than four
                // leaves Text empty.
                if (4 <= inputsWork.Count)
                {
                    int val = (((byte)inputsWork[0]) << 24) + (((byte)inputsWork[1]) << 16) + (((byte)inputsWork[2]) << 8) + ((byte)inputsWork[3]);
                    Text = val.ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_76 Cmd2_76Work = new Cmd2_76();
            bool ret = true;
            List<object> inputsWork = new List<object>();
            int chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;
            int paranoWork = 6; // ON/OFF Counter Value

            // The four trailing bytes are all zero, so this write sets the counter value to zero
            // whatever is typed.
            ret = Cmd2_76Work._DoCmd(ret, new List<object>() { chno, slotid, paranoWork, (byte)0x0, (byte)0x0, (byte)0x0, (byte)0x0 }, inputsWork);

            if (ret)
            {
                // On success Text is cleared, and TextValue is cleared only when the reply has at
                // least one element.
                Text = "";
                if (1 <= inputsWork.Count)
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

        private bool _dosaveslottcp()
        {
            // Cleared before the request, so TextValue ends empty whether or not the write
            // succeeds.
            TextValue = "";

            bool ret = true;
            List<object> inputsWork = new List<object>();
            int chno = 0;
            byte brano = 6;
            byte datano = 0; // ON/OFF Counter Value

            chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;

            TcpPara0A_W_1byte Tcp0A_W_1byte = new TcpPara0A_W_1byte();
            // Same address, branch and data bytes as the read, followed by a single zero byte.
            ret = Tcp0A_W_1byte._DoCmd(
                                    ret
                                    , new List<object>()
                                    {
                                        new byte[] { (byte)chno, (byte)(slotid + 1) }
                                        , brano
                                        , datano
                                        , (byte)0
                                    }
                                    , inputsWork
                                    );

            if (ret)
            {
                // Only an empty reply clears Text; a reply with data, or a failure, keeps the last
                // read value.
                if (0 == inputsWork.Count)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }

            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            // Nothing follows a read; always true.
            bool ret = true;
            return ret;
        }

    }
}
