/*
 * Reads and writes the 16-bit counter limit at register 15 of a channel and slot, through either a
 * command-based link or TCP. Update hooks fill Text with the decimal value decoded from two
 * big-endian reply bytes. Save hooks first run _checkinput on TextValue and send only when it
 * passes, splitting the number into a high and a low byte. A false ret passes through every hook
 * unchanged. The non-slot master and MSlave hooks always return false, and the SlotMasterTCP hooks
 * return ret without sending anything.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Item for the Ch15 counter limit, a 16-bit value in register 15. The save accepts only
    /// 1 to 65000.
    /// </summary>
    public class TDPI_15CounterLimit : TreeDetailParaItem
    {
        #region [方法]
        public override string Collection_Name
        {
            get { return "Ch15:Counter Limit Value(1k-65000k)"; }
        }
        #region _update
        /// <summary>
        /// Non-slot reads always fail.
        /// </summary>
        protected override bool _updateMaster(bool ret) { return false; }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }


        protected override bool _updateMSlave(bool ret) { return false; }

        /// <summary>
        /// There is no TCP master-slot read: ret is returned and Text is left as it was.
        /// </summary>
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

        #endregion
        #region _save
        protected override bool _saveMaster(bool ret) { return false; }
        protected override bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// A failed range check returns false without sending, leaving TextValue as it was typed.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                    ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                    ret = _dosaveslot();
            }
            return ret;
        }


        /// <summary>
        /// Saving to a TCP master slot sends nothing yet returns ret, so it reports success when
        /// given true.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }
        /// <summary>
        /// The range check runs before sending, so only 1 to 65000 is sent.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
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
        #endregion
        #region _doparm
        /// <summary>
        /// Reads the limit with Cmd2_84. Text and TextValue are cleared first, so a failed exchange
        /// leaves both empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_84 cmd = new Quabelix.AddCommand.Cmd2_84();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 15;
            #endregion

            retok = cmd._DoCmd(retok, new List<object> { chan, slot, addr }, para);
            if (retok)
            {
                List<Props.Prop_Text> li = new List<Quabelix.Props.Prop_Text>();
                Text = "";
                // Three items are needed: para[0] is skipped and para[1], para[2] are the high and
                // low bytes. For example, 0xFD,0xE8 gives 64768 + 232 = 65000. Fewer items show
                // "--".
                if (para.Count >= 3)
                {
                    #region 
                    int val = (byte)para[1] << 8;
                    val += (byte)para[2] << 0;
                    Text = val.ToString();
                    #endregion
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                //不用恢复 保留原始数据
                Text = "";
            }
            return retok;
        }
        /// <summary>
        /// TCP read through TcpPara08_R_2byte, with the slot sent plus one. A reply of fewer than
        /// two items leaves Text empty, with no "--".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara08_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte addr = 15;
            byte item = 0;
            #endregion

            retok = cmd._DoCmd(retok, new List<object> {
                new byte[] { (byte)chan ,(byte)(slot+1) },
                (byte)addr ,
                item}, para);
            if (retok)
            {
                if (para.Count >= 2)
                {
                    #region 
                    // Here the value starts at para[0]: 0x01,0x00 gives 256.
                    int val = (byte)para[0] << 8;
                    val += (byte)para[1] << 0;
                    Text = val.ToString();
                    #endregion
                }
            }
            return retok;
        }

        /// <summary>
        /// Writes TextValue with Cmd2_79. It relies on _checkinput having passed, because ToUInt16
        /// throws on text that is not a whole number from 0 to 65535.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd = new Quabelix.AddCommand.Cmd2_79();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 15;
            // Splits the value into high byte a and low byte b, which are sent in that order. For
            // example, 65000 is 0xFDE8, so a = 0xFD (253) and b = 0xE8 (232).
            int val = System.Convert.ToUInt16(TextValue);
            byte b = (byte)((val & 0xff));
            byte a = (byte)((val & 0xff00) >> 8);
            #endregion

            retok = cmd._DoCmd(retok, new List<object> { chan, slot, addr, a, b }, para);
            if (retok)
            {
                List<Props.Prop_Text> li = new List<Quabelix.Props.Prop_Text>();
                Text = "";
                // On success Text is cleared, and TextValue is cleared only if the reply has
                // items; on failure TextValue is kept.
                if (para.Count >= 1)
                {
                    #region 
                    TextValue = "";
                    #endregion
                }
                else
                {
                    //不用恢复 保留原始数据
                    TextValue = TextValue;
                }
            }
            else
            {
                //不用恢复 保留原始数据
                TextValue = TextValue;
            }
            return retok;
        }
        /// <summary>
        /// TCP write through TcpPara08_W_2byte. It sends the channel and slot-plus-one pair, then
        /// register 15, item 0, and the high and low bytes from TextValue.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            byte addr = 15;
            byte item = 0;
            int val = System.Convert.ToUInt16(TextValue);
            byte b = (byte)((val & 0xff));
            byte a = (byte)((val & 0xff00) >> 8);
            #endregion

            retok = cmd._DoCmd(retok, new List<object> { new byte[]{(byte)chan,(byte)(slot+1)}, addr,item,a,b }, para);
            if (retok)
            {
                // Only an empty reply clears both Text and TextValue. A non-empty reply or a
                // failure keeps TextValue and leaves Text as it was.
                if (para.Count == 0)
                {
                    #region 
                    Text = "";
                    TextValue = "";
                    #endregion
                }
                else
                {
                    //不用恢复 保留原始数据
                    TextValue = TextValue;
                }
            }
            else
            {
                //不用恢复 保留原始数据
                TextValue = TextValue;
            }
            return retok;
        }
        #endregion

        /// <summary>
        /// Null, empty or non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            // Accepts 1 to 65000 inclusive. For example, "0" and "65001" give false, and so does
            // text past the int range, since TryParse fails on it.
            bool retok = false;
            int val;
            if (!int.TryParse(TextValue, out val))
            {
                return false;
            }
            if (val >= 1 && val <= 65000)
            {
                retok = true;
            }
            else
            {
            }
            return retok;
        }
        #region _doAfter
        /// <summary>
        /// No step follows an update; it always returns true.
        /// </summary>
        protected override bool _doAfterUpdate() { bool ret = true; return ret; }

        #endregion
        #endregion
    }
}
