/*
 * Tree-detail item whose display text is the fixed label "CLEAR" for an output action. Both
 * constructors only forward to the base class.
 */
using System;
using System.Text;
using Quabelix.Props;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;

namespace Quabelix.TreeDetailItems
{
    public class TDI_OutputAction : TreeDetailItem
    {
        public TDI_OutputAction(ITakePartInTreeView itpitw)
            : base(itpitw)
        {
        }
        public TDI_OutputAction()
            : base()
        {
        }
        public override String Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_outputaction"); }
        }

        /// <summary>
        /// Runs only if the earlier update steps succeeded; a false ret skips the assignment and is
        /// passed back unchanged, while an exception from setting Text is logged and turns the
        /// result false.
        /// </summary>
        public override Boolean _Update(Boolean ret)
        {
            if (ret)
            {
                try
                {
                    this.Text = "CLEAR";
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    ret = false;
                }
            }
            return ret;
        }
    }
}
