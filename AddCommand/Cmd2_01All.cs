/*
 * Wraps an inner Cmd2_01 so that one RF tag block read can fill every IPropRf prop that lives in
 * that block. Before sending, the caller's list must start with a boxed int, which is passed on as
 * the channel number, and must contain at least one IPropRf. The block of the first such prop is
 * remembered. Sending, reply checking and fetching are all forwarded to the inner instance. After
 * the reply, the inner command stores its own prop's value, and then each prop in the caller's
 * list with the remembered block is filled from the same received bytes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_01All : AddCmd
    {
        public Cmd2_01All()
        {
        }

        /// <summary>
        /// One inner instance per wrapper; the three protocol overrides below all act on it.
        /// </summary>
        private Cmd2_01 realCmd21 = new Cmd2_01();
        /// <summary>
        /// Block remembered at send time and used to filter props after the reply; it is 0 before
        /// any send.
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
                // list[0] must be a boxed int; it is passed on as the first element to Cmd2_01,
                // which uses it as ChannelNumber.
                int blockToRead = (int)list[0];
                IPropRf prop = null;
                // A boxed int is never an IPropRf, so the search settles on the first prop after
                // it.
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
                    // Only the channel and the first prop reach the inner command, which sets CMD2
                    // from that prop's block.
                    ret = realCmd21._GetDataForSending(true, new List<object>() { blockToRead, prop });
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

                   // A fresh two-element list is avoided here; the inner command's organize step
                   // reads the prop from index 0 of this one-element list.
                   ret = realCmd21._GiveDataOrganized(true, new List<object>() {  prop });
               }
               else
               {
                   ret = false;
                   // A missing prop is logged and ret stays false, which skips the fill loop
                   // below.
                   GeLog._LogLog("cant find prop", GeLog.LogLevels.FatalError);
               }
                if (ret)
                {
                    // The wrapper's received bytes now come from the inner command through
                    // GiveDumpedRFData, which returns the inner command's RecvDataDumped.
                    RecvDataDumped = realCmd21.GiveDumpedRFData;
                    Tool_TransKits_Bit trans = new Tool_TransKits_Bit();
                    foreach (var datahandler in list)
                    {
                        if (datahandler is IPropRf)
                        {
                            IPropRf propx = datahandler as IPropRf;
                            // With the send made for block 7, every block-7 prop in the list is
                            // filled, including the one the inner command already set, while props
                            // of other blocks keep their values.
                            if (propx.Prop_SaveSpec_RF.SaveSpec_Block == ReadingRFSession)
                            {
                                // Props with RF_Block_First and RF_Block_Last both 0 take the whole
                                // byte, as the inner command stores them; the others go through bit
                                // extraction.
                                int wordLooked = (propx.RF_Block_First == 0 && propx.RF_Block_Last == 0)
                                                 ? RecvDataDumped[propx.Prop_SaveSpec_RF.SaveSpec_Offset]
                                                 : trans._Trans_Byte_To_Bit(RecvDataDumped[propx.Prop_SaveSpec_RF.SaveSpec_Offset],
                                                     propx.Prop_SaveSpec_RF.SaveSpec_StartBit,
                                                     propx.Prop_SaveSpec_RF.SaveSpec_EndBit);
                                // Only the low 8 bits of the extracted value are stored.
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
       /// The send, reply check and fetch all run on the inner command, so its received bytes are
       /// the ones read above.
       /// </summary>
       public override bool _SendCmd(bool ret)
       {
           return realCmd21._SendCmd(ret);
       }

       public override bool _CheckReplay(bool ret)
       {
           return realCmd21._CheckReplay(ret); 
       }

       public override bool _TryToFetchReply(bool ret)
       {
           return realCmd21._TryToFetchReply(ret);
       }
    }
}
