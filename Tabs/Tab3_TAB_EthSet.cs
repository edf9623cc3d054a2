/*
 * Ethernet settings tab grouping two collections, MAC/IP and Ethernet settings, added in the order
 * the Collections enum numbers them. Its tunnel hooks move no data: _UpdateTunnel only refreshes
 * the online check and passes its argument back, and _SaveTunnel returns its argument. _ClearAll
 * clears each member that supports clearing and then marks the tab as not updated. All four save
 * and update completion hooks are empty.
 */
using System.Collections.Generic;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.ToolKits;
using static Quabelix.LanguageResource.DisplayString;
using Quabelix.Props;
using Quabelix.DataAdapter;

namespace Quabelix.Tabs
{
    public class Tab3_TAB_EthSet : TAB, ICanClearAllData, ICanUpdateSaveTunnel
    {

        /// <summary>
        /// Values match member positions: MacIP is 0 and EthSet is 1.
        /// </summary>
        public enum Collections
        { 
            MacIP,
            EthSet,
        }




        #region Display Name

        public override string Collection_Name
        {
            get { return "tab3 ehternet"; }
        }

        public override List<string> NameList
        { get{
        
            List<string> list = new List<string>();

            return list; 
        }
        
        }


        #endregion Display Name
        #region Public Inherited Virtual Functions
        public override string ToString()
        {
            return "TAB3 eth tab";
        }

        #endregion Public Inherited Virtual Functions


        #region TAB info and inherit function 



        public Tab3_TAB_EthSet()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partA");
        }



        protected override void _defineMembers()
        {
            // The order of these Adds fixes the positions that Collections describes.
            base.memberList.Add(new Tab3_Collection_MacIP());
            MemberList.Add(new Tab3_Collection_EthSetting());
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


        #endregion TAB info and inherit function

        #region inherited

        public bool _UpdateTunnel(bool ret)
        {
            // The online check runs whatever ret is, and ret is returned unchanged.
            _check_if_online();
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            return ret;
        }

        public void _ClearAll()
        {
            // Members without ICanClearAllData are skipped.
            foreach (object o in MemberList)
            {
                if (o is ICanClearAllData)
                {
                    ((ICanClearAllData)o)._ClearAll();
                }
            }
            // Reset only after the members are cleared.
            this.If_Updated_At_Least_Once = false;
        }

        #endregion inherited

    }
}
