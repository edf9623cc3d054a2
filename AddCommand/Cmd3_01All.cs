/*
 * Wraps an inner Cmd3_01 so that one RF block read can fill several IPropRf props. Before sending,
 * the first IPropRf in the list is found, its SaveSpec_Block is remembered, and only that prop is
 * passed to the inner command. Send, reply check and fetch are forwarded to the same inner
 * instance. After the reply, the inner command organizes its own prop, then each IPropRf in the
 * caller's list with the remembered block is filled from the inner command's dumped bytes. The
 * send step must come first, because it sets the block filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd3_01All : AddCmd
    {
        public Cmd3_01All()
        {
        }

        /// <summary>
        /// Created once per wrapper and shared by all three protocol overrides below.
        /// </summary>
        private Cmd3_01 realCmd31 = new Cmd3_01();
        /// <summary>
        /// Block used to filter props after the reply; it is 0 until a send finds a prop.
        /// </summary>
        private int ReadingRFSession = 0;
        /// <summary>
        /// 得到发送的数据
        /// </summary>
        /// <param name="obj">数据源</param>
        /// <returns>处理状况</returns>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                List<object> list = obj;
                IPropRf prop = null;
                // Only the first IPropRf counts; other entries are skipped.
                foreach (var l in list)
                {
                    if (l is IPropRf)
                    {
                        prop = l as IPropRf;
                        break;
                    }
                }
                if (prop != null)
                {
                    ReadingRFSession = prop.Prop_SaveSpec_RF.SaveSpec_Block;
                    ret = realCmd31._GetDataForSending(true, new List<object>() { prop });
                }
                else
                {
                    ret = false;
                    GeLog._LogLog("cant find prop", GeLog.LogLevels.FatalError);
                }
            }
            catch(Exception ex)
            {
                _DealATriedFailedCase(ref ret,ex);
            }
            return ret;
        }

       protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = false;
           try
            {
                List<object> list = obj;
               IPropRf prop = null;
               foreach (var l in list)
               {
                   if (l is IPropRf)
                   {
                       prop = l as IPropRf;
                       break;
                   }
               }
               if (prop != null)
               {

                   // The inner command sees only a new one-element list, never the caller's list.
                   ret = realCmd31._GiveDataOrganized(true, new List<object>() {  prop });
               }
                // With no prop found, ret keeps its initial false without any log, so nothing is
                // filled.
                if (ret)
                {
                    RecvDataDumped = realCmd31.GiveDumpedRFData;
                    Tool_TransKits_Bit trans = new Tool_TransKits_Bit();
                    foreach (var datahandler in list)
                    {
                        if (datahandler is IPropRf)
                        {
                            IPropRf propx = datahandler as IPropRf;
                            // Only props sharing the sent block are filled; a send for block 2
                            // leaves block-3 props unchanged.
                            if (propx.Prop_SaveSpec_RF.SaveSpec_Block == ReadingRFSession)
                            {
                                // Props with RF_Block_First and RF_Block_Last both 0 take the byte
                                // at SaveSpec_Offset as is; the rest go through _Trans_Byte_To_Bit
                                // with their start and end bits.
                                int wordLooked = (propx.RF_Block_First == 0 && propx.RF_Block_Last == 0)
                                                 ? RecvDataDumped[propx.Prop_SaveSpec_RF.SaveSpec_Offset]
                                                 : trans._Trans_Byte_To_Bit(RecvDataDumped[propx.Prop_SaveSpec_RF.SaveSpec_Offset],
                                                     propx.Prop_SaveSpec_RF.SaveSpec_StartBit,
                                                     propx.Prop_SaveSpec_RF.SaveSpec_EndBit);
                                // Only the low 8 bits of the result are stored.
                                propx.Prop_Value = (byte)wordLooked;
                            }
                        }
                    }
                }
            }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
           }
            return ret;
        }

       /// <summary>
       /// All three protocol steps act on the inner command, whose received bytes feed the fill
       /// loop above.
       /// </summary>
       public override bool _SendCmd(bool ret)
       {
           return realCmd31._SendCmd(ret);
       }

       public override bool _CheckReplay(bool ret)
       {
           return realCmd31._CheckReplay(ret); 
       }

       public override bool _TryToFetchReply(bool ret)
       {
           return realCmd31._TryToFetchReply(ret);
       }
    }
}
