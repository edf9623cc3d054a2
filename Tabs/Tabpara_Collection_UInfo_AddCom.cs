/*
 * Reads a master's or slave's input and output point counts and, for a master, its IP address and
 * number of living slaves, storing each in a text member that the getters expose. _defineMembers
 * lays out the members and records where each one sits. _Update then runs up to three query steps
 * in order, passing a shared success flag from one step to the next so that a failed step makes
 * the following ones skip their work or receive a false flag. _Tell_Mst_Or_Slave must be called
 * before _Update, because its flags choose which commands run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.ToolKits;
using Quabelix.BasicDef;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Collection_UInfo_AddCom             : 透過新的command來和slave or master溝通
    /// </summary>
    public class Tabpara_Collection_UInfo_AddCom : PropCollection_Text, IUseProgressBar, INeedToKnowMstOrSlv
    {
        #region private fields
        /// <summary>
        /// Handed back to the progress bar on every advance; _Init_Progress_Bar sets it together
        /// with progressbar.
        /// </summary>
        private string progresspassword;
        private Tool_ProgressBar progressbar;

        /// <summary>
        /// Each index_ field is a position taken from MemberList.Count just before its member is
        /// added, so it is only correct while the add order in _defineMembers stays the same.
        /// </summary>
        private int index_in_points;          // input points
        private int index_out_points;         // output points
        private int index_slvliv;             // number of living slaves
        /// <summary>
        /// First of four consecutive members that _get_ip fills and then joins; index_ips + 3 is
        /// the last of them.
        /// </summary>
        private int index_ips;                // ip of slave
        private int index_ip;                 // ip of master

        /// <summary>
        /// Set only by _Tell_Mst_Or_Slave and false by default; with both false, _Update sends no
        /// point commands and skips the IP and living-slave steps.
        /// </summary>
        private bool if_mst;
        private bool if_slv;
        #endregion

        #region protected methods
        protected override void _defineMembers()
        {
            index_in_points = MemberList.Count;
            MemberList.Add(new Prop_Text_RF("inp", 4, 1, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) });
            index_out_points = MemberList.Count;
            MemberList.Add(new Prop_Text_RF("outp", 4, 2, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) });
            index_slvliv = MemberList.Count;
            MemberList.Add(new Prop_Text(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_slv_living"), PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            // The four address parts are added in a loop, so index_ip ends up four past index_ips.
            index_ips = MemberList.Count;
            for (int i = 0; i < 4; i++)
            {
                MemberList.Add(new Prop_Text("ips", PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            }
            index_ip = MemberList.Count;
            // The joined address member starts out with a localized placeholder text until _get_ip
            // overwrites it.
            MemberList.Add(new Prop_Text(LanguageResource.DisplayString.showstr.GetString("rstr_tblock_ip_address"), LanguageResource.DisplayString.showstr.GetString("rstr_tbox_pleaseupdate")));
        }
        protected void _updatepb()
        {
            // No bar exists until _Init_Progress_Bar receives a non-null one, so without a bar
            // this call does nothing.
            if (this.progressbar != null)
            {
                this.progressbar._Update_Progress(this.progresspassword);
            }

            return;
        }


        #endregion

        #region public getter, setter

        public int Master_Input_Number
        {
            // Returns the value after the doubling in _get_in_out_points, not the count the
            // command wrote; for example, a written 8 reads here as 16.
            get { return Text_List[index_in_points].Prop_Value; }
        }

        public int Master_Output_Number
        {
            get { return Text_List[index_out_points].Prop_Value; }
        }

        public int NumOfLivingSlaves
        {
            // Keeps its previous value unless a master update has reached _get_live_slaves.
            get { return Text_List[index_slvliv].Prop_Value; }
        }

        #endregion

        #region public methods

        public void _Tell_Mst_Or_Slave(bool mst, bool slv)
        {
            GeLog._LogLog(ToString() + "  _Tell_Mst_Or_Slave ");
            this.if_mst = mst;
            this.if_slv = slv;
            return;
        }

        public override bool _Save()
        {
            // not data to save
            return true;
        }

        public override bool _Update()
        {
            bool ret = true;

            // The point step runs for either role. The bar advances after each step whatever its
            // outcome, so a master update advances it three times and any other update advances it
            // once.
            ret = this._get_in_out_points(ret);
            this._updatepb();

            if (if_mst)
            {
                ret = this._get_ip(ret);
                this._updatepb();

                ret = this._get_live_slaves(ret);
                this._updatepb();
            }

            return ret;
        }

        #endregion

        #region private methods

        private bool _get_in_out_points(bool ret)
        {
            if (ret)
            {
                try
                {
                    // When both flags are true, the master branch wins. The same command object
                    // runs twice, first with the input member and then with the output member,
                    // each serving as both argument and result target.
                    if (this.if_mst)
                    {
                        Cmd1_01 cmd1 = new Cmd1_01();
                        List<object> para1 = new List<object>();
                        List<object> retk1 = new List<object>();
                        para1.Add(Text_List[index_in_points]); retk1.Add(Text_List[index_in_points]);
                        ret = cmd1._DoCmd(ret, para1, retk1);

                        List<object> para2 = new List<object>();
                        List<object> retk2 = new List<object>();
                        para2.Add(Text_List[index_out_points]);
                        retk2.Add(Text_List[index_out_points]);
                        ret = cmd1._DoCmd(ret, para2, retk2);
                    }
                    else if (this.if_slv)
                    {
                        Cmd3_01 cmd3 = new Cmd3_01();
                        List<object> para1_ = new List<object>();
                        List<object> retk1_ = new List<object>();
                        para1_.Add(Text_List[index_in_points]); retk1_.Add(Text_List[index_in_points]);
                        ret = cmd3._DoCmd(ret, para1_, retk1_);

                        List<object> para2_ = new List<object>();
                        List<object> retk2_ = new List<object>();
                        para2_.Add(Text_List[index_out_points]);
                        retk2_.Add(Text_List[index_out_points]);
                        ret = cmd3._DoCmd(ret, para2_, retk2_);
                    }

                    // Doubling sits outside both branches, so it runs whatever the commands
                    // returned, and also when neither role flag is set.
                    Text_List[index_in_points].Prop_Value *= 2;
                    Text_List[index_out_points].Prop_Value *= 2;

                }
                catch (Exception ext)
                {
                    // Any exception turns the shared flag false, so _get_ip, which tests the flag,
                    // then does nothing.
                    GeLog._LogLog(ext);
                    ret = false;
                }
            }


            return ret;
        }

        private bool _get_ip(bool ret)
        {
            if (ret)
            {
                try
                {
                    Cmd1_24 cmd = new Cmd1_24();
                    List<object> retk = new List<object>();

                    for (int i = 0; i < 4; i++)
                    {
                        retk.Add(Text_List[index_ips + i]);
                    }
                    // No argument list is passed; the four members in retk receive the address
                    // parts.
                    cmd._DoCmd(ret, null, retk);

                    // Joins the four parts with dots; for example, parts 10, 0, 0 and 5 become
                    // 10.0.0.5.
                    Text_List[index_ip].Prop_Content.Text
                        = Text_List[index_ips].Prop_Content.Text + "." + Text_List[index_ips + 1].Prop_Content.Text + "." + Text_List[index_ips + 2].Prop_Content.Text + "." + Text_List[index_ips + 3].Prop_Content.Text;
                }
                catch (Exception ext)
                {
                    GeLog._LogLog(ext);
                    ret = false;
                }
            }

            return ret;
        }

        private bool _get_live_slaves(bool ret)
        {
            // Unlike the other steps, this one does not test the flag itself; it passes the flag
            // into _DoCmd and keeps the flag that call returns.
            Cmd1_03 cmd = new Cmd1_03();
            List<object> retk = new List<object>();
            ret = cmd._DoCmd(ret, null, retk);
            if (ret)
            {
                try
                {
                    // retk[0] must hold a boxed int, because unboxing to int throws for other
                    // types. The byte cast then keeps only the low eight bits, so 300 would be
                    // stored as 44.
                    Text_List[index_slvliv].Prop_Value = (Byte)(int)retk[0];

                }
                catch (Exception ext)
                {
                    // A bad result is only logged here; ret stays true.
                    GeLog._LogLog(ext);
                }
            }
            else
            {
                GeLog._LogLog("no data" + ToString(), GeLog.LogLevels.PredefinedError);
            }

            return ret;
        }

        #endregion

        #region Properties

        public override string Collection_Name
        {
            get { return "Collection Infomation Addcom"; }
        }

        #endregion

        #region IUseProgressBar

        public void _Init_Progress_Bar(Tool_ProgressBar tpb, string p)
        {
            // A null bar is ignored, which leaves any earlier bar and password in place.
            if (tpb != null)
            {
                this.progressbar = tpb;
                this.progresspassword = p;
            }
            return;
        }

        #endregion

    }
}
