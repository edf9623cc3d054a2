/*
 * Reads one RF tag block and stores the value for one IPropRf. Before sending, obj[0] gives the
 * channel number and obj[1] gives the prop whose SaveSpec_Block selects the block. After the
 * reply, obj[0] is that prop, and its value comes from the byte at SaveSpec_Offset.
 * GiveDumpedRFData exposes the received bytes, so wrapper commands can fill further props from the
 * same reply.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_01 : AddCmd
    {
        /// <summary>
        /// Returns RecvDataDumped itself, so a reader sees the bytes this command last received.
        /// </summary>
        public List<byte> GiveDumpedRFData
        {
            get { return RecvDataDumped; }
        }

        public Cmd2_01() : base((byte)0, (byte)0, (byte)3, (byte)0, (byte)1, (byte)0, "read nfc tag data through addcom",(byte)18)
        {
          
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               // obj[0] must be a boxed int and obj[1] an IPropRf, or the casts throw.
               ChannelNumber = (byte)(int)obj[0];
               IPropRf prop = (IPropRf)obj[1];
               int blockToRead = prop.Prop_SaveSpec_RF.SaveSpec_Block;
               // The block number goes out in CMD2, narrowed to a byte; block 3 gives CMD2 3.
               CMD2 = (byte)blockToRead;
           }
           catch (Exception ex)
           {
               if (!(obj is IPropRf))
               {
                   GeLog._LogLog("not a iproprf in "+(this).ToString(), GeLog.LogLevels.FatalError);
               }
               else
               {
                   GeLog._LogLog(ex);
               }
               // Every failure here is logged and makes the step return false.
               ret = false;
           }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               IPropRf prop = (IPropRf)obj[0];
               // The offset indexes the whole reply; offset 4 holding 0x7F stores 0x7F.
               if (prop.RF_Block_First == 0 && prop.RF_Block_Last == 0)
               {
                   //tag单独的bit数据根本不用转换直接存储结果
                   prop.Prop_Value = RecvDataDumped[prop.Prop_SaveSpec_RF.SaveSpec_Offset];
               }
               else
               {
                   Tool_TransKits_Bit trans = new Tool_TransKits_Bit();
                   //调用此工具来实现转换操作
                   int wordLooked = trans._Trans_Byte_To_Bit(RecvDataDumped[prop.Prop_SaveSpec_RF.SaveSpec_Offset],
                                        prop.Prop_SaveSpec_RF.SaveSpec_StartBit,
                                        prop.Prop_SaveSpec_RF.SaveSpec_EndBit);
                   //将结果直接存储到props对象中
                   prop.Prop_Value = (byte)wordLooked;
               }
           }
           catch (Exception ex)
           {
               // Errors such as an offset beyond the reply are logged and fail the step.
               GeLog._LogLog(ex);
               ret = false;
           }
            return ret;
        }


      
    }
}
