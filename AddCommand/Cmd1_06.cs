/*
 * Runs a diagnosis and turns the reply into two results. Every received byte is kept, as an int,
 * in LastDiagnoseData. The caller's list receives one bool that is true only when the first four
 * reply bytes are all 0x00.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// power on self-test exec, error_num=1, error_type=Serious Errors
    /// </summary>
    public class Cmd1_06 : AddCmd
    {
        /// <summary>
        /// 保存最近一次的诊断数据
        /// </summary>
        public List<int> LastDiagnoseData { get; set; }

        public Cmd1_06()
            : base(0x00, 0x01, 0x03, 0x00, 0x20, 0x01, "Diagnose All", 7)
        { }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true, i=true;
            try
            {
                obj.Clear();
                // A new list is made for each reply, so LastDiagnoseData never mixes bytes from
                // two replies.
                this.LastDiagnoseData = new List<int>();
                foreach (byte b in this.RecvDataDumped)
                {
                    this.LastDiagnoseData.Add((int)b);
                }
                // Example: the reply 00 00 00 01 gives false. With fewer than four bytes the index
                // throws, obj stays empty, and LastDiagnoseData keeps the bytes already copied.
                for (int j = 0; j < 4; j++ )
                {
                    i = i && this.RecvDataDumped[j] == 0x00;
                }
                obj.Add(i);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }//class
}
