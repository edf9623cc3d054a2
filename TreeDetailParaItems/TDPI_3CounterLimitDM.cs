/*
 * Shows and edits one slot parameter, a 16-bit counter limit. The master and slave slot read
 * overrides both call _doupdateslot, which sends Cmd2_84 and shows the reply as an unsigned number
 * in Text. The master and slave slot save overrides both first validate TextValue with _checkinput
 * and only then call _dosaveslot. _dosaveslot splits the value into high and low bytes for
 * Cmd2_79. Every slot read clears TextValue, so a save needs new input typed after the last read.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;
/*
 * カウンターのデマンド

リスト/ボックスの値は１から６５０００(６５Ｋ)までの間となります。

*/
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_3CounterLimitDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch3:Counter Limit Value(1k-65000k) "; }
        }


        /// <summary>
        /// Non-slot master reads are not handled by this item; the result is always false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The device is queried only while the incoming flag is still true; a false flag passes
        /// through unchanged.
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
            // Non-slot slave reads are not handled either and always give false.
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
            }
            return ret;
        }

        //---------------------------------------------
        protected override bool _saveMaster(bool ret)
        {
            // Non-slot master saves are refused with false.
            return false;
        }


        protected override bool _saveMSlave(bool ret)
        {
            // Non-slot slave saves are refused the same way.
            return false;
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // Validation comes before any command. Text that is empty, not a number, or
                // outside the accepted range returns false, and nothing is sent.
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
            // The slave slot save follows the same check-then-write order as the master slot save.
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

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            // The slave slot read uses the same Cmd2_84 query as the master slot read.
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Reads the limit from the device and puts it in Text. It also clears TextValue, so input
        /// left over from an earlier edit cannot be saved by mistake.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_84 mCmd2_84 = new Cmd2_84();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x0B;//cq key; work around
            // The channel and slot are sent as int together with this item's feature code. outputs
            // receives the reply items.
            ret = mCmd2_84._DoCmd(ret, new List<Object>(new Object[] { cha, slot, feature }), outputs);
            if (ret)
            {
                List<Prop_Text> retP = new List<Prop_Text>();
                Text = "";
                // The value needs reply items 1 and 2. With fewer than three items, "--" is shown
                // while the flag stays true.
                if (outputs.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // Reply item 0 is skipped. Items 1 and 2 form a big-endian unsigned value; for
                    // example, 0x03 and 0xE8 give 1000. Because Int32 is used, the value is never
                    // negative, up to 65535.
                    Int32 retV = ((byte)outputs[1] << 8) + (byte)outputs[2];
                    Text = retV.ToString();
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--", so a failure looks
                // different from a short reply.
                Text = "";
            }

            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara08_R_2byte mTcpPara08_R_2byte = new TcpPara08_R_2byte();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte feature = 0x0B;//cq key; work around
            byte type = 0x00;
            ret = mTcpPara08_R_2byte._DoCmd(ret, new List<Object>(new Object[] { new byte[] { (byte)cha, (byte)(slot + 1) }, feature, type }), outputs);
            if (ret)
            {
                if (outputs.Count >= 2) //2byte
                {
                    Int32 retV = ((byte)outputs[0] << 8) + (byte)outputs[1];
                    Text = retV.ToString();
                }
            }

            return ret;
        }

        //---------------------------

        private bool _dosaveslot()
        {
            Cmd2_79 mCmd2_79 = new Cmd2_79();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x0B;//cq key; work around
            // The value has already been limited to 1..65000, so the conversion to UInt16 cannot
            // overflow. For example, 65000 is 0xFDE8, which splits into high 0xFD and low 0xE8.
            int valueLow = Convert.ToUInt16(TextValue);
            byte retLow = (byte)(valueLow & 0xFF); //low
            byte retHigh = (byte)((valueLow & 0xFF00) >> 8);//high
            ret = mCmd2_79._DoCmd(ret,
                new List<Object>(new Object[] { cha, slot, feature, retHigh, retLow}), outputs);
            if (ret)
            {
                List<Prop_Text> retP = new List<Prop_Text>();
                Text = "";
                // Any reply item clears the typed value, so the next save needs new input. An
                // empty reply keeps the input, yet the method still returns true.
                if (outputs.Count >= 1)
                {
                    TextValue = ""; //cur
                }
                else
                {
                    TextValue = TextValue; //cur
                }
            }
            else
            {
                // If the command fails, TextValue is left as typed and false is returned.
                TextValue = TextValue; //cur
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara08_W_2byte mTcpPara08_W_2byte = new TcpPara08_W_2byte();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x0B;//cq key; work around
            byte type = 0x00;
            int valueLow = Convert.ToUInt16(TextValue);
            byte retLow = (byte)(valueLow & 0xFF); //low
            byte retHigh = (byte)((valueLow & 0xFF00) >> 8);//high
            ret = mTcpPara08_W_2byte._DoCmd(ret,
                new List<Object>(new Object[] { new byte[] { (byte)cha, (byte)(slot + 1) }, (byte)feature, type, retHigh, retLow}), outputs);
            if (ret)
            {
                if (outputs.Count == 0)
                {
                    Text = ""; //cur
                    TextValue = ""; //cur
                }
                else
                {
                    TextValue = TextValue; //cur
                }
            }
            else
            {
                TextValue = TextValue; //cur
            }
            return ret;
        }

        /// <summary>
        /// Accepts 1..65000 inclusive. Null, empty or non-numeric text is rejected.
        /// </summary>
        private bool _checkinput()
        {
            // Starts as false, so every path not matched by the test below rejects the input.
            bool result = false;
            Int32 newValue;
            if (Int32.TryParse(TextValue, out newValue) && newValue >= 1 && newValue <= 65000)
            {
                result = true;
            }
            else
            {
            }
            return result;
        }

        protected override bool _doAfterUpdate()
        {
            // Nothing extra runs after an update for this item; it always reports success.
            bool ret = true;
            return ret;
        }

    }
}
