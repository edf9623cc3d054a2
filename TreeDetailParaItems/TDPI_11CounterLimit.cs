/*
 * Reads and writes the channel 11 counter limit of one slot, a 16-bit value entered as text. The
 * slot master and slot MSlave overrides read with Cmd2_84 and write with Cmd2_79. The slot MSlave
 * TCP overrides use TcpPara08_R_2byte and TcpPara08_W_2byte, and the master, MSlave and slot
 * master TCP overrides send nothing. Each save that sends a command first runs _checkinput, so
 * TextValue parses to 1–65000 before Convert.ToUInt16 splits it into high and low bytes. Reads
 * clear TextValue and put the limit into Text as decimal text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_11CounterLimit : TreeDetailParaItem
    {
        #region 継承メソッド

        /// <summary>
        /// Display name; the range in it lines up with the 1–65000 bounds that _checkinput
        /// enforces.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch11:Counter Limit Value(1k-65000k)"; }
        }
        /// <summary>
        /// No command exists for non-slot master mode, so update reports failure regardless of ret.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// Passes ret back without sending a read, so Text keeps its earlier content.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                // TCP経由では、アップデートできません。
            }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslottcp();
            }
            return ret;
        }

        // Begin ROKOBOがいない場合（応答なし）は、エントリ出来ないようにする。
        protected override bool _saveMaster(bool ret)
        {
            // Saving outside slot modes is refused whatever ret holds.
            return false;
        }
        // End   ROKOBOがいない場合（応答なし）は、エントリ出来ないようにする。
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // The 1–65000 range check runs before the direct-link write. The TCP save path
                // calls the same check.
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
                }
            }
            return ret;
        }
        /// <summary>
        /// Same guard and write as the slot master save: a non-numeric or out-of-range TextValue
        /// returns false and nothing is sent.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                // TCP経由では、セーブできません。
            }
            return ret;
        }
        /// <summary>
        /// Over TCP only the slot MSlave route saves, and it applies the same range check before
        /// the two-byte write.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslottcp();
                }
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        private bool _doupdateslot()
        {
            // Clearing both fields first means a failed read leaves Text empty and a short reply
            // leaves '--'.
            this.Text = "";
            this.TextValue = "";

            Quabelix.AddCommand.Cmd2_84 cmd84 = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;
            List<object> ret_objat = new List<object>();
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            int CHNum = 11;
            // Cmd2_84 receives channel, slot index as stored, and channel number 11.
            ret = cmd84._DoCmd(ret, new List<object>() { Channel, SlotIndex, CHNum }, ret_objat);
            if (ret)
            {
                this.Text = "";
                // The limit sits at indexes 1 and 2 behind a leading entry, so fewer than three
                // entries count as no response.
                if (ret_objat.Count < 3)
                {
                    this.Text = "--";
                }
                else
                {   // 値判定
                    // High byte first: 0x03, 0xE8 give 1000 and 0xFD, 0xE8 give 65000; two bytes
                    // keep the result within 0–65535.
                    int tmp = ((((byte)ret_objat[1]) << 8) | (((byte)ret_objat[2])));
                    this.Text = tmp.ToString();
                }
            }
            else
            {
                this.Text = "";
            }
            return ret;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";

            // TcpPara08_Rコマンド処理(KOB<=>ROKOBO(SLOT MODE))(WT3用)
            Quabelix.TCPParameterComand.TcpPara08_R_2byte TcpPara02_R = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;
            List<object> ret_objat = new List<object>();

            // パラメータ取得
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            byte CHNum = 11;
            byte ZeroData = 0; // ダミー
            // The TCP address packs Channel and SlotIndex + 1 as bytes, e.g. channel 1 with slot
            // index 2 gives {1, 3}, followed by 11 and a zero byte.
            ret = TcpPara02_R._DoCmd(ret,
                                new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, CHNum, ZeroData },
                                ret_objat);
            if (ret)
            {
                // The TCP reply carries the limit from index 0; fewer than two entries leave Text
                // empty.
                if (ret_objat.Count >= 2)
                {
                    int tmp = ((((byte)ret_objat[0]) << 8)
                              | (((byte)ret_objat[1])));
                    this.Text = tmp.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 cmd79 = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;
            List<object> ret_objat = new List<object>();
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            int CHNum = 11;
            // Callers run _checkinput first, so TextValue parses to 1–65000 here; e.g. 1000
            // becomes 0x03E8.
            int num = Convert.ToUInt16(this.TextValue);
            byte d0 = (byte)(num & 0xFF);
            // Masking then shifting yields the high byte: 1000 gives d1 = 0x03 and d0 = 0xE8, and
            // d1 is sent first.
            byte d1 = (byte)((num & 0xFF00) >> 8);
            ret = cmd79._DoCmd(ret, new List<object>() { Channel, SlotIndex, CHNum, d1, d0 }, ret_objat);
            if (ret)
            {
                this.Text = "";
                // On success Text is cleared; TextValue is cleared only when the reply has an
                // entry, otherwise it is reassigned to itself and keeps the entered value.
                if (ret_objat.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslottcp()
        {
            // TcpPara08_Wコマンド処理(KOB<=>ROKOBO(SLOT MODE))(WT3用)
            Quabelix.TCPParameterComand.TcpPara08_W_2byte TcpPara02_W = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> ret_objat = new List<object>();

            // パラメータ取得
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            byte CHNum = 11;
            byte ZeroData = 0; // ダミー
            // Same conversion and byte split as the direct save; the range check in
            // _saveSlotMSlaveTCP has already run.
            int num = Convert.ToUInt16(this.TextValue);
            byte d0 = (byte)(num & 0xFF);
            byte d1 = (byte)((num & 0xFF00) >> 8);
            // Payload order is the two-byte address, channel 11, a zero byte, then the high and
            // low limit bytes.
            ret = TcpPara02_W._DoCmd(ret,
                                new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, CHNum ,ZeroData, d1, d0 },
                                ret_objat);
            if (ret)
            {
                // An empty reply clears both fields; any entry leaves TextValue as entered.
                if (ret_objat.Count == 0)
                {   // 書き込みエラー
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }
        /// <summary>
        /// 入力値チェック
        /// </summary>
        /// <returns></returns>
        private bool _checkinput()
        {
            // Starts false so that only a parsed value inside the range passes; e.g. '0', '65001'
            // and '1.5' fail while '65000' passes.
            bool ret = false;
            // Text that is not a number, or null, fails the check.
            int num;
            if (int.TryParse(this.TextValue, out num) && num >= 1 && num <= 65000)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// No follow-up work after an update; reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }

        #endregion
    }
}
