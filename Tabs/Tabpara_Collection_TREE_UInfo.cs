/*
 * Builds the device connection tree and the unit-info text for the parameter tab.
 * Tabpara_Collection_TREE fills RootItems according to the root's role. For a master root, it adds
 * the Master, then each registered Slave with running input/output offsets, and then, in advanced
 * diagnose mode, queries connection and diagnostic bits and appends warning text to the TreeId of
 * the affected slaves. For a slave root, it adds a single Slave. _UpdateTreeView copies RootItems
 * into the observable Zhildren. Tabpara_Collection_UInfo reads RF text properties, derives code2,
 * device status and register mode, and writes the register mode into TAB statics.
 */
using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using Quabelix.MasterSlave;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Quabelix.DataCollections;
using Quabelix.AddCommand;
using Quabelix.Tabs;
using System;
using System.Security.AccessControl;
using System.Diagnostics.Eventing.Reader;
using static System.Net.Mime.MediaTypeNames;
using Quabelix.Props;

namespace Quabelix.Tabs
{
    public class Tabpara_Collection_TREE : IUseNameList, ITakePartInTreeView, INeedToKnowMstOrSlv, IUseProgressBar, INeedToKnowMachineType, INeedToKnowMachineName
    {
        /// <summary>
        /// Passed to every progress update; it stays null until _Init_Progress_Bar receives a
        /// non-null bar.
        /// </summary>
        protected string progresspassword = null;
        Tool_ProgressBar progressbar;
        MachineTypeManager.MACHINE_TYPES root_machine_type;
        string root_machine_name;
        /// <summary>
        /// Does nothing until a progress bar has been supplied, so tree building works without one.
        /// </summary>
        protected void _updatepb()
        {
            if (progressbar != null) progressbar._Update_Progress(progresspassword);
        }
        /// <summary>
        /// A null bar is ignored, and the previous bar and password are kept.
        /// </summary>
        public void _Init_Progress_Bar(Tool_ProgressBar tpb, string p)
        {
            if (tpb != null)
            {
                progressbar = tpb;
                progresspassword = p;
            }
        }
        public override string ToString()
        {
            return "Collection Connection Tree Tabpara";
        }
        /// <summary>
        /// The observable list the view shows. It changes only through _UpdateTreeView and
        /// _ClearTreeView, not while RootItems is being built.
        /// </summary>
        public ObservableCollection<ITakePartInTreeView> zhildren = new ObservableCollection<ITakePartInTreeView>();
        /// <summary>
        /// Index 0 holds the root (a Master or a Slave). On the master path, every later entry is a
        /// registered Slave, and the connection and diagnostic checks rely on this when they cast
        /// from index 1 on.
        /// </summary>
        public List<ITakePartInTreeView> RootItems = new List<ITakePartInTreeView>();

        public Tabpara_Collection_TREE()
        {
        }

        public bool _ShowSelfDetail(StackPanel sp1, StackPanel sp2)
        {
            return true;
        }
        public bool _SearchLowerUnitsAndClassifyThemByInOutTypes()
        {
            return true;
        }

        public ObservableCollection<ITakePartInTreeView> Zhildren { get => zhildren; set => zhildren = value; }

        public int ZhildNum { get; set; }

        public void _Tell_Machine_Type(MachineTypeManager.MACHINE_TYPES machinetype)
        {
            root_machine_type = machinetype;

        }
        public void _Tell_Machine_Name(string machinename)
        {
            root_machine_name = machinename;
        }

        public string TreeId { get; set; }
        public int OffsetInput { get; set; }
        public bool _CheckIfTreeChanged()
        {
            return false;
        }

        /// <summary>
        /// Both setters discard the value; the getters always report None and ROOT.
        /// </summary>
        public TreeDef.TreeFunctionTypes TreeFunctionType { get { return TreeDef.TreeFunctionTypes.None; } set { } }
        public TreeDef.TreeConstructTypes TreeConstructType { get { return TreeDef.TreeConstructTypes.ROOT; } set { } }

        public bool _ShowSelfParaDetail(StackPanel sp1, StackPanel sp2)
        {
            return true;
        }

        public bool _SaveSelfParaDetail()
        {
            return true;
        }

        public bool _ReadSelfParaDetail(int index, StackPanel sp)
        {
            return true;
        }


