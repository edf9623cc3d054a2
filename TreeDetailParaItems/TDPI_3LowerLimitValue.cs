/*
 * Shows and edits one slot parameter, a signed 16-bit lower limit. The master and slave slot read
 * overrides both call _doupdateslot, which sends Cmd2_35 and shows the two value bytes as a signed
 * number. The master and slave slot save overrides both validate TextValue with _checkinput before
 * _dosaveslot sends the value through Cmd2_114 as two's-complement high and low bytes. Reads clear
 * TextValue, so a save needs fresh input.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_3LowerLimitValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch3:Lower Limit Value(-32766-32767)"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            // Non-slot master reads are not handled by this item; the result is always false.
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // The device is queried only while the incoming flag is still true.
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
                // Input is checked before any command. A rejected value returns false and sends
                // nothing.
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
                // The slave slot save follows the same check-then-write order as the master slot
                // save.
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
                ret = _checkinput();
                if (ret)
                {
                }
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            // The slave slot read uses the same Cmd2_35 query as the master slot read.
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Reads the limit from the device into Text and clears TextValue. It returns the command's
        /// own result, even when the reply is too short to show a value.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_35 mCmd2_35 = new Cmd2_35();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x03;//cq key; work around
            // The channel, slot and this item's feature code are sent as ints. The reply is
            // collected in outputs.
            ret = mCmd2_35._DoCmd(ret, new List<Object>(new Object[] { cha, slot, feature }), outputs);
            if (ret)
            {
                List<Prop_Text> retP = new List<Prop_Text>();
                Text = "";
                // Reply items 1 and 2 hold the value, so fewer than three items shows "--".
                if (outputs.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // The two bytes are joined as an unsigned number and then cast to Int16 to
                    // restore the sign. For example, 0xFF and 0x9C give 65436, which becomes -100.
                    Int16 retV = (Int16)(((byte)outputs[1] << 8) + (byte)outputs[2]);
                    Text = retV.ToString();
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--".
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
            byte feature = 0x00;//cq key; work around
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
            Cmd2_114 mCmd2_114 = new Cmd2_114();

            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x03; //value1
            Int16 valueLow = Convert.ToInt16(TextValue);//-32766-32767
            // The sign bits carry over into the bytes. For example, -100 is 0xFF9C, so the low
            // byte is 0x9C. Because the Int16 is widened before the mask, the high byte comes out
            // as 0xFF.
            byte retLow = (byte)(valueLow & 0xFF); //low
            byte retHigh = (byte)((valueLow & 0xFF00) >> 8);//high
            ret = mCmd2_114._DoCmd(ret,
                new List<Object>(new Object[] { cha, slot, feature, retHigh, retLow }), outputs);
            if (ret)
            {
                List<Prop_Text> retP = new List<Prop_Text>();
                Text = "";
                // Any reply item clears the typed value. An empty reply keeps it, yet the method
                // still returns true.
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
                // If the command fails, the typed value is kept and false is returned.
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
            int feature = 0x00;//cq key; work around
            byte type = 0x00;
            int valueLow = Convert.ToUInt16(TextValue);
            byte retLow = (byte)(valueLow & 0xFF); //low
            byte retHigh = (byte)((valueLow & 0xFF00) >> 8);//high
            ret = mTcpPara08_W_2byte._DoCmd(ret,
                new List<Object>(new Object[] { new byte[] { (byte)cha, (byte)(slot + 1) }, (byte)feature, type, retHigh, retLow }), outputs);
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
        /// Accepts -32766..32767. Int16.TryParse already fails outside the Int16 range, so only
        /// -32768 and -32767 are rejected by the comparison.
        /// </summary>
        private bool _checkinput()
        {
            // Starts as false, so any text that fails the parse or the range test is rejected.
            bool result = false;
            
            Int16 newValue;
            if (Int16.TryParse(TextValue, out newValue) && newValue >= -32766 && newValue <= 32767)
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
