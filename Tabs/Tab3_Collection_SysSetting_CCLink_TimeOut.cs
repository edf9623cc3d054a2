/*
 * Holds a communication timeout as one displayed decimal text plus two hidden one-byte props
 * carrying its low and high halves. _combineText joins the two bytes into a 16-bit value for the
 * text, and _divide_Text splits the text back into them. _checkrule_timeout accepts 20 to 6000 and
 * otherwise shows the timeout error through _Give_Message, which maps a MessageTypes value to the
 * number _GiveMessage switches on. _CheckRule_Write rejects every write while the static IfCheckIp
 * is false, and _ClearAll blanks the displayed text.
 */
using System;
using System.Collections.Generic;
using Quabelix.BasicDef;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;



namespace Quabelix.Tabs
{
    public class Tab3_Collection_SysSetting_CCLink_TimeOut : PropCollection_Text_RF,
                                                     ICanCheckRule,
                                                     ICanGiveMessageBox,
                                                     ICanClearAllData
    {
        /// <summary>
        /// Each value's integer is the number passed to _GiveMessage, so TimeOuterr is 0.
        /// </summary>
        public enum MessageTypes
        {
            TimeOuterr,
        }

        /// <summary>
        /// Static, so one setting governs write checks for every instance.
        /// </summary>
        public static bool IfCheckIp = true;

        /// <summary>
        /// the index of the timeout parts in member list
        /// </summary>
        private int index_comm_timeout_time;
        private int index_comm_timeout_time_low;
        private int index_comm_timeout_time_high;

        public List<int> Prop_Display_Index_List;

        #region  override methods 
        public override string ToString() { return "Collection SysSetting_CCLink_TextBox TAB3"; }
        public override string Collection_Name { get { return "Time Out"; } }

        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define Time Out setting.");

            // Each index is captured just before its prop is added.
            index_comm_timeout_time = memberList.Count;
            Prop_Text_RF prop = new Prop_Text_RF(DisplayString.showstr.GetString("rstr_tblock_comm_timeout_time"));
            MemberList.Add(prop);

            index_comm_timeout_time_low = memberList.Count;
            prop = new Prop_Text_RF("timeoutlow", 4, 11, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT);
            MemberList.Add(prop);

            index_comm_timeout_time_high = memberList.Count;
            prop = new Prop_Text_RF("rtimeouthigh", 4,10,0,7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT);
            MemberList.Add(prop);

            // Only the combined timeout text is shown; the low and high byte props stay hidden.
            Prop_Display_Index_List = new List<int>() { index_comm_timeout_time };

            Text_Display_List = new List<Prop_Text>();
            _add_items_to_displaylist(Prop_Display_Index_List, Text_Display_List);
        }

        public List<Prop_Text> Text_Display_List { get; set; }
        private void _add_items_to_displaylist(List<int> index_list, List<Prop_Text> display_list)
        {
            foreach (var index in index_list)
            {
                display_list.Add(Text_List[index]);
            }
        }

        /// <summary>
        /// Only logs and returns true.
        /// </summary>
        public override bool _Update()
        {
            GeLog._LogLog(ToString() + "  _UpdataValue ");
            bool ret = true;

            return ret;
        }

        #region _UpdataValueRF

        public override bool _UpdateRf()
        {
            bool ret = true;
            try
            {
            }
            catch (Exception)
            {
                
                GeLog._LogLog(ToString()+"combine text failed");

                ret = false;
            }
            return ret;
        }

        private void _combineText()
        {
            int low_ind = index_comm_timeout_time_low;
            int high_ind = index_comm_timeout_time_high;

            byte low = Text_List[low_ind].Prop_Value;
            byte high = Text_List[high_ind].Prop_Value;

            // Little-endian: the low byte comes first. Example: low 44 and high 1 give 44 | 256 =
            // 300.
            UInt16 value = (UInt16)(low | (high << 8));

            Text_List[index_comm_timeout_time].Text = value.ToString();
        }

        #endregion

        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");
            bool ret = true;
            return ret;

        }

        #region _SaveValueRF
        public override bool _SaveRf()
        {
            bool ret = true;
            try
            {
            }
            catch
            {
                GeLog._LogLog(ToString()+"divide text failed");

                ret = false;
            }
 
            return ret;
        }
        private void _divide_Text()
        {
            string text = Text_List[index_comm_timeout_time].Text;
            // Convert.ToUInt16 throws on text that is not a number from 0 to 65535; 300 is split
            // back into low 44 and high 1.
            UInt16 value = Convert.ToUInt16(text);

            Text_List[index_comm_timeout_time_low].Prop_Value = (byte)(value & 0xff);
            Text_List[index_comm_timeout_time_high].Prop_Value = (byte)(value >> 8 & 0xff);
        }

        #endregion

        #endregion

        #region  ICanCheckRule Members

        public bool _CheckRule_Read(bool ret)
        {
            GeLog._LogLog(ToString() + "  _CheckRule_Read ");
            if (ret)
            {
       

            }
            return ret;
        }

        /// <summary>
        /// A false ret is passed through; a true one stays true only while IfCheckIp is set.
        /// </summary>
        public bool _CheckRule_Write(bool ret)
        {

            GeLog._LogLog(ToString() + "  _CheckRule_Write ");
            if (ret)
            {
                if (IfCheckIp)
                {
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }


        /// <summary>
        /// 20 <= x <= 6000
        /// </summary>
        /// <returns></returns>
        private bool _checkrule_timeout()
        {
            GeLog._LogLog(ToString() + "  _checkrule_timeout ");
            bool ret = true;

            // Convert.ToInt32 returns 0 for null text, which fails the range, and throws on
            // non-numeric text, which is not caught here.
            int x = Convert.ToInt32( Text_List[index_comm_timeout_time].Text);
            // Both bounds are inclusive: 20 and 6000 pass, while 19 and 6001 show the message and
            // return false.
            if ((x >= 20) && (x <= 6000))
            { }
            else
            {
                _Give_Message(MessageTypes.TimeOuterr);
                ret = false;
            }
            return ret;
        }

        #endregion

        #region ICanGiveMessageBox Members

        /// <summary>
        /// The cursor is set to the arrow before the blocking message box; numbers other than 0
        /// show nothing.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
            GeLog._LogLog(ToString() + "  _Give_Message ");
            switch (sn)
            {
                case 0:
                    System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_tblock_comm_timeout_time")+DisplayString.showstr.GetString("rstr_message_timeoutwrong"));
                    break;
                default:
                    break;
            }

        }


        public void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }
        #endregion

        #region ICanClearAllData 成员

        /// <summary>
        /// Blanks only the displayed props; any exception is logged and not rethrown.
        /// </summary>
        public void _ClearAll()
        {
            try
            {
                foreach (var item in this.Prop_Display_Index_List)
                {
                    this.Text_List[item].Prop_Content.Text = "";
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }
        }
        #endregion

    }
}