        /// <summary>
        /// Twelve header entries: two localized titles, four fixed names, then six separators.
        /// </summary>
        public List<string> NameList
        {
            get
            {
                return new List<string>()
                {
                    DisplayString.showstr.GetString("rstr_tree_title_unitname"),
                    DisplayString.showstr.GetString("rstr_tree_title_channel"),
                    "NAME","CHANNEL", "NAME" , "NUMBER","=======", "=======", "=======", "=======", "=======","======="
                };
            }
        }

        public int NumOfRegistedSlaves { get; set; }

        /// <summary>
        /// Running input/output offsets. The input counter is zeroed at the start of each
        /// _UpdateTreeData; the master then replaces both values, and each slave advances them.
        /// </summary>
        int inputOffsetCounter = 0;
        int outputOffsetCounter;

        /// <summary>
        /// Set from the master's diagnose mode when it is added. When true, the connection and
        /// diagnostic checks run, and MasterDiagnoseLength is the only parameter sent to Cmd1_08
        /// and Cmd1_09.
        /// </summary>
        bool ifMasterAdvanceDiagnose = false;
        int MasterDiagnoseLength;


        /// <summary>
        /// Rebuilds Zhildren in the same order as RootItems, root first.
        /// </summary>
        internal void _UpdateTreeView()
        {
            Zhildren.Clear();
            foreach (ITakePartInTreeView itc in RootItems)
            {
                Zhildren.Add(itc);
            }
        }
        /// <summary>
        /// Also clears MachineStatus's tree-changed flag before emptying both lists.
        /// </summary>
        internal void _ClearTreeView()
        {
            MachineStatus._ClearIfTreeChangedFlag();
            Zhildren.Clear();
            RootItems.Clear();
        }

