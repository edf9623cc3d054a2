/*
 * Holds one row of the advance-mode remote device table: a 32-byte block of device data
 * (Slave_Data_List) and the text properties built from it. _defineMembers lays out the properties,
 * _Update decodes bytes into them and builds the displayed id, tag and master id, and _Save writes
 * edited values back into the bytes. The block has two layouts, a free one with a last-master id
 * at bytes 8..11 and the tag at 12..26, and a registered one with the tag at 8..22. _ToRegistedAd
 * and _ToFreeAd convert between these layouts, set If_Free and then call _Update, so the display
 * always follows the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.DataAdapter;
using Quabelix.DataCollections;
using Quabelix.ToolKits;
namespace Quabelix.MasterSlave
{
    /// <summary>
    /// 先进模式下使用的数据集合，实例代表表格页面中表格的一行
    /// </summary>
    public class SlaveAdvance : PropCollection_Text_Tunnel
    {
        #region 公用属性
        public override string Collection_Name
        {
            get
            {
                return "Advance Remote";
            }
        }

        public override string ToString()
        {
            return "ADVANCE REMOTE";
        }

        /// <summary>
        /// Set from outside; for registered rows _Update shows it as the master id, and it is
        /// compared against the last master id to set Registed_To_Other_Master.
        /// </summary>
        public string NowMasterId = "";
        public bool channel_over_num = false;

        /// <summary>
        /// Number of trailing bytes that _Save never writes back. With 32 bytes only offsets below
        /// 23 are written, so the request flag at 23 and the limits at 28..31 keep the values the
        /// device sent.
        /// </summary>
        private const int CONTROL_SAVE_MEMBERLIST_LENGTH = 9;//尾部保存数据的点数可不污染PROP LIST，

        /// <summary>
        /// Byte index of the registration request flag; registreq writes it and IfRegisted reads
        /// it, so the list must hold more than 23 bytes.
        /// </summary>
        private const int APP_WANTS_USE_ONE_BYTE_TO_SAVE_FLAG = 23;//我需要用一个字节存下当设备已经被注册的时候的注册申请标志	


        private bool registed_to_other_master = false;//被其他主机注册了

        /// <summary>
        /// When true, IfRegisted reports failure for a non-free row even if the request flag is
        /// still set.
        /// </summary>
        private bool ifRegiFailed = false;//注册失败标示

        /// <summary>
        /// Despite the name, these three hold positions in MemberList/Text_List, taken from its
        /// count while _defineMembers runs; _copy_tags offsets from them.
        /// </summary>
        private int slave_data_list_tags_from_index_ad = 0;//各项条信息tag在PropCollection.Slave_Data_List里的序号
        private int slave_data_list_regitags_from_index_ad = 0;//各项条信息已注册tag在PropCollection.Slave_Data_List里的序号
        private int slave_data_list_freetags_from_index_ad = 0;//各项条信息待注册tag在PropCollection.Slave_Data_List里的序号

        /// <summary>
        /// 此设备所使用通道的显示文字 的PropList的下标，
        /// </summary>
        private int index_in_nums = 0;
        private int index_out_nums = 0;
        private int index_tbl_registed = 0;
        private int index_channel_display = 0;
        private int index_channel_data = 0;
        private int index_slv_id_hex = 0;

        /// <summary>
        /// Free state is kept here as 0/1 and not read from byte 0 of the data list.
        /// </summary>
        private int if_free = 0;
        //设置该远程设备可供使用的通道最大值
        private int index_input_max_limit = 0;
        //设置该远程设备可供使用的通道最小值
        private int index_input_min_limit = 0;

        //设置该远程设备可供使用的通道最大值
        private int index_output_max_limit = 0;
        //设置该远程设备可供使用的通道最小值
        private int index_output_min_limit = 0;

        private int index_tag_display = 0;

        //注册主机ID 的PropList的下标
        private int index_last_regi_display = 0;

        //注册主机ID 在Slave_Data_List中的下标
        private int index_last_regi_data = 0;

        /// <summary>
        /// Builds a new list of eight localized headings on each call; _Update and _defineMembers
        /// use positions 0, 4, 5 and 6, so the order must match the members they name.
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                List<string> lst = new List<string>();

                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_channel"));
                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_inpts"));
                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_outpts"));
                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_registed"));
                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_slvid"));
                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_tag"));
                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_mstid"));
                lst.Add(DisplayString.showstr.GetString(@"rstr_slv_tbl_if_registed"));

                return lst;
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 初始化
        /// </summary>
        public SlaveAdvance()
        {
            GeLog._LogLog(ToString() + " initialazing a Remote.");
        }
        /// <summary>
        /// 初始化一个字节为默认0的集合
        /// </summary>
        /// <param name="datanum">初始化集合大小</param>
        public SlaveAdvance(int datanum)
        {
            // Fills the data list with datanum zero bytes; no members are decoded until _Update
            // runs.
            for (int x = 0; x < datanum; x++)
            {
                this.Collection_Data_List.Add((byte)0);
            }
        }
        /// <summary>
        /// 得到一个Slave_Data_List的新实例，
        /// 并将新新实例所在的属性下标设置成OriginalData,
        /// 
        /// </summary>
        /// <param name="innum"></param>
        /// <param name="outnum"></param>
        public SlaveAdvance(int innum, int outnum)
        {
            // Builds a default free-layout block of 32 bytes: flags and counts at 0..3, slave id
            // 4..7, master id 8..11, tag 12..26, a spare byte at 27 and the four limits at 28..31.
            GeLog._LogLog(ToString() + " initialazing a Remote.");

            Slave_Data_List.Add((byte)0);//0--if_free
            // A count of 9 is stored as 32; any other count is stored doubled, so innum 4 gives
            // byte 1 = 8 and innum 200 overflows the byte cast to 144.
            if (innum == 9)
            {
                Slave_Data_List.Add((byte)32);//1--innum
            }
            else
            {
                Slave_Data_List.Add((byte)(innum * 2));//1--innum
            }
            if (outnum == 9)
            {
                Slave_Data_List.Add((byte)32);//2--outnum
            }
            else
            {
                Slave_Data_List.Add((byte)(outnum * 2));//2--outnum
            }
            Slave_Data_List.Add((byte)0);//3--无用数据
            // All four id bytes set to 0xff make IsDummy true for a newly built row.
            Slave_Data_List.Add((byte)0xff);//4--slvid1
            Slave_Data_List.Add((byte)0xff);//5--slvid2
            Slave_Data_List.Add((byte)0xff);//6--slvid3
            Slave_Data_List.Add((byte)0xff);//7--slvid4

            Slave_Data_List.Add((byte)0xff);//8--masterid1
            Slave_Data_List.Add((byte)0xff);//9--masterid2
            Slave_Data_List.Add((byte)0xff);//10--masterid3
            Slave_Data_List.Add((byte)0xff);//11--masterid4


            // Fifteen ASCII spaces as an empty tag.
            for (int i = 0; i < 15; i++)
            {
                Slave_Data_List.Add((byte)32);
            }
            Slave_Data_List.Add((byte)0);//尾部一字节无用数据-24
            for (int i = 0; i < 4; i++)
            {
                Slave_Data_List.Add((byte)0);
            }
        }
        #endregion
        #region 是否伪从机属性
        /// <summary>
        /// True only when bytes 4..7 all equal 255; an empty list gives false rather than true.
        /// </summary>
        public bool IsDummy
        {
            get
            {
                bool bDummy = true;
                if (Slave_Data_List.Count != 0)
                {
                    for (int i = 4; i < 8; i++)
                    {
                        if (Slave_Data_List[i] != 255)
                        {
                            bDummy = false;
                            break;
                        }
                    }
                }
                else
                {
                    bDummy = false;
                }
                return bDummy;
            }
        }

        #endregion
        #region 属性方法
        /// <summary>
        /// Adds members in a fixed order and records each position in an index field; the accessors
        /// and _Update address Text_List through these fields, so inserting a member must keep them
        /// assigned from MemberList.Count.
        /// </summary>
        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " a remote start to def props.");

            //0
            index_channel_display = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString(@"rstr_slv_tbl_channel")));

            //1
            index_in_nums = MemberList.Count;
            // The numeric arguments follow the same pattern as the id members below, which point
            // at bytes 4..7 and 8..11.
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString(@"rstr_slv_tbl_inpts"), 1, 1, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            //2
            index_out_nums = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString(@"rstr_slv_tbl_outpts"), 1, 2, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

            //3
            index_tbl_registed = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString(@"rstr_slv_tbl_registed"), 1, 3, 7, 7, PropDef_ValueType_Text.CONV_TYPES.ONE2YES_ZERO2NO));

            //4
            index_slv_id_hex = MemberList.Count;
            // The three NOTATRUEDATA members are display-only; _Update fills their text from other
            // members, and the load and save loops skip them.
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString(@"rstr_slv_tbl_slvid"), 0, 0, 0, 0, PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            index_tag_display = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString(@"rstr_slv_tbl_tag"), 0, 0, 0, 0, PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            index_last_regi_display = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel(DisplayString.showstr.GetString(@"rstr_slv_tbl_mstid"), 0, 0, 0, 0, PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));

            // The four slave id bytes, joined by _Update into the member shown under the slave id
            // heading.
            for (int x = 0; x < 4; x++)
            {
                MemberList.Add(new Prop_Text_Tunnel("slv ids", 1, 4 + x, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }
            //记录上次注册主机的ID
            index_last_regi_data = memberList.Count;
            // The four last-master id bytes of the free layout; in the registered layout these
            // bytes hold the start of the tag.
            for (int x = 0; x < 4; x++)
            {
                MemberList.Add(new Prop_Text_Tunnel("lastmstid", 1, 8 + x, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }
            //记录TAG已经注册的
            slave_data_list_regitags_from_index_ad = memberList.Count;
            // Fifteen text-only slots that _copy_tags fills with the tag as read in the registered
            // layout.
            for (int x = 0; x < 15; x++)
            {
                MemberList.Add(new Prop_Text_Tunnel("tagsregi"));
            }
            //记录TAG没有注册的
            slave_data_list_freetags_from_index_ad = memberList.Count;
            for (int x = 0; x < 15; x++)
            {
                MemberList.Add(new Prop_Text_Tunnel("tagsfree"));
            }
            //记录TAG在原数据中的，，，，标度
            slave_data_list_tags_from_index_ad = memberList.Count;
            // Nineteen ASCII members over bytes 8..26, covering both tag positions: the first 15
            // are the registered-layout tag, the last 15 the free-layout tag.
            for (int x = 0; x < 19; x++)
            {
                MemberList.Add(new Prop_Text_Tunnel("tagsdata", 1, 8 + x, 0, 7, PropDef_ValueType_Text.CONV_TYPES.ASCII));
            }
            index_channel_data = MemberList.Count;
            // Data-backed twin of the channel display member; _Update copies its text into
            // ChannelText and _Save copies the display text back before writing.
            MemberList.Add(new Prop_Text_Tunnel(NameList[0], //0
                                   1, 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT_000_WHEN0CLR));




            // Limits read from bytes 28..31, which both layout conversions carry over unchanged.
            index_input_max_limit = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel("frslvinmax", 1, 28, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_input_min_limit = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel("frslvinmin", 1, 29, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));


            index_output_max_limit = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel("frslvoutmax", 1, 30, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            index_output_min_limit = MemberList.Count;
            MemberList.Add(new Prop_Text_Tunnel("frslvoutmin", 1, 31, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));

        }

        /// <summary>
        /// Values match the positions of the first five members added by _defineMembers.
        /// </summary>
        public enum Prop_Indexs
        {
            Channel,
            PointsIn,
            PointsOut,
            Registed,
            SlaveId,
        }
        #endregion
        #region 属性访问器
        /// <summary>
        /// 设备采集数据
        /// </summary>
        public List<byte> Slave_Data_List
        {
            get
            {
                return Collection_Data_List;
            }
            set
            {
                Collection_Data_List = value;
            }
        }
        /// <summary>
        /// 此设备所使用通道的显示文字
        /// </summary>
        public Prop_Text ChannelPropAd
        {
            get
            {
                return Text_List[index_channel_display];
            }
            set
            {
                Prop_Text p = (Prop_Text)memberList[index_channel_display];
                p = value;
            }
        }

        ///////////////
        /// <summary>
        /// 此设备所使用通道的显示文字
        /// </summary>
        public string ChannelText
        {
            get
            {
                return ChannelPropAd.Prop_Content.Text;
            }
            set
            {
                ChannelPropAd.Prop_Content.Text = value;
            }
        }

        public int InputSizeAd
        {
            get
            {
                // Returns the raw value of byte 1 as last decoded by _Update, so for a row built
                // with innum 4 it is 8.
                return Text_List[index_in_nums].Prop_Value;
            }
        }

        public int OutputSizeAd
        {
            get
            {
                return Text_List[index_out_nums].Prop_Value;
            }
        }



        /// <summary>
        /// 设备IDHEX
        /// </summary>
        public string SlaveId_Dec_AD
        {
            get
            {
                // Decimal values joined with no separator, so bytes 1,2,3,4 give "1234" and a
                // dummy row gives "255255255255".
                return Slave_Data_List[4].ToString()
                     + Slave_Data_List[5].ToString()
                     + Slave_Data_List[6].ToString()
                     + Slave_Data_List[7].ToString();
            }
        }
        /// <summary>
        /// 从机显示的设备ID
        /// </summary>
        public string UnitIdAd
        {
            get
            {
                // Dummy rows show a localized dummy label instead of the joined hex id.
                if (this.IsDummy)
                {
                    return DisplayString.showstr.GetString("rstr_dummyslv_dummy");
                }
                else
                {
                    return Text_List[index_slv_id_hex].Prop_Content.Text;
                }
            }
            set
            {
                Text_List[index_slv_id_hex].Prop_Content.Text = value;
            }
        }
        /// <summary>
        /// 从机被注册的主机ID（HEX）
        /// </summary>
        public string RegistedMasterIdAd
        {
            get
            {
                return Text_List[index_last_regi_display].Prop_Content.Text;
            }
            set
            {
                Text_List[index_last_regi_display].Prop_Content.Text = value;
            }
        }
        /// <summary>
        /// 从机当前（注册/未注册）的标签
        /// </summary>
        public string TagAd
        {
            get
            {
                return Text_List[index_tag_display].Prop_Content.Text;
            }
        }
        /// <summary>
        /// 从机是否注册的显示文字
        /// </summary>
        public string IfRegisted
        {
            get
            {
                string ifRegisted = "";
                // Free rows always show the free text; otherwise a failed registration wins over a
                // pending request (flag byte equal to 1), and anything else counts as registered.
                if (!If_Free)
                {
                    if (this.ifRegiFailed)
                    {
                        ifRegisted = DisplayString.showstr.GetString("rstr_tbox_slvmessage_failed");//"注册失败";
                    }
                    else if (Slave_Data_List[APP_WANTS_USE_ONE_BYTE_TO_SAVE_FLAG] == 1)
                    {
                        ifRegisted = DisplayString.showstr.GetString("rstr_tbox_slvmessage_wait");//"等待确认";
                    }
                    else
                    {
                        ifRegisted = DisplayString.showstr.GetString("rstr_tbox_slvmessage_registered");//"已注册";
                    }
                }
                else
                {
                    ifRegisted = DisplayString.showstr.GetString("rstr_tbox_slvmessage_free");//"空闲";
                }

                return ifRegisted;
            }
        }
        /// <summary>
        /// 仅用于计算机本端
        /// 设置该远程设备可供使用的通道最大值
        /// </summary>
        public int InputMaxSize
        {
            get
            {
                // Decoded from byte 28; like the other three limits it is only current after
                // _Update.
                return Text_List[index_input_max_limit].Prop_Value;
            }
        }

        /// <summary>
        /// 仅用于计算机本端
        /// 设置该远程设备可供使用的通道最小值
        /// </summary>
        public int InputMinSize
        {
            get
            {
                return Text_List[index_input_min_limit].Prop_Value;
            }
        }

        /// <summary>
        /// 仅用于计算机本端
        /// 设置该远程设备可供使用的通道最大值
        /// </summary>
        public int OutputMaxSize
        {
            get
            {
                return Text_List[index_output_max_limit].Prop_Value;
            }
        }

        /// <summary>
        /// 仅用于计算机本端
        /// 设置该远程设备可供使用的通道最小值
        /// </summary>
        public int OutputMinSize
        {
            get
            {
                return Text_List[index_output_min_limit].Prop_Value;
            }
        }

        /// <summary>
        /// 仅用于计算机本端该远程设备是否空闲
        /// </summary>
        public bool If_Free
        {
            get
            {
                return if_free == 1 ? true : false;
            }
            set
            {
                // Raises a change notification on each assignment, even when the value is
                // unchanged.
                if_free = value == true ? 1 : 0;
                OnPropertyChanged("If_Free");
            }
        }

        /// <summary>
        /// 仅用于计算机本端该远程设备通道是否超出数量
        /// </summary>
        public bool Channel_Over_Num
        {
            get
            {
                return channel_over_num;
            }
            set
            {
                channel_over_num = value;
                OnPropertyChanged("Channel_Over_Num");
            }
        }

        /// <summary>
        /// 仅用于计算机本端该远程设备是否已被其他主机注册
        /// </summary>
        public bool Registed_To_Other_Master
        {
            get
            {
                return registed_to_other_master;
            }
            set
            {
                registed_to_other_master = value;
                OnPropertyChanged("Registed_To_Other_Master");
            }
        }

        /// <summary>
        /// 协处理器用到的字段
        /// 告诉协处理器要注意啦！
        /// </summary>
        private byte registreq
        {
            set
            {
                // Write-only; a value of 1 is what IfRegisted treats as a pending request.
                Slave_Data_List[APP_WANTS_USE_ONE_BYTE_TO_SAVE_FLAG] = value;
            }
        }
        #endregion
        #region 数据更新
        public override bool _Update()
        {
            bool currentResult = true;
            GeLog._LogLog(ToString() + " starting to update a Advance Slave.");
            // Decodes every data-backed member from the bytes before any text is combined, so
            // later steps read fresh values.
            foreach (Prop_Text_Tunnel prop in MemberList)
            {
                _update_from_collection_to_props(prop);
            }
            try
            {
                // A failure here is logged and makes the result false, but the remaining steps
                // still run.
                _combineText("slv ids", NameList[4], 4, "", MemberList);
            }
            catch (Exception e)
            {
                GeLog._LogLog(ToString() + " Remote combine text error." + e.ToString(), GeLog.LogLevels.FatalError);
                currentResult = false;
            }
            // Must follow the loop above, as it reads the freshly decoded tag members.
            this._copy_tags();

            ChannelText = Text_List[index_channel_data].Prop_Content.Text;
            try
            {
                // The free state chooses which tag copy and which master id are shown, matching
                // the byte layout _ToFreeAd and _ToRegistedAd produce.
                if (!If_Free)
                {
                    _combineText("tagsregi", NameList[5], 15, "", MemberList);
                    Text_List[index_last_regi_display].Prop_Content.Text = this.NowMasterId;
                }
                else
                {
                    _combineText("tagsfree", NameList[5], 15, "", MemberList);
                    _combineText("lastmstid", NameList[6], 4, "", MemberList);
                    // An all-zero last master id, as _ToFreeAd writes, is shown as empty.
                    if (Text_List[index_last_regi_display].Prop_Content.Text == "00000000")
                    {
                        Text_List[index_last_regi_display].Prop_Content.Text = "";
                    }
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(ToString() + " Remote combine text error 2/2." + e.ToString(), GeLog.LogLevels.FatalError);
                currentResult = false;
            }

            // In the registered branch the display was just set to NowMasterId, so the comparison
            // fails and the flag ends false; a free row whose last master id is non-empty, not all
            // zero and differs from NowMasterId sets it true.
            if ((NowMasterId != RegistedMasterIdAd) && RegistedMasterIdAd != "00000000" && RegistedMasterIdAd != "")
            {
                Registed_To_Other_Master = true;
            }
            else
            {
                Registed_To_Other_Master = false;
            }

            return currentResult;
        }

        private void _update_from_collection_to_props(Prop_Text_Tunnel pts)
        {
            
            //将信息从Slave_Data_List转移到PROPLLIST
            GeLog._LogLog(ToString() + " remote start to update collections.");
            // Only members marked as true data and whose offset lies inside the list are decoded;
            // the value is the bit range from start to end bit of that byte.
            if (pts.Prop_SaveSpec.SaveSpec_IsTrueData == 1)
            {
                if (pts.Prop_SaveSpec.SaveSpec_Offset < Slave_Data_List.Count)
                {
                    byte tempByte = Slave_Data_List[pts.Prop_SaveSpec.SaveSpec_Offset];
                    Quabelix.ToolKits.Tool_TransKits_Bit tkb = new Quabelix.ToolKits.Tool_TransKits_Bit();
                    pts.Prop_Value = (byte)tkb._Trans_Byte_To_Bit(tempByte, pts.Prop_SaveSpec.SaveSpec_StartBit, pts.Prop_SaveSpec.SaveSpec_EndBit);
                }
            }
        }

        private void _copy_tags()
        {
            GeLog._LogLog(ToString() + " remote start to copy tags.");

            for (int x = 0; x < 15; x++)
            {
                Text_List[slave_data_list_regitags_from_index_ad + x].Prop_Content.Text = Text_List[slave_data_list_tags_from_index_ad + x + 0].Prop_Content.Text;
                Text_List[slave_data_list_freetags_from_index_ad + x].Prop_Content.Text = Text_List[slave_data_list_tags_from_index_ad + x + 4].Prop_Content.Text;
            }
        }

        #endregion
        #region 数据保存
        public override bool _Save()
        {
            GeLog._LogLog(ToString() + " starting save values of a remote.");
            // Copies the edited channel text into its data-backed member first, so the loop below
            // saves it.
            Text_List[index_channel_data].Prop_Content.Text = Text_List[index_channel_display].Prop_Content.Text;
            bool currentResult = true;
            // An exception is logged and stops the loop, yet the method still returns true.
            try
            {
                foreach (Prop_Text_Tunnel prop in MemberList)
                {
                    _save_from_props_to_collections(prop);
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }

            return currentResult;
        }
        private void _save_from_props_to_collections(Prop_Text_Tunnel pts)
        {
            //将信息从从PROPLLIST转移到Slave_Data_List
            GeLog._LogLog(ToString() + " remote start to save collections.");
            if (pts.Prop_SaveSpec.SaveSpec_IsTrueData == 1)
            {
                // Writes only the member's bit range into the existing byte, leaving its other
                // bits, and only for offsets before the trailing nine bytes.
                if (pts.Prop_SaveSpec.SaveSpec_Offset < Slave_Data_List.Count - CONTROL_SAVE_MEMBERLIST_LENGTH)
                {
                    byte tempByte = Slave_Data_List[pts.Prop_SaveSpec.SaveSpec_Offset];
                    Quabelix.ToolKits.Tool_TransKits_Bit tkb = new Quabelix.ToolKits.Tool_TransKits_Bit();
                    tempByte = (byte)tkb._Trans_Bit_To_Byte(tempByte, pts.Prop_SaveSpec.SaveSpec_StartBit, pts.Prop_SaveSpec.SaveSpec_EndBit, pts.Prop_Value);
                    Slave_Data_List[pts.Prop_SaveSpec.SaveSpec_Offset] = tempByte;
                }
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// 协处理器用到的方法
        /// </summary>
        internal void _ToRegistedAd()
        {
            GeLog._LogLog(ToString() + " registing a remote.");
            // Converts the free layout to the registered one only when the length equals the
            // adapter's size at index 1; otherwise just the flag changes and the display
            // refreshes.
            if (Slave_Data_List.Count == DataAdapter_NFC_Tunnel_For_Slave_Advance.Num_Of_Bytes_in_one_Slave[1])
            {
                List<byte> tempLost = new List<byte>(Slave_Data_List);
                Slave_Data_List.Clear();
                for (int x = 0; x < 8; x++)
                {
                    Slave_Data_List.Add(tempLost[x]);
                }
                // The tag at bytes 12..26 moves to 8..22, dropping the last-master id at 8..11.
                for (int x = 12; x < 27; x++)
                {
                    Slave_Data_List.Add(tempLost[x]);
                }
                // Bytes 23 and 24 become zero, which clears the registration request flag.
                Slave_Data_List.Add((byte)0);
                Slave_Data_List.Add((byte)0);
                for (int x = 0; x < 3; x++)
                {
                    Slave_Data_List.Add((byte)0);
                }
                // The limits stay at 28..31, giving 8 + 15 + 2 + 3 + 4 = 32 bytes.
                for (int x = 0; x < 4; x++)
                {
                    Slave_Data_List.Add(tempLost[28 + x]);
                }
            }
            // _Update runs after the flag change so it picks the registered tag branch.
            If_Free = false;
            _Update();
        }

        /// <summary>
        /// 协处理器用到的方法
        /// </summary>
        internal void _ToFreeAd()
        {
            GeLog._LogLog(ToString() + " freeing a remote.");

            // Reverse of _ToRegistedAd, applied only when the length equals the adapter's size at
            // index 0.
            if (Slave_Data_List.Count == DataAdapter_NFC_Tunnel_For_Slave_Advance.Num_Of_Bytes_in_one_Slave[0])
            {
                List<byte> tempLost = new List<byte>(Slave_Data_List);
                Slave_Data_List.Clear();
                for (int x = 0; x < 8; x++)
                {
                    Slave_Data_List.Add(tempLost[x]);
                }
                // The last-master id becomes zero, which _Update then shows as empty.
                for (int x = 8; x < 12; x++)
                {
                    Slave_Data_List.Add((byte)0);
                }
                // Shifts the tag from 8..22 back to 12..26.
                for (int x = 12; x < 27; x++)
                {
                    Slave_Data_List.Add(tempLost[x - 4]);
                }
                // Byte 24 of the registered layout becomes the spare byte 27, keeping the total at
                // 32.
                Slave_Data_List.Add(tempLost[24]);
                for (int x = 28; x < 32; x++)
                {
                    Slave_Data_List.Add(tempLost[x]);
                }
            }
            If_Free = true;
            _Update();
        }

        internal void _ClrRegistReq()
        {
            // Clears byte 23 so IfRegisted no longer reports a pending request.
            this.registreq = 0;
        }

        internal void _SetRegistReq()
        {
            this.registreq = 1;
        }

        /// <summary>
        /// 仅用于计算机本端该远程设备是否注册失败
        /// </summary>
        public bool IfRegiFailed
        {
            get
            {
                return ifRegiFailed;
            }
            set
            {
                ifRegiFailed = value;
                OnPropertyChanged("IfRegiFailed");
            }
        }
        #endregion

    }
}
