/*
 * Defines the OPC UA settings tab, which holds one Tab3_Collection_OpcuaSetting and exposes it
 * through opcuasetting. Both tunnel methods return their ret argument unchanged. _ClearAll empties
 * every clearable member but, unlike its update counterpart elsewhere, leaves no flag reset here.
 * _UpdateSecurityPolicy reads the collection's Security_Policy value to set a checkbox flag on the
 * same collection.
 */
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.ToolKits;
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.DataCollections;



namespace Quabelix.Tabs
{
    public class Tab3_TAB_OpcuaSet : TAB, ICanClearAllData, ICanUpdateSaveTunnel
    {
        bool updataAtLeastOnce = false;
        public override string ToString()
        {
            return "TAB3 opcua tab";
        }
        public enum Collections
        {
            OpcuaSet = 0,
        }

        public Tab3_TAB_OpcuaSet()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partC");

        }
        public override string Collection_Name { get { return "Tab3 opcua set"; } }
        public override List<string> NameList { get { return new List<string>(); } }
        protected override void _defineMembers()
        {
            MemberList.Add(new Tab3_Collection_OpcuaSetting());
        }
        /// <summary>
        /// Casts memberList[0], so it relies on _defineMembers having added the OPC UA collection
        /// as the first and only member.
        /// </summary>
        public Tab3_Collection_OpcuaSetting opcuasetting { get { return (Tab3_Collection_OpcuaSetting)memberList[0]; } }

        protected override void _eachtab_do_when_savefinished_ok_rf()
        {

        }

        protected override void _eachtab_do_when_savefinished_ng_rf()
        {

        }
        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {

        }
        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {

        }
        /// <summary>
        /// Sets If_SecurityPolicy1Checked only when Security_Policy holds 12; any other value
        /// leaves the flag as it already was.
        /// </summary>
        private void _UpdateSecurityPolicy()
        {
            if (opcuasetting.Security_Policy.Prop_Value == 12)
            {
                opcuasetting.If_SecurityPolicy1Checked = true;
            }
        }

        public bool _UpdateTunnel(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }
        /// <summary>
        /// The result does not depend on the online state or updataAtLeastOnce; ret is returned as
        /// received.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            if (ret)
            {
                if (If_online_common && updataAtLeastOnce)
                {

                }
            }
            return ret;
        }
        /// <summary>
        /// Members not implementing ICanClearAllData are left untouched.
        /// </summary>
        public void _ClearAll()
        {
            foreach (var itm in MemberList)
            {
                if (itm is ICanClearAllData) ((ICanClearAllData)itm)._ClearAll();
            }
        }
    }


}
