/*
 * Reads and writes one bit from each of sub-indices 24 to 31 of the selected channel and slot,
 * shown together as a hex byte such as 0x05. Both slot update paths run _doupdateslot, which reads
 * each sub-index with Cmd2_83, takes bit 2 of reply element 2 and packs the bits with sub-index 24
 * in bit 0. Both slot save paths run _checkinput on the 0x-prefixed hex text and then _dosaveslot,
 * which per sub-index rereads both bytes, replaces bit 2 of element 2 and writes them back with
 * Cmd2_78. The TCP overrides pass the flag through, and the non-slot overrides return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.AddCommand;
using Quabelix.NoWire;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_24_31HoldStateforFieldbusFault : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The 0xXX in the label matches the prefix-plus-hex format _checkinput accepts.
                return "Ch31-24:Hold State for Fieldbus Fault(0xXX)";
            }
        }
        #region Update
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Each slot override only talks to the device when the incoming flag is true.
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

        #endregion

        #region Save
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
        #endregion
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Gathers the bit from each sub-index in ascending order and shows the result in Text.
        /// </summary>
        private bool _doupdateslot()
        {
            // Clearing first means any failure leaves the fields blank.
            Text = "";
            TextValue = "";

            #region ZW
            bool isSuccess = true;
            Cmd2_83 sendCmd = new Cmd2_83();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            List<int> temparr = new List<int>();
            temparr.Clear();

            for (int subIndex = 24; subIndex < 32; subIndex++)
            {
                // After the first failed read, the remaining sub-indices are skipped.
                if (isSuccess)
                {
                    List<object> para_send = new List<object>();
                    para_send.Clear();
                    isSuccess = sendCmd._DoCmd(isSuccess,
                    new List<object>() { ch_index, slot_index, subIndex },
                    para_send
                    );

                    if (isSuccess)
                    {
                        // A successful reply with fewer than three elements contributes nothing,
                        // so fewer than eight entries result in "--".
                        if (para_send.Count >= 3)
                        {
                            // This item reads element 2: mask 00000100 and a shift by 2 give the
                            // bit as 0 or 1.
                            temparr.Add(((((byte)para_send[2]) & System.Convert.ToByte("00000100", 2)) >> 2));
                        }
                    }
                }
            }
            if (isSuccess)
            {
                Text = "";
                if (temparr.Count >= 8)
                {

                    // Entry k lands in bit k: bits set only at sub-indices 24 and 26 give 1 + 4 =
                    // 0x05.
                    byte tempbyte = (byte)(temparr[0]
                        + (temparr[1] << 1)
                        + (temparr[2] << 2)
                        + (temparr[3] << 3)
                        + (temparr[4] << 4)
                        + (temparr[5] << 5)
                        + (temparr[6] << 6)
                        + (temparr[7] << 7));
                    Text = "0x" + tempbyte.ToString("X2");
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
            #endregion
            return isSuccess;
        }

        /// <summary>
        /// TCP read: TcpPara00_R with sub-index byte 0x08 returns the whole byte in one request;
        /// the slot is addressed as slot_index + 1.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            #region TCP
            Quabelix.TCPParameterComand.TcpPara00_R totalSendCmd = new Quabelix.TCPParameterComand.TcpPara00_R();
            bool isSuccess = true;
            List<object> para_send = new List<object>();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            byte presubIndex = 0x08;
            byte param = 0x00;

            isSuccess = totalSendCmd._DoCmd(isSuccess, new List<object> { new byte[] {(byte)ch_index,(byte)(slot_index+1)},(byte)presubIndex,(byte)param }, para_send);

            if (isSuccess)
            {
                if (para_send.Count >= 1)
                {
                    byte tempdata = (byte)para_send[0];
                    Text = "0x" + tempdata.ToString("X2");
                }
            }

            #endregion

            return isSuccess;
        }

        /// <summary>
        /// Expects text accepted by _checkinput; "0x05" loses its first two characters and parses
        /// as 5.
        /// </summary>
        private bool _dosaveslot()
        {
            bool isSuccess = true;
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            string input = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                input = TextValue.Substring(2);
            }
            byte value = System.Convert.ToByte(input, 16);
            if (value >= 0x00 && value <= 0xff)
            {
                // per[k] is bit k of the entered byte, meant for sub-index 24 + k; 0x05 gives
                // {1,0,1,0,0,0,0,0}.
                byte[] per = { 
                                 (byte)((value&System.Convert.ToByte("00000001",2))>>0)
                                ,(byte)((value&System.Convert.ToByte("00000010",2))>>1)
                                ,(byte)((value&System.Convert.ToByte("00000100",2))>>2)
                                ,(byte)((value&System.Convert.ToByte("00001000",2))>>3)
                                ,(byte)((value&System.Convert.ToByte("00010000",2))>>4)
                                ,(byte)((value&System.Convert.ToByte("00100000",2))>>5)
                                ,(byte)((value&System.Convert.ToByte("01000000",2))>>6)
                                ,(byte)((value&System.Convert.ToByte("10000000",2))>>7)
                             };

                Cmd2_83 readsendCmd = new Cmd2_83();
                Cmd2_78 savesendCmd = new Cmd2_78();


                // The loop always runs all eight sub-indices; isSuccess from the previous step is
                // handed into each _DoCmd call.
                for (int subIndex = 24; subIndex < 32; subIndex++)
                {
                    List<object> para_send = new List<object>();
                    para_send.Clear();
                    isSuccess = readsendCmd._DoCmd(isSuccess,
                        new List<object>() { ch_index, slot_index, subIndex },
                        para_send
                        );

                    if (isSuccess)
                    {
                        if (para_send.Count >= 3)
                        {
                            // 11111011 clears bit 2 of element 2, and the new bit is added back at
                            // bit 2, while element 1 is sent unchanged. For example, element 2 of
                            // 0x0C with a new bit of 0 becomes 0x08.
                            byte old_value = (byte)((((byte)para_send[2]) & System.Convert.ToByte("11111011", 2)));
                            byte new_prevalue = (byte)((byte)para_send[1]);
                            byte new_nextvalue = (byte)((old_value) + (per[subIndex - 24] << 2));

                            List<object> para_recv = new List<object>();
                            para_recv.Clear();
                            isSuccess = savesendCmd._DoCmd(isSuccess,
                                new List<object>() { ch_index, slot_index, subIndex, new_prevalue, new_nextvalue },
                                para_recv
                                );
                            if (isSuccess)
                            {
                                if (para_recv.Count >= 0)
                                {

                                    // After a successful write, TextValue is cleared.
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
                        }
                    }
                    else
                    {
                        // A failed read blanks Text but keeps TextValue.
                        Text = "";
                        TextValue = TextValue;
                    }
                }
            }
            else
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// TCP write of the whole byte via TcpPara00_W with sub-index byte 0x08. Only a lowercase
        /// "0x" prefix is recognised; otherwise isSuccess is false before the call.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara00_W totalSendCmd = new Quabelix.TCPParameterComand.TcpPara00_W();
            bool isSuccess = true;
            List<object> para_send = new List<object>();
            int ch_index = TDIInfo_List.Channel.Content;
            int slot_index = TDIInfo_List.SlotIndex.Content;
            int presubIndex = 0x8;
            byte param = 0x00;

            string temp = "";
            if (TextValue.Contains("0x"))
            {
                temp = TextValue.Substring(2);

            }
            else
            {
                isSuccess = false;
            }
            byte tempdata = System.Convert.ToByte(temp, 16);

            isSuccess = totalSendCmd._DoCmd(isSuccess, new List<object> { new byte[] {(byte)ch_index,(byte)(slot_index+1)},(byte)presubIndex,(byte)param,(byte)tempdata}, para_send);

            if (isSuccess)
            {
                // An empty reply counts as success and clears TextValue.
                if (para_send.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// 检查输入数据是否有效
        /// </summary>
        /// <returns></returns>
        private bool _checkinput()
        {
            bool ret = false;
            // Text lacking "0x" or "0X" is refused; otherwise the first two characters are removed
            // and the rest must be hex.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                string tempstr = TextValue.Substring(2);

                byte tempvalue;
                // Non-hex digits, values over 0xFF such as "1FF", and argument errors all return
                // false instead of throwing.
                try
                {
                    tempvalue = System.Convert.ToByte(tempstr, 16);
                }
                catch (FormatException)
                {
                    return false;
                }
                catch (OverflowException)
                {
                    return false;
                }
                catch (ArgumentException)
                {
                    return false;
                }
                if (tempvalue >= 0x00 && tempvalue <= 0xff)
                {
                    ret = true;
                }

            }
            else
            {

            }
            return ret;
        }

        /// <summary>
        /// No follow-up after an update; success is returned.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }

}
