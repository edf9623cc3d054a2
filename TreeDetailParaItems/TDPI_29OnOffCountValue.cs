/*
 * Reads a 4-byte ON/OFF counter for parameter 29 of one channel and slot, and sends a zero-data
 * write for the same parameter. It does this over a slot command path or a TCP path. The base
 * class calls the overridden update and save hooks. Each working hook runs its private worker only
 * when the incoming ret is true, and passes back the worker's result. Master and MSlave hooks
 * always return false, and the SlotMaster TCP hooks only forward ret. Every worker reads Channel
 * and SlotIndex from TDIInfo_List and reports through the Text and TextValue properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Quabelix.Props;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_29OnOffCountValue : TreeDetailParaItem
    {
        public TDPI_29OnOffCountValue()
            : base()
        {
            
        }
        public override string Collection_Name { get { return "Ch29:ON/OFF Counter Value"; } }

        /// <summary>
        /// Master updates are not handled by this item, so this step fails whatever ret was.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            // A false ret from an earlier step skips the device call and is passed on unchanged.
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
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            // No device work is done for a SlotMaster TCP update; ret is simply forwarded.
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslottcp();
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
            return ret;
        }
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
        /// <summary>
        /// Clears both properties, asks the command for parameter 29 at Channel and SlotIndex, and
        /// rebuilds a big-endian 32-bit number from reply items 1 to 4; item 0 is not used.
        /// Example: items 1 to 4 of 0x00, 0x01, 0x86, 0xA0 give 100000 in Text.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Quabelix.AddCommand.Cmd2_80 cmd = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<object> pub_List = new List<object>();
            // Content must hold a boxed int, or this unboxing cast throws; the same holds for
            // SlotIndex.
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Slotparam = 29;
            ret = cmd._DoCmd(ret,
            new List<object>() { Channel, SlotIndex,Slotparam }, pub_List);

            if (ret)
            {
                Text = ""; // Property
                // A successful reply with fewer than five items shows "--"; a failed command
                // leaves Text empty.
                if (!(pub_List.Count < 5))
                {
                    int Value = ((byte)pub_List[1] << 24) + ((byte)pub_List[2] << 16) + ((byte)pub_List[3] << 8) + (byte)pub_List[4];
                    Text = Value.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";// Property
            }
            return ret;
        }
        /// <summary>
        /// The TCP read sends SlotIndex + 1 as the second address byte, so slot 0 goes out as 1.
        /// The reply carries the four value bytes from index 0, high byte first.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara09_R_4byte cmd = new TcpPara09_R_4byte();
            bool ret = true;
            List<object> pub_List = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Slotparam = 29;
            byte item1 = (byte)0x0;
            ret = cmd._DoCmd(ret,
            new List<object>() { new byte[]{(byte)Channel,(byte)(SlotIndex + 1) }, (byte)Slotparam, (byte)item1 }, pub_List);
            if (ret)
            {

                // Unlike the slot path, a reply under four items or a failed call leaves Text
                // empty instead of "--".
                if (!(pub_List.Count < 4))
                {
                    int Value = ((byte)pub_List[0] << 24) + ((byte)pub_List[1] << 16) + ((byte)pub_List[2] << 8) + (byte)pub_List[3];
                    this.Text = Value.ToString();
                }
            }
            return ret;
        }
        /// <summary>
        /// Sends parameter 29 followed by four zero value bytes; TextValue is never read, so typed
        /// text does not reach the device here.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 cmd = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<object> pub_List = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Slotparam = 29;
            ret = cmd._DoCmd(ret,
            new List<object>() { Channel, SlotIndex, Slotparam, (byte)0x0, 
                (byte)0x0,(byte)0x0,(byte)0x0}, pub_List);

            if (ret)
            {
                this.Text = ""; // Property
                // On success, any reply item clears TextValue; an empty reply or a failed call
                // keeps the entered text.
                if (!(pub_List.Count < 1))
                {
                    this.TextValue = "" ;
                }
                else
                {
                    this.TextValue = this.TextValue;// Property
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }
        /// <summary>
        /// Clears TextValue before sending, then writes parameter 29 with item1 and one zero byte
        /// at the SlotIndex + 1 address.
        /// </summary>
        private bool _dosaveslottcp()
        {
            this.TextValue = "";
            TcpPara0A_W_1byte cmd = new TcpPara0A_W_1byte();
            bool ret = true;
            List<object> pub_List = new List<object>();
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Slotparam = 29;
            byte item1 = (byte)0x0;
            ret = cmd._DoCmd(ret,
            new List<object>() { new byte[]{(byte)Channel,(byte)(SlotIndex + 1) }, (byte)Slotparam, item1,
                 (byte)0x0 }, pub_List);

            if (ret)
            {
                // Text is cleared only on success with an empty reply; every other outcome keeps
                // it.
                if (pub_List.Count == 0)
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
        /// No follow-up work is done after an update; success is always reported.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            
            return ret;
        }
    }
}
