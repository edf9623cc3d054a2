/*
 * Fills the detail rows shown for a tree node: each row is a property collection whose Text is
 * refreshed from the node's info list or from command replies. The base class's _Update picks one
 * of six virtual hooks by the unit type stored in TDIInfo_List, runs _doAfterUpdate when the hook
 * succeeds and puts the please-update prompt back when it fails. TDI_ProductID and TDI_ProductName
 * copy info entries into Text through the _Update(bool) overload. TDI_Tag sends a read command
 * chosen by unit type and joins the returned text pieces into its TAG member and its own Text.
 * TDIInfo_List must be set before any update, since every path reads it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization ;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props ;
using Quabelix.DataCollections;
using Quabelix.AddCommand ;
using Quabelix.NoWire ;
using Quabelix.TreeDefinition;
using System.Windows.Controls;
using Quabelix.BasicDef;
using static Quabelix.TreeDefinition.TreeDef;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// Derived rows override Collection_Name for the label and one or more update hooks for the
    /// value.
    /// </summary>
    public abstract class TreeDetailItem : PropCollection_Text, IText
    {
        #region TDIs master&detail


        protected string title;
        protected ITakePartInTreeView mTreeUnit;
        /// <summary>
        /// Reads go through Collection_Name, so a derived row's label override is what Title shows;
        /// the setter stores title and notifies bindings.
        /// </summary>
        public virtual string Title { get { return Collection_Name; }
            set { title = value; OnPropertyChanged("Title"); }
        }
        public virtual string Text { get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }


        /// <summary>
        /// Starts true and is written only through the setter, which notifies bindings on every
        /// assignment.
        /// </summary>
        bool statusOK = true;
        public bool StatusOK
        {
            get
            {
                return statusOK;
            }
            set
            {
                statusOK = value;
                OnPropertyChanged("StatusOK");
            }
        }

        public TreeDetailItem(ITakePartInTreeView treeunit)
        {
            mTreeUnit = treeunit;
        }

        public TreeDetailItem()
        {
        }

        public TreeDetailItem(string titlein)
        {
            title = titlein;
        }


        /// <summary>
        /// Field initializers run before this body, so infolistin replaces the empty default list.
        /// </summary>
        public TreeDetailItem(string titlein, TDIInfos infolistin)
        {
            title = titlein ;
            TDIInfo_List = infolistin;
        }

        public TreeDetailItem(TDIInfos infolistin)
        {
            TDIInfo_List = infolistin;
        }

        /// <summary>
        /// Replaced by the list-taking constructors and by _TransTDIInfo; _Update reads UnitType
        /// from whichever list is current when it is called.
        /// </summary>
        public TDIInfos TDIInfo_List = new TDIInfos();

        public void _TransTDIInfo(TDIInfos infolistin)
        {
            TDIInfo_List = infolistin;
        }

        /// <summary>
        /// The default label is ToString(); each derived row here overrides it with a localized
        /// resource string.
        /// </summary>
        public override string Collection_Name
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// Shown until an update succeeds; _Update writes it back whenever an update fails.
        /// </summary>
        string text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate");

        protected override void _defineMembers()
        {
        }

        public override bool _Update()
        {
            bool ret = true;
            // Content is dynamic, so the enum cast happens at runtime and any value outside the
            // six cases reaches default. Example: an MSLAVE node on a TDI_Tag row runs
            // _updateMSlave, which issues Cmd2_01All.
            switch ((TreeConstructTypes)TDIInfo_List.UnitType.Content)
            {
                case TreeConstructTypes.MASTER:
                    ret = _updateMaster();
                    break;
                case TreeConstructTypes.ROOTSLAVE:
                    ret = _updateRootSlave();
                    break;
                case TreeConstructTypes.MSLAVE:
                    ret = _updateMSlave();
                    break;
                case TreeConstructTypes.SLOT_MASTER:
                    ret = _updateSlotMaster();
                    break;
                case TreeConstructTypes.SLOT_ROOTSLAVE:
                    ret = _updateSlotRootSlave();
                    break;
                case TreeConstructTypes.SLOT_MSLAVE:
                    ret = _updateSlotMSlave();
                    break;
                default:
                    GeLog._LogLog("Fatal error in update io size " + this.ToString());
                    ret = false;
                    break;
            }
            // The result of _doAfterUpdate is ignored; only the hook's result decides what _Update
            // returns.
            if (ret)
                _doAfterUpdate();
            else
            {
                // Writes the field directly, bypassing the setter, so Text is raised by hand to
                // make bindings redraw the prompt.
                text = DisplayString.showstr.GetString("rstr_tbox_pleaseupdate");
                this.OnPropertyChanged("Text");
            }
            return ret;
        }

        internal void ZiBao()
        {
            // Both go through their setters, so each raises its own change notification.
            Title = " ";
            Text = " ";
        }

        /// <summary>
        /// Every hook returns true by default, so a row that overrides none of them succeeds
        /// without changing Text.
        /// </summary>
        protected virtual bool _updateMaster()
        {
            return true;
        }

        protected virtual bool _updateRootSlave()
        {
            return true;
        }

        protected virtual bool _updateMSlave()
        {
            return true;
        }

        protected virtual bool _updateSlotMSlave()
        {
            return true;
        }
        protected virtual bool _updateSlotRootSlave()
        {
            return true;
        }
        protected virtual bool _updateSlotMaster()
        {
            return true;
        }
        protected virtual bool _doAfterUpdate()
        {
            return true;
        }
	 
	    #endregion

	}
	public class TDI_ProductID : TreeDetailItem
    {
        public override string Collection_Name
        {
            get
            {
                return  DisplayString.showstr.GetString("rstr_treedetail_product_id");
            }
        }


        /// <summary>
        /// Does nothing when ret is false on entry. A PID content that is not a string throws at
        /// the cast, is logged as a fatal error and turns the result false; a null content sets
        /// Text to null.
        /// </summary>
        public override bool _Update(bool ret)
        {
            if (ret)
                try
                {
                    Text = (string)TDIInfo_List.PID.Content;
                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex.ToString() + this.ToString() + "updatetext error", GeLog.LogLevels.FatalError);
                    ret = false;
                }
            return ret;
        }

    }
    public class TDI_ProductName : TreeDetailItem
    {
        public override string Collection_Name
        {
            get
            {
                return DisplayString.showstr.GetString("rstr_treedetail_product_name");
            }
        }

        public override bool _Update(bool ret)
        {
            if (ret)
                try
                {
                    // Every entry is scanned: if several are named "pname(modeltype)" the last one
                    // wins, and if none is found Text keeps its old value while the result is
                    // still true.
                    foreach (TDIInfo tdinfo in  TDIInfo_List)
                    {
                        if (tdinfo.Name == "pname(modeltype)")
                        {
                            Text = (string)tdinfo.Content;
                        }
                    }

                    ret = true;
                }
                catch (Exception ex)
                {
                    GeLog._LogLog(ex);
                    ret = false;
                }
            return ret;
        }
    }

    public class TDI_Tag : TreeDetailItem
    {
        public override string Collection_Name
        {
            get
            {
                return DisplayString.showstr.GetString("rstr_treedetail_tag");
            }
        }
        protected override void _defineMembers()
        {
            // Adds fifteen Prop_Text_RF pieces with index argument 0 through 14, then TAG last,
            // sixteen members in all. Both update paths read MemberList[Count - 1] as the TAG
            // holder, so this order must hold.
            for (int i = 0; i < 15; i++) 
                MemberList.Add(new Prop_Text_RF("tags", 3, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.ASCII));
            MemberList.Add(new Prop_Text("TAG"));
        }

        protected override bool _updateMaster()
        {
            // The master and root-slave hooks differ only in the command class; both share
            // _readTagDo.
            Cmd1_01All cmd = new Cmd1_01All();
            bool ret = _readTagDo(cmd);
            return ret;
        }

        protected override bool _updateRootSlave()
        {
            Cmd3_01All cmd = new Cmd3_01All();
            bool ret = _readTagDo(cmd);
            return ret;
        }

        protected override bool _updateMSlave()
        {
            bool ret = true;
            Cmd2_01All cmd = new Cmd2_01All();
            StringBuilder sb = new StringBuilder();

            try
            {
                int channel = (int)TDIInfo_List.Channel.Content;
                // A copy, so inserting the channel at index 0 feeds the command without shifting
                // MemberList, which still receives the results and keeps TAG last.
                List<object> inputs = new List<object>(MemberList);
                inputs.Insert(0, channel);
                ret = cmd._DoCmd(ret, inputs, MemberList);
                if (ret)
                {
                    foreach (var item in MemberList)
                    {
                        if (item is Prop_Text_RF)
                        {
                            Prop_Text_RF text_rf = (Prop_Text_RF)item;
                            // Pieces with Prop_Value 0 are skipped. Example: if three pieces are
                            // non-zero with texts "AB", "CD" and "E" and the other twelve are 0,
                            // TAG and Text both become "ABCDE".
                            if (text_rf.Prop_Value != 0)
                                sb.Append(text_rf.Text);
                        }
                    }
                    IText tag_prop = (IText)MemberList[MemberList.Count - 1];
                    tag_prop.Text = sb.ToString();
                    Text = tag_prop.Text;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a Channel content that does not convert to int, is logged
                // and returns false, so _Update shows the prompt.
                GeLog._LogLog(ex);
                ret = false;
            }
            return ret;
        }

        private bool _readTagDo(AddCmd cmd)
        {
            bool ret = true;
            StringBuilder sb = new StringBuilder();
            try
            {
                // MemberList serves as both the inputs and the outputs, with no channel prepended.
                ret = cmd._DoCmd(ret, MemberList , MemberList);
                // Counts every member including TAG, sixteen with the members defined above, and
                // passes the count to DebugKits._DummyMethod.
                int tempcount = 0;
                
                
                if (ret)
                {
                    foreach (var item in MemberList)
                    {
                        if (item is Prop_Text_RF)
                        {
                            Prop_Text_RF text_rf = (Prop_Text_RF)item;
                            if (text_rf.Prop_Value != 0)
                                sb.Append(text_rf.Text);
                        }                        
                        tempcount++;
                    }
                    DebugKits._DummyMethod (tempcount);
                    IText tag_prop = (IText)MemberList[MemberList.Count - 1];
                    tag_prop.Text = sb.ToString();
                    Text = tag_prop.Text ;
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
                ret = false;
            }
            return ret;
        }
    }
        /// <summary>
        /// A named value in a node's info list; Content is cast by readers to the type they expect.
        /// It is dynamic, so readers convert it by its runtime type (int to int, int to byte).
        /// </summary>
        public class TDIInfo
    {
        /// <summary>
        /// Readers such as TDI_ProductName find an entry by an exact match on this string.
        /// </summary>
        public string Name;
        public dynamic Content;
        
    }


} 
