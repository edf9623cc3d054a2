using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;

namespace Quabelix.AddCommand
{
    // 4.2.1 Functions List
    // 4.3.2 all Setting Write
    public class Cmd1_78 : AddCmd
    {
        /// <summary>
        /// Uses the base defaults for every frame field.
        /// </summary>
        public Cmd1_78()
            :base()
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {

                // Every element must be a Prop_Text. Data is cleared first, then the value bytes
                // are added in list order.
                Data.Clear();
                foreach (Prop_Text obj_pr in obj)
                {
                    Data.Add(obj_pr.Prop_Value);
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
