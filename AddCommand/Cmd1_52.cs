/*
 * Reads a slot's tag. The caller gives the slot number, and each reply byte comes back to the
 * caller as a character.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.7.1 Slot Tag Read Request
    // 4.7.2 Slot Tag Read Response
    public class Cmd1_52 : AddCmd
    {

        public Cmd1_52()
            :base(0, 1, 3, 0, 0x52, 0x13, "slot tag read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int tmp = (int)obj[0];
                // obj[0] must be a boxed int. It is cut to one byte for SlotNumber.
                this.SlotNumber = (Byte)tmp;
                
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
                foreach (Byte b in this.RecvDataDumped)
                {

                    string tmp = "";
                    byte[] arrar = new byte[]{b};
                    System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                    tmp = ascii.GetString(arrar);
                    // The raw byte is cast to char, so the char code equals the byte value. For
                    // example, 0x41 becomes 'A'.
                    obj.Add((char)arrar[0]);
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
