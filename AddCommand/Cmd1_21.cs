/*
 * Builds a request whose CMD2 byte carries a caller-supplied number and returns the first four
 * bytes of the reply. The constructor fixes the header fields. _getDataForSending fills CMD2
 * before sending, and _giveDataOrganized unpacks RecvDataDumped afterwards.
 */
using System;
using System.Collections.Generic;
using Quabelix.MasterSlave;
using Quabelix;

namespace Quabelix.AddCommand
{
    public class Cmd1_21:AddCmd
    {

        public Cmd1_21()
            : base(
                0, //IdoT           (控制命令标头)
                0x00, //Length         (TransmitHeader的长度)
#region 目标设备设定
 0x03,// Destination
                0x00,//源地址 
#endregion
                0x05,// DLE
                0x00, // CMD1
                "dianose info slave", // CMDNAME      (命令的中文名字)
                0x07// fixLengthOfEachFrame
                  )
        {
            // The static machine_type_add picks the destination and overrides the 0x03 given to
            // the base: 1 for CCLINKMASTER, 0 for every other machine type.
            if (AddCmd.machine_type_add == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                Destination = 1;
            }
            else
            {
                Destination = 0;
            }

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool flag2 = true;
            try
            {

              // obj[0] must be a boxed int; a missing element or any other boxed type throws and
              // goes to the helper. The byte cast keeps only the low 8 bits, so 258 becomes CMD2 =
              // 2.
              int value = (int)obj[0];
              // A negative value returns false and leaves CMD2 unchanged.
              if (value >= 0)
              {
                  CMD2 = (byte)(value);
              }
              else
                  flag2 = false;

            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref flag2, e);

            }
            return flag2;
        }



        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {
                obj.Clear();
                // Exactly four bytes are copied, so with fewer than four in RecvDataDumped the
                // indexer throws.
                for (int i = 0; i < 4; i++)
                {
                    obj.Add(RecvDataDumped[i]);
                }

            }
            catch (Exception e)
            {
                // Any exception yields false. The helper is consulted only when RecvFrame holds
                // exactly four items, and its outcome is then overwritten by the false below.
                if (RecvFrame.Count == 4)
                   _DealATriedFailedCase(ref flag2, e);
                flag2 = false;
                
            }
            return flag2;
        }

        static void _check_diagnose_status(uint masterstatusdata, List<string> masterstatus)
        {
            switch (masterstatusdata)
            {
                case 1:
                    break;
                default: break;

            }
        }
    }
}
