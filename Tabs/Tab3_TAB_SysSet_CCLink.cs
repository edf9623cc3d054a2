/*
 * Manages the CC-Link system settings tab, built from four collections whose add order matches the
 * `Collections` enum used by the typed accessors. When online, `_UpdateTunnel` reads tunnel block
 * 0xA30 to copy the wireless power choice into `SysSetting`, marks the tab updated, then reads
 * `AddCom` inside its own NFC session. `_SaveTunnel` writes wireless power back to the tunnel with
 * hold/clear zeroed, but only when online and after at least one update. A successful base save
 * calls it again. `_save_now_time` writes and rereads time info and reports the outcome in a
 * message box.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Quabelix.BasicDef;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.DataAdapter;
using Quabelix.AddCommand;

namespace Quabelix.Tabs
{
    public class Tab3_TAB_SysSet_CCLink : TAB, Quabelix.DataCollections.ICanUpdateSaveTunnel, Quabelix.BasicDef.ICanClearAllData, Quabelix.BasicDef.ICanGiveMessageBox
    {
        public enum Collections
        {
            SysSet_CCLink,
            SysSet_CCLink_Addcom,
            SysSet_CCLink_TextBox,
            SysSet_CCLink_Tunnel,
        }

        public override string ToString()
        {
            return "TAB3 cclinksys tab";
        }

        /// <summary>
        /// Set on every online update, even if the reads that follow fail. It gates `_SaveTunnel`.
        /// </summary>
        private bool updataAtLeastOnce = false;

        // Constructor
        public Tab3_TAB_SysSet_CCLink()
        {
            GeLog._LogLog(this.ToString() + " Creating Tab3_partD");
        }

        public override string Collection_Name
        {
            get { return "CCLink Sys "; }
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
            // Add order must follow the `Collections` enum, because the accessors below cast
            // `memberList` entries by enum index.
            MemberList.Add(new Tab3_Collection_SysSetting_CCLink());
            MemberList.Add(new Tab3_Collection_SysSetting_CCLink_Addcom());
            MemberList.Add(new Tab3_Collection_SysSetting_CCLink_TimeOut());
            MemberList.Add(new Tab3_Collection_SysSetting_CCLink_Tunnel());
        }

        // Get the pointer of the member
        public Tab3_Collection_SysSetting_CCLink SysSetting
        {
            get { return (Tab3_Collection_SysSetting_CCLink)memberList[(int)Collections.SysSet_CCLink]; }
        }
        public Tab3_Collection_SysSetting_CCLink_Addcom AddCom
        {
            get { return (Tab3_Collection_SysSetting_CCLink_Addcom)memberList[(int)Collections.SysSet_CCLink_Addcom]; }
        }
        public Tab3_Collection_SysSetting_CCLink_TimeOut SysSet_CCLink_TextBox
        {
            get { return (Tab3_Collection_SysSetting_CCLink_TimeOut)memberList[(int)Collections.SysSet_CCLink_TextBox]; }
        }
        public Tab3_Collection_SysSetting_CCLink_Tunnel SysSet_CCLink_Tunnel
        {
            get { return (Tab3_Collection_SysSetting_CCLink_Tunnel)memberList[(int)Collections.SysSet_CCLink_Tunnel]; }
        }

        // save tunnel must overwrite self
        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
            // Passes true, so after a successful base save the tunnel write depends only on the
            // online flag and `updataAtLeastOnce`.
            _SaveTunnel(true);
        }
        protected override void _eachtab_do_when_savefinished_ng_rf()
        {
        }
        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {}
        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {
        }

        //-------------------------------
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _Update_Tunnel_Data ");
            _check_if_online();
            // Reads the shared flag set by the online check. `_update_wireless_power_from_tunnel`
            // then overwrites it from its own read result.
            if (TAB.If_online_common == true)
            {
                _update_wireless_power_from_tunnel();

                updataAtLeastOnce = true;

                ret = _updateTunnelDataIfOnline(ret);
            }
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            if (ret == true)
            {
                if ((TAB.If_online_common == true) && (updataAtLeastOnce == true))
                {
                    ret = _save_clr_rst();
                }
            }
            return ret;
        }

        // interface clear all
        public void _ClearAll()
        {
            foreach (object tmp in MemberList)
            {
                if (tmp is ICanClearAllData)
                {
                    ((ICanClearAllData)tmp)._ClearAll();
                }
            }
            If_Updated_At_Least_Once = false;
        }
        // interface message
        public string _MessageString()
        {
            return Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_tab3systemcclinkprotocol_inavaliable");
        }

        //------------------------------------------
        private void _update_wireless_power_from_tunnel()
        {
            GeLog._LogLog(this.ToString() + " if online update wireless power from tunnel ");
            bool ret = false;
            DataAdapter.DataAdapter_NFC_Tunnel da_nfc_tunnel = new DataAdapter.DataAdapter_NFC_Tunnel();

            List<byte> _data = new List<byte>();
            // Reads tunnel data at 0xA30 into `_data`. Only the success of this read decides
            // `If_online_common`, even if copying the data below throws.
            ret = da_nfc_tunnel._Update_Tunnel_Data(0xA30, _data);

            if (ret == true)
            {
                try
                {
                    SysSet_CCLink_Tunnel.Collection_Data_List = _data;
                    SysSet_CCLink_Tunnel._Update();
                    // The index is copied, not the text, so the RF and tunnel combo boxes must
                    // list their options in the same order.
                    SysSetting.Wireless_Power_RF.Prop_Content.IndexNow = SysSet_CCLink_Tunnel.Wireless_Power_Tunnel.Prop_Content.IndexNow;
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

        private bool _updateTunnelDataIfOnline(bool ret)
        {
            Cmd1_01All _readall = new Cmd1_01All();
            // If the NFC link fails to open, ret is false; the link is closed either way.
            ret = false;
            if (_readall._MakeNfcReady() == true)
            {
                //init progressbar
                AddCom._Init_Progress_Bar(progressbar, pb_password);
                //update Real Time clock
                ret = AddCom._Update();
            }
            // A failure to open the link and a failed `AddCom` read both show the same red
            // read-error title.
            if (ret == false)
            {
                progressbar._Update_Title(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_tab1tunnelreaderr"), Color.FromRgb(255, 0, 0));
            }
            _readall._CloseNFC();
            return ret;
        }

        private bool _save_clr_rst()
        {
            bool ret = false;
            
            // Wireless power flows from `SysSetting` into the tunnel collection before the write.
            // Hold/clear is always written as 0x00.
            SysSet_CCLink_Tunnel.Wireless_Power_Tunnel.Prop_Value = SysSetting.Wireless_Power_RF.Prop_Value;
            SysSet_CCLink_Tunnel.Hold_Clear_Tunnel.Prop_Value = 0x00;
            ret = SysSet_CCLink_Tunnel._Save();

            return ret;
        }

        public bool _save_now_time()
        {
            bool ret = false;
            Quabelix.AddCommand.Cmd1_01All readall = new Cmd1_01All();
            ret = readall._MakeNfcReady();
            if (ret == true)
            {
                //first online
                _check_if_online();
                // Online is rechecked inside the open session. Time info is saved and then read
                // back only if the save succeeded, and the session closes whatever the outcome.
                ret = TAB.If_online_common;
                if (ret == true)
                {
                    ret = AddCom._save_time_info(ret);
                    if (ret == true)
                    {
                        ret = AddCom._get_time_info(ret);
                    }
                }
            }
            readall._CloseNFC();
            if (ret == true)
            {
                // The result messages are fixed English text rather than language resources.
                MessageBox.Show("Save Success");
            }
            else
            {
                MessageBox.Show("Save Failed");
            }
            return ret;
        }
    }
}
