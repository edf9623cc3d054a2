/*
 * Groups one member, Tab3_Collection_CCLinkSetting, under a tab. CCLinkSetting fetches it by the
 * Collections enum value, so that value must match the order in which _defineMembers adds members.
 * The tunnel update checks whether the device is online and passes the result flag through.
 * _ClearAll empties each clearable member and marks the tab as never updated.
 */
using System.Windows.Controls;
using Quabelix.LanguageResource;
using System.Collections.Generic;
using Quabelix.ToolKits;
using Quabelix.DataAdapter;
using Quabelix.BasicDef;
using Quabelix.DataCollections;

namespace Quabelix.Tabs
{
    /// <summary>
    /// 这个类维护着Tab3的部分控件
    /// </summary>
    public class Tab3_TAB_CCLinkSet : TAB,
                                 ICanUpdateSaveTunnel 
    {
        /// <summary>
        /// This is used to let other classes know which collection in this tab.
        /// </summary>
        public override string ToString() {return "TAB3 cclink tab";}
        public Tab3_TAB_CCLinkSet()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partCCLink");
        }
        public override string Collection_Name { get { return "tab3 cclink"; }}
        /// <summary>
        /// Always returns an empty list.
        /// </summary>
        public override List<string> NameList { get {var names=new List<string>(); return names;} } 
        public enum Collections
        {
            CCLinkSet=0
        }
        protected override void _defineMembers()
        {
            // Added at position 0, the value of Collections.CCLinkSet.
            MemberList.Add(new Tab3_Collection_CCLinkSetting());
        }
        public Tab3_Collection_CCLinkSetting CCLinkSetting { get { return (Tab3_Collection_CCLinkSetting)this.memberList[(int)Tab3_TAB_CCLinkSet.Collections.CCLinkSet]; } }

        #region 刷新隧道之后的操作
        protected override void _eachtab_do_when_savefinished_ng_rf()
        {
        }
        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
        }
        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {
        }

        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {
        }
        #endregion

        #region 通讯(读，写，检查),专用于第二层的那些TAB

        #region  ICanUpdateSaveTunnel Members

        public bool _UpdateTunnel(bool ret)
        {
            // The online check does not change ret; the incoming value is returned as is.
            _check_if_online();
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            return ret;
        }
        public void _ClearAll()
        {
            foreach (var Member in MemberList)
            {
                if (Member is ICanClearAllData)
                    ((ICanClearAllData)Member)._ClearAll();
            }

            // Reset after clearing, so the tab counts as not yet read.
            this.If_Updated_At_Least_Once = false;

        }
        #endregion

        #endregion
    }
}
