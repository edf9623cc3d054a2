/*
 * Unit settings tab holding the RF unit-setting collection and its tunnel counterpart, kept in
 * step through DataAdapter_NFC_Tunnel. A successful update reads tunnel bytes, decodes them into
 * the tunnel collection, copies the wireless power index into the RF collection and records
 * reachability in TAB.If_online_common. A successful save, when online and after at least one
 * update, copies the RF wireless power and hold/clear values into the tunnel collection,
 * serializes it and writes it out. The outcome of that write becomes the save result.
 */
using System.Collections.Generic;
using System.Linq;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.ToolKits;
using static Quabelix.LanguageResource.DisplayString;
using Quabelix.Props;
using Quabelix.DataAdapter;

namespace Quabelix.Tabs
{
    public class Tab3_TAB_UnitSet : TAB, ICanUpdateSaveTunnel, ICanClearAllData
    {
        /// <summary>
        /// Positions in memberList: UnitSet is 0 and UnitSet_Tunnel is 1, matching the Add order in
        /// _defineMembers; the typed accessors below rely on this.
        /// </summary>
        public enum Collections
        {
            UnitSet,
            UnitSet_Tunnel,
        }
        #region Display Name

        public override string Collection_Name
        {
            get { return "Tab3 unit set"; }
        }
        public override List<string> NameList
        {
            get
            {

                List<string> list = new List<string>();

                return list;
            }

        }


        #endregion Display Name

        #region Public Inherited Virtual Functions
        public override string ToString()
        {
            return "TAB3 unit tab";
        }

        #endregion Public Inherited Virtual Functions

        #region TAB info and inherit function 
        /// <summary>
        /// Set by the first update that reaches the tunnel step and never cleared in this class;
        /// tunnel saves wait for it.
        /// </summary>
        private bool updataAtLeastOnce = false;
        /// <summary>
        /// Outcome of the most recent tunnel write, read by _SaveTunnel right after _save_clr_rst.
        /// </summary>
        private bool rst_clr_ok = false;


        public Tab3_TAB_UnitSet()
            : base()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partC");
        }


        protected override void _defineMembers()
        {
            MemberList.Add(new Tab3_Collection_UnitSetting());
            MemberList.Add(new Tab3_Collection_UnitSetting_TunnelParts());
        }

        /// <summary>
        /// A change to member order makes these casts throw InvalidCastException.
        /// </summary>
        public Tab3_Collection_UnitSetting unitsetting { get { return (Tab3_Collection_UnitSetting)memberList[(byte)Collections.UnitSet]; } }
        public Tab3_Collection_UnitSetting_TunnelParts unitsetting_tunnel { get { return (Tab3_Collection_UnitSetting_TunnelParts)memberList[(byte)Collections.UnitSet_Tunnel]; } }



        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
            // Chains the tunnel save after a successful RF save; its result is not used here.
            this._SaveTunnel(true);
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


        #endregion TAB info and inherit function

        #region ICanUpdateSaveTunnel

        public bool _UpdateTunnel(bool ret)
        {
            if (ret)
            {
                // updataAtLeastOnce is set even if this tunnel read fails; that case shows up
                // through If_online_common instead.
                _update_wireless_power_from_tunnel();
                this.updataAtLeastOnce = true;
            }
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            if (ret)
            {
                // Example: with ret true, online and updated, the result is the tunnel write's
                // outcome. With ret true but offline it stays true and nothing is written. With
                // ret false it returns false untouched.
                if (true == TAB.If_online_common && true == updataAtLeastOnce)  //if online
                {
                    _save_clr_rst();
                    ret = this.rst_clr_ok;
                }
            }
            return ret;
        }
        #endregion ICanUpdateSaveTunnel

        #region Clear

        public void _ClearAll()
        {
            // Members without ICanClearAllData are skipped, and updataAtLeastOnce keeps its value.
            foreach (object o in MemberList)
            {
                if (o is ICanClearAllData)
                {
                    ((ICanClearAllData)o)._ClearAll();
                }
            }
        }
        #endregion Clear

        #region ICanClearWuzei
        internal void ClearWuzei()
        {
            // Forwards only to the RF collection; the tunnel collection is untouched.
            this.unitsetting.ClearWuzei();
        }

        #endregion ICanClearWuzei

        #region DataAdapter





        private void _save_clr_rst()
        {
            // communicate with the NFC
            DataAdapter_NFC_Tunnel da_nfc_tunnel = new DataAdapter_NFC_Tunnel();
            // RF values go into the tunnel properties first, then _Save writes them into
            // Collection_Data_List before the bytes are copied out.
            this.unitsetting_tunnel.Wireless_Power_Tunnel.Prop_Value = this.unitsetting.Wireless_Power_RF.Prop_Value;
            this.unitsetting_tunnel.Hold_Clear_Tunnel.Prop_Value = this.unitsetting.Hold_Clear_RF.Prop_Value;
            this.unitsetting_tunnel._Save();


            // The List constructor copies, so the adapter gets its own list.
            List<byte> dataTosave = new List<byte>(unitsetting_tunnel.Collection_Data_List);
            // A failed write is reported only through rst_clr_ok; nothing else is logged.
            this.rst_clr_ok = da_nfc_tunnel._Save_Tunnel_Data_without_timeout(2608, dataTosave);

            if (true == rst_clr_ok)
            {
                GeLog._LogLog("TAb3 unit setting save tunnel data ok");         
            }
            else
            {
            }
        }


        private void _update_wireless_power_from_tunnel()  //update  datalist & tunnel collection and rf collection 
        {

            GeLog._LogLog(ToString() + " if online update wireless power from tunnel ");
            bool if_update_dataadapter_ok = false;
            DataAdapter_NFC_Tunnel da_nfc_tunnel = new DataAdapter_NFC_Tunnel();
            List<byte> templist = new List<byte>();
            if_update_dataadapter_ok = da_nfc_tunnel._Update_Tunnel_Data(2608, templist);
            // A failed read marks the tab group offline, which then blocks tunnel saves.
            if (true == if_update_dataadapter_ok)
            {
                // Decoding errors are logged and swallowed; the device still counts as online
                // because the read itself worked.
                try
                {
                    this.unitsetting_tunnel.Collection_Data_List = templist; //put data to tunnel 
                    this.unitsetting_tunnel._Update();//update from tunnel data to value
                    // Only the wireless power index is copied back; hold/clear stays in the tunnel
                    // collection.
                    this.unitsetting.Wireless_Power_RF.Prop_Content.IndexNow = unitsetting_tunnel.Wireless_Power_Tunnel.Prop_Content.IndexNow;  //update the value to rf collection
                }
                catch
                {
                    GeLog._LogLog("Try to update wireless power and hold/clear tunnel data from datalist FAILED.");
                }
                TAB.If_online_common = true;
            }
            else
            {
                TAB.If_online_common = false;
            }
        }

        #endregion DataAdapter
    }
}
