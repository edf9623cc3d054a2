/*
 * A WPF user control for a CC-Link settings tab: it fills the station-number combo box with "1" to
 * "64" and binds its DataContext to the first MemberList entry of a Tab3_TAB_CCLinkSet instance.
 * The save and factory-default buttons pass work to that same instance. Changing the mode trims or
 * extends the station list so the top selectable station still fits the occupied stations within
 * 64.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Quabelix
{
    /// <summary>
    /// tab3.cc-link.xaml 的互動邏輯
    /// </summary>
    public partial class CC_Link : UserControl
    {
        public Tabs.Tab3_TAB_CCLinkSet tab3cclink = new Tabs.Tab3_TAB_CCLinkSet();

        public CC_Link()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because cb_station_num is created there.
            _set_tab3_cclinkset();
        }

        public void _set_tab3_cclinkset()
        {
            _set_combo_station_num_items();
            // Binding needs MemberList to hold at least one entry.
            this.DataContext = tab3cclink.MemberList[0];
        }

        private void _tab3_cclinksetting_btn_clicked_saveall(object sender, RoutedEventArgs e)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " start to save Tab3 Unit Setting.");
            // Passes this control to the settings object before _Save is called.
            tab3cclink._TransUserControlSource(this);
            tab3cclink._Save();
        }

        private void _tab3_cclinksetting_clickedfactory_default(object sender, RoutedEventArgs e)
        {
            ToolKits.GeLog._LogLog(this.ToString() + " Tab3 Unit Setting start to use default values.");
            tab3cclink._UseDefault();
        }

        //自動更新裝置站號
        private void cb_Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The count serves as the highest listed number, which holds only while items stay
            // contiguous from "1".
            int station_count = cb_station_num.Items.Count;
            string have_num_item_select = txblock_have_num.Text;
            // Empty text skips the update, and values other than 1 to 4 leave the list unchanged.
            if (have_num_item_select != "")
            {
                short have_num = Convert.ToInt16(have_num_item_select);
                if (have_num == 1) //使用佔用站 1站
                {
                    for (int i = station_count + 1; i < 65; i++)
                    {
                        cb_station_num.Items.Add(i.ToString());
                    }
                }
                else if (have_num == 2) //佔用站 2站
                {
                    if (station_count < 64)
                    {
                        // For example, a count of 62 adds only "63", so stations 1 to 63 remain.
                        for (int i = station_count + 1; i < 64; i++)
                        {
                            cb_station_num.Items.Add(i.ToString());
                        }
                    }
                    else
                    {
                        cb_station_num.Items.Remove("64");
                    }
                }
                else if (have_num == 3) //佔用站 3站
                {
                    if (station_count > 62)
                    {
                        for (int i = station_count; i > 62; i--)
                        {
                            cb_station_num.Items.Remove(i.ToString());
                        }
                    }
                    else
                    {
                        for (int i = (station_count + 1); i < 63; i++)
                        {
                            cb_station_num.Items.Add(i.ToString());
                        }
                    }
                }
                else if (have_num == 4) //佔用站 4站
                {
                    // At a count of 64 this removes "64", "63" and "62", leaving 1 to 61, since 61
                    // plus 3 gives 64.
                    for (int i = station_count; i > 61; i--)
                    {
                        cb_station_num.Items.Remove(i.ToString());
                    }
                }
            }
        }


        public void _set_combo_station_num_items()
        {
            for (int i = 1; i < 65; i++)
            {
                cb_station_num.Items.Add(i.ToString());
            }
        }
    }
}
