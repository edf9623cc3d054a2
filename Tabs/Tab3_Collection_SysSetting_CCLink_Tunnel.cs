/*
 * Defines two one-byte combo props for the tunnel area and exposes each by its recorded index. One
 * is a wireless power level with options "0" to "3", the other a clear/hold choice with three
 * localized options. _Save first packs the props into Collection_Data_List and then hands a copy
 * of it to DataAdapter_NFC_Tunnel. _Update only unpacks the collection data already held into the
 * props.
 */
using System.Collections.Generic;
using Quabelix.BasicDef;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_SysSetting_CCLink_Tunnel: PropCollection_ComboBox_Tunnel
    {
        private int index_wireless_power;
        private int index_hold_clear;

        public override string Collection_Name { get { return "Tab3 system cclink Collection tunnel part"; } }
        public override string ToString() { return "Collection System Cclink Setting (tunnel) TAB3"; }
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define base info tunnel parts.");

            index_wireless_power = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_Tunnel("wireless", 1, 0, 0, 7) { Prop_Content = new PropDef_ValueType_ComboBox { Options = new List<string> { "0", "1", "2" ,"3" } } });

            index_hold_clear = MemberList.Count;
            MemberList.Add(new Prop_ComboBox_Tunnel("clearhold", 1, 1, 0, 7) { Prop_Content = new PropDef_ValueType_ComboBox { Options = new List<string> { DisplayString.showstr.GetString("rstr_combo_clear"), DisplayString.showstr.GetString("rstr_combo_hcssoftcontrol"),DisplayString.showstr.GetString("rstr_combo_hold") } } });

        }
       
        public Prop_ComboBox Wireless_Power_Tunnel
        {
            get { return ComboBox_List[index_wireless_power]; }
            // The setter replaces the entry at the recorded index in ComboBox_List.
            set { ComboBox_List[index_wireless_power]=value; }
        }

        public Prop_ComboBox Hold_Clear_Tunnel
        {
            get { return ComboBox_List[index_hold_clear]; }
            set { ComboBox_List[index_hold_clear] = value; }
        }


        /// <summary>
        /// Holds the result of the last _Save.
        /// </summary>
        private bool rst_clr_ok = false;


        #region 保存系统CCLink硬件参数之前，先保存到隧道里，

        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");

            // Props must be packed first, or the adapter would receive the bytes from before the
            // user's edits.
            _save_Props_to_CollectionData();

            var dataAdapter = new DataAdapter_NFC_Tunnel();
            // new List<byte> hands the adapter a copy, so changes it makes to the list do not
            // reach Collection_Data_List.
            rst_clr_ok = dataAdapter._Save_Tunnel_Data_without_timeout(2608, new List<byte>(Collection_Data_List));
            if (rst_clr_ok)
            {
                GeLog._LogLog("TAb3 unit setting save tunnel data ok");
            }
            return rst_clr_ok;
        }

        /// <summary>
        /// 读取全部子模块的 Collection_Data_List。
        /// Collection_Data_List --------- Prop_Collection ----------- Prop_Base ---------- ctrl
        /// </summary>
        /// <returns></returns>
        public override bool _Update()
        {
            // Reads nothing from the device; it copies whatever collection data is already held
            // into the props and always returns true.
            bool ret = true;

            GeLog._LogLog(ToString() + "  _UpdataValue ");

            _update_Value_from_CollectionData_to_Props();

            return ret;
        }
        #endregion
    }
}
