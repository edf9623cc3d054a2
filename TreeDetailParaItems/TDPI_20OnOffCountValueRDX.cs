/*
 * Shows and resets the channel-20 ON/OFF counter of one slot; apart from unit 20, its commands and
 * reply handling match the channel-1 RDX counter item. Reads rebuild a big-endian 32-bit count
 * from four reply bytes into Text, and resets send zeros without reading TextValue. Every override
 * takes the running success flag, skips its helper when the flag is false, and otherwise returns
 * the helper's result. The non-slot master and MSlave overrides return false, and the master TCP
 * slot overrides return the flag unchanged.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_20OnOffCountValueRDX : TreeDetailParaItem
    {
        /// <summary>
        /// Same label as TDPI_20OnOffCountValue.
        /// </summary>
        public override string Collection_Name { get { return "Ch20:ON/OFF Counter Value"; } }

        /// <summary>
        /// Returns false for any flag.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            // RDX is a read only Data so it can not be seleted on the MASTER
            return false;
        }

        /// <summary>
        /// Serial slot read, also used for MSlave.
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
        /// Returns false whatever the flag.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Returns the flag; no TCP read happens, and Text is untouched.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// TCP read on MSlave, through the TcpPara03 helper.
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
        /// The non-slot saves return false.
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
        /// Resets without any input check, since the value sent is always zero.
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
        /// Pass-through with no write.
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
            // Blanking both fields first leaves an empty display if the read fails.
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_80 addOMcount = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<object> retlist = new List<object>();

            // The Content values must be boxed ints, because the unboxing casts throw otherwise.
            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            // ret takes the command's result, and the reply goes into retlist.
            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit }, retlist);
            if (ret)
            {
                Text = "";
                // Five elements are needed since index 0 is skipped; bytes 0x00, 0x0F, 0x42, 0x40
                // in positions 1 to 4 give 1000000.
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
                    // A short reply on success shows a dash pair, while a failed exchange leaves
                    // Text empty.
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

            // Same TCP read as the channel-1 RDX item, with unit 20.
            Quabelix.TCPParameterComand.TcpPara03_R_4byte cPara03 = new Quabelix.TCPParameterComand.TcpPara03_R_4byte();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            byte ipage = 0;

            // The address bytes are channel and slot+1, so slot 5 is sent as 6; unit and page 0
            // follow.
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
                // The TCP reply holds the count from element 0; fewer than four elements leave
                // Text blank.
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
            // The four zero bytes after channel, slot and unit are the value written.
            Quabelix.AddCommand.Cmd2_76 addOMcount = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            ret = addOMcount._DoCmd(ret, new List<object> { ch, slot, unit, (byte)0, (byte)0, (byte)0, (byte)0 }, retlist);
            if (ret)
            {
                // On success Text is cleared, and TextValue is cleared too when the reply is
                // non-empty.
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
            // TextValue is emptied before the write, so it stays empty whatever the result.
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara04_W cPara04 = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ret = true;
            List<object> retlist = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int unit = 20;

            byte ipage = 0;
            // The address and unit are as in the read, plus one zero byte as the written value.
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
                // Only an empty reply clears Text; a non-empty reply or a failure leaves it as it
                // is.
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
        /// Returns true without further work.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
