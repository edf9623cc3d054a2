/*
 * Copies a list of boxed bytes into the Data payload. It overrides only the send side.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;

namespace Quabelix.AddCommand
{
    /// <summary>
    ///master-specific command
    /// </summary>
    class Cmd1_84:AddCmd
    {
        public Cmd1_84()
            : base(0, 1, 3, 0, 0x69, 0x20, "Clear all master error data", 3)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                this.Data.Clear();
                // Each element must be a boxed Byte. A boxed int fails on unboxing, and Data then
                // keeps only the bytes before it.
                foreach (Byte obj_b in obj)
                {
                    this.Data.Add(obj_b);
                }
            }
            catch (Exception err)
            {
                if (!(obj is IPropRf))
                {
                    GeLog._LogLog("not a iproprf in " + this.ToString(), GeLog.LogLevels.FatalError);
                }
                else
                {
                    GeLog._LogLog(err);
                }


                // Every caught exception ends in false, after one of the two log lines.
                result = false;
            }
            return result;
        }
    }
}
