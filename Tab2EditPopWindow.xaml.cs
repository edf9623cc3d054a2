/*
 * Shows and edits the I/O bytes of one slot, found from a byte position on a station, in a popup
 * window. _initWindow walks the slots to find the one holding position_in_byte, reads its tag,
 * data and per-bit status through the Cmd classes, and builds either digital rows (io_detail items
 * in iogrid) or analog rows (TextBoxWithNo boxes in adgrid); a slot_id from 32 to 38 selects the
 * analog form. The chosen slot is kept in mStructur and, once display succeeds, copied into the
 * *_store fields that the refresh and enforce handlers reuse. Before reading again or writing,
 * those handlers confirm the device UID still equals my_uid_store, and they close the window with
 * ReconnectedDetected set when it does not. mStructur must be built before any _checkIf* helper
 * runs, because they read its slot_id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Resources;

using Quabelix.ToolKits;
using Quabelix.MasterSlave;
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.Props;
using Quabelix.Converter;
using Quabelix.AnalogModule;
using Quabelix.LanguageResource;

namespace Quabelix
{
    /// <summary>
    /// MainWindow_Tab2_EditPopWindow.xaml 的互動邏輯
    /// </summary>
    public partial class Tab2EditPopWindow : Window, ICanGiveMessageBox, IDisposable
    {
        /// <summary>
        /// Holds everything known about the selected slot: the requested address and byte position,
        /// the station numbers, the slot number and id, the slot's first byte and byte count, its
        /// tag, its read data and its bit status.
        /// </summary>
        public class InfoStructur
        {
            /// <summary>
            /// position_in_byte is the byte being asked about; start_position is the first byte of
            /// the slot that contains it, and io_size is that slot's byte count, as filled in by
            /// Find_Selected_Slot.
            /// </summary>
            public int address, wsc, position_in_byte, real_wsc, slot_no, slot_id, start_position, io_size;
            public string my_uid;
            public string selected_tag;
            public bool io, result;
            public List<Object> slot_data;
            public List<int> bit_state;

            /// <summary>
            /// This overload leaves slot_data and bit_state null.
            /// </summary>
            public InfoStructur(int address1, int wsc1, int position_in_byte1, bool io1, int real_wsc1, string my_uid1, int slot_no1, int slot_id1, string selected_tag1, int start_position1, int io_size1, bool result1)
            {
                address = address1;
                wsc = wsc1;
                position_in_byte = position_in_byte1;
                io = io1;
                real_wsc = real_wsc1;
                my_uid = my_uid1;
                slot_no = slot_no1;
                slot_id = slot_id1;
                selected_tag = selected_tag1;
                start_position = start_position1;
                io_size = io_size1;
                result = result1;
            }

            /// <summary>
            /// This overload sets slot_data but leaves bit_state null until _saveSlotAndBit is
            /// called.
            /// </summary>
            public InfoStructur(int address, int wsc, int position_in_byte, bool io, int real_wsc, string my_uid, int slot_no, int slot_id, string selected_tag, int start_position, int io_size, bool result, List<Object> slot_data)
            {
                this.address = address;
                this.wsc = wsc;
                this.position_in_byte = position_in_byte;
                this.io = io;
                this.real_wsc = real_wsc;
                this.my_uid = my_uid;
                this.slot_no = slot_no;
                this.slot_id = slot_id;
                this.selected_tag = selected_tag;
                this.start_position = start_position;
                this.io_size = io_size;
                this.result = result;
                this.slot_data = slot_data;
            }

            /// <summary>
            /// Same as the other overloads but sets both lists at once.
            /// </summary>
            public InfoStructur(int address, int wsc, int position_in_byte, bool io, int real_wsc, string my_uid, int slot_no, int slot_id, string selected_tag, int start_position, int io_size, bool result, List<Object> slot_data, List<int> bit_state)
            {
                this.address = address;
                this.wsc = wsc;
                this.position_in_byte = position_in_byte;
                this.io = io;
                this.real_wsc = real_wsc;
                this.my_uid = my_uid;
                this.slot_no = slot_no;
                this.slot_id = slot_id;
                this.selected_tag = selected_tag;
                this.start_position = start_position;
                this.io_size = io_size;
                this.result = result;

                this.slot_data = slot_data;
                this.bit_state = bit_state;
            }

            /// <summary>
            /// Stores both lists by reference, so later edits to either list show up here too;
            /// _initWindow calls it only after bit_state has been filled.
            /// </summary>
            internal void _saveSlotAndBit(List<object> slot_data, List<int> bit_state)
            {
                this.slot_data = slot_data;
                this.bit_state = bit_state;
            }
        }

        /// <summary>
        /// Static, so one list is shared by every window of this type; io_detail has its own string
        /// list of the same name.
        /// </summary>
        public static List<int> data_in_bit = new List<int> { 0, 1 };
        public static List<int> Data_in_bit { get { return data_in_bit; } }
        /// <summary>
        /// Becomes true only in _doWriteToNFC after a write command succeeds, so an owner can check
        /// after the window closes whether anything was written.
        /// </summary>
        public bool write_flag = false;
        /// <summary>
        /// Get_Slot_Tag appends characters here and nothing in this class empties it; each
        /// io_detail row copies it into Slot_TAG.
        /// </summary>
        string full_slot_tag = ""; //存放slot tag內容
        /// <summary>
        /// Rows of the digital grid, one per slot byte; iogrid.ItemsSource points at this
        /// collection.
        /// </summary>
        ObservableCollection<io_detail> io_detail_data = new ObservableCollection<io_detail>();
        /// <summary>
        /// These *_store copies are taken in _displayWhenTrue only when display succeeds, and are
        /// what the refresh and enforce paths read and compare the UID against.
        /// </summary>
        private String my_uid_store;
        private int wsc_store, slot_no_store, real_wsc_store, io_size_store;
        private bool io_store;
        private String slot_name_store;
        /// <summary>
        /// Created with the window; its Visibility is bound in _initWindow to the arrow button, and
        /// Window_Closing closes it.
        /// </summary>
        Tab2PopupWindow color_detail_window = new Tab2PopupWindow();

        public bool windows_hide;
        /// <summary>
        /// First byte of the selected slot; it becomes the second item of the write payload when
        /// wsc_store is above 0.
        /// </summary>
        private int position_in_bytes;
        InfoStructur mStructur;
        /// <summary>
        /// ConstructorOk is cleared before anything else, so any failure during _initWindow leaves
        /// it false for the caller to check; _initWindow must run after InitializeComponent because
        /// it uses the named controls.
        /// </summary>
        public Tab2EditPopWindow(int address, int wsc, int position_in_byte, bool io, String selected_uid, int real_wsc, string my_uid)
        {
            ConstructorOk = false;
            this.InitializeComponent();

            _initWindow(address, wsc, position_in_byte, io, selected_uid, real_wsc, my_uid);

            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Runs the read sequence in a fixed order, carrying one result flag through each step so a
        /// failure makes the later steps skip or fail, then picks the analog or digital layout and
        /// fills the labels.
        /// </summary>
        private void _initWindow(int address, int wsc, int position_in_byte, bool io, string selected_uid, int real_wsc, string my_uid)
        {
            // 這方法會初始化表單窗格

            //跟另外一個介面互動
            Binding binding_myip = new Binding();
            // Two-way binding from color_detail.Content through Converter_Arrow_to_Boolean to the
            // companion window's Visibility, so the text that color_detail_Click toggles decides
            // whether that window shows.
            binding_myip.Mode = BindingMode.TwoWay;
            binding_myip.Converter = new Converter_Arrow_to_Boolean();
            binding_myip.Path = new PropertyPath("Content");
            binding_myip.Source = color_detail;
            color_detail_window.SetBinding(Window.VisibilityProperty, binding_myip);

            // Shows the selected UID passed in by the caller.
            tab_selected_id.Content = selected_uid;

            // slot_no and start_position start at 0, so Find_Selected_Slot scans from the first
            // slot and adds up slot sizes from byte 0.
            int slot_no = 0;
            int slot_id = 0;
            String selected_tag = "";
            int start_position = 0, io_size = 0;
            bool result = true;

            // Afterwards slot_no, slot_id, start_position and io_size describe the slot containing
            // position_in_byte, or result is false if a slot query failed.
            Find_Selected_Slot(wsc, position_in_byte, io, ref slot_no, ref slot_id, ref start_position, ref io_size, ref result);

            //這裡存資料
            position_in_bytes = start_position;
            // Get_Module_Tag and Get_slot_Data skip their work when result is already false, so
            // one failed step stops the reads that follow.
            result = Get_Module_Tag(wsc, ref selected_tag, result);
            List<Object> slot_data = new List<object>();
            result = Get_slot_Data(wsc, io, slot_no, result, slot_data);
            List<Object> slot_tag = new List<object>();
            // slot_tag is only used to fill full_slot_tag, which the digital rows copy.
            result = Get_Slot_Tag(wsc, real_wsc, slot_no, result, slot_tag);

            // mStructur has to exist here, before _checkIfAdUnite below, since that check reads
            // mStructur.slot_id.
            mStructur = new InfoStructur(address, wsc, position_in_byte, io,
                                            real_wsc, my_uid, slot_no, slot_id,
                                            selected_tag, start_position, io_size, result, slot_data);

            // Filled with eight status values per byte on the digital path; the analog path leaves
            // it empty.
            List<int> bit_state = new List<int>() { };
            // Analog slots (slot_id 32 to 38) get the generated text-box grid; every other slot
            // gets the bit grid.
            if (_checkIfAdUnite())
            {
                //如果是類比的部分
                iogrid.Visibility = System.Windows.Visibility.Hidden;
                adgrid.Visibility = System.Windows.Visibility.Visible;
                // The >> button that opens the companion window is hidden for analog slots.
                color_detail.Visibility = System.Windows.Visibility.Hidden; //先把>>隱藏
                atgrid.Visibility = System.Windows.Visibility.Hidden;
                // Builds the adgrid rows from mStructur.slot_data, which the constructor call
                // above already set.
                result = Get_Bit_Status_Ad(wsc, real_wsc, slot_no, io_size, result, bit_state);
            }
            else
            {
                adgrid.Visibility = System.Windows.Visibility.Hidden;
                iogrid.Visibility = System.Windows.Visibility.Visible;
                color_detail.Visibility = System.Windows.Visibility.Visible;
                atgrid.Visibility = System.Windows.Visibility.Hidden;
                // Issues one status query per slot byte and decodes eight values from each reply.
                result = Get_Bit_Status(wsc, real_wsc, slot_no, io_size, result, bit_state);
            }

            // _CloseNFC runs on a new Cmd1_01All after all reads, whether or not they succeeded.
            Cmd1_01All cmd1NotSpecify = new Cmd1_01All();
            cmd1NotSpecify._CloseNFC();

            if (result) //當之前的一切都成功時
            {
                // result is reused for the special-unit check: when it comes back true the message
                // is shown and the analog grid is hidden again.
                result = _checkifADSpc(selected_uid);
                if (result)
                {
                    _Give_Message(MessageTypes.rstr_tab2_ad_spc);
                    adgrid.Visibility = System.Windows.Visibility.Hidden;
                }
                // bit_state is attached only now, after the branch above filled it.
                mStructur._saveSlotAndBit(slot_data, bit_state);
                // _displayWhenTrue fills the labels and rows and is the only place that sets
                // ConstructorOk to true.
                result = _displayWhenTrue(mStructur);
            }
            else
                _Give_Message(MessageTypes.rstr_tab2_rer);

        }

        /// <summary>
        /// True only when the slot is analog and _checkifspcUnit returns true for the given UID
        /// text.
        /// </summary>
        private bool _checkifADSpc(string pid)
        {
            bool result = false;
            if (_checkIfAdUnite())
            {
                if (_checkifspcUnit(pid))
                    result = true;
            }

            return result;
        }

        /// <summary>
        /// Resolves a machine type from pid with identify code 0; if that gives NOTSUPPORT, it
        /// reads the identify code from the device and tries again, then returns the negation of
        /// the spc flag given by _TellStandOrSpcByMachineType.
        /// </summary>
        private bool _checkifspcUnit(string pid)
        {
            bool result = false;


            MachineTypeManager mtm = new MachineTypeManager();
            MachineStandardManager msm = new MachineStandardManager();

            MachineTypeManager.MACHINE_TYPES mt = mtm._TellMachineTypeByString(pid, 0);

            if (mt == MachineTypeManager.MACHINE_TYPES.NOTSUPPORT)
            { //first we can't identify it;
                int idencode = 00;
                // The out call overwrites the starting value, and leaves 0 when the device reads
                // fail.
                _getIdentifyCode(out idencode);
                mt = mtm._TellMachineTypeByString(pid, idencode);
            }
            bool spc;
            msm._TellStandOrSpcByMachineType(mt, out spc);


            result = !spc;

            return result;
        }

        /// <summary>
        /// Reads two single-byte values described by Prop_Text_RF objects, through Cmd1_01 when wsc
        /// is 0 or through Cmd2_01 with wsc as the first argument otherwise, and joins them high
        /// byte first.
        /// </summary>
        private void _getIdentifyCode(out int identifycode)
        {
            identifycode = 0;
            Quabelix.Props.Prop_Text_RF prop_fc_high = new Quabelix.Props.Prop_Text_RF("code2-1", 9, 4, 0, 7,
                                    Quabelix.Props.PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00);
            Quabelix.Props.Prop_Text_RF prop_fc_low = new Quabelix.Props.Prop_Text_RF("code2-2", 9, 5, 0, 7,
                                    Quabelix.Props.PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00);
            bool result1, result2;
            int wsc = this.mStructur.wsc;
            // wsc is read from mStructur, so this must run after _initWindow has built it.
            if (wsc == 0)
            {
                Cmd1_01 cmd_link = new Cmd1_01();

                result1 = cmd_link._DoCmd(true, new List<Object> { prop_fc_high }, new List<Object> { prop_fc_high });
                result2 = cmd_link._DoCmd(true, new List<Object> { prop_fc_low }, new List<Object> { prop_fc_low });
            }
            else
            {
                Cmd2_01 cmd_link = new Cmd2_01();
                result1 = cmd_link._DoCmd(true, new List<Object> { wsc, prop_fc_high }, new List<Object> { prop_fc_high });
                result2 = cmd_link._DoCmd(true, new List<Object> { wsc, prop_fc_low }, new List<Object> { prop_fc_low });
            }

            // identifycode stays 0 unless both reads succeed; & evaluates both flags.
            if (result1 & result2)
            {
                // The high value moves up one byte and the low value fills the bottom byte: high
                // 0x12 and low 0x34 give 0x1234, which is 4660.
                uint hv = ((uint)prop_fc_high.Prop_Value << 8) & 0xffffff00;
                uint lv = (uint)prop_fc_low.Prop_Value;
                uint ans = hv + lv;
                identifycode = (int)ans;
            }
        }

        private bool _checkIfAdUnite()
        {
            // Analog range is slot_id 32 through 38 inclusive; 31 and 39 fall outside it.
            return ((this.mStructur.slot_id > 31)
                && (this.mStructur.slot_id < 39));

        }
        private bool _checkIfAtUnit()
        {
            // slot_id 38 is also inside the analog range, so this case is a subset of the analog
            // one and only changes number formatting.
            return (this.mStructur.slot_id == 38);
        }
        /// <summary>
        /// Fills the header labels from mstructur, builds digital rows when needed, and on success
        /// copies the slot values into the *_store fields and binds the grid.
        /// </summary>
        bool
        _displayWhenTrue(InfoStructur mstructur)
        {
            String showname;
            ResourceManager rm = new ResourceManager(typeof(UnitNameTable));
            // Looks up a resource key built from the id, such as SlotType35 for slot_id 35;
            // GetString returns null when the key is absent, which selects the unknown-type text.
            showname = rm.GetString("SlotType" + mstructur.slot_id.ToString());
            if (showname == null)
            {
                showname = DisplayString.showstr.GetString("rstr_tblock_slot_type_unknown");
            }
            tab_slot_type.Content = showname;
            tab_slot_position.Content = mstructur.slot_no.ToString();
            // Absolute address of the slot's first byte: address 20 for position_in_byte 5 in a
            // slot starting at byte 4 gives 20 - 5 + 4 = 19. _doEnforceDig and _doADwritersavelist
            // parse this label back as the write offset.
            tab_start_offset.Content = (mstructur.address - mstructur.position_in_byte + mstructur.start_position).ToString();
            tab_wst.Content = mstructur.selected_tag;

            // wsc 0 with real_wsc 254 shows the master text, which _doWriteToNFC compares against
            // to choose its command; other wsc 0 cases show real_wsc, and positive wsc shows wsc
            // itself; a negative wsc leaves the label unchanged.
            if ((mstructur.wsc == 0) & (mstructur.real_wsc == 254))
                tab_wsc.Content = DisplayString.showstr.GetString("rstr_tab2_mst");
            else if (mstructur.wsc == 0)
                tab_wsc.Content = mstructur.real_wsc.ToString();
            else if (mstructur.wsc > 0)
                tab_wsc.Content = mstructur.wsc.ToString();
            else { }

            // Cleared first so a second call does not duplicate rows.
            io_detail_data.Clear();

            if (_checkIfAdUnite())
            {
                // Analog rows were already built by Get_Bit_Status_Ad, so the analog case is
                // treated as successful here.
                mstructur.result = true;
            }
            else
            {
                // Can set mstructur.result to false if the slot data or bit status lists are too
                // short.
                _updateDisplayWhenDig(mstructur, showname);
            }

            // The stored copies and ConstructorOk are only set after a successful build, so a
            // failed window never exposes partial slot data to refresh or enforce.
            if (mstructur.result)
            {

                //當一切沒問題時可以走到此
                //備份
                my_uid_store = mstructur.my_uid;
                real_wsc_store = mstructur.real_wsc;
                slot_name_store = showname;
                io_size_store = mstructur.io_size;
                wsc_store = mstructur.wsc;
                slot_no_store = mstructur.slot_no;
                io_store = mstructur.io;
                
                    // Bound even for analog slots, where the grid is hidden.
                    iogrid.ItemsSource = io_detail_data; 
                ConstructorOk = true;
            }

            return mstructur.result;
        }

        /// <summary>
        /// Builds one row per slot byte: row i takes slot_data[i] as its byte and bit_state entries
        /// 8*i to 8*i+7 as the statuses of bits 0 to 7, so row 2 uses entries 16 to 23.
        /// </summary>
        private void _updateDisplayWhenDig(InfoStructur mstructur, String showname)
        {
            try
            {
                int temp_count = 0;
                for (int i = 0; i < mstructur.io_size; i++)
                {
                    io_detail io_temp = new io_detail();
                    io_temp.Slot_name = showname;
                    io_temp.Slot_TAG = full_slot_tag;
                    // Each slot_data item must be a boxed byte; any other type throws here and is
                    // caught below.
                    io_temp.data2_store = (byte)mstructur.slot_data[i];
                    io_temp.data2 = (byte)mstructur.slot_data[i];
                    // data2 and data2_store are plain fields set without going through the bit
                    // setters, so nothing is flagged; this call then puts every change flag back
                    // to its unchanged state of true.
                    io_temp.reset_changed_flag();
                    io_temp.B0_status = mstructur.bit_state[temp_count];
                    io_temp.B1_status = mstructur.bit_state[temp_count + 1];
                    io_temp.B2_status = mstructur.bit_state[temp_count + 2];
                    io_temp.B3_status = mstructur.bit_state[temp_count + 3];
                    io_temp.B4_status = mstructur.bit_state[temp_count + 4];
                    io_temp.B5_status = mstructur.bit_state[temp_count + 5];
                    io_temp.B6_status = mstructur.bit_state[temp_count + 6];
                    io_temp.B7_status = mstructur.bit_state[temp_count + 7];
                    io_detail_data.Add(io_temp);
                    temp_count += 8;
                }
            }
            catch (Exception ex)
            {
                mstructur.result = false;
                GeLog._LogLog(ex);
            }
        }
        /// <summary>
        /// False until _displayWhenTrue succeeds; the window's owner can test it to decide whether
        /// to show the window.
        /// </summary>
        public bool ConstructorOk { get; set; }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rereads the slot: sets a wait cursor, runs the analog or digital refresh, closes NFC and
        /// restores the cursor, then closes the window with the static ReconnectedDetected set if a
        /// different device was found.
        /// </summary>
        private void popwin_refresh_button_Click(object sender, RoutedEventArgs e)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait);

            bool reconnected;
            // The same Cmd1_01 prepares the link inside the refresh and closes it afterwards.
            Cmd1_01 cmd_link = new Cmd1_01();
            reconnected = false;

            if (_checkIfAdUnite())
            {
                _updateAna(ref reconnected, cmd_link);
            }
            else
            {
                _updateDig(ref reconnected, cmd_link);
            }

            cmd_link._CloseNFC();

            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);

            if (reconnected)
            {
                ReconnectedDetected = true;
                Close();
            }
        }

        #region domyUpdateFunction
        /// <summary>
        /// Analog refresh: checks the device is online and has the same UID, then rebuilds all
        /// adgrid rows from freshly read slot data.
        /// </summary>
        private void _updateAna(ref Boolean reconnected, Cmd1_01 cmd_link)
        {
            //make nfc ready
            Boolean result = false;
            result = cmd_link._MakeNfcReady();

            String uidResult = "";
            result = _check_if_online();
            // get_uid returns false unless its read succeeds, in which case the UID comparison is
            // skipped.
            result = get_uid(result, ref uidResult);
            // A UID different from the one captured at open means another device is now connected;
            // reconnected is reported and nothing more is read.
            if (result && (this.my_uid_store != uidResult))
            {
                reconnected = true;
                result = false;
            }

            if (result)
            {
                // The old rows are removed before the read, so a failed read leaves the analog
                // grid empty.
                adgrid.Children.Clear();
                List<Object> slot_data = new List<object>();
                result = Get_slot_Data(wsc_store, io_store, slot_no_store, result, slot_data);
                if (result)
                {
                    // Get_Bit_Status_Ad builds rows from mStructur.slot_data, so the new data has
                    // to be stored here first; when the read fails the old data remains but
                    // Get_Bit_Status_Ad returns at once on the false result.
                    mStructur.slot_data = slot_data;
                }
                result = Get_Bit_Status_Ad(mStructur.wsc, mStructur.real_wsc,
                                            mStructur.slot_no,
                                            mStructur.io_size, result,
                                            mStructur.bit_state);
            }
        }

        /// <summary>
        /// Digital refresh: after the UID check it also asks ResetCheckModuleForTab2 whether the
        /// station was reconnected, and only then rereads the bytes and statuses and rebuilds the
        /// rows.
        /// </summary>
        private void _updateDig(ref Boolean reconnected, Cmd1_01 cmd_link)
        {
            Boolean result = false;
            result = cmd_link._MakeNfcReady();

            String uidResult = "";
            result = _check_if_online();
            result = get_uid(result, ref uidResult);
            if (result && (my_uid_store != uidResult))
            {
                reconnected = true;
                result = false;
            }

            if (result)
            {
                ResetCheckModuleForTab2 checkIfChangeReconnect = new ResetCheckModuleForTab2();
                // The call can succeed and still report reconnected through the ref argument, so
                // both are checked before reading.
                result = checkIfChangeReconnect._CheckNotReconnected(true, wsc_store, ref reconnected);
                if (result)
                {
                    if (reconnected)
                    {
                        result = false;
                    }
                }
                if (result)
                {
                        List<Object> slot_data = new List<object>();
                    // A failed read sets result false, so the bit read and the rows below are
                    // skipped.
                    result = Get_slot_Data(wsc_store, io_store, slot_no_store, result, slot_data);
                    // A fresh list is needed because diag_check_byte appends eight entries per
                    // byte.
                    List<int> bit_state = new List<int>() { };
                    result = Get_Bit_Status(wsc_store,  real_wsc_store, slot_no_store, io_size_store, result, bit_state);
                    if (result)
                    {
                        // Rows are cleared only after both reads succeed, so a failed refresh
                        // keeps the old rows on screen.
                        io_detail_data.Clear();
                        try
                        {
                            // Same layout as _updateDisplayWhenDig: byte i uses status entries 8*i
                            // to 8*i+7.
                            int temp_count = 0;
                            for (int i = 0; i < io_size_store; i++)
                            {
                                io_detail io_temp = new io_detail();
                                io_temp.Slot_name = slot_name_store;
                                io_temp.Slot_TAG = full_slot_tag;
                                io_temp.data2 = (byte)slot_data[i];
                                io_temp.data2_store = (byte)slot_data[i];
                                io_temp.B0_status = bit_state[temp_count];
                                io_temp.B1_status = bit_state[temp_count + 1];
                                io_temp.B2_status = bit_state[temp_count + 2];
                                io_temp.B3_status = bit_state[temp_count + 3];
                                io_temp.B4_status = bit_state[temp_count + 4];
                                io_temp.B5_status = bit_state[temp_count + 5];
                                io_temp.B6_status = bit_state[temp_count + 6];
                                io_temp.B7_status = bit_state[temp_count + 7];
                                io_detail_data.Add(io_temp);
                                temp_count+= 8;
                            }
                        }
                        catch (Exception ex) { GeLog._LogLog(ex); }
                            // Set again so the grid points at the collection even if it was
                            // unbound.
                            iogrid.ItemsSource = io_detail_data;
                    }
                }
            }
        }
        #endregion domyUpdateFunction

        /// <summary>
        /// Sends Cmd1_48 with a starting result of true and no data lists, and returns the
        /// command's result.
        /// </summary>
        public Boolean _check_if_online()
        {
            Cmd1_48 cmd1_48 = new Cmd1_48();
            Boolean result = true;
            result = cmd1_48._DoCmd(result, null, null);
            return result;
        }

        /// <summary>
        /// Applies the edited values to the device; when the chosen routine returns true the window
        /// sets ReconnectedDetected and closes.
        /// </summary>
        private void enforce_button_Click(object sender, RoutedEventArgs e)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Wait);

            Boolean result = false;

            if (_checkIfAdUnite())
            {
                result = _doEnforceAna();
            }
            else
            {
                result = _doEnforceDig();
            }
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            if (result)
            {
                ReconnectedDetected = true;
                Close();
            }
        }

        /// <summary>
        /// Collects every TextBoxWithNo in adgrid's panels in display order; each entry pairs the
        /// parsed value with the box's running index i, counted across all panels. Raw boxes parse
        /// as hex (for example "1F4" gives 500); the others parse as decimals.
        /// </summary>
        private bool _doEnforceAna()
        {
            Boolean result = false;
            List<List<object>> saveList = new List<List<object>>();
            int i = 0;
            bool invalidData = false;
            try
            {
                foreach (object el in this.adgrid.Children)
                {
                    if (el is Panel)
                    {
                        foreach (object elt in ((Panel)el).Children)
                        {
                            if (elt is TextBoxWithNo)
                            {
                                // A box marked WrongValue by its focus-lost check blocks the whole
                                // write; the break ends only the inner loop, but the flag already
                                // stops the write.
                                if (((TextBoxWithNo)elt).WrongValue)
                                {
                                    invalidData = true;
                                    break;
                                }

                                if (((TextBoxWithNo)elt).RawData)
                                {
                                    int Rdata = 0;
                                    try
                                    {
                                        // Hex text is limited to 0 to FFFF by ToUInt16; text that
                                        // does not parse is logged and left out of saveList.
                                        Rdata = Convert.ToUInt16(((TextBoxWithNo)elt).Text, 16);
                                        saveList.Add(new List<Object> { Rdata, i });
                                    }
                                    catch (Exception ex)
                                    {
                                        GeLog._LogLog(ex);
                                    }
                                }
                                else
                                {
                                    double Ddata = 0;
                                    try
                                    {
                                        Ddata = Convert.ToDouble(((TextBoxWithNo)elt).Text);
                                        saveList.Add(new List<Object> { Ddata, i });
                                    }
                                    catch (Exception ex)
                                    {
                                        GeLog._LogLog(ex);
                                    }
                                }
                                // i advances even when parsing failed, so each saved index still
                                // matches the box's position.
                                i++;
                            }
                        }

                    }

                }
            }
            catch (Exception ex) { GeLog._LogLog(ex); invalidData = true; }
            if (!invalidData)
            {
                // result is still false here and is passed as the starting value of
                // _doADwritersavelist's reconnected flag.
                result = _doADwritersavelist(saveList, result);
            }
            else
            {
                _Give_Message(MessageTypes.wrongValue);
            }

            return result;
        }

        /// <summary>
        /// Confirms the same device and station, builds the write header, lets
        /// AdModuleForTab2._EnforceAD work on the saved values and the header, and hands the header
        /// to _doWriteToNFC; it returns the reconnected flag, not the write result.
        /// </summary>
        private bool _doADwritersavelist(List<List<object>> savelist, Boolean reconnected)
        {
            // The label holds the address computed in _displayWhenTrue; text outside the Int16
            // range, such as 40000, throws here.
            int offset = Convert.ToInt16(tab_start_offset.Content.ToString());
            Cmd1_01All cmd_link = new Cmd1_01All();
            Boolean result = cmd_link._MakeNfcReady();

            String uidResult = "";
            result = _check_if_online();
            result = get_uid(result, ref uidResult);
            if (result && (this.my_uid_store != uidResult))
            {
                reconnected = true;
                result = false;
            }

            if (result)
            {
                ResetCheckModuleForTab2 checkIfChangeReconnect = new ResetCheckModuleForTab2();
                result = checkIfChangeReconnect._CheckNotReconnected(true, wsc_store, ref reconnected);
                if (result)
                {
                    if (reconnected)
                    {
                        result = false;
                    }
                }
                if (result)
                {
                    List<Object> data_write = new List<Object>();
                    // Header for station 0 is [offset, io_size]; for a positive station it is
                    // [wsc_store, position_in_bytes, io_size]; a negative station gets only
                    // [io_size].
                    if (wsc_store == 0)
                    {
                        data_write.Add(offset);
                    }
                    else if (wsc_store > 0)
                    {
                        data_write.Add(wsc_store);
                        data_write.Add(position_in_bytes);
                    }
                    else { }
                    data_write.Add(io_size_store);

                    bool hasOverFlow = false;
                    result = AdModuleForTab2._EnforceAD(savelist, mStructur.wsc, mStructur.slot_no, mStructur.io_size, mStructur.start_position, data_write, ref hasOverFlow);

                    // The range message is shown, and the write below still goes ahead with the
                    // result _EnforceAD returned.
                    if (hasOverFlow)
                    {
                        _Give_Message(MessageTypes.rangeOver);
                    }

                    result = _doWriteToNFC(result, data_write);
                }
            }
            cmd_link._CloseNFC();

            return reconnected;
        }

        /// <summary>
        /// Digital write: after the UID and reconnect checks it sends the header followed by each
        /// row's current byte in grid order, then closes NFC and returns the reconnected flag.
        /// </summary>
        private bool _doEnforceDig()
        {
            Boolean result = false;
            int offset = Convert.ToInt16(tab_start_offset.Content.ToString());
            Cmd1_01All cmd_link = new Cmd1_01All();
            Boolean reconnected = false;
            result = cmd_link._MakeNfcReady();

            String uidResult = "";
            result = _check_if_online();
            result = get_uid(result, ref uidResult);
            if (result && (my_uid_store != uidResult))
            {
                reconnected = true;
                result = false;
            }

            if (result)
            {
                ResetCheckModuleForTab2 checkIfChangeReconnect = new ResetCheckModuleForTab2();
                result = checkIfChangeReconnect._CheckNotReconnected(true, wsc_store, ref reconnected);
                if (result)
                {
                    if (reconnected)
                    {
                        result = false;
                    }
                }
                if (result)
                {
                    // For wsc_store 3, position_in_bytes 4, io_size_store 2 and rows 0x0F and 0xA0
                    // the payload is [3, 4, 2, 15, 160]; for station 0 it is [offset, 2, 15, 160].
                    List<Object> data_write = new List<Object>();
                    if (wsc_store == 0)
                    {
                        data_write.Add(offset);
                    }
                    else if (wsc_store > 0)
                    {
                        data_write.Add(wsc_store);
                        data_write.Add(position_in_bytes);
                    }
                    else { }
                    data_write.Add(io_size_store);
                    foreach (io_detail io_temp in io_detail_data)
                    {
                        data_write.Add(io_temp.data2);
                    }

                    result = _doWriteToNFC(result, data_write);
                }
            }
            cmd_link._CloseNFC();
            return reconnected;
        }

        /// <summary>
        /// Chooses the write command: station 0 whose label is not the master text uses Cmd3_26,
        /// station 0 showing the master text uses Cmd1_20, and a positive station uses Cmd2_23; a
        /// negative station sends nothing and keeps the incoming result.
        /// </summary>
        private bool _doWriteToNFC(Boolean result, List<Object> data_write)
        {
            if (((tab_wsc.Content.ToString() != DisplayString.showstr.GetString("rstr_tab2_mst")))
                        & (wsc_store == 0))
            {
                Cmd3_26 cmd = new Cmd3_26();
                result = cmd._DoCmd(result, data_write, null);
            }
            else if (wsc_store == 0)
            {
                Cmd1_20 cmd = new Cmd1_20();
                result = cmd._DoCmd(result, data_write, null);
            }
            else if (wsc_store > 0)
            {
                Cmd2_23 cmd = new Cmd2_23();

                result = cmd._DoCmd(result, data_write, null);
            }
            else { }

            // Both outcomes show a message; only success sets write_flag.
            if (result)
            {
                write_flag = true;
                _Give_Message(MessageTypes.rstr_tab2_wok);
            }
            else
            {
                _Give_Message(MessageTypes.rstr_tab2_wfl);
            }
            return result;
        }

        // **************
        public static Boolean ReconnectedDetected
        { get; set; }
        public Boolean dealedOnce
        { get; private set; }

        /// <summary>
        /// Logs the call, resets the cursor so the message box is not shown under the wait cursor,
        /// and shows the localized text for the code; a code without a case, such as
        /// rstr_tab2_tagerr_ex, shows nothing.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            GeLog._LogLog(this.ToString() + "  _Give_Message ");
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);

            switch (sn)
            {
                case (int)MessageTypes.rstr_tab2_rer:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_rer"));
                    break;
                case (int)MessageTypes.rstr_tab2_wok:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_wok"));
                    break;
                case (int)MessageTypes.rstr_tab2_wfl:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_wfl"));
                    break;
                case (int)MessageTypes.noadmin_enforce:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_encanadmin"));
                    break;
                case (int)MessageTypes.rstr_tab2_tagerr:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_tab2_tagerr"));
                    break;
                case (int)MessageTypes.NeedReset:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tree_reseted"));
                    break;
                case (int)MessageTypes.wrongValue:
                    // This message is fixed English text rather than a resource string.
                    MessageBox.Show("!WRONG VALUE!");
                    break;
                case (int)MessageTypes.rangeOver:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_analog_enforce_rangeover"));
                    break;
                case (int)MessageTypes.rstr_tab2_ad_spc:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_analog_under_special_unit"));
                    break;
                default:
                break;
            }
        }

        /// <summary>
        /// Typed wrapper so callers pass an enum member rather than its int value.
        /// </summary>
        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }

        /// <summary>
        /// The switch in _GiveMessage casts these same members, so only the one-to-one pairing of
        /// each member with its case matters, not the numbers.
        /// </summary>
        public enum MessageTypes
        {
            rstr_tab2_rer,
            rstr_tab2_wok,
            rstr_tab2_wfl,
            noadmin_enforce,
            rstr_tab2_tagerr,
            rstr_tab2_tagerr_ex,
            NeedReset,
            wrongValue,
            rangeOver,
            rstr_tab2_ad_spc
        }

        /// <summary>
        /// Reads four UID pieces described by Prop_Text_RF objects at indexes 0 to 3 and joins
        /// their texts in order into the trailing Prop_Text; pieces "12", "AB", "03" and "FF" give
        /// "12AB03FF".
        /// </summary>
        private bool get_uid(bool result, ref string uid)
        {
            Cmd1_01All cmd_link = new Cmd1_01All();
            List<Object> cmd_data = new List<Object>();

            for (int i = 0; i < 4; i++)
            {
                cmd_data.Add(new Prop_Text_RF("ids", 1, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }
            cmd_data.Add(new Prop_Text("ids"));
            StringBuilder sb = new StringBuilder();

            try
            {
                result = cmd_link._DoCmd(result, cmd_data, cmd_data);
                if (result)
                {
                    foreach (var i in cmd_data)
                    {
                        if (i is Prop_Text_RF)
                        {
                            Prop_Text_RF ili = (Prop_Text_RF)i;

                            sb.Append(ili.Text);
                        }
                    }

                    // The last list item is the Prop_Text added above and receives the joined
                    // text; the Prop_Text_RF filter above skips it when joining.
                    IText save = ((IText)cmd_data[cmd_data.Count - 1]);
                    save.Text = sb.ToString();
                    uid = save.Text;
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex) { GeLog._LogLog(ex); result = false; }

            return result;
        }

        /// <summary>
        /// Sends one status query per slot byte, passing a bit offset that grows by 8 (0, 8, 16 and
        /// so on), and decodes each reply into eight values; the command depends on station 0 with
        /// real_wsc 254, station 0 with another positive real_wsc, or a positive station.
        /// </summary>
        private bool Get_Bit_Status(int wsc, int real_wsc, int slot_no, int io_size, bool result, List<int> bit_state)
        {
            List<Object> temp = new List<Object>();
            int data2 = 0;

            if (wsc == 0)
            {
                if (real_wsc == 254)
                {
                    Cmd1_53 cmd_link = new Cmd1_53();
                    // The loop stops at the first failure; io_size 0 sends nothing and keeps
                    // result as passed in.
                    for (int i = 0; i < io_size; i++)
                    {
                        result = cmd_link._DoCmd(result, new List<object> { slot_no, data2 }, temp);
                        data2 += 8;
                        result = diag_check_byte(result, temp, bit_state);
                        if (!result) break;
                    }
                }
                else if (real_wsc > 0)
                {
                    Cmd3_29 cmd_link = new Cmd3_29();
                    for (int i = 0; i < io_size; i++)
                    {
                        result = cmd_link._DoCmd(result, new List<object> { slot_no, data2 }, temp);
                        data2 += 8;
                        result = diag_check_byte(result, temp, bit_state);
                        if (!result) break;
                    }
                }
                else result = false;
            }
            else if (wsc > 0)
            {
                    Cmd2_24 cmd_link = new Cmd2_24();
                    for (int i = 0; i < io_size; i++)
                    {
                        result = cmd_link._DoCmd(result, new List<object> { wsc, slot_no, data2 }, temp);
                        data2 += 8;
                        result = diag_check_byte(result, temp, bit_state);
                        if (!result) break;
                    }
                }

            else result = false;
            return result;
        }

        /// <summary>
        /// Turns the first eight reply bytes into eight status values, one per bit: each byte's
        /// upper nibble is scanned and the position (1 to 4) of its highest set bit is kept, or 0
        /// when the nibble is empty.
        /// </summary>
        private bool diag_check_byte(bool result, List<Object> diag_receive, List<int> bit_state)
        {
            if (result)
            {
                int data, data_check;

                for (int i = 0; i < 8; i++)
                {
                    try
                    {
                        data = (byte)diag_receive[i];
                        // For 0x50 the upper nibble is 0101; bits at positions 1 and 3 are set, so
                        // the value added is 3; for 0x0F the nibble is 0 and the value is 0.
                        data = (data >> 4);
                        data_check = 0;
                        for (int j = 0; j <= 3; j++)
                        {
                            if ((data & 0x01) == 0x01)
                                data_check = j+1;
                            data >>= 1;
                        }

                        bit_state.Add(data_check);
                    }
                    catch (Exception) //list out of range
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the slot's tag, choosing the command the same way as Get_Bit_Status, and on
        /// success appends every returned character to full_slot_tag.
        /// </summary>
        private bool Get_Slot_Tag(int wsc, int real_wsc, int slot_no, bool result, List<object> slot_tag)
        {
            if ((wsc == 0) & (real_wsc == 254))
            {
                Cmd1_52 cmd_link = new Cmd1_52();
                result = cmd_link._DoCmd(result, new List<object> { slot_no }, slot_tag);
            }
            else if (wsc == 0)
            {
                Cmd3_28 cmd_link = new Cmd3_28();
                result = cmd_link._DoCmd(result, new List<object> { slot_no }, slot_tag);
            }
            else if (wsc > 0)
            {
                    Cmd2_25 cmd_link = new Cmd2_25();
                result = cmd_link._DoCmd(result, new List<object> { wsc, slot_no }, slot_tag);
            }
            else result = false;
            if (result)
            {
                // Each returned item is unboxed as a char by the foreach; inserting at Length
                // appends, keeping the order of the reply.
                foreach (char ch in slot_tag)
                {
                    full_slot_tag = full_slot_tag.Insert(full_slot_tag.Length,ch.ToString());
                }
                }
            return result;
        }
        /// <summary>
        /// 取得槽格的資料
        /// </summary>
        private bool Get_slot_Data(int wsc, bool io, int slot_no, bool result, List<object> slot_data)
        {
            if (result)
            {
                Cmd1_36 cmd_link;
                if (io)
                {
                    if (wsc == 0)
                    {
                        cmd_link = new Cmd1_36();
                        result = cmd_link._DoCmd(result, new List<object> { slot_no }, slot_data);
                    }
                    else
                    {
                        Cmd2_10 cmd_link1 = new Cmd2_10();
                        result = cmd_link1._DoCmd(result, new List<object> { wsc, slot_no }, slot_data);
                    }
                }
                else
                {
                    if (wsc == 0)
                    {
                        Cmd1_37 cmd_link1 = new Cmd1_37();
                        result = cmd_link1._DoCmd(result, new List<object> { slot_no }, slot_data);
                    }
                    else
                    {
                        Cmd2_11 cmd_link1 = new Cmd2_11();
                        result = cmd_link1._DoCmd(result, new List<object> { wsc, slot_no }, slot_data);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the module tag as 15 ASCII pieces at indexes 0 to 14 and joins them into the
        /// trailing Prop_Text, prepending the station number as the first argument when wsc is not
        /// 0; a false incoming result skips everything.
        /// </summary>
        private bool Get_Module_Tag(int wsc, ref String selected_tag, bool result)
        {
            if (wsc == 0)
            {
                if (result)
                {
                    Cmd1_01All cmd1NotSpecify = new Cmd1_01All();
                    List<Object> cmd_data = new List<Object>();

                    for (int i = 0; i < 15; i++)
                    {
                        cmd_data.Add(new Prop_Text_RF("tags", 3, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.ASCII));
                    }
                    // The last item receives the joined text, so it must stay at the end of the
                    // list.
                    cmd_data.Add(new Prop_Text("TAG"));
                    StringBuilder sb = new StringBuilder();
                    try
                    {
                        result = cmd1NotSpecify._DoCmd(result, cmd_data, cmd_data);
                        if (result)
                        {
                            foreach (var i in cmd_data)
                            {
                                if (i is Prop_Text_RF)
                                {
                                    Prop_Text_RF ili = (Prop_Text_RF)i;

                                    sb.Append(ili.Text);
                                }
                            }

                            IText save = ((IText)cmd_data[cmd_data.Count - 1]);
                            save.Text = sb.ToString();
                            selected_tag = save.Text;
                        }
                        else
                        {
                            // A failed read shows the tag-error message; an exception below passes
                            // rstr_tab2_tagerr_ex, which _GiveMessage has no text for.
                            _Give_Message(MessageTypes.rstr_tab2_tagerr);
                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        GeLog._LogLog(ex); _Give_Message(MessageTypes.rstr_tab2_tagerr_ex);
                        result = false;
                    }
                }
            }
            else
            {
                if (result)
                {
                    Cmd2_01All cmd1NotSpecify = new Cmd2_01All();
                    List<Object> cmd_data = new List<Object>();

                    for (int i = 0; i < 15; i++)
                    {
                        cmd_data.Add(new Prop_Text_RF("tags", 3, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.ASCII));
                    }
                    cmd_data.Add(new Prop_Text("TAG"));
                    StringBuilder sb = new StringBuilder();
                    try
                    {
                        // The station number goes in front, so cmd_data[0] is an int; the
                        // Prop_Text_RF test below skips it, and the sink is still the last item.
                        cmd_data.Insert(0, wsc);
                        result = cmd1NotSpecify._DoCmd(result, cmd_data, cmd_data);
                        if (result)
                        {
                            foreach (var i in cmd_data)
                            {
                                if (i is Prop_Text_RF)
                                {
                                    Prop_Text_RF ili = (Prop_Text_RF)i;

                                    sb.Append(ili.Text);
                                }
                            }

                            IText save = ((IText)cmd_data[cmd_data.Count - 1]);
                            save.Text = sb.ToString();
                            selected_tag = save.Text;
                        }
                        else
                        {
                            _Give_Message(MessageTypes.rstr_tab2_tagerr);
                            result = false;
                        }
                    }
                    catch (Exception ex) { GeLog._LogLog(ex); _Give_Message(MessageTypes.rstr_tab2_tagerr_ex); result = false; }
                }
            }
            return result;
        }


        /// <summary>
        /// Walks the slots from slot_no, adding each slot's size to start_position until the total
        /// passes position_in_byte; that slot is the answer. Reply item 1 packs two sizes: the high
        /// nibble when io is true, the low nibble otherwise; item 0 is the slot id.
        /// </summary>
        private static void Find_Selected_Slot(int wsc, int position_in_byte, bool io, ref int slot_no, ref int slot_id, ref int start_position, ref int io_size, ref bool result)
        {
            while (result)
            {
                List<object> temp_data = new List<object>();
                if (wsc == 0)
                {
                    Cmd1_23 slot_Length = new Cmd1_23();
                    result = slot_Length._DoCmd(result, new List<Object> { slot_no }, temp_data);
                }
                else
                {
                    Cmd2_05 slot_Length = new Cmd2_05();
                    // The loop condition already guarantees result is true here, so passing true
                    // is the same as passing result.
                    result = slot_Length._DoCmd(true, new List<Object> { wsc, slot_no }, temp_data);
                }

                if (result)
                {
                    if (io)
                    {
                        start_position = start_position + ((int)temp_data[1] >> 4);
                    }
                    else
                    {
                        start_position = start_position + ((int)temp_data[1] & 0x0f);
                    }
                    // Example with io true and position 5: sizes 3, 2 and 4 give running totals 3,
                    // 5 and 9; only 9 exceeds 5, so slot 2 is chosen with start_position 5 and
                    // io_size 4, covering bytes 5 to 8.
                    if (start_position > position_in_byte)
                    {
                        if (io)
                        {
                            start_position = start_position - ((int)temp_data[1] >> 4);
                            io_size = (int)temp_data[1] >> 4;
                        }
                        else
                        {
                            start_position = start_position - ((int)temp_data[1] & 0x0f);
                            io_size = (int)temp_data[1] & 0x0f;
                        }

                        slot_id = (int)temp_data[0];
                        break;
                    }
                    // A slot of size 0 adds nothing and the walk moves on; the loop ends only when
                    // a slot is found or a query fails.
                    slot_no = slot_no + 1;
                }
                else
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Handles Delete and Backspace when the text has a decimal point, blocking a deletion that
        /// would remove the only digit before the point, the only digit after it, or the point
        /// itself when the digit before it is 0. Without a point every deletion is allowed.
        /// </summary>
        private bool _checkIfKeysOK(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var box = (System.Windows.Controls.TextBox)sender;
            Boolean result = true;
            String s = box.Text;
            int ind = box.CaretIndex;
            if (box.Text.Contains("."))
            {
                int ind2 = box.Text.IndexOf(".");
                // Delete removes the character at the caret: caret 0 in "5.2" or caret 2 in "1.5"
                // is blocked, as is caret on the point in "0.5".
                if (e.Key == System.Windows.Input.Key.Delete)
                {
                    if (ind == 0)
                    {
                        if (ind2 == 1)
                        {
                            result = false;
                        }
                    }
                    else if (ind == box.Text.Length - 1)
                    {
                        if (ind2 == (box.Text.Length - 2))
                        {
                            result = false;
                        }
                    }
                    else if (ind == ind2)
                    {
                        if (s[ind2 - 1] == '0')
                        {
                            result = false;
                        }
                    }
                    else { }
                }
                else //Backspace
                {
                    if (ind == 1)
                    {
                        if (ind2 == 1)
                        {
                            result = false;
                        }
                    }
                    else if (ind == (box.Text.Length))
                    {
                        if (ind2 == (box.Text.Length - 2))
                        {
                            result = false;
                        }
                    }
                    else if (ind == ind2 + 1)
                    {
                        if (s[ind2 - 1] == '0')
                        {
                            result = false;
                        }
                    }
                    else { }
                }
            }
            return result;
        }

        /// <summary>
        /// True for Backspace and Delete, the two keys _checkIfKeysOK judges.
        /// </summary>
        private bool _checkIfDelKeys(object sender, System.Windows.Input.KeyEventArgs e)
        {
            return ((e.Key == System.Windows.Input.Key.Back) || (e.Key == System.Windows.Input.Key.Delete));
        }

        /// <summary>
        /// Marking the key handled stops it from reaching the TextBox, so the keystroke is dropped.
        /// </summary>
        private void goCantInput(System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = true;
            return;
        }

        /// <summary>
        /// Decides whether a digit key may be typed: at most two digits before and after the point,
        /// no 0 typed at the very end of a value that has a point, at most two digits without a
        /// point, and no leading zero.
        /// </summary>
        private bool _checkIfAcaiulableData(object sender, System.Windows.Input.KeyEventArgs e)
        {
            bool result = true;
            var box = (System.Windows.Controls.TextBox)sender;
            String s = box.Text;
            bool _dotNumberCheckFlag = s.Contains(".");
            int ind = box.CaretIndex;
            if (_dotNumberCheckFlag)
            {
                int ind2 = s.IndexOf(".");
                try
                {
                    String ns0 = s.Remove(ind2);
                    String ns1 = s.Substring(ind2 + 1, s.Length - ind2 - 1);

                    // Caret at or before the point with two integer digits already blocks another;
                    // caret after the point with two decimals blocks a third.
                    if ((ind <= ind2) && (ns0.Length >= 2))
                    {
                        result = false;
                    }
                    else if ((ind > ind2) && (ns1.Length >= 2))
                    {
                        result = false;
                    }
                    else if (ind != ind2)
                    {
                        // With a point present, a 0 typed at the end is refused: "1." or "1.5"
                        // cannot become "1.0" or "1.50".
                        if (ind == s.Length)
                        {
                            if (e.Key == System.Windows.Input.Key.D0 || e.Key == System.Windows.Input.Key.NumPad0)
                            {
                                result = false;
                            }
                        }
                    }
                    else { }
                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex);
                }
            }
            else if (s.Length >= 2)
            {
                result = false;
            }
            else { }
            // A 0 in front of existing text is refused, and any digit after a single leading 0 is
            // refused, so "0" cannot become "05".
            if ((s.Length > 0) && (ind < 1))
            {
                if (e.Key == System.Windows.Input.Key.D0 || e.Key == System.Windows.Input.Key.NumPad0)
                {
                    result = false;
                }
            }
            else if ((ind == 1) && (s.StartsWith("0")))
            {
                result = false;
            }
            else { }
            return result;
        }

        // ************
        /// <summary>
        /// Data_in_bit means what data saved in that data
        /// </summary>
        public class io_detail : INotifyPropertyChanged
        {
            /// <summary>
            /// One byte row of the digital grid: data2 holds the editable byte, data2_store the
            /// byte as read, and the B0 to B7 properties expose its bits; the change flags start
            /// true and switch to false once an edit differs from the stored value.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged for the named property so bound grid cells refresh.
            /// </summary>
            public void OnPropertyChanged(string prop)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
                }

            }

            /// <summary>
            /// Accepts 0-9, A-F and a-f, the characters allowed in a hex byte.
            /// </summary>
            private Boolean text_check(char text_in)
            {
                Boolean result;
                if ((text_in >= '0' & text_in <= '9') || (text_in >= 'A' & text_in <= 'F') || (text_in >= 'a' & text_in <= 'f'))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }

            /// <summary>
            /// Per-row string choices "1" and "0", separate from the window's static int list of
            /// the same name.
            /// </summary>
            public List<String> data_in_bit = new List<String> { "1", "0" };
            /// <summary>
            /// Set directly when rows are built, which skips the change tracking; later edits go
            /// through B0 to B7 or data.
            /// </summary>
            public int data2;
            /// <summary>
            /// The byte as read from the device; the setters compare against it to decide whether a
            /// bit was changed.
            /// </summary>
            public int data2_store = 0;
            /// <summary>
            /// Cleared by every _nofityAll call.
            /// </summary>
            public Boolean done = false;

            public List<String> Data_in_bit { get { return data_in_bit; } }
            public String Slot_name { get; set; }
            public String Slot_TAG { get; set; }
            /// <summary>
            /// True until any bit or whole-byte edit differs from the stored byte.
            /// </summary>
            private bool dataByte = true;
            public Boolean Data_Byte
            {
                get
                {
                    return dataByte;
                }
                set
                {
                    this.dataByte = value;
                    OnPropertyChanged("Data_Byte");
                }
            }
            /// <summary>
            /// True means bit 0 has not been changed; it stays false after the bit is put back,
            /// until reset_changed_flag runs.
            /// </summary>
            private bool b0_changed = true;
            public Boolean B0_changed
            {
                get
                {
                    return this.b0_changed;
                }
                set
                {
                    this.b0_changed = value;
                    OnPropertyChanged("B0_changed");
                }
            }
            /// <summary>
            /// Public field, so writing it directly skips the PropertyChanged that the B1_changed
            /// setter raises.
            /// </summary>
            public bool b1_changed = true;
            public Boolean B1_changed
            {
                get
                {
                    return this.b1_changed;
                }
                set
                {
                    this.b1_changed = value;
                    OnPropertyChanged("B1_changed");
                }
            }
            public bool b2_changed = true;
            public Boolean B2_changed
            {
                get
                {
                    return this.b2_changed;
                }
                set
                {
                    this.b2_changed = value;
                    OnPropertyChanged("B2_changed");
                }
            }
            public bool b3_changed = true;
            public Boolean B3_changed
            {
                get
                {
                    return this.b3_changed;
                }
                set
                {
                    this.b3_changed = value;
                    OnPropertyChanged("B3_changed");
                }
            }
            public bool b4_changed = true;
            public Boolean B4_changed
            {
                get
                {
                    return this.b4_changed;
                }
                set
                {
                    this.b4_changed = value;
                    OnPropertyChanged("B4_changed");
                }
            }
            public bool b5_changed = true;
            public Boolean B5_changed
            {
                get
                {
                    return this.b5_changed;
                }
                set
                {
                    this.b5_changed = value;
                    OnPropertyChanged("B5_changed");
                }
            }
            public bool b6_changed = true;
            public Boolean B6_changed
            {
                get
                {
                    return this.b6_changed;
                }
                set
                {
                    this.b6_changed = value;
                    OnPropertyChanged("B6_changed");
                }
            }
            public bool b7_changed = true;
            public Boolean B7_changed
            {
                get
                {
                    return this.b7_changed;
                }
                set
                {
                    this.b7_changed = value;
                    OnPropertyChanged("B7_changed");
                }
            }
            private int datalen = 0;
            /// <summary>
            /// Puts every change flag back to true, raising PropertyChanged for each so the grid
            /// clears its change marks.
            /// </summary>
            public void reset_changed_flag()
            {
                Data_Byte = true;
                B0_changed = true;
                B1_changed = true;
                B2_changed = true;
                B3_changed = true;
                B4_changed = true;
                B5_changed = true;
                B6_changed = true;
                B7_changed = true;
            }
            /// <summary>
            /// Bit 0 of data2; the setter expects 0 or 1, since another value is ORed in unshifted
            /// (2 would set bit 1). Setting 1 on 0x5A gives 0x5B.
            /// </summary>
            public int B0
            {
                get
                {
                    return ((data2 & 0x01) >> 0);
                }
                set
                {
                    // The mask also clears any bits above bit 7.
                    data2 = (data2 & 0xfe) | value;
                    if (B0_changed)
                    {
                        // The flag only moves from true to false, the first time the new bit
                        // differs from the stored bit.
                        if ((((data2_store & 0x01) >> 0) != value))
                        {
                            B0_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }
            /// <summary>
            /// Bit 1: setting 0 on 0x5A gives 0x58, and because the stored bit was 1 both
            /// B1_changed and Data_Byte become false.
            /// </summary>
            public int B1
            {
                get
                {
                    return ((data2 & 0x02) >> 1);
                }
                set
                {

                    data2 = (data2 & 0xfd) | (value << 1);
                    if (B1_changed)
                    {
                        if (((data2_store & 0x02) >> 1) != value)
                        {
                            B1_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }
            /// <summary>
            /// Bit 2, same pattern with mask 0xfb and a shift of 2.
            /// </summary>
            public int B2
            {
                get
                {
                    return ((data2 & 0x04) >> 2);
                }
                set
                {

                    data2 = (data2 & 0xfb) | (value << 2);
                    if (B2_changed)
                    {
                        if (((data2_store & 0x04) >> 2) != value)
                        {
                            B2_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }
            /// <summary>
            /// Bit 3, mask 0xf7 and shift 3.
            /// </summary>
            public int B3
            {
                get
                {
                    return ((data2 & 0x08) >> 3);
                }
                set
                {

                    data2 = (data2 & 0xf7) | (value << 3);
                    if (B3_changed)
                    {
                        if (((data2_store & 0x08) >> 3) != value)
                        {
                            B3_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }
            /// <summary>
            /// Bit 4, mask 0xef and shift 4; setting 1 on 0x0F gives 0x1F.
            /// </summary>
            public int B4
            {
                get
                {
                    return ((data2 & 0x10) >> 4);
                }
                set
                {
                    data2 = (0xef & data2) | (value << 4);
                    if (B4_changed)
                    {
                        if (((data2_store & 0x10) >> 4) != value)
                        {
                            B4_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }
            /// <summary>
            /// Bit 5, mask 0xdf and shift 5.
            /// </summary>
            public int B5
            {
                get
                {
                    return ((data2 & 0x20) >> 5);
                }
                set
                {

                    data2 = (data2 & 0xdf) | (value << 5);
                    if (B5_changed)
                    {
                        if (((data2_store & 0x20) >> 5) != value)
                        {
                            B5_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }
            /// <summary>
            /// Bit 6, mask 0xbf and shift 6.
            /// </summary>
            public int B6
            {
                get
                {
                    return ((data2 & 0x40) >> 6);
                }
                set
                {

                    data2 = (value << 6) | (0xbf & data2);
                    if (B6_changed)
                    {
                        if (((data2_store & 0x40) >> 6) != value)
                        {
                            B6_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }
            /// <summary>
            /// Bit 7, mask 0x7f and shift 7; setting 1 on 0x00 gives 0x80, shown by data as "80".
            /// </summary>
            public int B7
            {
                get
                {
                    int byt = ((data2 & 0x80) >> 7);
                    return byt;
                }
                set
                {

                    data2 = (value << 7) | (0x7f & data2);
                    if (B7_changed)
                    {
                        if (((data2_store & 0x80) >> 7) != value)
                        {
                            B7_changed = false;
                            Data_Byte = false;
                        }
                    }
                    _nofityAll();
                }
            }

            /// <summary>
            /// Any bit or byte edit refreshes all eight bit columns and the hex text, since one
            /// change affects both views.
            /// </summary>
            private void _nofityAll()
            {
                OnPropertyChanged("B7");
                OnPropertyChanged("B6");
                OnPropertyChanged("B5");
                OnPropertyChanged("B4");
                OnPropertyChanged("B3");
                OnPropertyChanged("B2");
                OnPropertyChanged("B1");
                OnPropertyChanged("B0");
                OnPropertyChanged("data");

                done = false;
            }
            /// <summary>
            /// Hex text of data2 in upper case without padding: 0x0A reads as "A" and 0xA0 as "A0".
            /// </summary>
            public String data
            {
                get
                {
                    return Convert.ToString(data2, 16).ToUpper();
                }
                set
                {
                    // Only one or two hex characters are accepted; empty, longer or non-hex text
                    // leaves data2 unchanged and sends no notification.
                    if (value != "")
                    {
                        if (value.Length == 2 || value.Length == 1)
                        {
                            Boolean flag = true;
                            try
                            {
                                for (int i = 0; i <= value.Length - 1; i++)
                                {
                                    flag &= text_check(value[i]);
                                }

                            }
                            catch (Exception ex)
                            {
                                GeLog._LogLog(ex);
                            }
                            if (flag)
                            {
                                data2 = Convert.ToInt32(value, 16);
                                if (this.Data_Byte)
                                {
                                    // The stored byte's decimal text is compared with the typed
                                    // text; when they differ and Data_Byte is still true, all
                                    // eight bit flags and Data_Byte go false together.
                                    if (data2_store.ToString() != value)
                                    {
                                        B0_changed = false;
                                        B1_changed = false;
                                        B2_changed = false;
                                        B3_changed = false;
                                        B4_changed = false;
                                        B5_changed = false;
                                        B6_changed = false;
                                        B7_changed = false;
                                        Data_Byte = false;
                                    }
                                }
                                _nofityAll();
                            }
                        }
                    }
                    datalen = value.Length;
                }
            }

            /// <summary>
            /// Status values from diag_check_byte, 0 to 4, one per bit; they are only shown, never
            /// written back.
            /// </summary>
            public int b0_status = 0;
            public int b1_status = 0;
            public int b2_status = 0;
            public int b3_status = 0;
            public int b4_status = 0;
            public int b5_status = 0;
            public int b6_status = 0;
            public int b7_status = 0;
            /// <summary>
            /// b0_status 表示狀態;
            /// </summary>
            public int B0_status
            {
                get
                {
                    return this.b0_status;
                }
                set
                {
                    this.b0_status = value;
                    OnPropertyChanged("B0_status");
                }
            }
            /// <summary>
            /// The other status properties follow the same pattern, each raising PropertyChanged
            /// under its own name.
            /// </summary>
            public int B1_status
            {
                get
                {
                    return this.b1_status;
                }
                set
                {
                    this.b1_status = value;
                    OnPropertyChanged("B1_status");
                }
            }
            public int B2_status
            {
                get
                {
                    return this.b2_status;
                }
                set
                {
                    this.b2_status = value;
                    OnPropertyChanged("B2_status");
                }
            }
            public int B3_status
            {
                get
                {
                    return this.b3_status;
                }
                set
                {
                    this.b3_status = value;
                    OnPropertyChanged("B3_status");
                }
            }
            public int B4_status
            {
                get
                {
                    return this.b4_status;
                }
                set
                {
                    this.b4_status = value;
                    OnPropertyChanged("B4_status");
                }
            }
            public int B5_status
            {
                get
                {
                    return this.b5_status;
                }
                set
                {
                    this.b5_status = value;
                    OnPropertyChanged("B5_status");
                }
            }
            public int B6_status
            {
                get
                {
                    return this.b6_status;
                }
                set
                {
                    this.b6_status = value;
                    OnPropertyChanged("B6_status");
                }
            }
            public int B7_status
            {
                get
                {
                    return this.b7_status;
                }
                set
                {
                    this.b7_status = value;
                    OnPropertyChanged("B7_status");
                }
            }

        }

        /// <summary>
        /// Toggles the button text between &gt;&gt; and &lt;&lt;; the binding set up in _initWindow
        /// turns that text into the companion window's Visibility. Other text is left as it is.
        /// </summary>
        private void color_detail_Click(object sender, RoutedEventArgs e)
        {
            if (color_detail.Content.ToString() == ">>")
            {
                color_detail.Content = "<<";
            }
            else if (color_detail.Content.ToString() == "<<")
            {
                color_detail.Content = ">>";
            }
        }

        /// <summary>
        /// CanBeClose is set before Close so the companion window accepts the close and does not
        /// outlive this one.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            color_detail_window.CanBeClose = true;
            color_detail_window.Close();
        }

        private void iogrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the analog rows from mStructur.slot_data rather than from an argument, so
        /// mStructur must already hold the current data; bit_state is left as passed. Returns false
        /// at once for a false result, and on an exception after logging it, which can leave some
        /// rows already added.
        /// </summary>
        private bool Get_Bit_Status_Ad(int wsc, int real_wsc, int slot_no, int io_size, bool result, List<int> bit_state)
        {
            if (!result)
                return false;
            bool retBool = true;
            try
            {

                AdModuleForTab2 ad = new AdModuleForTab2(mStructur);
                List<object> dataAD = mStructur.slot_data;

                // Each returned line becomes one horizontal row in adgrid.
                List<List<object>> lines = ad.getAD(dataAD, wsc, slot_no, io_size, mStructur.io);

                foreach (var ind in lines)
                {
                    addSpForEachLine(ind);
                }
                retBool = true;
            }
            catch (Exception ex)
            {
                retBool = false; GeLog._LogLog(ex);
            }
            return retBool;
        }

        /// <summary>
        /// Rows get a 5-unit bottom gap; an item that is not a List&lt;Object&gt; still adds an
        /// empty row.
        /// </summary>
        private void addSpForEachLine(Object objlist)
        {
            StackPanel spl = new StackPanel();
            spl.Orientation = Orientation.Horizontal;
            spl.Margin = new Thickness(0, 0, 0, 5);
            if (objlist is List<Object>)
            {
                _addTextForEachCol(objlist, spl);
            }
            adgrid.Children.Add(spl);
        }
        /// <summary>
        /// Column type decides the control: a string becomes a label, a double an editable decimal
        /// box, an int an editable hex box; any other type is skipped. Box order here is the index
        /// order _doEnforceAna later assigns.
        /// </summary>
        private void _addTextForEachCol(Object objlist, StackPanel sp)
        {
            List<Object> objlist2 = (List<Object>)objlist;
            foreach (Object col in objlist2)
            {
                if (col is string)
                {
                    //有string
                    _addTextForEachCol_TITLE(sp, col);
                }
                else if (col is double)
                {
                    // slot_id 38 shows one decimal place; the other analog slots show two.
                    if (_checkIfAtUnit())
                        _addTextForEachCol_DATA_AT(sp, col);
                    else
                        _addTextForEachCol_DATA(sp, col);
                }
                else if (col is int)
                {
                    _addTextForEachCol_RAWDATA(sp, col);
                }
                else
                {
                    //不會進到這
                }
            }
        }

        #region display AD data region

        /// <summary>
        /// F1 format: 3.14159 shows as "3.1". The box is read-only while checkboxIfReadOnly is
        /// checked, and is checked when it loses focus.
        /// </summary>
        private void _addTextForEachCol_DATA_AT(StackPanel sp, Object col)
        {
            String s = String.Format("{0:F1}", (double)col);
            TextBoxWithNo txtbox = new TextBoxWithNo();
            txtbox.OldString = s;
            txtbox.Margin = new Thickness(10, 5, 0, 0);
            Binding binding = new Binding();
            binding.Path = new PropertyPath("IsChecked");
            binding.Mode = BindingMode.OneWay;
            binding.Source = checkboxIfReadOnly;
            txtbox.SetBinding(TextBox.IsReadOnlyProperty, binding);

            txtbox.Text = s;
            txtbox.FontSize = 22;
            txtbox.Width = 100;
            txtbox.LostFocus += new RoutedEventHandler(tbFocusLost);
            sp.Children.Add(txtbox);
        }
        /// <summary>
        /// The int constructor shows the value in hex, so 500 shows as "1F4", and marks the box as
        /// raw data.
        /// </summary>
        private void _addTextForEachCol_RAWDATA(StackPanel sp, Object col)
        {
            TextBoxWithNo txtbox = new TextBoxWithNo((int)col);
            txtbox.Margin = new Thickness(10, 5, 0, 0);
            Binding binding = new Binding();
            binding.Path = new PropertyPath("IsChecked");
            binding.Mode = BindingMode.OneWay;
            binding.Source = checkboxIfReadOnly;
            txtbox.SetBinding(TextBox.IsReadOnlyProperty, binding);

            txtbox.FontSize = 22;
            txtbox.Width = 100;
            txtbox.LostFocus += new RoutedEventHandler(tbFocusLost);
            sp.Children.Add(txtbox);
        }
        /// <summary>
        /// F format uses two decimals in the current culture, so 2.5 shows as "2.50".
        /// </summary>
        private void _addTextForEachCol_DATA(StackPanel sp, Object col)
        {
            String s = String.Format("{0:F}", (double)col);
            TextBoxWithNo txtbox = new TextBoxWithNo();
            txtbox.OldString = s;
            txtbox.Margin = new Thickness(10, 5, 0, 0);
            Binding binding = new Binding();
            binding.Path = new PropertyPath("IsChecked");
            binding.Mode = BindingMode.OneWay;
            binding.Source = checkboxIfReadOnly;
            txtbox.SetBinding(TextBox.IsReadOnlyProperty, binding);

            txtbox.Text = s;
            txtbox.FontSize = 22;
            txtbox.Width = 100;
            txtbox.LostFocus += new RoutedEventHandler(tbFocusLost);
            sp.Children.Add(txtbox);
        }
        private void tbChangeText(object sender, TextChangedEventArgs e)
        {
        }

        private static void _addTextForEachCol_TITLE(StackPanel sp, Object col)
        {
            TextBlock tb = new TextBlock();
            tb.Text = (string)col;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(10, 5, 0, 0);
            tb.FontSize = 12;
            sp.Children.Add(tb);
        }
        private void tbInputCheck(object sender, KeyEventArgs e)
        {
            var tb = ((TextBoxWithNo)sender);
        }
        /// <summary>
        /// Key filter for the analog boxes: Enter and the arrow keys pass, point keys go to
        /// _checkIfCanAddDian, Backspace and Delete to _checkIfKeysOK, digits to
        /// _checkIfAcaiulableData, and every other key, the minus key included, is dropped.
        /// </summary>
        private void _checkIfChanInputAdValue(object sender, KeyEventArgs e)
        {
            if (_checkIfFunctionKeys(sender, e))
            {
                goCanInput();
            }
            else if (_checkIfDianKeys(sender, e))
            {
                if (_checkIfCanAddDian(sender, e))
                {
                    goCanInput();
                }
                else
                {
                    goCantInput(e);
                }
            }
            else if (_checkIfDelKeys(sender, e))
            {
                if (_checkIfKeysOK(sender, e))
                {
                    goCanInput();
                }
                else
                {
                    goCantInput(e);
                }
            }
            else if (_checkIfDigKeys(sender, e))
            {
                if (_checkIfAcaiulableData(sender, e))
                {
                    goCanInput();
                }
                else
                {
                    goCantInput(e);
                }
            }
            else
            {
                goCantInput(e);
            }
        }

        private bool _checkIfDigKeys(object sender, KeyEventArgs e)
        {
            // D0 to D9 and NumPad0 to NumPad9 are contiguous ranges in the WPF Key enum, so two
            // range tests cover all digits.
            bool result = ((e.Key >= System.Windows.Input.Key.D0) && (e.Key <= System.Windows.Input.Key.D9))
                             || ((e.Key >= System.Windows.Input.Key.NumPad0) && (e.Key <= System.Windows.Input.Key.NumPad9));
            return result;
        }

        /// <summary>
        /// result here means the point is refused: caret at 0, a point already present, or caret at
        /// the end; the return inverts it, so "12" accepts a point only with the caret at 1, giving
        /// "1.2".
        /// </summary>
        private bool _checkIfCanAddDian(object sender, KeyEventArgs e)
        {
            bool result = (((TextBox)sender).CaretIndex < 1) || (((TextBox)sender).Text.Contains("."));

            String s = ((TextBox)sender).Text;
            int ind = ((TextBox)sender).CaretIndex;
            if (ind == s.Length)
            {
                if (e.Key == System.Windows.Input.Key.Decimal || e.Key == System.Windows.Input.Key.OemPeriod)
                {
                    result = true;
                }
            }
            return !result;
        }

        private bool _checkIfDianKeys(object sender, KeyEventArgs e)
        {
            return ((e.Key == System.Windows.Input.Key.Decimal) || (e.Key == System.Windows.Input.Key.OemPeriod));
        }

        private bool _checkIfFunctionKeys(object sender, KeyEventArgs e)
        {
            // In WPF Key.Return and Key.Enter have the same value, so one of the two tests is
            // enough.
            return ((e.Key == System.Windows.Input.Key.Return) || (e.Key == System.Windows.Input.Key.Enter)
                || (e.Key == System.Windows.Input.Key.Left) || (e.Key == System.Windows.Input.Key.Right));
        }
        /// <summary>
        /// Allowing a key needs no action: leaving e.Handled false lets the TextBox process it.
        /// </summary>
        private void goCanInput()
        {

        }
        /// <summary>
        /// Validates the box when focus leaves it and sets WrongValue, which _doEnforceAna reads
        /// before writing.
        /// </summary>
        private void tbFocusLost(object sender, RoutedEventArgs e)
        {
            TextBoxWithNo tb = ((TextBoxWithNo)sender);
            Boolean chngTxtToNum = false;
            if (tb.RawData)
            {
                chngTxtToNum = _doCheckDataRaw(tb, chngTxtToNum);
            }
            else
            {
                _doCheckDataNormal(tb, chngTxtToNum);
            }
        }

        /// <summary>
        /// Accepts one to four hex characters; "FFFF" passes because a hex parse to Int16 takes the
        /// full 16-bit range. Longer or unparsable text turns the box red and italic and marks it
        /// wrong.
        /// </summary>
        private static bool _doCheckDataRaw(TextBoxWithNo tb, Boolean chngTxtToNum)
        {
            int iv = 0;
            if (tb.Text.Length <= 4)
            {
                try
                {
                    iv = Convert.ToInt16(tb.Text, 16);
                    chngTxtToNum = true;
                }
                catch (Exception ex) { GeLog._LogLog(ex); }
            }
            if (!chngTxtToNum)
            {
                tb.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                tb.FontStyle = FontStyles.Italic;
                tb.WrongValue = true;
            }
            else
            {
                tb.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                tb.FontStyle = FontStyles.Normal;
                tb.WrongValue = false;
            }
            return chngTxtToNum;
        }

        /// <summary>
        /// Parses a decimal in the current culture and accepts -24 to 24 inclusive, rewriting the
        /// text to two decimals: "3.14159" becomes "3.14", while "25" or unparsable text turns the
        /// box red and italic.
        /// </summary>
        private static void _doCheckDataNormal(TextBoxWithNo tb, Boolean chngTxtToNum)
        {
            double rd = 0.0;
            try
            {
                rd = Convert.ToDouble(tb.Text);
                chngTxtToNum = true;
            }
            catch (Exception ex) { GeLog._LogLog(ex); }
            if (!chngTxtToNum)
            {
                tb.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                tb.FontStyle = FontStyles.Italic;
                tb.WrongValue = true;
            }
            else if ((rd > 24) || (rd < -24))
            {
                tb.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                tb.FontStyle = FontStyles.Italic;
                tb.WrongValue = true;
            }
            else
            {
                rd = Math.Round(rd, 2);
                tb.Text = rd.ToString("F2");
                tb.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                tb.FontStyle = FontStyles.Normal;
                tb.WrongValue = false;
            }
        }

        #endregion display AD data region

        /// <summary>
        /// TextBox that carries its validation state: RawData is true only when built from an int
        /// and chooses hex checking, WrongValue is set by the focus-lost checks, and OldString
        /// keeps the text first shown for decimal boxes.
        /// </summary>
        private class TextBoxWithNo : TextBox
        {
            public String OldString { get; set; }
            public Boolean WrongValue { get; set; }
            public Boolean IfValueChanged { get; set; }
            public Boolean RawData = false;

            public TextBoxWithNo()
            {

            }
            /// <summary>
            /// Shows data in upper-case hex and marks the box as raw, so focus-lost checks and
            /// _doEnforceAna treat it as a hex value.
            /// </summary>
            public TextBoxWithNo(int data)
            {
                String hexdata = Convert.ToString(data, 16).ToUpper();
                this.Text = hexdata;
                this.RawData = true;
            }

        }
    }
}
