/*
 * Models one remote unit, either under a master or as the tree's root, and keeps its raw
 * configuration bytes in Slave_Data_List. _Update decodes those bytes into the text props defined
 * in _defineMembers, and _Save writes them back. The list has two layouts: 28 bytes while free,
 * with four last-master bytes at 8–11, and 24 bytes once registered. _ToRegisted and _ToFree
 * convert between the layouts, and Equals and GetSlaveCode reduce both to the 24-byte form first.
 * For the tree, _initTDI builds the detail lists and an IN node and an OUT node; one of the
 * _InitSlaveTreeInfo methods then fills the shared InfoForTDI, and
 * _SearchLowerUnitsAndClassifyThemByInOutTypes reads the slots over NFC and files them under those
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.TreeDetailItems;
using Quabelix.TreeDetailParaItems;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.LanguageResource;
using System.Text;
using System.Windows.Input;

namespace Quabelix.MasterSlave
{

    /// <summary>
    /// ChannelIndex comes from byte 0 of the data list and SlotIndex is always 0; MyTag reads the
    /// tag detail item. Bytes 4–7 all 0xff mark a dummy, which several methods test to skip device
    /// reads.
    /// </summary>
    public class Slave
        : PropCollection_Text_Tunnel,

         ICanGiveMessageBox

        ,ITakePartInTreeView
        ,IHaveChannelAndSlotIndex
        ,IHaveTag
    {
        /// <summary>
        /// Builds a 28-byte list in the free layout: byte 0 is channel 0, bytes 1 and 2 are the in
        /// and out sizes, byte 3 is zero, bytes 4–11 are 0xff, bytes 12–26 are fifteen 0x20 bytes
        /// and the last byte is zero. Because bytes 4–7 are all 0xff, IsDummy is true for a remote
        /// built this way.
        /// </summary>
        public Slave(int innum,int outnum)
            : base()
        {
            // ToString gives "REMOTE", the prefix of every log line this class writes.
            GeLog._LogLog(ToString() + " initialazing a Remote.");



            // def fix data
            // 强制生成甲Remote
            Slave_Data_List.Add(0x00); // 0
            // innum is a position in DummyOptions. Position 9 is the 32-byte entry, stored as
            // 0x20, and any other position i stores 2·i; for example innum 3 stores 6.
            if (innum == 9)
            {
                Slave_Data_List.Add(0x20); // 1
            }
            else
            {
                Slave_Data_List.Add((byte)(innum * 2)); // 1
            }
            // Same mapping for outnum, stored in byte 2.
            if (outnum == 9)
            {
                Slave_Data_List.Add(0x20); // 2
            }
            else
            {
                Slave_Data_List.Add((byte)(outnum * 2)); // 2
            }
            Slave_Data_List.Add(0x00); // 3
            // Bytes 4–7 are what IsDummy tests; bytes 8–11 fill the last-master slot of the free
            // layout.
            Slave_Data_List.Add(0xff);
            Slave_Data_List.Add(0xff);
            Slave_Data_List.Add(0xff);
            Slave_Data_List.Add(0xff);
            Slave_Data_List.Add(0xff);
            Slave_Data_List.Add(0xff);
            Slave_Data_List.Add(0xff);
            Slave_Data_List.Add(0xff);
            // Bytes 12–26 are the fifteen positions that _copy_tags reads as free tags.
            for (int i = 0; i < 15; i++)
            {
                Slave_Data_List.Add(0x20);
            }
            // Byte 27, the last byte, is the one IfRegisted compares with 1.
            Slave_Data_List.Add(0x00);
        }
        /// <summary>
        /// Position of TDI_Tag in TreeTextListFromAddCom, recorded by _def_Props_Tree and read by
        /// MyTag.
        /// </summary>
        private int treeitemindex_tag;
        /// <summary>
        /// Position of TDI_IO_offset in TreeTextListFromAddCom when that list is first built.
        /// </summary>
        private int treeitemindex_offset;
        private MachineTypeManager.MACHINE_TYPES machinetype;
        private string machinename;
        /// <summary>
        /// Member positions of the seven table columns copied into Text_Display_List, set by
        /// _defineMembers.
        /// </summary>
        public List<int> Text_Display_Index_List;

        /// <summary>
        /// Ten entries: 0, 2, … 16 and then 32, each number followed by the localized bytes text.
        /// The position of a choice in this list is what the (innum, outnum) constructor takes.
        /// </summary>
        public static List<string> DummyOptions
        {
            get
            {
                List<string> ret = new List<string>();
                for (int i = 0; i < 9; i++)
                {
                    ret.Add(2 * i + DisplayString.showstr.GetString("rstr_tbox_bytes"));
                }
                ret.Add(32 + DisplayString.showstr.GetString("rstr_tbox_bytes"));
                return ret;
            }
        }

        /// <summary>
        /// True only when bytes 4–7, the id bytes that SlaveId_Dec shows, are all 0xff. An empty
        /// data list gives false.
        /// </summary>
        public bool IsDummy
        {
            get
            {
                bool ret = true;

                // 如果有目标节点，而且前4个字节前4个字节数值都是255，则要锁定这个节点
                if (Slave_Data_List.Count != 0)
                {
                    for (int i = 4; i < 8; i++)
                    {
                        if (Slave_Data_List[i] != 0xff)
                        {
                            ret = false;
                            break;
                        }
                    }
                }
                else
                {
                    ret = false;
                }

                return ret;
            }
        }

        // 机体属性
        public ObservableCollection<ITakePartInTreeView> zhildren = new ObservableCollection<ITakePartInTreeView>();
        /// <summary>
        /// Detail text used in place of the channel table columns when the remote is the root;
        /// TreeTextListFromRfOrTunnel returns it in that case.
        /// </summary>
        public List<IText> text_list_tree_RForTN_when_slave_is_root = new List<IText>();
        /// <summary>
        /// Three detail lists, in the order channel data, add-command items, others; _initTDI
        /// builds them.
        /// </summary>
        public List<List<IText>> text_list_tree = new List<List<IText>>();
        /// <summary>
        /// Holds the IN node at 0 and the OUT node at 1 from _initTDI, each holding Slot units.
        /// Only replacing the whole collection raises the notification here; edits to its contents
        /// notify through the collection itself.
        /// </summary>
        public ObservableCollection<ITakePartInTreeView> Zhildren
        {
            get
            {
                return zhildren;
            }
            set
            {
                zhildren = value;
                OnPropertyChanged("Zhildren");
            }
        }
        /// <summary>
        /// Slot count read from the device by _getLowerUnitQuatity; _generateUnderSlots creates
        /// that many slots.
        /// </summary>
        public int ZhildNum { get; set; }

        /// <summary>
        /// Gives 1 for every construct type and is used as the level of the IN and OUT nodes.
        /// </summary>
        public int TreeDisplayLevel
        {
            get
            {
                int ret = 0;

                if (TreeConstructType == TreeDef.TreeConstructTypes.ROOTSLAVE)
                {
                    ret = 1;
                }
                else
                {
                    ret = 1;
                }

                return ret;
            }
        }

        /// <summary>
        /// Draws the remote's detail into the two panels through UnitDetail and, on success, writes
        /// the tree label back to TreeId. A dummy passes IsDummy, so only its basic items are
        /// drawn.
        /// </summary>
        public bool _ShowSelfDetail(StackPanel uppersp, StackPanel lowersp)
        {

            // 如果是虚拟节点的话，就只能显示基本信息

            UnitDetail ud = new UnitDetail();
            bool ret = true;

            bool show_sub = true;
            if (IsDummy)
            {
                ret = ud._GiveUnitDetailOntoWindow(uppersp, lowersp, this, TreeTextList,IsDummy);
            }
            else
            {
                ret = ud._GiveUnitDetailOntoWindow(uppersp, lowersp, this, TreeTextList);
            }
            if (ret)
            {
                // change tree info

                string tid = TreeId;
                // Only a real remote has a diagnose status; _TryToChangeTreeIdWhenDiagnoseError
                // may alter tid from that status text.
                if (!IsDummy)
                {
                    string diag_str = (string)InfoForTDI.DiagStatus.Content;
                    ud._TryToChangeTreeIdWhenDiagnoseError(ref tid, ref diag_str);
                }
                
                // Setting TreeId marks it as changed. From then on TreeId returns this stored text
                // and no longer derives it from MachineName.
                TreeId = tid;
            }
            return ret;
        }

        /// <summary>
        /// A dummy has no slots, so the IN and OUT nodes are removed too. After this, InputModule
        /// and OutputModule return placeholder nodes.
        /// </summary>
        internal void _CheckIfDummy()
        {
            if (this.IsDummy)
            {
                Zhildren.Clear();
            }
        }

        #region flags for the parameter tree
        /// <summary>
        /// IfEx600 tells whether the remote's base runs in ex600 mode (its IO mode, read through
        /// the master by channel, as _generateUnderSlots does). A dummy remote, or a failed read,
        /// gives false. The remote is read the same way under every master type.
        /// </summary>
        internal void _CheckIfEx600Base(MachineTypeManager.MACHINE_TYPES master_type)
        {
            bool ex600mode = false;
            if (!this.IsDummy)
            {
                if (!this._checkIfEx600Mode(ref ex600mode, this.ChannelIndex))
                {
                    ex600mode = false;
                }
            }
            this.InfoForTDI.IfEx600.Content = ex600mode;
        }

        /// <summary>
        /// IfAdapterSpecialPID tells whether the unit id is one of the special whole PIDs the
        /// machine tables name directly (MachineTypeManager._TellIfSpecialPID).
        /// </summary>
        internal void _CheckIfAdapterSpecialPID(string unit_id)
        {
            this.InfoForTDI.IfAdapterSpecialPID.Content = !this.IsDummy && MachineTypeManager._TellIfSpecialPID(unit_id);
        }

        /// <summary>
        /// Stores the flag as given; no device read is made.
        /// </summary>
        internal void _CheckIfAdvance(bool if_advance)
        {
            this.InfoForTDI.IfAdvance.Content = if_advance;
        }

        /// <summary>
        /// An IO-Link remote (IO-Link series by its PID) sets its port outputs through the IO-Link
        /// state parameters, not through hold/clear/set bits, so its details drop the HCS item.
        /// </summary>
        internal void _CheckIfIOLinkThenChangeNode()
        {
            if (MachineTypeManager._TellMachineSeries(this.MachineType) == MachineTypeManager.MACHINE_SERIES.IOLINK_SERIES)
            {
                this._removeHCSItem();
            }
        }

        /// <summary>
        /// A remote holding an AMS unit drops the HCS item as well: the AMS is set through its own
        /// parameters.
        /// </summary>
        internal void _CheckIfAMSThenChangeNode()
        {
            if (this._findAmsType() != null)
            {
                this._removeHCSItem();
            }
        }

        /// <summary>
        /// AmsType is the main type of the first AMS unit found among the remote's slots, or stays
        /// empty when it has none.
        /// </summary>
        internal void _CheckAmsType()
        {
            MAIN_TYPE? ams = this._findAmsType();
            if (ams != null)
            {
                this.InfoForTDI.AmsType.Content = ams.Value;
            }
        }

        /// <summary>
        /// Walks two levels, the IN and OUT nodes and then their units, and returns the first slot
        /// whose SlotValue is a defined MAIN_TYPE. The result therefore comes from the earliest
        /// such slot in IN-then-OUT order. Returns null when no slot matches.
        /// </summary>
        private MAIN_TYPE? _findAmsType()
        {
            foreach (ITakePartInTreeView node in this.Zhildren)
            {
                foreach (ITakePartInTreeView unit in node.Zhildren)
                {
                    Slot slot = unit as Slot;
                    try
                    {
                        if (slot != null && Enum.IsDefined(typeof(MAIN_TYPE), slot.SlotValue))
                        {
                            return (MAIN_TYPE)slot.SlotValue;
                        }
                    }
                    catch (Exception e)
                    {
                        // A slot whose status was never read has no type id.
                        GeLog._LogLog(e);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches are collected first and removed afterwards, because removing from a List while
        /// foreach walks it throws InvalidOperationException.
        /// </summary>
        private void _removeHCSItem()
        {
            List<IText> tbrm = new List<IText>();
            foreach (object cco in this.TreeTextListFromAddCom)
            {
                if (cco is TDI_HCS)
                {
                    tbrm.Add(cco as IText);
                }
            }
            foreach (IText tditorm in tbrm)
            {
                this.TreeTextListFromAddCom.Remove(tditorm);
            }
        }
        #endregion

        /// <summary>
        /// Reads the tag item at the position _def_Props_Tree recorded. The shown removals only
        /// take items placed after it (HCS, offset, output actions), so that position stays valid.
        /// </summary>
        public string MyTag
        {
           get
            {
                return this.TreeTextListFromAddCom[this.treeitemindex_tag].Text as string;
            }
        }

        /// <summary>
        /// Runs the whole slot scan inside one NFC session. It counts and creates the slots, asks
        /// each slot for details while passing the I/O offsets along, files the slots under the IN
        /// and OUT nodes, checks the special-unit rule and then closes NFC.
        /// </summary>
        public bool _SearchLowerUnitsAndClassifyThemByInOutTypes()
        {
            // only if it's not receive messages with nfc
            // read all units
            GeLog._LogLog(ToString() + "start to  search lower units");

            bool ret = true;

            // 从低位机读数据
            List<Slot> temporary_units_list = new List<Slot>();

            // read slots and store to temparary_slot_list
            int this_mst_channel = 0;
            // A remote under a master is addressed by its channel. A root remote keeps channel 0,
            // which makes the later steps choose the root-side commands. Any other construct type
            // fails without opening NFC.
            switch (this.TreeConstructType)
            {
                case Quabelix.TreeDefinition.TreeDef.TreeConstructTypes.MSLAVE:

                    this_mst_channel = this.ChannelIndex;
                    break;
                case Quabelix.TreeDefinition.TreeDef.TreeConstructTypes.ROOTSLAVE:
                    break;
                default:
                    ret = false;
                    break;
            }
            if (ret)
            {
                Cmd1_01 add_cmd = new Cmd1_01();
                ret = add_cmd._MakeNfcReady();
                // The search result overwrites ret, so a failed NFC ready is ignored. The later
                // steps that take ret skip their work after an earlier failure, but the analog
                // check always runs.
                ret = this._searchLowerUnit(temporary_units_list, this_mst_channel);

                // get information of all slots
                ret = this._requireInfomationOfUnits(ret, temporary_units_list);
                
                ret = this._classifyUnits(ret, temporary_units_list);

                ret = this._checkIfAnalogUnderSpecial(temporary_units_list) && ret;

                // NFC is closed on every path that opened it.
                add_cmd._CloseNFC();
            }



            return ret;
        }


        /// <summary>
        /// special unit can not have analog modules under it.
        /// </summary>
        private bool _checkIfAnalogUnderSpecial(List<Slot> slot_list)
        {
            bool ret = true;

            // 如果是标准型就不用做这个operation了
            MachineStandardManager msm = new MachineStandardManager();

            bool if_std = true;
            // The method returns only whether the standard/special lookup succeeded. Finding such
            // a slot shows a message but does not make the method fail.
            ret = msm._TellStandOrSpcByMachineType(this.MachineType, out if_std);



            // Standard types skip the slot scan.
            if (!if_std)
            {
                bool if_this_spcial_under_ad = this._checkAdUnit(slot_list);

                if (if_this_spcial_under_ad)
                {
                    this._GiveMessage(MessageTypes.AdUnitUnderSpecialUnit);
                }
            }


            return ret;
        }

        /// <summary>
        /// Marks every slot whose SlotValue is 0x20 through 0x26 with If_AD_Under_SPC and reports
        /// whether any slot matched. All matching slots are marked, not just the first.
        /// </summary>
        private bool _checkAdUnit(List<Slot> slot_list)
        {
            bool ret = false;
            foreach (Slot slot in slot_list)
            {
                if (slot.SlotValue > 0x1F && slot.SlotValue < 0x27)
                {
                    ret = true;
                    slot.If_AD_Under_SPC = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Refills the IN node at index 0 with IN and IN_OUT slots and the OUT node at index 1 with
        /// OUT and IN_OUT slots, so an IN_OUT slot appears under both. A slot of type None is
        /// logged once in each pass and placed nowhere. The method is skipped for a dummy or after
        /// an earlier failure, and a missing node raises an exception that becomes false.
        /// </summary>
        private bool _classifyUnits(bool ret, List<Slot> temporary_slot_list)
        {
            if (ret && !this.IsDummy)
            {
                try
                {
                    // Both nodes are cleared before filling, so a repeated scan does not duplicate
                    // slots.
                    this.Zhildren[0].Zhildren.Clear();
                    this.Zhildren[1].Zhildren.Clear();
                    foreach (Slot slot in temporary_slot_list)
                    {
                        #region in list

                        if (slot.TreeFunctionType == TreeDef.TreeFunctionTypes.IN || slot.TreeFunctionType == TreeDef.TreeFunctionTypes.IN_OUT)
                        {
                            this.Zhildren[0].Zhildren.Add(slot);
                        }
                        else if (slot.TreeFunctionType == TreeDef.TreeFunctionTypes.None)
                        {
                            GeLog._LogLog("in/out err", GeLog.LogLevels.PredefinedError);
                        }
                        else
                        {
                        }

                        #endregion
                    }
                    foreach (Slot slot in temporary_slot_list)
                    {
                        #region out list

                        if (slot.TreeFunctionType == TreeDef.TreeFunctionTypes.OUT || slot.TreeFunctionType == TreeDef.TreeFunctionTypes.IN_OUT)
                        {
                            this.Zhildren[1].Zhildren.Add(slot);
                        }
                        else if (slot.TreeFunctionType == TreeDef.TreeFunctionTypes.None)
                        {
                            GeLog._LogLog("in/out err", GeLog.LogLevels.PredefinedError);
                        }
                        else
                        {
                        }

                        #endregion
                    }
                }
                catch
                {
                    ret = false;
                }
            }
           
            return ret;
        }

        /// <summary>
        /// The same two offset variables pass by ref through every slot in list order, so each slot
        /// receives them as the previous slot left them. The loop stops at the first slot that
        /// fails, and any exception becomes false.
        /// </summary>
        private bool _requireInfomationOfUnits(bool ret, List<Slot> temporary_units_list)
        {
            if (ret)
            {
                try
                {
                    // set in offset and out offset
                    int temporary_offin = this.OffsetInput;// be put to cmd 32/33s
                    int temporary_offout = this.Offset_Output;

                    // send command to slots 
                    foreach (Slot slot in temporary_units_list)
                    {
                        ret = slot._GiveUnitFurtherInformation(ref temporary_offin, ref temporary_offout);
                        if (!ret)
                        {
                            break;
                        }
                    }

                }
                catch
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// 依次读取下属每个slot并且生成一个slot（即读机体的各个端口）
        /// </summary>
        /// <param name="temporary_units_list">输出：机体端口的集合</param>
        /// <param name="chanin">输入：这个机体的channel信息（在下属机体的端口内容里）</param>
        private bool _searchLowerUnit(List<Slot> temporary_units_list, int chanin)
        {

            AddCmd add_cmd;
            // Channel 0 means the remote is the root, so the root-side count command is used.
            // Otherwise the command is sent through the master and addressed by channel.
            if (chanin == 0)
            {
                add_cmd = new Cmd3_10();
            }
            else
            {
                add_cmd = new Cmd2_04();
            }
            List<object> num_of_slots = new List<object>();

            // 读取节点数量
            bool ret = true;
            // A failed count is carried in ret, and _generateUnderSlots then creates no slots.
            ret = this._getLowerUnitQuatity(add_cmd, num_of_slots, chanin);


            ret = this._generateUnderSlots(temporary_units_list, ret, chanin);

            return ret;
        }

        /// <summary>
        /// Creates ZhildNum slots, addressed as root or under-master according to chanin. The IO
        /// mode changes only the order in which slots are built. In ex600 mode with ZhildNum 3,
        /// slot 2 is built first and inserted at 0, then slot 1, then slot 0, giving 0,1,2. In
        /// normal mode slots 0,1,2 are built and appended in that order, so both branches end in
        /// ascending order.
        /// </summary>
        private bool _generateUnderSlots(List<Slot> temporary_units_list, bool ret, int chanin)
        {
            if (ret)
            {
                try
                {// 生成一串机体
                    bool ex600mode = true;

                    // The initial true survives only if the read fails, and then ret is false and
                    // no slot is generated.
                    ret = _checkIfEx600Mode(ref ex600mode, chanin);
                    if (ret)
                    {
                        if (ex600mode == true)
                        {
                            for (int i = 0; i < ZhildNum; i++)
                            {
                                Slot a_slot;
                                if (chanin == 0)
                                {
                                    a_slot = new Slot(ZhildNum - 1 - i, 0, TreeDef.TreeConstructTypes.ROOTSLAVE);
                                }
                                else
                                {
                                    a_slot = new Slot(ZhildNum - 1 - i, this.ChannelIndex, TreeDef.TreeConstructTypes.MSLAVE);
                                }
                                temporary_units_list.Insert(0, a_slot);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < ZhildNum; i++)
                            {
                                Slot a_slot;
                                if (chanin == 0)
                                {
                                    a_slot = new Slot(0 + i, 0, TreeDef.TreeConstructTypes.ROOTSLAVE);
                                }
                                else
                                {
                                    a_slot = new Slot(0 + i, this.ChannelIndex, TreeDef.TreeConstructTypes.MSLAVE);
                                }
                                temporary_units_list.Add(a_slot);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads the IO mode parameter into a combo prop: a stored value of 0 means normal mode and
        /// any other value means ex600, matching the two options. The ref flag is written only when
        /// the read succeeds, so on failure callers keep their own starting value.
        /// </summary>
        private bool _checkIfEx600Mode(ref bool ex600mode, int chanin)
        {
            AddCmd add_cmd;
            bool ret;

            // 读ex600mode
            #region construct cmd52

            // param
            Prop_ComboBox_RF stmo = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_IO_mode"), 4, 5, 7);
            stmo.Prop_Content = new PropDef_ValueType_ComboBox() { Options = new List<string>() { DisplayString.showstr.GetString("rstr_combo_normal_mode"), DisplayString.showstr.GetString("rstr_combo_ex600") } };

            #endregion

            if (chanin == 0)
            {
                // 加装命令    cmd52
                add_cmd = new Cmd3_01();
                ret = add_cmd._DoCmd(true, new List<object>() { stmo }, new List<object>() { stmo }); // 这条加装命令要从机体读参数的时候使用，所以Inputs和Outputs不一样

            }
            else
            {
                add_cmd = new Cmd2_01();
                // Under a master, the channel comes first in the inputs so the read is routed to
                // this remote.
                ret = add_cmd._DoCmd(true, new List<object>() { chanin, stmo }, new List<object>() { stmo }); // 这条加装命令要从机体读参数的时候使用，所以Inputs和Outputs不一样

            }

            if (ret)
            {
                if (stmo.Prop_Value == 0)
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
        /// Runs the given count command with the channel as its only input and takes the first
        /// reply element as ZhildNum. An empty reply or a first element that is not a boxed int
        /// throws, is logged, and makes the method fail.
        /// </summary>
        private bool _getLowerUnitQuatity(AddCmd cmd, List<object> num_of_slots, int chanin)
        {

            bool ret = true;
            ret = cmd._DoCmd(true, new List<object>() { chanin }, num_of_slots);
            if (ret)
            {
                try
                {
                    ZhildNum = (int)num_of_slots[0];
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e.ToString() + this.ToString() + " no slots num", GeLog.LogLevels.PredefinedError);
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Under a master, each read returns a new copy of Text_Display_List, so the channel table
        /// columns appear as detail. For any other construct type it returns the stored root list.
        /// The setter is ignored under a master.
        /// </summary>
        public List<IText> TreeTextListFromRfOrTunnel
        {
            get
            {
                List<IText> ret;
                if (this.TreeConstructType == TreeDef.TreeConstructTypes.MSLAVE)
                {
                    ret = new List<IText>();
                    foreach (IText text in this.Text_Display_List)
                    {
                        ret.Add(text);
                    }
                }
                else
                {
                    ret = this.text_list_tree_RForTN_when_slave_is_root;
                }
                return ret;
            }
            set
            {
                if (this.TreeConstructType != TreeDef.TreeConstructTypes.MSLAVE)
                {
                    this.text_list_tree_RForTN_when_slave_is_root = value;
                }
            }
        }

        /// <summary>
        /// 暂时不知道这是什么
        /// </summary>
        public List<IText> TreeTextListFromAddCom { get; set; }

        public List<IText> TreeTextListOthers { get; set; }
        /// <summary>
        /// Replaces entry 0 whenever it differs by reference. Under a master the source is a new
        /// list on every read, so entry 0 is replaced each time and always shows the current
        /// columns. The getter needs at least one entry, which _initTDI provides.
        /// </summary>
        public List<List<IText>> TreeTextList
        {
            get
            {
                if (text_list_tree[0] != this.TreeTextListFromRfOrTunnel)
                {
                    text_list_tree[0] = this.TreeTextListFromRfOrTunnel;
                }
                return text_list_tree;
            }
            set
            {
                text_list_tree = value;
            }
        }
        #region IN Out 模块    

        /// <summary>
        /// Zhildren[0] is the IN node from _initTDI. If that entry is missing, as after
        /// _CheckIfDummy, or is not a Node, the getter returns a new Node labelled with the
        /// exception text instead of throwing. The setter has no such guard.
        /// </summary>
        public Node InputModule
        {
            get
            {
                try
                {
                    return (Node)Zhildren[0];
                }
                catch (Exception e)
                {
                    return new Node(e.ToString(), this.TreeDisplayLevel);
                }
            }
            set
            {
                Zhildren[0] = value;
            }
        }

        /// <summary>
        /// Same as InputModule, for the OUT node at index 1.
        /// </summary>
        public Node OutputModule
        {
            get
            {
                try
                {
                    return (Node)Zhildren[1];
                }
                catch (Exception e)
                {
                    return new Node(e.ToString(), this.TreeDisplayLevel);
                }
            }
            set
            {
                Zhildren[1] = value;
            }
        }

        #endregion  IN Out nodes for Remote 
        private TDIInfos InfoForTDI = new TDIInfos();  // tree detail item will get need value from this object.
        private List<Prop_Text> PropList_Tree = new List<Prop_Text>();
        /// <summary>
        /// Sets up the tree structures for this instance. It creates the add-command and other
        /// lists, fills the add-command list and assembles TreeTextList in the order channel data,
        /// add-command items, others. It then adds the IN node and then the OUT node, the positions
        /// that InputModule, OutputModule and _classifyUnits rely on.
        /// </summary>
        private void _initTDI()
        {
            this.TreeTextListFromAddCom = new List<IText>();
            this.TreeTextListOthers = new List<IText>();

            this._def_Tree_Info();
            this._def_Props_Tree();


               
            List<List<IText>> lst = new List<List<IText>>();
            lst.Add(TreeTextListFromRfOrTunnel);
            lst.Add(TreeTextListFromAddCom);
            lst.Add(TreeTextListOthers);
            this.TreeTextList = lst;

            zhildren.Add(new Node(TreeDef.TreeFunctionTypes.IN, this.TreeDisplayLevel));
            zhildren.Add(new Node(TreeDef.TreeFunctionTypes.OUT, this.TreeDisplayLevel));


        }

        private void _def_Tree_Info()
        {
            // 基本信息


        }

        /// <summary>
        /// Adds the add-command detail items in display order and records where the tag and I/O
        /// offset items land, 2 and 5 when the list starts empty. It then passes each item the
        /// shared InfoForTDI, which the _Init and _Check methods write to later.
        /// </summary>
        public void _def_Props_Tree()
        {
            TreeTextListFromAddCom.Add(new TDI_ProductName());
            TreeTextListFromAddCom.Add(new TDI_ProductID());
            this.treeitemindex_tag = TreeTextListFromAddCom.Count;
            TreeTextListFromAddCom.Add(new TDI_Tag());
            TreeTextListFromAddCom.Add(new TDI_UnitStatus());
            TreeTextListFromAddCom.Add(new TDI_HCS());
            this.treeitemindex_offset = TreeTextListFromAddCom.Count;
            TreeTextListFromAddCom.Add(new TDI_IO_offset());
            TreeTextListFromAddCom.Add(new TDI_IO_size());
            TreeTextListFromAddCom.Add(new TDI_IO_used());
            TreeTextListFromAddCom.Add(new TDI_IO_available());
            TreeTextListFromAddCom.Add(new TDI_InputData());
            TreeTextListFromAddCom.Add(new TDI_OutputData());
            TreeTextListFromAddCom.Add(new TDI_RSSI());


            // transfer iod
            foreach (TreeDetailItem aa in this.TreeTextListFromAddCom)
            {
                aa._TransTDIInfo(this.InfoForTDI);
            }

        }

        /// <summary>
        /// Always None for a remote; the setter discards the value, including the one the
        /// three-argument constructor passes.
        /// </summary>
        public TreeDef.TreeFunctionTypes TreeFunctionType
        {
            get
            {
                return TreeDef.TreeFunctionTypes.None;
            }
            set
            {
                ;
            }
        }

        public TreeDef.TreeConstructTypes TreeConstructType { get; set; }

        /// <summary>
        /// Position of this remote among the master's root items, set by
        /// _InitSlaveTreeInfoInMstRoot.
        /// </summary>
        public int SnInATree { get; set; }

        public MachineTypeManager.MACHINE_TYPES MachineType
        {
            get
            {
                return this.machinetype;
            }
            set
            {
                this.machinetype = value;
            }
        }

        public string MachineName
        {
            get
            {
                return this.machinename;
            }
            set
            {
                this.machinename = value;
            }
        }
        /// <summary>
        /// Once TreeId is set, this stays true and the stored treeId takes precedence over the
        /// derived label.
        /// </summary>
        private bool ifTreeIdChanged = false;
        private string treeId = "";

        /// <summary>
        /// Until TreeId is set, the label is derived. A root or a real remote under a master gets
        /// MachineName, a dummy under a master gets the localized dummy text, and other construct
        /// types get "REMOTE UNKNOWN". After any set, even to the same text, the stored value is
        /// returned.
        /// </summary>
        public string TreeId
        {
            get
            {
                string ret = "REMOTE UNKNOWN";
                if (this.ifTreeIdChanged == false)
                {
                    if (this.TreeConstructType == TreeDef.TreeConstructTypes.MSLAVE)
                    {
                        if (this.IsDummy == false)
                        {
                             ret = this.MachineName;
                        }
                        else
                        {
                            ret = DisplayString.showstr.GetString("rstr_dummyslv_dummy");
                        }
                    }
                    else if (this.TreeConstructType == TreeDef.TreeConstructTypes.ROOTSLAVE)
                    {
                        ret = this.MachineName;
                    }
                    else
                    {
                        ;
                    }
                }
                else
                {
                    ret = treeId;
                }

               

                    
                return ret;
            }
            set
            {
                treeId = value;
                this.ifTreeIdChanged = true;
                this.OnPropertyChanged("TreeId");
            }
        }

        /// <summary>
        /// Id of the master this remote is shown under. _Update compares it with the registered
        /// master id to set Registed_To_Other_Master.
        /// </summary>
        public string NowMasterId = "";

        /// <summary>
        /// Identify code used as a second lookup key for the machine type. It is set only when the
        /// plain lookup gives NOTSUPPORT or when the root init passes a value.
        /// </summary>
        public int CODE2 { get; private set; }

        public  void _GiveMessage(MessageTypes mt)
        {
            this._GiveMessage((int)mt);
        }

        /// <summary>
        /// Puts the cursor back to the arrow before showing the box. Numbers with no case only
        /// reset the cursor.
        /// </summary>
        public  void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            switch (sn)
            {
                case (int)MessageTypes.AdUnitUnderSpecialUnit:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_analog_under_special_unit"));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Prepares a remote listed under a master. TreeConstructType must be MSLAVE before PNAME
        /// reads TreeId, so the label comes from the under-master branch. The in and out counts are
        /// taken from the props as last decoded from the data bytes.
        /// </summary>
        internal bool _InitSlaveTreeInfoInMstRoot(string mstid, int rootitems_indexer)
        {
            ///////////////
            // construct ///
            ///////////////
            bool ret = true;
            // machine info
            this.NowMasterId = mstid;
            this.SnInATree = rootitems_indexer;

           


            // A dummy gets the reserve type and no machine name, so the device is not asked.
            if (this.IsDummy)
            {
                this.MachineType = MachineTypeManager.MACHINE_TYPES.RESERVESLV;
            }
            else
            {
                this.MachineType = _getMachineTypeByString();
                this.MachineName = _getMachineName();
            }
          
            this.TreeConstructType = TreeDef.TreeConstructTypes.MSLAVE;


            ///////////////
            // details
            ///////////////
            this.InfoForTDI.InNum.Content = (int)this.Text_List[this.index_in_nums].Prop_Value;
            this.InfoForTDI.OutNum.Content = (int)this.Text_List[this.index_out_nums].Prop_Value;
            this.InfoForTDI.Channel.Content = this.ChannelIndex;
            this.InfoForTDI.UnitType.Content = this.TreeConstructType;
            this.InfoForTDI.PID.Content = this.UnitId;
            this.InfoForTDI.PNAME.Content = this.TreeId;
            // Drops detail items by machine type, so MachineType must already be set.
            this._removeUnusableTDIs();


            ///////////////
            // finished
            ///////////////
            return ret;

        }

        /// <summary>
        /// Looks the unit id up with code 0 first. Only when that gives NOTSUPPORT does it read the
        /// identify code over NFC, store it in CODE2 and look up again with it.
        /// </summary>
        private  MachineTypeManager.MACHINE_TYPES _getMachineTypeByString()
        {
            MachineTypeManager.MACHINE_TYPES mt;

            MachineTypeManager mtm = new MachineTypeManager();

            mt = mtm._TellMachineTypeByString(this.UnitId, 0); // try to get machine type with code 1 directly.
            if (mt == MachineTypeManager.MACHINE_TYPES.NOTSUPPORT) // try to get machine type with code2.
            {
                int identify_code;
                this._getIdentifyCode(out identify_code);
                this.CODE2 = identify_code;
                mt = mtm._TellMachineTypeByString(this.UnitId, identify_code); // code2 = identify-code
            }
            return mt;
        }

        /// <summary>
        /// Looks the name up from the unit id alone first. An UNKNOWN or empty result triggers a
        /// read of the product name from the device, and the lookup is repeated with that name.
        /// </summary>
        private string _getMachineName()
        {
            string ret = string.Empty;

            MachineNameManager mnm = new MachineNameManager();
            ret = mnm._TellMachineNameByString(this.UnitId, string.Empty);

            if (ret == MachineNameManager.UNKNOWN || ret == string.Empty)
            {
                string name;
                this._getProductNameFromNFC(out name);
                ret = mnm._TellMachineNameByString(this.UnitId, name);
            }
            return ret;
        }

        /// <summary>
        /// Reads fifteen single-byte name items at positions 0–14, plus a NAME text, in one command
        /// addressed by channel. It then joins the text of each item whose value is nonzero, so
        /// zero bytes add nothing to the name. On failure the name stays empty and the NFC error
        /// status is cleared.
        /// </summary>
        private  void _getProductNameFromNFC(out string name)
        {
            name = string.Empty;
            List<object> _610_reply_list = new List<object>();
            Cmd2_01All add_cmd;
            StringBuilder ret_sb;

            // 先从nfc读有无数据
            // 命令610――有无设置数据
            for (int i = 0; i < 15; i++)
            {
                _610_reply_list.Add(new Prop_Text_RF("productname", 10, (0 + i), 0, 7, PropDef_ValueType_Text.CONV_TYPES.ASCII));
            }
            _610_reply_list.Add(new Prop_Text("NAME"));

            add_cmd = new Cmd2_01All();
            ret_sb = new StringBuilder();
            int chan = this.ChannelIndex; // get this unit info from nfc
            // The inputs are the channel followed by the same prop objects, which the command also
            // fills as outputs.
            List<object> inputs = new List<object>(_610_reply_list);
            inputs.Insert(0, chan);
            bool ret = add_cmd._DoCmd(true, inputs, _610_reply_list);
            if (ret)
            {
                foreach (object item in _610_reply_list)
                {
                    if (item is Prop_Text_RF)
                    {
                        Prop_Text_RF text_rf = (Prop_Text_RF)item;
                        if (text_rf.Prop_Value != 0)
                        {
                            ret_sb.Append(text_rf.Text);
                        }
                    }
                }
                name = ret_sb.ToString();
            }
            else
            {
                add_cmd._ClearNFCErrStatusNoReply();
            }
        }

        /// <summary>
        /// Reads two single bytes and joins them as high byte then low byte; for example 0x12 and
        /// 0x34 give 0x1234, which is 4660. If either read fails, the code stays 0 and the NFC
        /// error status is cleared.
        /// </summary>
        private  void _getIdentifyCode(out int identifycode)
        {
            identifycode = 0;

            // 先从nfc读有无数据
            Prop_Text_RF pt_rfcode2id1 = new Prop_Text_RF("code2-1", 9, 4, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00);

            Prop_Text_RF pt_rfcode2id2 = new Prop_Text_RF("code2-2", 9, 5, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00);

            int chan = this.ChannelIndex; // get this unit info from nfc 
            Cmd2_01 add_cmd2_1 = new Cmd2_01();
            bool ret2_1 = add_cmd2_1._DoCmd(true, new List<object> { chan, pt_rfcode2id1 }, new List<object> { pt_rfcode2id1 });

            bool ret2_2 = add_cmd2_1._DoCmd(true, new List<object> { chan, pt_rfcode2id2 }, new List<object> { pt_rfcode2id2 });

            if (ret2_1 & ret2_2)
            {
                // The mask clears the low byte, which the shift has already left zero, so adding
                // the second byte fills it.
                uint combine16bitFirst = (((uint)pt_rfcode2id1.Prop_Value) << 8) & 0xffffff00;
                uint combine16bitSecond = (uint)pt_rfcode2id2.Prop_Value;
                uint combine16bit = combine16bitFirst + combine16bitSecond;
                identifycode = (int)combine16bit;
            }
            else
            {
                add_cmd2_1._ClearNFCErrStatusNoReply();
            }
        }

        /// <summary>
        /// Prepares a remote that is itself the tree root, taking id, sizes, type, name and code
        /// from the caller instead of reading them. TreeConstructType is set before PNAME so that
        /// TreeId follows the root branch. InfoForTDI.Channel is not set here, and the I/O offset
        /// item is dropped.
        /// </summary>
        internal bool _InitSlaveTreeInfoInSlvRoot(string unit_id, int num_of_in_pts, int num_of_out_pts, MachineTypeManager.MACHINE_TYPES machine_type,string machine_name, int code2)
        {
            bool ret = true;

            // machine info
            this.UnitId = unit_id;
            this.CODE2 = code2;
            this.MachineType = machine_type;
            this.MachineName = machine_name;
            this.TreeConstructType = TreeDef.TreeConstructTypes.ROOTSLAVE;

            ///////////////
            // details
            ///////////////
            this.InfoForTDI.InNum.Content = num_of_in_pts;
            this.InfoForTDI.OutNum.Content = num_of_out_pts;
            try
            {
                this.InfoForTDI.UnitType.Content = this.TreeConstructType;
                this.InfoForTDI.PID.Content = this.UnitId;
                this.InfoForTDI.PNAME.Content = this.TreeId;
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }

            // remove offset
            List<IText> tbrm = new List<IText>();
            // Collected first and removed afterwards, for the same reason as in _removeHCSItem.
            foreach (object cco in this.TreeTextListFromAddCom)
            {
                if (cco is TDI_IO_offset)
                {
                    tbrm.Add(cco as IText);
                }
            }
            foreach (IText tditorm in tbrm)
            {
                this.TreeTextListFromAddCom.Remove(tditorm);
            }

            // remove some items
            _removeUnusableTDIs();
            return ret;
        }

        /// <summary>
        /// The three listed machine types lose the HCS item. Every other type loses the output
        /// action items instead, so a remote keeps at most one of the two kinds.
        /// </summary>
        private void _removeUnusableTDIs()
        {
            if (this.MachineType == MachineTypeManager.MACHINE_TYPES.SLV_COMPACT
                || this.MachineType == MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDX
                  || this.MachineType == MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDY)
            {
                this._removeHCSItem();
            }
            else
            {
                List<IText> tbrm = new List<IText>();
                foreach (object cco in this.TreeTextListFromAddCom)
                {
                    if (cco is TDI_OutputAction || cco is TDI_UpCutOutputAction)
                    {
                        tbrm.Add(cco as IText);
                    }
                }
                foreach (IText tditorm in tbrm)
                {
                    this.TreeTextListFromAddCom.Remove(tditorm);
                }
            }
        }

        /// <summary>
        /// Asks the device whether its slot layout changed. A root uses a command with no inputs,
        /// and a remote under a master uses one addressed by channel. A nonzero first reply means
        /// changed; a dummy, an NFC session that will not open, or an empty reply gives false.
        /// </summary>
        public bool _CheckIfTreeChanged()
        {
            bool ret = false;
            if (this.IsDummy == false)
            {
                AddCmd add_cmd;
                if (this.TreeConstructType == TreeDef.TreeConstructTypes.ROOTSLAVE)
                {
                    add_cmd = new Cmd3_22();
                }
                else
                {
                    add_cmd = new Cmd2_20();
                }

                // NFC is closed only when it was opened here.
                if (add_cmd._MakeNfcReady())
                {
                    List<object> outres = new List<object>();
                    if (this.TreeConstructType == TreeDef.TreeConstructTypes.ROOTSLAVE)
                    {
                        add_cmd._DoCmd(true, null, outres);
                    }
                    else
                    {
                        add_cmd._DoCmd(true, new List<object>() { this.ChannelIndex }, outres);
                    }
                    add_cmd._CloseNFC();

                    if (outres.Count > 0)
                    {
                        if ((int)outres[0] != 0)
                        {
                            ret = true;
                        }
                    }
                }
            }

            return ret;
        }

        public override string ToString()
        {
            return "REMOTE";
        }

        /// <summary>
        /// Only the tree structures are set up; the data list is left as the base class provides
        /// it.
        /// </summary>
        public Slave()
        {
            GeLog._LogLog(ToString() + " initialazing a Remote.");
            this._initTDI();
        }

        /// <summary>
        /// Starts the data list with datanum zero bytes, such as 24 for the registered form or 28
        /// for the free form, then sets up the tree structures.
        /// </summary>
        public Slave(int datanum)
        {

            for (int i = 0; i < datanum; i++)
            {
                Collection_Data_List.Add(0x00);
            }

            this._initTDI();
        }

        /// <summary>
        /// Writes the channel into the channel data prop and copies its text to the display column.
        /// The function type goes to a setter that ignores it.
        /// </summary>
        public Slave(TreeDef.TreeFunctionTypes slavetype_in, int channelsn, int slvindex)
        {

            this.Text_List[index_channel_data].Prop_Value = (byte)channelsn;
            this.ChannelText = this.Text_List[this.index_channel_data].Prop_Content.Text;
            this.TreeFunctionType = slavetype_in;
            this.SnInATree = slvindex;

            this._initTDI();

        }

        /// <summary>
        /// A Slave on the right is compared by content through Equals(Slave), not by reference. A
        /// null on the right is equal only to a null left, and any other type gives false. The null
        /// tests use object comparisons so this operator does not call itself.
        /// </summary>
        public static bool operator ==(Slave slv1, object slv2)
        {
            bool ret;
            if (slv2 is Slave)
            {
                ret = (slv1.Equals((Slave)slv2));
            }
            else if (slv2 == null)
            {
                if (object.ReferenceEquals(slv1, null))
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Mirrors ==, except that a right side that is neither a Slave nor null gives false here
        /// too.
        /// </summary>
        public static bool operator !=(Slave slv1, object slv2)
        {
            bool ret;
            if (slv2 is Slave)
            {
                ret = !(slv1.Equals((Slave)slv2));
            }
            else if (slv2 == null)
            {
                if (object.ReferenceEquals(slv1, null))
                {
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Reduces both data lists to the 24-byte form and compares positions 1 to 22, so two
        /// remotes that differ only in byte 0 (the channel) or byte 23 compare equal. An
        /// unsupported length on either side, or a null argument whose access throws, gives false,
        /// and any exception is logged.
        /// </summary>
        public bool Equals(Slave slvin)
        {
            bool return_equal = false;
            return_equal = true;


            List<Byte> _this = new List<byte>();
            List<Byte> _other = new List<byte>();

            try
            {
                return_equal = _make_to_regitype_data_list(_this, this.Slave_Data_List);
                if (return_equal)
                {
                    return_equal = _make_to_regitype_data_list(_other, slvin.Slave_Data_List);
                }
                else
                {
                }
                if (return_equal == true)
                {
                    for (int i = 1; i < 23; i++) // from 1 to 22
                    {
                        if (_this[i] != _other[i])
                        {
                            return_equal = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return_equal = false;
                GeLog._LogLog(e);
            }


            return return_equal;
        }

        /// <summary>
        /// Hashing and Equals(object) go to the base class, not to the byte comparison in
        /// Equals(Slave).
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// Sum of bytes 1 to 22 of the 24-byte form, or 0 when the length is unsupported. For the
        /// dummy built with innum 4 and outnum 9, bytes 1–3 give 8+32+0, bytes 4–7 give 4×255, and
        /// the fifteen 0x20 bytes give 480, a total of 1540.
        /// </summary>
        public int GetSlaveCode()
        {
            int slave_code = 0;

            bool layout_ok = false;

            List<Byte> _this = new List<byte>();
            layout_ok = _make_to_regitype_data_list(_this, this.Slave_Data_List);
            if (layout_ok == true)
            {
                for (int i = 1; i < 23; i++) // from 1 to 22
                {
                    slave_code += _this[i];
                }
            }

            return slave_code;
        }

        /// <summary>
        /// Appends the 24-byte registered form of slvdatalist to slvdata_this. A 28-byte list loses
        /// bytes 8–11, a 24-byte list is copied unchanged, and any other length appends nothing and
        /// returns false. The target must start empty for the indexes to line up.
        /// </summary>
        private static bool _make_to_regitype_data_list(List<byte> slvdata_this, List<byte> slvdatalist)
        {
            bool ret = true;
            if (slvdatalist.Count == 28)
            {
                for (int i = 0; i < 8; i++)
                {
                    slvdata_this.Add(slvdatalist[i]);
                }
                for (int i = 12; i < 28; i++)
                {
                    slvdata_this.Add(slvdatalist[i]);
                }
            }
            else if (slvdatalist.Count == 24)
            {
                for (int i = 0; i < 24; i++)
                {
                    slvdata_this.Add(slvdatalist[i]);
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        public override string Collection_Name
        {
            get
            {
                return "Remote";
            }
        }

        /// <summary>
        /// Column headers in a fixed order. _Update names its combined id, tag and last-master
        /// texts after positions 4, 5 and 6, and _defineMembers uses position 0 for the channel
        /// data prop.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> namelist = new List<string>();
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_channel"));
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_inpts"));
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_outpts"));
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_registed"));
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_slvid"));
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_tag"));
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_mstid"));
                namelist.Add(DisplayString.showstr.GetString("rstr_slv_tbl_if_registed"));
                return namelist;
            }
        }

        /// <summary>
        /// Positions of the first five NameList columns.
        /// </summary>
        public enum Prop_Indexs
        {
            Channel = 0,
            PointsIn = 1,
            PointsOut = 2,
            Registed = 3,
            SlaveId = 4,
        }

        /// <summary>
        /// The seven table columns, taken from Text_List at the positions in
        /// Text_Display_Index_List.
        /// </summary>
        public List<Prop_Text> Text_Display_List { get; set; } 

        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text> display_list)
        {
            foreach (int index in index_list)
            {
                display_list.Add(Text_List[index]);
            }

        }



        /// <summary>
        /// Defines the member props in a fixed order and records where each group starts. The
        /// groups are seven display columns, four id entries, four last-master entries, fifteen
        /// registered-tag and fifteen free-tag texts, nineteen tag-data entries and the channel
        /// data entry, 65 in all. The numeric arguments place each prop on the data bytes; for
        /// example the id entries step through 4 to 7 and the tag data entries through 8 to 26.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " a remote start to def props.");

            index_channel_display = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_slv_tbl_channel")));
            index_in_nums = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_slv_tbl_inpts"), 1, 1, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_out_nums = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_slv_tbl_outpts"), 1, 2, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_tbl_registed = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_slv_tbl_registed"), 1, 3, 7, 7, Props.PropDef_ValueType_Text.CONV_TYPES.ONE2YES_ZERO2NO));
            index_slv_id_hex = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_slv_tbl_slvid"), 0, 0, 0, 0, Props.PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            index_tag_display = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_slv_tbl_tag"), 0, 0, 0, 0, Props.PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            index_last_regi_display = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString("rstr_slv_tbl_mstid"), 0, 0, 0, 0, Props.PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            for (int i = 0; i < 4; i++)  // regi id
            {
                MemberList.Add(new Prop_Text_Tunnel("ids", 1, 4 + i, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }
            // Each start index is the member count just before that group's first Add.
            index_last_regi_data = memberList.Count;
            for (int i = 0; i < 4; i++)// last regi id
            {
                MemberList.Add(new Prop_Text_Tunnel("lastmstid", 1, 8 + i, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }
            slave_data_list_regitags_from_index = memberList.Count;
            for (int i = 0; i < 15; i++) // regi tags
            {
                MemberList.Add(new Prop_Text_Tunnel("tagsregi"));
            }
            slave_data_list_freetags_from_index = memberList.Count;
            for (int i = 0; i < 15; i++) // free tags
            {
                MemberList.Add(new Prop_Text_Tunnel("tagsfree"));
            }
            // The tag data covers both layouts. In the free form the tag sits four bytes later
            // than in the registered form, which _copy_tags accounts for.
            this.slave_data_list_tags_from_index = memberList.Count;
            for (int i = 0; i < 19; i++) // tags data
            {
                MemberList.Add(new Prop_Text_Tunnel("tagsdata", 1, 8 + i, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.ASCII));
            }
            index_channel_data = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(this.NameList[0], 1, 0, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT_000_WHEN0CLR));

            Text_Display_Index_List = new List<int>() { index_channel_display, index_in_nums, index_out_nums, index_tbl_registed, index_slv_id_hex, index_tag_display, index_last_regi_display };

            Text_Display_List = new List<Prop_Text>();
            this._add_items_to_displaylist(this.Text_Display_Index_List, this.Text_Display_List);

           
        }
        /// <summary>
        /// Start positions of the tag-data, registered-tag and free-tag groups, set in
        /// _defineMembers and used by _copy_tags.
        /// </summary>
        private int slave_data_list_tags_from_index;
        private int slave_data_list_regitags_from_index;
        private int slave_data_list_freetags_from_index;



        private int index_in_nums;
        private int index_out_nums;
        private int index_tbl_registed;
        private int index_channel_display;
        private int index_channel_data;
        private int index_slv_id_hex;
        private int index_tag_display;

        /// <summary>
        /// True after _ToFree and false after _ToRegisted; it decides which tag and master-id texts
        /// _Update builds.
        /// </summary>
        private bool if_free;
        private int index_last_regi_display;
        private int index_last_regi_data;
        
        /// <summary>
        /// The raw bytes of this remote, exposed under another name from the base class's data
        /// list: 24 bytes when registered and 28 when free.
        /// </summary>
        public List<Byte> Slave_Data_List
        {
            get
            {
                return this.Collection_Data_List;
            }
            set
            {
                this.Collection_Data_List = value;
            }
        }

        /// <summary>
        /// Status text. It shows free when If_Free is set. Otherwise it shows failed if
        /// IfRegiFailed is set, waiting if the last byte is 1 (the request byte that _SetRegistReq
        /// writes in the 24-byte form), and registered in all other cases.
        /// </summary>
        public string IfRegisted
        {
            get
            {
                string ret = "";
                if (this.if_free == false)
                {
                    if (this.ifRegiFailed == true)
                    {
                        ret = DisplayString.showstr.GetString("rstr_tbox_slvmessage_failed");
                    }
                    else
                    {
                        if (this.Slave_Data_List[Slave_Data_List.Count - 1] == (byte)1)
                        {
                            ret = DisplayString.showstr.GetString("rstr_tbox_slvmessage_wait");
                        }
                        else
                        {
                            ret = DisplayString.showstr.GetString("rstr_tbox_slvmessage_registered");
                        }
                    }
                }
                else
                {
                    ret = DisplayString.showstr.GetString("rstr_tbox_slvmessage_free");
                }
                
                return ret;
            }
        }

        public string InNum
        {
            get
            {
                return Text_List[index_in_nums].Prop_Value.ToString();
            }
        }

        public string OutNum
        {
            get
            {
                return Text_List[index_out_nums].Prop_Value.ToString();
            }
        }

        /// <summary>
        /// Input size as decoded from byte 1 by _Update; _CalcOffset_Input adds it to the start
        /// offset.
        /// </summary>
        public int InputSize
        {
            get
            {
                return Text_List[index_in_nums].Prop_Value;
            }
        }

        public int OutputSize
        {
            get
            {
                return Text_List[index_out_nums].Prop_Value;
            }
        }

        public Prop_Text ChannelProp
        {
            get
            {
                return Text_List[index_channel_display];
            }
            set
            {
                Prop_Text tt = (Prop_Text)(memberList[index_channel_display]);
                tt = value;
            }
        }

        /// <summary>
        /// Text of the channel display column. _Update refreshes it from the channel data prop, and
        /// _Save copies it back there before encoding.
        /// </summary>
        public string ChannelText
        {
            get
            {
                return this.ChannelProp.Prop_Content.Text;
            }
            set
            {
                this.ChannelProp.Prop_Content.Text = value;
            }
        }

        /// <summary>
        /// Byte 0 of the data list, or 0 for an empty list. Channel 0 is what makes the slot scan
        /// use root-side commands. The setter ignores the value.
        /// </summary>
        public int ChannelIndex
        {
            get
            {
                int ret = 0;
                if (this.Slave_Data_List.Count > 0)
                {
                    ret = this.Slave_Data_List[0];
                }
                return ret;
            }
            set
            {
                ;
            }
        }

        /// <summary>
        /// Always 0; the setter ignores the value.
        /// </summary>
        public int SlotIndex
        {
            get
            {
                return 0;
            }
            set
            {
                ;
            }
        }

        public Prop_Text IsRegisted
        {
            get
            {
                return Text_List[index_tbl_registed];
            }
            set
            {
                Prop_Text tt = (Prop_Text)(memberList[index_tbl_registed]);
                tt = value;
            }
        }

        /// <summary>
        /// The decimal values of bytes 4–7 joined without separators; for example 1, 2, 30, 4 give
        /// "12304", and a dummy gives "255255255255". The list must hold at least eight bytes.
        /// </summary>
        public string SlaveId_Dec
        {
            get
            {
                return this.Slave_Data_List[4].ToString() +
                        this.Slave_Data_List[5].ToString() +
                        this.Slave_Data_List[6].ToString() +
                        this.Slave_Data_List[7].ToString();
            }
        }

        /// <summary>
        /// Returns the localized dummy text for a dummy and the combined hex id built by _Update
        /// otherwise. The setter writes the id column whether or not the remote is a dummy.
        /// </summary>
        public string UnitId
        {
            get
            {
                if (this.IsDummy)
                {
                    return DisplayString.showstr.GetString("rstr_dummyslv_dummy");
                }
                else
                {
                    return Text_List[index_slv_id_hex].Prop_Content.Text;
                }
            }
            set
            {
                Text_List[index_slv_id_hex].Prop_Content.Text = value;
            }
        }

        /// <summary>
        /// Text of the last-master column. While registered it is NowMasterId; while free it is
        /// combined from the stored bytes, with all zeros shown as empty.
        /// </summary>
        public string RegistedMasterId
        {
            get
            {
                return Text_List[index_last_regi_display].Prop_Content.Text;
            }
            set
            {
                this.Text_List[this.index_last_regi_display].Prop_Content.Text = value;
            }
        }

        public bool channel_over_num = false;

        public bool Channel_Over_Num
        {
            get
            {
                return channel_over_num;
            }
            set
            {
                channel_over_num = value;
                OnPropertyChanged("Channel_Over_Num");
            }
        }

        private bool registed_to_other_master = false;

        public bool SlaveBeRegisting = false;

        public bool Registed_To_Other_Master
        {
            get
            {
                return registed_to_other_master;
            }
            set
            {
                registed_to_other_master = value;
                OnPropertyChanged("Registed_To_Other_Master");
            }
        }

        /// <summary>
        /// Decodes the bytes into every prop, then builds the display texts: the hex id, the tag
        /// copies, the channel, and then either the registered tag with NowMasterId or the free tag
        /// with the stored last master. Each combine failure is logged and makes the result false,
        /// but the later steps still run.
        /// </summary>
        public override bool _Update()
        {
            bool ret = true;
            GeLog._LogLog(ToString() + " starting to update a Slave.");
            foreach (Prop_Text_Tunnel pt in MemberList)
            {
                this._update_from_collection_to_props(pt);
            }
            // slv id
            try
            {
                this._combineText("ids", NameList[4], 4, "", MemberList);
            }
            catch (Exception e)
            {
                GeLog._LogLog(this.ToString() + " Remote combine text error." + e.ToString(), GeLog.LogLevels.FatalError);
                ret = false;
            }
            // Tags must be copied before the tag columns are combined below.
            this._copy_tags();


            this.ChannelText = this.Text_List[this.index_channel_data].Prop_Content.Text;
            // regi id
            try
            {
                if (If_Free == false)
                {
                    this._combineText("tagsregi", NameList[5], 15, "", MemberList);
                    // While registered, the master shown is the current master, not a stored id.
                    this.Text_List[this.index_last_regi_display].Prop_Content.Text = this.NowMasterId;
                }
                else
                {
                    this._combineText("tagsfree", NameList[5], 15, "", MemberList);
                    this._combineText("lastmstid", NameList[6], 4, "", MemberList);
                    // A free remote whose last-master bytes are all zero shows no master.
                    if (this.Text_List[this.index_last_regi_display].Prop_Content.Text == "00000000")
                    {
                        this.Text_List[this.index_last_regi_display].Prop_Content.Text = "";
                    }
                }
            }
            catch(Exception e)
            {
                GeLog._LogLog(this.ToString() + " Remote combine text error 2/2." + e.ToString(), GeLog.LogLevels.FatalError);
                ret = false;
            }

            // When registered, the column was just set to NowMasterId, so the flag ends false.
            // When free, the flag is true only when the stored master is nonempty, not all zeros,
            // and differs from NowMasterId.
            if (this.NowMasterId != this.RegistedMasterId && this.RegistedMasterId != "00000000" && this.RegistedMasterId != "")
            {
                this.Registed_To_Other_Master = true;
            }
            else
            {
                this.Registed_To_Other_Master = false;
            }

            return ret;
        }

        /// <summary>
        /// Fills the fifteen registered-tag texts from tag data at bytes 8–22 and the fifteen
        /// free-tag texts from bytes 12–26. The free tags start four bytes later because the free
        /// layout keeps the last master id at bytes 8–11.
        /// </summary>
        private void _copy_tags()
        {
            GeLog._LogLog(this.ToString() + " remote start to copy tags.");
            for (int i = 0; i < 15; i++)
            {
                this.Text_List[slave_data_list_regitags_from_index + i].Prop_Content.Text =
                    this.Text_List[slave_data_list_tags_from_index + i + 0].Prop_Content.Text;
                this.Text_List[slave_data_list_freetags_from_index + i].Prop_Content.Text =
                    this.Text_List[slave_data_list_tags_from_index + i + 4].Prop_Content.Text;
            }
        }

        /// <summary>
        /// The display channel text is copied back into the channel data prop first, so an edited
        /// channel is encoded into byte 0. Exceptions during encoding are logged and do not change
        /// the returned true.
        /// </summary>
        public override bool _Save()
        {
            GeLog._LogLog(ToString() + " starting save values of a remote.");
            // channel
            this.Text_List[this.index_channel_data].Prop_Content.Text = this.Text_List[this.index_channel_display].Prop_Content.Text;

            bool ret = true;
            try
            {
                foreach (Prop_Text_Tunnel pt in MemberList)
                {
                    this._save_from_props_to_collections(pt);
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
            }
            return ret;
        }

        /// <summary>
        /// Only props marked as true data are decoded, each from the bit range between its start
        /// and end bit in its byte. A prop whose offset lies past the end of the list, such as tag
        /// bytes 24–26 in the 24-byte form, keeps its previous value.
        /// </summary>
        private void _update_from_collection_to_props(Prop_Text_Tunnel pts)
        {
            GeLog._LogLog(ToString() + " remote start to update collections.");
            if (pts.Prop_SaveSpec.SaveSpec_IsTrueData == 1)
            {
                if (pts.Prop_SaveSpec.SaveSpec_Offset < Slave_Data_List.Count)
                {
                    byte valueori = Slave_Data_List[pts.Prop_SaveSpec.SaveSpec_Offset];
                    Tool_TransKits_Bit ttkb = new Tool_TransKits_Bit();
                    pts.Prop_Value = (byte)ttkb._Trans_Byte_To_Bit(valueori, pts.Prop_SaveSpec.SaveSpec_StartBit, pts.Prop_SaveSpec.SaveSpec_EndBit);
                }
            }

        }

        /// <summary>
        /// Encodes the prop's value into its bit range, starting from the byte's current value.
        /// Only offsets below Count − 1 are written, so the last byte, the request flag in the
        /// 24-byte form, is left to _SetRegistReq and _ClrRegistReq.
        /// </summary>
        private void _save_from_props_to_collections(Prop_Text_Tunnel pts)
        {
            GeLog._LogLog(ToString() + " remote start to save collections.");
            if (pts.Prop_SaveSpec.SaveSpec_IsTrueData == 1)
            {
                if (pts.Prop_SaveSpec.SaveSpec_Offset < Slave_Data_List.Count - 1)
                {
                    byte valueori = Slave_Data_List[pts.Prop_SaveSpec.SaveSpec_Offset];
                    Tool_TransKits_Bit ttkb = new Tool_TransKits_Bit();
                    valueori = (byte)ttkb._Trans_Bit_To_Byte(valueori, pts.Prop_SaveSpec.SaveSpec_StartBit, pts.Prop_SaveSpec.SaveSpec_EndBit, pts.Prop_Value);
                    Slave_Data_List[pts.Prop_SaveSpec.SaveSpec_Offset] = valueori;
                }
            }
        }

        /// <summary>
        /// Writes byte 23, which in the 24-byte registered form is the last byte that IfRegisted
        /// reads.
        /// </summary>
        byte registreq
        {
            set
            {
                this.Slave_Data_List[23] = value;
            }
        }

        public bool If_Free
        {
            get
            {
                return if_free;
            }
            set
            {
                if_free = value;
                OnPropertyChanged("If_Free");
            }
        }

        /// <summary>
        /// Converts the 28-byte free form to the 24-byte registered form by dropping bytes 8–11;
        /// other lengths are left as they are. It then marks the remote registered and decodes
        /// again, so the texts follow the new layout.
        /// </summary>
        internal void _ToRegisted()
        {
            GeLog._LogLog(this.ToString() + " registing a remote.");
            if (this.Slave_Data_List.Count == 28)
            {
                List<Byte> list_temporary = new List<byte>(this.Slave_Data_List);
                this.Slave_Data_List.Clear();
                for (int i = 0; i < 8; i++)
                {
                    this.Slave_Data_List.Add(list_temporary[i]);
                }
                for (int i = 12; i < 28; i++)
                {
                    this.Slave_Data_List.Add(list_temporary[i]);
                }
            }
            this.If_Free = false;
            this._Update();
        }

        /// <summary>
        /// Reverse of _ToRegisted. A 24-byte list becomes 28 bytes, with four zero bytes inserted
        /// at 8–11 and the old bytes 8–23 moved to 12–27. The zero master id then shows as empty
        /// after _Update.
        /// </summary>
        internal void _ToFree()
        {
            GeLog._LogLog(this.ToString() + " freeing a remote.");
            if (this.Slave_Data_List.Count == 24)
            {
                List<Byte> list_temporary = new List<byte>(this.Slave_Data_List);
                this.Slave_Data_List.Clear();
                for (int i = 0; i < 8; i++)
                {
                    this.Slave_Data_List.Add(list_temporary[i]);
                }
                for (int i = 8; i < 12; i++)
                {
                    this.Slave_Data_List.Add(0x00);
                }
                for (int i = 12; i < 28; i++)
                {
                    this.Slave_Data_List.Add(list_temporary[i - 4]);
                }
            }

            this.If_Free = true;
            this._Update();
        }

        /// <summary>
        /// Sets the request byte to 0, which IfRegisted does not show as waiting.
        /// </summary>
        internal void _ClrRegistReq()
        {
            registreq = 0;
        }

        /// <summary>
        /// Sets the request byte to 1, which IfRegisted shows as waiting in the 24-byte form.
        /// </summary>
        internal void _SetRegistReq()
        {
            registreq = 1;
        }

        /// <summary>
        /// Input offset set by _CalcOffset_Input and used as the starting offset passed to this
        /// remote's slots.
        /// </summary>
        public int OffsetInput
        {
            get;
            set;
        }

        /// <summary>
        /// Stores the given start, publishes it to the detail items and returns where the next one
        /// starts. For example, a start of 10 with an input size of 4 returns 14.
        /// </summary>
        internal int _CalcOffset_Input(int offin)
        {
            this.OffsetInput = offin;
            this.InfoForTDI.InOffSet.Content = this.OffsetInput;
            return this.OffsetInput + Text_List[index_in_nums].Prop_Value;
        }

        public int Offset_Output
        {
            get;
            set;
        }

        /// <summary>
        /// Same as _CalcOffset_Input, for outputs, using the output size from byte 2.
        /// </summary>
        internal int _CalcOffset_Output(int offout)
        {
            this.Offset_Output = offout;
            this.InfoForTDI.OutOffSet.Content = this.Offset_Output;
            return this.Offset_Output + Text_List[index_out_nums].Prop_Value;
        }

        private bool ifRegiFailed = false;

        /// <summary>
        /// When set, IfRegisted shows failed for a remote that is not free, whatever the request
        /// byte holds.
        /// </summary>
        public bool IfRegiFailed
        {
            get
            {
                return ifRegiFailed;
            }
            set
            {
                ifRegiFailed = value;
                OnPropertyChanged("IfRegiFailed");
            }
        }


        /// <summary>
        /// The messages _GiveMessage knows; each value is the number the int overload switches on.
        /// </summary>
        public enum MessageTypes
        {
            AdUnitUnderSpecialUnit = 0,
        }
    }

}
