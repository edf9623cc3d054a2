/*
 * Slot represents one I/O slot in a device tree under a master, a master-slave channel or a root
 * slave. The constructor maps the owner type to a slot construct type and builds the detail-item
 * lists, binding each item to one shared TDIInfos object. _GiveUnitFurtherInformation then reads
 * the slot status with a command chosen by construct type, decodes the I/O sizes, advances the
 * caller's running offsets, fills the shared info, sets the AD type and prunes detail items that
 * do not apply. InNum, OutNum, SlotValue, TreeFunctionType and Is_SLV_IO_Compact read values that
 * this read stores, so they depend on it having succeeded first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.AnalogModule;
using Quabelix.BasicDef;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using System.Windows.Controls;
using static Quabelix.LanguageResource.DisplayString;
using System.Resources;
using Quabelix.TreeDetailItems;

namespace Quabelix.MasterSlave
{
    /// <summary>
    /// Tree node for one slot; its detail items all read from the private InfoForTDI instance, so
    /// writing that object updates every item at once.
    /// </summary>
    public class Slot : ITakePartInTreeView, IHaveChannelAndSlotIndex,INotifyPropertyChanged,IMayUsingAD,ICanGiveMessageBox
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string prop)
        {
            // Checked because raising the event with no subscribers would throw on the null
            // delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// Exposed both as a public field and through Zhildren; nothing in this class adds to it.
        /// </summary>
        public ObservableCollection<ITakePartInTreeView> zhildren = new ObservableCollection<ITakePartInTreeView>();        

        private int zhildnum = 0;
        /// <summary>
        /// Starts as the localized slot label and forms the middle part of TreeId.
        /// </summary>
        protected string unitid = showstr.GetString("rstr_tree_slot");

        public ObservableCollection<ITakePartInTreeView> Zhildren
        {
            get { return zhildren; }
            set { zhildren = value; }
        }

        public int ZhildNum {
            get { return zhildnum; }
            set { zhildnum = value; }
        }

        public Slot(int slotindex_in,int channel_in,TreeDef.TreeConstructTypes ownertype_in)
        {
            SlotIndex = slotindex_in;
            // InfoForTDI is created by its field initializer, so it already exists here, before
            // _initTree binds the detail items to it.
            InfoForTDI.SlotIndex.Content = SlotIndex;
            // Only master-slave slots are addressed by channel; the other owners use channel 0.
            if (ownertype_in == TreeDef.TreeConstructTypes.MSLAVE)
            {
                ChannelIndex = channel_in;
            }
            else
            {
                ChannelIndex = 0;
            }
            // An owner type outside these three leaves TreeConstructType at its default, and
            // _readSlotStatus then returns false for that slot.
            switch (ownertype_in)
            {
                case TreeDef.TreeConstructTypes.MASTER:
                    TreeConstructType = TreeDef.TreeConstructTypes.SLOT_MASTER;
                    break;
                case TreeDef.TreeConstructTypes.MSLAVE:
                    TreeConstructType = TreeDef.TreeConstructTypes.SLOT_MSLAVE;
                    break;
                case TreeDef.TreeConstructTypes.ROOTSLAVE:
                    TreeConstructType = TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE;
                    break;
            }
            _initTree();
        }

        /// <summary>
        /// Backing value for If_AD_Under_SPC, which is set from outside and stops the detail view
        /// in _ShowSelfDetail.
        /// </summary>
        private bool if_ad_under_special_root = false;


        private TDIInfos InfoForTDI = new TDIInfos();

        public bool _ShowSelfDetail(StackPanel uppersp, StackPanel lowersp)
        {
            bool result;
            // When the flag is set, a message box is shown instead of the detail panes and the
            // method reports false.
            if (!If_AD_Under_SPC)
            {
                UnitDetail ud = new UnitDetail();
                result = ud._GiveUnitDetailOntoWindow(uppersp, lowersp, this, TreeTextList);
            }
            else
            {              
                _GiveMessage(MessageTypes.AdUnitUnderSpecialUnit);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The offsets are running totals passed from slot to slot: this slot keeps the incoming
        /// values as its own offsets and hands back values advanced by its sizes. Example: offsetin
        /// 4 with a packed size byte of 0x23 gives OffsetInput 4 and returns offsetin 6, while
        /// offsetout grows by 3.
        /// </summary>
        public bool _GiveUnitFurtherInformation(ref int offsetin,ref int offsetout)
        {
            int inunitsize; int outunitsize; int unitver;
            List<object> unitinfo = new List<object>();
            bool result = _readSlotStatus(unitinfo);
            // On a failed read nothing is stored, the offsets stay unchanged and false is
            // returned.
            if (result)
            {
                try
                {
                    // If any of these steps throws, the exception is only logged and result stays
                    // true, so the offsets may already have been advanced.
                    _storageSlotStatus(unitinfo,out inunitsize, out outunitsize, out unitver);                    
                    _calcOffset(ref offsetin, ref offsetout, inunitsize, outunitsize);
                    _transStatusToTDI(inunitsize, outunitsize, unitinfo);

                    // Must follow _transStatusToTDI, which stores TypeNameId, and must come before
                    // pruning, which depends on AdType.
                    _checkADType();
                    _removeUnusableTDIs();
                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex.ToString() + this.ToString() + "error in read slot info", GeLog.LogLevels.PredefinedError);
                    
                }
            }
            return result;
        }
        /// <summary>
        /// Removes detail items that do not apply: status and HCS items for AD slots, the offset
        /// item for root-slave slots, the output-action items for slots that are not compact, and
        /// the HCS item for compact ones.
        /// </summary>
        private void _removeUnusableTDIs()
        {
            if (AdType == ADTypes.ReadWrite.NONE)
            {

            }
            else
            {
                // Matches are collected first and removed in a second loop, because removing from
                // a List while a foreach runs over it throws InvalidOperationException.
                List<IText> temp_tdis = new List<IText>();
                foreach (object obj1 in TreeTextListFromAddCom)
                {
                    if (obj1 is TDI_UnitStatus || obj1 is TDI_HCS)
                    {
                        temp_tdis.Add((IText)obj1);
                    }
                }
                foreach (IText tdi1 in temp_tdis)
                {
                    TreeTextListFromAddCom.Remove(tdi1);
                }
            }

            if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE)
            {
                List<IText> temp_tdis2 = new List<IText>();
                foreach (object obj2 in TreeTextListFromAddCom)
                {
                    if (obj2 is TDI_IO_offset)
                    {
                        temp_tdis2.Add((IText)obj2);
                    }
                }
                foreach (IText tdi2 in temp_tdis2)
                {
                    TreeTextListFromAddCom.Remove(tdi2);
                }
            }

            if (!Is_SLV_IO_Compact)
            {
                List<IText> temp_tdis3 = new List<IText>();
                foreach (object obj3 in TreeTextListFromAddCom)
                {
                    if (obj3 is TDI_OutputAction || obj3 is TDI_UpCutOutputAction)
                    {
                        temp_tdis3.Add((IText)obj3);
                    }
                }
                foreach (IText tdi3 in temp_tdis3)
                {
                    TreeTextListFromAddCom.Remove(tdi3);
                }
            }
            else//SLV-IO-COMPACT
            {
                List<IText> temp_tdis4 = new List<IText>();
                foreach (object obj4 in TreeTextListFromAddCom)
                {
                    if (obj4 is TDI_HCS)
                    {
                        temp_tdis4.Add((IText)obj4);
                    }
                }
                foreach (IText tdi4 in temp_tdis4)
                {
                    TreeTextListFromAddCom.Remove(tdi4);
                }
            }            
        }
        private void _storageSlotStatus(List<object> unit_info, out int uisize,out int uosize,out int uver)
        {
            // unit_info holds the type id, a packed size byte and a version. The high nibble is
            // the input size and the low nibble the output size, each 0–15; for example 0x35 gives
            // 3 inputs and 5 outputs. The casts need the elements to be boxed ints.
            uisize = (((int)unit_info[1]) & 0xf0) >> 4;
            uosize = ((int)unit_info[1]) & 0x0f;
            uver = (int)unit_info[2];
        }
        private void _calcOffset(ref int offsetin,ref int offsetout, int uisize,int uosize)
        {

            // The incoming totals are recorded as this slot's own start before they are advanced
            // for the next slot.
            OffsetInput = offsetin;
            OffsetOutput = offsetout;
            offsetin = offsetin + uisize;
            offsetout = offsetout + uosize;            
        }
        private void _transStatusToTDI(int uisize,int uosize,List<object> unit_info)
        {
            InfoForTDI.UnitType.Content = TreeConstructType;
            InfoForTDI.SlotIndex.Content = SlotIndex;
            // A root-slave slot has no channel, so a placeholder is shown instead of a number.
            if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE)
            {
                InfoForTDI.Channel.Content = "--";
            }
            else
            {
                InfoForTDI.Channel.Content = ChannelIndex;
            }
            ResourceManager unittablename = new ResourceManager(typeof(UnitNameTable));
            string slotnostr = unit_info[0].ToString();
            // SlotValue and _checkADType unbox this object, so they can only be used after this
            // assignment has run.
            TypeNameId = unit_info[0];
            // ResourceManager.GetString returns null for a missing key, which selects the
            // localized "unknown type" label below.
            string slot_type_name = unittablename.GetString("SlotType" + slotnostr);
            if (slot_type_name != null)
            {
                InfoForTDI.PNAME.Content = slot_type_name;
            }
            else
            {
                InfoForTDI.PNAME.Content = showstr.GetString("rstr_tblock_slot_type_unknown");
            }
            InfoForTDI.PID.Content = unit_info[0].ToString();
            InfoForTDI.InOffSet.Content = OffsetInput;
            InfoForTDI.OutOffSet.Content = OffsetOutput;
            InfoForTDI.InNum.Content = uisize;
            InfoForTDI.OutNum.Content = uosize;

        }
        /// <summary>
        /// Selects the status command by construct type; the master-slave form also sends the
        /// channel. The response fields are appended to unit_info.
        /// </summary>
        private bool _readSlotStatus(List<object> unit_info)
        {
            bool result = true;
            Cmd1_23 cmd1_23 = new Cmd1_23();
            Cmd2_05 cmd2_05 = new Cmd2_05();
            Cmd3_11 cmd3_11 = new Cmd3_11();
            if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_MASTER)
            {
                result = cmd1_23._DoCmd(true, new List<object>() { SlotIndex }, unit_info);
            }
            else if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_MSLAVE)
            {
                result = cmd2_05._DoCmd(true, new List<object>() { ChannelIndex,SlotIndex }, unit_info);
            }
            else if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE)
            {
                result = cmd3_11._DoCmd(true, new List<object>() { SlotIndex }, unit_info);
            }
            else
            {
                result = false;
            }
            return result;
        }
        public int TreeDisplayLevel
        {
            // Slots always sit at depth 3 of the tree.
            get { return 3; }
        }

        public string TreeId
        {
            get
            {
                // The displayed id joins the product name, unitid and the slot index. The setter
                // changes only unitid, so the product name and index parts remain.
                string str = InfoForTDI.PNAME.Content + " (" + unitid + SlotIndex + ")";
                return str;
            }
            set
            {
                unitid = value;
                OnPropertyChanged("TreeId");
            }
        }

        public string UnitId
        {
            get
            {
                return unitid;
            }
            set
            {
                unitid = value;
                OnPropertyChanged("UnitId");
            }
        }

        private void _initTree()
        {
            // Three lists are created, but only the add-command list receives items here;
            // TreeTextList keeps them in the order rf/tunnel, add-command, others.
            TreeTextListFromRfOrTunnel = new List<IText>();
            TreeTextListFromAddCom = new List<IText>();
            TreeTextListOthers = new List<IText>();
            _defineTreeMembers();
            List<List<IText>> temp_list = new List<List<IText>>();
            temp_list.Add(TreeTextListFromRfOrTunnel);
            temp_list.Add(TreeTextListFromAddCom);
            temp_list.Add(TreeTextListOthers);
            TreeTextList = temp_list;
        }
        public void _defineTreeMembers()
        {
            TreeTextListFromAddCom.Add(new TDI_ProductName());
            TreeTextListFromAddCom.Add(new TDI_SlotNo());
            TreeTextListFromAddCom.Add(new TDI_UnitStatus());
            TreeTextListFromAddCom.Add(new TDI_HCS());
            TreeTextListFromAddCom.Add(new TDI_IO_offset());
            TreeTextListFromAddCom.Add(new TDI_IO_size());
            TreeTextListFromAddCom.Add(new TDI_InputData(this));
            TreeTextListFromAddCom.Add(new TDI_OutputData(this));
            // Each item is cast to TreeDetailItem and bound to the shared InfoForTDI, so later
            // writes to that object appear in the item.
            foreach (TreeDetailItem item in TreeTextListFromAddCom)
            {
                item._TransTDIInfo(InfoForTDI);
            }
        }

        public override string ToString()
        {
            return "SLOT";
        }
        public int ChannelIndex { get; set; }
        public int SlotIndex { get; set; }
        public int OffsetInput { get; set; }

        public int OffsetOutput { get; set; }

        private object TypeNameId;

        public int SlotValue
        {
            get
            {
                // Unboxes the type id stored by _transStatusToTDI.
                return (int)TypeNameId;
            }
        }

        private TreeDef.TreeFunctionTypes treeFunctionType = TreeDef.TreeFunctionTypes.None;

        public TreeDef.TreeFunctionTypes TreeFunctionType
        {
            get
            {
                // Unless a value has been set, the type is derived from the I/O counts: for
                // example, InNum 2 and OutNum 0 give IN, and both 0 give None. Setting None again
                // returns to this derived value.
                if (treeFunctionType == TreeDef.TreeFunctionTypes.None)
                {
                    int tempior = (int)InfoForTDI.InNum.Content;
                    int tempoor = (int)InfoForTDI.OutNum.Content;
                    if (tempior > 0 && tempoor > 0)
                    {
                        return TreeDef.TreeFunctionTypes.IN_OUT;
                    }
                    else if (tempior > 0)
                    {
                        return TreeDef.TreeFunctionTypes.IN;
                    }
                    else if (tempoor > 0)
                    {
                        return TreeDef.TreeFunctionTypes.OUT;
                    }
                    else
                    {
                        return TreeDef.TreeFunctionTypes.None;
                    }                   
                }
                else
                {
                    return treeFunctionType;
                }
            }

            set
            {
                treeFunctionType = value;
            }
        }

        public TreeDef.TreeConstructTypes TreeConstructType { get; set; }
        public List<IText> TreeTextListFromRfOrTunnel { get; set; }
        public List<IText> TreeTextListFromAddCom { get; set; }
        public List<IText> TreeTextListOthers { get; set; }


        public List<List<IText>> TreeTextList { get; set; }

        public bool _SearchLowerUnitsAndClassifyThemByInOutTypes()
        {
            // Returns true without searching.
            return true;
        }

        public string HCSString { get; set; }

        /// <summary>
        /// Reads HCS data through a temporary item bound to the shared info, covering bytes from
        /// byteindex up to byteindex + numupdateonetime (for example 0 and 8 give an end index of
        /// 8). Only on success are str and the two hold-status lists replaced, and those lists are
        /// new copies of the item's data.
        /// </summary>
        internal bool _UpdateHCSInfoInAdvancedWindow(ref string str,int byteindex,int numupdateonetime)
        {
            bool result = true;
            TDI_HCS hcs = new TDI_HCS();
            hcs._TransTDIInfo(InfoForTDI);
            hcs.ByteIndex = byteindex;
            hcs.ByteUpdateEndIndex = byteindex + numupdateonetime;
            result = hcs._Update();
            if (result)
            {
                str = hcs.Text;
                LastHoldStatus0_7 = new List<int>(hcs.LastData0_7);
                LastHoldStatus8_15 = new List<int>(hcs.LastData8_15);
            }
            return result;
        }

        public int InNum
        {
            get
            {
                return (int)InfoForTDI.InNum.Content;
            }
        }

        public int OutNum
        {
            get
            {
                return (int)InfoForTDI.OutNum.Content;
            }
        }

        public List<int> LastHoldStatus0_7 { get; set; }

        public List<int> LastHoldStatus8_15 { get; set; }

        public bool _CheckIfTreeChanged()
        {
            bool result = false;
            AddCmd ac;
            // The check command is chosen by construct type; any type that is not root-slave or
            // master is treated as master-slave and is sent the channel.
            if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE)
            {
                ac = new Cmd3_22();
            }
            else if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_MASTER)
            {
                ac = new Cmd1_47();
            }
            else
            {
                ac = new Cmd2_20();
            }
            // When the NFC link cannot be prepared, no command is sent and the method returns
            // false.
            if (ac._MakeNfcReady())
            {

                List<object> result2 = new List<object>();
                if (TreeConstructType == TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE || TreeConstructType == TreeDef.TreeConstructTypes.SLOT_MASTER)
                {
                    ac._DoCmd(true, null, result2);
                }
                else
                {
                    ac._DoCmd(true, new List<object>() { ChannelIndex }, result2);
                }
                // Closed after the command whatever the command returned; the return value of
                // _DoCmd is ignored, and the outcome rests only on whether data came back.
                ac._CloseNFC();

                if (result2.Count > 0)
                {
                    // A non-zero first value counts as a change; an empty response counts as no
                    // change.
                    var num_chkum_changed = (int)result2[0];
                    if (num_chkum_changed != 0)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        ADTypes.ReadWrite AdType { get; set; }
        /// <summary>
        /// Maps the type id to analog direction: 32 and 36–38 are read-only, 33–35 are write, and
        /// any other id is NONE. Unboxing throws if TypeNameId has not been set yet.
        /// </summary>
        public void _checkADType()
        {
            switch ((int)TypeNameId)
            {
                case 32:
                    AdType = ADTypes.ReadWrite.READONLY;
                    break;
                case 33:
                    AdType = ADTypes.ReadWrite.WRITE;
                    break;
                case 34:
                    AdType = ADTypes.ReadWrite.WRITE;
                    break;
                case 35:
                    AdType = ADTypes.ReadWrite.WRITE;
                    break;
                case 36:
                    AdType = ADTypes.ReadWrite.READONLY;
                    break;
                case 37:
                    AdType = ADTypes.ReadWrite.READONLY;
                    break;
                case 38:
                    AdType = ADTypes.ReadWrite.READONLY;
                    break;
                default:
                    AdType = ADTypes.ReadWrite.NONE;
                    break;
            }
        }
        public ADTypes.ReadWrite _GiveAdType()
        {
            return AdType;
        }

        public bool If_AD_Under_SPC
        {
            get
            {
                return if_ad_under_special_root;
            }
            set
            {
                if_ad_under_special_root = value;
            }
        }

        public bool Is_SLV_IO_Compact
        {
            get
            {
                // Type ids 69 and 70 mark the compact variant, which decides which output and HCS
                // items _removeUnusableTDIs keeps.
                if (SlotValue == 69 || SlotValue == 70)
                {
                    return true;
                }
                else
                {
                    return false;
                }       
            }
        }
        public enum MessageTypes {
            AdUnitUnderSpecialUnit,
        };

        public void _GiveMessage(MessageTypes mt)
        {
            // Forwards to the int overload, which matches the same enum values.
            _GiveMessage((int)mt);
        }

        public void _GiveMessage(int sn)
        {
            // The cursor is set to the arrow before the modal box appears; numbers with no
            // matching case show nothing.
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            switch (sn)
            {
                case ((int)MessageTypes.AdUnitUnderSpecialUnit):
                    System.Windows.MessageBox.Show(showstr.GetString("rstr_message_analog_under_special_unit"));
                    break;
                default:
                    break;
            }
        }
    }
}
