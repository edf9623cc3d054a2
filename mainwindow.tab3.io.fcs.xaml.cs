/*
 * Lets the user choose which channels from 2403 to 2481 are enabled. It reads a channel mask from
 * an NFC tag through DataAdapter_NFC_RF, shows it as colored buttons and writes the edited mask
 * back. Block 7 supplies five leading bytes, kept in UnusedCh, and ten bitmask bytes that are
 * unpacked into one 0-or-1 entry per channel, where 0 means enabled; saving packs the buttons back
 * into the same layout. The button background brushes are the live state, and a group button turns
 * scbhighgreen when every channel in its _GetIndex range is disabled. Each click is checked
 * against reserved F1F2F3 channels and a minimum enabled count read from block 9, Apply adds a
 * spacing rule, and a rejected click restores a snapshot of the buttons. Many helpers re-read the
 * tag, so UnusedCh, collection_data_storage_list_rf and chstart/chend are shared state that each
 * call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Quabelix.DataAdapter;
using System.ComponentModel;
using Quabelix.ToolKits;

namespace Quabelix
{
    public partial class FcsSetting : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts true and is only ever set to false inside IFF1F2F3, so once a check clears it the
        /// property keeps returning false for the life of the window.
        /// </summary>
        private bool fif2f3 = true;
        /// <summary>
        /// True only when the read lists reach index 11, byte 0 of that entry is nonzero, and at
        /// least one of UnusedCh[2..4] is nonzero; those three bytes are then treated as reserved
        /// channel offsets from 2403.
        /// </summary>
        public bool IFF1F2F3
        {
            get 
            {
                if (collection_data_storage_list_rf.Count <= 11)
                {
                    return false;
                }
                if (collection_data_storage_list_rf[11][0] == 0)
                {
                    fif2f3 = false;
                }
                else
                {
                    if (UnusedCh[2] == 0 & UnusedCh[3] == 0 & UnusedCh[4] == 0)
                    {
                        fif2f3 = false;
                    }
                }
                return fif2f3; 
            }
        }
        DataAdapter_NFC_RF adapter_RF = new DataAdapter_NFC_RF();
        /// <summary>
        /// First five bytes of block 7, refilled by every _UpdateFCS. Bytes 2 to 4 are
        /// reserved-channel offsets, and all five are written back unchanged by _SaveFCS.
        /// </summary>
        List<byte> UnusedCh = new List<byte>();
        /// <summary>
        /// Entries are indexed by block number, so [7] holds the mask, [9] the minimum flag and
        /// [11] the F1F2F3 flag; cleared on each read.
        /// </summary>
        List<List<byte>> collection_data_storage_list_rf = new List<List<byte>>();
        /// <summary>
        /// Group button numbers 1 to 14 accepted by _GetIndex.
        /// </summary>
        private const int CHSTART = 1;
        private const int CHEND = 14;
        /// <summary>
        /// 79 channels, 2403 through 2481 inclusive; channel buttons are named "btn_fcs_" plus the
        /// channel number.
        /// </summary>
        private const int CHANNELTOTAL = 79;
        private const int CHANNELSTART = 2403;
        private const int CHANNELEND = 2481;
        /// <summary>
        /// Written by _GetIndex and read immediately after, so every loop over a group range must
        /// call _GetIndex first.
        /// </summary>
        private int chstart;
        private int chend;
        /// <summary>
        /// scbhigh and scbhighgreen have the same color but are separate objects, and Background is
        /// compared by reference. scbhigh therefore marks an enabled channel button and
        /// scbhighgreen a fully disabled group button; mixing them up would break _check_ch,
        /// _get_display_ch_data and the group click test.
        /// </summary>
        SolidColorBrush scbhigh = new SolidColorBrush(Color.FromRgb(0, 0xff, 0));
        SolidColorBrush scbhighgreen = new SolidColorBrush(Color.FromRgb(0, 0xff, 0));
        SolidColorBrush scbgray = new SolidColorBrush(Colors.LightGray);
        SolidColorBrush scbblack = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Yellow marks a reserved F1F2F3 channel, and it counts as enabled wherever enabled
        /// channels are counted.
        /// </summary>
        SolidColorBrush scbyellow = new SolidColorBrush(Colors.Yellow);
        public FcsSetting()
        {
            this.InitializeComponent();
            List<byte> chdata = new List<byte>();
            bool ret = true;
            // A failed read yields an empty list, so the display loop below paints nothing.
            chdata = _UpdateFCS(ref ret);
            _dispaly_default_ch(chdata);
            for (int i = CHSTART; i <= CHEND; i++)
            {
                _change_if_CH_highlight_for_read(i);
            }
            // Painted last so the reserved channels override whatever color the display step gave
            // them.
            _change_f1f2f3_if_yellow();
        }

        #region FCS Interface
        /// <summary>
        /// With ret false on entry, it reads nothing and returns an empty list. Otherwise ret
        /// becomes the read result, and on success it returns 80 entries and refreshes UnusedCh.
        /// Several callers ignore the list and call it only to refresh UnusedCh and block 11.
        /// </summary>
        public List<byte> _UpdateFCS(ref bool ret)
        {
            List<byte> ChannelData = new List<byte>();
            if (ret)
            {
                collection_data_storage_list_rf.Clear();
                // Blocks 7 to 11: the channel mask is in block 7, and IFF1F2F3 reads block 11.
                ret = adapter_RF._Read_From_NFC(7, 11, collection_data_storage_list_rf);
                if (ret)
                {
                    ChannelData = _get_channnel_data(collection_data_storage_list_rf);
                }
            }
            return ChannelData;
        }

        public bool _SaveFCS(List<byte> chdata)
        {
            bool ret = true;
            // Re-reads so that UnusedCh holds the tag's current bytes 0 to 4 for the write; if the
            // read fails, ret is false and nothing is written.
            _UpdateFCS(ref ret);
            List<byte> othdata = new List<byte>();
            othdata.Clear();
            // othdata refers to UnusedCh itself, not a copy; the list created above is discarded.
            othdata = UnusedCh;
            _set_channel_data(chdata, othdata, ref ret);
            return ret;
        }

        /// <summary>
        /// Reads block 9 on every call. It returns 0 when the read fails, and then the "fewer than
        /// minimum" check in _check_channel_separation can never trip.
        /// </summary>
        public int _GetMinNum()
        {
            int minnum = 0;
            List<List<byte>> otherdatashow = new List<List<byte>>();
            otherdatashow.Clear();
            bool ret = adapter_RF._Read_From_NFC(9, 9, otherdatashow);
            if (ret)
            {
                minnum = _get_min_data(otherdatashow);
            }
            return minnum;
        }

        private int _get_min_data(List<List<byte>> recvdata)
        {
            int mindata = 0;
            byte other = 0;
            if (recvdata.Count > 0)
            {
                other = recvdata[9][6];
            }
            // Only bit 0 counts: clear gives 5 and set gives 15, so a byte of 0x03 yields 15. The
            // final else can't be reached.
            byte minnum = (byte)(other & 0x01);
            if (minnum == 0)
            {
                mindata = 5;
            }
            else if (minnum == 1)
            {
                mindata = 15;
            }
            else { }
            return mindata;
        }

        /// <summary>
        /// Unpacks bytes 5 to 14 of block 7 least-significant bit first, so bit 0 of byte 5 becomes
        /// entry 0, channel 2403. For example, byte 5 = 0x05 gives entries 1,0,1,0,0,0,0,0, so 2403
        /// and 2405 are disabled. The result has 80 entries, and the last one lies beyond 2481.
        /// </summary>
        private List<byte> _get_channnel_data(List<List<byte>> recvdata)
        {
            List<byte> ChannelData = new List<byte>(); //store recv of channel 
            ChannelData.Clear();
            // Side effect: the first five bytes of block 7 land in the shared UnusedCh on every
            // read.
            UnusedCh.Clear();//store f1f2f3
            for (int i = 0; i < 5; i++)
            {
                UnusedCh.Add(recvdata[7][i]);
            }
            for (int j = 5; j < 15; j++)
            {
                byte chdata = recvdata[7][j];
                for (int i = 0; i < 8; i++)
                {
                    byte ch = (byte)(chdata & 0x01);
                    ChannelData.Add(ch);
                    chdata >>= 1;
                }
            }
            return ChannelData;
        }

        /// <summary>
        /// Writes only when ret is true on entry, and then ret becomes the write result.
        /// </summary>
        private void _set_channel_data(List<byte> chdata, List<byte> otherdata, ref bool ret)
        {
            if (ret)
            {
                List<List<byte>> othdata = new List<List<byte>>();
                othdata = _change_list_to_lists(chdata, otherdata);
                DataAdapter_NFC_RF adapter_RF = new DataAdapter_NFC_RF();
                ret = adapter_RF._Write_To_NFC(7, 7, othdata);
            }
        }

        /// <summary>
        /// Appends a 0 to the caller's list, taking 79 entries to 80, so listdata needs at least 79
        /// entries. The result is a 16-byte block: the five UnusedCh bytes, ten packed mask bytes
        /// and a trailing 0.
        /// </summary>
        private List<List<byte>> _change_list_to_lists(List<byte> listdata, List<byte> othdata)
        {
            listdata.Add(0);
            List<List<byte>> towhere = new List<List<byte>>();
            List<byte> chbyte = new List<byte>();
            byte data = 0x00;
            for (int i = 0; i < othdata.Count; i++)
            {
                chbyte.Add(0);
                chbyte[i] = othdata[i];
            }
            // This is the inverse of _get_channnel_data: entries 1,0,1,0,0,0,0,0 give N0 = 1 and
            // N2 = 4, so the byte is 0x05.
            for (int i = 0; i < 80; i += 8)
            {
                byte N0 = (byte)((listdata[i + 0] & 0x01) << 0);
                byte N1 = (byte)((listdata[i + 1] & 0x01) << 1);
                byte N2 = (byte)((listdata[i + 2] & 0x01) << 2);
                byte N3 = (byte)((listdata[i + 3] & 0x01) << 3);
                byte N4 = (byte)((listdata[i + 4] & 0x01) << 4);
                byte N5 = (byte)((listdata[i + 5] & 0x01) << 5);
                byte N6 = (byte)((listdata[i + 6] & 0x01) << 6);
                byte N7 = (byte)((listdata[i + 7] & 0x01) << 7);
                data = (byte)(N0 + N1 + N2 + N3 + N4 + N5 + N6 + N7);
                chbyte.Add(data);
            }
            chbyte.Add(0);
            // The empty lists at indexes 0 to 6 and 8 put the packed block at index 7, matching
            // the block-number indexing of the read lists.
            towhere.Add(new List<byte>());//0
            towhere.Add(new List<byte>());//1
            towhere.Add(new List<byte>());//2
            towhere.Add(new List<byte>());//3
            towhere.Add(new List<byte>());//4
            towhere.Add(new List<byte>());//5
            towhere.Add(new List<byte>());//6
            towhere.Add(chbyte);//7
            towhere.Add(new List<byte>());//8
            return towhere;
        }
        #endregion
        #region Button logic
        private bool If_CH_Highlight { get; set; }
        private bool If_ch_Highlight { get; set; }
        /// <summary>
        /// Enables all 79 channel buttons but leaves the path strokes as they were; the group
        /// buttons and reserved yellow are then recomputed.
        /// </summary>
        private void btn_fcs_clear_click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < CHANNELTOTAL; i++)
            {
                string button = "btn_fcs_" + (CHANNELSTART + i).ToString();
                _change_ch_to_high(button);
            }
            for (int i = CHSTART; i <= CHEND; i++)
            {
                _change_if_CH_highlight_for_read(i);
            }
            _change_f1f2f3_if_yellow();
        }

        private void btn_fcs_read_click(object sender, RoutedEventArgs e)
        {
            bool ret = true;
            List<byte> chdata = new List<byte>();
            chdata = _UpdateFCS(ref ret);
            if (ret)
            {
                _dispaly_default_ch(chdata);
                for (int i = CHSTART; i <= CHEND; i++)
                {
                    _change_if_CH_highlight_for_read(i);
                }
                _change_f1f2f3_if_yellow();
                MessageBox.Show("Read Success");
            }
            else
            {
                MessageBox.Show("Read Failed");
            }
        }

        /// <summary>
        /// Count - 1 skips the 80th unpacked entry. A 0 is painted scbhigh and anything else gray.
        /// </summary>
        private void _dispaly_default_ch(List<byte> displaychdata)
        {
            for (int i = 0; i < displaychdata.Count - 1; i++)
            {
                string button = "btn_fcs_" + (CHANNELSTART + i).ToString();
                if (displaychdata[i] == 0)
                {
                    _change_ch_to_high(button);
                }
                else
                {
                    _change_ch_to_gray(button);
                }
            }
        }

        /// <summary>
        /// The group button goes green only when every channel in its range is disabled. For group
        /// 1 (2403 to 2423), all 21 buttons gray gives cnt 21 = 2423 - 2403 + 1.
        /// </summary>
        private void _change_if_CH_highlight_for_read(int CH)
        {
            _GetIndex(CH);
            int cnt = 0;
            for (int i = chstart; i <= chend; i++)
            {
                string btn = "btn_fcs_" + i.ToString();
                bool ret = _check_ch(btn);
                if (!ret)
                {
                    cnt++;
                }
            }
            string button = "btn_fcs_ch" + CH.ToString();
            if (cnt == (chend - chstart + 1))
            {
                _change_ch_to_high_green(button);
            }
            else
            {
                _change_ch_to_gray(button);
            }
        }

        private void btn_fcs_apply_click(object sender, RoutedEventArgs e)
        {
            bool ret = false;
            List<byte> chdata = new List<byte>();
            chdata.Clear();
            chdata = _get_display_ch_data();
            // Only the spacing rule runs here; the reserved-channel and minimum-count rules are
            // checked on each click.
            int sn = _check_separation_2mhz_and_3mhz(chdata);
            if (sn == -1)
            {
                ret = _SaveFCS(chdata);
                if (ret)
                {
                    MessageBox.Show("Write Success");
                }
                else
                {
                    MessageBox.Show("Write Failed");
                }
            }
            else
            {
                _GiveMessage(sn);
            }
        }

        /// <summary>
        /// Gives 0 for scbhigh or yellow and 1 for any other brush, in channel order from 2403.
        /// Every button name must resolve, or btn is null.
        /// </summary>
        private List<byte> _get_display_ch_data()
        {
            List<byte> chdata = new List<byte>();
            for (int i = 0; i < CHANNELTOTAL; i++)
            {
                string button = "btn_fcs_" + (CHANNELSTART + i).ToString();
                Button btn = grid_button_CH.FindName(button) as Button;
                if (btn.Background == scbhigh || btn.Background == scbyellow)
                {
                    chdata.Add(0);
                }
                else
                {
                    chdata.Add(1);
                }
            }
            return chdata;
        }

        /// <summary>
        /// Returns -1 when the spacing is acceptable. With fewer than 8 enabled channels, any two
        /// within 2 positions give 2; with 8 to 14, two adjacent ones give 3; 15 or more are not
        /// checked. For example, 5 enabled channels including 2403 and 2405 give 2.
        /// </summary>
        private int _check_separation_2mhz_and_3mhz(List<byte> chdata)
        {
            int sn = -1;
            int highlightnum = _get_highlight_ch_num(chdata);
            if (highlightnum < 8)
            {
                if (_check_if_not_separation_ch(2, chdata))
                {
                    sn = 2;
                }
            }
            else if (highlightnum < 15)
            {
                if (_check_if_not_separation_ch(1, chdata))
                {
                    sn = 3;
                }
            }
            else { }
            return sn;
        }

        private void btn_fcs_CH_Click(object sender, RoutedEventArgs e)
        {
            // Group button handler: it toggles a whole range, validates the result and reverts on
            // failure.
            Button btn = (Button)sender;
            if (btn != null)
            {
                string btnname = btn.Name;
                // "btn_fcs_ch" is 10 characters, so the group number remains.
                string str = btnname.Remove(0, 10);
                if (btn.Background == scbhighgreen)
                {
                    If_CH_Highlight = false;
                }
                else
                {
                    If_CH_Highlight = true;
                }
                // Snapshot of the channel buttons taken before the change, used by _display_back
                // for a rejected change.
                List<byte> chdata = _get_display_ch_data();
                _display_CH(btnname);
                int sn = _check_channel_separation(str);
                if (sn == -1) { }
                else
                {
                    // _display_CH has just flipped this button's color, so recomputing from it
                    // gives the opposite setting, which _display_back uses to put the group button
                    // back.
                    if (btn.Background == scbhighgreen)
                    {
                        If_CH_Highlight = false;
                    }
                    else
                    {
                        If_CH_Highlight = true;
                    }
                    _display_back(btnname, chdata);
                    _change_f1f2f3_if_yellow();
                    _GiveMessage(sn);
                }
                // Runs whether the change was kept or reverted.
                _change_if_CH_highlight();
            }
        }
        private void btn_fcs_ch_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            if (btn != null)
            {
                string btnname = btn.Name;
                // "btn_fcs_" is 8 characters, so the channel number remains and is reused for the
                // matching path name.
                string str = btnname.Remove(0, 8);
                string path = "path_fcs_" + str;
                List<byte> chdata = _get_display_ch_data();
                // Only scbhigh turns gray; gray and yellow buttons both become scbhigh.
                if (btn.Background == scbhigh)
                {
                    _change_ch_to_gray(btnname);
                    _change_path_to_gray(path);
                }
                else
                {
                    _change_ch_to_high(btnname);
                    _change_path_to_black(path);
                }
                int sn = _check_channel_separation(str);
                if (sn == -1) { }
                else
                {
                    // An empty name restores only the channel buttons from the snapshot; the path
                    // strokes are left as changed.
                    _display_back("", chdata);
                    _change_f1f2f3_if_yellow();
                    _GiveMessage(sn);
                }
                _change_if_CH_highlight();
            }
        }

        /// <summary>
        /// Returns -1 when accepted, 0 when the selection touches a reserved channel and 1 when
        /// fewer channels than the minimum stay enabled. The read result is overwritten on the next
        /// line, so the check uses whatever the read left in UnusedCh and the block lists.
        /// </summary>
        private int _check_channel_separation(string selech)
        {
            int sn = -1;
            bool ret = true;
            _UpdateFCS(ref ret);
            ret = _check_f1f2f3_if_ok(selech);
            if (ret)
            {
                int mindata = _get_min_ch_num();
                List<byte> chdata = new List<byte>();
                chdata.Clear();
                chdata = _get_display_ch_data();
                int highlightnum = _get_highlight_ch_num(chdata);
                // For example, with a minimum of 15 and 14 enabled channels, sn becomes 1.
                if (highlightnum < mindata)
                {
                    sn = 1;
                }
                else
                {
                }
            }
            else
            {
                sn = 0;
            }
            return sn;
        }

        private int _get_min_ch_num()
        {
            int min = _GetMinNum();
            return min;
        }

        private int _get_highlight_ch_num(List<byte> chdata)
        {
            int highlightch = 0;
            for (int i = 0; i < chdata.Count; i++)
            {
                if (chdata[i] == 0)
                {
                    highlightch++;
                }
            }
            return highlightch;
        }

        /// <summary>
        /// sele is either a channel number (2403 and up) or a group number from 1 to 14, and text
        /// that isn't numeric makes Convert.ToInt32 throw. For a channel, 2413 gives offset 10,
        /// which is compared with UnusedCh[2..4]. For a group, it fails if any channel in the range
        /// equals a reserved offset plus 2403.
        /// </summary>
        private bool _check_f1f2f3_if_ok(string sele)
        {
            bool ret = true;
            int sel = Convert.ToInt32(sele);
            if (sel >= CHANNELSTART)
            {
                byte chnum = (byte)(sel - CHANNELSTART);
                if (IFF1F2F3)
                {
                    for (int i = 2; i < UnusedCh.Count; i++)
                    {
                        if (chnum == UnusedCh[i])
                        {
                            ret = false;
                        }
                    }
                }
            }
            else
            {
                if (IFF1F2F3)
                {
                    _GetIndex(sel);
                    for (int i = chstart; i <= chend; i++)
                    {
                        for (int j = 2; j < UnusedCh.Count; j++)
                        {
                            if (i == UnusedCh[j] + CHANNELSTART)
                            {
                                ret = false;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// True when any enabled channel has another enabled one within separach positions after
        /// it. Index Count-2 checks only its next neighbor, and the last index checks none.
        /// </summary>
        private bool _check_if_not_separation_ch(int separach, List<byte> chdata)
        {
            bool ret = false;
            for (int i = 0; i < chdata.Count; i++)
            {
                if (chdata[i] == 0)
                {
                    if (i <= chdata.Count - 1 - 2)
                    {
                        for (int j = 1; j <= separach; j++)
                        {
                            if (chdata[i + j] == 0)
                            {
                                ret = true;
                            }
                        }
                    }
                    else
                    {
                        if (i == chdata.Count - 1 - 1)
                        {
                            if (chdata[i + 1] == 0)
                            {
                                ret = true;
                            }
                        }
                        else { }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps the codes from the separation checks to resource strings: 2 uses the 3 MHz text and
        /// 3 the 2 MHz text. Any other value shows nothing but still resets the cursor and logs.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            GeLog._LogLog(this.ToString() + "  _Give_Message ");
            switch (sn)
            {
                case 0:
                    MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_fcs_f1f2f3wrong"));
                    break;
                case 1:
                    MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_fcs_limitwrong"));
                    break;
                case 2:
                    MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_3mhz_separationwrong"));
                    break;
                case 3:
                    MessageBox.Show(Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_2mhz_separationwrong"));
                    break;
            }
        }

        /// <summary>
        /// Sets the shared channel range of a group button. Group 1 covers 21 channels, groups 2 to
        /// 12 cover 23 each, group 13 covers 21 and group 14 covers 9. Any other number matches no
        /// case and leaves the previous range in place.
        /// </summary>
        private void _GetIndex(int numindex)
        {
            switch (numindex)
            {
                case 1:
                    chstart = CHANNELSTART;
                    chend = 2423;
                    break;
                case 2:
                    chstart = 2406;
                    chend = 2428;
                    break;
                case 3:
                    chstart = 2411;
                    chend = 2433;
                    break;
                case 4:
                    chstart = 2416;
                    chend = 2438;
                    break;
                case 5:
                    chstart = 2421;
                    chend = 2443;
                    break;
                case 6:
                    chstart = 2426;
                    chend = 2448;
                    break;
                case 7:
                    chstart = 2431;
                    chend = 2453;
                    break;
                case 8:
                    chstart = 2436;
                    chend = 2458;
                    break;
                case 9:
                    chstart = 2441;
                    chend = 2463;
                    break;
                case 10:
                    chstart = 2446;
                    chend = 2468;
                    break;
                case 11:
                    chstart = 2451;
                    chend = 2473;
                    break;
                case 12:
                    chstart = 2456;
                    chend = 2478;
                    break;
                case 13:
                    chstart = 2461;
                    chend = 2481;
                    break;
                case 14:
                    chstart = 2473;
                    chend = 2481;
                    break;
            }
        }

        /// <summary>
        /// With If_CH_Highlight true, the group turns green and every channel in its range turns
        /// gray with a black path; with it false, the group turns gray and its channels scbhigh
        /// with gray paths. Reserved yellow channels in the range are repainted too.
        /// </summary>
        private void _display_CH(string btnCHname)
        {
            string str = btnCHname.Remove(0, 10);
            int num = 0;
            // A name that doesn't parse leaves num at 0, which matches no case in _GetIndex, so
            // the previous range is used.
            int.TryParse(str, out num);
            _GetIndex(num);
            if (If_CH_Highlight)
            {
                _change_ch_to_high_green(btnCHname);
                for (int i = chstart; i <= chend; i++)
                {
                    string ch = "btn_fcs_" + i.ToString();
                    _change_ch_to_gray(ch);
                    string path = "path_fcs_" + i.ToString();
                    _change_path_to_black(path);
                }
            }
            else
            {
                _change_ch_to_gray(btnCHname);
                for (int i = chstart; i <= chend; i++)
                {
                    string ch = "btn_fcs_" + i.ToString();
                    _change_ch_to_high(ch);
                    string path = "path_fcs_" + i.ToString();
                    _change_path_to_gray(path);
                }
            }
        }

        /// <summary>
        /// Repaints the group button from If_CH_Highlight when a name is given, then all 79 channel
        /// buttons from the snapshot; chdata needs at least 79 entries.
        /// </summary>
        private void _display_back(string btnCHname, List<byte> chdata)
        {
            if (btnCHname != "")
            {
                string str = btnCHname.Remove(0, 10);
                int num = 0;
                int.TryParse(str, out num);
                _GetIndex(num);
                if (If_CH_Highlight)
                {
                    _change_ch_to_high_green(btnCHname);
                }
                else
                {
                    _change_ch_to_gray(btnCHname);
                }
            }
            else { }
            for (int i = 0; i < CHANNELTOTAL; i++)
            {
                string button = "btn_fcs_" + (CHANNELSTART + i).ToString();
                if (chdata[i] == 0)
                {
                    _change_ch_to_high(button);
                }
                else
                {
                    _change_ch_to_gray(button);
                }
            }
        }

        private void _change_ch_to_high_yellow(string chname)
        {
            // FindName returns null for an unknown name, and then the Background assignment throws
            // NullReferenceException; the same holds for each helper below.
            Button tchan = grid_button_CH.FindName(chname) as Button;
            tchan.Background = scbyellow;
        }
        private void _change_ch_to_gray(string chname)
        {
            Button tchan = grid_button_CH.FindName(chname) as Button;
            tchan.Background = scbgray;
        }
        private void _change_ch_to_high(string chname)
        {
            Button tchan = grid_button_CH.FindName(chname) as Button;
            tchan.Background = scbhigh;
        }

        private void _change_ch_to_high_green(string chname)
        {
            Button tchan = grid_button_CH.FindName(chname) as Button;
            tchan.Background = scbhighgreen;
        }

        private void _change_path_to_black(string pathname)
        {
            System.Windows.Shapes.Path tchan = cancas_fcs.FindName(pathname) as System.Windows.Shapes.Path;
            tchan.Stroke = scbblack;
        }

        private void _change_path_to_gray(string pathname)
        {
            System.Windows.Shapes.Path tchan = cancas_fcs.FindName(pathname) as System.Windows.Shapes.Path;
            tchan.Stroke = scbgray;
        }
        /// <summary>
        /// True when the channel counts as enabled, by reference comparison with scbhigh or
        /// scbyellow.
        /// </summary>
        private bool _check_ch(string chname)
        {
            bool ret = false;
            Button tchan = grid_button_CH.FindName(chname) as Button;
            if (tchan.Background == scbhigh || tchan.Background == scbyellow)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Re-reads the tag, then paints each reserved offset yellow when IFF1F2F3 holds. For
        /// example, UnusedCh[2] = 10 paints btn_fcs_2413.
        /// </summary>
        private void _change_f1f2f3_if_yellow()
        {
            bool ret = true;
            _UpdateFCS(ref ret);
            if (IFF1F2F3)
            {
                for (int i = 2; i < UnusedCh.Count; i++)
                {
                    string ch = "btn_fcs_" + (UnusedCh[i] + CHANNELSTART).ToString();
                    _change_ch_to_high_yellow(ch);
                }
            }
        }

        /// <summary>
        /// Applies the same all-disabled test as _change_if_CH_highlight_for_read to every group
        /// from 1 to 14.
        /// </summary>
        private void _change_if_CH_highlight()
        {
            for (int i = 1; i < 15; i++)
            {
                _GetIndex(i);
                int cnt = 0;
                string button = "btn_fcs_ch" + i.ToString();
                for (int j = chstart; j <= chend; j++)
                {
                    string btn = "btn_fcs_" + j.ToString();
                    bool ret = _check_ch(btn);
                    if (!ret)
                    {
                        cnt++;
                    }
                }
                if (cnt == (chend - chstart + 1))
                {
                    _change_ch_to_high_green(button);
                }
                else
                {
                    _change_ch_to_gray(button);
                }
            }
        }
        #endregion
        #region notification
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this window as sender and does nothing when no handler is
        /// attached.
        /// </summary>
        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion
    }
}
