/*
 * Defines the DeviceNet settings tab, which owns one collection, Tab3_Collection_DevicenetSet,
 * registered in _defineMembers. Updating only runs the tab's online check and hands back the
 * caller's result. Saving returns that result unchanged. Clearing empties every member that can be
 * cleared and then marks the tab as never updated.
 */
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.ToolKits;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Quabelix.Tabs
{
    public class Tab3_TAB_DevicenetSet : TAB, ICanClearAllData, ICanUpdateSaveTunnel
    {
        public override string ToString()
        {
            return "TAB3 devicenet tab";
        }
        public enum Collections
        {
            /// <summary>
            /// The value 0 corresponds to the first slot of memberList, where _defineMembers adds
            /// the only collection.
            /// </summary>
            DevicenetSet = 0,
        }

        public Tab3_TAB_DevicenetSet()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partA");

        }
        public override string Collection_Name { get { return "tab3 devicenet"; } }
        public override List<string> NameList { get { return new List<string>(); } }
        protected override void _defineMembers()
        {
            memberList.Add(new Tab3_Collection_DevicenetSet());
        }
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
        /// <summary>
        /// ret passes through untouched, so a failure from an earlier step stays a failure;
        /// _check_if_online is called only for its own effect.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            _check_if_online();
            return ret;
        }
        public bool _SaveTunnel(bool ret)
        {
            return ret;
        }
        /// <summary>
        /// Members that do not implement ICanClearAllData are skipped. The updated-once flag is
        /// reset last, after all clearable members are emptied.
        /// </summary>
        public void _ClearAll()
        {
            foreach (var itm in MemberList)
            {
                if (itm is ICanClearAllData) ((ICanClearAllData)itm)._ClearAll();
            }
            If_Updated_At_Least_Once = false;
        }
    }
}
