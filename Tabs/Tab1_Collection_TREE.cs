/*
 * Builds the root level of a connection tree view from either a master device with its registered
 * slaves, or a single slave device. The master path creates a Master, assigns running input/output
 * offsets to it and then to each slave, and, in advanced diagnose mode, runs device commands whose
 * byte results are expanded into per-channel bitmaps. Those bitmaps decide which slave entries get
 * a "lost" or "error" tag appended to their tree title. _UpdateTreeData fills RootItems and
 * _UpdateTreeView then copies them into the observable Zhildren collection. Role flags, machine
 * type and name must be set through the _Tell_ methods before an update.
 */
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using static Quabelix.LanguageResource.DisplayString;
using Quabelix.MasterSlave;
using Quabelix.Tabs;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Quabelix.Tabs
{
    public class Tab1_Collection_TREE : IUseNameList, ITakePartInTreeView,
        INeedToKnowMstOrSlv, IUseProgressBar, INeedToKnowMachineType, INeedToKnowMachineName
    {
        private string progresspassword;
        /// <summary>
        /// Optional progress bar; _updatepb ticks it with the stored password and does nothing
        /// while it is null.
        /// </summary>
        private Tool_ProgressBar progressbar;
        protected AddCmd cmd;
        private bool root_mst;
        private bool root_slv;
        /// <summary>
        /// Running output offset; the master seeds it and each slave advances it in order.
        /// </summary>
        private int outputOffsetCounter;
        /// <summary>
        /// Byte length passed to the connection and diagnose bitmap commands; only assigned when
        /// the master reports advanced diagnose mode.
        /// </summary>
        private int MasterDiagnoseLength;
        private delegate void Updata_Tree_Root_Handler();
        /// <summary>
        /// Machine type and name are handed to the master or slave init calls, so they must be set
        /// before _UpdateTreeData.
        /// </summary>
        private MachineTypeManager.MACHINE_TYPES root_machine_type;
        private string root_machine_name;

        protected void _updatepb()
        {
            if (progressbar != null)
            {
                progressbar._Update_Progress(progresspassword);
            }
        }

        /// <summary>
        /// A null bar is ignored, so any previously set bar and password stay in use.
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
            return "Collection Connection Tree TAB1";
        }

        /// <summary>
        /// Bound collection the view shows; it changes only when _UpdateTreeView or _ClearTreeView
        /// runs.
        /// </summary>
        public ObservableCollection<ITakePartInTreeView> zhildren = new ObservableCollection<ITakePartInTreeView>();
        /// <summary>
        /// Running input offset, reset to 0 at the start of every tree update.
        /// </summary>
        private int inputOffsetCounter = 0;
        /// <summary>
        /// Set only by _getMasterDiagnoseStatus and gates the connection and diagnose checks after
        /// slaves are added.
        /// </summary>
        private bool ifMasterAdvanceDiagnose = false;

        /// <summary>
        /// Working list built by _UpdateTreeData; in the master path index 0 is the Master and
        /// every later entry is a Slave, which the bitmap checks rely on when casting.
        /// </summary>
        public List<ITakePartInTreeView> RootItems = new List<ITakePartInTreeView>();

        public Tab1_Collection_TREE()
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
        #region member


        public ObservableCollection<ITakePartInTreeView> Zhildren
        { get { return zhildren; } set { zhildren = value; } }

        public int ZhildNum { get; set; }

        /// <summary>
        /// A new list is built on each get: two localized titles, four literal headers, then six
        /// separator strings, twelve entries in all.
        /// </summary>
        public List<string> NameList
        {
            get
            {
                List<string> ret = new List<string>();
                ret.Add(showstr.GetString("rstr_tree_title_unitname"));
                ret.Add(showstr.GetString("rstr_tree_title_channel"));
                ret.Add("NAME");
                ret.Add("CHANNEL");
                ret.Add("NAME");
                ret.Add("NUMBER");
                ret.Add("=======");
                ret.Add("=======");
                ret.Add("=======");
                ret.Add("=======");
                ret.Add("=======");
                ret.Add("=======");

                return ret;
            }

        }

        /// <summary>
        /// Set from the master's registered slave count and compared with the living slave count to
        /// decide whether the connection check runs.
        /// </summary>
        public int NumOfRegistedSlaves { get; set; }
        #endregion member
        /// <summary>
        /// RootItems is cleared before ret is looked at, so a call with ret false returns false and
        /// leaves an empty root list. If both role flags are set, the master path wins; if neither
        /// is set, the result is false.
        /// </summary>
        internal bool _UpdateTreeData(bool ret, string unitid, int innum, int outnum, int num_of_living_slaves, int code2)
        {
            bool beMasterInTree = _check_if_mst();
            bool beSlaveInTree = _check_if_slv();
            RootItems.Clear();
            _updatepb();//1
            // Only the input counter is reset here; the master path then reseeds both counters
            // from the master.
            inputOffsetCounter = 0;

            if (ret)
            {

                if (beMasterInTree)
                {
                    ret = _updateMasterRootTree(unitid, innum, outnum, num_of_living_slaves, code2);

                }


                else
                {
                    if (beSlaveInTree)
                    {
                        // The slave path has no result to check, so ret stays true.
                        _updateSlaveRootTree(unitid, innum, outnum, code2);
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }

        private void _updateSlaveRootTree(string unitid, int innum, int outnum, int code2)
        {
            Slave ThisSlv = new Slave();
            ThisSlv._InitSlaveTreeInfoInSlvRoot(unitid, innum, outnum, root_machine_type, root_machine_name, code2);

            RootItems.Add(ThisSlv);
        }

        /// <summary>
        /// Each step runs only if the previous one succeeded: add master, add slaves, then, in
        /// advanced diagnose mode, check connection and diagnose bitmaps.
        /// </summary>
        private bool _updateMasterRootTree(string unitid, int innum, int outnum, int num_of_living_slaves, int code2)
        {
            bool ret;
            ret = _AddMstToTreeRootMstRoot(unitid, innum, outnum, code2);
            if (ret)
            {
                ret = _AddSlvsToTreeRootMstRoot(unitid, code2);
                if (ret && ifMasterAdvanceDiagnose)
                {
                    ret = _CheckConnOrDiagProblemsOfRegistedSlaves(num_of_living_slaves);
                    _updatepb();
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the slave list from the Master already at RootItems[0]; if the list is empty the
        /// index throws, and the catch logs a fatal "Base is not found" message.
        /// </summary>
        private bool _AddSlvsToTreeRootMstRoot(string mstid, int code2)
        {
            bool ret = true;

            try
            {
                if (RootItems[0] is Master)
                {
                    Master mst = (Master)RootItems[0];
                    int device_index = 1;
                    // Offsets are calculated for every registered slave, including those left out
                    // of the tree, so skipped slaves still take up offset space.
                    foreach (Slave slv in mst.RegistedSlaveList)
                    {
                        _updatepb();//2                                             
                        slv._CheckIfDummy();
                        slv._InitSlaveTreeInfoInMstRoot(mstid, device_index);
                        _calcSlvOffset(slv);

                        // Slaves whose channel index is above the master's maximum are not added
                        // and do not advance device_index; with a maximum of 31 and channels 1, 2,
                        // 40, only the first two are added, as devices 1 and 2.
                        if (slv.ChannelIndex > mst.MasterMaxSlaveNum)
                        { }
                        else
                        {
                            RootItems.Add(slv);
                            device_index++;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Any exception, including a failed Slave cast or index error, makes the whole
                // slave step fail.
                ret = false;
                if (RootItems.Count == 0)
                {
                    GeLog._LogLog(this.ToString() + " Base is not found(tree)", GeLog.LogLevels.FatalError);
                }

                else
                {
                    GeLog._LogLog(ee);
                }
            }
            return ret;
        }

        /// <summary>
        /// Each slave receives the current counters and returns the next start values, so slaves
        /// are laid out one after another in list order.
        /// </summary>
        private void _calcSlvOffset(Slave aslv)
        {
            inputOffsetCounter = aslv._CalcOffset_Input(inputOffsetCounter);
            outputOffsetCounter = aslv._CalcOffset_Output(outputOffsetCounter);
        }

        /// <summary>
        /// The connection result feeds the diagnose step, which is skipped if the connection check
        /// failed.
        /// </summary>
        private bool _CheckConnOrDiagProblemsOfRegistedSlaves(int num_of_living_slaves)
        {
            bool ret = _CheckConnProblemsOfRegistedSlaves(num_of_living_slaves);
            ret = _CheckDiagProblemsOfRegistedSlaves(ret);
            return ret;
        }

        /// <summary>
        /// Runs the per-slave diagnose bitmap only when the overall diagnose query succeeds and its
        /// returned flag is false; a true flag means nothing more is checked.
        /// </summary>
        private bool _CheckDiagProblemsOfRegistedSlaves(bool ret)
        {
            bool check_diag_faild_ret = true;
            if (ret)
            {
                check_diag_faild_ret = _checkAllSlaveDiagnoseFlag(ref ret);
                if (ret && check_diag_faild_ret == false)
                {
                    ret = _checkEachSlaveDiagnoseFlagAndMarkThem();
                }
            }
            return ret;
        }

        /// <summary>
        /// Queries the diagnose bitmap with MasterDiagnoseLength and tags each slave whose channel
        /// bit is 1 with the error string.
        /// </summary>
        private bool _checkEachSlaveDiagnoseFlagAndMarkThem()
        {
            bool bRet = true;
            List<object> mst_diag_bitmap = new List<object>();
            Cmd1_09 cmd = new Cmd1_09();
            // The result of _DoCmd is stored in bRet, so a failed command skips the bitmap parsing.
            bRet = cmd._DoCmd(bRet, new List<object> { MasterDiagnoseLength }, mst_diag_bitmap);
            if (bRet)
            {
                try
                {
                    // transform each byte into bits
                    const int NO_ERR = 0;
                    const int HAVE_FAULT = 1;
                    List<int> bitmap = new List<int>();
                    foreach (object oneByte in mst_diag_bitmap)
                    {
                        byte byt = (byte)oneByte;
                        Tool_TransKits_Bit trans = new Tool_TransKits_Bit();
                        // Each byte expands into eight entries for nIndex 0 to 7, so byte k covers
                        // bitmap entries 8k to 8k+7; two bytes give 16 entries and channel 9 reads
                        // entry 9, which comes from the second byte.
                        for (int nIndex = 0; nIndex < 8; ++nIndex)
                        {
                            int bit = trans._Trans_Byte_To_Bit(byt, nIndex);
                            bitmap.Add(bit);
                        }
                    }

                    // Starts at 1 because index 0 holds the master.
                    for (int slv_root_idx = 1; slv_root_idx < RootItems.Count; slv_root_idx++)
                    {
                        Slave slv = (Slave)RootItems[slv_root_idx];
                        // Slaves whose channel lies beyond the returned bitmap are left unchanged
                        // in this check.
                        if (slv.ChannelIndex < bitmap.Count)
                        {
                            _updatepb();//4    
                            int slot = bitmap[slv.ChannelIndex];
                            if (slot == HAVE_FAULT)
                            {
                                // The tag is not appended when the title already carries the lost
                                // or error tag, so repeated checks do not stack tags.
                                string slv_root_title = RootItems[slv_root_idx].TreeId;

                                //检查是不是已经标注了noconnndiagerr
                                if (slv_root_title.Contains(showstr.GetString("rstr_tree_slavelost")) ||
                                    slv_root_title.Contains(showstr.GetString("rstr_tree_slaveerr")))
                                {
                                }
                                else
                                {
                                    slv_root_title += showstr.GetString("rstr_tree_slaveerr");
                                    RootItems[slv_root_idx].TreeId = slv_root_title;
                                }

                                DebugKits._DummyMethod();
                            }
                            else if (slot == NO_ERR)
                            { }
                            else
                            {
                                GeLog._LogLog("conn byte is not 0 or 1", GeLog.LogLevels.FatalError);
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    // Any failure here makes the result false; a byte count different from the
                    // root item count is logged as a predefined error instead of the raw
                    // exception.
                    if (mst_diag_bitmap.Count != RootItems.Count)
                    {
                        GeLog._LogLog("there is a problem during the diag check", GeLog.LogLevels.PredefinedError);
                    }
                    else
                    {
                        GeLog._LogLog(ee);
                    }
                    bRet = false;
                }
            }
            return bRet;
        }


        /// <summary>
        /// The connection command is only sent when the registered and living slave counts differ;
        /// otherwise the result is true without any query.
        /// </summary>
        private bool _CheckConnProblemsOfRegistedSlaves(int num_of_living_slaves)
        {
            bool ret = true;
            if (NumOfRegistedSlaves != num_of_living_slaves)//是否有从站丢失
            {
                ret = _checkEachSlavesConnFlagAndMarkThem(ref ret);
            }
            return ret;
        }

        private bool _checkEachSlavesConnFlagAndMarkThem(ref bool ret)
        {
            List<object> list = new List<object>();
            Cmd1_08 cmd = new Cmd1_08();
            // The result of _DoCmd is stored in ret, so a failed command skips the bitmap parsing.
            ret = cmd._DoCmd(ret, new List<object> { MasterDiagnoseLength }, list);
            // The progress bar ticks even when the command failed.
            _updatepb();//3
            if (ret)
            {
                try
                {
                    // transform each byte into bits
                    const int NO_ERR = 0;
                    const int LOST = 1;
                    List<int> bitmap = new List<int>();
                    foreach (object oneByte in list)
                    {

                        byte byt = (byte)oneByte;
                        Tool_TransKits_Bit trans = new Tool_TransKits_Bit();
                        for (int nIndex = 0; nIndex < 8; ++nIndex)
                        {
                            int bit = trans._Trans_Byte_To_Bit(byt, nIndex);
                            bitmap.Add(bit);
                        }
                    }

                    for (int slv_root_idx = 1; slv_root_idx < RootItems.Count; slv_root_idx++)
                    {
                        Slave slv = (Slave)RootItems[slv_root_idx];
                        // A slave whose channel is outside the returned bitmap is tagged as an
                        // error rather than lost.
                        if (slv.ChannelIndex < bitmap.Count)
                        {
                            int slot = bitmap[slv.ChannelIndex];
                            // A 0 bit in the connection bitmap means the slave is not connected
                            // (lost); a 1 bit means it is connected.
                            if (slot == NO_ERR)
                            {
                                string slv_root_title = RootItems[slv_root_idx].TreeId;

                                slv_root_title += showstr.GetString("rstr_tree_slavelost");

                                // Dummy slaves never get a tag, whether lost or error.
                                if (RootItems[slv_root_idx] is Slave)
                                {
                                    Slave tslv = (Slave)RootItems[slv_root_idx];
                                    if (tslv.IsDummy == false)
                                    {
                                        RootItems[slv_root_idx].TreeId = slv_root_title;
                                    }
                                }

                                DebugKits._DummyMethod();
                            }
                            else if (slot == LOST)
                            { }
                            else
                            {
                                GeLog._LogLog("conn byte is not 0 or 1", GeLog.LogLevels.FatalError);
                            }
                        }
                        else
                        {
                            string slv_root_title = RootItems[slv_root_idx].TreeId;

                            slv_root_title += showstr.GetString("rstr_tree_slaveerr");

                            if (RootItems[slv_root_idx] is Slave)
                            {
                                Slave tslv = (Slave)RootItems[slv_root_idx];
                                if (tslv.IsDummy == false)
                                {
                                    RootItems[slv_root_idx].TreeId = slv_root_title;
                                }
                            }

                            DebugKits._DummyMethod();
                        }
                    }
                }
                catch (Exception ee)
                {
                    // On failure the result becomes false, and the byte count is compared with the
                    // root item count to choose which message is logged.
                    if (list.Count != RootItems.Count)
                    {
                        GeLog._LogLog("there is a problem during the conn check", GeLog.LogLevels.PredefinedError);
                    }
                    else
                    {
                        GeLog._LogLog(ee);
                    }
                    ret = false;
                }
            }
            return ret;
        }



        /// <summary>
        /// Returns the flag the command puts in r[0]; ret is updated through the reference with the
        /// command result. A failed command gives false, while an empty result list is caught and
        /// leaves true.
        /// </summary>
        private bool _checkAllSlaveDiagnoseFlag(ref bool ret)
        {
            Cmd1_06 cmd = new Cmd1_06();
            var r = new List<object> { };
            ret = cmd._DoCmd(ret, null, r);
            bool d = true;
            if (ret)
            {
                try
                {
                    d = (bool)r[0];
                }
                catch (Exception ee)
                {
                    GeLog._LogLog(ee);
                }
            }
            else
            {
                d = false;
            }
            return d;
        }

        /// <summary>
        /// For each index in the list, appends markstr to the UnitId of every slave whose channel
        /// property value matches; an index listed twice appends the mark twice.
        /// </summary>
        private void _check_which_slave_have_problem_and_mark_it_do(List<int> lostslvlist, string markstr)
        {
            try
            {
                _updatepb();//3
                foreach (int bytelostslvindex in lostslvlist)
                {
                    foreach (var item in RootItems)
                    {
                        if (item is Slave)
                        {
                            Slave slv = (Slave)item;
                            if (slv.ChannelProp.Prop_Value == bytelostslvindex)
                            {
                                slv.UnitId = slv.UnitId + markstr;
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                GeLog._LogLog(ee);
            }
        }

        /// <summary>
        /// The diagnose flag is cleared first, so a failed master init leaves advanced checks off
        /// for this update.
        /// </summary>
        private bool _AddMstToTreeRootMstRoot(string unit_id, int num_of_in_pts, int num_of_out_pts, int code2)
        {
            Master mst = new Master(Master.MasterTypes.MasterInATree);
            ifMasterAdvanceDiagnose = false;
            _updatepb();//2
            bool ret = mst._InitTreeinfoBeforeBeAddedToTreeRoot(unit_id, num_of_in_pts, num_of_out_pts, root_machine_type, root_machine_name, code2);
            if (ret)
            {
                // The count is taken before any slaves are filtered by channel index, so it
                // includes slaves not shown in the tree.
                NumOfRegistedSlaves = mst.RegistedSlaveList.Count;
                _getMasterDiagnoseStatus(mst);
                // The master's offsets become the starting points for the slave offsets calculated
                // afterwards.
                _calcMstOffset(num_of_in_pts, num_of_out_pts, mst);
                RootItems.Add(mst);
                _updatepb();//3
            }
            return ret;
        }

        private void _getMasterDiagnoseStatus(Master amst)
        {
            // In any mode other than Advance, MasterDiagnoseLength keeps its previous value.
            if (amst.MasterDiagMode == Master.MasterDiagModes.Advance)
            {
                ifMasterAdvanceDiagnose = true;
                MasterDiagnoseLength = amst.DiagnoseLength;
            }
            else
            {
                //normal case
                ifMasterAdvanceDiagnose = false;
            }
        }

        private void _calcMstOffset(int num_of_in_pts, int num_of_out_pts, Master amst)
        {
            inputOffsetCounter = amst.CalcInputOffset(num_of_in_pts);
            outputOffsetCounter = amst.CalcOutputOffset(num_of_out_pts);
        }

        private void _return_a_getslvnum_err()
        {

        }

        public void _Get_Table_Info()
        {

        }

        private bool _check_if_mst()
        {
            bool ret = false;
            if (root_mst)
            { ret = true; }
            return ret;
        }
        private bool _check_if_slv()
        {
            bool ret = false;
            if (root_slv)
            { ret = true; }
            return ret;
        }

        /// <summary>
        /// Both flags may be true at once; _UpdateTreeData then treats the root as a master.
        /// </summary>
        public void _Tell_Mst_Or_Slave(bool mst, bool slv)
        {
            if (mst)
            {
                root_mst = true;
            }
            else
            {
                root_mst = false;
            }
            if (slv)
            {
                root_slv = true;
            }
            else
            {
                root_slv = false;
            }
        }

        /// <summary>
        /// Also clears the machine status tree-changed flag before emptying both collections.
        /// </summary>
        internal void _ClearTreeView()
        {
            MachineStatus._ClearIfTreeChangedFlag();


            this.Zhildren.Clear();
            RootItems.Clear();
        }

        /// <summary>
        /// Replaces the bound collection with the current RootItems in order; call it after
        /// _UpdateTreeData to publish a rebuilt tree.
        /// </summary>
        internal void _UpdateTreeView()
        {

            this.Zhildren.Clear();
            foreach (ITakePartInTreeView z in RootItems)
            {
                this.Zhildren.Add(z);
            }


        }

        #region TreeDefinition implement
        public string TreeId
        { get; set; }

        public int OffsetInput
        { get; set; }

        public bool _CheckIfTreeChanged()
        {
            return false;
        }

        /// <summary>
        /// Always reports None, and the setter discards any value; the construct type below is
        /// fixed to ROOT in the same way.
        /// </summary>
        public TreeDef.TreeFunctionTypes TreeFunctionType
        {
            get
            {
                return (TreeDef.TreeFunctionTypes.None);
            }
            set { }
        }

        public TreeDef.TreeConstructTypes TreeConstructType
        {
            get
            {
                return (TreeDef.TreeConstructTypes.ROOT);
            }
            set { }
        }
        #endregion

        /// <summary>
        /// Stored only; it takes effect on the next _UpdateTreeData call.
        /// </summary>
        public void _Tell_Machine_Type(MachineTypeManager.MACHINE_TYPES machinetype)
        {
            root_machine_type = machinetype;
        }


        public void _Tell_Machine_Name(string machinename)
        {
            root_machine_name = machinename;
        }
    }
}
