/*
 * Reads one block of a slot's status. The slot number and block byte come from the caller. The
 * reply is returned without its first byte.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.7.1 Slot Tag Read Request
    // 4.7.2 Slot Tag Read Response
    // 4.9.1 Slot Status Reading by Slot Blcok
    public class Cmd1_53 : AddCmd
    {
        public Cmd1_53()
            :base(0, 1, 3, 0, 0x30, 0, "reat slotsta by slot blcok",NumOfReplyChars: 12)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // obj[0] is the slot and obj[1] the block, both boxed ints.
                int tmp = (Int32)obj[0];
                this.SlotNumber = (Byte)tmp;

                tmp = (Int32)obj[1];
                // Clearing first means Data holds only the block byte.
                this.Data.Clear();
                this.Data.Add((Byte)tmp);
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();
                int index_1 = 0;
                foreach (Byte b in this.RecvDataDumped)
                {
                    // The first received byte is skipped. For example, a reply {9, 1, 2} gives obj
                    // {1, 2}.
                    if (index_1 != 0)
                    {
                        obj.Add(b);
                    }
                    index_1++;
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
