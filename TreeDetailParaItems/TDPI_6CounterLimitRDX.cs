/*
 * Reads and writes one 16-bit counter limit for channel 6 of a slot, over a command link or over
 * TCP through the TcpPara02 read and write commands, and shows it through the inherited Text and
 * TextValue. Each hook takes the running bool result and, only when it is true, calls a private
 * worker that sends a request and decodes the reply into Text. Non-slot Master and MSlave hooks
 * return false. Every save first runs _checkinput, which limits TextValue to 1..65000 so it
 * converts to UInt16 and splits into two bytes.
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
    public class TDPI_6CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch6:Counter Limit Value(1k-65000k)";
            }
        }

        /// <summary>
        /// Always false, so the non-slot master path never succeeds for this item.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // A false ret skips the read and is returned as is.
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
                // Validation comes first and short-circuits, so bad input returns false before any
                // request and before Convert.ToUInt16 could throw on it.
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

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

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }

        /// <summary>
        /// Like the command link saves, this path calls _checkinput before sending.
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
            // Clearing both fields first means a failed or short read never shows an older value.
            Text = "";
            TextValue = "";
            Cmd2_84 Cmd2_84Work = new Cmd2_84();
            bool ret = true;
            List<object> inputsWork = new List<object>();
            // Content must be a boxed int, or the unboxing cast throws InvalidCastException.
            int chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;
            int paranoWork = 6; // Counter Limit Value

            // Sends channel, slot index and parameter 6, which matches the Ch6 label; the reply
            // fills inputsWork.
            ret = Cmd2_84Work._DoCmd(ret, new List<object>() { chno, slotid, paranoWork }, inputsWork);

            if (ret)
            {
                List<Prop_Text> infos = new List<Prop_Text>();

                Text = "";
                if (inputsWork.Count >= 3)
                {
                    // Element 0 is skipped; elements 1 and 2 are the high and low bytes, so 0x03,
                    // 0xE8 gives 768 + 232 = 1000. Each element must be a boxed byte for the cast.
                    int val = (((byte)inputsWork[1]) << 8) + ((byte)inputsWork[2]);
                    Text = val.ToString(); 
                }
                else
                {
                    // "--" marks a successful call whose reply had fewer than three elements; a
                    // failed call leaves Text empty instead.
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
            byte datano = 0; // Counter Limit Value

            chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;

            TcpPara02_R_2byte Tcp02_R_2byte = new TcpPara02_R_2byte();
            // Address bytes are the channel and slotid + 1, so slot index 2 goes out as 3; the
            // command-link request sends slotid as is.
            ret = Tcp02_R_2byte._DoCmd(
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
                // The TCP reply starts the value at element 0; with fewer than two elements Text
                // stays empty, with no "--".
                if (2 <= inputsWork.Count)
                {

                    int val = (((byte)inputsWork[0]) << 8) + ((byte)inputsWork[1]);
                    Text = val.ToString();
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 Cmd2_79Work = new Cmd2_79();
            bool ret = true;
            List<object> inputsWork = new List<object>();
            int chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;
            int paranoWork = 6; // Counter Limit Value

            // Safe to convert only because _checkinput ran first; 65000 (0xFDE8) splits into
            // high_byte 0xFD and low_byte 0xE8.
            int valWork = Convert.ToUInt16(TextValue);
            byte low_byte = (byte)((valWork) & 0xFF);
            byte high_byte = (byte)((valWork & 0xFF00) >> 8);

            ret = Cmd2_79Work._DoCmd(ret, new List<object>() { chno, slotid, paranoWork, (byte)(high_byte), (byte)(low_byte) }, inputsWork);

            if (ret)
            {
                List<Prop_Text> infos = new List<Prop_Text>();

                // On success Text is cleared, and TextValue is cleared only if the reply has at
                // least one element; otherwise the entered number stays.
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
                // On failure the entered number stays in TextValue.
                TextValue = TextValue;
            }

            return ret;
        }

        private bool _dosaveslottcp()
        {

            bool ret = true;
            List<object> inputsWork = new List<object>();
            int chno = 0;
            byte brano = 6;
            byte datano = 0; // Counter Limit Value

            chno = (int)TDIInfo_List.Channel.Content;
            int slotid = (int)TDIInfo_List.SlotIndex.Content;

            int valWork = Convert.ToUInt16(TextValue);
            byte low_byte = (byte)((valWork) & 0xFF);
            byte high_byte = (byte)((valWork & 0xFF00) >> 8);


            TcpPara02_W_2byte Tcp02_W_2byte = new TcpPara02_W_2byte();
            // Same address, branch 6 and data 0 as the read, then the value high byte first.
            ret = Tcp02_W_2byte._DoCmd(
                    ret
                    , new List<object>()
                    {
                        new byte[] { (byte)chno, (byte)(slotid + 1) }
                        , (byte)brano
                        , datano
                        , high_byte
                        , low_byte
                    }
                    , inputsWork
                    );


            if (ret)
            {
                // Only an empty reply counts here: it clears Text and TextValue, while any
                // returned data leaves the entered number.
                if (0 == inputsWork.Count)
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

        private bool _checkinput()
        {
            bool chk = false;


            int d;
            // Accepts only text that parses as an int from 1 to 65000 inclusive; "0", "65001" and
            // non-numeric text give false.
            if (int.TryParse(TextValue, out d) && 1 <= d && d <= 65000)
            {
                chk = true;
            }
            else
            {
            }

            return chk;
        }

        protected override bool _doAfterUpdate()
        {
            // No follow-up after a read; the result is always true.
            bool ret = true;
            return ret;
        }

    }
}
