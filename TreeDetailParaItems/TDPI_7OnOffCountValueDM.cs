/*
 * Reads a 32-bit ON/OFF counter value for a channel's slot at block 15 and writes four zero bytes
 * to the same block. Slot master and slot slave updates call _doupdateslot, which runs Cmd2_80 and
 * shows reply bytes 1 to 4 as one number. Slot master and slot slave saves call _dosaveslot, which
 * sends Cmd2_76 with four zero bytes and clears TextValue when the device replies. Non-slot master
 * and slave updates and saves return false, and the TCP overrides hand ret back unchanged. The
 * private TCP helpers use one-based slot numbers and a zero maj byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Quabelix;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_7OnOffCountValueDM : TreeDetailParaItem       
    {
        

        public override string Collection_Name  { get { return "Ch7:ON/OFF Counter Value "; } }

        /// <summary>
        /// Returns false whatever ret is, so no non-slot master read takes place.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
                ret = _doupdateslot();

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            // The save runs only while ret is still true, and its result replaces ret.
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

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }

            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
                ret = _doupdateslot();
            return ret;
        }


        /// <summary>
        /// Both Text and TextValue are cleared before the read, so a failed read leaves no old
        /// value on screen.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            this.TextValue = "";
            Cmd2_80 cmd1 = new Cmd2_80();
            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 15;
            ret = cmd1._DoCmd(ret, new List<object>{
                                                                Channel,SlotIndex, BlockIndex,
                                                 }, vars);
            if (ret)
            {
                Text = "";
                // The counter takes reply values 1 to 4, so a reply with fewer than five values
                // shows "--".
                if (vars.Count < 5)
                {
                    this.Text = "--";
                }
                else
                {

                    // Reply value 0 is skipped, and the next four bytes form a big-endian number;
                    // for example, 0x00, 0x00, 0x01 and 0x00 give 256.
                    int x1 = ((byte)vars[1] << 24) + ((byte)vars[2] << 16) + ((byte)vars[3] << 8) + (byte)vars[4];

                    this.Text = x1.ToString();

                }
            }
            else
            {
                // A failed command leaves Text empty rather than showing "--".
                Text = "";
            }

            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            this.TextValue = "";


            TcpPara09_R_4byte cmd = new TcpPara09_R_4byte();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 15;
            byte maj = 0x00;

            // The slot goes out one-based, followed by the block number and a zero maj byte.
            ret = cmd._DoCmd(ret, new List<object>{

                    new byte[2] {(byte)Channel,(byte)(SlotIndex+1) },
                    (byte)BlockIndex,maj
            }, vars);

            if (ret)
            {
                if (vars.Count < 4)
                { }
                else
                {

                    // On this path the four counter bytes start at reply value 0, unlike the
                    // Cmd2_80 reply.
                    int x1 = ((byte)vars[0] << 24) + ((byte)vars[1] << 16) + ((byte)vars[2] << 8) + (byte)vars[3];

                    this.Text = x1.ToString();

                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_76 cmd1 = new Cmd2_76();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 15;

            // The three block arguments are followed by four zero bytes that form the value
            // written.
            ret = cmd1._DoCmd(ret, new List<object>{
                                                                Channel,SlotIndex, BlockIndex,
                                                                (byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00
                                                 }, vars);
            if (ret)
            {
                Text = "";

                // A reply with no values keeps TextValue; any reply clears it. Text is cleared on
                // every successful send.
                if (vars.Count < 1)
                {
                    this.TextValue = TextValue;
                }
                else
                {

                    this.TextValue = "";
                }
            }
            else
            {
                this.TextValue = TextValue;

            }
            return ret;


        }

        /// <summary>
        /// TextValue is cleared before sending, so it stays empty whatever the result.
        /// </summary>
        private bool _dosaveslottcp()
        {
            this.TextValue = "";


            TcpPara0A_W_1byte cmd1 = new TcpPara0A_W_1byte();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 15;
            byte maj = 0x00;


            // Sends the one-based slot, block 15, a zero maj byte and one zero data byte.
            ret = cmd1._DoCmd(ret, new List<object>{

                    new byte[2] {(byte)Channel,(byte)(SlotIndex+1) },
                    (byte)BlockIndex,maj,(byte)0x00
            }, vars);

            if (ret)
            {
                // An empty reply clears Text; otherwise Text keeps its current value.
                if (vars.Count == 0)
                {
                    this.Text = "";
                }
                else
                {

                    this.Text = this.Text;
                }
            }
            else
            {
                this.Text = this.Text;
            }
            return ret;
        }


        /// <summary>
        /// Nothing is done after an update, so this step always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
        
        public TDPI_7OnOffCountValueDM()
        {
        }


    }
    
}
