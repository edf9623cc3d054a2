/*
 * Lets a user view and edit the hold/clear/set state of a tree unit's output bytes in a modal
 * window, reading from and writing to the device through NFC commands. The constructor opens NFC
 * with Cmd1_01, reads the unit-wide mode into a combo-style property, and maps it onto four
 * mutually exclusive flags. When the mode is custom, it builds one text box per output byte from
 * the slot's stored status. Writing follows the same NFC open/close pattern. In the all-modes path
 * one mode command is sent. In custom mode every box is validated first, then the mode is switched
 * and each character is sent per bit as a hold command followed by a clear-or-set command. The
 * command class for every step is chosen by the owner unit's TreeConstructType.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using Quabelix.BasicDef;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.TreeDefinition;
using Quabelix.LanguageResource;

namespace Quabelix.MasterSlave
{
    public partial class AdvancedDetailWindow : Window, INeedToKnowAdminOrNot, ICanGiveMessageBox, IUseNameList, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so a caller can read it after the window has closed: reset to false by each
        /// constructor call and set to true by the Write button once NFC is ready, whether or not
        /// the write itself succeeded.
        /// </summary>
        public static bool InfoChanged { get; set; }
        #region INotifyPropertyChanged conn.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property; the four mode flags below call it from
        /// their setters so anything observing them is told of every assignment, even when the
        /// value is unchanged.
        /// </summary>
        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
            }
        }
        /// <summary>
        /// Backing field for ifAllClear; the four mode flags start false and are kept mutually
        /// exclusive by _refreshHCSUI and _updateUIwhenModeEach, which clear the other three
        /// whenever they set one.
        /// </summary>
        bool ifallclear = false;
        public bool ifAllClear
        {
            get { return ifallclear; }
            set
            {
                ifallclear = value;
                OnPropertyChanged("ifAllClear");
            }
        }
        bool ifallset = false;
        public bool ifAllSet
        {
            get { return ifallset; }
            set
            {
                ifallset = value;
                OnPropertyChanged("ifAllSet");
            }
        }
        bool ifallhold = false;
        public bool ifAllHold
        {
            get { return ifallhold; }
            set
            {
                ifallhold = value;
                OnPropertyChanged("ifAllHold");
            }
        }
        bool ifcustom = false;
        public bool ifCustom
        {
            get { return ifcustom; }
            set
            {
                ifcustom = value;
                OnPropertyChanged("ifCustom");
            }
        }
        #endregion
        /// <summary>
        /// Unit passed to the constructor; its TreeConstructType selects every read and write
        /// command, and it is cast to Slot, Slave, Master or IHaveChannelAndSlotIndex depending on
        /// the path taken.
        /// </summary>
        private ITakePartInTreeView ownerUnit;

        #region constructors & fundamental things

        /// <summary>
        /// Runs the whole read under a wait cursor and restores the arrow before any message, so
        /// the window is still created when the read fails and then shows a ReadError message box.
        /// </summary>
        public AdvancedDetailWindow(ITakePartInTreeView unit)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait);
            InfoChanged = false;
            InitializeComponent();
            ownerUnit = unit;  //取出写到这个窗口里的目标
            // The output-slot caption and value are hidden here and not made visible again
            // anywhere in this class.
            tblock_OutputSlot_title.Visibility = Visibility.Hidden;
            tblock_OutputSlot.Visibility = Visibility.Hidden;
            tblock_UnitName.Text = unit.TreeId;  //把传入的这个目标的名字搬进窗口标题
            // Reads the device state before the window is shown; the result only decides whether
            // the read-error message appears.
            bool ret = _checkHCS();
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            if (!ret)
                _Give_Message(MessageTypes.ReadError);
        }

        /// <summary>
        /// Opens NFC, runs the read chain, then closes NFC whether or not the read succeeded, so
        /// the connection is not left open after a failed check.
        /// </summary>
        private bool _checkHCS()
        {
            bool ret;
            Cmd1_01 cmd = new Cmd1_01();
            ret = cmd._MakeNfcReady();
            ret = _checkHCSDo(ret);
            cmd._CloseNFC();
            return ret;
        }

        /// <summary>
        /// Reads the unit-wide mode first; only when that succeeds and has set ifCustom (combo
        /// value 2) are the per-byte boxes built, so a false ret from NFC setup skips every read.
        /// </summary>
        private bool _checkHCSDo(bool ret)
        {
            if (ret)
            {
                ret = _checkHCSAll(ret);
                if (ret)
                {
                    if (ifCustom)
                        ret = _checkHCSEach(ret);
                }
                else
                    ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Selects the read command for the unit type, then runs it; if the type is unknown the
        /// command is null and ret is false, and _checkHCSAllDo skips the call.
        /// </summary>
        private bool _checkHCSAll(bool ret)
        {
            AddCmd cmd_checkall;
            ret = _prepareCmdForCheckHCSAll(ownerUnit.TreeConstructType, ret, out cmd_checkall);
            ret = _checkHCSAllDo(ret, cmd_checkall);
            return ret;
        }

        /// <summary>
        /// Dispatches the per-byte read by structure: Master and both slave types walk their OUT
        /// children, the three slot types read their own bytes, and any other type returns false.
        /// </summary>
        private bool _checkHCSEach(bool ret)
        {
            switch (ownerUnit.TreeConstructType)
            {
                case TreeDef.TreeConstructTypes.MASTER:
                    ret = _checkHCSEachMaster();
                    break;
                case TreeDef.TreeConstructTypes.ROOTSLAVE:
                    ret = _checkHCSEachSlave();
                    break;
                case TreeDef.TreeConstructTypes.MSLAVE:
                    ret = _checkHCSEachSlave();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                    ret = _checkHCSEachSlot();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MASTER:
                    ret = _checkHCSEachSlot();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    ret = _checkHCSEachSlot();
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// For a slot unit the output bytes come after the input bytes, so indexes run from InNum
        /// to InNum + OutNum - 1; for example InNum 2 and OutNum 3 gives bytes 2, 3 and 4.
        /// </summary>
        private bool _checkHCSEachSlot()
        {
            int ii = 0;
            bool tempflag = true;
            try
            {
                Slot myslot = (Slot)ownerUnit;
                int do_end_num = myslot.OutNum + myslot.InNum;
                int do_from_num = myslot.InNum;
                // Stops at the first byte whose status could not be read, so later bytes get no
                // box; a box for the failed byte has already been added, showing "ERROR".
                for (int j = do_from_num; j < do_end_num; j++)
                {
                    tempflag = _slotHCSupdate(myslot, j);
                    if (!tempflag)
                    {
                        // A cast failure, for example when the owner is not a Slot, lands in this
                        // catch and is logged with a false result.
                        DebugKits._DummyMethod();
                        break;
                    }
                }
                ii++;
            }
            catch (Exception ee)
            {
                tempflag = false;
                GeLog._LogLog(ee);
            }
            return tempflag;
        }

        /// <summary>
        /// Picks a command through _prepareCmdForCheckHCSAll and, only when one was found, runs the
        /// all-or-each status query with an empty result list that _checkDiagnoseStatusDo fills and
        /// inspects.
        /// </summary>
        private bool _checkAllOrEach(TreeDef.TreeConstructTypes tree_unit_type)
        {
            bool ret = true;
            AddCmd cmd;
            List<object> diagsta_all_or_each = new List<object>();
            ret = _prepareCmdForCheckHCSAll(tree_unit_type, ret, out cmd);
            if (ret)
                ret = _checkDiagnoseStatusDo(ret, cmd, diagsta_all_or_each);
            return ret;
        }

        /// <summary>
        /// Sends the chosen read command with a combo property as both parameter and result holder;
        /// afterwards its Prop_Value holds the unit-wide mode. Any exception, such as a failed
        /// interface cast, is logged and yields false.
        /// </summary>
        private bool _checkHCSAllDo(bool ret, AddCmd cmd_checkall)
        {
            if (ret)
            {
                try
                {
                    // Option order matters: index 0 is clear, 1 is hold and 2 is soft control,
                    // which _refreshHCSUI maps to ifAllClear, ifAllHold and ifCustom.
                    Prop_ComboBox_RF hcs_prop = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_hold_clear"), 4, 3, 6, 7)
                    {
                        Prop_Content = new PropDef_ValueType_ComboBox()
                        {
                            Options = new List<string>() 
                            { 
                                DisplayString.showstr.GetString("rstr_combo_clear"),
                                DisplayString.showstr.GetString("rstr_combo_hold"),
                                DisplayString.showstr.GetString("rstr_combo_hcssoftcontrol")
                            }
                        }
                    };
                    //在开始页面的comboBox中显示
                    switch (ownerUnit.TreeConstructType)
                    {
                        // Master, root-slave and every slot type pass only the property; the
                        // multi-slave types put the channel index first, so the parameter list
                        // order differs by type.
                        case TreeDef.TreeConstructTypes.MASTER:
                            ret = cmd_checkall._DoCmd(ret, new List<object>() { hcs_prop }, new List<object>() { hcs_prop });
                            break;
                        case TreeDef.TreeConstructTypes.ROOTSLAVE:
                            ret = cmd_checkall._DoCmd(ret, new List<object>() { hcs_prop }, new List<object>() { hcs_prop });
                            break;
                        case TreeDef.TreeConstructTypes.MSLAVE:
                            // Throws InvalidCastException if the owner does not implement
                            // IHaveChannelAndSlotIndex; the catch below turns that into a false
                            // result.
                            IHaveChannelAndSlotIndex hn = (IHaveChannelAndSlotIndex)ownerUnit;
                            ret = cmd_checkall._DoCmd(ret, new List<object>() { hn.ChannelIndex, hcs_prop }, new List<object>() { hcs_prop });
                            break;
                        case TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                            ret = cmd_checkall._DoCmd(ret, new List<object>() { hcs_prop }, new List<object>() { hcs_prop });
                            break;
                        case TreeDef.TreeConstructTypes.SLOT_MASTER:
                            ret = cmd_checkall._DoCmd(ret, new List<object>() { hcs_prop }, new List<object>() { hcs_prop });
                            break;
                        case TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                            IHaveChannelAndSlotIndex sn = (IHaveChannelAndSlotIndex)ownerUnit;
                            ret = cmd_checkall._DoCmd(ret, new List<object>() { sn.ChannelIndex, hcs_prop }, new List<object>() { hcs_prop });
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    // The flags are refreshed only after a successful command, so on failure they
                    // keep their earlier values (all false for a new window).
                    if (ret)
                        _refreshHCSUI(hcs_prop);  //更新UI界面
                }
                catch (Exception ee)
                {
                    ret = false;
                    GeLog._LogLog(ee);
                }
            }
            return ret;
        }
        /// <summary>
        /// 检查后更新UI界面
        /// </summary>
        /// <param name="hcs_prop"></param>
        private void _refreshHCSUI(Prop_ComboBox_RF hcs_prop)
        {
            // Turns the read combo value into the flags, for example a value of 1 gives ifAllHold
            // true and the other three false; any other value leaves all four unchanged.
            switch (hcs_prop.Prop_Value)
            {
                case 0:
                    ifCustom = false;
                    ifAllHold = false;
                    ifAllSet = false;
                    ifAllClear = true;
                    break;
                case 1:
                    ifCustom = false;
                    ifAllSet = false;
                    ifAllClear = false;
                    ifAllHold = true;
                    break;
                case 2:
                    ifCustom = true;
                    ifAllClear = false;
                    ifAllHold = false;
                    ifAllSet = false;
                    break;
            }
        }

        /// <summary>
        /// Passes the channel index only when the owner carries one, otherwise an empty parameter
        /// list. The first result element must be a bool: false switches the flags to custom mode,
        /// while true leaves them as they are.
        /// </summary>
        private bool _checkDiagnoseStatusDo(bool ret, AddCmd cmd, List<object> diagsta_all_or_each)
        {
            List<object> para0 = new List<object>();
            if (this.ownerUnit is IHaveChannelAndSlotIndex)
            {
                para0 = new List<object>() { ((IHaveChannelAndSlotIndex)(this.ownerUnit)).ChannelIndex };
            }
            ret = cmd._DoCmd(true, para0, diagsta_all_or_each);
            if (ret)
            {
                try
                {
                    // An empty result list or a non-bool first element throws here and is logged
                    // with a false result.
                    if ((bool)diagsta_all_or_each[0])
                    {
                    }
                    else    //有一个Slot是Each的话，就只显示Each模式
                        _updateUIwhenModeEach();
                }
                catch (Exception ee)
                {
                    GeLog._LogLog(ee);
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
        /// Forces custom mode, clearing the three all-byte flags, for the case where at least one
        /// slot is in per-byte mode.
        /// </summary>
        private void _updateUIwhenModeEach()
        {
            ifAllClear = false;
            ifAllHold = false;
            ifAllSet = false;
            ifCustom = true;
        }

        /// <summary>
        /// Maps each unit type to its command; each slot type shares the command of the unit type
        /// it sits under, and an unknown type yields a null command and false.
        /// </summary>
        private static bool _prepareCmdForCheckAllOrEach(TreeDef.TreeConstructTypes tree_unit_type, bool ret, out AddCmd cmd)
        {
            switch (tree_unit_type)
            {
                case TreeDef.TreeConstructTypes.MASTER:
                    cmd = new Cmd1_38();
                    break;
                case TreeDef.TreeConstructTypes.MSLAVE:
                    cmd = new Cmd2_14();
                    break;
                case TreeDef.TreeConstructTypes.ROOTSLAVE:
                    cmd = new Cmd3_16();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                    cmd = new Cmd3_16();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MASTER:
                    cmd = new Cmd1_38();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    cmd = new Cmd2_14();
                    break;
                default:
                    cmd = null;
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Same mapping pattern as _prepareCmdForCheckAllOrEach but with the read commands; the
        /// caller must check ret before using cmd2, since it is null on the default branch.
        /// </summary>
        private static bool _prepareCmdForCheckHCSAll(TreeDef.TreeConstructTypes tree_unit_type, bool ret, out AddCmd cmd2)
        {
            switch (tree_unit_type)
            {
                case TreeDef.TreeConstructTypes.MASTER:
                    cmd2 = new Cmd1_01();
                    break;
                case TreeDef.TreeConstructTypes.MSLAVE:
                    cmd2 = new Cmd2_01();
                    break;
                case TreeDef.TreeConstructTypes.ROOTSLAVE:
                    cmd2 = new Cmd3_01();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                    cmd2 = new Cmd3_01();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MASTER:
                    cmd2 = new Cmd1_01();
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    cmd2 = new Cmd2_01();
                    break;
                default:
                    cmd2 = null;
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Walks a Slave's children the same way _checkHCSEachSlave does. The result is whatever
        /// the last child or byte set: false from a non-OUT child can be overwritten by a later
        /// successful byte.
        /// </summary>
        private bool _checkRootSlaveDiagnoseStatus()
        {
            int ii = 0;
            bool tempflag = true;
            try
            {
                Slave rs = (Slave)ownerUnit;
                foreach (ITakePartInTreeView tiptv_rs in rs.Zhildren)
                {
                    if (tiptv_rs.TreeFunctionType == TreeDef.TreeFunctionTypes.OUT)
                    {
                        foreach (Slot _rsslot in tiptv_rs.Zhildren)
                        {
                            int do_end_num = _rsslot.OutNum;
                            for (int j = 0; j < do_end_num; j++)
                            {
                                tempflag = _slotHCSupdate(_rsslot, j);
                            }
                            ii++;
                        }
                    }
                    else
                        tempflag = false;
                }
            }
            catch (Exception ee)
            {
                tempflag = false;
                GeLog._LogLog(ee);
            }
            return tempflag;
        }

        /// <summary>
        /// Builds a box for every output byte of every Slot under each OUT child. Because tempflag
        /// is overwritten on each step, the returned value reflects only the last child or byte
        /// processed, and a non-Slot grandchild throws and is caught as false.
        /// </summary>
        private bool _checkHCSEachSlave()
        {
            int ii = 0;
            bool tempflag = true;
            try
            {
                Slave rs = (Slave)ownerUnit;
                foreach (ITakePartInTreeView tiptv_rs in rs.Zhildren)
                {
                    if (tiptv_rs.TreeFunctionType == TreeDef.TreeFunctionTypes.OUT)
                    {
                        foreach (Slot _rsslot in tiptv_rs.Zhildren)
                        {
                            int do_end_num = _rsslot.OutNum;
                            for (int j = 0; j < do_end_num; j++)
                            {
                                tempflag = _slotHCSupdate(_rsslot, j);
                            }
                            ii++;
                        }
                    }
                    else
                        tempflag = false;
                }
            }
            catch (Exception ee)
            {
                tempflag = false;
                GeLog._LogLog(ee);
            }
            return tempflag;
        }

        /// <summary>
        /// Identical traversal to _checkHCSEachSlave but casts the owner to Master, so it is only
        /// reached for the MASTER unit type.
        /// </summary>
        private bool _checkHCSEachMaster()
        {
            int ii = 0;
            bool tempflag = true;
            try
            {
                Master rs = (Master)ownerUnit;
                foreach (ITakePartInTreeView tiptv_rs in rs.Zhildren)
                {
                    if (tiptv_rs.TreeFunctionType == TreeDef.TreeFunctionTypes.OUT)
                    {
                        foreach (Slot _rsslot in tiptv_rs.Zhildren)
                        {
                            int do_end_num = _rsslot.OutNum;
                            for (int j = 0; j < do_end_num; j++)
                            {
                                tempflag = _slotHCSupdate(_rsslot, j);
                            }
                            ii++;
                        }
                    }
                    else
                        tempflag = false;
                }
            }
            catch (Exception ee)
            {
                tempflag = false;
                GeLog._LogLog(ee);
            }
            return tempflag;
        }
        /// <summary>
        /// 反映最新已经检出的Slot单位状态到窗体显示之中
        /// </summary>
        /// <param name="the_slot"></param>
        /// <param name="byte_index"></param>
        /// <returns></returns>
        private bool _slotHCSupdate(Slot the_slot, int byte_index)
        {
            // Adds one labelled text box for a single byte of the_slot to the custom panel; the
            // label joins the slot's TreeId, a localized caption and the byte index.
            var treeid = the_slot.TreeId;

            StackPanel panel = new StackPanel() { Orientation = Orientation.Vertical, HorizontalAlignment = HorizontalAlignment.Left };

            TextBlock tb = new TextBlock()
            {
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                FontSize = 12,
                Margin = new Thickness(15, 10, 0, 0),
                Text = "" + treeid + "  " + DisplayString.showstr.GetString("rstr_tblock_hcsmodify_byte") + " " + byte_index.ToString()
            };
            // The box carries its slot and byte index so a later write can rebuild bit numbers
            // from them without looking up the tree again.
            TextBoxWithInfomationOfSlot tb1 = new TextBoxWithInfomationOfSlot()
            {
                FontSize = 12,
                Width = 240,
                Margin = new Thickness(5, 5, 0, 0),
                SlotIn = the_slot,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                ByteIndex = byte_index
            };
            bool ret = true;
            // Loads the current status into OriginalText and Text before the handlers are
            // attached, so this initial assignment raises no handled TextChanged.
            ret = tb1._UpdateOriginalText();  //取出存储在Slot内部的HCS状态，转存在这个文本框内
            // Attaches edit handlers; GotFocus clears the error highlight that validation may
            // later apply.
            tb1.TextChanged += new TextChangedEventHandler(hcbTextBoxChanged);
            tb1.KeyDown += new KeyEventHandler(hcbTextBoxKeyDown);
            tb1.GotFocus += new RoutedEventHandler(hcbTextBoxMouseDown);
            panel.Children.Add(tb);
            panel.Children.Add(tb1);
            // The panel is added even when the read failed, so every requested byte appears in the
            // custom area and the write step finds it when it walks sta_HCSCustom.
            sta_HCSCustom.Children.Add(panel);
            return ret;
        }

        /// <summary>
        /// Resets the box to a white background with normal weight and style, undoing the bold
        /// italic pink marking that _checkHCSEachInputRule gives invalid input.
        /// </summary>
        private void hcbTextBoxMouseDown(object sender, RoutedEventArgs e)
        {
            TextBoxWithInfomationOfSlot tt = (TextBoxWithInfomationOfSlot)sender;
            tt.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            tt.FontWeight = FontWeights.Normal;
            tt.FontStyle = FontStyles.Normal;
        }

        /// <summary>
        /// Same reset as the focus handler above, for a mouse-button event.
        /// </summary>
        private void hcbTextBoxMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBoxWithInfomationOfSlot tt = (TextBoxWithInfomationOfSlot)sender;
            tt.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            tt.FontWeight = FontWeights.Normal;
            tt.FontStyle = FontStyles.Normal;
        }

        /// <summary>
        /// Only the Return key with text that differs from OriginalText runs the input rule; the
        /// rule's result stays local to this handler.
        /// </summary>
        private void hcbTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            int ii = 0;
            TextBoxWithInfomationOfSlot tt = (TextBoxWithInfomationOfSlot)sender;
            bool ret = true;
            if (e.Key == Key.Return)
            {
                if (tt.Text != tt.OriginalText)
                {
                    ii++;
                    ret = _checkHCSInputRule(tt);
                }
            }
        }

        /// <summary>
        /// Text is accepted only when it has exactly the same length as OriginalText and every
        /// character is H, C or S. For example, "HHCCSSHH" against an eight-character original
        /// passes, while "HHCX" or a seven-character string fails.
        /// </summary>
        private bool _checkHCSInputRule(TextBoxWithInfomationOfSlot the_textbox_within_a_slot)
        {
            bool ret = true;
            // When the original read failed, OriginalText is "ERROR", so any text of the same
            // length still fails because 'E' is not accepted.
            if (the_textbox_within_a_slot.Text.Length != the_textbox_within_a_slot.OriginalText.Length)
            {
                ret = false;
            }
            if (ret)
            {
                string _text = the_textbox_within_a_slot.Text;
                // The loop does not stop early; it only clears ret, so the result is the same as
                // stopping at the first bad character.
                for (int j = 0; j < _text.Length; j++)
                {
                    char tc = _text[j];
                    switch (tc)
                    {
                        case 'H':
                            break;
                        case 'C':
                            break;
                        case 'S':
                            break;
                        default:
                            ret = false;
                            break;
                    }
                }
            }
            return ret;
        }

        private void hcbTextBoxChanged(object sender, TextChangedEventArgs e)
        {

        }
        #endregion
        #region INeesToKnowAdminOrNot Ifs
        /// <summary>
        /// Set by the caller before ShowDialog; it decides whether the write button and edit panels
        /// are enabled and whether the title shows the mode.
        /// </summary>
        public bool IfAdminMode
        {
            get;
            set;
        }
        /// <summary>
        /// Text appended to the window title in admin mode.
        /// </summary>
        public string AdminModeString
        {
            get
            {
                if (this.IfAdminMode)
                    return "Admin Mode";
                else
                    return "User Mode";
            }
        }
        #endregion

        #region 其他Ifs
        /// <summary>
        /// Hides rather than overrides Window.ShowDialog, so this version runs only when called
        /// through an AdvancedDetailWindow reference. If the tree has changed it sets TreeChanged
        /// and closes at once without going modal.
        /// </summary>
        public void ShowDialog()
        {
            if (ownerUnit._CheckIfTreeChanged())
            {
                TreeChanged = true;
                this.Show();
                this.Close();
            }
            else
            {
                // Shrinks both name fonts when the unit name is longer than 23 characters; for
                // example a 30-character name loses 2 points on the caption and 1 on the name.
                if (tblock_UnitName.Text.Length > 23)
                {
                    this.tblock_UnitName_title.FontSize = this.tblock_UnitName_title.FontSize - 2;
                    this.tblock_UnitName.FontSize = this.tblock_UnitName.FontSize - 1;
                }
                // Editing is enabled only in admin mode; otherwise the write button and panels
                // keep whatever enabled state the markup gives them.
                if (IfAdminMode)
                {
                    Title += @" (" + AdminModeString + ")";
                    btn_Write.IsEnabled = true;
                    sta_HCSCustom.IsEnabled = true;
                    sta_HCSSetting.IsEnabled = true;
                    tblock_UnitName.FontWeight = FontWeights.ExtraBold;
                    tblock_UnitName.Foreground = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                    tblock_UnitName_title.FontWeight = FontWeights.ExtraBold;
                }
                // Calls the base modal show explicitly, since a plain ShowDialog call here would
                // recurse into this method.
                base.ShowDialog();
            }
        }

        /// <summary>
        /// Static like InfoChanged, so it stays readable after the window has closed; ShowDialog
        /// sets it to true but nothing in this class resets it.
        /// </summary>
        public static bool TreeChanged { get; set; }  //只是说树一开始就是问题树

        /// <summary>
        /// Typed wrapper that forwards to _GiveMessage by the enum's integer value.
        /// </summary>
        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }

        public void _GiveMessage(int sn)
        {
            // Restores the arrow first, since messages are raised while the read or write still
            // has the wait cursor set; unknown codes show nothing.
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            switch (sn)
            {
                case (int)MessageTypes.NotInAdminMode:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_hcswindow_noadmin"));
                    break;
                case (int)MessageTypes.SAVEOK:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_hcswindow_saveok"));
                    break;
                case (int)MessageTypes.SAVENG:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_hcswindow_saveng"));
                    break;
                case (int)MessageTypes.HCSINPUTNG:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_hcswindow_hcsinputng"));
                    break;
                case (int)MessageTypes.ReadError:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_hcswindow_read_error"));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Non-admin users get a message instead of editing; admins pass through silently.
        /// </summary>
        private void _MouseDownOnEditArea(object sender, MouseButtonEventArgs e)
        {
            if (!IfAdminMode)
                _Give_Message(MessageTypes.NotInAdminMode);
        }

        /// <summary>
        /// Returns eleven localized strings, built afresh on each get, in the fixed order listed
        /// here.
        /// </summary>
        public List<string> NameList
        {
            get
            {
                List<string> ret = new List<string>();
                ret.Add(DisplayString.showstr.GetString("rstr_title_detailadvance_maintitle"));
                ret.Add(DisplayString.showstr.GetString("rstr_title_detailadvance_wireless_module"));
                ret.Add(DisplayString.showstr.GetString("rstr_title_detailadvance_output_slot"));
                ret.Add(DisplayString.showstr.GetString("rstr_title_detailadvance_HCsetting"));
                ret.Add(DisplayString.showstr.GetString("rstr_btn_detailadvance_write"));
                ret.Add(DisplayString.showstr.GetString("rstr_btn_detailadvance_quit"));
                ret.Add(DisplayString.showstr.GetString("rstr_rb_detailadvance_allhold"));
                ret.Add(DisplayString.showstr.GetString("rstr_rb_detailadvance_allclear"));
                ret.Add(DisplayString.showstr.GetString("rstr_rb_detailadvance_allset"));
                ret.Add(DisplayString.showstr.GetString("rstr_rb_detailadvance_custom"));
                ret.Add(DisplayString.showstr.GetString("rstr_tblock_detailadvance_value"));
                return ret;
            }
        }

        /// <summary>
        /// Closes without writing; anything typed in the boxes is discarded.
        /// </summary>
        private void _btnQuitClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens NFC with Cmd1_01 around the whole write. If NFC cannot be opened, nothing is
        /// written, InfoChanged stays as it was and no message appears.
        /// </summary>
        private void btn_Write_Click(object sender, RoutedEventArgs e)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait);
            bool ret = true;
            Cmd1_01 readcmd = new Cmd1_01();
            ret = readcmd._MakeNfcReady();
            // Failure messages (HCSINPUTNG or SAVENG) are raised inside the write path, so only
            // the success message is shown here.
            if (ret)
            {
                ret = _startWriteHCS(ret);
                // Marks the information as changed even when the write returned false.
                InfoChanged = true;
                readcmd._CloseNFC();
            }
            if (ret)
                _Give_Message(MessageTypes.SAVEOK);
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
        }

        /// <summary>
        /// Chooses the write path from ifCustom: the all-byte modes send one unit-wide command,
        /// while custom mode validates every box and then writes each one.
        /// </summary>
        private bool _startWriteHCS(bool ret)
        {
            if (!ifCustom)  //如果在进行“AllHold, AllSet, AllClear”的写存
                ret = _startWriteHCSAll(ret);
            else   //在进行“自定义”的写存
            {
                List<TextBoxWithInfomationOfSlot> _wtlist = new List<TextBoxWithInfomationOfSlot>(); //存放c#的textbox类型的引用

                // Fills _wtlist with every box while checking it, so the write step below touches
                // exactly the boxes that were validated.
                ret = _checkHCSEachInputRule(ret, _wtlist);

                // A false ret from validation passes straight through: _writeSlotHCSEachChangeMode
                // skips its command and nothing is written.
                ret = _startWriteHCSEach(ret, _wtlist);
            }

            return ret;
        }

        /// <summary>
        /// Validates the boxes found one level down inside each StackPanel of sta_HCSCustom,
        /// collects each box into wtlist, and shows one HCSINPUTNG message if any box is invalid or
        /// ret arrived false.
        /// </summary>
        private bool _checkHCSEachInputRule(bool ret, List<TextBoxWithInfomationOfSlot> wtlist)
        {
            //检查写存输入
            foreach (var contents in this.sta_HCSCustom.Children)
            {
                // Each per-byte panel holds a caption TextBlock and one text box; only the box
                // type is picked out.
                if (contents is StackPanel)  //for “Slot.name + byte index”  + the textbox at the same time
                {
                    StackPanel spanel = (StackPanel)contents;
                    foreach (var conts in spanel.Children)
                    {
                        if (conts is TextBoxWithInfomationOfSlot)
                        {
                            TextBoxWithInfomationOfSlot s1 = (TextBoxWithInfomationOfSlot)conts;
                            wtlist.Add(s1);
                            // Every box is checked and, when invalid, highlighted before being
                            // combined into ret, so all bad boxes are marked at once rather than
                            // only the first.
                            bool ret1 = _checkHCSInputRule(s1);
                            if (!ret1)
                            {
                                s1.Background = new SolidColorBrush(Color.FromRgb(255, 200, 200));
                                s1.FontWeight = FontWeights.Bold;
                                s1.FontStyle = FontStyles.Italic;
                            }
                            // The order ret && ret1, with ret1 computed on the line before,
                            // ensures no box is skipped after the first failure.
                            ret = ret && ret1;
                        }
                    }
                }
            }
            if (!ret)
            {
                _Give_Message(MessageTypes.HCSINPUTNG);
            }
            return ret;
        }

        /// <summary>
        /// Switches the unit to per-byte mode first and writes the boxes only if that succeeds; a
        /// failed write raises SAVENG.
        /// </summary>
        private bool _startWriteHCSEach(bool ret, List<TextBoxWithInfomationOfSlot> wtlist)
        {
            ret = _writeSlotHCSEachChangeMode(ret);
            if (ret)
            {
                foreach (var w in wtlist)
                {
                    // ret is chained, so once one box fails every later box receives false and
                    // _WriteHCS sends nothing for it.
                    ret = w._WriteHCS(ret);
                }
                if (!ret)  //如果保存不成功，给messagebox信息
                    _Give_Message(MessageTypes.SAVENG);
            }
            return ret;
        }

        /// <summary>
        /// Sends the mode command with false, the opposite of the all-byte path, which sends true.
        /// Multi-slave types put the channel index before the flag.
        /// </summary>
        private bool _writeSlotHCSEachChangeMode(bool ret)
        {
            //全てのスロットの状態表示のモードを"Set"に変更する。
            if (ret)
            {
                AddCmd cmd_set_hcs2;
                switch (ownerUnit.TreeConstructType)
                {
                    case TreeDef.TreeConstructTypes.MASTER:
                        cmd_set_hcs2 = new Cmd1_43();
                        // The result list is null because this command returns nothing the caller
                        // needs.
                        ret = cmd_set_hcs2._DoCmd(ret, new List<object>() { false }, null);
                        break;
                    case TreeDef.TreeConstructTypes.MSLAVE:
                        cmd_set_hcs2 = new Cmd2_15();
                        int channelindex = ((IHaveChannelAndSlotIndex)(this.ownerUnit)).ChannelIndex;
                        ret = cmd_set_hcs2._DoCmd(ret, new List<object>() { channelindex, false }, null);
                        break;
                    case TreeDef.TreeConstructTypes.ROOTSLAVE:
                        cmd_set_hcs2 = new Cmd3_17();
                        ret = cmd_set_hcs2._DoCmd(ret, new List<object>() { false }, null);
                        break;
                    case TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                        cmd_set_hcs2 = new Cmd3_17();
                        ret = cmd_set_hcs2._DoCmd(ret, new List<object>() { false }, null);
                        break;
                    case TreeDef.TreeConstructTypes.SLOT_MASTER:
                        cmd_set_hcs2 = new Cmd1_43();
                        ret = cmd_set_hcs2._DoCmd(ret, new List<object>() { false }, null);
                        break;
                    case TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                        cmd_set_hcs2 = new Cmd2_15();
                        int channelindex2 = ((IHaveChannelAndSlotIndex)(this.ownerUnit)).ChannelIndex;
                        ret = cmd_set_hcs2._DoCmd(ret, new List<object>() { channelindex2, false }, null);
                        break;
                    default:
                        cmd_set_hcs2 = null;
                        ret = false;
                        break;
                }
            }
            return ret;
        }
        #region write all region
        /// <summary>
        /// Builds the property from the flags, sends the all-byte command, and raises SAVENG when
        /// either step returns false.
        /// </summary>
        private bool _startWriteHCSAll(bool ret)
        {
            Prop_ComboBox_RF hcs_prop = _preparePropForHCSWriteAll(ref ret);
            ret = _WriteHCSAllDo(ret, hcs_prop);
            if (!ret)  //如果保存不成功，给messagebox信息
                _Give_Message(MessageTypes.SAVENG);
            return ret;
        }

        /// <summary>
        /// Option order here is CLR, HOLD, SET, so hold gives 2, set 1 and clear 0. This differs
        /// from the read order, where 1 is hold and 2 is soft control.
        /// </summary>
        private Prop_ComboBox_RF _preparePropForHCSWriteAll(ref bool ret)
        {
            Prop_ComboBox_RF hcs_prop = new Prop_ComboBox_RF(DisplayString.showstr.GetString("rstr_tblock_hold_clear"), 4, 3, 6, 7)
             {
                 Prop_Content = new PropDef_ValueType_ComboBox()
                 {
                     Options = new List<string>() { "CLR", "HOLD", "SET" }
                 }
             };
            // When none of the three all-byte flags is set, ret becomes false and Prop_Value is
            // left untouched.
            if (ifAllHold)
                hcs_prop.Prop_Value = 2;
            else if (ifAllSet)
                hcs_prop.Prop_Value = 1;
            else if (ifAllClear)
                hcs_prop.Prop_Value = 0;
            else
                ret = false;
            return hcs_prop;
        }

        /// <summary>
        /// Sends the unit-wide command with the flag true, prefixing the channel index for
        /// multi-slave types; an unknown type returns false without sending anything.
        /// </summary>
        private bool _WriteHCSAllDo(bool ret, Prop_ComboBox_RF hcs_prop)
        {
            AddCmd cmd_set_hcs;
            List<object> para0 = new List<object>();
            switch (ownerUnit.TreeConstructType)
            {
                case TreeDef.TreeConstructTypes.MASTER:
                    cmd_set_hcs = new Cmd1_43();
                    para0.Add(true);
                    ret = cmd_set_hcs._DoCmd(ret, para0, null);
                    break;
                case TreeDef.TreeConstructTypes.MSLAVE:
                    cmd_set_hcs = new Cmd2_15();
                    int channelindex = ((IHaveChannelAndSlotIndex)(this.ownerUnit)).ChannelIndex;
                    para0.Add(channelindex);
                    para0.Add(true);
                    ret = cmd_set_hcs._DoCmd(ret, para0, null);
                    break;
                case TreeDef.TreeConstructTypes.ROOTSLAVE:
                    cmd_set_hcs = new Cmd3_17();
                    para0.Add(true);
                    ret = cmd_set_hcs._DoCmd(ret, para0, null);
                    break;
                case TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                    cmd_set_hcs = new Cmd3_17();
                    para0.Add(true);
                    ret = cmd_set_hcs._DoCmd(ret, para0, null);
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MASTER:
                    cmd_set_hcs = new Cmd1_43();
                    para0.Add(true);
                    ret = cmd_set_hcs._DoCmd(ret, para0, null);
                    break;
                case TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    cmd_set_hcs = new Cmd2_15();
                    int channelindex2 = ((IHaveChannelAndSlotIndex)(this.ownerUnit)).ChannelIndex;
                    para0.Add(channelindex2);
                    para0.Add(true);
                    ret = cmd_set_hcs._DoCmd(ret, para0, null);
                    break;
                default:
                    cmd_set_hcs = null;
                    ret = false;
                    break;
            }
            return ret;
        }

        #endregion
        #endregion
        #region program inner class
        /// <summary>
        /// 在Slot中所写的属性
        /// </summary>
        class TextBoxWithInfomationOfSlot : TextBox
        {
            /// <summary>
            /// The slot whose byte this box edits; both reading and writing go through it, so it
            /// must be set before _UpdateOriginalText or _WriteHCS is called.
            /// </summary>
            public Slot SlotIn
            {
                get;
                set;
            }
            public int ByteIndex
            {
                get;
                set;
            }
            /// <summary>
            /// Status read from the slot: the baseline for detecting edits and for the length rule
            /// in _checkHCSInputRule. It becomes "ERROR" after a failed read.
            /// </summary>
            public string OriginalText = "";

            /// <summary>
            /// 反映最新已经检出的Slot单位状态到窗体显示之中
            /// </summary>
            /// <returns></returns>
            public bool _UpdateOriginalText()
            {
                // Reads the formatted status of one byte and keeps only its H/C/S characters. For
                // example, from "[ HHCC SSHH]" it skips two leading characters, checks that 12 ≥ 2
                // + 10, takes "HHCC SSHH]", cuts to "HHCC SSHH", then drops the space to give
                // "HHCCSSHH".
                bool ret = true;
                String _hcs = "";
                ret = SlotIn._UpdateHCSInfoInAdvancedWindow(ref _hcs, ByteIndex, 1);
                if (ret)
                {
                    int validCount = 0;
                    String validHcsBit = "";
                    // Counts the characters before the first H, S or C; if none of these is
                    // present the count equals the length and the length check below fails.
                    foreach (char b in _hcs)
                    {
                        if (b == 'H' || b == 'S' || b == 'C')
                            break;
                        else
                            validCount++;
                    }
                    validHcsBit = "";
                    // Requires at least ten characters after the prefix (four, a space, four and a
                    // closing bracket); a shorter string leaves validHcsBit empty while ret stays
                    // true.
                    if (_hcs.Length >= validCount + "xxxx xxxx]".Length)
                    {
                        validHcsBit = _hcs.Remove(0, validCount);  //remove [C|H|S]
                        validHcsBit = validHcsBit.Remove("xxxx xxxx".Length);  //remove "X first byte"["]
                        validHcsBit = validHcsBit.Remove("xxxx".Length, 1);//remove space
                    }
                    // The text box shows the same value as the baseline, so a freshly read box
                    // never counts as edited.
                    _hcs = validHcsBit;
                    OriginalText = _hcs;
                }
                else
                {
                    // A failed read shows "ERROR", which can never pass the H/C/S rule, so a
                    // failed byte blocks a custom write until the window is reopened.
                    OriginalText = "ERROR";
                }
                this.Text = OriginalText;
                return ret;
            }

            /// <summary>
            /// Writes one character per bit position, in order, passing counti as the position
            /// inside this byte; once one bit fails, every later bit is skipped because ret is
            /// chained.
            /// </summary>
            internal bool _WriteHCS(bool ret)
            {
                if (ret)
                {
                    int counti = 0;
                    string _text = this.Text;  //"HHHHHHHH"
                    // The text must not be longer than the slot's LastHoldStatus lists, because
                    // each character indexes them by its position.
                    foreach (char tc in _text)
                    {
                        ret = _writeHCSDo(ret, tc, counti);
                        counti++;
                    }
                }
                return ret;
            }
            /// <summary>
            /// 该编码为：Slot Normal|Forced Hold Command0_15 [ HoldStatus0_7 HoldStatus8_15 ]
            /// </summary>
            /// <param name="ret"></param>
            /// <param name="chr"></param>
            /// <param name="counti"></param>
            /// <returns></returns>
            private bool _writeHCSDo(bool ret, char chr, int counti)
            {
                if (ret)
                {
                    // Uses the slot's last read status as the base, so bits outside the one masked
                    // below keep their values.
                    List<int> old_hcs0_7 = this.SlotIn.LastHoldStatus0_7;
                    List<int> old_hcs8_15 = this.SlotIn.LastHoldStatus8_15;
                    List<int> new_hcs = new List<int>();
                    List<int> new_command = new List<int>();
                    //CmdPara1 的功能就是： 点击WriteButton后，会把几步的时候的状态切换掉。所以大部分时候，不改变现在的状态。。。
                    int new_para1 = 0;
                    // Each letter produces two byte pairs: a status pair, high byte first, then
                    // low, for the hold command, and a command pair for the clear-or-set command.
                    // Any letter other than H, C or S returns false.
                    switch (chr)
                    {
                        case 'H':
                            // Clears only the bit of value 4 in the low byte, for example 14
                            // (00001110) becomes 10 (00001010); the high byte is copied unchanged.
                            int hold_hcsbyte0_7 = old_hcs0_7[counti] & Convert.ToInt32("11111011", 2);//Slot Normal & Hold Clear
                            int hold_hcsbyte8_15 = old_hcs8_15[counti];
                            new_hcs.Add(hold_hcsbyte8_15);//第低位开始。。。
                            new_hcs.Add(hold_hcsbyte0_7);
                            int new_cmdpara0_hold = Convert.ToInt32("00000000", 2);//Normal & Forced Hold commands 
                            new_command.Add(new_cmdpara0_hold);
                            new_command.Add(new_para1);
                            break;
                        case 'C':
                            // C and S both set the bit of value 4 (for example 10 becomes 14);
                            // they differ only in the first command byte, which is 0 here and 64
                            // for S.
                            int clr_hcsbyte0_7 = old_hcs0_7[counti] | Convert.ToInt32("00000100", 2);//forced set
                            int clr_hcsbyte8_15 = old_hcs8_15[counti];
                            new_hcs.Add(clr_hcsbyte8_15);//第低位开始。。。
                            new_hcs.Add(clr_hcsbyte0_7);
                            int new_cmdpara0_clr = Convert.ToInt32("00000000", 2);//Normal & Forced Hold commands
                            new_command.Add(new_cmdpara0_clr);
                            new_command.Add(new_para1);
                            break;
                        case 'S':
                            int set_hcsbyte0_7 = old_hcs0_7[counti] | Convert.ToInt32("00000100", 2);//forced set
                            int set_hcsbyte8_15 = old_hcs8_15[counti];
                            new_hcs.Add(set_hcsbyte8_15);//第低位开始。。。
                            new_hcs.Add(set_hcsbyte0_7);
                            // 01000000 in binary is 64; this is the only case whose first command
                            // byte is not zero.
                            int new_cmdpara0_set = Convert.ToInt32("01000000", 2);//"Forced Set commands" 
                            new_command.Add(new_cmdpara0_set);
                            new_command.Add(new_para1);
                            break;
                        default:
                            ret = false;
                            break;
                    }
                    if (ret)
                    {
                        int masterbyte0_15;
                        Cmd1_46 cmd1_46_set_forced;
                        // Only slot units are handled; each slot type sends its own command twice,
                        // first with the hold status pair and then with the clear-or-set pair.
                        switch (SlotIn.TreeConstructType)
                        {
                            case TreeDef.TreeConstructTypes.SLOT_MASTER:
                                cmd1_46_set_forced = new Cmd1_46();
                                // The bit number counts across the whole slot, eight bits per
                                // byte: ByteIndex 2 and counti 3 give 2 * 8 + 3 = 19.
                                masterbyte0_15 = ByteIndex * 8 + counti;
                                cmd1_46_set_forced.CheckType = Cmd1_46.CheckTypes.Hold;
                                ret = cmd1_46_set_forced._DoCmd(ret, new List<object>() { SlotIn.SlotIndex, masterbyte0_15, new_hcs[0], new_hcs[1] }, null);
                                
                                // The same command object is reused, with CheckType switched
                                // between the two sends; the second send gets the first send's
                                // ret, so a failed hold step is passed into it.
                                cmd1_46_set_forced.CheckType = Cmd1_46.CheckTypes.ClrOrSet;
                                ret = cmd1_46_set_forced._DoCmd(ret, new List<object>() { SlotIn.SlotIndex, masterbyte0_15, new_command[0], new_command[1] }, null);
                                break;
                            case TreeDef.TreeConstructTypes.SLOT_ROOTSLAVE:
                                Cmd3_21 cmd3_21_set_forced = new Cmd3_21();
                                masterbyte0_15 = ByteIndex * 8 + counti;
                                cmd3_21_set_forced.CheckType = Cmd3_21.CheckTypes.Hold;
                                ret = cmd3_21_set_forced._DoCmd(ret, new List<object>() { SlotIn.SlotIndex, masterbyte0_15, new_hcs[0], new_hcs[1] }, null);
                                
                                cmd3_21_set_forced.CheckType = Cmd3_21.CheckTypes.ClrOrSet;
                                ret = cmd3_21_set_forced._DoCmd(ret, new List<object>() { SlotIn.SlotIndex, masterbyte0_15, new_command[0], new_command[1] }, null);
                                break;
                            case TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                                Cmd2_19 cmd2_19_set_forced = new Cmd2_19();
                                masterbyte0_15 = ByteIndex * 8 + counti;
                                // The multi-slave variant places the channel index first, before
                                // the slot index.
                                int _channelIndex = SlotIn.ChannelIndex;
                                cmd2_19_set_forced.CheckType = Cmd2_19.CheckTypes.Hold;
                                ret = cmd2_19_set_forced._DoCmd(ret, new List<object>() { _channelIndex, SlotIn.SlotIndex, masterbyte0_15, new_hcs[0], new_hcs[1] }, null);
                                
                                cmd2_19_set_forced.CheckType = Cmd2_19.CheckTypes.ClrOrSet;
                                ret = cmd2_19_set_forced._DoCmd(ret, new List<object>() { _channelIndex, SlotIn.SlotIndex, masterbyte0_15, new_command[0], new_command[1] }, null);
                                break;
                            // A slot whose type is not one of the three slot types writes nothing
                            // and returns false.
                            default:
                                ret = false;
                                break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Message codes turned into integers for _GiveMessage; their order matches the cases
        /// handled there.
        /// </summary>
        public enum MessageTypes
        {
            NotInAdminMode, SAVEOK, SAVENG, HCSINPUTNG, ReadError
        }
        #endregion
    }
}
