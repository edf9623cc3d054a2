/*
 * Edits a MAC and an IP address as text properties, split between combined display entries and
 * per-byte entries. _UpdateRf loads the stored values, joins the six "macs" bytes with colons into
 * the MAC entry, and copies the four "ips" values into four editable "ip" boxes. _CheckRule_Write
 * joins those boxes with dots into the IP entry and checks it with a regular expression. _SaveRf
 * passes the IP entry to _divide_Text with the "ips" name before writing all members back. Members
 * are reached through index fields and fixed offsets, so their order in _defineMembers must not
 * change.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quabelix;

using Quabelix.DataCollections;
using Quabelix.ToolKits;
using Quabelix.Props;

using Quabelix.BasicDef;

using Quabelix.LanguageResource;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_MacIP : PropCollection_Text_RF, ICanCheckRule, ICanGiveMessageBox, ICanClearAllData
    {
        /// <summary>
        /// Static, so one setting covers every instance; when false, _CheckRule_Write accepts the
        /// combined IP text without the regex check or message.
        /// </summary>
        public static bool IfCheckIp = true;

        /// <summary>
        /// _GiveMessage casts its int argument to this enum, so a value with no case shows nothing.
        /// </summary>
        public enum MessageTypes
        {
            IPerr = 0
        }
        public override String ToString()
        {
            return "Collection MAC/IP TAB3";
        }



        public override String Collection_Name
        {
            get
            {
                return "Mac & IP";
            }
        }

        public override List<String> NameList
        {
            get
            {
                List<String> names = new List<string>();
                names.Add(DisplayString.showstr.GetString("rstr_tblock_MAC"));
                names.Add(DisplayString.showstr.GetString("rstr_tblock_ip_address"));

                return names;
            }
        }


        /// <summary>
        /// Each index is MemberList.Count read just before the matching add, which makes it the
        /// position of that member.
        /// </summary>
        private int index_mac;
        private int index_ip;
        private int index_ver_full;
        private int index_ips;

        public List<int> Prop_Display_Index_List;
        public List<int> Prop_Display_Index_List_ips;

        /// <summary>
        /// If MemberList starts empty, the order is 0 MAC, 1 IP, 2–5 ip boxes, 6–11 macs, 12–15 ips
        /// and 16–24 vers; the literals 1, 2 and 12 used later depend on this layout.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define MAC IP setting.");
            index_mac = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_MAC")));//HEX TEXT 16 - 0,1,2,3,4,5

            index_ip = MemberList.Count;
            MemberList.Add(new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_ip_address")));



            //IP2 Text
            index_ips = memberList.Count;
            // index_ips is read before these four boxes are added, so it marks the ip boxes and
            // not the "ips" entries further down.
            for (int ip_index = 0; ip_index < 4; ip_index++)
            {
                MemberList.Add(new Prop_Text_RF("ip"));//IP0 TEXT 8 - 0,1,2,3
            }


            //MAC2 Text
            for (int mac_index = 0; mac_index < 6; mac_index++)
            {
                // Six entries converted with HEX2TXT_00; _UpdateRf joins them with ":" into the
                // MAC entry.
                MemberList.Add(new Prop_Text_RF("macs", 1, 5 + mac_index, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));//MAC0 HEX 16 - 0,1,2,3,4,5
            }


            //IPS2 Text
            for (int ips_index = 0; ips_index < 4; ips_index++)
            {
                // Four DEC2TXT entries whose text _UpdateRf copies into the ip boxes.
                MemberList.Add(new Prop_Text_RF("ips", 5, 2 + ips_index, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));//IP0 DEC - 0,1,2,3
            }

            index_ver_full = MemberList.Count;
            for (int ver_index = 0; ver_index < 9; ver_index++)
            {
                MemberList.Add(new Prop_Text_RF("vers", 8, 0 + ver_index, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            }

            Prop_Display_Index_List = new List<int>() { index_mac, index_ip };
            Text_Display_List = new List<Prop_Text>();
            // Indices taken from MemberList are used directly on Text_List, so both lists are
            // treated as having the same order.
            _add_items_to_displaylist(Prop_Display_Index_List, Text_Display_List);

            Prop_Display_Index_List_ips = new List<int>() { index_ips, index_ips + 1, index_ips + 2, index_ips + 3 };
            Text_Display_List_ips = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List_ips, Text_Display_List_ips);
        }
        public List<Prop_Text> Text_Display_List { get; set; }
        public List<Prop_Text> Text_Display_List_ips { get; set; }

        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text> display_list)
        {
            foreach (int display_index in index_list)
            {
                display_list.Add(Text_List[display_index]);
            }
        }

        public override bool _Update()
        {
            GeLog._LogLog(ToString() + "  _UpdataValue ");

            bool ret = _UpdateRf();
            return ret;
        }

        public override bool _UpdateRf()
        {
            bool ret = true;
            String old_macs = "";
            // The previous MAC text is kept only if it was not all zeros; otherwise old_macs stays
            // "".
            if (Text_List[index_mac].Text != "00:00:00:00:00:00")
            {
                old_macs = Text_List[index_mac].Text;
            }
            // This load is outside the try, so an exception here reaches the caller instead of
            // returning false.
            _update_Value_from_CollectionData_to_Props();
            try
            {
                _combineText("macs", DisplayString.showstr.GetString("rstr_tblock_MAC"), 6,
                    ":", MemberList);
            }
            catch
            {
                GeLog._LogLog(ToString() + "combine text failed");
                ret = false;
            }

            // With i = 0 this copies Text_List[12] (first "ips" entry) into Text_List[2] (first ip
            // box); it runs even if combining the MAC failed.
            for (int i = 0; i < 4; i++)
            {
                Text_List[2 + i].Prop_Content.Text = Text_List[12 + i].Prop_Content.Text;
            }

            // If the loaded MAC is all zeros, the previous text is restored; if the previous text
            // was also all zeros, the entry becomes "".
            if (Text_List[index_mac].Text == "00:00:00:00:00:00")
            {
                //Controller is in regist mode.
                Text_List[index_mac].Text = old_macs;
            }

            return ret;
        }


        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }

        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
                // A failed split is logged, but the members are still saved and false is returned.
                _divide_Text("ips", DisplayString.showstr.GetString("rstr_tblock_ip_address"), 4, ".", MemberList);
            }
            catch
            {
                GeLog._LogLog(ToString() + "divide text failed");
                ret = false;
            }

            _save_Props_to_CollectionData();

            return ret;
        }

        /// <summary>
        /// Passes the incoming result through unchanged.
        /// </summary>
        public bool _CheckRule_Read(bool ret)
        {
            GeLog._LogLog(ToString() + "  _CheckRule_Read ");
            if (ret)
            {
            }

            return ret;
        }
        /// <summary>
        /// Only when the earlier checks passed does it combine and validate; a false input is
        /// returned at once and the IP text is left as it was.
        /// </summary>
        public bool _CheckRule_Write(bool ret)
        {
            GeLog._LogLog(ToString() + "  _CheckRule_Write ");
            if (ret)
            {
                _combineIp();
                if (IfCheckIp)
                {
                    ret = _checkrule_ip();
                }
                else
                {
                    ret = true;
                }
            }
            return ret;

        }

        private void _combineIp()
        {
            Text_List[index_ip].Prop_Content.Text = "";
            for (int i = 0; i < 3; i++)
            {
                Text_List[index_ip].Prop_Content.Text += Text_List[index_ips + i].Prop_Content.Text;
                Text_List[index_ip].Prop_Content.Text += ".";
            }
            Text_List[index_ip].Prop_Content.Text += Text_List[index_ips + 3].Prop_Content.Text;

        }

        private bool _checkrule_ip()
        {
            GeLog._LogLog(ToString() + "  _checkrule_ip ");
            String str = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";
            // Text_List[1] is the combined IP entry when the list starts empty.
            bool ret = System.Text.RegularExpressions.Regex.IsMatch(Text_List[1].Prop_Content.Text, str);
            if (Text_List[1].Prop_Content.Text == "0.0.0.0")
            {
                ret = false;
            }
            if (!ret)
            {
                _Give_Message(MessageTypes.IPerr);
            }
            return ret;

        }

        #region MessageBox

        /// <summary>
        /// Restores the arrow cursor before the blocking message box appears.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            GeLog._LogLog(ToString() + "  _Give_Message ");
            MessageTypes mt = (MessageTypes)sn;
            switch (mt)
            {
                case MessageTypes.IPerr:
                    System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_ipwrong"));
                    break;
            }

        }

        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }


        #endregion


        /// <summary>
        /// Clears only the MAC, IP and four ip boxes; exceptions are logged and swallowed, so
        /// entries after a failing one stay unchanged.
        /// </summary>
        public void _ClearAll()
        {
            try
            {
                foreach (int i in Prop_Display_Index_List)
                {
                    Text_List[i].Prop_Content.Text = "";
                }
                foreach (int i in Prop_Display_Index_List_ips)
                {
                    Text_List[i].Prop_Content.Text = "";
                }

            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }
        }
    }
}
