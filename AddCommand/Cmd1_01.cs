/*
 * Reads NFC tag data for one RF property. Before sending, it copies the property's save-spec block
 * number into CMD2. After the reply arrives, it writes the property's value from the received
 * bytes back into that property, not into the list. Both steps cast the first list element to
 * IPropRf, so the caller must pass the same property object on both sides of the exchange. Any
 * exception is logged through GeLog and turns the result into false.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// read nfc data
    /// </summary>
    public class Cmd1_01 : AddCmd
    {
        /// <summary>
        /// 返回拿到的没去情报
        /// </summary>
        public List<byte> GiveDumpedRFData { get { return this.RecvDataDumped; } }

        public Cmd1_01()
            : base(0x00, 0x00, 0x03, 0x00, 0x01, 0x00, "read nfc tag data through addcom", 18)
        {
            // A CCLINKMASTER machine addresses destination 0x01. Every other machine type uses
            // 0x00.
            if (machine_type_add == MasterSlave.MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                this.Destination = 0x01;
            }
            else { this.Destination = 0x00; }
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                IPropRf p = (IPropRf)obj[0];
                int cmd2 = p.Prop_SaveSpec_RF.SaveSpec_Block;
                // The block number is narrowed to a byte, so only its low 8 bits reach CMD2.
                this.CMD2 = (byte)cmd2;
            }
            catch (Exception ex)
            {
                if (!(obj is IPropRf)) { GeLog._LogLog("not a iproprf in " + this.ToString(), GeLog.LogLevels.FatalError); }
                else { GeLog._LogLog(ex); }
                ret = false;
            }

            return ret;
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                IPropRf p = (IPropRf)obj[0];
                // When both block bounds are zero, the whole byte at SaveSpec_Offset becomes the
                // value, with no bit extraction.
                if (p.RF_Block_First == 0 && p.RF_Block_Last == 0)     // comon prop:id,type
                {
                    p.Prop_Value = RecvDataDumped[p.Prop_SaveSpec_RF.SaveSpec_Offset];
                }
                else
                { 
                var trans = new ToolKits.Tool_TransKits_Bit();
                // Otherwise the byte at the offset and the StartBit and EndBit range are passed to
                // _Trans_Byte_To_Bit. Its int result is cut to a byte before it is stored.
                int tmp = trans._Trans_Byte_To_Bit(RecvDataDumped[p.Prop_SaveSpec_RF.SaveSpec_Offset],
                    p.Prop_SaveSpec_RF.SaveSpec_StartBit, p.Prop_SaveSpec_RF.SaveSpec_EndBit);
                p.Prop_Value = (byte)tmp;
                }
            }
            catch (Exception ex)
            {
                // An offset past the end of RecvDataDumped lands here and returns false, with
                // Prop_Value left unchanged because the assignment never runs.
                GeLog._LogLog(ex); ret = false;
            }
            return ret;
        }
    }//class
}
