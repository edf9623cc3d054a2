/*
 * Models a master unit in a device tree and manages the slaves attached to it over an NFC tunnel.
 * On the tree side, the constructors create an input node and an output node.
 * `_SearchLowerUnitsAndClassifyThemByInOutTypes` then reads the slot count and IO mode, builds the
 * slots, gathers per-slot details with running offsets, and files each slot under one or both
 * nodes. On the tunnel side, a read turns the adapter's byte records into `Slave` objects in
 * `RegistedSlaveList` and `SlaveList_Free`. It removes free entries whose slave ID is also
 * registered, rebuilds snapshot lists used by later registration checks, and sorts both lists by
 * channel. Registering and freeing only move objects between the two collections; nothing reaches
 * the device until `_SaveTunnel` converts them back to bytes, writes them, and reads them back.
 * `_readDiagModeAndMaxSlaveNum` sets the diagnostic mode and `DiagnoseLength`, which
 * `CalcInputOffset` turns into the input offset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.TCPCommand;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using Quabelix.TreeDetailItems;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Quabelix.MasterSlave
{
    public class Master
        : ICanGiveMessageBox
        , IHaveChannelAndSlotIndex
        , IHaveTag
        , INotifyPropertyChanged
        , INeedToKnowSourceWindow
        , ICanUpdateSaveTunnel
          , IUseProgressBar
        , ITakePartInTreeView, IDisposable
    {
        /// <summary>
        /// Index 0 holds the input node and index 1 the output node, both added by
        /// `_init_text_tree`. `InputModule`, `OutputModule` and `_classifyUnits` all index these
        /// two positions directly.
        /// </summary>
        public ObservableCollection<ITakePartInTreeView> zhildren = new ObservableCollection<ITakePartInTreeView>();
        /// <summary>
        /// Set through `_TransWindowSource`. `_UpdateTunnel` returns false while this is null.
        /// Display refreshes after a save go through this window's `Dispatcher`, so that path needs
        /// it to be set.
        /// </summary>
        Window windowSource;
        public MasterTypes MasterType = MasterTypes.MasterForRegistSlaves;
        public MasterDiagModes MasterDiagMode = MasterDiagModes.None;
        /// <summary>
        /// Stays 0 until `_readDiagModeAndMaxSlaveNum` reads the connection-point setting.
        /// </summary>
        public int MasterMaxSlaveNum = 0;


        public TDIInfos InfoForTDI = new TDIInfos();
        /// <summary>
        /// `REGACY_MODE` is the value `_UpdateIoMode` falls back to when the mode cannot be read.
        /// </summary>
        const byte REGACY_MODE = 1, ADVANCE_MODE = 2;
        public int OffsetInput { get; set; }
        public int OffsetOutput { get; set; }
        /// <summary>
        /// Positions inside `TreeTextListFromAddCom`, recorded while `_def_Props_Tree` adds items.
        /// The tag index ends up as 2, after the two product items, and the offset index as 5.
        /// </summary>
        int treeitemindex_offset = 0, treeitemindex_tag = 0;
        string treeId;
        /// <summary>
        /// Once `TreeId` has been assigned, its getter returns the stored value instead of
        /// `MachineName`.
        /// </summary>
        bool ifTreeIdChanged = false;
        protected string progresspassword;
        protected Tool_ProgressBar progressbar;
        /// <summary>
        /// Registered and free list sizes after the last refresh or clear. The prepare-for-write
        /// methods pad their byte lists up to these counts with blank records, so a shorter list
        /// still covers every entry that was last read.
        /// </summary>
        int last_slvnum_updated_regi;
        int last_slvnum_updated_free;
        protected DataAdapter_NFC.ErrorTypes last_nfc_status;
        /// <summary>
        /// Raw per-slave byte records. They are filled from the adapter on a read and rebuilt from
        /// the `Slave` objects before a write.
        /// </summary>
        List<List<byte>> slave_data_dumped_regi = new List<List<byte>>();
        List<List<byte>> slave_data_dumped_free = new List<List<byte>>();
        public ObservableCollection<Slave> RegistedSlaveList = new ObservableCollection<Slave>();
        public ObservableCollection<Slave> SlaveList_Free = new ObservableCollection<Slave>();
        /// <summary>
        /// Snapshot copies rebuilt by `_remove_regi_slave_in_free_list_and_so_on`.
        /// `_check_if_already_registed` and `_check_if_already_registed_but_not_in_free` consult
        /// them to judge slaves being registered or freed.
        /// </summary>
        List<Slave> slaves_in_regi_list = new List<Slave>();
        List<Slave> slaves_in_regi_but_not_in_free_list = new List<Slave>();
        DataAdapter_NFC_Tunnel_For_Slave adapter_tunnel_slave = new DataAdapter_NFC_Tunnel_For_Slave();
        /// <summary>
        /// Record length of one slave in the registered table (entry 0) and the free table (entry
        /// 1). These sizes are used for blank padding records.
        /// </summary>
        readonly int NUM_OF_SLAVE_BYTE_REGI = DataAdapter_NFC_Tunnel_For_Slave.Num_Of_Bytes_in_one_Slave[0];
        readonly int NUM_OF_SLAVE_BYTE_FREE = DataAdapter_NFC_Tunnel_For_Slave.Num_Of_Bytes_in_one_Slave[1];
        private MachineTypeManager.MACHINE_TYPES machinetype;
        private string machinename;

        protected string unitid = "";

        public enum MasterDiagModes
        {
            None = 0,
            Simple = 1,
            Advance = 2,
        }

        public enum MasterTypes
        {
            MasterForRegistSlaves = 0,
            MasterInATree = 1,
        }

        /// <summary>
        /// Used to wrap the display refresh methods for `Dispatcher.Invoke`.
        /// </summary>
        private delegate void Updata_Display_Of_Slaves_Handler();

        #region IHaveUnitID 成员

        public string UnitId
        {
            get { return unitid; }
            set { unitid = value; }
        }

        #endregion

        /// <summary>
        /// Builds the two child nodes and the detail item lists. `MasterType` keeps its default,
        /// `MasterForRegistSlaves`.
        /// </summary>
        public Master()
        {
            GeLog._LogLog(ToString() + " initialazing Base Function.");
            _init_text_tree();
        }

        /// <summary>
        /// Same set-up, but stores the given type. `MasterInATree` makes tunnel reads reuse the
        /// existing connection, as `_try_to_read_from_NFC` shows.
        /// </summary>
        public Master(MasterTypes treeornot)
        {
            GeLog._LogLog(ToString() + " initialazing Base Function.");
            _init_text_tree();
            MasterType = treeornot;
        }

        /// <summary>
        /// Used as the prefix of this class's log lines.
        /// </summary>
        public override string ToString()
        {
            return "BASE";
        }

        #region IUseProgressBar 成员

        /// <summary>
        /// Advances the attached progress bar with its password, and does nothing when no bar has
        /// been given.
        /// </summary>
        protected void _updatepb()
        {
            if (progressbar != null)
                progressbar._Update_Progress(progresspassword);
        }

        /// <summary>
        /// A null bar leaves the previous bar and password in place. The stored pair is handed on
        /// to `Cmd1_01` and to the tunnel adapter before they run.
        /// </summary>
        public void _Init_Progress_Bar(Tool_ProgressBar tpb, string p)
        {
            if (tpb != null)
            {
                progressbar = tpb;
                progresspassword = p;
            }
        }

        #endregion

        #region INotifyPropertyChanged 成员
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        public MachineTypeManager.MACHINE_TYPES MachineType
        {
            get { return machinetype; }
            set { machinetype = value; }
        }
        public String MachineName
        {
            get { return machinename; }
            set { machinename = value; }
        }
        /// <summary>
        /// Raises `PropertyChanged` for the given name. `TreeId`'s setter uses it so a bound tree
        /// label picks up the new value.
        /// </summary>
        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));

        }
        #region ITakePartInTreeView 成员

        public ObservableCollection<ITakePartInTreeView> Zhildren
        {
            get
            {
                return zhildren;
            }
            set
            {
                zhildren = value;
            }
        }
        public int ZhildNum { get; set; }


        /// <summary>
        /// Constant level, passed to each child `Node` this class creates.
        /// </summary>
        public int TreeDisplayLevel
        {
            get { return 1; }
        }

        /// <summary>
        /// Fills the two panels through `UnitDetail`. On success it lets `UnitDetail` rework the
        /// tree ID from the diagnostic status text and writes the result back. That assignment
        /// marks the ID as changed and raises a notification even when the text is the same. The
        /// status copy passed by `ref` is not stored afterwards.
        /// </summary>
        public bool _ShowSelfDetail(System.Windows.Controls.StackPanel uppersp, System.Windows.Controls.StackPanel lowersp)
        {
            UnitDetail ud = new UnitDetail();
            // show ,指的是将自己的信息填充至窗口中。

            bool ret = ud._GiveUnitDetailOntoWindow(uppersp, lowersp, this, TreeTextList);
            if (ret)
            {
                string tempTreeId = TreeId;
                // The cast needs `DiagStatus.Content` to be a string or null; any other content
                // type throws `InvalidCastException`.
                string tempDiagStatus = (string)InfoForTDI.DiagStatus.Content;
                ud._TryToChangeTreeIdWhenDiagnoseError(ref tempTreeId,ref tempDiagStatus);
                TreeId = tempTreeId;
            }
            return ret;
        }

        /// <summary>
        /// Adds one horizontal row to `sp1`: a fixed-width title label, then a `TextBlock` two-way
        /// bound to `TreeTextList[i][j].Text`. `i` picks the list (0 RF or tunnel, 1 AddCom, 2
        /// others) and `j` picks the item.
        /// </summary>
        void _PutSubItemDetailedInfoToUI(System.Windows.Controls.StackPanel sp1, int i, int j)
        {
            System.Windows.Controls.StackPanel sp1_tag = new System.Windows.Controls.StackPanel()
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            sp1_tag.Children.Add(new System.Windows.Controls.TextBlock()
            {
                Text = TreeTextList[i][j].Title + " :",
                Width = 118,
                FontSize = 12,
            });
            System.Windows.Data.Binding b_tag = new System.Windows.Data.Binding();
            {
                b_tag.Mode = System.Windows.Data.BindingMode.TwoWay;
                // The path is built with indexers, so i = 1 and j = 2 give
                // "TreeTextList[1][2].Text", which is the `TDI_Tag` item after `_def_Props_Tree`.
                b_tag.Path = new System.Windows.PropertyPath("TreeTextList[" + i.ToString() + "][" + j.ToString() + "].Text");
                b_tag.Source = this;
            }
            System.Windows.Controls.TextBlock tb_tag = new System.Windows.Controls.TextBlock();
            {
                tb_tag.SetBinding(System.Windows.Controls.TextBlock.TextProperty, b_tag);
                tb_tag.FontSize = 12;
            }
            sp1_tag.Children.Add(tb_tag);
            sp1.Children.Add(sp1_tag);
        }

        void _UpdateSubItemsDetail(int i, int j)
        {
            // Every item at this position must derive from `TreeDetailItem`, otherwise the cast
            // throws.
            TreeDetailItem tdi = (TreeDetailItem)TreeTextList[i][j];
            tdi._Update(true);
        }
        #endregion
        /// <summary>
        /// Reads the text of the `TDI_Tag` item through the index saved in `_def_Props_Tree`.
        /// </summary>
        public string MyTag { get { return TreeTextListFromAddCom[treeitemindex_tag].Text; } }
        /// <summary>
        /// Runs a fixed pipeline. It opens NFC through `Cmd1_01`, reads the slot count and IO mode
        /// to build slots, fetches each slot's details, and files the slots under the input and
        /// output nodes. It then closes NFC and checks for analog units under a special machine.
        /// The helpers after the search receive `ret` and skip their work when it is false. The
        /// special-unit check runs regardless, and its result is combined with AND.
        /// </summary>
        public bool _SearchLowerUnitsAndClassifyThemByInOutTypes()
        {
            GeLog._LogLog(ToString() + "start to  search lower units");
            bool ret = true;
            List<Slot> slot_list = new List<Slot>();
            Cmd1_01 cmd = new Cmd1_01();
            ret = cmd._MakeNfcReady();
            ret = _searchLowerUnit(slot_list);
            ret = _requireInfomationOfUnits(ret, slot_list);
            ret = _classifyUnits(ret, slot_list);
            // NFC is closed before the special-unit check. That check only inspects the slot list
            // and may open a modal message box.
            cmd._CloseNFC();
            ret &= _checkIfAnalogUnderSpecial(slot_list);
            return ret;
        }

        /// <summary>
        /// Asks `MachineStandardManager` whether `MachineType` counts as standard. Only for a
        /// non-standard type does it scan the slots and warn when flagged units are found. The
        /// return value reflects the lookup alone; finding such units does not make it fail.
        /// </summary>
        bool _checkIfAnalogUnderSpecial(List<Slot> slot_list)
        {
            bool ret = true;
            MachineStandardManager msm = new MachineStandardManager();
            bool ifStandard = true;
            ret = msm._TellStandOrSpcByMachineType(MachineType, out ifStandard);
            if (!ifStandard)
            {
                bool hadFind = _checkAdUnit(slot_list);
                if (hadFind)
                {
                    _Give_Special_Message(MessageTypes.AdUnitUnderSpecialUnit);
                }
            }
            return ret;
        }

        /// <summary>
        /// Flags every slot whose `SlotValue` lies from 32 to 38 inclusive and returns true if at
        /// least one was flagged. For example, a slot of 32 is flagged and one of 39 is not.
        /// </summary>
        bool _checkAdUnit(List<Slot> slot_list)
        {
            bool ret = false;
            foreach (Slot sl in slot_list)
            {
                if(sl.SlotValue > 31
                    && sl.SlotValue < 39)
                {
                    ret = true;
                    sl.If_AD_Under_SPC = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Clears both child nodes before refilling them, so a repeated search does not duplicate
        /// slots. Any exception, such as the two nodes being absent, turns into a false result.
        /// </summary>
        bool _classifyUnits(bool ret, List<Slot> temporary_slot_list)
        {
            if (ret)
            {
                try
                {
                    Zhildren[0].Zhildren.Clear();
                    Zhildren[1].Zhildren.Clear();
                    _classifyUnitsIn(temporary_slot_list);
                    _classifyUnitsOut(temporary_slot_list);
                }
                catch
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// `OUT` and `IN_OUT` slots go under the output node. A `None` slot is only logged, and any
        /// other type is skipped. An `IN_OUT` slot therefore appears under both nodes, and a `None`
        /// slot is logged twice, once here and once in `_classifyUnitsIn`.
        /// </summary>
        void _classifyUnitsOut(List<Slot> temporary_slot_list)
        {
            foreach (Slot sl in temporary_slot_list)
            {
                if (sl.TreeFunctionType == TreeDef.TreeFunctionTypes.OUT ||
                    sl.TreeFunctionType == TreeDef.TreeFunctionTypes.IN_OUT)
                {
                    Zhildren[1].Zhildren.Add(sl);
                }
                else if (sl.TreeFunctionType == TreeDef.TreeFunctionTypes.None)
                {
                    GeLog._LogLog("in/out err", GeLog.LogLevels.PredefinedError);
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// `IN` and `IN_OUT` slots go under the input node, with the same handling of `None` as on
        /// the output side.
        /// </summary>
        void _classifyUnitsIn(List<Slot> temporary_slot_list)
        {
            foreach (Slot sl in temporary_slot_list)
            {
                if (sl.TreeFunctionType == TreeDef.TreeFunctionTypes.IN ||
                    sl.TreeFunctionType == TreeDef.TreeFunctionTypes.IN_OUT)
                {
                    Zhildren[0].Zhildren.Add(sl);
                }
                else if (sl.TreeFunctionType == TreeDef.TreeFunctionTypes.None)
                {
                    GeLog._LogLog("in/out err", GeLog.LogLevels.PredefinedError);
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Walks the slots in list order with one pair of running counters passed by `ref`. Each
        /// slot therefore starts from whatever the previous one left, beginning at `OffsetInput`
        /// and `OffsetOutput`. Working on copies leaves those two properties untouched. The loop
        /// stops at the first slot that reports failure, and an exception is logged and gives
        /// false.
        /// </summary>
        bool _requireInfomationOfUnits(bool ret, List<Slot> temporary_units_list)
        {
            if (ret)
            {
                try
                {
                    int tempOffsetIn = OffsetInput;
                    int tempOffsetOut = OffsetOutput;
                    foreach (Slot sl in temporary_units_list)
                    {
                        ret = sl._GiveUnitFurtherInformation(ref tempOffsetIn, ref tempOffsetOut);
                        if (!ret)
                            break;
                    }
                }
                catch (Exception er)
                {
                    GeLog._LogLog(er);
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// `Cmd1_22` supplies the slot count into `ZhildNum`, then that many slots are generated.
        /// The second step skips its work when the first failed.
        /// </summary>
        bool _searchLowerUnit(List<Slot> temporary_units_list)
        {
            Cmd1_22 cmd = new Cmd1_22();
            List<object> num_of_slots_of_extension_temp = new List<object>();
            bool ret = true;
            ret = _getLowerUnitQuatity(cmd, num_of_slots_of_extension_temp);
            ret = _generateUnderSlots(temporary_units_list, ret);
            return ret;
        }

        /// <summary>
        /// Both branches yield `ZhildNum` slots numbered 0 to `ZhildNum`-1 in ascending order. With
        /// `ZhildNum` = 3 in ex600 mode, inserting at the front places 2, then 1, then 0, giving
        /// [0,1,2]. Normal mode appends the same [0,1,2]. They differ only when the list already
        /// holds entries: the first branch puts the new slots before them and the second after
        /// them.
        /// </summary>
        private bool _generateUnderSlots(List<Slot> temporary_units_list, bool ret)
        {
            if (ret)
            {
                try
                {
                    bool ifEx600Mode = true;
                    ret = _checkIfEx600Mode(ref ifEx600Mode);
                    if (ret)
                    {
                        if (ifEx600Mode)
                        {
                            for (int i = 0; i < ZhildNum; i++)
                            {
                                temporary_units_list.Insert(0, new Slot(ZhildNum - 1 - i, 0, TreeDef.TreeConstructTypes.MASTER));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < ZhildNum; i++)
                            {
                                temporary_units_list.Add(new Slot(0 + i, 0, TreeDef.TreeConstructTypes.MASTER));
                            }
                        }
                    }
                }
                catch (Exception er)
                {
                    GeLog._LogLog(er);
                    ret = false;
                }
            }
            return ret;
        }

        bool _getLowerUnitQuatity(AddCmd cmd, List<object> num_of_slots)
        {
            bool ret = cmd._DoCmd(true, null, num_of_slots);
            if (ret)
            {
                try
                {
                    // Unboxing to `byte` needs the first result to be a boxed byte. An empty list
                    // or another boxed type throws, which is logged, leaves `ZhildNum` unchanged
                    // and returns false.
                    ZhildNum = (byte)num_of_slots[0];
                }
                catch (Exception er)
                {
                    GeLog._LogLog(er.ToString() + ToString() + " no slots num", GeLog.LogLevels.PredefinedError);
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads one combo-box property through `Cmd1_01`. A value of 0 means normal mode and any
        /// other value means ex600. When the command fails, `ex600mode` keeps the caller's value.
        /// </summary>
        bool _checkIfEx600Mode(ref bool ex600mode)
        {
            Cmd1_01 cmd = new Cmd1_01();
            Prop_ComboBox_RF prop = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_IO_mode"), 4, 5, 7)
            {
                Prop_Content = new PropDef_ValueType_ComboBox()
                 {
                     Options = new System.Collections.Generic.List<string> { DisplayString.showstr.GetString("rstr_combo_normal_mode"), DisplayString.showstr.GetString("rstr_combo_ex600") }
                 },
            };
            bool ret = cmd._DoCmd(true, new List<object> { prop }, new List<object> { prop });
            if (ret)
            {
                if (prop.Prop_Value == 0)
                {
                    ex600mode = false;
                }
                else
                {
                    ex600mode = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// The three item lists are grouped in `TreeTextList` in a fixed order (0, 1, 2); binding
        /// paths and `_ShowSelfDetail` rely on that order.
        /// </summary>
        public List<IText> TreeTextListFromRfOrTunnel { get; set; }
        public List<IText> TreeTextListFromAddCom { get; set; }
        public List<IText> TreeTextListOthers { get; set; }
        public List<List<IText>> TreeTextList { get; set; }
        #region ITakePartInTreeView 成员

        /// <summary>
        /// Fixed to `None`; the setter ignores its value.
        /// </summary>
        public TreeDef.TreeFunctionTypes TreeFunctionType
        {
            get { return TreeDef.TreeFunctionTypes.None; }
            set { }
        }

        /// <summary>
        /// Fixed to `MASTER`; the setter ignores its value.
        /// </summary>
        public TreeDef.TreeConstructTypes TreeConstructType
        {
            get { return TreeDef.TreeConstructTypes.MASTER; }
            set { }
        }


        /// <summary>
        /// The order matters. The nodes come first for the classification indices, then the lists
        /// must exist before `_def_Props_Tree` fills the AddCom list, and only then are the three
        /// lists grouped.
        /// </summary>
        void _init_text_tree()
        {
            zhildren.Add(new Node(TreeDef.TreeFunctionTypes.IN, TreeDisplayLevel));
            zhildren.Add(new Node(TreeDef.TreeFunctionTypes.OUT, TreeDisplayLevel));
            TreeTextListFromRfOrTunnel = new List<IText>();
            TreeTextListFromAddCom = new List<IText>();
            TreeTextListOthers = new List<IText>();

            _def_Props_Tree();

            List<List<IText>> tlist = new List<List<IText>>();
            tlist.Add(TreeTextListFromRfOrTunnel);
            tlist.Add(TreeTextListFromAddCom);
            tlist.Add(TreeTextListOthers);
            TreeTextList = tlist;
        }
        public void _Get_Table_Info()
        {
        }

        #endregion

        /// <summary>
        /// A master has no channel, so this always reads "--" and writes are ignored.
        /// </summary>
        public string ChannelText { get { return "--"; } set { } }


        private string decideNameByMachineType()
        {
            return MachineName;
        }
        /// <summary>
        /// Returns `MachineName` until a value is assigned. After that it returns the stored value,
        /// even when that value is null.
        /// </summary>
        public string TreeId
        {
            get
            {
                string str;
                if (!ifTreeIdChanged)
                {
                    str = decideNameByMachineType();
                }
                else
                {
                    str = treeId;
                }
                return str;
            }
            set
            {
                treeId = value;
                ifTreeIdChanged = true;
                OnPropertyChanged("TreeId");
            }
        }

        #region IHaveInAndOutUnitList 成员

        /// <summary>
        /// Returns child 0 as a `Node`. If the child is missing or of another type, it returns a
        /// fresh `Node` carrying the exception text; that node is not stored, so each get builds a
        /// new one. The setter replaces index 0 and throws when the collection is empty.
        /// </summary>
        public Node InputModule
        {
            get
            {
                try
                {
                    return (Node)Zhildren[0];
                }
                catch (Exception er)
                {
                    return new Node(er.ToString(), TreeDisplayLevel);
                }
            }
            set { Zhildren[0] = value; }
        }

        /// <summary>
        /// Same as `InputModule` for child 1, the output node.
        /// </summary>
        public Node OutputModule
        {
            get
            {
                try
                {
                    return (Node)Zhildren[1];
                }
                catch (Exception er)
                {
                    return new Node(er.ToString(), TreeDisplayLevel);
                }
            }
            set { Zhildren[1] = value; }
        }

        #endregion

        /// <summary>
        /// Prepares a master before it joins the tree. It stores its identity, reads the slave
        /// tunnel on the current thread, fills the detail info, reads the diagnostic and size
        /// settings, and then drops detail items that do not apply to this machine type. `PNAME`
        /// takes the `TreeId` current at this point, which is `MachineName` unless an ID was
        /// assigned earlier.
        /// </summary>
        internal bool _InitTreeinfoBeforeBeAddedToTreeRoot(string unit_id, int num_of_in_pts, int num_of_out_pts, MachineTypeManager.MACHINE_TYPES machine_type, string machine_name, int code2)
        {
            // `UnitId` must be set before the tunnel read, because each slave built from the read
            // copies it into `NowMasterId`.
            MachineType = machine_type; MachineName = machine_name; UnitId = unit_id; CODE2 = code2;
            bool ret = UpdateTunnelData(true);
            #region information of AddCmd

            InfoForTDI.UnitType.Content = TreeConstructType;
            InfoForTDI.PNAME.Content = TreeId;
            InfoForTDI.PID.Content = UnitId;

            InfoForTDI.InNum.Content = num_of_in_pts;
            InfoForTDI.OutNum.Content = num_of_out_pts;
            // The tunnel result is passed on, so a failed read is forwarded into these command
            // calls.
            ret = _readDiagModeAndMaxSlaveNum(ret);

            _removeUnusableTDIs();
            #endregion
            return ret;
        }

        /// <summary>
        /// Reads the diagnostic mode and the number of connection points, which set MasterDiagMode,
        /// MasterMaxSlaveNum and DiagnoseLength for the offset calculations.
        /// </summary>
        internal bool _readDiagModeAndMaxSlaveNum(bool ret)
        {
            // One `Cmd1_01` instance serves both reads, and the progress bar is attached to it
            // once, in the first block.
            Cmd1_01 cmd1_01;
            #region 21 assume master mode
            {
                Prop_ComboBox_RF prop_min = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_diagnose"), 4, 3, 4, 5)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> { DisplayString.showstr.GetString("rstr_combo_no_diagnose"), DisplayString.showstr.GetString("rstr_combo_simple_diagnose"), DisplayString.showstr.GetString("rstr_combo_advance_diagnose") }
                    },
                };

                cmd1_01 = new Cmd1_01();
                cmd1_01._Init_Progress_Bar(progressbar, progresspassword);
                ret = cmd1_01._DoCmd(ret, new List<object> { prop_min }, new List<object> { prop_min });
                if (ret)
                {
                    // A value of 3, or any value outside 0 to 2, leaves `MasterDiagMode` as it
                    // was.
                    switch (prop_min.Prop_Value)
                    {
                        case 0:
                            MasterDiagMode = MasterDiagModes.None;
                            break;
                        case 1:
                            MasterDiagMode = MasterDiagModes.Simple;
                            break;
                        case 2:
                            MasterDiagMode = MasterDiagModes.Advance;
                            break;
                        case 3: 
                            break;
                    }
                }
            }
            #endregion

            {
                Prop_ComboBox_RF prop_max = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"), 4, 4, 0, 7)
                {
                    Prop_Content = new PropDef_ValueType_ComboBox()
                    {
                        Options = new List<string> { "0", "15", "31", "63", "127", "4" }
                    },
                };
                ret = cmd1_01._DoCmd(ret, new List<object> { prop_max }, new List<object> { prop_max });
                if (ret)
                {
                    int num;
                    if (prop_max.Prop_Value == 0)
                    {
                        num = 0;
                    }
                    else
                    {
                        num = 16;
                    }
                    // For a value v of 1 or more, num = 16·2^(v-1). For example, v = 3 gives 16,
                    // 32, 64.
                    for (int i = 1; i < prop_max.Prop_Value; i++)
                    {
                        num *= 2;
                    }
                    // With num = 64 this yields `MasterMaxSlaveNum` = 63 and `DiagnoseLength` =
                    // 64/8 = 8. Value 1 gives 15 and 2, value 4 gives 127 and 16, and value 0
                    // gives 0 and 0. These match the option labels.
                    MasterMaxSlaveNum = num == 0 ? 0 : num - 1;
                    DiagnoseLength = (MasterMaxSlaveNum + 1) / 8;
                    // Value 5 would compute 255 and 32, so it is overridden here to 4 slaves with
                    // a length of 2, matching the last option "4".
                    if (prop_max.Prop_Value == 5)
                    {
                        MasterMaxSlaveNum = 4;
                        DiagnoseLength = 2;
                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// A `CCLINKMASTER` drops its `TDI_HCS` items, and every other type drops `TDI_InputAction`
        /// and `TDI_UpCutOutputAction` items. Matches are gathered first and removed in a second
        /// loop, because removing from a `List` while enumerating it throws
        /// `InvalidOperationException`.
        /// </summary>
        private void _removeUnusableTDIs()
        {
            if (MachineType == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                List<IText> tempList = new List<IText>();
                foreach (object obj in TreeTextListFromAddCom)
                {
                    if (obj is TDI_HCS)
                        tempList.Add((IText)obj);
                }

                foreach (IText tx in tempList)
                {
                    TreeTextListFromAddCom.Remove(tx);
                }
            }
            else
            {
                List<IText> tempList = new List<IText>();
                foreach (object obj in TreeTextListFromAddCom)
                {
                    if (obj is TDI_InputAction || obj is TDI_UpCutOutputAction)
                        tempList.Add((IText)obj);
                }

                foreach (IText tx in tempList)
                {
                    TreeTextListFromAddCom.Remove(tx);
                }
            }
        }

        /// <summary>
        /// Resets the cursor to the arrow before the modal box so the user is not left with a busy
        /// cursor. Only `AdUnitUnderSpecialUnit` shows a message; other values do nothing.
        /// </summary>
        private void _Give_Special_Message(MessageTypes mt)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            switch (mt)
            {
                case MessageTypes.AdUnitUnderSpecialUnit:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_analog_under_special_unit"));
                    break;
                default:
                    break;
            }
        }
        enum MessageTypes
        {
            AdUnitUnderSpecialUnit
        }
        /// <summary>
        /// The add order fixes the saved indices: the tag lands at 2 and `TDI_IO_offset` at 5.
        /// Every item then receives the same `InfoForTDI` object, so values written into it later,
        /// as in `_InitTreeinfoBeforeBeAddedToTreeRoot`, are the ones the items see. The loop casts
        /// each item to `TreeDetailItem`, so every item added here must derive from it.
        /// </summary>
        public void _def_Props_Tree()
        {
            TreeTextListFromAddCom.Add(new TDI_ProductName());
            TreeTextListFromAddCom.Add(new TDI_ProductID());
            treeitemindex_tag = TreeTextListFromAddCom.Count;
            TreeTextListFromAddCom.Add(new TDI_Tag());
            TreeTextListFromAddCom.Add(new TDI_UnitStatus());
            TreeTextListFromAddCom.Add(new TDI_HCS());


            treeitemindex_offset = TreeTextListFromAddCom.Count;
            /////////////////////////////////////////////
            TreeTextListFromAddCom.Add(new TDI_IO_offset());
            TreeTextListFromAddCom.Add(new TDI_IO_size());
            TreeTextListFromAddCom.Add(new TDI_IO_used());
            TreeTextListFromAddCom.Add(new TDI_IO_available());
            TreeTextListFromAddCom.Add(new TDI_InputData());
            TreeTextListFromAddCom.Add(new TDI_OutputData());
            TreeTextListFromAddCom.Add(new TDI_RSSI());

            foreach (TreeDetailItem tdi in TreeTextListFromAddCom)
            {
                tdi._TransTDIInfo(InfoForTDI);
            }
        }

        /// <summary>
        /// Sets `OffsetInput` from the diagnostic mode and returns it plus `offin`: 0 for `None`, 4
        /// for `Simple`, 4 + 3·`DiagnoseLength` for `Advance`. With `Advance` and `DiagnoseLength`
        /// 8, `OffsetInput` is 28 and `offin` 10 returns 38. Any other mode keeps the previous
        /// `OffsetInput`.
        /// </summary>
        internal int CalcInputOffset(int offin)
        {
            int ret = 0;
            switch (MasterDiagMode)
            {
                case MasterDiagModes.None:
                    OffsetInput = 0;
                    break;
                case MasterDiagModes.Simple:
                    OffsetInput = 4;
                    break;
                case MasterDiagModes.Advance:
                    OffsetInput = (4 + DiagnoseLength * 3);
                    break;
                default:
                    break;
            }
            ret = OffsetInput + offin;
            InfoForTDI.InOffSet.Content = OffsetInput;
            return ret;
        }
        /// <summary>
        /// The output offset is always 0. The return value is `OutNum`, which must hold a boxed
        /// int, as `_InitTreeinfoBeforeBeAddedToTreeRoot` stores it; otherwise the cast throws.
        /// </summary>
        internal int _CalcOffset_Output()
        {
            OffsetOutput = 0;
            InfoForTDI.OutOffSet.Content = OffsetOutput;
            return (int)InfoForTDI.OutNum.Content;
        }
        /// <summary>
        /// Same zero output offset, but it passes the given count through instead of reading
        /// `OutNum`.
        /// </summary>
        internal int CalcOutputOffset(int outnum)
        {
            OffsetOutput = 0;
            InfoForTDI.OutOffSet.Content = OffsetOutput;
            return outnum;
        }
        public int ChannelIndex { get { return 0; } set { } }
        public int SlotIndex { get { return 0; } set { } }

        public int DiagnoseLength { get; set; }
        public int CODE2 { get; private set; }

        /// <summary>
        /// Opens its own NFC session for `Cmd1_47` and reports a change when the first result is
        /// nonzero. The command's own return value is ignored, so only the result list decides. An
        /// NFC failure or an empty result gives false, and the first result must be a boxed int.
        /// </summary>
        public bool _CheckIfTreeChanged()
        {
            bool ifGenerationChanged = false;
            Cmd1_47 cmd = new Cmd1_47();
            if (cmd._MakeNfcReady())
            {
                List<object> result = new List<object>();
                cmd._DoCmd(true, null, result);
                cmd._CloseNFC();
                if (result.Count > 0)
                {
                    if ((int)result[0] != 0)
                    {
                        ifGenerationChanged = true;
                    }
                }
            }
            return ifGenerationChanged;
        }

        #region private functions
        /// <returns>if succeed to read.</returns>
        private bool _read_from_nfc_tunnel()
        {
            GeLog._LogLog(ToString() + "  _read_from_nfc_tunnel ");
            bool ret = false;
            // Only fills the adapter's buffers and status. Callers turn them into `Slave` lists
            // afterwards.
            ret = adapter_tunnel_slave._Update_Tunnel_Data();
            last_nfc_status = adapter_tunnel_slave.Error_Status;
            // Shows the adapter's status on the progress bar; `_give_message` stays silent when
            // there is no error.
            _give_message((int)last_nfc_status);
            return ret;
        }

        /// <summary>
        /// Resetting both counts to 0 means the next write will add no blank padding records.
        /// </summary>
        private void _clear_display_of_slaves()
        {
            GeLog._LogLog(ToString() + "  _clear_display_of_slaves ");
            SlaveList_Free.Clear();
            RegistedSlaveList.Clear();
            last_slvnum_updated_regi = RegistedSlaveList.Count;
            last_slvnum_updated_free = SlaveList_Free.Count;
        }
        /// <summary>
        /// The order matters. Registered slaves are built before free ones so the dedupe can match
        /// free entries against them, that dedupe also rebuilds the snapshot lists, and sorting
        /// comes last so it sees the final contents.
        /// </summary>
        private void _update_display_of_slaves()
        {
            GeLog._LogLog(ToString() + "  _update_display_of_slaves ");
            slave_data_dumped_regi = adapter_tunnel_slave._Give_SlvData_Registed();
            slave_data_dumped_free = adapter_tunnel_slave._Give_SlvData_Free();
            _update_display_of_slaves_regi();
            _update_display_of_tree();
            _update_display_of_slaves_free();
            _remove_regi_slave_in_free_list_and_so_on();
            _sort_regist_slave();
            _sort_free_slaves();
            last_slvnum_updated_regi = RegistedSlaveList.Count;
            last_slvnum_updated_free = SlaveList_Free.Count;
        }
        private void _update_display_of_tree()
        {
        }

        /// <summary>
        /// Copies each free record byte by byte into a new `Slave`, marked free and owned by this
        /// `UnitId`. An exception ends the loop but keeps the slaves already added.
        /// </summary>
        private void _update_display_of_slaves_free()
        {
            GeLog._LogLog(ToString() + "  _update_display_of_slaves_free ");
            SlaveList_Free.Clear();
            //display on win===============================================
            try
            {
                foreach (List<byte> data in slave_data_dumped_free)
                {
                    Slave sl = new Slave();
                    foreach (byte d in data)
                        sl.Slave_Data_List.Add(d);
                    sl.If_Free = true;
                    sl.NowMasterId = this.UnitId;
                    sl._Update();
                    SlaveList_Free.Add(sl);
                }
            }
            catch (Exception er)
            {
                GeLog._LogLog(er);
            }
        }
        /// <summary>
        /// Builds the registered list the same way as the free list, marked not free.
        /// </summary>
        private void _update_display_of_slaves_regi()
        {
            GeLog._LogLog(ToString() + "  _update_display_of_slaves_regi ");
            RegistedSlaveList.Clear();
            //display on win===============================================
            try
            {
                foreach (List<byte> data in slave_data_dumped_regi)
                {
                    Slave sl = new Slave();
                    foreach (byte d in data)
                        sl.Slave_Data_List.Add(d);
                    sl.If_Free = false;
                    sl.NowMasterId = this.UnitId;
                    sl._Update();
                    // A registered record whose last byte is 1 is flagged `IfRegiFailed`. A record
                    // with no bytes throws here, and the catch ends the loop.
                    if (sl.Slave_Data_List[sl.Slave_Data_List.Count - 1] == 1)
                    {
                        sl.IfRegiFailed = true;
                    }
                    RegistedSlaveList.Add(sl);
                }
            }
            catch (Exception er)
            {
                GeLog._LogLog(er);
            }
        }
        /// <summary>
        /// Beyond removing free duplicates, it refreshes the snapshots. Every registered slave is
        /// copied into `slaves_in_regi_list`, and those without a free match also go into
        /// `slaves_in_regi_but_not_in_free_list`. For example, registered A,B with free A,C leaves
        /// free = C, regi snapshot = A,B and not-in-free = B. The copies carry only
        /// `Collection_Data_List`.
        /// </summary>
        private void _remove_regi_slave_in_free_list_and_so_on()
        {
            GeLog._LogLog(ToString() + "  _remove_regi_slave_in_free_list_and_so_on ");
            slaves_in_regi_list.Clear();
            slaves_in_regi_but_not_in_free_list.Clear();
            List<Slave> tobereMovedOutFromFreeList = new List<Slave>();
            foreach (Slave lsl in RegistedSlaveList)
            {
                // The SlaveId member's text is the matching key. Every free slave with the same
                // text is removed, after the loops finish.
                Prop_Text_Tunnel lslp = (Prop_Text_Tunnel)lsl.MemberList[(int)Slave.Prop_Indexs.SlaveId];
                string lkstr = lslp.Prop_Content.Text;
                bool ifInFree = false;
                foreach (Slave sl in SlaveList_Free)
                {
                    Prop_Text_Tunnel slp = (Prop_Text_Tunnel)sl.MemberList[(int)Slave.Prop_Indexs.SlaveId];
                    if (lkstr == slp.Prop_Content.Text)
                    {
                        tobereMovedOutFromFreeList.Add(sl);
                        ifInFree = true;
                    }
                }
                if (!ifInFree)
                {
                    slaves_in_regi_but_not_in_free_list.Add(new Slave() { Collection_Data_List = new List<byte>(lsl.Collection_Data_List) });
                }
                slaves_in_regi_list.Add(new Slave() { Collection_Data_List = new List<byte>(lsl.Collection_Data_List) });
            }
            foreach (Slave fsl in tobereMovedOutFromFreeList)
            {
                SlaveList_Free.Remove(fsl);
            }
        }
        /// <summary>
        /// Writes the registered byte records with the current registered count. When the status
        /// afterwards is OK or `MissingSignal`, it reads the tunnel back and refreshes the display
        /// through `windowSource`'s `Dispatcher`, so that path needs a window. `ret` is combined
        /// with AND with the read result, and the message shows the status left by the last
        /// operation.
        /// </summary>
        private bool _save_to_nfc_tunnel()
        {
            GeLog._LogLog(ToString() + "  _save_to_nfc_tunnel ");

            bool ret = adapter_tunnel_slave._Save_Tunnel_Data(slave_data_dumped_regi, RegistedSlaveList.Count, 0);

            // When the debug flag is on, each record is logged as space-separated decimals; the
            // record [1,2,3] becomes "1 2 3 ".
            if (GeLog.check_log_by_Wu)
            {
                foreach (List<byte> la in slave_data_dumped_regi)
                {
                    string b = "";
                    foreach (byte c in la)
                    {
                        b += c.ToString();
                        b += " ";
                    }
                    GeLog._LogLog(b, GeLog.LogLevels.KeyDebugLog);
                }
            }
            last_nfc_status = adapter_tunnel_slave.Error_Status;
            if (GeLog.check_log_by_Wu)
            {
                GeLog._LogLog(last_nfc_status.ToString(), GeLog.LogLevels.KeyDebugLog);
            }

            if (last_nfc_status == DataAdapter_NFC.ErrorTypes.ErrRegiStatusOK ||
                last_nfc_status == DataAdapter_NFC.ErrorTypes.ErrRegiStatusMissingSignal)
            {
                bool ret2 = _read_from_nfc_tunnel();
                if (ret2)
                {
                    _refresh_slave_list_success(windowSource);
                }
                else
                {
                    _refresh_slave_list_error(windowSource);
                }
                ret &= ret2;
            }
            _give_message((int)last_nfc_status);
            return ret;
        }
        /// <summary>
        /// Calls `_Save` on each free slave and appends its `Slave_Data_List`; the list object
        /// itself is stored, not a copy. It then pads up to `last_slvnum_updated_free`. For
        /// example, 3 slaves after a refresh that found 5 add 2 blank records of
        /// `NUM_OF_SLAVE_BYTE_FREE` bytes.
        /// </summary>
        private void _prepare_free_data_list_for_write()
        {
            GeLog._LogLog(ToString() + "  _prepare_free_data_list_for_write ", GeLog.LogLevels.KeyDebugLog);
            slave_data_dumped_free.Clear();
            foreach (Slave sl in SlaveList_Free)
            {
                sl._Save();
                slave_data_dumped_free.Add(sl.Slave_Data_List);
            }
            for (int i = slave_data_dumped_free.Count; i < last_slvnum_updated_free; i++)
            {
                slave_data_dumped_free.Add(new Slave(NUM_OF_SLAVE_BYTE_FREE).Slave_Data_List);
            }
        }
        /// <summary>
        /// Same as the free list for registered slaves, padding with blank records of
        /// `NUM_OF_SLAVE_BYTE_REGI` bytes up to `last_slvnum_updated_regi`.
        /// </summary>
        private void _prepare_regi_data_list_for_write()
        {
            GeLog._LogLog(ToString() + "  _prepare_regi_data_list_for_write ", GeLog.LogLevels.KeyDebugLog);
            slave_data_dumped_regi.Clear();
            foreach (Slave sl in RegistedSlaveList)
            {
                sl._Save();
                slave_data_dumped_regi.Add(sl.Slave_Data_List);
            }
            for (int i = slave_data_dumped_regi.Count; i < last_slvnum_updated_regi; i++)
            {
                slave_data_dumped_regi.Add(new Slave(NUM_OF_SLAVE_BYTE_REGI).Slave_Data_List);
            }
        }
        /// <summary>
        /// Nothing is shown for `ErrAllClear`. `ErrReadSlvNum` is titled in yellow and every other
        /// code in red, with the text looked up by the code number. A missing progress bar or a
        /// number outside the text table throws, and only a log line results.
        /// </summary>
        private void _give_message(int sn)
        {
            if (sn != (int)DataAdapter_NFC.ErrorTypes.ErrAllClear)
            {
                try
                {
                    if (sn == (int)DataAdapter_NFC.ErrorTypes.ErrReadSlvNum)
                    {
                        progressbar._Update_Title(DataAdapter_NFC.Error_Infomation[sn], Color.FromRgb(255, 255, 0));
                    }
                    else
                    {
                        progressbar._Update_Title(DataAdapter_NFC.Error_Infomation[sn], Color.FromRgb(255, 0, 0));
                    }
                }
                catch (Exception)
                {
                    GeLog._LogLog(ToString() + "give message failed");
                }
            }
        }
        #endregion
        //========================================================

        #region IDisposable 成员

        public void Dispose()
        {
            adapter_tunnel_slave.Dispose();
        }

        #endregion

        #region INeedToKnowSourceWindow 成员

        /// <summary>
        /// Supplies the window whose `Dispatcher` runs display refreshes; `_UpdateTunnel` fails
        /// until this has been called.
        /// </summary>
        public void _TransWindowSource(System.Windows.Window winin)
        {
            windowSource = winin;
        }

        #endregion

        #region ICanUpdateSaveTunnel 成员

        /// <summary>
        /// Reads one mode byte through `Tcp3803_1` in its own NFC session. On any failure or an
        /// empty result it falls back to `REGACY_MODE` and sets `ret` to true, so callers see
        /// success either way. The first result must be a boxed byte.
        /// </summary>
        public byte _UpdateIoMode(ref bool ret)
        {
            byte ioMode = 0;
            GeLog._LogLog(ToString() + "  _UpdateIoMode ");
            Tcp3803_1 nextTcp = new Tcp3803_1();
            List<object> readList = new List<object>();
            ret = nextTcp._MakeNfcReady();
            ret = nextTcp._DoCmd(ret, null, readList);
            if (ret && readList.Count > 0)
            {
                ioMode = (byte)readList[0];
            }
            else
            {
                ioMode = REGACY_MODE;
                ret = true;
            }
            nextTcp._CloseNFC();
            return ioMode;
        }

        /// <summary>
        /// Reads the tunnel and refreshes both slave lists through `Dispatcher.Invoke`, which runs
        /// the update on the window's thread and waits for it. With no window set, it returns false
        /// without touching NFC.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + " base start to update tunnel data.");
            if (ret)
            {
                if (windowSource != null)
                {
                    ret = _try_to_read_from_NFC(ret);
                    if (ret)
                    {
                        _refresh_slave_list_success(windowSource);
                    }
                    else
                    {
                        _refresh_slave_list_error(windowSource);
                    }
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same read as `_UpdateTunnel`, but the lists are updated directly on the calling thread,
        /// so no window is needed. `_InitTreeinfoBeforeBeAddedToTreeRoot` relies on this.
        /// </summary>
        public bool UpdateTunnelData(bool ret)
        {
            GeLog._LogLog(ToString() + " base start to update tunnel data.");
            if (ret)
            {
                ret = _try_to_read_from_NFC(ret);
                if (ret)
                {
                    _refresh_slave_list_success();
                }
                else
                {
                    _refresh_slave_list_error();
                }
            }
            return ret;
        }
        private void _refresh_slave_list_error()
        {
            GeLog._LogLog(ToString() + " try to clear remote display after NFC failed.");
            _clear_display_of_slaves();
        }

        private void _refresh_slave_list_success()
        {
            GeLog._LogLog(ToString() + " try to update remote display after NFC success.");
            _update_display_of_slaves();
        }

        /// <summary>
        /// Converts both lists to byte records, writes them, and on success reruns the dedupe so
        /// the snapshots match what was just written. When `ret` is false on entry, nothing is
        /// prepared or written.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + " base start to save tunnel data.");
            if (ret)
            {
                _prepare_slave_list_for_writing();
                if (slave_data_dumped_regi != null)
                {
                    ret = _try_to_save_to_NFC(ret);
                    if (ret)
                    {
                        _remove_regi_slave_in_free_list_and_so_on();
                    }
                }
            }
            return ret;
        }

        private void _refresh_slave_list_error(Window wd)
        {
            GeLog._LogLog(ToString() + " try to clear remote display after NFC failed.");
            wd.Dispatcher.Invoke(new Updata_Display_Of_Slaves_Handler(_clear_display_of_slaves));
        }

        private void _refresh_slave_list_success(Window wd)
        {
            GeLog._LogLog(ToString() + " try to update remote display after NFC success.");
            wd.Dispatcher.Invoke(new Updata_Display_Of_Slaves_Handler(_update_display_of_slaves));
        }

        /// <summary>
        /// Attaches the progress bar and clears the adapter's previous error so the status reflects
        /// only this read. A master inside a tree reuses the open connection instead of opening a
        /// new one.
        /// </summary>
        private bool _try_to_read_from_NFC(bool ret)
        {
            adapter_tunnel_slave._Init_Progress_Bar(progressbar, progresspassword);
            if (MasterType == MasterTypes.MasterInATree)
            {
                adapter_tunnel_slave.If_Need_A_New_Connection = false;
            }
            adapter_tunnel_slave._Clear_Error();
            ret = _read_from_nfc_tunnel();
            return ret;
        }

        /// <summary>
        /// Attaches the progress bar and clears the adapter's previous error before the write, so
        /// the status reflects only this save.
        /// </summary>
        private bool _try_to_save_to_NFC(bool ret)
        {
            adapter_tunnel_slave._Init_Progress_Bar(progressbar, progresspassword);
            adapter_tunnel_slave._Clear_Error();
            ret = _save_to_nfc_tunnel();
            return ret;
        }

        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        public bool _Updata()
        {
            return true;
        }

        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        public bool _Save()
        {
            return true;
        }

        /// <summary>
        /// Builds a slave from input and output counts and walks it through the same steps as a
        /// real registration. It starts as free, is moved to registered with the given channel, and
        /// is saved. Its registration request is set only when its bytes match no entry in the last
        /// registered snapshot. The change is in memory only until `_SaveTunnel`.
        /// </summary>
        public void _Insert_Dummy_Slave(int innum, int outnum, string chnl)
        {
            GeLog._LogLog(ToString() + " base start to try to regist a remote.");
            Slave sl = new Slave(innum, outnum);
            sl.If_Free = true;
            sl.NowMasterId = UnitId;
            sl._Update();
            sl._ToRegisted();
            sl.ChannelProp.Prop_Content.Text = chnl;
            sl.Channel_Over_Num = false;
            sl._Save();
            sl._ClrRegistReq();
            if (!_check_if_already_registed(sl))
            {
                sl._SetRegistReq();
            }
            RegistedSlaveList.Add(sl);
            _sort_regist_slave();
        }

        /// <summary>
        /// Moves a free slave into the registered list with the given channel, then re-sorts. An
        /// index at or above the free count leaves both lists unchanged.
        /// </summary>
        public void _Regist_Slave(int slaveindex, string chnl)
        {
            GeLog._LogLog(ToString() + " base start to try to regist a remote.");
            if (slaveindex < SlaveList_Free.Count)
            {
                Slave sl = SlaveList_Free[slaveindex];
                SlaveList_Free.Remove(SlaveList_Free[slaveindex]);
                sl._ToRegisted();
                sl.ChannelProp.Prop_Content.Text = chnl;
                sl.Channel_Over_Num = false;
                sl._Save();
                sl._ClrRegistReq();
                // The request flag is cleared first and set again only for a slave not found in
                // the snapshot of the last read, so re-registering an already registered slave
                // sends no new request.
                if (!_check_if_already_registed(sl))
                {
                    sl._SetRegistReq();
                }
                RegistedSlaveList.Add(sl);
                _sort_regist_slave();
            }
            //==============================================================
        }

        /// <summary>
        /// Returns the freed slave's channel text, or "" when nothing was removed. A dummy is
        /// simply dropped. A slave registered but seen without signal, matched by `SlaveId_Dec`, is
        /// dropped only after the user answers Yes and is not returned to the free list. Any other
        /// slave moves to the free list with its channel cleared and saved.
        /// </summary>
        public string _Free_Slave(int slaveindex)
        {
            GeLog._LogLog(ToString() + " base start to try to free a remote.");
            string ret = "";
            if (slaveindex < RegistedSlaveList.Count)
            {
                Slave sl = RegistedSlaveList[slaveindex];
                if (sl.IsDummy)
                {
                    ret = sl.ChannelProp.Prop_Content.Text;
                    RegistedSlaveList.Remove(RegistedSlaveList[slaveindex]);
                }
                else if (_check_if_already_registed_but_not_in_free(sl))
                {
                    if (_givemessage_besure_if_already_registed_but_not_in_free())
                    {
                        ret = sl.ChannelProp.Prop_Content.Text;
                        RegistedSlaveList.Remove(RegistedSlaveList[slaveindex]);
                    }
                }
                else
                {
                    //========================================
                    ret = sl.ChannelProp.Prop_Content.Text;
                    RegistedSlaveList.Remove(RegistedSlaveList[slaveindex]);
                    sl._ToFree();
                    sl.ChannelProp.Prop_Content.Text = "";
                    sl._Save();
                    SlaveList_Free.Add(sl);
                    _sort_free_slaves();
                }
            }
            //==============================================================
            return ret;
        }

        /// <summary>
        /// Public entry for showing a status code: it restores the arrow cursor, then reuses
        /// `_give_message`.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            GeLog._LogLog(ToString() + " base start to try to give message.");
            _give_message(sn);
        }

        /// <summary>
        /// Registered records are prepared before free ones. The two lists are independent, and
        /// each pads to its own last count.
        /// </summary>
        private void _prepare_slave_list_for_writing()
        {
            _prepare_regi_data_list_for_write();
            _prepare_free_data_list_for_write();
        }


        //===============================================================
        private void _sort_regist_slave()
        {
            GeLog._LogLog(ToString() + "  _sort_regist_slave ");
            // Sorting a `ToList` copy is needed because the query is deferred. Enumerating the
            // collection itself after `Clear` would yield nothing. `OrderBy` is stable and uses
            // the default string comparer, so equal channel texts keep their previous order.
            List<Slave> listWillBeSorted = RegistedSlaveList.ToList();
            IEnumerable<Slave> result = from a in listWillBeSorted
                                        orderby a.ChannelProp.Prop_Content.Text
                                        select a;
            RegistedSlaveList.Clear();
            foreach (Slave sl in result)
            {
                RegistedSlaveList.Add(sl);
            }
        }
        private void _sort_free_slaves()
        {
            GeLog._LogLog(ToString() + "  _sort_free_slaves ");
            // Same copy-then-rebuild sort for the free list, ordered by channel text.
            List<Slave> listWillBeSorted = SlaveList_Free.ToList();
            IEnumerable<Slave> result = from a in listWillBeSorted
                                        orderby a.ChannelProp.Prop_Content.Text
                                        select a;
            SlaveList_Free.Clear();
            foreach (Slave sl in result)
            {
                SlaveList_Free.Add(sl);
            }
        }

        /// <summary>
        /// Compares the candidate's bytes with each snapshot's bytes, leaving out the snapshot's
        /// last byte, and stops at the first full match. For example, snapshot [5,6,7,1] and
        /// candidate [5,6,7,0] count as the same. A candidate shorter than a snapshot minus one
        /// throws.
        /// </summary>
        private bool _check_if_already_registed(Slave slave)
        {
            GeLog._LogLog(ToString() + "  _check_if_already_registed ");
            bool ret = false;
            foreach (Slave sl in slaves_in_regi_list)
            {
                bool ifSame = true;
                for (int i = 0; i < sl.Slave_Data_List.Count - 1; i++)
                {
                    if (sl.Slave_Data_List[i] != slave.Slave_Data_List[i])
                    {
                        ifSame = false;
                    }
                }
                if (ifSame)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Matches on `SlaveId_Dec` against slaves that were registered but had no free counterpart
        /// at the last read. The loop continues after a match, which does not change the result.
        /// </summary>
        private bool _check_if_already_registed_but_not_in_free(Slave slave)
        {
            GeLog._LogLog(ToString() + "  _check_if_already_registed_but_not_in_free ");
            bool ret = false;
            foreach (Slave sl in slaves_in_regi_but_not_in_free_list)
            {
                if (sl.SlaveId_Dec == slave.SlaveId_Dec)
                {
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Shows a Yes/No warning; only Yes returns true.
        /// </summary>
        private bool _givemessage_besure_if_already_registed_but_not_in_free()
        {
            GeLog._LogLog(ToString() + "  _givemessage_besure_if_already_registed_but_not_in_free ");
            bool ret = false;
            MessageBoxButton msgBtn = MessageBoxButton.YesNo;
            MessageBoxResult msgResult = MessageBox.Show(DisplayString.showstr.GetString("rstr_message_regi_no_signal_slave_detected"), DisplayString.showstr.GetString("rstr_title_popwin_warning"), msgBtn);
            if (msgResult == MessageBoxResult.Yes)
            {
                ret = true;
            }
            return ret;
        }
        #endregion

    }
}
