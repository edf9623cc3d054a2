/*
 * Holds one combo box with the options 0 and 1 and sends it through a tunnel data adapter on save.
 * _Save copies the member into the collection data, copies those bytes into a new list and passes
 * them with the number 2608 to _Save_Tunnel_Data_without_timeout, returning that call's result.
 * _Update only loads the collection data back into the member.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Quabelix.NoWire;

using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.DataAdapter;

namespace Quabelix.Tabs
{
    /// <summary>
    /// //for tunnel 
    /// </summary>
    public class Tab3_Collection_SysSetting_EtherCAT_Tunnel : PropCollection_ComboBox_Tunnel
    {
        public override string Collection_Name
        {
            get { return "Tab3 system ethercat Collection tunnel part"; }
        }

        public override string ToString()
        {
            return "Collection System ethercat Setting (tunnel) TAB3";
        }

        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab3 define base info tunnel parts.");

            // index_wireless_power is declared at the end of the class. It holds the position this
            // single member takes in MemberList and is used to reach the member in ComboBox_List.
            index_wireless_power = MemberList.Count;
            MemberList.Add(new Props.Prop_ComboBox_Tunnel("wireless", 1, 0, 0, 7)
            {
                Prop_Content = new Props.PropDef_ValueType_ComboBox()
                {
                    Options = new List<string>{"0", "1"}
                },
            });
        }

        #region ComboBox Properties
        public Quabelix.Props.Prop_ComboBox Wireless_Power_Tunnel
        {
            get
            {
                return ComboBox_List[index_wireless_power];
            }
            set
            {
                ComboBox_List[index_wireless_power] = value;
            }
        }

         #endregion

        #region implement ICanSave
        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            // The member must be copied into the collection data first, because the byte list
            // below is built from it.
            _save_Props_to_CollectionData();
            //sta transfering data
            DataAdapter_NFC_Tunnel dataAdapter = new DataAdapter_NFC_Tunnel();
            List<Byte> newValue = new List<byte>(Collection_Data_List);//list<byte type> -> List<byte>
            // The result is also stored in the rst_clr_ok field, so the field keeps the outcome of
            // the latest save.
            rst_clr_ok = dataAdapter._Save_Tunnel_Data_without_timeout(2608, newValue);
            if (rst_clr_ok)
            {
                GeLog._LogLog("TAb3 unit setting save tunnel data ok");
            }

            return rst_clr_ok;
        }

        #endregion

        #region implement ICanUpdate
        public override bool _Update()
        {
            // Returns true whatever the load does.
            bool ret = true;
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            _update_Value_from_CollectionData_to_Props();
            return ret;
        }
        private bool rst_clr_ok = false;

        #region implement ICanUpdate

        private int index_wireless_power;

        #endregion
        #endregion
    }

}
