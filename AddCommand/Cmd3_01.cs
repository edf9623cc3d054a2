/*
 * Reads one RF block through the tunnel and stores a value from it into an IPropRf. The block
 * number from the property's save spec goes into CMD2, and the fixed reply count 0x12 leaves 15
 * data bytes. _giveDataOrganized then picks the byte at the spec's offset, either whole or as a
 * bit range. The same property must be at obj[0] for both the send and the return stage.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.BasicDef;

namespace Quabelix.AddCommand
{
    public class Cmd3_01 : AddCmd
    {
        /// <summary>
        /// Returns the live list, not a copy; its contents change when the next reply passes the
        /// check.
        /// </summary>
        public List<byte> GiveDumpedRFData
        {
            get
            {
                return this.RecvDataDumped;
            }
        }
        public Cmd3_01()
            : base(0x00, 0x00, 0x03, 0x00, 0x01, 0x00, "read nfc tag data through addcom", 0x12)
        {
        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                var inprop = (IPropRf)obj[0];
                int block = inprop.Prop_SaveSpec_RF.SaveSpec_Block;
                // Only the low byte of the block number is sent.
                CMD2 = (byte)block;
            }
            catch (Exception e)
            {
                if (obj is IPropRf == false)
                {
                    GeLog._LogLog("not a iproprf in " + this.ToString(),
                        GeLog.LogLevels.FatalError);
                }
                else
                {
                    GeLog._LogLog(e);
                }
                ret = false;
            }
            return ret;
        }
       
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                var inprop = (IPropRf)obj[0];
                if (inprop.RF_Block_First == 0 && inprop.RF_Block_Last == 0)
                {
                    // When both block bounds are 0 the whole byte is the value; an offset of 15 or
                    // more throws and the call fails.
                    inprop.Prop_Value = RecvDataDumped[inprop.Prop_SaveSpec_RF.SaveSpec_Offset];
                }
                else
                {
                    Tool_TransKits_Bit trans = new Tool_TransKits_Bit();
                    int abyte = trans._Trans_Byte_To_Bit(
                        RecvDataDumped[inprop.Prop_SaveSpec_RF.SaveSpec_Offset],
                        inprop.Prop_SaveSpec_RF.SaveSpec_StartBit, inprop.Prop_SaveSpec_RF.SaveSpec_EndBit);
                    inprop.Prop_Value = (byte)abyte;
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }
    }
}
