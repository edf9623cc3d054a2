/*
 * Reads and writes a two-byte counter limit for one slot, over a serial command pair or a TCP
 * parameter pair, and shows the result in Text. The base class calls the _update* and _save*
 * callbacks with a running success flag. Each slot callback acts only when that flag is true and
 * returns the new result. Master and MSlave modes always return false, and the SlotMasterTCP
 * callbacks pass the flag through unchanged. Reads clear Text and TextValue and then fill Text
 * from the reply, while saves validate TextValue with _checkinput and then split it into high and
 * low bytes for the write.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;

#endregion

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_31CounterLimitRDX : TreeDetailParaItem
    {
        #region CollectionName

        public override string Collection_Name
        {
            get
            {
                return "Ch31:Counter Limit Value(1k-65000k)";
            }
        }

        #endregion CollectionName

        #region Call back update function

        /// <summary>
        /// Master mode is not handled, so the result is false whatever flag came in and the caller
        /// sees a failure.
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

        /// <summary>
        /// No TCP read happens in slot-master mode, and the incoming flag is returned as given, so
        /// a true flag reports success while Text keeps its old content.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                // **  __func__  ** : not support TCP updating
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
        #endregion Call back update function

        #region Call back save function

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
                // **  __func__  ** : not support TCP saving
            }


            return ret;
        }

        /// <summary>
        /// The TCP save path calls _checkinput first, so the 1 to 65000 range is enforced here
        /// too.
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

        #endregion Call back save function


        #region Call back update function

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }
        #endregion Call back update function

        #region Real action update function

        /// <summary>
        /// Sends Cmd2_84 with the channel content, the slot index and 31, then builds a big-endian
        /// value from reply items 1 and 2. Item 0 is not part of the number.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_84 cmd = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 31;
            ret = cmd._DoCmd(ret, new List<object>() { ch, sl, cnt }, outobj);
            if (ret)
            {
                List<Prop_Text> lst = new List<Prop_Text>();
                Text = "";
                // A reply with fewer than three items cannot hold both value bytes, so "--" is
                // shown instead of a number.
                if (outobj.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // Example: items 1 = 0x03 and 2 = 0xE8 give (3 << 8) + 232 = 1000. Each item
                    // is unboxed with a byte cast, so it must be a boxed byte or the cast throws.
                    int cvt_num = ((((int)(byte)outobj[1]) << 8) + (int)(byte)outobj[2]);
                    Text = cvt_num.ToString();
                }
            }
            else
            {
                // A failed command leaves Text empty, which is unlike the "--" shown for a short
                // reply.
                Text = "";
            }

            return ret;
        }

        # endregion Real action update function

        #region Real action update via TCP function

         /// <summary>
         /// Channel and SlotIndex + 1 travel as one two-byte address, so SlotIndex 0 is sent as 1.
         /// Both are cast to byte, so values above 255 wrap.
         /// </summary>
         private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara02_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara02_R_2byte();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte cnt = 31;
            byte adr = 0;
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sl+1) }, (byte)cnt, (byte)adr }, outobj);
            if (ret)
            {
                // The TCP reply carries the value in items 0 and 1 with no leading item. A shorter
                // reply leaves Text empty rather than "--", and ret still reports the command
                // result.
                if (outobj.Count >= 2)
                {
                    int cvt_num = ((((int)(byte)outobj[0]) << 8) + (int)(byte)outobj[1]);
                    Text = cvt_num.ToString();
                }
            }
            return ret;
        }
        # endregion Real action update via TCP function

        #region Real action save function

         /// <summary>
         /// Convert.ToUInt16 throws on empty or non-numeric text and on values above 65535, so
         /// _checkinput must pass before this runs.
         /// </summary>
         private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 31;
            int cnt_val = (int)Convert.ToUInt16(TextValue);
            byte low_val = (byte)(cnt_val & 0xFF);
            // Example: 65000 is 0xFDE8, which gives hi_val 0xFD (253) and low_val 0xE8 (232). The
            // command receives the high byte before the low byte.
            byte hi_val = (byte)((cnt_val & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>() { ch, sl, cnt, hi_val, low_val}, outobj);
            if (ret)
            {
                List<Prop_Text> lst = new List<Prop_Text>();
                Text = "";
                // On this serial path, any reply item counts as success and clears TextValue,
                // while an empty reply keeps the entered value. Text is emptied in both cases.
                if (outobj.Count < 1)
                {
                    // error
                    TextValue = TextValue;

                }
                else
                {
                    TextValue = "";
                }
            }
            else
            {
                // fail to save
                TextValue = TextValue;
            }

            return ret;
        }
        # endregion Real action save function

        #region Real action save via TCP function
         /// <summary>
         /// Sends the same high/low pair as the serial save, but uses the TCP address layout of
         /// _doupdateslottcp.
         /// </summary>
         private bool _dosaveslottcp()
        {

            Quabelix.TCPParameterComand.TcpPara02_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara02_W_2byte();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 31;
            byte adr = 0;
            // As on the serial path, this value has been range checked before conversion.
            int cnt_val = (int)Convert.ToUInt16(TextValue);
            byte low_val = (byte)(cnt_val & 0xFF);
            byte hi_val = (byte)((cnt_val & 0xFF00) >> 8);
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sl + 1) }, (byte)cnt, (byte)adr, hi_val, low_val}, outobj);
            if (ret)
            {
                // Success here is an empty reply, the reverse of the serial save, and only then
                // are Text and TextValue cleared. A non-empty reply keeps TextValue, yet ret still
                // carries the command result.
                if (outobj.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    // fail to save
                    TextValue = TextValue;
                }
            }
            else
            {
                // fail to save
                TextValue = TextValue;
            }
            return ret;
        }

        # endregion Real action save via TCP function

        #region utilities function

        /// <summary>
        /// Accepts only 1 to 65000; an empty or non-numeric TextValue returns false.
        /// </summary>
        private bool _checkinput()
        {
            // Example: "1000" passes, "0" and "65001" parse but fail the range test, and "1k"
            // fails to parse. The 65000 ceiling keeps the later ToUInt16 conversion in range.
            bool ret = false;
            Int32 cnt_val;
            if (!Int32.TryParse(TextValue, out cnt_val)) return false;
            if ((cnt_val >= 1) && (cnt_val <= 65000)) ret = true;
            return ret;
        }
        #endregion utilities function

        #region Do after update

        /// <summary>
        /// No work follows an update for this item, and it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }

        #endregion Do after update
    }
}
