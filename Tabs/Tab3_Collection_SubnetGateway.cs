/*
 * Edits a subnet mask and a default gateway as four octet text boxes each, keeps each octet also
 * in a stored text member built with DEC2TXT, and validates the dotted addresses before a write.
 * After the base load, _UpdateRf copies the stored octets into the edit boxes. _CheckRule_Write
 * joins the edit boxes into the two combined text members, checks them against an IPv4 pattern and
 * shows a message box for each failure. _SaveRf hands the stored members' name, the combined
 * field's label, 4 and a dot to _divide_Text, then runs the base save. The fixed positions 0, 1,
 * 2, 6, 10 and 14 used in these methods match what _defineMembers produces only when MemberList
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;

using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.DataAdapter;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_SubnetGateway : PropCollection_Text_RF, ICanCheckRule, ICanClearAllData, ICanGiveMessageBox
    {
        /// <summary>
        /// Values passed through _Give_Message; each number matches a case in _GiveMessage.
        /// </summary>
        public enum MessageTypes
        {
            SubnetMaskerr = 0,
            DefaultGatewayerr = 1,
        }
        #region Define Members
        private int index_subnet;
        private int index_gateway;
        private int index_subnets;
        private int index_gateways;
        /// <summary>
        /// Static, so one setting governs every instance. When it is false, _CheckRule_Write skips
        /// both address checks and returns true if the incoming result was true.
        /// </summary>
        public static bool IfCheckSubnetGateway = true;
        public override string ToString()
        {
            return "Collection SubnetMask/DefaultGateway TAB3";
        }

        public override string Collection_Name
        {
            get { return "SubnetMask & DefaultGateway"; }
        }

        public override List<string> NameList
        {
            // This collection supplies no button captions.
            get { return new List<string>{};
            }
        }

        protected override void _defineMembers()
        {
            GeLog._LogLog(this.ToString() + " Tab3 define SubnetMask DefaultGateway setting.");
            //set text
            //[0]
            index_subnet = MemberList.Count;
            // Position 0 when MemberList starts empty: the combined subnet-mask text that
            // _CheckRule_Write builds and checks. The gateway text follows at position 1.
            MemberList.Add(new Props.Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_subnet_mask")));
            //[1]
            index_gateway = MemberList.Count;
            MemberList.Add(new Props.Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_default_gateway")));

            //[2][3][4][5] subnet
            index_subnets = MemberList.Count;
            // Positions 2 to 5: one edit box per subnet octet, all labelled subnet.
            for (int i = 0; i < 4; ++i)
            {
                MemberList.Add(new Props.Prop_Text_RF("subnet"));
            }

            // Positions 6 to 9: the stored subnet octets, where the loop counter moves the second
            // numeric argument from 6 to 9.
            for (int i = 0; i < 4; ++i)
            {
                MemberList.Add(new Props.Prop_Text_RF("subnets", 5, 6 + i, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            }

            //[10][11][12][13] gateway
            index_gateways = MemberList.Count;
            // index_gateways is 10 here; positions 10 to 13 are the gateway octet edit boxes.
            for (int i = 0; i < 4; ++i)
            {
                MemberList.Add(new Props.Prop_Text_RF("gateway"));
            }

            // Positions 14 to 17: the stored gateway octets, with the second numeric argument
            // running from 10 to 13.
            for (int i = 0; i < 4; ++i)
            {
                MemberList.Add(new Props.Prop_Text_RF("gateways", 5, 10 + i, 0, 7, Props.PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            }

            #region Display List
            //Prop_Display_WAN_List_exweip_set
            Prop_Display_Index_List = new List<int> { index_subnet,//[0]
                                                      index_gateway,// [1]
            };
            Text_Display_List_exweip = new List<Props.Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List, Text_Display_List_exweip);


            //sub gate
            Prop_Display_Index_List_subnet = new List<int> { index_subnets,//[2]
                                                             index_subnets+1,//[3]
                                                             index_subnets+2,//[4]
                                                             index_subnets+3,//[5]
            };
            Text_Display_List_subnet = new List<Props.Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List_subnet, Text_Display_List_subnet);

            Prop_Display_Index_List_gateway = new List<int> { index_gateways,//[10]
                                                                index_gateways+1,//[11]
                                                                index_gateways+2,//[12]
                                                                index_gateways+3,//[13]
            };
            Text_Display_List_gateway = new List<Props.Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List_gateway, Text_Display_List_gateway);

            #endregion
        }

        #region Display List

        //Prop_Display_WAN_List_exweip_set
        public List<Int32> Prop_Display_Index_List;
        public List<Props.Prop_Text> Text_Display_List_exweip { get; set; }

        public List<Int32> Prop_Display_Index_List_subnet;
        public List<Props.Prop_Text> Text_Display_List_subnet { get; set; }

        public List<Int32> Prop_Display_Index_List_gateway;
        public List<Props.Prop_Text> Text_Display_List_gateway { get; set; }

        /// <summary>
        /// Appends the Text_List entry at each given position, in list order.
        /// </summary>
        private void _add_items_to_displaylist(List<Int32> index_list, List<Props.Prop_Text> display_list)
        {
            foreach (var i in index_list)
            {
                display_list.Add(Text_List[i]);
            }
        }
        #endregion

        #endregion

        #region implement ICanUpdate
        public override bool _Update()
        {
            GeLog._LogLog(this.ToString() + "  _UpdataValue ");
            bool ret = _UpdateRf();
            return ret;
        }

        public override bool _UpdateRf()
        {
            bool ret_update = true;
            #region update all from Collection_Data_List           
            // Loads first, so the copies below read the current stored octets.
            _update_Value_from_CollectionData_to_Props();

            // Copies stored subnet octets 6 to 9 into edit boxes 2 to 5, and the next loop copies
            // stored gateway octets 14 to 17 into 10 to 13. The combined texts at 0 and 1 are not
            // rebuilt here.
            for (int i = 0; i < 4; ++i)
            {
                Text_List[2 + i].Prop_Content.Text = Text_List[6 + i].Prop_Content.Text;
            }

            for (int i = 0; i < 4; ++i)
            {
                Text_List[10 + i].Prop_Content.Text = Text_List[14 + i].Prop_Content.Text;
            }
            #endregion
            return ret_update;
        }
        #endregion

        #region implement ICanSave
        public override bool _Save()
        {
            GeLog._LogLog(this.ToString() + "  _SaveValue ");
            bool ret = _SaveRf();
            return ret;
        }

        public override bool _SaveRf()
        {
            bool ret_save = true;
            #region save all to Collection_Data_List
            try
            {
                // Both calls pass the stored members' name, the localized label of the combined
                // field, an octet count of 4 and the dot separator.
                _divide_Text("subnets", DisplayString.showstr.GetString("rstr_tblock_subnet_mask"), 4, ".", MemberList);
                _divide_Text("gateways", DisplayString.showstr.GetString("rstr_tblock_default_gateway"), 4, ".", MemberList);
            }
            catch
            {
                // A failure in either split is logged and makes the result false. The base save
                // below still runs, because it sits outside the try.
                GeLog._LogLog(this.ToString() + "divide text failed");
                ret_save = false;
            }
            _save_Props_to_CollectionData();
            #endregion
            return ret_save;
        }
        #endregion

        #region implement ICanCheckRule
        public bool _CheckRule_Read(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _CheckRule_Read ");
            // Logs and passes ret through; there is no read rule.
            return ret;
        }

        public bool _CheckRule_Write(bool ret)
        {
            GeLog._LogLog(this.ToString() + "  _CheckRule_Write ");
            // When ret is already false, nothing is joined or checked and false is returned.
            if (ret)
            {
                // Joins the edit boxes first, since both checks read the combined texts.
                _combineSubnetMask();
                _combineDefaultGateway();
                if (IfCheckSubnetGateway == true)
                {
                    ret = _checkrule_subnet();
                    // The gateway check is called before && reads ret, so it runs even after a
                    // failed subnet check and both messages can appear. The result is true only if
                    // both checks pass.
                    ret = _checkrule_gateway() && ret;
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds octet0.octet1.octet2.octet3 in the combined subnet text; for example, 255, 255,
        /// 255 and 0 become 255.255.255.0.
        /// </summary>
        private void _combineSubnetMask()
        {
            Text_List[index_subnet].Prop_Content.Text = "";
            for (int i = 0; i < 3; i++)
            {
                Text_List[index_subnet].Prop_Content.Text += Text_List[index_subnets + i].Prop_Content.Text;
                Text_List[index_subnet].Prop_Content.Text += ".";
            }
            Text_List[index_subnet].Prop_Content.Text += Text_List[index_subnets + 3].Prop_Content.Text;
        }

        /// <summary>
        /// Same joining, applied to the gateway octets and the combined gateway text.
        /// </summary>
        private void _combineDefaultGateway()
        {
            Text_List[index_gateway].Prop_Content.Text = "";
            for (int i = 0; i < 3; i++)
            {
                Text_List[index_gateway].Prop_Content.Text += Text_List[index_gateways + i].Prop_Content.Text;
                Text_List[index_gateway].Prop_Content.Text += ".";
            }
            Text_List[index_gateway].Prop_Content.Text += Text_List[index_gateways + 3].Prop_Content.Text;
        }

        private bool _checkrule_subnet()
        {
            GeLog._LogLog(this.ToString() + "  _checkrule_subnet ");
            string pattern = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";
            bool IpisMatch = System.Text.RegularExpressions.Regex.IsMatch(Text_List[0].Prop_Content.Text, pattern);
            if(Text_List[0].Prop_Content.Text == "0.0.0.0")
            {
                IpisMatch = false;
            }
            if (IpisMatch == false)
            {
                _Give_Message(MessageTypes.SubnetMaskerr);
            }
            return IpisMatch;
        }

        private bool _checkrule_gateway()
        {
            GeLog._LogLog(this.ToString() + "  _checkrule_gateway ");
            string pattern = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";
            bool IpisMatch = System.Text.RegularExpressions.Regex.IsMatch(Text_List[1].Prop_Content.Text, pattern);
            if (IpisMatch == false)
            {
                _Give_Message(MessageTypes.DefaultGatewayerr);
            }
            return IpisMatch;
        }
        #endregion

        #region implement ICanGiveMessageBox
        public void _GiveMessage(int sn)
        {
            // Sets the arrow cursor and logs for every code before the switch. Codes 0 and 1 then
            // show their modal message box; any other code shows nothing.
            Quabelix.ToolKits.MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            GeLog._LogLog(this.ToString() + "  _Give_Message ");
            switch (sn)
            {
                case 0:
                    System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_subnetmaskwrong"));
                    break;
                case 1:
                    System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_defaultgatewaywrong"));
                    break;
                default:
                    break;
            }
        }

        public void _Give_Message(MessageTypes mt)
        {
            // Casts the enum to its number, so both entry points share one switch.
            this._GiveMessage((int)mt);
        }
        #endregion

        #region implement ICanClearAll
        public void _ClearAll()
        {
            try
            {
                // Empties the two combined texts and the eight edit boxes; the stored octets at 6
                // to 9 and 14 to 17 keep their text. Errors are logged, not raised.
                foreach (var i in Prop_Display_Index_List)
                {
                    Text_List[i].Prop_Content.Text = "";
                }
                foreach (var i in Prop_Display_Index_List_subnet)
                {
                    Text_List[i].Prop_Content.Text = "";
                }
                foreach (var i in Prop_Display_Index_List_gateway)
                {
                    Text_List[i].Prop_Content.Text = "";
                }
            }
            catch(Exception ex) 
            {
                GeLog._LogLog(ex);
            }
        }
        #endregion
    }
}
