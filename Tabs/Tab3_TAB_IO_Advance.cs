/*
 * Drives the advanced IO registration tab. Four member collections are added in `Collections` enum
 * order and read back by that index through typed properties. `_UpdateTunnel` checks the link and
 * reads the IO mode. Only for a master in advanced mode does it refresh the slave lists and
 * rebuild the free channel list on the window's thread. `_SaveTunnel` first sums registered slave
 * and master in/out sizes plus diagnostic points over a separate NFC session, except on
 * `CCLINKMASTER` machines, and refuses the save when a total exceeds 160. The free/registered list
 * methods move slaves and keep `ChannelText` in step.
 */
using Quabelix.DataCollections;
using Quabelix.MasterSlave;
using Quabelix.ToolKits;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Quabelix.Tabs
{
    public class Tab3_TAB_IO_Advance : TAB, Quabelix.DataCollections.ICanUpdateSaveTunnel, Quabelix.BasicDef.INeedToKnowSourceWindow
    {
        public enum Collections
        {
            IfRegi,
            SlaveInfo,
            Collectionnum,
            SlaveInfoAdvance
        }

        public override string ToString()
        {
            return "TAB3 io advance tab";
        }

        /// <summary>
        /// Highest channel number, taken from the selected `Max_Slave_Numbers` option. It is set
        /// only in `_replace_channel_do` and compared against each registered slave's channel text.
        /// </summary>
        private int maxchnl;

        // Constructor
        public Tab3_TAB_IO_Advance()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partB");
            // Starts the channel list with the argument 256. `_replace_channel_do` re-initialises
            // it with `maxchnl` after each successful slave update.
            ChannelText = new Channel(256);
        }
        public override string Collection_Name
        {
            get
            {
                return "Tab3 IO Advance";
            }
        }

        protected override void _defineMembers()
        {
            // The order of these Add calls must match the `Collections` enum (IfRegi 0, SlaveInfo
            // 1, Collectionnum 2, SlaveInfoAdvance 3), because every typed property indexes
            // `memberList` by enum value.
            memberList.Add(new Tab3_Collection_IfRegisterMode());
            memberList.Add(new Master());
            memberList.Add(new Tab3_Collection_ConnectionNums());
            memberList.Add(new Tab3_Collection_IoSetting_Advance());
        }

        public Tab3_Collection_IfRegisterMode ifregi_checkbox
        {
            get
            {
                return (Tab3_Collection_IfRegisterMode)(memberList[(int)Collections.IfRegi]);
            }
            set
            {
                memberList[(int)Collections.IfRegi] = value;
            }
        }
        public Tab3_Collection_IoSetting_Advance SlaveInfoAdvance
        {
            get
            {
                return (Tab3_Collection_IoSetting_Advance)memberList[(int)Collections.SlaveInfoAdvance];
            }
            set
            {
                memberList[(int)Collections.SlaveInfoAdvance] = value;
            }
        }
        public Tab3_Collection_ConnectionNums CollectionNum
        {
            get
            {
                return (Tab3_Collection_ConnectionNums)memberList[(int)Collections.Collectionnum];
            }
        }
        public Channel ChannelText { get; set; }

        private delegate void Updata_Channel_Handler();

        /// <summary>
        /// Does nothing when `p` is false. Otherwise `Dispatcher.Invoke` runs `_replace_channel_do`
        /// synchronously on the thread that owns `wd`, so `ChannelText` and the slave flags are
        /// changed on that thread before the update returns.
        /// </summary>
        private void _replace_channel(bool p, Window wd)
        {
            GeLog._LogLog(this.ToString() + "  _replace_channel ");
            if (p == true)
            {
                wd.Dispatcher.Invoke(new Updata_Channel_Handler(_replace_channel_do));
            }
        }
        private void _replace_channel_do()
        {
            GeLog._LogLog(this.ToString() + "  _replace_channel_do ");
            try
            {
                // Converts the text of the selected option. For example, option "32" gives
                // `maxchnl` 32. Non-numeric text throws and is caught below, before
                // `_Init_Channel` runs.
                maxchnl = Convert.ToInt16(CollectionNum.Max_Slave_Numbers.Prop_Content.Options[CollectionNum.Max_Slave_Numbers.Prop_Content.IndexNow]);
                // Rebuilds the full channel list up to `maxchnl`, then the loop removes each
                // channel already taken by a registered slave so it cannot be offered twice.
                ChannelText._Init_Channel(maxchnl);

                foreach (SlaveAdvance tmp in SlaveInfoAdvance.RegistedSlaveList)
                {
                    ChannelText._Del_Channel(tmp.ChannelPropAd.Prop_Content.Text);
                    // A registered channel above the new maximum stays registered and is only
                    // flagged. The flag is set here but never cleared.
                    if (Convert.ToInt16(tmp.ChannelPropAd.Prop_Content.Text) > maxchnl)
                    {
                        //add for channel num over max
                        tmp.Channel_Over_Num = true; 
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception ends the loop early: slaves after the failing one are neither
                // removed from the channel list nor flagged.
                GeLog._LogLog(e);
            }
        }

        // common variable
        private bool if_can_use_regi_func = false;
        /// <summary>
        /// Index into `ChannelText.Channels`. `_Free_to_Regi` and `_Insert_Dummy` treat -1 as "no
        /// channel chosen".
        /// </summary>
        private int channel_selected_ad = 0;
        /// <summary>
        /// Selected row in the free slave list; -1 means none, which `_Free_to_Regi` rejects with a
        /// message.
        /// </summary>
        private int free_selected_advance = -1;
        /// <summary>
        /// Selected row in the registered slave list; -1 means none, which `_Reg_to_Free` rejects
        /// with a message.
        /// </summary>
        private int regi_selected_advance = -1;

        // Independent Property
        public bool If_Can_Use_Regi_Func
        {
            get
            {
                return if_can_use_regi_func;
            }
            set
            {
                if_can_use_regi_func = value;
                this.OnPropertyChanged("If_Can_Use_Regi_Func");
            }
        }
        public int Channel_Selected_Ad
        {
            get
            {
                return channel_selected_ad;
            }
            set
            {
                channel_selected_ad = value;
                this.OnPropertyChanged("Channel_Selected_Ad");
            }
        }
        // About Update and save tunnel
        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {
            // After a good read, registration is re-enabled or disabled from the freshly read
            // checkbox value and the current online flag.
            GeLog._LogLog(this.ToString() + "  _eachtab_do_when_updatefinished_ok_rf ");
            //check if online
            _check_if_can_regist();
            _make_this_tab_can_write_after_rf_read();
        }

        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {
            //nothing
        }

        /// <summary>
        /// After a successful write, registration is turned off. A master gets a different message
        /// depending on whether it is online, and a slave gets a third message.
        /// </summary>
        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
            GeLog._LogLog(this.ToString() + "  _eachtab_do_when_savefinished_ok_rf ");
            //make master/slave channnel selection disabled
            this.If_Can_Use_Regi_Func = false;
            if (If_Master_Common == true)
            {
                //set message
                if (If_online_common == true)
                {
                    progressbar._Show_Message(LanguageResource.DisplayString.showstr.GetString("rstr_message_mode_changed_plz_reset"));
                }
                else
                {
                    progressbar._Show_Message(LanguageResource.DisplayString.showstr.GetString("rstr_message_mode_changed_next_reset_ok"));
                }
            }
            else
            {
                progressbar._Show_Message(LanguageResource.DisplayString.showstr.GetString("rstr_message_slv_mode_changed_reset_or_next_ok"));
            }
            // The first register-mode checkbox is also disabled, in addition to
            // `If_Can_Use_Regi_Func` being cleared.
            ifregi_checkbox.CheckBox_List[0].Prop_Content.IsEnabled = false;
        }

        protected override void _eachtab_do_when_savefinished_ng_rf()
        {
            //nothing
        }

       public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _Update_Tunnel_Data ");
            //is online ?
            ret = _check_if_online();
            if (ret == true)
            {
                byte mode = 0;

                //will set Advance flag if read ok
                mode = _check_if_advance(ref ret);
                if (ret == true)
                {
                    // Mode 0x01 succeeds with nothing loaded. Mode 0x02 loads slave data only for
                    // a master in advanced mode, and otherwise still returns true. Any other mode
                    // makes the update fail.
                    switch (mode)
                    {
                        case 0x01:
                            break;
                        case 0x02:
                            if ((If_Master_Common == true) && (If_Advence_Common==true))
                            {
                                //for progress bar
                                SlaveInfoAdvance._Init_Progress_Bar(progressbar, pb_password);
                                //for unitid
                                SlaveInfoAdvance.UnitId = Product_Num_Common;
                                SlaveInfoAdvance._TransWindowSource(windowSource);
                                //update
                                ret = SlaveInfoAdvance._UpdateTunnel(ret);
                                _set_or_clr_if_online(ret);
                                //replace channel
                                _replace_channel(ret, this.windowSource);
                            }
                            break;
                        default:
                            ret = false;
                            break;
                    }
                }
                else
                {
                    If_Advence_Common = false;
                    ret = true;
                }

            }
            else
            {
                // When offline, the title shows entry 7 of the NFC error table in yellow, and the
                // false from the online check is returned.
                progressbar._Update_Title(DataAdapter.DataAdapter_NFC.Error_Infomation[7], Color.FromRgb(255, 255, 0));
            }
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _Save_Tunnel_Data ");
            // Only non-`CCLINKMASTER` machines run the IO total check. If it fails,
            // `SlaveInfoAdvance` is not written and false is returned.
            if (machine_type != MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                ret = _checkIfInOutBytesOver(ret);
            }
            if (ret == true)
            {
                SlaveInfoAdvance._Init_Progress_Bar(progressbar, pb_password);
                ret = SlaveInfoAdvance._SaveTunnel(ret);
            }

            return ret;
        }

        /// <summary>
        /// Public wrapper that returns the base online check result unchanged.
        /// </summary>
        public bool _check_if_online_advance()
        {
            bool ret = false;
            ret = _check_if_online();

            return ret;
        }

        // misc
        public void _check_if_can_regist()
        {
            GeLog._LogLog(this.ToString() + "  _check_if_can_regist " );
            //if if regist enable data == 0x01 and tunnel indicate online
            if ((ifregi_checkbox.CheckBox_List[0].Prop_Value == 0x01) && (If_online_common == true))
            {
                If_Can_Use_Regi_Func = true;
            }
            else
            {
                If_Can_Use_Regi_Func = false;
            }
        }
        // check connection ------------------------------------
        private byte _check_if_advance(ref bool ret)
        {
            byte sta = 0x00;

            // `_UpdateIoMode` returns the raw mode and sets `ret`. On failure, or for modes other
            // than 0x01/0x02, `If_Advence_Common` keeps its previous value.
            sta = SlaveInfoAdvance._UpdateIoMode(ref ret);
            if (ret == true)
            {
                switch (sta)
                {
                    case 0x01:
                        If_Advence_Common = false;
                        break;
                    case 0x02:
                        If_Advence_Common = true;
                        break;
                    default:
                        break;
                }
            }

            return sta;
        }

        private bool _checkIfInOutBytesOver(bool ret)
        {
            if (ret == true)
            {
                Quabelix.AddCommand.Cmd1_01 _readtunnel;
                _readtunnel = new Quabelix.AddCommand.Cmd1_01();
                // The `ret` result of the open overwrites the incoming one. `_CloseNFC` still runs
                // even when opening failed.
                ret = _readtunnel._MakeNfcReady();
                ret = _checkIfInOutBytesOverDo(ret);
                _readtunnel._CloseNFC();
            }
            return ret;
        }

        private bool _checkIfInOutBytesOverDo(bool ret)
        {
            if (ret == true)
            {
                int slv_in;
                int slv_out;
                // Each step receives the previous `ret`. The slave sums are computed regardless,
                // but `_judgeIfIOOVer` acts only if every step succeeded.
                ret = _calcSlvInOut(ret, out slv_in, out slv_out);

                int mst_in = 0;
                int mst_out = 0;
                int diagsta = 0;
                ret = _calcMstInOut(ret, ref mst_in, ref mst_out);
                ret = _clacDiag(ret, ref diagsta);

                // Diagnostic points count only against the input side. For example, master in 32
                // plus diag 10 gives 42, and the slave inputs are added to that.
                int mst_in_all = mst_in + diagsta;
                ret = _judgeIfIOOVer(ret, mst_in, mst_out, diagsta, mst_in_all, slv_in, slv_out);
            }
            return ret;
        }

        /// <summary>
        /// Sums `InputSizeAd` and then `OutputSizeAd` over every registered slave. On an exception
        /// `ret` becomes false, and whatever was summed so far is left in the out parameters.
        /// </summary>
        private bool _calcSlvInOut(bool ret, out int slv_in, out int slv_out)
        {
            slv_in = 0;
            slv_out = 0;
            try
            {
                foreach (SlaveAdvance tmp in SlaveInfoAdvance.RegistedSlaveList)
                {
                    slv_in = slv_in + tmp.InputSizeAd;
                }
                foreach (SlaveAdvance tmp in SlaveInfoAdvance.RegistedSlaveList)
                {
                    slv_out = slv_out + tmp.OutputSizeAd;
                }
            }
            catch (Exception e)
            {
                ret = false;
                GeLog._LogLog(e);
            }
            return ret;
        }

        private static bool _calcMstInOut(bool ret, ref int mst_in, ref int mst_out)
        {
            if (ret == true)
            {
                Quabelix.AddCommand.Cmd1_01 _readtunnel;
                Quabelix.Props.Prop_Text_RF _input;
                Quabelix.Props.Prop_Text_RF _output;
                _readtunnel = new Quabelix.AddCommand.Cmd1_01();
                // Two text props that differ only in the 0x01/0x02 argument are read with one
                // command object, one for master input and one for master output.
                _input = new Quabelix.Props.Prop_Text_RF("inp", 4, 0x01, 0, 7,
                    Quabelix.Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) { Prop_Content = new Quabelix.Props.PropDef_ValueType_Text(Quabelix.Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) };

                _output = new Quabelix.Props.Prop_Text_RF("outp", 4, 0x02, 0, 7,
                    Quabelix.Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) { Prop_Content = new Quabelix.Props.PropDef_ValueType_Text(Quabelix.Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) };

                // `_input` is passed in both lists, and its `Prop_Value` is read after the call.
                ret = _readtunnel._DoCmd(ret, new List<object>() { _input }, new List<object>() { _input });

                ret = _readtunnel._DoCmd(ret, new List<object>() { _output }, new List<object>() { _output });

                // Raw values are doubled, so a read of 8 gives 16. This runs even if a command
                // failed; the caller sees that only through `ret`.
                mst_in = _input.Prop_Value * 2;
                mst_out = _output.Prop_Value * 2;
            }
            return ret;
        }

        private bool _clacDiag(bool ret, ref int diagsta)
        {
            if (ret == true)
            {
                Quabelix.AddCommand.Cmd1_01 _readtunnel;
                int diagmode;

                Quabelix.Props.Prop_ComboBox_RF _use_diag = new Quabelix.Props.Prop_ComboBox_RF(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tblock_diagnose"), 0x04, 0x03, 4, 5)
                {
                    Prop_Content = new Quabelix.Props.PropDef_ValueType_ComboBox() { Options = new List<string> { Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_combo_no_diagnose"), Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_combo_simple_diagnose"), Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_combo_advance_diagnose") } }
                };

                _readtunnel = new Quabelix.AddCommand.Cmd1_01();
                ret = _readtunnel._DoCmd(ret, new List<object>() { _use_diag }, new List<object>() { _use_diag });

                // `diagmode` maps 0x00–0x02 one to one. 0x03 and any other value leave it 0x00, so
                // no diagnostic points are counted.
                diagmode = 0x00;
                if (ret == true)
                {
                    switch (_use_diag.Prop_Value)
                    {
                        case 0x00:
                            diagmode = 0x00;
                            break;
                        case 0x01:
                            diagmode = 0x01;
                            break;
                        case 0x02:
                            diagmode = 0x02;
                            break;
                        case 0x03:
                            break;
                        default:
                            break;
                    }
                }

                Quabelix.Props.Prop_ComboBox_RF _npos = new Quabelix.Props.Prop_ComboBox_RF(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_tblock_nums_of_connection_points"), 0x04, 0x04, 0x00, 7)
                {
                    Prop_Content = new Quabelix.Props.PropDef_ValueType_ComboBox() { Options = new List<string> { "0", "15", "31", "63", "127" } }
                };

                ret = _readtunnel._DoCmd(ret, new List<object>() { _npos }, new List<object>() { _npos });

                if (ret == true)
                {
                    int tmp1;
                    int tmp2;
                    int i;
                    // `tmp1` is 0 for index 0, else 16 doubled (index − 1) times. For example,
                    // index 3 gives 16→32→64 and `tmp2` 64/8 = 8, and index 1 gives 16 and `tmp2`
                    // 2.
                    if (_npos.Prop_Value == 0x00)
                    {
                        tmp1 = 0x00;
                    }
                    else
                    {
                        tmp1 = 0x10;
                    }
                    for (i = 1; i < _npos.Prop_Value; i++)
                    {
                        tmp1 = tmp1 * 0x02;
                    }
                    tmp2 = tmp1 / 0x08;
                    //calc spi points
                    switch (diagmode)
                    {
                        case 0x00:
                            diagsta = 0x00;
                            break;
                        case 0x01:
                            diagsta = 0x04;
                            break;
                        case 0x02:
                            diagsta = 0x04 + (tmp2 * 0x03);
                            break;
                        default:
                            break;
                    }
                }
            }
            return ret;
             
        }

        private bool _judgeIfIOOVer(bool ret, int mst_in, int mst_out, int diagsta, int mst_in_all,int slv_in,int slv_out)
        {
            if (ret == true)
            {
                //judge total in
                int tmp1;
                int tmp2;
                tmp1 = slv_in + mst_in_all;
                tmp2 = slv_out + mst_out;

                // Each side is checked on its own against 160, and exactly 160 passes. For
                // example, slave in 120 + master in 42 = 162 fails and shows the breakdown.
                if ((tmp1 > 160) || (tmp2 > 160))
                {
                    this._Give_Message(MessageTypes.SlvIOpointsOver, mst_in, diagsta, mst_out, slv_in, slv_out);
                    ret = false;
                }
            }

            return ret;
        }

        private void _Give_Message(MessageTypes messageTypes,int mst_in,int diagsta,int mst_out,int slv_in,int slv_out)
        {
            if (messageTypes == MessageTypes.SlvIOpointsOver)
            {
                // The progress bar loses topmost while the message box is open and gets it back
                // after the box is closed.
                progressbar._Make_Not_Top();
                // The shown input limit for slaves is 160 − master in − diag, and the output limit
                // is 160 − master out.
                MessageBox.Show(
                    Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes1") + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes2") + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mess3") + Environment.NewLine
                    + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes4") + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes5diag") + diagsta.ToString() + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes6mstin") + mst_in.ToString() + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes7maxslvin") + (160 - mst_in - diagsta).ToString() + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mess8curslvin") + slv_in.ToString() + Environment.NewLine
                    + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes9") + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes10mstout") + mst_out.ToString() + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes11maxslvout") + (160 - mst_out).ToString() + Environment.NewLine
                    + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_slviochk_mes12curslvout") + slv_out.ToString()
                    );
                progressbar._Make_Top();
            }
        }

        // for free list
        public int Free_Selected_Advance
        {
            get
            {
                return free_selected_advance;
            }
            set
            {
                free_selected_advance = value;
                this.OnPropertyChanged("Free_Selected_Advance");
            }
        }
        public int Regi_Selected_Advance
        {
            get
            {
                return regi_selected_advance;
            }
            set
            {
                regi_selected_advance = value;
                this.OnPropertyChanged("Regi_Selected_Advance");
            }
        }
        public void _Free_to_Regi()
        {
            GeLog._LogLog(this.ToString() + "  _Free_to_Regi ");
            // Three cases. With no channel chosen, a message is shown and channel 0 is selected if
            // any exist. With no free slave chosen, a message is shown. Otherwise the slave is
            // registered on the chosen channel and moved to the registered list.
            if (channel_selected_ad == -1)
            {
                _Give_Message(MessageTypes.NoChnlSelected);

                if (ChannelText.Channels.Count != 0)
                {
                    //default : first
                    Channel_Selected_Ad = 0;
                }
            }
            else if (free_selected_advance == -1)
            {
                _Give_Message(MessageTypes.NoSlvSelected);
            }
            else
            {
                string reg_ch;
                // The channel string is captured once, so the same value is used to register the
                // slave and to remove it from `ChannelText`.
                reg_ch = this.ChannelText.Channels[this.channel_selected_ad];

                //set value
                SlaveInfoAdvance._Regist_Slave(free_selected_advance, reg_ch);
                //move to regi
                SlaveInfoAdvance._Transfer_To_Advance_Regi(SlaveInfoAdvance.RegistedSlaveList, SlaveInfoAdvance.SlaveList_Free);
                //channel unselect
                ChannelText._Del_Channel(reg_ch);
                // If no channels remain, `Channel_Selected_Ad` keeps its previous index.
                if (ChannelText.Channels.Count != 0)
                {
                    //default : first
                    Channel_Selected_Ad = 0;
                }
            }

            //change free slave selection for view
            if (SlaveInfoAdvance.SlaveList_Free.Count != 0)
            {
                //default : first
                Free_Selected_Advance = 0;
            }
        }

        // for regi list
        public void _Reg_to_Free()
        {
            GeLog._LogLog(this.ToString() + "  _Reg_to_Free ");
            if (regi_selected_advance == -1)
            {
                _Give_Message(MessageTypes.NoSlvSelected);
            }
            else
            {
                // Unregistering returns the slave's channel, which is added back to `ChannelText`.
                // The channel selection then resets to 0 whether or not any channels exist.
                string del_ch;
                //unregist
                del_ch = SlaveInfoAdvance._Free_Slave(regi_selected_advance);
                //move to free
                SlaveInfoAdvance._Transfer_To_Advance_Regi(SlaveInfoAdvance.RegistedSlaveList, SlaveInfoAdvance.SlaveList_Free);
                //channel unselect
                ChannelText._Add_Channel(del_ch);
                //channel default
                Channel_Selected_Ad = 0;
            }

            //change regi selection for view
            if (SlaveInfoAdvance.RegistedSlaveList.Count != 0)
            {
                //default : first
                Regi_Selected_Advance = 0;
            }
        }

        // for dummy
        public void _Insert_Dummy(int innum, int outnum)
        {
            GeLog._LogLog(this.ToString() + "  _Insert_Dummy ");
            if (channel_selected_ad == -1)
            {
                _Give_Message(MessageTypes.NoChnlSelected);

                if (ChannelText.Channels.Count != 0)
                {
                    //default : first
                    Channel_Selected_Ad = 0;
                }
            }
            else
            {
                // A dummy slave with the given input/output sizes takes the chosen channel like a
                // real slave. That channel is removed from `ChannelText`, and the selection
                // returns to the first one left.
                string reg_ch;
                reg_ch = this.ChannelText.Channels[this.channel_selected_ad];

                //set value
                SlaveInfoAdvance._Insert_Dummy_Slave(innum, outnum, reg_ch);
                //transfer to regi
                SlaveInfoAdvance._Insert_Display_Dummy_Slave(true, SlaveInfoAdvance.RegistedSlaveList);
                //channel unselect
                ChannelText._Del_Channel(reg_ch);
                if (ChannelText.Channels.Count != 0)
                {
                    //default : first
                    Channel_Selected_Ad = 0;
                }
            }
        }
    }
}
