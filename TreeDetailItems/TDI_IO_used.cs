/*
 * Holds the input and output byte sizes in use for one unit and publishes them to the shared
 * TDIInfo_List, where TDI_IO_available reads them to work out free space. The master, MSlave and
 * root slave update hooks each query the hardware with a pair of commands, input size first and
 * output size second, and store the first value each one returns. The slot variants instead copy
 * the configured totals from TDIInfo_List. _doAfterUpdate writes both member values back to
 * InNumUsed and OutNumUsed and rebuilds the node text. Every method catches exceptions, logs them
 * and returns false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// 使用サイズ表示用TreeItme
    /// </summary>
    public class TDI_IO_used : TreeDetailItem
    {
        /// <summary>
        /// TreeItem表示名
        /// </summary>
        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_ioused"); }
        }

        /// <summary>
        /// 初期メンバーリストの定義
        /// </summary>
        protected override void _defineMembers( )
        {
            // Order matters: every other method reaches these two members through the INSIZE and
            // OUTSIZE indexes.
            MemberList.Add(new Prop_Text("insize", PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            MemberList.Add(new Prop_Text("outsize", PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
        }

        /// <summary>
        /// プロパティ表示更新
        /// </summary>
        /// <returns>true / false</returns>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            try {
                // TDIInfo_ListのIn/Outの使用サイズに反映
                TDIInfo_List.InNumUsed.Content = (int)Text_List[(int)T_INDEX.INSIZE].Prop_Value;
                TDIInfo_List.OutNumUsed.Content = (int)Text_List[(int)T_INDEX.OUTSIZE].Prop_Value;
                Text = Text_List[(int)T_INDEX.INSIZE].Prop_Content.Text + " / " + Text_List[(int)T_INDEX.OUTSIZE].Prop_Content.Text
                    + " " + DisplayString.showstr.GetString("rstr_tbox_bytes");
                GeLog._LogLog("Fatal error in update io size " + ToString());

            } catch (Exception e) {
                ret = false;
                GeLog._LogLog(e);
            }
            return ret;
        }

        /// <summary>
        /// ハードウェアからデバイス情報に設定を反映（MSlave対応機種でのノーマル動作・スレーブ動作で呼ばれる）
        /// </summary>
        /// <returns>true / false</returns>
        protected override bool _updateMSlave()
        {
            bool ret = true;
            try
            {
                // Each command fills lstReceive and only element 0 is used, unboxed as byte, so an
                // empty list or a non-byte value throws and ends in the catch.
                List<object> lstReceive = new List<object>();
                Cmd2_08 cmd = new Cmd2_08();
                int channel = (int)TDIInfo_List.Channel.Content;
                // The channel from TDIInfo_List is the only argument, and ret is passed in and
                // then replaced by the command's result.
                ret = cmd._DoCmd(ret, new List<object> { channel }, lstReceive);
                if (ret)
                {
                    Text_List[(int)T_INDEX.INSIZE].Prop_Value = (byte)lstReceive[0];
                }

                // The list is cleared so the output-size reply lands at index 0 again. The input
                // command's result is passed into this call, and a false result leaves OUTSIZE
                // unchanged.
                lstReceive.Clear();
                Cmd2_09 cmd2 = new Cmd2_09();
                ret = cmd2._DoCmd(ret, new List<object> { channel }, lstReceive);
                if (ret)
                {
                    Text_List[(int)T_INDEX.OUTSIZE].Prop_Value = (byte)lstReceive[0];
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// ハードウェアからデバイス情報に設定を反映（ルートスレーブ機種でのスレーブ機動作で呼ばれる）
        /// </summary>
        /// <returns>true / false</returns>
        protected override bool _updateRootSlave()
        {
            bool ret = true;
            try
            {
                List<object> lstReceive = new List<object>();
                Cmd3_05 cmd = new Cmd3_05();

                // Root slave commands take no arguments, unlike the MSlave pair, which needs a
                // channel.
                ret = cmd._DoCmd(ret, null, lstReceive);
                if (ret)
                {
                    Text_List[(int)T_INDEX.INSIZE].Prop_Value = (byte)lstReceive[0];
                }

                lstReceive.Clear();
                Cmd3_06 cmd2 = new Cmd3_06();
                ret = cmd2._DoCmd(ret, null, lstReceive);
                if (ret)
                {
                    Text_List[(int)T_INDEX.OUTSIZE].Prop_Value = (byte)lstReceive[0];
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// ハードウェアからデバイス情報に設定を反映
        /// </summary>
        /// <returns>true / false</returns>
        protected override bool _updateMaster()
        {
            bool ret = true;
            try
            {
                List<object> lstReceive = new List<object>();
                Cmd1_28 cmd = new Cmd1_28();
                // Master mode uses the Cmd1_28 and Cmd1_29 pair with no arguments and follows the
                // same pattern of reading input first, then output.
                ret = cmd._DoCmd(ret, null, lstReceive);
                if (ret)
                {
                    Text_List[(int)T_INDEX.INSIZE].Prop_Value = (byte)lstReceive[0];
                }

                lstReceive.Clear();
                Cmd1_29 cmd2 = new Cmd1_29();
                ret = cmd2._DoCmd(ret, null, lstReceive);
                if (ret)
                {
                    Text_List[(int)T_INDEX.OUTSIZE].Prop_Value = (byte)lstReceive[0];
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// ドキュメントビューからスロット情報を再計算して表示に反映
        /// </summary>
        /// <returns>true / false</returns>
        protected override bool _updateSlotMaster()
        {
            // All three slot modes share _updateUnitAllType, so none of them talks to the
            // hardware.
            bool ret = _updateUnitAllType();
            return ret;
        }

        /// <summary>
        /// ドキュメントビューからスロット情報を再計算して表示に反映
        /// </summary>
        /// <returns>true / false</returns>
        protected override bool _updateSlotMSlave()
        {
            bool ret = _updateUnitAllType();
            return ret;
        }

        /// <summary>
        /// ドキュメントビューからスロット情報を再計算して表示に反映
        /// </summary>
        /// <returns>true / false</returns>
        protected override bool _updateSlotRootSlave()
        {
            bool ret = _updateUnitAllType();
            return ret;
        }

        /// <summary>
        /// Sets the used sizes equal to the totals InNum and OutNum. For example, a total of 32
        /// input bytes shows 32 used, which makes TDI_IO_available report 0 free once
        /// _doAfterUpdate writes it back.
        /// </summary>
        private bool _updateUnitAllType()
        {
            bool ret = true;
            try
            {
                // Content is unboxed to int before it is narrowed to byte, so it must hold an int
                // or the cast throws into the catch.
                Text_List[(int)T_INDEX.INSIZE].Prop_Value = (byte)(int)TDIInfo_List.InNum.Content;
                Text_List[(int)T_INDEX.OUTSIZE].Prop_Value = (byte)(int)TDIInfo_List.OutNum.Content;
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }
    }
}
