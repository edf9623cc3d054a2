/*
 * Reads the channel 11 ON/OFF counter of one slot and writes zeros to it. Slot master and slot
 * MSlave calls read with Cmd2_80 and write with Cmd2_76. Slot MSlave TCP calls read with
 * TcpPara09_R_4byte and write with TcpPara0A_W_1byte, and the master, MSlave and slot master TCP
 * calls send nothing. Each forwarding override runs its worker only when ret arrives true and
 * returns the worker's result. Reads put the count into Text as a 32-bit decimal taken from four
 * reply bytes, high byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quabelix.Props;
using Microsoft.Win32;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Cmd2_80
    /// TdCmd1(80H)は　ＫＯＢと通信するコマンド
    /// </summary>
    public class TDPI_11OnOffCountValue : TreeDetailParaItem
    {
        #region 継承メソッド
        /// <summary>
        /// Display name; the channel number in it matches CHNum 11 used by every command here.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch11:ON/OFF Counter Value"; }
        }
        /// <summary>
        /// Update is not supported in non-slot master mode and always reports failure.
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
        /// Returns ret as received; no read is sent and Text keeps its old value.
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
            // Saving outside the slot modes is refused.
            return false;
        }
        // End   ROKOBOがいない場合（応答なし）は、エントリ出来ないようにする。
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// No input check precedes this write, because the direct save sends zero bytes instead of
        /// TextValue.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = this._dosaveslot();
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = this._dosaveslot();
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
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = this._dosaveslottcp();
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
            // Both fields start empty so a failed read shows nothing and a short reply shows '--'.
            this.Text = "";
            this.TextValue = "";

            // Cmd2_80コマンド処理(KOB<=>ROKOBO(SLOT MODE))
            Quabelix.AddCommand.Cmd2_80 cmd80 = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<object> ret_objat = new List<object>();
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            int CHNum = 11;
            // Cmd2_80 gets channel, slot index as stored, and 11 as ints.
            ret = cmd80._DoCmd(ret, new List<object>() { Channel, SlotIndex, CHNum }, ret_objat);
            if (ret)
            {
                this.Text = "";
                // The count occupies indexes 1–4 after a leading entry, so fewer than five entries
                // are shown as '--'.
                if (ret_objat.Count < 5)
                {
                    this.Text = "--";// No Responce
                }
                else
                {   // 値判定
                    // High byte first: 0x00, 0x00, 0x27, 0x10 give 10000. Entries must be boxed
                    // bytes for the unboxing cast, and a top byte of 0x80 or more yields a
                    // negative int.
                    int tmp = ((((byte)ret_objat[1]) << 24) | (((byte)ret_objat[2]) << 16) | (((byte)ret_objat[3]) << 8) | (((byte)ret_objat[4])));
                    this.Text = tmp.ToString();
                }
            }
            else
            {
                // On failure Text is blanked and the false ret is returned.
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

            // TcpPara09_Rコマンド処理(KOB<=>ROKOBO(SLOT MODE))(WT3用)
            Quabelix.TCPParameterComand.TcpPara09_R_4byte TcpPara03_R = new Quabelix.TCPParameterComand.TcpPara09_R_4byte();
            bool ret = true;
            List<object> ret_objat = new List<object>();

            // パラメータ取得
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            int CHNum = 11;
            byte ZeroData = 0; // ダミー
            // CHNum is an int here and is cast to byte; the address pairs Channel with SlotIndex +
            // 1, e.g. channel 4, slot index 1 gives {4, 2}.
            ret = TcpPara03_R._DoCmd(ret,
                                new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, (byte)CHNum, ZeroData },
                                ret_objat);
            if (ret)
            {
                // The TCP reply starts the count at index 0; fewer than four entries leave Text
                // empty.
                if (ret_objat.Count >= 4)
                {
                    int tmp = ((((byte)ret_objat[0]) << 24)
                              | (((byte)ret_objat[1]) << 16)
                              | (((byte)ret_objat[2]) << 8)
                              | (((byte)ret_objat[3])));
                    this.Text = tmp.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// 保存 コマンドを組み立てて発行します。
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslot()
        {
            // Cmd2_76コマンド処理(KOB<=>ROKOBO[SLOT MODE])
            Quabelix.AddCommand.Cmd2_76 cmd76 = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> ret_objat = new List<object>();
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            int CHNum = 11;
            // Channel number is followed by four zero data bytes, so TextValue plays no part in
            // the write.
            ret = cmd76._DoCmd(ret, new List<object>() { Channel, SlotIndex, CHNum, (byte)0, (byte)0, (byte)0, (byte)0 }, ret_objat);
            if (ret)
            {
                this.Text = "";
                // Any reply entry empties TextValue; otherwise it is reassigned to itself and
                // unchanged.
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
        /// 保存 コマンドを組み立てて発行します。
        /// </summary>
        /// <returns></returns>
        private bool _dosaveslottcp()
        {
            // TextValue is emptied before the TCP write, while the direct save does so only after
            // a reply.
            this.TextValue = "";

            // TcpPara0A_Wコマンド処理(KOB<=>ROKOBO(SLOT MODE))(WT3用)
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte TcpPara03_R = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;
            List<object> ret_objat = new List<object>();

            // パラメータ取得
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            int CHNum = 11;
            byte ZeroData = 0; // ダミー
            // Payload is the address, channel 11 as a byte, a zero byte and one more zero byte.
            ret = TcpPara03_R._DoCmd(ret,
                                new List<object>() { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, (byte)CHNum, ZeroData, (byte)0 },
                                ret_objat);
            if (ret)
            {
                // No reply entries blank Text; otherwise the previously read count stays on
                // display.
                if (ret_objat.Count == 0)
                {   // 書き込みエラー
                    this.Text = "";
                }
                else
                {
                    this.Text = this.Text;
                }
            }
            else
            {
                this.Text = this.Text;
            }
            return ret;
        }

        /// <summary>
        /// No after-update work for this item; returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
        #endregion
    }
}
