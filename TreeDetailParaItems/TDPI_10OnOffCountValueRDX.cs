using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quabelix.Props;
using Microsoft.Win32;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// AddCommand.Cmd2_80
    ///  1 KOB 01Hでのコマンドはない。
    ///  2 子機 1Hのコマンドしかない（単体）
    ///  3 子機 2H 1D0DB9A9でのコマンドはない。
    ///  4 KOB 81Hでのコマンドはない。
    ///  
    /// TcpPara03_R（転用）
    /// </summary>
    public class TDPI_10OnOffCountValueRDX : TreeDetailParaItem
    {
        #region 継承メソッド
        /// <summary>
        /// Fixed display name for this item; the channel number in it matches the CHNum 10 that
        /// every command below sends.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Ch10:ON/OFF Counter Value"; }
        }
        /// <summary>
        /// Non-slot master mode has no command for this item, so the update reports failure
        /// whatever ret is passed in.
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
        /// Returns ret unchanged without sending anything, so a true input reports success while
        /// Text and TextValue keep whatever they held.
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
            // Saving outside the slot modes is refused regardless of the incoming ret.
            return false;
        }
        // End   ROKOBOがいない場合（応答なし）は、エントリ出来ないようにする。
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// No input check runs before this write, since the direct save sends fixed zero bytes
        /// rather than TextValue.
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
            // Both fields are cleared first, so a failed or short reply leaves an empty or '--'
            // display rather than an old count.
            this.Text = "";
            this.TextValue = "";

            // Cmd2_80コマンド処理(KOB<=>ROKOBO(SLOT MODE))
            Quabelix.AddCommand.Cmd2_80 cmd80 = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<object> ret_objat = new List<object>();
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            int CHNum = 10;
            // Cmd2_80 takes channel, slot index and channel number as ints in that order;
            // SlotIndex is passed as stored, whereas the TCP path adds one.
            ret = cmd80._DoCmd(ret, new List<object>() { Channel, SlotIndex, CHNum }, ret_objat);
            if (ret)
            {
                this.Text = "";
                // Index 0 of the reply is skipped and indexes 1–4 hold the count, so fewer than
                // five entries are shown as '--'.
                if (ret_objat.Count < 5)
                {
                    this.Text = "--";// No Responce
                }
                else
                {   // 値判定
                    // High byte first: entries 0x00, 0x01, 0x86, 0xA0 at indexes 1–4 give
                    // 0x000186A0 = 100000. Each entry must be a boxed byte for the unboxing cast,
                    // and a first byte of 0x80 or more yields a negative int.
                    int tmp = ((((byte)ret_objat[1]) << 24) | (((byte)ret_objat[2]) << 16) | (((byte)ret_objat[3]) << 8) | (((byte)ret_objat[4])));
                    this.Text = tmp.ToString();
                }
            }
            else
            {
                // A failed command blanks Text, and the false ret goes back to the caller.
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

            // TcpPara03_Rコマンド処理(KOB<=>ROKOBO(SLOT MODE))(WT3用)
            Quabelix.TCPParameterComand.TcpPara03_R_4byte TcpPara03_R = new Quabelix.TCPParameterComand.TcpPara03_R_4byte();
            bool ret = true;
            List<object> ret_objat = new List<object>();

            // パラメータ取得
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            byte CHNum = 10;
            byte ZeroData = 0; // ダミー
            // Channel and SlotIndex + 1 are cut to bytes and packed into a two-byte address, e.g.
            // channel 3 with slot index 0 gives {3, 1}; values above 255 wrap.
            ret = TcpPara03_R._DoCmd(ret,
                                new List<object>() { new byte[2]{(byte)Channel,(byte)(SlotIndex+1)}, CHNum, ZeroData },
                                ret_objat);
            if (ret)
            {
                // The TCP reply carries the count from index 0, and fewer than four entries leave
                // Text empty instead of showing '--'.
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
            int CHNum = 10;
            // Four zero data bytes follow the channel number, so the value written never depends
            // on TextValue.
            ret = cmd76._DoCmd(ret, new List<object>() { Channel, SlotIndex, CHNum, (byte)0, (byte)0, (byte)0, (byte)0 }, ret_objat);
            if (ret)
            {
                this.Text = "";
                // Any reply entry clears TextValue; with no entries, or on failure, TextValue is
                // assigned to itself and keeps its content.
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
            // TextValue is cleared before the write here, while the direct save clears it only
            // once a reply arrives.
            this.TextValue = "";

            // TcpPara04_Wコマンド処理(KOB<=>ROKOBO(SLOT MODE))(WT3用)
            Quabelix.TCPParameterComand.TcpPara04_W TcpPara03_R = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ret = true;
            List<object> ret_objat = new List<object>();

            // パラメータ取得
            int Channel = (int)base.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)base.TDIInfo_List.SlotIndex.Content;
            byte CHNum = 10;
            byte ZeroData = 0; // ダミー
            ret = TcpPara03_R._DoCmd(ret,
                                new List<object>() { new byte[2]{(byte)Channel,(byte)(SlotIndex+1)}, CHNum, ZeroData, (byte)0 },
                                ret_objat);
            if (ret)
            {
                // An empty reply blanks Text; otherwise Text keeps the count shown before the
                // write.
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
        /// This item needs no work after an update and reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
        #endregion
    }
}
