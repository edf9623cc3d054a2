/*
 * Shows and clears the channel-1 ON/OFF counter of one slot, over either a serial command path or
 * a TCP parameter path. The slot overrides forward to four private helpers: two reads that rebuild
 * a 32-bit count from reply bytes into Text, and two writes that send zeros. Each override takes
 * the caller's running success flag, acts only while it is true, and hands back the helper's
 * result, so a failed earlier step skips the device exchange. The non-slot master and MSlave
 * overrides return false outright, and the master TCP slot overrides pass the flag through without
 * contacting the device.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
	public class TDPI_1OnOffCountValueRDX: TreeDetailParaItem
	{
        /// <summary>
        /// The label is fixed; channel 1 here matches the unit value 1 that every helper in this
        /// class sends.
        /// </summary>
        public override string Collection_Name { get { return "Ch1:ON/OFF Counter Value"; } }

        /// <summary>
        /// Returns false even when the incoming flag is true, so a chained update in this mode
        /// reports failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            // RDX is a read only Data so it can not be seleted on the MASTER
            return false;
        }

        /// <summary>
        /// Serial slot read: it runs only on a true flag, and the result is whatever _doupdateslot
        /// reports.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Like _updateMaster, this ignores the flag and returns false.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Hands back the flag unchanged; no read is issued on this path, so Text keeps its
        /// previous content.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// TCP slot read for the MSlave side; of the update overrides, only this one reaches the
        /// device over TCP.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
            }
            return ret;
        }

        /// <summary>
        /// Both non-slot save overrides return false regardless of their input.
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Both serial slot saves share one helper, so the master and MSlave sides reset the
        /// counter identically.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }

        /// <summary>
        /// Pass-through like _updateSlotMasterTCP: a true flag stays true without any write.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// TCP reset for MSlave; no input check runs first, because the reset never reads
        /// TextValue.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }

        /// <summary>
        /// Same body as _updateSlotMaster, so both serial sides read identically.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        // update the display from the memory block 
        private bool _doupdateslot()
        {
            // Both fields are blanked first, so a failed read leaves the display empty rather than
            // showing a stale count.
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_80 addOMcount = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<object> retlist = new List<object>();

            // Channel and slot come from the info list's Content values, which must be boxed ints,
            // because the unboxing cast throws for any other type.
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 1;

            // The reply is appended to retlist, and the command's return value replaces ret, so
            // this method reports the outcome of the device exchange.
            ret = addOMcount._DoCmd(ret, new List<object>{ ch, slot, unit }, retlist);
            if (ret)
            {
                Text = "";
                // Five elements are required because element 0 is skipped and elements 1 to 4 hold
                // the count, most significant first; bytes 0x00, 0x01, 0x02 and 0x03 give 65536 +
                // 512 + 3 = 66051.
                if (retlist.Count >= 5)
                {
                    int u = ((byte)retlist[1] << 24) +
                             ((byte)retlist[2] << 16) +
                             ((byte)retlist[3] << 8) +
                              (byte)retlist[4];
                    Text = u.ToString();
                }
                else
                {
                    // A successful exchange with a short reply shows a dash pair, which
                    // distinguishes it from a failed exchange that leaves Text empty.
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }

        // update the display from the memory block 
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            // The TCP read uses the parameter-command family instead of the serial command, with a
            // different argument layout.
            Quabelix.TCPParameterComand.TcpPara03_R_4byte cPara03 = new Quabelix.TCPParameterComand.TcpPara03_R_4byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 1;

            // Page 0 is passed explicitly as the third list element.
            byte ipage = 0;

            // The arguments are a two-byte address of channel and slot+1, then unit and page; the
            // slot goes out one higher than on the serial path, so slot index 0 is sent as 1, and
            // both casts keep only the low eight bits.
            ret = cPara03._DoCmd(ret
                    , new List<object> 
                        {  
                            new byte[] {(byte)ch , (byte)(slot+1)} 
                            , (byte)unit 
                            , ipage
                        }
                    , retlist);
            if (ret)
            {
                // Unlike the serial reply, the count starts at element 0; a reply with fewer than
                // four elements leaves Text blank with no dash marker.
                if (retlist.Count >= 4)
                {
                    int tmp = ((byte)retlist[0] << 24) +
                                ((byte)retlist[1] << 16) +
                                ((byte)retlist[2] << 8) +
                                (byte)retlist[3];
                    Text = tmp.ToString();
                }
            }
            return ret;
        }

        // reset the counter in the memory block to zero
        private bool _dosaveslot()
        {
            // The four zero bytes after channel, slot and unit form the value written; TextValue
            // is never read, so anything typed in it is ignored.
            Quabelix.AddCommand.Cmd2_76 addOMcount = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 1;

            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit, (byte)0, (byte)0, (byte)0, (byte)0 }, retlist);
            if (ret)
            {
                // On success Text is cleared; TextValue is cleared only when the reply has at
                // least one element, and otherwise the typed text is kept.
                Text = "";
                if (retlist.Count >= 1)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }
            return ret;
        }

        // reset the counter in the memory block to zero
        private bool _dosaveslottcp()
        {
            // TextValue is cleared before sending, so it ends up empty whatever the outcome.
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara04_W cPara04 = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 1;

            byte ipage = 0;
            // Uses the same address layout as the TCP read, with a single zero byte appended as
            // the written value.
            ret = cPara04._DoCmd(ret
                    , new List<object> 
                        {  
                            new byte[] {(byte)ch , (byte)(slot+1)} 
                            , (byte)unit 
                            , ipage
                            , (byte)0
                        }
                    , retlist);
            if (ret)
            {
                // Here it is an empty reply that clears Text, the opposite test to the serial
                // helper, which clears TextValue on a non-empty reply.
                if (retlist.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }
            return ret;
        }

        /// <summary>
        /// Returns true and does no further work.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
	}
}
