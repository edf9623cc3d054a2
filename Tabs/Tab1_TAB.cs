/*
 * Drives the first tab's read of a unit over NFC. Six data collections are registered in a fixed
 * order and reached through recorded positions. When the unit is online and not in registration
 * mode, a master first loads a tunnel block and its I/O display mode. Then the link is readied,
 * the main info is read, the connection tree is built from it, machine status is checked and lost
 * slaves are counted, and the link is closed. At each step the shared machine type chooses between
 * the CCLINKMASTER collections and the standard ones. After a good RF update the factory flag is
 * copied from the matching info collection.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;
using Quabelix.AddCommand;
using Quabelix.MasterSlave;
using Quabelix.DataCollections;
using Quabelix.DataAdapter;


namespace Quabelix.Tabs
{
    /// <summary>
    /// TAB1
    /// </summary>
    public class Tab1_TAB : TAB,ICanUpdateSaveTunnel
    {
        public override string ToString()
        {
            // The returned name is always "TAB1" and prefixes every log line from this tab.
            return "TAB1";
        }

        /// <summary>
        /// Values mirror the order in which _defineMembers adds the six collections, so each value
        /// equals that collection's position in memberList; keep both in step when adding a member.
        /// </summary>
        public enum Collections
        {
            UInfo_RF = 0,
            UInfo_Tunnel = 1,
            Treeinfo = 2,
            UInfo_AddCom = 3,
            UInfo_CCLink_RF = 4,
            UInfo_CCLink_AddCom = 5,
        }

        /// <summary>
        /// A tree collection created in the constructor; it is a separate instance from the
        /// TreeInfo member in memberList that the tunnel update fills.
        /// </summary>
        public Tab1_Collection_TREE ConnectionListRoot = null;


        /// <summary>
        /// Result of the last tunnel block read; it is cleared before each read so a failed read
        /// cannot leave an earlier success standing.
        /// </summary>
        private bool update_ip_submask_in_out_from_tunnel_ok;

        public Tab1_TAB()
        {
            GeLog._LogLog(this.ToString() + " creating Tab1...");
            this.ConnectionListRoot = new Tab1_Collection_TREE();
        }

        /// <summary>
        /// Positions in memberList recorded by _defineMembers; they stay 0 until it runs, so the
        /// typed accessors below only point at the right members afterwards.
        /// </summary>
        private int index_uinfo = 0;
        private int index_uinfo_tn = 0;
        private int index_tree = 0;
        private int index_uinfo_addcom = 0;
        private int index_uinfo_cclink = 0;
        private int index_uinfo_cclink_addcom = 0;


       
        public override string Collection_Name
        {
            get
            {
                return "Tab1 TAB";
            }
        }

        /// <summary>
        /// Returns a fresh empty list on each read.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> rt = new List<string>();
                return rt;
            }
        }

        /// <summary>
        /// Each position is taken from the list count just before its add, so the order of these
        /// steps fixes the indexes the accessors use and must match the Collections enum.
        /// </summary>
        protected override void _defineMembers()
        {
            this.index_uinfo = this.memberList.Count;
            this.memberList.Add(new Tab1_Collection_UInfo());
            index_uinfo_tn = this.memberList.Count;
            this.memberList.Add(new Tab1_Collection_UInfo_Tunnel());
            index_tree = this.memberList.Count;
            this.memberList.Add(new Tab1_Collection_TREE());
            index_uinfo_addcom = this.memberList.Count;
            this.memberList.Add(new Tab1_Collection_UInfo_AddCom());
            index_uinfo_cclink = this.memberList.Count;
            this.memberList.Add(new Tab1_Collection_UInfo_CCLink());
            this.index_uinfo_cclink_addcom = this.memberList.Count;
            this.memberList.Add(new Tab1_Collection_UInfo_CCLink_AddCom());
        }

        /// <summary>
        /// Each accessor casts the member at its recorded position back to its concrete collection
        /// type.
        /// </summary>
        public Tab1_Collection_UInfo UInfo { get { return (Tab1_Collection_UInfo)this.memberList[index_uinfo]; } }
        public Tab1_Collection_UInfo_Tunnel UInfo_Tunnel { get { return (Tab1_Collection_UInfo_Tunnel)this.memberList[index_uinfo_tn]; } }
        public Tab1_Collection_TREE TreeInfo { get { return (Tab1_Collection_TREE)memberList[index_tree]; } }
        public Tab1_Collection_UInfo_AddCom UInfoAddCom { get { return (Tab1_Collection_UInfo_AddCom)this.memberList[index_uinfo_addcom]; } }
        public Tab1_Collection_UInfo_CCLink UInfo_CCLink { get { return (Tab1_Collection_UInfo_CCLink)this.memberList[index_uinfo_cclink]; } }
        public Tab1_Collection_UInfo_CCLink_AddCom UInfo_CCLink_AddCom { get { return (Tab1_Collection_UInfo_CCLink_AddCom)this.memberList[index_uinfo_cclink_addcom]; } }

        private bool if_factory_ok = false;
        /// <summary>
        /// 標示 出貨模式是否正常，也標示機器是否正常
        /// </summary>
        public bool If_Factory_Ok
        {
            get { return if_factory_ok; }
            // Raises the change notification on every set, even when the value does not change.
            set
            {
                this.if_factory_ok = value;
                this.OnPropertyChanged("If_Factory_Ok");
            }
        }

        /// <summary>
        /// 在 update 完後，檢查 通訊面板的資料是否顯示了 In Shipping Mode，是的話把if_factory_ok = true;
        /// </summary>
        private void _check_if_factory_ok()
        {
            if (this.UInfo.If_Factory_OK)
            {
                this.If_Factory_Ok = true;
            }
            else
            {
                this.If_Factory_Ok = false;
            }
        }

        /// <summary>
        /// Same as the standard check, but reads the flag from the CCLINKMASTER info collection.
        /// </summary>
        private void _check_if_factory_ok_cclink()
        {
            if (UInfo_CCLink.If_Factory_OK)
            {
                this.If_Factory_Ok = true;
            }
            else
            {
                this.If_Factory_Ok = false;
            }
        }

        /// <summary>
        /// Runs after a successful RF update; the machine type picks which info collection supplies
        /// the factory flag.
        /// </summary>
        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {
            if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                this._check_if_factory_ok_cclink();
            }
            else
            {
                this._check_if_factory_ok();
            }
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



        /// <summary>
        /// In registration mode this only calls the progress bar's _Make_Not_Top and then
        /// _Make_Top, and returns the incoming ret unchanged. An offline unit also gets ret back
        /// unchanged, so only an online unit is actually read.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _Update_Tunnel_Data ");
            this._check_if_online();
            if (TAB.IfRegiMode)
            {
                this.progressbar._Make_Not_Top();
                this.progressbar._Make_Top();
            }
            else
            {
                if (TAB.If_online_common)
                {
                    ret = this._updateTunnelDataIfOnline(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// The incoming ret is discarded: the result is true only when the NFC link was readied and
        /// both the main info and tree reads succeeded. For a master, the tunnel block and I/O mode
        /// are read before cmd101 readies the link, and _CloseNFC is called whether or not the
        /// reads succeeded.
        /// </summary>
        private bool _updateTunnelDataIfOnline(bool ret)
        {
            if(TAB.If_Master_Common)//主機的資料使用tunnel取得，因此　tunnel update後，存取上面的資訊顯示
            {   
                _update_ip_submask_in_out_from_tunnel();
                _get_tab3_io_display_mode();
            }
            Quabelix.AddCommand.Cmd1_01All cmd101 = new Quabelix.AddCommand.Cmd1_01All();
            ret = false;
            if (cmd101._MakeNfcReady())
            {
                // Order matters: the tree read uses the master I/O counts and living slave count
                // that the main info read loads. If the main info read returns false, _update_tree
                // receives false as ret.
                ret = this._update_maininfo_addcom();
                ret = this._update_tree(ret);
                if (ret)
                {
                    MachineStatus._checkMachineStatusForTree(ret, TAB.If_Master_Common, TAB.If_Slave_Common, TAB.machine_type, TAB.Product_Num_Common);
                }
                // Lost slaves are counted for a master even when the tree read failed; ret is
                // passed along with the tree's registered slave count.
                if (TAB.If_Master_Common) { this._update_maininfo_lostslave(ret); }
            }
            // A failed read shows a red title on the progress bar. If the close-range link could
            // not be readied, ret is false too.
            if (!ret)
            {
                this.progressbar._Update_Title(DisplayString.showstr.GetString("rstr_message_tab1tunnelreaderr"),
            Color.FromRgb(0xFF, 0x00, 0x00));
            }
            cmd101._CloseNFC();

            return ret;
        }

        private void _update_maininfo_lostslave(bool ret)
        {
            if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                this.UInfo_CCLink_AddCom._UpdataLostSlaves(this.TreeInfo.NumOfRegistedSlaves, ret);
            }
            else
            {
                this.UInfoAddCom._UpdataLostSlaves(this.TreeInfo.NumOfRegistedSlaves, ret);
            }
        }
        private bool _update_maininfo_addcom()
        {
            bool ret = false;
            if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                this.UInfo_CCLink_AddCom._Init_Progress_Bar(this.progressbar, this.pb_password);
                ret = this.UInfo_CCLink_AddCom._Update();
            }
            else
            {
                this.UInfoAddCom._Init_Progress_Bar(this.progressbar, this.pb_password);
                ret = this.UInfoAddCom._Update();
            }
            return ret;
        }

        /// <summary>
        /// The master PID and Code2 come from the info collection, and the I/O numbers and living
        /// slave count come from the matching AddCom collection; the machine type chooses both.
        /// </summary>
        private bool _update_tree(bool ret)
        {
            this.TreeInfo._Init_Progress_Bar(this.progressbar, this.pb_password);

            if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                ret = this.TreeInfo._UpdateTreeData(ret, this.UInfo_CCLink.MstPID, this.UInfo_CCLink_AddCom.Master_Input_Number, this.UInfo_CCLink_AddCom.Master_Output_Number, this.UInfo_CCLink_AddCom.NumOfLivingSlaves, this.UInfo_CCLink.Code2);
            }
            else
            {
                ret = this.TreeInfo._UpdateTreeData(ret, this.UInfo.MstPID, this.UInfoAddCom.Master_Input_Number, this.UInfoAddCom.Master_Output_Number, this.UInfoAddCom.NumOfLivingSlaves, this.UInfo.Code2);
            }


            return ret;
        }

        /// <summary>
        /// The ret argument is ignored and success is reported without writing anything.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _Save_Tunnel_Data ");
            //此時不得儲存Tunnel資料
            return true;
        }

        /// <summary>
        /// Reads into a fresh list; UInfo_Tunnel keeps its previous data when the read fails.
        /// </summary>
        private void _update_ip_submask_in_out_from_tunnel()
        {
            GeLog._LogLog(this.ToString() + "  _update_ip_submask_in_out_from_tunnel ");
            this.update_ip_submask_in_out_from_tunnel_ok = false;
            DataAdapter_NFC_Tunnel tunnel_adpt = new DataAdapter_NFC_Tunnel();
            List<byte> retdata = new List<byte>();
            // 2672 is the tunnel address of the 16 bytes read. retdata is filled by the
            // call and assigned to UInfo_Tunnel only on success.
            this.update_ip_submask_in_out_from_tunnel_ok = tunnel_adpt._Update_Tunnel_Data(2672, retdata);
            if (this.update_ip_submask_in_out_from_tunnel_ok)
            {
                this.UInfo_Tunnel.Collection_Data_List = retdata;
                this.UInfo_Tunnel._Update();
            }
        }

        /// <summary>
        /// Depends on UInfo_Tunnel having just been refreshed by
        /// _update_ip_submask_in_out_from_tunnel. Mode 0x01 clears the shared If_Advence_Common and
        /// 0x02 sets it; any other byte leaves it as it was, and a failed read only logs.
        /// </summary>
        private void _get_tab3_io_display_mode()
        {

            GeLog._LogLog(this.ToString() + "  _get_tab3_io_display_mode ");
            bool ret = true;
            byte mode = this.UInfo_Tunnel._read_tab3_io_mode(ref ret);
            if (ret)
            {
                switch (mode)
                {
                    case 0x01:
                        TAB.If_Advence_Common = false;
                        break;
                    case 0x02:
                        TAB.If_Advence_Common = true;
                        break;
                }
            }
            else
            {
                GeLog._LogLog(this.ToString() + "  _get_tab3_io_display_mode failed");
            }
        }




    }
}
