/*
 * Shows the unit's slot index from TDIInfo_List as the node text.
 */
using System;
using System.Text;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// スロットNo表示用TreeItme
    /// </summary>
    public class TDI_SlotNo : TreeDetailItem
    {
        /// <summary>
        /// TreeItem表示名
        /// </summary>
        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_slotno"); }
        }

        /// <summary>
        /// デバイス情報と比較し、内容を画面に反映
        /// </summary>
        /// <param name="ret">結果</param>
        /// <returns>true / false</returns>
        public override bool _Update(bool ret)
        {
            // A false result from earlier steps is passed through without touching Text, so the
            // slot shown stays as it was.
            if(ret)
            {
                try
                {
                    // If SlotIndex.Content is null the ToString call throws, which is logged and
                    // turns the result false.
                    Text = TDIInfo_List.SlotIndex.Content.ToString();
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    ret = false;
                }
            }
            return ret;
        }
    }
}
