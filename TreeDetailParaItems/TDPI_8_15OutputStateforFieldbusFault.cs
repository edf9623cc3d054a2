/*
 * Shows and edits one byte whose bit k is bit 6 of the second item that Cmd2_75 returns for IO8+k.
 * Both serial slot levels read that bit IO by IO. After _checkinput accepts the entry, they write
 * each IO back through Cmd2_74 with only bit 6 replaced and the reply's third item kept. The
 * MSlave TCP slot level reads and writes the whole byte in one command each, with TcpPara01_R and
 * TcpPara01_W. Text holds the value read as "0x" plus two uppercase hex digits, and TextValue
 * holds the user's entry, emptied after a successful write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Windows.Documents;
using System.Windows.Controls;
using Quabelix.NoWire;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_8_15OutputStateforFieldbusFault : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "Ch15-8:OUTPUT State for Fieldbus Fault(0xXX)";
            }
        }

        /// <summary>
        /// The master level is refused: false comes back whatever ret holds, as it does for the
        /// MSlave-level update and the non-slot saves.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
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
            // _checkinput must accept TextValue first, because _dosaveslot parses with
            // Convert.ToByte and does no prefix or hex check of its own.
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
        /// Sends Cmd2_75 once per IO from IO8 up to but not including IO16. Once a command fails,
        /// the remaining IOs are skipped and Text ends empty. A reply with fewer than three items
        /// adds no entry, so Text becomes "--".
        /// </summary>
        private bool _doupdateslot()
        {
            // Clearing both fields first keeps a failed read from showing an older value.
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_75 Cmd2_75_1 = new Quabelix.AddCommand.Cmd2_75();
            bool ret = true;
            int chindex = TDIInfo_List.Channel.Content;
            int slot = TDIInfo_List.SlotIndex.Content;
            List<int> IO15toIO8Data = new List<int>();
            IO15toIO8Data.Clear();
            for (int io = Quabelix.AddCommand.Cmd2_75.IO8; io < Quabelix.AddCommand.Cmd2_75.IO16; io++)
            {
                if (ret)
                {
                    List<Object> ReceiveData = new List<Object>();
                    ReceiveData.Clear();

                    ret = Cmd2_75_1._DoCmd(ret, new List<object> { chindex, slot, io }, ReceiveData);
                    if (ret)
                    {
                        if (ReceiveData.Count < 3) { }
                        else
                        {
                            // Mask 01000000 then shift by 6: a setting of 0x45 gives 1, 0x05 gives
                            // 0.
                            IO15toIO8Data.Add(((((Byte)ReceiveData[1]) & Convert.ToByte("01000000", 2)) >> 6));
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
                    // Entry k becomes bit k: entries 0,1,0,0,0,0,1,0 give 2 + 64 = 66, shown as
                    // "0x42".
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
        /// One TCP read fetches the whole byte; the first received item becomes Text. An empty
        /// reply returns true with Text left empty.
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
            // The address is the channel followed by the slot index plus one; 0x08 and 0x00 follow
            // as start and end bytes.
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
        /// Rewrites bit 6 of every IO's Cmd2_75 setting with the matching bit of the entered byte,
        /// sending each result through Cmd2_74 with the reply's third item unchanged.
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
                // Flag k is bit k of the entered byte: "0x42" gives 0,1,0,0,0,0,1,0.
                Io15_8SettingFlag[0] = (Byte)(sitextvalue & 0x1);
                Io15_8SettingFlag[1] = (Byte)((sitextvalue & 0x2) >> 1);
                Io15_8SettingFlag[2] = (Byte)((sitextvalue & 0x4) >> 2);
                Io15_8SettingFlag[3] = (Byte)((sitextvalue & 0x8) >> 3);
                Io15_8SettingFlag[4] = (Byte)((sitextvalue & 0x10) >> 4);
                Io15_8SettingFlag[5] = (Byte)((sitextvalue & 0x20) >> 5);
                Io15_8SettingFlag[6] = (Byte)((sitextvalue & 0x40) >> 6);
                Io15_8SettingFlag[7] = (Byte)((sitextvalue & 0x80) >> 7);
                Quabelix.AddCommand.Cmd2_75 Cmd2_75 = new Quabelix.AddCommand.Cmd2_75();
                Quabelix.AddCommand.Cmd2_74 Cmd2_74 = new Quabelix.AddCommand.Cmd2_74();
                // ret carries from one IO to the next with no early exit, so IOs written before a
                // failure stay written.
                for (int i = Quabelix.AddCommand.Cmd2_75.IO8; i < Quabelix.AddCommand.Cmd2_75.IO16; i++)
                {
                    List<Object> ReceiveData = new List<Object>();
                    ReceiveData.Clear();
                    ret = Cmd2_75._DoCmd(ret, new List<object> { chindex, slot, i }, ReceiveData);
                    if (ret)
                    {
                        if (ReceiveData.Count < 3) { }
                        else
                        {
                            // 0xBF clears bit 6 and the flag is shifted into that bit, so the sum
                            // cannot carry: 0x23 with flag 1 becomes 0x63, and 0x63 with flag 0
                            // becomes 0x23.
                            Byte setting2 = (Byte)(((Byte)ReceiveData[1]) & 0xBF);
                            Byte modesetting = (Byte)(setting2 + (Byte)(Io15_8SettingFlag[(i - ((int)Quabelix.AddCommand.Cmd2_75.IO8))] << 6));
                            Byte limitvalue = (Byte)ReceiveData[2];

                            List<Object> ReceiveData1 = new List<Object>();
                            ReceiveData1.Clear();
                            ret = Cmd2_74._DoCmd(ret, new List<object> { chindex, slot, i, modesetting, limitvalue }, ReceiveData1);
                            if (ret && ReceiveData1.Count >= 0)
                            {
                                // A successful write empties TextValue.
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
            // With no lowercase "0x" prefix, or text that is not a hex byte, ret turns false.
            Byte sitextvalue = 0;
            if (ret)
                ret = Byte.TryParse(hexstringbyprefix, System.Globalization.NumberStyles.AllowHexSpecifier, null, out sitextvalue);

            List<Object> datatoset = new List<Object>();
            // The write reuses the read's address layout, with the value appended last.
            datatoset.Add(new byte[] { (byte)swclotindex, (byte)(swclslot + 1) });

            datatoset.Add((byte)swcliostart);
            datatoset.Add(swclioend);
            datatoset.Add(sitextvalue);
            // The write is called with ret as it stands, false included, and its result replaces
            // ret. sitextvalue is still 0 when parsing was skipped or failed.
            ret = comdtcp1_write._DoCmd(ret, datatoset, ReceiveData);

            if (ret)
            {
                // An empty reply means success and clears TextValue; a reply with data keeps the
                // entry.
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
        /// Accepts "0x" or "0X" followed by a byte in hex. Bad hex returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                // Substring always drops the first two characters even though Contains finds the
                // prefix anywhere, so only text that starts with the prefix can pass.
                String hexstringbyprefix = TextValue.Substring(2);
                Byte sitextvalue;
                if (Byte.TryParse(hexstringbyprefix, System.Globalization.NumberStyles.AllowHexSpecifier, null, out sitextvalue)) ret = true;
            }
            else
            {
            }
            return ret;
        }
        /// <summary>
        /// No follow-up work after an update; it always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
