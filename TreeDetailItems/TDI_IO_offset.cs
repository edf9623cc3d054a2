using System;
using System.Text;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// IOオフセット表示用TreeItem
    /// Shows the input and output offsets the master assigned to the unit as "in / out".
    /// </summary>
    public class TDI_IO_offset : TreeDetailItem
    {
        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_iooffset"); }
        }

        /// <summary>
        /// The offsets come from the owner's offset calculation; before it has run the contents
        /// are empty, the read throws and is logged, and the result is false.
        /// </summary>
        public override bool _Update(bool ret)
        {
            if (ret)
            {
                try
                {
                    Text = TDIInfo_List.InOffSet.Content.ToString() + " / " + TDIInfo_List.OutOffSet.Content.ToString();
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
