/*
 * Defines three tree detail items that show a fixed label once their update runs: two output
 * actions labelled HOLD and an input action labelled CLEAR. Each takes its collection name from
 * the display-string resources by key. Each _Update passes the incoming success flag through,
 * writes the label only when that flag is true, and turns the flag to false if the write throws.
 */
using System;
using System.Text;

using Quabelix.LanguageResource;
using Quabelix.ToolKits;

using Quabelix.TreeDefinition;


namespace Quabelix.TreeDetailItems
{
    public class TDI_UpCutOutputAction :
        TreeDetailItem
    {
        public TDI_UpCutOutputAction(ITakePartInTreeView itpitw)
            : base(itpitw)
        {
        }

        public TDI_UpCutOutputAction()
        {

        }


        // override by derived class

        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_upcutoutputaction"); }
        }


        /// <summary>
        /// When the caller passes false, the assignment is skipped and false comes back with Text
        /// unchanged. An exception from setting Text is logged and reported through the returned
        /// flag rather than rethrown.
        /// </summary>
        public override bool _Update(bool ret)
        {
            if (ret == true)
            {
                try
                {
                    Text = "HOLD";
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

    public class TDI_CutOutputAction :
    TreeDetailItem
    {
        public TDI_CutOutputAction(ITakePartInTreeView itpitw)
            : base(itpitw)
        {
        }

        public TDI_CutOutputAction()
        {
        }


        // override by derived class

        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_hc"); }
        }


        /// <summary>
        /// Follows the same pattern as the up-cut item, with the collection name read under the hc
        /// resource key.
        /// </summary>
        public override bool _Update(bool ret)
        {
            if (ret == true)
            {
                try
                {
                    Text = "HOLD";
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

    public class TDI_InputAction :
    TreeDetailItem
    {
        public TDI_InputAction(ITakePartInTreeView itpitw)
            : base(itpitw)
        {
        }

        public TDI_InputAction()
        {
        }


        // override by derived class

        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_inputaction"); }
        }


        /// <summary>
        /// Writes CLEAR instead of HOLD; otherwise the flag handling and logging match the output
        /// actions.
        /// </summary>
        public override bool _Update(bool ret)
        {
            if (ret == true)
            {
                try
                {
                    Text = "CLEAR";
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
