/*
 * Drives the simple-mode slave registration page. A read first checks that the unit is online,
 * then reads the I/O mode. Only a master in simple mode goes on to read its slave lists and
 * rebuild the free channel list on the window's thread. The user then moves slaves between the
 * free and registered lists, or inserts dummies, and each move takes a channel from ChannelText or
 * gives one back. A save writes through the Master and locks registering until the next successful
 * read.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Quabelix.DataCollections;
using Quabelix.MasterSlave;
using Quabelix.ToolKits;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Slave registration page of the simple (legacy) I/O mode; the advanced mode is
    /// Tab3_TAB_IO_Advance. The registered and free slave lists live in a Master.
    /// </summary>
    public class Tab3_TAB_IO : TAB, ICanUpdateSaveTunnel, Quabelix.BasicDef.INeedToKnowSourceWindow
    {
        /// <summary>
        /// Order must match _defineMembers: members are fetched by casting memberList at these
        /// indexes.
        /// </summary>
        public enum Collections
        {
            IfRegi,
            SlaveInfo,
            Collectionnum,
        }

        public override string ToString()
        {
            return "TAB3 io tab";
        }

        /// <summary>
        /// Last maximum slave number read by _replace_channel_do; it is the upper bound of the
        /// rebuilt channel list.
        /// </summary>
        private int maxchnl;

        public Tab3_TAB_IO()
        {
            GeLog._LogLog(ToString() + " Creating Tab3_partB");
            // Starts with an argument of 256; _replace_channel_do re-initialises it to the
            // selected maximum after each slave read.
            ChannelText = new Channel(256);
        }

        public override string Collection_Name
        {
            get { return "Tab3 IO"; }
        }

        protected override void _defineMembers()
        {
            memberList.Add(new Tab3_Collection_IfRegisterMode());
            // This Master holds both slave lists that the register, free and dummy methods change.
            memberList.Add(new Master());
            memberList.Add(new Tab3_Collection_ConnectionNums());
        }

        public Tab3_Collection_IfRegisterMode ifregi_checkbox
        {
            get { return (Tab3_Collection_IfRegisterMode)memberList[(int)Collections.IfRegi]; }
        }

        public Master SlaveInfo
        {
            get { return (Master)memberList[(int)Collections.SlaveInfo]; }
        }

        public Tab3_Collection_ConnectionNums CollectionNum
        {
            get { return (Tab3_Collection_ConnectionNums)memberList[(int)Collections.Collectionnum]; }
        }

        public Channel ChannelText { get; set; }

        private delegate void Updata_Channel_Handler();

        /// <summary>
        /// Runs on the UI thread of wd, because the channel list is bound to the view.
        /// </summary>
        private void _replace_channel(bool p, Window wd)
        {
            GeLog._LogLog(ToString() + "  _replace_channel ");
            // When the slave read failed, nothing is rebuilt and the old channel list stays.
            if (p == true)
            {
                // Invoke is synchronous, so _UpdateTunnel continues only after the list is
                // rebuilt.
                wd.Dispatcher.Invoke(new Updata_Channel_Handler(_replace_channel_do));
            }
        }

        /// <summary>
        /// Free channels are 1..max minus the channels of the registered slaves; slaves above the
        /// max are flagged.
        /// </summary>
        private void _replace_channel_do()
        {
            GeLog._LogLog(ToString() + "  _replace_channel_do ");
            try
            {
                // The maximum is the text of the selected option, e.g. option "16" gives maxchnl
                // 16. An IndexNow of -1 or text that is not a number throws; the exception is only
                // logged, and the list is left as far as it got.
                maxchnl = Convert.ToInt16(CollectionNum.Max_Slave_Numbers.Prop_Content.Options[CollectionNum.Max_Slave_Numbers.Prop_Content.IndexNow]);
                ChannelText._Init_Channel(maxchnl);

                // Each registered slave's channel is removed from the free list. With a maximum of
                // 16, a slave on channel 20 is flagged; the flag is set here but never cleared.
                foreach (Slave tmp in SlaveInfo.RegistedSlaveList)
                {
                    ChannelText._Del_Channel(tmp.ChannelProp.Prop_Content.Text);
                    if (Convert.ToInt16(tmp.ChannelProp.Prop_Content.Text) > maxchnl)
                    {
                        tmp.Channel_Over_Num = true;
                    }
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
            }
        }

        /// <summary>
        /// Selection indexes bound to the three lists, where -1 means nothing is selected.
        /// channel_selected starts at 0 and the other two at -1.
        /// </summary>
        private bool if_can_use_regi_func = false;
        private int channel_selected = 0;
        private int free_selected = -1;
        private int regi_selected = -1;

        /// <summary>
        /// The setters raise PropertyChanged so the bound view follows; the move methods read the
        /// backing fields directly.
        /// </summary>
        public bool If_Can_Use_Regi_Func
        {
            get { return if_can_use_regi_func; }
            set
            {
                if_can_use_regi_func = value;
                OnPropertyChanged("If_Can_Use_Regi_Func");
            }
        }

        public int Channel_Selected
        {
            get { return channel_selected; }
            set
            {
                channel_selected = value;
                OnPropertyChanged("Channel_Selected");
            }
        }

        public int Free_Selected
        {
            get { return free_selected; }
            set
            {
                free_selected = value;
                OnPropertyChanged("Free_Selected");
            }
        }

        public int Regi_Selected
        {
            get { return regi_selected; }
            set
            {
                regi_selected = value;
                OnPropertyChanged("Regi_Selected");
            }
        }

        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {
            GeLog._LogLog(ToString() + "  _eachtab_do_when_updatefinished_ok_rf ");
            // This uses the online state set during _UpdateTunnel, so it must follow a read.
            _check_if_can_regist();
            _make_this_tab_can_write_after_rf_read();
        }

        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {
        }

        /// <summary>
        /// After a save the unit needs a reset, so registering is locked until the next read.
        /// </summary>
        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
            GeLog._LogLog(ToString() + "  _eachtab_do_when_savefinished_ok_rf ");
            // The register-mode checkbox is disabled as well; nothing in this class enables it
            // again.
            If_Can_Use_Regi_Func = false;
            if (If_Master_Common == true)
            {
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
            ifregi_checkbox.CheckBox_List[0].Prop_Content.IsEnabled = false;
        }

        protected override void _eachtab_do_when_savefinished_ng_rf()
        {
        }

        /// <summary>
        /// Mode 0x01 (simple) reads the slave lists when the unit is a master in simple mode; 0x02
        /// (advanced) reads nothing here. A failed mode read clears the advanced flag.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + "  _Update_Tunnel_Data ");
            // The ret passed in is discarded; only the online check decides whether to go on.
            ret = _check_if_online();
            if (ret == true)
            {
                // mode is the raw byte from the unit. Only 0x01 and 0x02 are accepted, and any
                // other value turns a successful read into false.
                byte mode = _check_if_advance(ref ret);
                if (ret == true)
                {
                    switch (mode)
                    {
                        case 0x01:
                            // If the unit is not a master, or the advanced flag is set, nothing is
                            // read and ret stays true.
                            if ((If_Master_Common == true) && (If_Advence_Common == false))
                            {
                                // The Master is given the progress bar, unit id and window before
                                // its own read.
                                SlaveInfo._Init_Progress_Bar(progressbar, pb_password);
                                SlaveInfo.UnitId = Product_Num_Common;
                                SlaveInfo._TransWindowSource(windowSource);
                                ret = SlaveInfo._UpdateTunnel(ret);
                                // The online flag records whether the slave read worked; the
                                // channel list is rebuilt only on success.
                                _set_or_clr_if_online(ret);
                                _replace_channel(ret, windowSource);
                            }
                            break;
                        case 0x02:
                            break;
                        default:
                            ret = false;
                            break;
                    }
                }
                else
                {
                    // A failed mode read is not reported as a failed update: ret becomes true and
                    // the advanced flag is cleared.
                    If_Advence_Common = false;
                    ret = true;
                }
            }
            else
            {
                // When offline, the title shows an entry from the adapter's error table in yellow
                // and false is returned.
                progressbar._Update_Title(DataAdapter.DataAdapter_NFC.Error_Infomation[7], Color.FromRgb(255, 255, 0));
            }
            return ret;
        }

        public bool _SaveTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + "  _Save_Tunnel_Data ");
            // An earlier failure skips the write and is passed through.
            if (ret == true)
            {
                SlaveInfo._Init_Progress_Bar(progressbar, pb_password);
                ret = SlaveInfo._SaveTunnel(ret);
            }
            return ret;
        }

        public void _check_if_can_regist()
        {
            GeLog._LogLog(ToString() + "  _check_if_can_regist ");
            // Registering needs both the checkbox value 0x01 and an online unit; either one
            // missing disables it.
            if ((ifregi_checkbox.CheckBox_List[0].Prop_Value == 0x01) && (If_online_common == true))
            {
                If_Can_Use_Regi_Func = true;
            }
            else
            {
                If_Can_Use_Regi_Func = false;
            }
        }

        private byte _check_if_advance(ref bool ret)
        {
            // A status other than 0x01 or 0x02 leaves If_Advence_Common unchanged; the raw byte is
            // still returned so _UpdateTunnel can reject it.
            byte sta = SlaveInfo._UpdateIoMode(ref ret);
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

        public void _Free_to_Regi()
        {
            GeLog._LogLog(ToString() + "  _Free_to_Regi ");
            // With no channel chosen, a message is shown and the selection is reset to the first
            // channel if any exist, so the next attempt can work.
            if (channel_selected == -1)
            {
                _Give_Message(MessageTypes.NoChnlSelected);
                if (ChannelText.Channels.Count != 0)
                {
                    Channel_Selected = 0;
                }
            }
            else if (free_selected == -1)
            {
                _Give_Message(MessageTypes.NoSlvSelected);
            }
            else
            {
                // The channel text is read before it is deleted. For example, index 2 of
                // "1","2","3" registers the free slave on "3"; afterwards the selection goes back
                // to 0.
                string reg_ch = ChannelText.Channels[channel_selected];
                SlaveInfo._Regist_Slave(free_selected, reg_ch);
                ChannelText._Del_Channel(reg_ch);
                if (ChannelText.Channels.Count != 0)
                {
                    Channel_Selected = 0;
                }
            }

            // This runs after every branch; if the free list is empty, Free_Selected keeps its
            // previous value.
            if (SlaveInfo.SlaveList_Free.Count != 0)
            {
                Free_Selected = 0;
            }
        }

        public void _Reg_to_Free()
        {
            GeLog._LogLog(ToString() + "  _Reg_to_Free ");
            if (regi_selected == -1)
            {
                _Give_Message(MessageTypes.NoSlvSelected);
            }
            else
            {
                // _Free_Slave returns the channel of the freed slave, which goes back into the
                // free channels.
                string del_ch = SlaveInfo._Free_Slave(regi_selected);
                ChannelText._Add_Channel(del_ch);
                Channel_Selected = 0;
            }

            if (SlaveInfo.RegistedSlaveList.Count != 0)
            {
                Regi_Selected = 0;
            }
        }

        public void _Insert_Dummy(int innum, int outnum)
        {
            GeLog._LogLog(ToString() + "  _Insert_Dummy ");
            // A dummy needs only a channel, not a free slave; innum and outnum go to the Master
            // unchanged.
            if (channel_selected == -1)
            {
                _Give_Message(MessageTypes.NoChnlSelected);
                if (ChannelText.Channels.Count != 0)
                {
                    Channel_Selected = 0;
                }
            }
            else
            {
                string reg_ch = ChannelText.Channels[channel_selected];
                SlaveInfo._Insert_Dummy_Slave(innum, outnum, reg_ch);
                ChannelText._Del_Channel(reg_ch);
                if (ChannelText.Channels.Count != 0)
                {
                    Channel_Selected = 0;
                }
            }
        }
    }
}
