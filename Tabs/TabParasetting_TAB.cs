/*
 * Reads the parameter-setting data and builds the connection tree over NFC. _UpdateTunnel first
 * checks the online state. When the tab is online it opens NFC with Cmd1_01All and reads the extra
 * unit-info collection. It then builds the tree from values held by UInfoPara and UInfoAddComPara,
 * checks machine status on success, and finally closes NFC. When the tab is offline it shows a red
 * retry message and fails. Saving only logs and reports success.
 */
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.LanguageResource;
using Quabelix.MasterSlave;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.Tabs
{
    public class TabParasetting_TAB : TAB, ICanUpdateSaveTunnel
    {
        public override string ToString()
        {
            return "TabParasetting tab";
        }
        public enum Collections
        {
            TreeInfoPara = 0,
            UInfoPara,
            UInfoAddComPara
        }
        /// <summary>
        /// Each index is the value of memberList.Count just before the matching Add in
        /// _defineMembers, so it stays correct even if memberList already held items.
        /// </summary>
        int index_tree;
        int index_uinfo;
        int index_uinfo_addcom;


        public TabParasetting_TAB()
        {
            GeLog._LogLog(ToString() + " creating TabParasetting_TAB...");

        }

        public override string Collection_Name { get { return "TabParasetting TAB"; } }
        protected override void _defineMembers()
        {
            index_tree = memberList.Count;
            memberList.Add(new Tabpara_Collection_TREE());
            index_uinfo = memberList.Count;
            memberList.Add(new Tabpara_Collection_UInfo());
            index_uinfo_addcom = memberList.Count;
            memberList.Add(new Tabpara_Collection_UInfo_AddCom());
        }

        /// <summary>
        /// These typed accessors are valid only after _defineMembers has run and filled the three
        /// slots.
        /// </summary>
        public Tabpara_Collection_TREE TreeInfoPara { get { return (Tabpara_Collection_TREE)memberList[index_tree]; } }
        public Tabpara_Collection_UInfo UInfoPara { get { return (Tabpara_Collection_UInfo)memberList[index_uinfo]; } }
        public Tabpara_Collection_UInfo_AddCom UInfoAddComPara { get { return (Tabpara_Collection_UInfo_AddCom)memberList[index_uinfo_addcom]; } }

        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {

        }

        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {

        }

        protected override void _eachtab_do_when_savefinished_ok_rf()
        {

        }

        protected override void _eachtab_do_when_savefinished_ng_rf()
        {

        }

        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + "  _Update_Tunnel_Data ");
            _check_if_online();
            if (If_online_common)
            {
                ret = _updateTunnelDataIfOnline(ret);
            }
            else if (!If_online_common)
            {
                // Offline: the progress bar title turns red with the retry text and the update
                // fails.
                progressbar._Update_Title(DisplayString.showstr.GetString("rstr_message_retry_24v"), System.Windows.Media.Color.FromRgb(255, 0, 0));
                ret = false;
            }
            return ret;
        }

        private bool _updateTunnelDataIfOnline(bool ret)
        {

            Cmd1_01All rf1 = new Cmd1_01All();
            // The incoming ret is discarded; if NFC cannot be made ready, ret stays false and the
            // error title below is shown.
            ret = false;
            if (rf1._MakeNfcReady())
            {
                // The tree build receives this read's result; when it is false, _UpdateTreeData
                // still clears RootItems but builds nothing.
                ret = _update_maininfo_addcom();
                ret = _update_tree(ret);
                // Machine status is checked only after a successful tree build, using the tab's
                // master/slave flags, machine type and product number.
                if (ret) MachineStatus._checkMachineStatusForTree(ret, If_Master_Common, If_Slave_Common, machine_type, Product_Num_Common);
                if (If_Master_Common)
                {
                }
            }
            // Covers a failed NFC setup too, since ret is then false.
            if (!ret) progressbar._Update_Title(DisplayString.showstr.GetString("rstr_message_tab1tunnelreaderr"), System.Windows.Media.Color.FromRgb(255, 0, 0));
            // Reached on every online path, including when _MakeNfcReady fails.
            rf1._CloseNFC();
            return ret;
        }

        private bool _update_maininfo_addcom()
        {
            bool ret = false;
            UInfoAddComPara._Init_Progress_Bar(progressbar, pb_password);
            ret = UInfoAddComPara._Update();
            return ret;
        }

        private bool _update_tree(bool ret)
        {
            TreeInfoPara._Init_Progress_Bar(progressbar, pb_password);
            // The master's product id and code2 come from UInfoPara. The I/O point counts and the
            // living-slave count come from UInfoAddComPara.
            ret = TreeInfoPara._UpdateTreeData(ret,
                UInfoPara.MstPID,
                UInfoAddComPara.Master_Input_Number,
                UInfoAddComPara.Master_Output_Number,
                UInfoAddComPara.NumOfLivingSlaves,
                UInfoPara.Code2
                );
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + "  _Save_Tunnel_Data ");
            // Always returns true, whatever ret was passed in.
            return true;
        }

    }
}