        /// <summary>
        /// Both default to false, so _UpdateTreeData fails until _Tell_Mst_Or_Slave has set one of
        /// them.
        /// </summary>
        bool root_mst = false;
        bool root_slv = false;
        /// <summary>
        /// RootItems is cleared and the input offset reset before ret is checked, so a failed
        /// earlier step leaves an empty tree. If both role flags are set, master wins. The slave
        /// path does not change ret: with ret true, root_mst false and root_slv true, one Slave is
        /// added and true is returned.
        /// </summary>
        internal bool _UpdateTreeData(bool ret, string unitid, int innum, int outnum, int num_of_living_slaves, int code2)
        {
            bool mst = _check_if_mst();
            bool slv = _check_if_slv();
            RootItems.Clear();
            _updatepb();
            inputOffsetCounter = 0;
            if (ret)
            {
                if (mst)
                {
                    ret = _updateMasterRootTree(unitid, innum, outnum, num_of_living_slaves, code2);
                }
                else if (slv)
                {
                    _updateSlaveRootTree(unitid, innum, outnum, code2);
                }
                else
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Three stages, each run only if the previous one succeeded: add the master, add its
        /// slaves, then run the advanced diagnostic checks.
        /// </summary>
        private bool _updateMasterRootTree(string unitid, int innum, int outnum, int num_of_living_slaves, int code2)
        {
            bool ret = _AddMstToTreeRootMstRoot(unitid, innum, outnum, code2);
            if (ret)
            {
                ret = _AddSlvsToTreeRootMstRoot(unitid, code2);
                if (ret)
                {
                    if (ifMasterAdvanceDiagnose)
                    {
                        ret = _CheckConnOrDiagProblemsOfRegistedSlaves(num_of_living_slaves);
                        _updatepb();
                    }
                }
            }
            return ret;
        }

        private bool _AddMstToTreeRootMstRoot(string unit_id, int num_of_in_pts, int num_of_out_pts, int code2)
        {
            Master amst = new Master(Master.MasterTypes.MasterInATree);
            {
                // Reset before init so that a failed init leaves the advanced checks switched off.
                ifMasterAdvanceDiagnose = false;
                _updatepb();
                bool ret = amst._InitTreeinfoBeforeBeAddedToTreeRoot(unit_id, num_of_in_pts, num_of_out_pts, root_machine_type, root_machine_name, code2);

                if (ret)
                {
                    // Records how many slaves the master has registered;
                    // _CheckConnProblemsOfRegistedSlaves later compares this with the living
                    // count.
                    NumOfRegistedSlaves = amst.RegistedSlaveList.Count;
                    _getMasterDiagnoseStatus(amst);
                    // Master offsets must be set before any slave is added, because each slave
                    // continues from these counters.
                    _calcMstOffset(num_of_in_pts, num_of_out_pts, amst);
                    RootItems.Add(amst);
                    _updatepb();
                }
                return ret;
            }
        }

        /// <summary>
        /// Expects RootItems[0] to be the master just added. If RootItems is empty, the indexer
        /// throws, and the catch logs "Base is not found" as a fatal error and returns false.
        /// </summary>
        private bool _AddSlvsToTreeRootMstRoot(string mstid, int code2)
        {
            bool ret_final = true;

            try
            {
                if (RootItems[0] is Master)
                {
                    Master amst = (Master)RootItems[0];
                    // Starts at 1 and advances only for slaves actually added, so skipped slaves
                    // leave no gap in the numbering.
                    int slv_index = 1;
                    foreach (Slave aslv in amst.RegistedSlaveList)
                    {
                        _updatepb();
                        aslv._CheckIfDummy();
                        aslv._CheckIfEx600Base(amst.MachineType);
                        aslv._CheckIfAdapterSpecialPID(aslv.UnitId);
                        aslv._CheckIfAdvance(TAB.If_Advence_Common);
                        aslv._InitSlaveTreeInfoInMstRoot(mstid, slv_index);
                        // Offsets are advanced here, before the channel check, so a slave skipped
                        // below still uses up its share of the input/output offsets.
                        _calcSlvOffset(aslv);
                        aslv._CheckIfIOLinkThenChangeNode();
                        aslv._CheckIfAMSThenChangeNode();
                        aslv._CheckAmsType();
                        // A slave whose ChannelIndex exceeds MasterMaxSlaveNum is left out of the
                        // tree; for example, with a maximum of 4, channel 5 is skipped.
                        if (aslv.ChannelIndex > amst.MasterMaxSlaveNum)
                        {
                            continue;
                        }
                        RootItems.Add(aslv);
                        slv_index++;
                    }
                }
            }
            catch (Exception ex)
            {
                ret_final = false;
                if (RootItems.Count == 0)
                {
                    GeLog._LogLog(ToString() + " Base is not found(tree)", GeLog.LogLevels.FatalError);
                }
                else
                {
                    GeLog._LogLog(ex);
                }
            }

            return ret_final;
        }

        /// <summary>
        /// The diagnostic check runs only if the connection check returned true.
        /// </summary>
        private bool _CheckConnOrDiagProblemsOfRegistedSlaves(int num_of_living_slaves)
        {
            bool ret;
            ret = _CheckConnProblemsOfRegistedSlaves(num_of_living_slaves);
            ret = _CheckDiagProblemsOfRegistedSlaves(ret);
            return ret;
        }

        private void _getMasterDiagnoseStatus(Master amst)
        {
            if (amst.MasterDiagMode == Master.MasterDiagModes.Advance)
            {
                ifMasterAdvanceDiagnose = true;
                MasterDiagnoseLength = amst.DiagnoseLength;
            }
            else { ifMasterAdvanceDiagnose = false; }
        }

        private void _calcMstOffset(int num_of_in_pts, int num_of_out_pts, Master amst)
        {
            inputOffsetCounter = amst.CalcInputOffset(num_of_in_pts);
            outputOffsetCounter = amst.CalcOutputOffset(num_of_out_pts);
        }

        /// <summary>
        /// Each slave receives the current counters and returns the next values, so offsets depend
        /// on the order of RegistedSlaveList.
        /// </summary>
        private void _calcSlvOffset(Slave aslv)
        {
            inputOffsetCounter = aslv._CalcOffset_Input(inputOffsetCounter);
            outputOffsetCounter = aslv._CalcOffset_Output(outputOffsetCounter);
        }

        /// <summary>
        /// A slave root gets no offsets and no diagnostic checks; only its own tree info is set.
        /// </summary>
        private void _updateSlaveRootTree(string unitid, int innum, int outnum, int code2)
        {
            Slave aslv = new Slave();
            aslv._InitSlaveTreeInfoInSlvRoot(unitid, innum, outnum, root_machine_type, root_machine_name, code2);
            RootItems.Add(aslv);
        }

        public void _Tell_Mst_Or_Slave(bool mst, bool slv)
        {
            if (mst) root_mst = true; else root_mst = false;
            if (slv) root_slv = true; else root_slv = false;
        }

        private bool _check_if_mst()
        {
            bool ret_final = false;
            if (root_mst) ret_final = true;
            return ret_final;
        }
        private bool _check_if_slv()
        {
            bool ret_final = false;
            if (root_slv) ret_final = true;
            return ret_final;
        }

        /// <summary>
        /// When the registered and living counts match, no command is sent and the check passes.
        /// </summary>
        bool _CheckConnProblemsOfRegistedSlaves(int num_of_living_slaves)
        {
            bool ret = true;

            if (NumOfRegistedSlaves != num_of_living_slaves)
            {
                ret = _checkEachSlavesConnFlagAndMarkThem(ref ret);
            }

            return ret;
        }

        private bool _checkEachSlavesConnFlagAndMarkThem(ref bool ret)
        {
            // Cmd1_08 fills ret_505 with byte values, which are cast to byte below.
            List<object> ret_505 = new List<object>();
            Cmd1_08 rf1 = new Cmd1_08();
            List<object> paralist = new List<object>() { MasterDiagnoseLength };
            // The result is stored in ret, so a failed command skips the bit parsing.
            ret = rf1._DoCmd(ret, paralist, ret_505);
            _updatepb();
            if (ret)
            {
                try
                {
                    List<int> ret_processed = new List<int>();
                    // Each byte expands into 8 entries, taken at positions 0 to 7 via
                    // _Trans_Byte_To_Bit. Entry n therefore comes from byte n/8 at position n%8.
                    // For example, ChannelIndex 9 reads position 1 of the second byte.
                    foreach (object itm_object in ret_505)
                    {
                        byte itm = (byte)itm_object;
                        Tool_TransKits_Bit tsj = new Tool_TransKits_Bit();
                        for (int i = 0; i < 8; i++)
                        {
                            int ret_bit = tsj._Trans_Byte_To_Bit(itm, i);
                            ret_processed.Add(ret_bit);
                        }
                    }
                    // Starts at 1 to skip the master. Each entry is cast to Slave, and a failed
                    // cast lands in the catch below.
                    for (int i = 1; i < RootItems.Count; i++)
                    {
                        Slave aslv = (Slave)RootItems[i];
                        // A channel with no reported bit gets the error suffix; dummy slaves keep
                        // their TreeId unchanged.
                        if (aslv.ChannelIndex >= ret_processed.Count)
                        {
                            string itm = RootItems[i].TreeId;
                            itm += DisplayString.showstr.GetString("rstr_tree_slaveerr");
                            if (RootItems[i] is Slave)
                            {
                                Slave aasalv = (Slave)RootItems[i];
                                if (!aasalv.IsDummy)
                                {
                                    RootItems[i].TreeId = itm;

                                }
                            }
                            DebugKits._DummyMethod();
                        }
                        else
                        {
                            int ret_bit = ret_processed[aslv.ChannelIndex];
                            // Bit 0 appends the lost suffix (dummy slaves excluded). Bit 1 leaves
                            // the TreeId unchanged. Any other value is only logged.
                            if (ret_bit == 0)
                            {
                                string itm = RootItems[i].TreeId;
                                itm += DisplayString.showstr.GetString("rstr_tree_slavelost");
                                if (RootItems[i] is Slave)
                                {
                                    Slave aasalv = (Slave)RootItems[i];
                                    if (!aasalv.IsDummy)
                                    {
                                        RootItems[i].TreeId = itm;

                                    }
                                }
                                DebugKits._DummyMethod();
                            }
                            else if (ret_bit != 1)
                            {
                                GeLog._LogLog("conn byte is not 0 or 1", GeLog.LogLevels.FatalError);
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                    // Whichever message is logged, the check returns false.
                    if (ret_505.Count != RootItems.Count)
                    {
                        GeLog._LogLog("there is a problem during the conn check", GeLog.LogLevels.PredefinedError);
                    }
                    else GeLog._LogLog(e);
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Runs only if ret is true. A summary flag comes first from Cmd1_06; the per-slave query
        /// runs only when that command succeeded and the flag read false.
        /// </summary>
        private bool _CheckDiagProblemsOfRegistedSlaves(bool ret)
        {
            bool ret_int = true;

            if (ret)
            {
                ret_int = _checkAllSlaveDiagnoseFlag(ref ret);
                if (ret && !ret_int)
                {
                    ret = _checkEachSlaveDiagnoseFlagAndMarkThem();
                }
            }

            return ret;
        }

        /// <summary>
        /// When the command fails, both ret and the returned flag are false. If ret_506 is empty or
        /// its first item is not a bool, the error is logged and the flag stays true, so the
        /// per-slave query is skipped.
        /// </summary>
        private bool _checkAllSlaveDiagnoseFlag(ref bool ret)
        {
            Cmd1_06 rf1 = new Cmd1_06();
            List<object> ret_506 = new List<object>();
            ret = rf1._DoCmd(ret, null, ret_506);
            bool ret_int = true;

            if (ret)
            {
                try
                {
                    ret_int = (bool)ret_506[0];
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                }
            }
            else ret_int = false;

            return ret_int;
        }

        private bool _checkEachSlaveDiagnoseFlagAndMarkThem()
        {
            bool ret = true;
            List<object> ret_507 = new List<object>();
            Cmd1_09 rf1 = new Cmd1_09();
            List<object> paralist = new List<object>() { MasterDiagnoseLength };
            // The result is stored in ret, so a failed command skips the bit parsing.
            ret = rf1._DoCmd(ret, paralist, ret_507);

            if (ret)
            {

                try
                {
                    // Bit value 1 marks a slave with a diagnosis; 0 means none; any other value is
                    // logged.
                    int none_diagnosis = 0;
                    int slave_diagnosis = 1;
                    List<int> ret_processed = new List<int>();
                    foreach (object itm_object in ret_507)
                    {
                        byte itm = (byte)itm_object;
                        Tool_TransKits_Bit tsj = new Tool_TransKits_Bit();
                        for (int i = 0; i < 8; i++)
                        {
                            int ret_bit = tsj._Trans_Byte_To_Bit(itm, i);
                            ret_processed.Add(ret_bit);
                        }
                    }
                    for (int i = 1; i < RootItems.Count; i++)
                    {
                        Slave aslv = (Slave)RootItems[i];
                        // Unlike the connection check, a channel with no reported bit is skipped
                        // here without marking.
                        if (aslv.ChannelIndex >= ret_processed.Count)
                        {
                            continue;
                        }
                        _updatepb();
                        int ret_bit = ret_processed[aslv.ChannelIndex];
                        if (ret_bit == slave_diagnosis)
                        {
                            string itm = RootItems[i].TreeId;
                            // The error suffix is added only if neither the lost nor the error
                            // suffix is already present, so each slave carries at most one mark.
                            // Dummy slaves are not excluded at this step.
                            if (!(itm.Contains(DisplayString.showstr.GetString("rstr_tree_slavelost")) ||
                                itm.Contains(DisplayString.showstr.GetString("rstr_tree_slaveerr"))))
                            {
                                itm += DisplayString.showstr.GetString("rstr_tree_slaveerr");
                                RootItems[i].TreeId = itm;
                            }
                            DebugKits._DummyMethod();
                        }
                        else if (ret_bit != none_diagnosis)
                        {
                            GeLog._LogLog("conn byte is not 0 or 1", GeLog.LogLevels.FatalError);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception during parsing makes the check return false.
                    if (ret_507.Count != RootItems.Count)
                    {
                        GeLog._LogLog("there is a problem during the diag check", GeLog.LogLevels.PredefinedError);
                    }
                    else GeLog._LogLog(e);
                    ret = false;

                }
            }

            return ret;
        }
    }

    /// <summary>
    /// Unit-info collection of RF text properties: product id, the two code2 parts, device name,
    /// factory flag, device status, register mode, an offline device name and four id parts.
    /// </summary>
    public class Tabpara_Collection_UInfo : PropCollection_Text_RF
    {
        public override string ToString()
        {
            return "Collection Base Info TABPara";
        }
        public Tabpara_Collection_UInfo()
        {
            GeLog._LogLog(ToString() + " ");
        }

        public override string Collection_Name { get { return "Base Info Para"; } }
        /// <summary>
        /// Two localized button labels.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                return new List<string>()
                {
                    DisplayString.showstr.GetString("rstr_btn_ok"),DisplayString.showstr.GetString("rstr_btn_reset_slave")
                };
            }
        }
        /// <summary>
        /// The order of the Adds fixes each index field, each captured as MemberList.Count just
        /// before its Add. The four trailing "ids" members have no index field: the loop index 0 to
        /// 3 is their third constructor argument, and _combineText finds them by name.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " TabPara define base info.");

            index_unit_pid = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_product_id"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            index_code2_1 = MemberList.Count;
            memberList.Add(new Prop_Text_RF("code2-1", (int)CmdDefineNFC.CodeLocals.LOCALE9, 4, 0, (int)CmdDefineNFC.NfcDataBlockIndex.block7, PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            index_code2_2 = MemberList.Count;
            memberList.Add(new Prop_Text_RF("code2-2", (int)CmdDefineNFC.CodeLocals.LOCALE9, 5, 0, (int)CmdDefineNFC.NfcDataBlockIndex.block7, PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            index_unit_name = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_type"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            index_factory = MemberList.Count;
            memberList.Add(new Prop_Text_RF("factory", (int)CmdDefineNFC.CodeLocals.LOCALE1, 4, 6, (int)CmdDefineNFC.NfcDataBlockIndex.block6, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_device_status = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_status")));
            index_ifregi = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_register_mode"), (int)CmdDefineNFC.CodeLocals.LOCALE7, 0, (int)CmdDefineNFC.NfcDataBlockIndex.block7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_unit_name_offline = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_device_type"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
            for (int i = 0; i < 4; i++)
            {
                MemberList.Add(new Prop_Text_RF("ids", (int)CmdDefineNFC.CodeLocals.LOCALE1, i, 0, (int)CmdDefineNFC.NfcDataBlockIndex.block7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }

        }



        int index_unit_pid;
        int index_unit_name;
        int index_factory;
        int index_device_status;
        int index_unit_name_offline;
        int index_code2_1, index_code2_2;
        int index_ifregi;
        public string MstPID
        {
            get
            {
                return Text_List[index_unit_pid].Prop_Content.Text;
            }

        }
        public int Code2
        {
            get
            {
                // The first part is shifted up 8 bits and the second is added. For example,
                // code2-1 = 0x12 and code2-2 = 0x34 give 0x1200 + 0x34 = 0x1234.
                uint ret_c2_1 = ((uint)Text_List[index_code2_1].Prop_Value << 8) & 0xFFFFFF00;
                uint ret_c2_2 = Text_List[index_code2_2].Prop_Value;
                uint ret_c2 = ret_c2_1 + ret_c2_2;
                return (int)ret_c2;
            }
        }
        /// <summary>
        /// True only when the register-mode value is exactly 1.
        /// </summary>
        public bool If_Regist_Mode
        {
            get
            {
                bool ret_final = true;
                if (Text_List[index_ifregi].Prop_Value == 1)
                {
                    ret_final = true;
                }
                else
                {
                    ret_final = false;
                }
                return ret_final;
            }
        }

        public override bool _Update()
        {
            GeLog._LogLog(ToString() + "  _UpdataValue ");
            bool ret = _UpdateRf();
            return ret;
        }

        /// <summary>
        /// The steps run in this order: props from collection data, id text, unit name, device
        /// status, register mode into TAB statics, then the offline name. An exception stops the
        /// remaining steps and returns false, but any step already done keeps its effect.
        /// </summary>
        public override bool _UpdateRf()
        {
            bool ret = true;
            try
            {
                _update_Value_from_CollectionData_to_Props();

                _try_to_combine_text();

                _check_mst_or_slv();

                _check_factory_status();

                // TAB.IfRegiModeRead is cleared at the same time as TAB.IfRegiMode is set from
                // this collection's register-mode value.
                TAB.IfRegiModeRead = false;
                TAB.IfRegiMode = If_Regist_Mode;

                _make_id_offline();
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            return ret;
        }

        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }

        /// <summary>
        /// Any exception while writing props back is logged as a text-divide failure and returns
        /// false.
        /// </summary>
        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                _save_Props_to_CollectionData();
            }
            catch
            {
                GeLog._LogLog(ToString() + "divide text failed");
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// A combine failure is only logged, so _UpdateRf carries on to the remaining steps.
        /// </summary>
        private void _try_to_combine_text()
        {
            try
            {
                // Combines the four "ids" members into the member whose label is the localized
                // product-id string.
                _combineText("ids", DisplayString.showstr.GetString("rstr_tblock_product_id"), 4, "", MemberList);
            }
            catch
            {
                GeLog._LogLog(ToString() + "combine text failed");
            }
        }

        private void _check_mst_or_slv()
        {

            // The device name comes from TAB.machine_name, not from RF data.
            Text_List[index_unit_name].Prop_Content.Text = TAB.machine_name;
        }

        private void _check_factory_status()
        {
            // A factory value of 1 shows the OK text; every other value shows the factory-error
            // text.
            if (Text_List[index_factory].Prop_Value == 1)
            {
                Text_List[index_device_status].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tbox_OK");
            }
            else Text_List[index_device_status].Prop_Content.Text = DisplayString.showstr.GetString("rstr_tbox_factory error");
        }

        private void _make_id_offline()
        {
            // The offline name is filled from the same TAB.machine_name as the online one.
            Text_List[index_unit_name_offline].Prop_Content.Text = TAB.machine_name;
        }
    }
}
