/*
 * Shows and edits one byte whose bit k is bit 4 of the second item that Cmd2_83 returns for IO8+k.
 * On both serial slot levels the byte is built by reading each IO in turn. It is written back
 * through Cmd2_78, which resends every IO's setting with only bit 4 replaced, after _checkinput
 * accepts the entry. On the MSlave TCP slot level the whole byte is read with TcpPara01_R and
 * written with TcpPara01_W in single commands. Text holds the value read as "0x" plus two
 * uppercase hex digits; TextValue holds the user's entry and is emptied after a successful write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows;

using System.Windows.Documents;
using System.Windows.Controls;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15OnOffCountLimitDetectRDX : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "Ch15-8:ON/OFF Counter Limit Detection(0xXX)";
            }
        }
        /// <summary>
        /// Returning false whatever ret holds refuses this item at the master level; the
        /// MSlave-level update and both non-slot saves do the same.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // The serial master and MSlave slot levels share the same per-IO read.
            if (ret) ret = _doupdateslot();
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            // The master TCP slot level sends nothing and only passes ret through.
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
            // Validation must come first, because _dosaveslot converts with Convert.ToByte and
            // does not check the prefix or the hex text itself.
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslot();
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret) ret = _checkinput();
            if (ret) ret = _dosaveslot();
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
                ret = _dosaveslottcp();
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) ret = _doupdateslot();
            return ret;
        }
        /// <summary>
        /// Sends Cmd2_83 once per IO, from IO8 up to but not including IO16, and keeps bit 4 of
        /// each reply's second item as 0 or 1. After the first failed command the remaining IOs are
        /// skipped and Text ends empty. A reply with fewer than three items is passed over, which
        /// leaves fewer than eight entries and shows "--".
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are cleared first, so a failed read never leaves an older value on
            // screen.
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_83 Cmd2_83_1 = new Quabelix.AddCommand.Cmd2_83();
            bool ret = true;
            int chindex = TDIInfo_List.Channel.Content;
            int slot = TDIInfo_List.SlotIndex.Content;
            List<int> IO15toIO8Data = new List<int>();
            IO15toIO8Data.Clear();
            for (int io = Quabelix.AddCommand.Cmd2_83.IO8; io < Quabelix.AddCommand.Cmd2_83.IO16; io++)
            {
                if (ret)
                {
                    List<Object> ReceiveData = new List<Object>();
                    ReceiveData.Clear();

                    ret = Cmd2_83_1._DoCmd(ret, new List<object> { chindex, slot, io }, ReceiveData);
                    if (ret)
                    {
                        if (ReceiveData.Count < 3) { }
                        else
                        {
                            // Mask 00010000 then shift by 4: a setting of 0x35 gives 1, 0x25 gives
                            // 0.
                            IO15toIO8Data.Add(((((Byte)ReceiveData[1]) & Convert.ToByte("00010000", 2)) >> 4));
                        }
                    }
                }
            }
            if (ret)
            {
                Text = "";
                if (IO15toIO8Data.Count < 8) { Text = "--"; }
                else
                {
                    Byte temp;
                    // Entry k becomes bit k, so entries 1,0,1,0,0,0,0,1 give 1 + 4 + 128 = 133,
                    // shown as "0x85".
                    temp = (Byte)(IO15toIO8Data[0] + (IO15toIO8Data[1] << 1) + (IO15toIO8Data[2] << 2) + (IO15toIO8Data[3] << 3) + (IO15toIO8Data[4] << 4) + (IO15toIO8Data[5] << 5) + (IO15toIO8Data[6] << 6) + (IO15toIO8Data[7] << 7));
                    Text = "0x" + temp.ToString("X2");
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        /// <summary>
        /// Reads the whole byte in one TCP command and takes the first received item as the value.
        /// An empty reply still returns true but leaves Text empty.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara01_R comdtcp1_read = new Quabelix.TCPParameterComand.TcpPara01_R();
            bool ret = true;
            List<Object> ReceiveData = new List<Object>();
            int swclotindex = TDIInfo_List.Channel.Content;
            int swclslot = TDIInfo_List.SlotIndex.Content;
            byte swcliostart = 0x08;
            byte swclioend = 0x00;
            List<Object> datatoset = new List<Object>();
            // The first parameter is a two-byte address: the channel, then the slot index plus
            // one, so slot 0 is sent as 1. The start byte 0x08 and end byte 0x00 follow.
            datatoset.Add(new byte[] { (byte)swclotindex, (byte)(swclslot + 1) });

            datatoset.Add(swcliostart);
            datatoset.Add(swclioend);
            ret = comdtcp1_read._DoCmd(ret, datatoset, ReceiveData);


            if (ret)
            {
                if (ReceiveData.Count < 1)
                {
                }
                else
                {
                    Byte temp = (Byte)ReceiveData[0];
                    Text = "0x" + temp.ToString("X2");
                }
            }
            return ret;
        }
        /// <summary>
        /// For each IO this reads the current Cmd2_83 setting and replaces bit 4 with the matching
        /// bit of the entered byte. It then writes the setting back through Cmd2_78 together with
        /// the third item of the reply.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int chindex = TDIInfo_List.Channel.Content;
            int slot = TDIInfo_List.SlotIndex.Content;
            String hexstringbyprefix = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                hexstringbyprefix = TextValue.Substring(2);
            }

            Byte sitextvalue = Convert.ToByte(hexstringbyprefix, 16);


            if ((sitextvalue < 0) || (sitextvalue > 0xFF)) ret = false;
            else
            {
                Byte[] Io15_8SettingFlag = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                // Splits the byte into eight 0/1 flags, flag k being bit k: "0x85" gives
                // 1,0,1,0,0,0,0,1.
                Io15_8SettingFlag[0] = (Byte)(sitextvalue & 0x1);
                Io15_8SettingFlag[1] = (Byte)((sitextvalue & 0x2) >> 1);
                Io15_8SettingFlag[2] = (Byte)((sitextvalue & 0x4) >> 2);
                Io15_8SettingFlag[3] = (Byte)((sitextvalue & 0x8) >> 3);
                Io15_8SettingFlag[4] = (Byte)((sitextvalue & 0x10) >> 4);
                Io15_8SettingFlag[5] = (Byte)((sitextvalue & 0x20) >> 5);
                Io15_8SettingFlag[6] = (Byte)((sitextvalue & 0x40) >> 6);
                Io15_8SettingFlag[7] = (Byte)((sitextvalue & 0x80) >> 7);
                Quabelix.AddCommand.Cmd2_83 Cmd2_83 = new Quabelix.AddCommand.Cmd2_83();
                Quabelix.AddCommand.Cmd2_78 Cmd2_78 = new Quabelix.AddCommand.Cmd2_78();
                // There is no early exit: ret from one IO is handed to the next IO's commands. A
                // failure part way through can leave the earlier IOs already written.
                for (int i = Quabelix.AddCommand.Cmd2_83.IO8; i < Quabelix.AddCommand.Cmd2_83.IO16; i++)
                {
                    List<Object> ReceiveData = new List<Object>();
                    ReceiveData.Clear();
                    ret = Cmd2_83._DoCmd(ret, new List<object> { chindex, slot, i }, ReceiveData);
                    if (ret)
                    {
                        if (ReceiveData.Count < 3) { }
                        else
                        {
                            // 0xEF clears bit 4 before the flag is shifted in, so the addition
                            // cannot carry: 0x23 with flag 1 becomes 0x33, and 0x33 with flag 0
                            // becomes 0x23.
                            Byte setting2 = (Byte)(((Byte)ReceiveData[1]) & 0xEF);
                            Byte modesetting = (Byte)(setting2 + (Byte)(Io15_8SettingFlag[(i - ((int)Quabelix.AddCommand.Cmd2_83.IO8))] << 4));
                            // The third reply item is sent back as read, so only the bit-4 setting
                            // changes.
                            Byte limitvalue = (Byte)ReceiveData[2];
                            List<Object> ReceiveData1 = new List<Object>();
                            ReceiveData1.Clear();
                            ret = Cmd2_78._DoCmd(ret, new List<object> { chindex, slot, i, modesetting, limitvalue }, ReceiveData1);
                            if (ret && ReceiveData1.Count >= 0)
                            {
                                // TextValue is emptied after each successful write, so the entry
                                // counts as consumed once it reaches the device.
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }
                        }
                    }
                    else { Text = ""; TextValue = TextValue; }
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes the whole mask in one TCP command. Only a lowercase "0x" prefix is accepted here;
        /// without a prefix, or with text that is not a hex byte, no command is sent and false is
        /// returned.
        /// </summary>
        private bool _dosaveslottcp()
        {

            Quabelix.TCPParameterComand.TcpPara01_W comdtcp1_write = new Quabelix.TCPParameterComand.TcpPara01_W();
            bool ret = true;
            List<Object> ReceiveData = new List<Object>();
            int swclotindex = TDIInfo_List.Channel.Content;
            int swclslot = TDIInfo_List.SlotIndex.Content;
            int swcliostart = 0x08;
            byte swclioend = 0x00;
            String hexstringbyprefix = "";
            if (TextValue.Contains("0x"))
            {
                hexstringbyprefix = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }
            Byte sitextvalue;
            if (!Byte.TryParse(hexstringbyprefix, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out sitextvalue)) ret = false;

            List<Object> datatoset = new List<Object>();
            // Same address layout as the TCP read, with the new byte appended after the start and
            // end bytes.
            datatoset.Add(new byte[] { (byte)swclotindex, (byte)(swclslot + 1) });

            datatoset.Add((byte)swcliostart);
            datatoset.Add(swclioend);
            datatoset.Add(sitextvalue);
            if (ret) ret = comdtcp1_write._DoCmd(ret, datatoset, ReceiveData);

            if (ret)
            {
                // An empty reply counts as success and clears TextValue; a reply carrying data
                // leaves the entry in place.
                if (ReceiveData.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns true only for "0x"/"0X" followed by text that parses as a byte. Invalid hex text
        /// returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                // Contains matches the prefix anywhere, but Substring always drops the first two
                // characters. "0x1F" yields "1F", "A0x1" yields "x1" and fails, and "0x100"
                // exceeds a byte and fails.
                String hexstringbyprefix = TextValue.Substring(2);
                Byte sitextvalue;
                if (Byte.TryParse(hexstringbyprefix, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out sitextvalue)) ret = true;
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// No follow-up work after an update; it reports success every time.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

}
