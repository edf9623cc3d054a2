/*
 * Shows and edits one hex byte in which each bit mirrors bit 6 of the second Cmd2_75 reply entry
 * for items 8 to 15 of the current channel and slot. Reading queries the items one by one and
 * packs the eight bits into Text as "0x" plus two hex digits. Saving first checks TextValue with
 * _checkinput, then for each item reads the reply again, replaces only bit 6 and writes it back
 * through Cmd2_74. Channel and slot are read from TDIInfo_List on every call, and a bool carries
 * success from step to step. Only the slot overrides talk to the device.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7OutputStateforFieldbusFaultDM : TreeDetailParaItem
    {
        #region Override Const
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:OUTPUT State for Fieldbus Fault(0xXX) ";
            }
        }
        #endregion Override Const
        #region Update

        /// <summary>
        /// Returns false whatever ret is, so the master-level update never reads anything.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Runs the bit-gathering read only when earlier steps succeeded, and passes a false ret on
        /// untouched.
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

        /// <summary>
        /// Both TCP slot reads return ret unchanged and send no request.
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
            }
            return ret;
        }

        #endregion Update
        #region Save
        /// <summary>
        /// Master and slave saves report failure no matter what ret is.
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
        /// Validation runs before any write because _dosaveslot parses with Convert.ToByte and has
        /// no format check of its own.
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
        /// Like the TCP reads, the TCP saves hand ret back as given.
        /// </summary>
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
        /// <summary>
        /// Uses the same path as _updateSlotMaster, so master and slave slot reads give identical
        /// results.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        /// <summary>
        /// Builds the displayed byte so that bit n of the result is bit 6 of reply entry 1 for item
        /// 8 + n. It returns false if any item read fails, and Text then stays empty.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are cleared first so a failed read never leaves an old value on screen.
            Text = "";
            TextValue = "";


            bool update_ok = true;

            int channel = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slot_index = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            List<int> did = new List<int>();
            did.Clear();
            Quabelix.AddCommand.Cmd2_75 com = new Quabelix.AddCommand.Cmd2_75();


            // Items 8 to 15 map in order to result bits 0 to 7. After the first failed read the
            // guard below skips the remaining items.
            for (int i = 8; i < 16; i++)
            {
                if (update_ok)
                {
                    List<object> RecData = new List<object>();
                    RecData.Clear();
                    update_ok = com._DoCmd(update_ok, new List<object> { channel, slot_index, i }, RecData);

                    if (update_ok)
                    {
                        // A reply with fewer than three entries adds no bit, which leaves did
                        // short and leads to the "--" text below.
                        if (RecData.Count >= 3)
                        {
                            // Mask 01000000 keeps bit 6, and the shift turns it into 0 or 1; for
                            // example, an entry 1 of 0x4C gives 1 and 0x0C gives 0.
                            did.Add((((byte)RecData[1]) & Convert.ToByte("01000000", 2)) >> 6);
                        }
                    }
                }
            }

            if (update_ok)
            {
                Text = "";
                // A full byte needs all eight bits. For example, items 8 and 10 set with the rest
                // clear give did [1,0,1,0,0,0,0,0], data 1 + 4 = 5 and Text "0x05".
                if (did.Count >= 8)
                {
                    byte data = (byte)(did[0] +
                                               (did[1] << 1) +
                                               (did[2] << 2) +
                                               (did[3] << 3) +
                                               (did[4] << 4) +
                                               (did[5] << 5) +
                                               (did[6] << 6) +
                                               (did[7] << 7));

                    Text = "0x" + data.ToString("X2");
                }
                else
                {
                    // Shown when every read succeeded but at least one reply was too short.
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return update_ok;
        }

        /// <summary>
        /// Reads the whole byte with a single TcpPara01_R request instead of eight item reads. The
        /// slot is addressed as slot_index + 1, with axis and parameter 0, and the first reply
        /// entry becomes Text in hex. If the reply has no entries, Text stays empty and the method
        /// still returns true.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara01_R com = new TcpPara01_R();

            bool update_ok = true;
            List<object> RecData = new List<object>();

            int channel = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slot_index = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);



            byte axis = 0;
            byte para = 0;
            update_ok = com._DoCmd(update_ok, new List<object> { new byte[] { (byte)channel, (byte)(slot_index + 1) }, axis, para }, RecData);

            if (update_ok)
            {
                if (RecData.Count >= 1)
                {
                    byte data = (byte)RecData[0];
                    Text = "0x" + data.ToString("X2");
                }
            }

            return update_ok;
        }

        /// <summary>
        /// Writes the byte in TextValue back one bit at a time. For each item 8 to 15 it reads the
        /// current reply, keeps every bit of entry 1 except bit 6, sets bit 6 from the matching
        /// input bit and sends the result with entry 2 unchanged.
        /// </summary>
        private bool _dosaveslot()
        {
            bool SetOk = true;

            int channel = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slot_index = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            string str = "";
            // Only the text after the first two characters is parsed, so TextValue is expected to
            // start with the prefix, as _checkinput has already required.
            if ((TextValue.Contains("0x")) || (TextValue.Contains("0X")))
            {
                str = TextValue.Substring(2);
            }
            byte value = Convert.ToByte(str, 16);

            if ((value < 0) || (value > 255))
            {
                SetOk = false;
            }
            else
            {
                // did[n] holds bit n of the value; for example, 0xA5 (10100101) gives
                // [1,0,1,0,0,1,0,1].
                byte[] did = new byte[8];
                did[0] = (byte)(value & 0x01);
                did[1] = (byte)((value & 0x02) >> 1);
                did[2] = (byte)((value & 0x04) >> 2);
                did[3] = (byte)((value & 0x08) >> 3);
                did[4] = (byte)((value & 0x10) >> 4);
                did[5] = (byte)((value & 0x20) >> 5);
                did[6] = (byte)((value & 0x40) >> 6);
                did[7] = (byte)((value & 0x80) >> 7);

                Quabelix.AddCommand.Cmd2_75 com = new Quabelix.AddCommand.Cmd2_75();
                Quabelix.AddCommand.Cmd2_74 comcb = new Quabelix.AddCommand.Cmd2_74();
                // SetOk is passed into each command and replaced by that command's result, so the
                // value returned is the one left by the last step.
                for (int i = 8; i < 16; i++)
                {
                    List<object> RecData = new List<object>();

                    RecData.Clear();
                    SetOk = com._DoCmd(SetOk, new List<object> { channel, slot_index, i }, RecData);
                    if (SetOk)
                    {
                        if (RecData.Count >= 3)
                        {
                            // 0xBF clears bit 6, so adding the shifted input bit cannot carry into
                            // other bits. For example, entry 1 = 0x12 with did[0] = 1 gives 0x12 +
                            // 0x40 = 0x52, and entry 1 = 0x52 with a 0 bit gives 0x12.
                            byte data0 = (byte)((byte)RecData[1] & 0xBF);
                            byte data = (byte)(data0 + (byte)(did[i - 8] << 6));
                            // Entry 2 is sent back exactly as read, so only bit 6 of each item
                            // changes.
                            byte data2 = (byte)RecData[2];


                            List<object> recdata2 = new List<object>();
                            recdata2.Clear();

                            // Cmd2_74 receives the channel, slot, item, the new entry 1 and the
                            // kept entry 2.
                            SetOk = comcb._DoCmd(SetOk, new List<object> { channel, slot_index, i, data, data2 }, recdata2);
                            if (SetOk && (recdata2.Count >= 0))
                            {
                                // After a successful write the edit text is cleared; otherwise it
                                // is kept so the user can try again.
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }
                        }
                    }
                    else
                    {
                        // A failed read also blanks the displayed value.
                        Text = "";
                        TextValue = TextValue;
                    }
                }
            }
            return SetOk;
        }

        /// <summary>
        /// Single-request write path that sends the hex byte from TextValue with TcpPara01_W to
        /// slot_index + 1, axis 0 and parameter 0. Only a lowercase "0x" prefix is recognised here,
        /// and any other text sets SetOk to false before the write call. An empty reply clears
        /// TextValue.
        /// </summary>
        private bool _dosaveslottcp()
        {
            bool SetOk = true;

            TcpPara01_W com = new TcpPara01_W();

            List<object> RecData = new List<object>();

            int channel = Convert.ToInt32(TDIInfo_List.Channel.Content);
            int slot_index = Convert.ToInt32(TDIInfo_List.SlotIndex.Content);

            int axis = 0;

            byte para = 0;




            string str = "";
            if (TextValue.Contains("0x"))
            {
                str = TextValue.Substring(2);
            }
            else
            {
                SetOk = false;
            }

            byte data = Convert.ToByte(str, 16);

           


            SetOk = com._DoCmd(SetOk, new List<object> { new byte[] { (byte)channel, (byte)(slot_index + 1) }, (byte)axis, para,data }, RecData);
            if (SetOk)
            {
                if (RecData.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return SetOk;
        }

        /// <summary>
        /// A prefix is required, and non-hex text or values above 0xFF return false.
        /// </summary>
        private bool _checkinput()
        {
            // For example, "0x1F" and "0X1f" pass, while "1F", "0x" and "0x100" fail. The parsed
            // byte itself is discarded; only the result matters.
            bool ret = false;

            if ((TextValue.Contains("0x")) || (TextValue.Contains("0X")))
            {
                // The first two characters are dropped wherever the prefix was found, so text such
                // as "a0x1" leaves "x1" and fails the parse.
                string str = TextValue.Substring(2);

                byte value;

                if (byte.TryParse(str, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                {
                    ret = true;
                }
            }
            else
            {
            }
            return ret;
        }
        #endregion Save
        /// <summary>
        /// No work follows an update, so this step always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
