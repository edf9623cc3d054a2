/*
 * Defines six tree-detail items that each show a packed bit field of a slot module as a two-digit
 * hex string in Text. Each item's slot refresh sends one per-channel read command (Cmd2_81 or
 * Cmd2_83) over a fixed channel range. It picks one bit out of byte 1 of every response and packs
 * those bits into a byte, lowest channel first. A failed command empties Text, and a response that
 * is too short shows "--". The refresh loops thread a bool ret through each step, so once one
 * command fails the later ones are skipped. Only the open-circuit item writes to the device: it
 * validates a "0x"-prefixed hex entry in TextValue, then rewrites bit 5 of channels 16–23 by a
 * read-modify-write.
 */
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    #region 0-7User Setting Value Lower Limit Error
    /// <summary>
    /// 0-7User Setting Value Lower Limit Error
    /// </summary>
    public class TDPI_0_7UserSettingValueLowerLimitErrorAY : TreeDetailParaItem
    {
        /// <summary>
        /// 0-7User Setting Value Lower Limit Error
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch 7-0:User Setting Value Lower Limit Error"; }
        }


        #region SlotSrv Accessable

        /// <summary>
        /// Non-slot master refresh is not supported by this item: it reports failure whatever flag
        /// it receives.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }


        /// <summary>
        /// Slot master refresh runs the Cmd2_81 read only when earlier steps succeeded, and returns
        /// the read's own result so the caller sees a command failure.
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


        /// <summary>
        /// The master, slave and slot-master saves report failure; this item has no write path.
        /// </summary>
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
            return false;
        }


        /// <summary>
        /// The slave slot save returns the incoming flag unchanged and sends nothing, so a reported
        /// success does not change the device.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            return ret;
        }


        /// <summary>
        /// The slave slot refresh uses the same Cmd2_81 read as the master slot path.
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
        /// Reads channels 0 and 1 with Cmd2_81 and builds Text from bit 0 of byte 1 of each
        /// response; channel 0 becomes bit 0 of the shown value and channel 1 becomes bit 1.
        /// Example: byte 1 values 0x03 and 0x02 give bits 1 and 0, so Text is "0x01". Returns false
        /// if any command fails.
        /// </summary>
        private bool _doupdateslot()
        {
            // Cleared first so that a failed or partial read never leaves the previous value on
            // screen.
            Text = "";

            Cmd2_81 cmd8181 = new Cmd2_81();
            bool ret = true;

            // Channel and slot are unboxed to int, so both Content values must hold boxed ints or
            // the cast throws.
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            // Holds one 0/1 value per channel in query order; an entry's position becomes its bit
            // position when packed.
            List<int> byteS = new List<int>(); byteS.Clear();

            for (int i = 0; i < 2; i++)
            {
                // After a command fails, the remaining channels are not queried and ret stays
                // false.
                if (ret)
                {
                    // A fresh response list per channel, so values from the previous channel
                    // cannot be read again.
                    List<object> rsp = new List<object>(); rsp.Clear();
                    // Arguments are channel, slot and the per-channel index i; the command fills
                    // rsp.
                    ret = cmd8181._DoCmd(ret, new List<object> { ch, slot, i }, rsp);

                    if (ret)
                    {
                        // A response with fewer than three items adds no bit, which later fails
                        // the count check and shows "--".
                        if (rsp.Count >= 3)
                        {
                            // rsp[1] must hold a boxed byte; unboxing another numeric type
                            // straight to byte throws InvalidCastException.
                            byte tmp = (byte)rsp[1];
                            // Mask 0b00000001 keeps only bit 0, so each entry is 0 or 1.
                            byteS.Add((tmp & Convert.ToByte("00000001", 2)));
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";

                // Both channels must have contributed a bit; otherwise the value is incomplete and
                // "--" is shown instead.
                if (byteS.Count >= 2)
                {
                    // At most 1 + 2 = 3, so the cast to byte cannot overflow.
                    byte tmp = (byte)(byteS[0] + (byteS[1] << 1));

                    // X2 pads to two upper-case hex digits, e.g. 3 becomes "0x03".
                    Text = "0x" + tmp.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--", which keeps the two cases
                // apart.
                Text = "";
            }
            return ret;
        }


        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara07_R_1byte tcp07 = new TcpPara07_R_1byte();
            bool ret = true;

            List<object> rsp = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            Byte index = 0x00;
            Byte size = 0x00;
            ret = tcp07._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, index, size }, rsp);

            if (ret)
            {
                if (rsp.Count >= 1)
                {
                    byte tmp = (byte)rsp[0];

                    Text = "0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        #endregion SlotSrv Accessable

        #region after Save

        /// <summary>
        /// Nothing follows a refresh here; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion after Save
    }
    #endregion

    #region 0-7User Setting Value Upper Limit Error
    /// <summary>
    /// 0-7User Setting Value Upper Limit Error
    /// </summary>
    public class TDPI_0_7UserSettingValueUpperLimitErrorAM : TreeDetailParaItem
    {
        /// <summary>
        /// 0-7User Setting Value Upper Limit Error
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch 7-0:User Setting Value Upper Limit Error"; }
        }


        #region SlotSrv Accessable

        /// <summary>
        /// As in the other items, the non-slot refresh and save paths report failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }


        /// <summary>
        /// Slot master refresh runs the two-channel read only if the flag is still true.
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
            return false;
        }


        /// <summary>
        /// Returns the flag unchanged; nothing is written to the device.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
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

        /// <summary>
        /// Reads channels 2 and 3 with Cmd2_81 and takes bit 1 of byte 1 of each response; channel
        /// 2 becomes bit 0 of the shown value and channel 3 becomes bit 1. Example: byte 1 values
        /// 0x02 and 0x03 both have bit 1 set, giving 1 + 2 = 3 and Text "0x03".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";

            Cmd2_81 cmd8181 = new Cmd2_81();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> byteS = new List<int>(); byteS.Clear();

            // The loop index is sent as the channel index. Changing the bounds changes which
            // channels are queried, while byteS still fills from position 0.
            for (int i = 2; i < 4; i++)
            {
                if (ret)
                {
                    List<object> rsp = new List<object>(); rsp.Clear();
                    ret = cmd8181._DoCmd(ret, new List<object> { ch, slot, i }, rsp);

                    if (ret)
                    {
                        if (rsp.Count >= 3)
                        {
                            byte tmp = (byte)rsp[1];
                            // Mask 0b00000010 isolates bit 1, and the shift by one turns it into 0
                            // or 1 so the packing below can use plain shifts.
                            byteS.Add((tmp & Convert.ToByte("00000010", 2)) >> 1);
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";

                // Fewer than two collected bits means at least one short response, which is shown
                // as "--".
                if (byteS.Count >= 2)
                {
                    // byteS[0] comes from channel 2, so the lowest result bit belongs to the
                    // lowest queried channel.
                    byte tmp = (byte)(byteS[0] + (byteS[1] << 1));

                    Text = "0x" + tmp.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A command failed, so Text is left empty.
                Text = "";
            }
            return ret;
        }


        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara07_R_1byte tcp07 = new TcpPara07_R_1byte();
            bool ret = true;

            List<object> rsp = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            Byte index = 0x00;
            Byte size = 0x00;
            ret = tcp07._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, index, size }, rsp);

            if (ret)
            {
                if (rsp.Count >= 1)
                {
                    byte tmp = (byte)rsp[0];

                    Text = "0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        #endregion SlotSrv Accessable

        #region after Save

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion after Save
    }
    #endregion

    #region 0-7User Setting Value Upper Limit Error
    /// <summary>
    /// 0-7User Setting Value Upper Limit Error
    /// </summary>
    public class TDPI_0_7UserSettingValueUpperLimitErrorAX : TreeDetailParaItem
    {
        /// <summary>
        /// 0-7User Setting Value Upper Limit Error
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch 7-0:User Setting Value Upper Limit Error"; }
        }


        #region SlotSrv Accessable

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }


        /// <summary>
        /// Slot master refresh runs the four-channel read only if the flag is still true.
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
            return false;
        }


        /// <summary>
        /// Returns the flag unchanged; nothing is written to the device.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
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

        /// <summary>
        /// Reads channels 0–3 with Cmd2_81 and packs bit 1 of each response's byte 1 into the low
        /// nibble of the shown value. Example: bits 1, 0, 1, 1 for channels 0–3 give 1 + 0 + 4 + 8
        /// = 13, shown as "0x0D".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";

            Cmd2_81 cmd8181 = new Cmd2_81();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> byteS = new List<int>(); byteS.Clear();

            // Four iterations with one command each; a failure part way through stops the
            // remaining queries.
            for (int i = 0; i < 4; i++)
            {
                if (ret)
                {
                    List<object> rsp = new List<object>(); rsp.Clear();
                    ret = cmd8181._DoCmd(ret, new List<object> { ch, slot, i }, rsp);

                    if (ret)
                    {
                        if (rsp.Count >= 3)
                        {
                            byte tmp = (byte)rsp[1];
                            // Same bit-1 extraction as the two-channel upper-limit items.
                            byteS.Add((tmp & Convert.ToByte("00000010", 2)) >> 1);
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";

                // All four bits are needed; a short response drops one and the value falls back to
                // "--".
                if (byteS.Count >= 4)
                {
                    // At most 15, so the high nibble of the shown byte is always 0.
                    byte tmp = (byte)(byteS[0] + (byteS[1] << 1) + (byteS[2] << 2) + (byteS[3] << 3));

                    Text = "0x" + tmp.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A command failed, so Text is left empty.
                Text = "";
            }
            return ret;
        }


        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara07_R_1byte tcp07 = new TcpPara07_R_1byte();
            bool ret = true;

            List<object> rsp = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            Byte index = 0x00;
            Byte size = 0x00;
            ret = tcp07._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, index, size }, rsp);

            if (ret)
            {
                if (rsp.Count >= 1)
                {
                    byte tmp = (byte)rsp[0];

                    Text = "0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        #endregion SlotSrv Accessable

        #region after Save

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion after Save
    }
    #endregion

    #region 0-7User Setting Value Upper Limit Error
    /// <summary>
    /// 0-7User Setting Value Upper Limit Error
    /// </summary>
    public class TDPI_0_7UserSettingValueUpperLimitErrorAY : TreeDetailParaItem
    {
        /// <summary>
        /// 0-7User Setting Value Upper Limit Error
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch 7-0:User Setting Value Upper Limit Error"; }
        }


        #region SlotSrv Accessable

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }


        /// <summary>
        /// Slot master refresh runs the two-channel read only if the flag is still true.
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
            return false;
        }


        protected override bool _saveSlotMSlave(bool ret)
        {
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

        /// <summary>
        /// Reads channels 0 and 1 with Cmd2_81 like the lower-limit item, but takes bit 1 of byte 1
        /// instead of bit 0, so the two items read different bits from the same responses. Example:
        /// byte 1 values 0x02 and 0x01 give bits 1 and 0, so Text is "0x01".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";

            Cmd2_81 cmd8181 = new Cmd2_81();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> byteS = new List<int>(); byteS.Clear();

            for (int i = 0; i < 2; i++)
            {
                if (ret)
                {
                    List<object> rsp = new List<object>(); rsp.Clear();
                    ret = cmd8181._DoCmd(ret, new List<object> { ch, slot, i }, rsp);

                    if (ret)
                    {
                        if (rsp.Count >= 3)
                        {
                            byte tmp = (byte)rsp[1];
                            // Bit 1 is shifted down to 0 or 1 before it is stored.
                            byteS.Add((tmp & Convert.ToByte("00000010", 2)) >> 1);
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";

                // A short response for either channel leaves fewer than two entries and shows
                // "--".
                if (byteS.Count >= 2)
                {
                    // Channel 0 is bit 0 and channel 1 is bit 1; the maximum is 3.
                    byte tmp = (byte)(byteS[0] + (byteS[1] << 1));

                    Text = "0x" + tmp.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A command failed, so Text is left empty.
                Text = "";
            }
            return ret;
        }


        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara07_R_1byte tcp07 = new TcpPara07_R_1byte();
            bool ret = true;

            List<object> rsp = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            Byte index = 0x00;
            Byte size = 0x00;
            ret = tcp07._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, index, size }, rsp);

            if (ret)
            {
                if (rsp.Count >= 1)
                {
                    byte tmp = (byte)rsp[0];

                    Text = "0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        #endregion SlotSrv Accessable

        #region after Save

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion after Save
    }
    #endregion

    #region 16-23Channel Open Circuit Detection(0xXX)
    /// <summary>
    /// 16-23Channel Open Circuit Detection(0xXX)
    /// </summary>
    public class TDPI_16_23ChannelOpenCircuitDetection : TreeDetailParaItem
    {
        /// <summary>
        /// 16-23Channel Open Circuit Detection(0xXX)
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch23-16:Open Circuit Detection(0xXX)"; }
        }


        #region SlotSrv Accessable

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }


        /// <summary>
        /// The master slot refresh sends no command and leaves Text as it is; only the slave slot
        /// path below reads the device.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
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


        protected override bool _saveMaster(bool ret)
        {
            return false;
        }


        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }


        /// <summary>
        /// The master slot save returns the flag without writing; writes happen only on the slave
        /// slot path.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }


        /// <summary>
        /// Validation runs before writing, so _dosaveslot only sees a TextValue with a 0x or 0X
        /// prefix and a value in 0–0xFF. Invalid input returns false and nothing is sent.
        /// </summary>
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


        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Reads channels 16–23 with Cmd2_83 and packs bit 5 of byte 1 of each response into one
        /// byte, channel 16 as bit 0 and channel 23 as bit 7. Example: if only channels 16 and 23
        /// report bit 5 set, the result is 0x01 + 0x80, shown as "0x81".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            // The pending user entry in TextValue is also cleared, so a value typed before a
            // refresh is discarded.
            TextValue = "";

            Cmd2_83 cmd8183 = new Cmd2_83();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> byteS = new List<int>(); byteS.Clear();

            // i is both the channel index sent to the device and, minus 16, the bit position in
            // the result.
            for (int i = 16; i < 24; i++)
            {
                if (ret)
                {
                    List<object> rsp = new List<object>(); rsp.Clear();
                    ret = cmd8183._DoCmd(ret, new List<object> { ch, slot, i }, rsp);

                    if (ret)
                    {
                        if (rsp.Count >= 3)
                        {
                            byte data = (byte)rsp[1];

                            // Shifting right by five and masking with 1 yields bit 5 as 0 or 1;
                            // e.g. byte 0x20 gives 1 and 0xDF gives 0.
                            int rtdata = 0x01 & ((int)data >> 5);

                            byteS.Add(rtdata);
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";

                // All eight channels must answer with at least three items; a short response
                // leaves fewer bits and shows "--".
                if (byteS.Count >= 8)
                {
                    // Each entry lands on its own bit, so the sum is at most 0xFF and the cast
                    // keeps every bit.
                    byte tmp = (byte)(byteS[0] + (byteS[1] << 1) + (byteS[2] << 2) + (byteS[3] << 3) + (byteS[4] << 4) + (byteS[5] << 5) + (byteS[6] << 6) + (byteS[7] << 7));

                    Text = "0x" + tmp.ToString("X2");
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

            TcpPara06_R_1byte tcp06 = new TcpPara06_R_1byte();
            bool ret = true;

            List<object> rsp = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            Byte index = 0x08;
            Byte size = 0x00;
            ret = tcp06._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, index, size }, rsp);

            if (ret)
            {
                if (rsp.Count >= 1)
                {
                    byte tmp = (byte)rsp[0];

                    Text = "0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes the hex value in TextValue to bit 5 of channels 16–23, one read-modify-write per
        /// channel. It reads the channel's current byte with Cmd2_83, replaces only bit 5, and
        /// sends the byte back with Cmd2_78 together with the flag byte from the same read. Bit k
        /// of the entered value goes to channel 16 + k.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;

            string tmpString = "";
            // Accepts either prefix case, matching _checkinput; the first two characters are
            // dropped and only the hex digits are parsed.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                tmpString = TextValue.Substring(2);
            }

            // Convert.ToByte throws, rather than returning false, on text that is empty, not hex
            // or above 0xFF. On the save path the earlier _checkinput call keeps such input out.
            byte newvalue = Convert.ToByte(tmpString, 16);

            if (newvalue >= 0 && newvalue <= 0xFF)
            {
                // One 0/1 entry per channel: wbyte[k] is bit k of the entered value. Example: 0xA5
                // = 1010 0101 gives {1,0,1,0,0,1,0,1}, so channels 16, 18, 21 and 23 get bit 5
                // set.
                byte[] wbyte = new byte[8];

                wbyte[0] = (byte)((newvalue & 0x1) >> 0);
                wbyte[1] = (byte)((newvalue & 0x2) >> 1);
                wbyte[2] = (byte)((newvalue & 0x4) >> 2);
                wbyte[3] = (byte)((newvalue & 0x8) >> 3);
                wbyte[4] = (byte)((newvalue & 0x10) >> 4);
                wbyte[5] = (byte)((newvalue & 0x20) >> 5);
                wbyte[6] = (byte)((newvalue & 0x40) >> 6);
                wbyte[7] = (byte)((newvalue & 0x80) >> 7);


                Cmd2_83 cmd8183 = new Cmd2_83();
                Cmd2_78 cmd8178 = new Cmd2_78();
                // ret from the previous channel is passed into each command call rather than
                // tested before the call.
                for (int i = 16; i < 24; i++)
                {
                    List<object> rsp = new List<object>(); rsp.Clear();
                    // Reads the channel's current byte first so that the write below keeps every
                    // bit except bit 5.
                    ret = cmd8183._DoCmd(ret, new List<object> { ch, slot, i }, rsp);

                    if (ret)
                    {
                        if (rsp.Count >= 3)
                        {
                            // 0xDF clears bit 5 only; e.g. a current byte 0x3A becomes 0x1A.
                            byte tmp = (byte)((byte)rsp[1] & 0xDF);
                            // Adds the shifted entry bit back into bit 5. Because bit 5 was just
                            // cleared, the addition cannot carry: 0x1A with a 1 bit gives 0x3A,
                            // and with a 0 bit it stays 0x1A.
                            byte value = (byte)(tmp + (wbyte[i - 16] << 5));
                            // The third response item is sent back unchanged alongside the new
                            // byte.
                            byte flag = (byte)rsp[2];
                            List<object> rsp2 = new List<object>(); rsp2.Clear();
                            // Write arguments are channel, slot, channel index, the new byte and
                            // the echoed flag byte.
                            ret = cmd8178._DoCmd(ret, new List<object> { ch, slot, i, value, flag }, rsp2);
                            if (ret && rsp2.Count >= 0)
                            {
                                // A successful write clears the pending entry.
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
                        // On a failed read Text is emptied, while the user's entry in TextValue is
                        // kept.
                        Text = "";
                        TextValue = TextValue;
                    }
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara06_W_1byte tcp06 = new TcpPara06_W_1byte();
            bool ret = true;

            List<object> rsp = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int index = 8;
            byte size = 0x00;
            string tmpString = "";
            if (TextValue.Contains("0x"))
            {
                tmpString = TextValue.Substring(2);
            }
            else
            {
                ret = false;
            }

            byte tmpValue = Convert.ToByte(tmpString, 16);

            ret = tcp06._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, (byte)index, size, tmpValue }, rsp);

            if (ret)
            {
                if (rsp.Count == 0)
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
        /// Returns true only when TextValue contains "0x" or "0X" and the text after its first two
        /// characters parses as hex in 0–0xFF. Example: "0x1F" passes as 31, "0x100" fails the
        /// range check, and "1F" fails for lack of a prefix.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                // Two characters are stripped because int.TryParse with NumberStyles.HexNumber
                // rejects a 0x prefix.
                string s = TextValue.Substring(2);
                int v;
                // The v >= 0 test matters, because HexNumber parses eight-digit values such as
                // FFFFFFFF as negative ints.
                if (int.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v) && v >= 0 && v <= 0xFF)
                {
                    ret = true;
                }
            }
            else
            {

            }
            return ret;
        }

        #endregion SlotSrv Accessable

        #region after Save

        /// <summary>
        /// Nothing follows a refresh or save; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion after Save
    }
    #endregion

    #region 16-23Exceed ON/OFF Counter Limit
    /// <summary>
    /// 16-23Exceed ON/OFF Counter Limit
    /// </summary>
    public class TDPI_16_23ExceedOnOffCountLimit : TreeDetailParaItem
    {
        /// <summary>
        /// 16-23Exceed ON/OFF Counter Limit
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch 23-16:Exceeded ON/OFF Counter Limit"; }
        }


        #region SlotSrv Accessable

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }


        /// <summary>
        /// Slot master refresh runs the eight-channel read only if the flag is still true.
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
            return false;
        }


        /// <summary>
        /// Returns the flag unchanged; this item writes nothing to the device.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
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

        /// <summary>
        /// Reads channels 16–23 with Cmd2_81 and packs bit 4 of byte 1 from each response into one
        /// byte, channel 16 as bit 0. Example: byte 1 = 0x10 for channels 16 and 17 and 0x00 for
        /// the rest gives 1 + 2 = 3, shown as "0x03".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";

            Cmd2_81 cmd8181 = new Cmd2_81();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            List<int> byteS = new List<int>(); byteS.Clear();

            // A command failure stops the remaining queries, and the resulting false leaves Text
            // empty.
            for (int i = 16; i < 24; i++)
            {
                if (ret)
                {
                    List<object> rsp = new List<object>(); rsp.Clear();
                    ret = cmd8181._DoCmd(ret, new List<object> { ch, slot, i }, rsp);

                    if (ret)
                    {
                        if (rsp.Count >= 3)
                        {
                            byte tmp = (byte)rsp[1];
                            // Mask 0b00010000 followed by a shift of four gives bit 4 as 0 or 1.
                            byteS.Add((tmp & Convert.ToByte("00010000", 2)) >> 4);
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";

                // Eight entries are needed; any short response leaves fewer and shows "--".
                if (byteS.Count >= 8)
                {
                    // Entry k lands on bit k, so channel 23 becomes the top bit and the sum fits
                    // in a byte.
                    byte tmp = (byte)(byteS[0] + (byteS[1] << 1) + (byteS[2] << 2) + (byteS[3] << 3) + (byteS[4] << 4) + (byteS[5] << 5) + (byteS[6] << 6) + (byteS[7] << 7));

                    Text = "0x" + tmp.ToString("X2");
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A command failed, so Text is left empty.
                Text = "";
            }
            return ret;
        }


        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara0B_R_1byte tcp0B = new TcpPara0B_R_1byte();
            bool ret = true;

            List<object> rsp = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            Byte index = 0x08;
            Byte size = 0x00;
            ret = tcp0B._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(slot + 1) }, index, size }, rsp);

            if (ret)
            {
                if (rsp.Count >= 1)
                {
                    byte tmp = (byte)rsp[0];

                    Text = "0x" + tmp.ToString("X2");
                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            bool ret = true;

            return ret;
        }

        #endregion SlotSrv Accessable

        #region after Save

        /// <summary>
        /// Nothing follows a refresh; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion after Save
    }
    #endregion
}
