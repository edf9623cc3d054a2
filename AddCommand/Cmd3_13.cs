/*
 * Reads data for one slot. _getDataForSending stores the caller's slot number in SlotNumber, and
 * _giveDataOrganized copies the reply bytes back as boxed bytes. Data is left as the base built
 * it, since nothing here adds to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd3_13:AddCmd
    {

        public Cmd3_13()
            : base(
                0, //IdoT           (控制命令标头)
                0x01, //Length         (TransmitHeader的长度)

                0x03, // Destination
                0x00,//源地址 
                0x48,// DLE
                0x02, // CMD1
                "reat indata by slot blcok", // CMDNAME      (命令的中文名字)
                0x0B // fixLengthOfEachFrame
                  )
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool flag2 = true;
            try

            {
                // obj[0] must be a boxed int. An empty list or any other boxed type throws and is
                // passed to the helper, which leaves SlotNumber unchanged.
                int value = (int)obj[0];
                this.SlotNumber = (Byte)(value);


            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);

            }
            return flag2;
        }

        protected override Boolean _giveDataOrganized(List<object> obj)
        {
            bool flag2 = true;
            try
            {


                obj.Clear();
                // num counts the copied bytes and stops the loop once it reaches
                // RecvDataDumped.Count, so every byte is copied in order.
                int num = 0;
                foreach (Byte b1 in this.RecvDataDumped)
                {
                    if (num >= this.RecvDataDumped.Count)
                        break;
                    obj.Add(b1);
                    num++;
                }

            }
            catch (Exception e)
            {
                this._DealATriedFailedCase(ref flag2, e);

            }
            return flag2;
        }

    }
}
