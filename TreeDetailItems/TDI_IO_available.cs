/*
 * Shows how many input and output bytes are still free, as the totals in the shared TDIInfo_List
 * minus the used counts stored there. _defineMembers creates two decimal text members. After an
 * update, _doAfterUpdate fills those members and the node text, and marks the item not OK when
 * either used count is larger than its total.
 */
using System;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// 使用可能なIOサイズ表示用TreeItme
    /// </summary>
    public class TDI_IO_available : TreeDetailItem
    {
        /// <summary>
        /// TreeItem表示名
        /// </summary>
        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_ioavailable"); }
        }

        /// <summary>
        /// 初期メンバーリストの定義
        /// </summary>
        protected override void _defineMembers( )
        {
            // Member order must match T_INDEX, input at INSIZE and output at OUTSIZE, because
            // _doAfterUpdate reaches both members by those indexes.
            MemberList.Add(new Prop_Text("insize", PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            MemberList.Add(new Prop_Text("outsize", PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
        }

        /// <summary>
        /// プロパティ表示更新
        /// </summary>
        /// <remarks> 
        /// 呼び元でComboBox変更や実行時情報を使った場合、一つ前の状態（表示側）で計算したサイズがとられている場合がある
        /// _Updateで表示が更新されるので、コンボボックス変更時やプロパティ更新時の反映を終えた時点で更新する
        /// さらに、サイズが使用率を下回った場合エラー表示する
        /// </remarks>
        /// <returns>true / false</returns>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            StatusOK = true;
            try
            {
                // InNumUsed and OutNumUsed are the values TDI_IO_used writes back from its own
                // members, so the result reflects whatever that item last stored.
                int inum = (int)TDIInfo_List.InNum.Content;
                int innumused = (int)TDIInfo_List.InNumUsed.Content;
                int outnum = (int)TDIInfo_List.OutNum.Content;
                int outnumused = (int)TDIInfo_List.OutNumUsed.Content;

                // 注意：使用サイズ数を出すときは、inum(--)もinnumused(++）もマイナスになるのでキャストに注意
                if (inum >= innumused && outnum >= outnumused)
                {
                    ((Prop_Text)MemberList[(int)T_INDEX.INSIZE]).Prop_Value = (byte)(inum - innumused);
                    ((Prop_Text)MemberList[(int)T_INDEX.OUTSIZE]).Prop_Value = (byte)(outnum - outnumused);
                    // With totals 32 and 16 and used counts 12 and 8, the members get 20 and 8,
                    // and the text joins their formatted values with a slash and the localized
                    // bytes suffix.
                    Text = Text_List[(int)T_INDEX.INSIZE].Prop_Content.Text + " / " + Text_List[(int)T_INDEX.OUTSIZE].Prop_Content.Text
                        + " " + DisplayString.showstr.GetString("rstr_tbox_bytes");
                }
                else
                {
                    // サイズオーバー　計算が合っていない事を示す
                    StatusOK = false;
                    Text = DisplayString.showstr.GetString("rstr_message_treeitem_sizeover");
                }
            }
            catch (Exception e)
            {
                // StatusOK was already set true above, so a failed cast or lookup leaves the item
                // marked OK while the method returns false.
                ret = false;
                GeLog._LogLog(e);
            }
            return ret;
        }
    }
}
