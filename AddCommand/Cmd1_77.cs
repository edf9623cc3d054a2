/*
 * Reads values into caller-supplied text properties. Nothing is sent from the caller, and each
 * reply byte fills one Prop_Text, in list order.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;
using System.Windows;

namespace Quabelix.AddCommand
{
    // 4.2.1 Functions List
    // 4.3.1 all Setting Read
    public class Cmd1_77 : AddCmd
    {
        public Cmd1_77()
            : base(0, 1, 3, 0, 40, 0, "read system_cclink time info", 7)
        {
        }

        protected override bool _giveDataOrganized(List<object> objlist)
        {
            bool result = true;
            try
            {



                // objlist is input here, not output. For example, three Prop_Text items get
                // RecvDataDumped[0], [1] and [2]. Items set before a failing cast or index keep
                // their new values.
                int seek = 0;
                foreach (object obj in objlist)
                {
                    Prop_Text obj_pr = (Prop_Text)obj;
                    obj_pr.Prop_Value = RecvDataDumped[seek];
                    seek++;
                }



            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }

    




    }
}
