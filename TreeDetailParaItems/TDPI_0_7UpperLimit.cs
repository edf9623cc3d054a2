/*
 * Three tree-detail parameter items show and edit a small hex value for one channel and slot,
 * built from one bit held in each of several indexed device entries. Reading queries each entry
 * with Cmd2_83 and takes bit 1 of the second returned byte; the lowest index becomes bit 0 of the
 * shown value. Saving runs _checkinput and then _dosaveslot. For each index, _dosaveslot reads the
 * entry, replaces only that bit with the matching bit of the entered value, and writes both bytes
 * back with Cmd2_78. The plain item covers indices 0 and 1, the AM item indices 2 and 3, and the
 * AX item indices 0 to 3. Text holds the value read from the device and TextValue the user's
 * entry, which a successful write clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.IO.Ports;
using System.Windows.Threading;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Covers entry indices 0 and 1, so the value it shows runs from 0x00 to 0x03.
    /// </summary>
    public class TDPI_0_7UpperLimit : TreeDetailParaItem
    {
        /// <summary>
        /// All three items in this file return this same caption, so the caption alone does not
        /// tell them apart.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:Upper Limit(0xXX)";
            }
        }

        /// <summary>
        /// Returns false whatever ret holds, so a master-level read through this item never
        /// succeeds.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only while the incoming result is still true; a false ret is handed straight back
        /// without touching the device.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Like _updateMaster, this reports failure regardless of ret.
        /// </summary>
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
        /// Saving at master level returns false for any input, as does the slave variant below.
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
        /// _checkinput must come first because _dosaveslot parses TextValue with no exception
        /// handling, so only text that already parsed as a hex byte may reach it. A false result
        /// from either step ends the chain and is returned.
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
        /// <summary>
        /// Same check-then-write sequence as _saveSlotMaster, so both slot roles end in the same
        /// device writes.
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

        /// <summary>
        /// Shares _doupdateslot with the master slot path, so both roles read the same entries and
        /// show the same value.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        #region //通过83 82接口操作
        /// <summary>
        /// Queries Cmd2_83 for index 0 and then index 1, keeping bit 1 of Rv[1] from each reply,
        /// and builds the shown value with index 0 as bit 0. Example: replies whose Rv[1] are 0x06
        /// and 0x01 give bits 1 and 0, so Text becomes 0x01.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are blanked first, so a failed read leaves nothing from an earlier read
            // on screen.
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_83 R83 = new AddCommand.Cmd2_83();
            bool ret = true;
            // Channel and slot are unboxed from the Content of TDIInfo_List's Channel and
            // SlotIndex. The cast to int throws if Content holds any other type.
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            List<int> resuct = new List<int>();
            resuct.Clear();
            // After a query fails, ret stays false and the remaining index is skipped, not
            // queried.
            for (int i = 0; i < 2; i++)
            {
                if (ret)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R83._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, }, Rv);
                    if (ret)
                    {
                        // A reply with fewer than three items adds no bit, and that later shows as
                        // -- instead of a value.
                        if (Rv.Count >= 3)
                        {
                            // Convert.ToByte with base 2 yields the mask 0x02. The shift moves bit
                            // 1 down, so each list entry is 0 or 1.
                            resuct.Add(((byte)Rv[1] & Convert.ToByte("00000010", 2)) >> 1);
                        }
                    }
                }
            }
           
                if (ret)
                {
                    Text = "";
                    // Both bits must be present. If any reply was short, the count is below two
                    // and the value is shown as --.
                    if (resuct.Count >= 2)
                    {
                        // Example: resuct = [1, 1] gives 1 + (1 << 1) = 3, which the two-digit
                        // uppercase hex format shows as 0x03.
                        byte data = (byte)(resuct[0] + (resuct[1] << 1));
                        Text = @"0x" + data.ToString("X2");
                    }
                    else
                    {
                        Text = @"--";
                    }
                }
                else
                {
                    // A failed query leaves Text empty, while a short reply shows --, so the two
                    // cases look different on screen.
                    Text = "";
                }
          
            return ret;
        }
        #endregion


        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // TCP  止投缓化上限阈值  
            TcpPara01_R p = new TcpPara01_R();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int p1 = 0;
            byte pfix = 0x00;
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, (byte)p1, pfix }, Rv);
            if (ret)
            {
                if (Rv.Count >= 1)
                {
                    byte data = (byte)Rv[0];
                    Text = @"0x" + data.ToString("X2");
                }                 
            }
            return ret;
        }

        #region //通过83 78接口操作
        /// <summary>
        /// Writes the low two bits of the entered value back to the device, one bit per index, and
        /// keeps every other bit of each entry as the device reported it.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            string divstring = "";
            // Substring(2) drops the first two characters, which are the prefix when TextValue
            // begins with it.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                divstring = TextValue.Substring(2);
            }
            // The parse is not wrapped in a try block here; it relies on the save override having
            // run _checkinput on the same TextValue.
            byte savevalue = Convert.ToByte(divstring, 16);

            if (savevalue >= 0 && savevalue <= 255)
            {
                // Only bits 0 and 1 of the entered value are used and higher bits are dropped.
                // Example: 0xFE gives resultset = [0, 1].
                byte[] resultset = new byte[2];
                #region 获取2位 bit
                resultset[0] = (byte)(savevalue & 0x01);
                resultset[1] = (byte)((savevalue & 0x02) >> 1);
                #endregion

                AddCommand.Cmd2_83 R83 = new AddCommand.Cmd2_83();
                AddCommand.Cmd2_78 W78 = new AddCommand.Cmd2_78();
                // Each index is read before it is written, so the write can carry the entry's
                // other bits unchanged. The loop does not break on failure but passes the running
                // ret into every _DoCmd call.
                for (int i = 0; i < 2; i++)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R83._DoCmd(ret, new List<object>() { Chn, SlotIndex, i }, Rv);
                    if (ret)
                    {
                        if (Rv.Count >= 3)
                        {
                            // 0xFD clears bit 1 and keeps the other seven bits of the second byte.
                            byte BitA1 = (byte)((byte)Rv[1]&0xFD);
                            // The chosen bit goes into bit 1, the same position _doupdateslot
                            // reads. Example: with Rv[1] = 0x07, bit 0 gives 0x05 and bit 1 gives
                            // 0x07.
                            byte BitA2 = (byte)(BitA1 + (resultset[i] << 1));
                            // The third byte is sent back exactly as the read returned it.
                            byte BitA3 = (byte)Rv[2];

                            List<object> Rv2 = new List<object>();
                            Rv2.Clear();
                            // The write takes the same channel, slot and index as the read,
                            // followed by the two bytes.
                            ret = W78._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, BitA2, BitA3 }, Rv2);
                            // After a write reports success, the entry is cleared; otherwise
                            // TextValue keeps the user's text.
                            if (ret && Rv2.Count >= 0)
                            {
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
                        // A failed read blanks the shown value but keeps the entry, so it can be
                        // saved again.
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
        #endregion


        // tcp 数据交互
        private bool _dosaveslottcp()
        {
            // TCP  止投缓化上限阈值  
            TcpPara01_W p = new TcpPara01_W();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int p1 = 0;
            byte pfix = 0x00;
            string divstring = "";
            if (TextValue.Contains("0x"))
            {
                divstring = TextValue.Substring(2);

            }
            else
            {
                ret = false;
            }

            byte savevalue = Convert.ToByte(divstring, 16);
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, (byte)p1, pfix, savevalue }, Rv);
            if (ret)
            {
                if (Rv.Count == 0)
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
        /// Accepts only text that starts with a 0x or 0X prefix followed by hex digits. Text
        /// without the prefix or with bad digits returns false.
        /// </summary>
        bool _checkinput()
        {
            // Example: 0x1F passes. 0x1FF overflows a byte and 0xZZ is a format error, and both
            // return false instead of throwing into the save path.
            bool ret = false;
            // Contains finds the prefix anywhere, but Substring(2) always removes the first two
            // characters, so the prefix is expected at the start.
            if ((TextValue.Contains("0x") || TextValue.Contains("0X")))
            {

                string divstring = TextValue.Substring(2);
                byte savevalue;
                try { savevalue = Convert.ToByte(divstring, 16); }
                catch (FormatException) { return false; }
                catch (OverflowException) { return false; }
                catch (ArgumentException) { return false; }
                if (savevalue >= 0x00 && savevalue <= 0xFF)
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
        /// No follow-up work runs after an update; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }


    /// <summary>
    /// Same as TDPI_0_7UpperLimit but over entry indices 2 and 3, which become bits 0 and 1 of the
    /// shown value.
    /// </summary>
    public class TDPI_0_7UpperLimitAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:Upper Limit(0xXX)";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only while ret is true and otherwise passes the failure through untouched.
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
        /// <summary>
        /// _checkinput guards _dosaveslot, whose parse is not protected against bad text.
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
        /// Shares _doupdateslot with the master slot path.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
      
        #region //通过83 82接口操作
        /// <summary>
        /// Reads indices 2 and 3 with Cmd2_83: index 2 gives bit 0 and index 3 gives bit 1.
        /// Example: bit 1 of Rv[1] set only in the reply for index 2 yields 0x01.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_83 R83 = new AddCommand.Cmd2_83();
            bool ret = true;
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            List<int> resuct = new List<int>();
            resuct.Clear();
            // Only the index range differs from the first item, and resuct is still filled from
            // position 0.
            for (int i = 2; i < 4; i++)
            {
                if (ret)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R83._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, }, Rv);
                    if (ret)
                    {
                        if (Rv.Count >= 3)
                        {
                            resuct.Add(((byte)Rv[1] & Convert.ToByte("00000010", 2)) >> 1);
                        }
                    }
                }
            }
            // A failed query shows empty Text; a short reply shows --.
            if (ret)
            {
                Text = "";
                if (resuct.Count >= 2)
                {
                    // Example: resuct = [0, 1] gives 0 + 2 = 2, shown as 0x02.
                    byte data = (byte)(resuct[0] + (resuct[1] << 1));
                    Text = @"0x" + data.ToString("X2");
                }
                else
                {
                    Text = @"--";
                }
            }
            else
            {
                Text = "";
            }

            return ret;
        }
        #endregion

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // TCP  止投缓化上限阈值  
            TcpPara01_R p = new TcpPara01_R();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int p1 = 0;
            byte pfix = 0x00;
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, (byte)p1, pfix }, Rv);
            if (ret)
            {
                if (Rv.Count >= 1)
                {
                    byte data = (byte)Rv[0];
                    Text = @"0x" + data.ToString("X2");
                }
            }
            return ret;
        }
        #region //通过83 78接口操作
        /// <summary>
        /// Writes bits 0 and 1 of the entered value into indices 2 and 3, and keeps all other bits
        /// of those entries.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            string divstring = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                divstring = TextValue.Substring(2);
            }
            byte savevalue = Convert.ToByte(divstring, 16);

            if (savevalue >= 0 && savevalue <= 255)
            {
                byte[] resultset = new byte[2];
                #region 获取2位 bit
                resultset[0] = (byte)(savevalue & 0x01);
                resultset[1] = (byte)((savevalue & 0x02) >> 1);
                #endregion

                AddCommand.Cmd2_83 R83 = new AddCommand.Cmd2_83();
                AddCommand.Cmd2_78 W78 = new AddCommand.Cmd2_78();
                // Each entry is read first so that the write can keep its other bits; ret is
                // passed into every call rather than ending the loop.
                for (int i = 2; i < 4; i++)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R83._DoCmd(ret, new List<object>() { Chn, SlotIndex, i }, Rv);
                    if (ret)
                    {
                        if (Rv.Count >= 3)
                        {
                            // 0xFD clears bit 1 of the second byte before the new bit is added.
                            byte BitA1 = (byte)((byte)Rv[1] & 0xFD);
                            // resultset starts at 0, so i - 2 maps index 2 to bit 0 and index 3 to
                            // bit 1. Example: 0x02 writes 0 into index 2 and 1 into index 3.
                            byte BitA2 = (byte)(BitA1 + (resultset[i - 2] << 1));
                            byte BitA3 = (byte)Rv[2];

                            List<object> Rv2 = new List<object>();
                            Rv2.Clear();
                            ret = W78._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, BitA2, BitA3 }, Rv2);
                            // A successful write clears the entry; a failure keeps TextValue as
                            // typed.
                            if (ret && Rv2.Count >= 0)
                            {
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
                        // A failed read clears the shown value but keeps the user's entry.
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
        #endregion

        // tcp 数据交互
        private bool _dosaveslottcp()
        {
            // TCP  止投缓化上限阈值  
            TcpPara01_W p = new TcpPara01_W();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int p1 = 0;
            byte pfix = 0x00;
            string divstring = "";
            if (TextValue.Contains("0x"))
            {
                divstring = TextValue.Substring(2);

            }
            else
            {
                ret = false;
            }

            byte savevalue = Convert.ToByte(divstring, 16);
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, (byte)p1, pfix, savevalue }, Rv);
            if (ret)
            {
                if (Rv.Count == 0)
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
        /// Returns true only when the text contains 0x or 0X and everything after the first two
        /// characters parses as one hex byte. Any format, overflow or argument exception from the
        /// parse becomes false.
        /// </summary>
        bool _checkinput()
        {
            bool ret = false;
            if ((TextValue.Contains("0x") || TextValue.Contains("0X")))
            {

                string divstring = TextValue.Substring(2);
                byte savevalue;
                try { savevalue = Convert.ToByte(divstring, 16); }
                catch (FormatException) { return false; }
                catch (OverflowException) { return false; }
                catch (ArgumentException) { return false; }
                if (savevalue >= 0x00 && savevalue <= 0xFF)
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
        /// Reports success with no follow-up work.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }

    /// <summary>
    /// Covers indices 0 to 3, so the shown value holds four bits, 0x00 to 0x0F.
    /// </summary>
    public class TDPI_0_7UpperLimitAX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch7-0:Upper Limit(0xXX)";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads only when ret is still true.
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
        /// <summary>
        /// _checkinput must accept TextValue before _dosaveslot parses it without exception
        /// handling.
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

        #region //通过83 82接口操作
        /// <summary>
        /// Same read as the other items but over four indices, from index 0 as bit 0 up to index 3
        /// as bit 3.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_83 R83 = new AddCommand.Cmd2_83();
            bool ret = true;
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            List<int> resuct = new List<int>();
            resuct.Clear();
            // A failed query leaves ret false and the later indices are skipped.
            for (int i = 0; i < 4; i++)
            {
                if (ret)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R83._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, }, Rv);
                    if (ret)
                    {
                        if (Rv.Count >= 3)
                        {
                            resuct.Add(((byte)Rv[1] & Convert.ToByte("00000010", 2)) >> 1);
                        }
                    }
                }
            }

            if (ret)
            {
                Text = "";
                // All four replies must have supplied a bit; otherwise the value shows as --.
                if (resuct.Count >= 4)
                {
                    // Example: bits [1, 0, 1, 1] give 1 + 0 + 4 + 8 = 13, shown as 0x0D.
                    byte data = (byte)(resuct[0] + (resuct[1] << 1) + (resuct[2] << 2) + (resuct[3] << 3));
                    Text = @"0x" + data.ToString("X2");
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
        #endregion

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // TCP  止投缓化上限阈值  
            TcpPara01_R p = new TcpPara01_R();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int p1 = 0;
            byte pfix = 0x00;
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, (byte)p1, pfix }, Rv);
            if (ret)
            {
                if (Rv.Count >= 1)
                {
                    byte data = (byte)Rv[0];
                    Text = @"0x" + data.ToString("X2");
                }
            }
            return ret;
        }

        #region //通过83 78接口操作
        /// <summary>
        /// Writes bits 0 to 3 of the entered value, one per index, and drops bits 4 to 7. Example:
        /// 0x3A keeps 0xA, so indices 0 to 3 receive 0, 1, 0, 1.
        /// </summary>
        private bool _dosaveslot()
        {
            bool ret = true;
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;

            string divstring = "";
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                divstring = TextValue.Substring(2);
            }
            byte savevalue = Convert.ToByte(divstring, 16);

            if (savevalue >= 0 && savevalue <= 255)
            {
                byte[] resultset = new byte[4];
                #region 获取4位 bit
                resultset[0] = (byte)(savevalue & 0x01);
                resultset[1] = (byte)((savevalue & 0x02) >> 1);
                resultset[2] = (byte)((savevalue & 0x04) >> 2);
                resultset[3] = (byte)((savevalue & 0x08) >> 3);
                #endregion

                AddCommand.Cmd2_83 R83 = new AddCommand.Cmd2_83();
                AddCommand.Cmd2_78 W78 = new AddCommand.Cmd2_78();
                // Each index is read, patched in bit 1 of its second byte and written back before
                // the next index is read.
                for (int i = 0; i < 4; i++)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R83._DoCmd(ret, new List<object>() { Chn, SlotIndex, i }, Rv);
                    if (ret)
                    {
                        if (Rv.Count >= 3)
                        {
                            // The clear and insert step is the same as in the other items: bit 1
                            // of the second byte takes resultset[i], and all other bits are kept.
                            byte BitA1 = (byte)((byte)Rv[1] & 0xFD);
                            byte BitA2 = (byte)(BitA1 + (resultset[i] << 1));
                            byte BitA3 = (byte)Rv[2];

                            List<object> Rv2 = new List<object>();
                            Rv2.Clear();
                            ret = W78._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, BitA2, BitA3 }, Rv2);
                            // A successful write clears the entry; otherwise the user's text
                            // stays.
                            if (ret && Rv2.Count >= 0)
                            {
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
        #endregion

        // tcp 数据交互
        private bool _dosaveslottcp()
        {
            // TCP  止投缓化上限阈值  
            TcpPara01_W p = new TcpPara01_W();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int p1 = 0;
            byte pfix = 0x00;
            string divstring = "";
            if (TextValue.Contains("0x"))
            {
                divstring = TextValue.Substring(2);

            }
            else
            {
                ret = false;
            }

            byte savevalue = Convert.ToByte(divstring, 16);
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, (byte)p1, pfix, savevalue }, Rv);
            if (ret)
            {
                if (Rv.Count == 0)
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
        /// Same prefix and parse rules as the slot save; a malformed hex digit returns false.
        /// </summary>
        bool _checkinput()
        {
            bool ret = false;
            if ((TextValue.Contains("0x") || TextValue.Contains("0X")))
            {

                // The overflow catch covers values above 0xFF, so 0x100 returns false.
                string divstring = TextValue.Substring(2);
                byte savevalue;
                try { savevalue = Convert.ToByte(divstring, 16); }
                catch (FormatException) { return false; }
                catch (OverflowException) { return false; }
                catch (ArgumentException) { return false; }
                if (savevalue >= 0x00 && savevalue <= 0xFF)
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
        /// Nothing follows an update; the result is always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }

}
