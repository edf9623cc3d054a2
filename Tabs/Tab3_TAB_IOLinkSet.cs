/*
 * Wraps a single IO-link settings collection as a tab. `_defineMembers` adds that collection, and
 * `IOLinkSetting` reads it back by the `Collections.IOLink` index, so the enum order must match
 * the order of the Add calls. `_UpdateTunnel` refreshes the online check and records whether an
 * update succeeded. `_ClearAll` passes the clear request to every member that supports it and
 * resets the base update flag.
 */
using System.Collections.Generic;
using System.Windows;
using Quabelix.BasicDef;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.DataAdapter;
using Quabelix.AddCommand;

namespace Quabelix.Tabs
{
    public class Tab3_TAB_IOLinkSet : TAB, Quabelix.DataCollections.ICanUpdateSaveTunnel, Quabelix.BasicDef.ICanClearAllData
    {
        public enum Collections
        {
            IOLink,
        }
        public override string ToString()
        {
            return "TAB3 io-link tab";
        }

        /// <summary>
        /// Becomes true after the first successful `_UpdateTunnel` and stays true after that.
        /// `_SaveTunnel` tests it together with the shared online flag.
        /// </summary>
        private bool updataAtLeastOnce = false;

        // Constructor
        public Tab3_TAB_IOLinkSet()
        {
            GeLog._LogLog(this.ToString() + " Creating Tab3_partC");
        }

        public override string Collection_Name
        {
            get { return "IOLink "; }
        }

        public override List<string> NameList
        {
            get
            {
                List<string> tmp = new List<string>();
                //none
                return tmp;
            }
        }

        protected override void _defineMembers()
        {
            MemberList.Add(new Tab3_Collection_IolinkSetting());
        }

        // Get the pointer of the member
        public Tab3_Collection_IolinkSetting IOLinkSetting
        {
            // `Collections.IOLink` is 0, which matches the single member added in
            // `_defineMembers`.
            get { return (Tab3_Collection_IolinkSetting)memberList[(int)Collections.IOLink]; }
        }

        //-------------------------------------------
        public bool _UpdateTunnel(bool ret)
        {
            // The result of the online check is ignored here, so `ret` passes through unchanged.
            _check_if_online();

            // Only a successful update sets the flag. A failed one does not clear an earlier true
            // value.
            if (ret == true)
            {
                updataAtLeastOnce = true;
            }
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            if (ret == true)
            {
                if ((If_online_common == true)&&(updataAtLeastOnce==true))
                {
                }
            }
            return ret;
        }

        // interface clear all
        public void _ClearAll()
        {
            foreach (object tmp in MemberList)
            {
                // Members that do not implement `ICanClearAllData` are skipped without error.
                if (tmp is ICanClearAllData)
                {
                    ((ICanClearAllData)tmp)._ClearAll();
                }
            }
            If_Updated_At_Least_Once = false;
        }

        protected override void _eachtab_do_when_savefinished_ok_rf()
        {}

        protected override void _eachtab_do_when_savefinished_ng_rf()
        {}

        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {}

        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {}
    }
}
