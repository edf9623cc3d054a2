/*
 * Shows and resets the channel-20 ON/OFF counter of one slot, over serial or TCP: reads put a
 * 32-bit count into Text, and writes send zeros. The serial pair matches the channel-1 counter
 * item except for unit 20, while the TCP path uses a TcpPara09 read and a one-byte TcpPara0A write
 * instead. Each override runs its helper only on a true incoming flag and returns that helper's
 * result; the non-slot overrides return false, and the master TCP slot overrides pass the flag
 * through. No save consults TextValue, so whatever is typed does not affect the value sent.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
	public class TDPI_20OnOffCountValue: TreeDetailParaItem
	{
        /// <summary>
        /// Label only; the unit value 20 in every helper matches the channel named here.
        /// </summary>
        public override string Collection_Name { get { return "Ch20:ON/OFF Counter Value"; } }

        /// <summary>
        /// Returns false for any flag, as _updateMSlave does.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Serial slot read, shared with the MSlave side.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Pass-through: no read is issued, and Text is unchanged.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// TCP read on MSlave, through _doupdateslottcp.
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
        /// Both non-slot saves return false for any input.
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
        /// No input check precedes the reset, because the written value is fixed zeros.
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
        /// Returns the flag without writing.
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// TCP reset on MSlave.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }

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
            // Both fields are blanked before the read, so a failure leaves an empty display.
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_80 addOMcount = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            // ret takes the command's result, and the reply bytes land in retlist.
            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit }, retlist);
            if (ret)
            {
                Text = "";
                // Element 0 is skipped and elements 1 to 4 form the count high byte first, so
                // 0x00, 0x00, 0x01, 0x2C gives 300.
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
                    // A dash pair marks success with a short reply; a failed exchange leaves Text
                    // empty.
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

            // TcpPara09 differs from the TcpPara03 read used by the RDX counter items, while the
            // argument layout stays the same.
            Quabelix.TCPParameterComand.TcpPara09_R_4byte cPara09 = new Quabelix.TCPParameterComand.TcpPara09_R_4byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            byte ipage = 0;

            // The address is channel and slot+1 (slot 0 goes out as 1), followed by unit and page
            // 0.
            ret = cPara09._DoCmd(ret
                    , new List<object> 
                        {  
                            new byte[] {(byte)ch , (byte)(slot+1)} 
                            , (byte)unit 
                            , ipage
                        }
                    , retlist);
            if (ret)
            {
                // Here the count starts at element 0; with fewer than four elements, Text stays
                // blank.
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
            // Four zero bytes follow channel, slot and unit as the written count.
            Quabelix.AddCommand.Cmd2_76 addOMcount = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit, (byte)0, (byte)0, (byte)0, (byte)0 }, retlist);
            if (ret)
            {
                // Text is cleared on success; TextValue is cleared only for a non-empty reply.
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
            // TextValue is cleared before sending, so it ends up empty even if the write fails.
            TextValue = "";

            // A one-byte TCP write is used here, where the RDX counter items use TcpPara04_W; both
            // send a single zero byte.
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte cPara0A = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            byte ipage = 0;
            ret = cPara0A._DoCmd(ret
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
                // An empty reply is the success case that clears Text; otherwise Text keeps its
                // value.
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
        /// Returns true and does nothing else.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
	}
}
