/*
 * Wraps an inner Cmd1_01 so that one RF block read can fill several IPropRf props. Before sending,
 * it takes the first IPropRf in the list, remembers that prop's SaveSpec_Block, and passes only
 * that prop to the inner command. Sending, checking the reply and fetching it all go to the same
 * inner instance. After the reply, the inner command organizes its own prop. Then every IPropRf in
 * the caller's list with the remembered block is filled from the inner command's dumped bytes, so
 * _getDataForSending must run before _giveDataOrganized.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_01All : AddCmd
    {
        public Cmd1_01All()
        {
        }

        /// <summary>
        /// Created once per wrapper; the send, check and fetch overrides below all act on this same
        /// instance.
        /// </summary>
        private Cmd1_01 realCmd11 = new Cmd1_01();
        /// <summary>
        /// Block of the prop that drove the last send; it stays 0 until _getDataForSending finds a
        /// prop, so organizing before any send matches only block-0 props.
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
                // Only the first IPropRf found is used; non-prop entries are skipped.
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
                    ret = realCmd11._GetDataForSending(true, new List<object>() { prop });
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

                   // The inner command gets a fresh one-element list, so nothing it does to that
                   // list touches the caller's list.
                   ret = realCmd11._GiveDataOrganized(true, new List<object>() { prop });
               }
                // ret starts false and is not logged here, so with no prop in the list the fill
                // loop is skipped and the step fails quietly.
                if (ret)
                {
                    RecvDataDumped = realCmd11.GiveDumpedRFData;
                    Tool_TransKits_Bit trans = new Tool_TransKits_Bit();
                    foreach (var datahandler in list)
                    {
                        if (datahandler is IPropRf)
                        {
                            IPropRf propx = datahandler as IPropRf;
                            // Props of other blocks keep their old value: if the send used a
                            // block-5 prop, block-5 props are filled and a block-6 prop is not.
                            if (propx.Prop_SaveSpec_RF.SaveSpec_Block == ReadingRFSession)
                            {
                                // With RF_Block_First and RF_Block_Last both 0, the byte at
                                // SaveSpec_Offset is taken whole (offset 2 holding 0x41 gives
                                // 0x41); otherwise it goes through _Trans_Byte_To_Bit with
                                // SaveSpec_StartBit and SaveSpec_EndBit.
                                int wordLooked = (propx.RF_Block_First == 0 && propx.RF_Block_Last == 0)
                                                 ? RecvDataDumped[propx.Prop_SaveSpec_RF.SaveSpec_Offset]
                                                 : trans._Trans_Byte_To_Bit(RecvDataDumped[propx.Prop_SaveSpec_RF.SaveSpec_Offset],
                                                     propx.Prop_SaveSpec_RF.SaveSpec_StartBit,
                                                     propx.Prop_SaveSpec_RF.SaveSpec_EndBit);
                                // The int is narrowed to byte, keeping only its low 8 bits.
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

       public override bool _SendCmd(bool ret)
       {
           return realCmd11._SendCmd(ret);
       }

       public override bool _CheckReplay(bool ret)
       {
           return realCmd11._CheckReplay(ret); 
       }

       public override bool _TryToFetchReply(bool ret)
       {
           return realCmd11._TryToFetchReply(ret);
       }
    }
}
