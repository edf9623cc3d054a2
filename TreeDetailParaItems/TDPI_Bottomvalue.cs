/*
 * Shows one slot's bottom hold value as four-digit hex text and writes it, over either Cmd2
 * commands or TCP. Only the slot MSlave overrides do work: update and save each call the non-TCP
 * or the TCP helper, and every other override returns false. Reads combine two reply bytes, high
 * first, into a 16-bit value. Writes send fixed bytes, and on a confirmed reply they clear Text
 * and TextValue.
 */
using System.Collections.Generic;
using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 底部保持值设定
    /// </summary>
    public class TDPI_Bottomvalue : Quabelix.TreeDetailParaItems.TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Bottom Hold Value";
            }
        }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlaveTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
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
            return false;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
            return ret;
        }
        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlaveTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }
        /// <summary>
        /// Reads with Cmd2_126 for object 0. The value sits in the second and third reply entries,
        /// high byte first.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            this.TextValue = "";
            Cmd2_126 cmder = new Cmd2_126();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int nObj = 0;
            List<object> outpara = new List<object>();
            ret = cmder._DoCmd(ret, new List<object> { channel, slotno, nObj }, outpara);
            if (ret)
            {
                this.Text = "";
                if (outpara.Count >= 3)
                {
                    // For example, bytes 0x12 and 0x34 give 4660, shown as "0x1234". X4 pads
                    // smaller values, so 0x00 and 0x05 show as "0x0005".
                    int value = ((byte)outpara[1] << 8) + (byte)outpara[2];
                    this.Text = "0x"+value.ToString("X4");
                }
                else
                {
                    this.Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--", while a short reply shows
                // "--".
                this.Text = "";
            }
            return ret;
        }
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara0E_R_2byte cmder = new TcpPara0E_R_2byte();
            bool ret = true;
            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int nObj = 0;
            byte byte2 = 0;
            // The TCP read addresses the slot as index plus one, followed by object 0 and a zero
            // byte. The first two reply bytes are the value, high byte first.
            ret = cmder._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotno + 1)}, (byte)nObj, byte2 }, outpara);
            if (ret)
            {
                // Fewer than two reply bytes leaves Text empty and the return value true.
                if (outpara.Count >= 2)
                {
                    int value = ((byte)outpara[0] << 8) + (byte)outpara[1];
                    this.Text = "0x" + value.ToString("X4");
                }
            }
            return ret;
        }
        /// <summary>
        /// Sends Cmd2_127 for object 0 with the constant bytes 0 and 2. TextValue is not read, so
        /// the same request goes out on every save.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_127 cmder1 = new Cmd2_127();
            bool ret = true;

            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte obj=0;
            ret = cmder1._DoCmd(ret, new List<object> { channel, slotno, obj,(byte)0,(byte)2 }, outpara);
            if (ret)
            {
                this.Text = "";
                // The write counts as confirmed when it returns at least one value, which clears
                // TextValue. Text is cleared on any successful command.
                if (outpara.Count >= 1)
                {
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }
        /// <summary>
        /// TCP write with TcpPara0F_W_1byte: the address holds the slot index plus one, followed by
        /// object 0 and then the constant bytes 0 and 2.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara0F_W_1byte cmder = new TcpPara0F_W_1byte();
            bool ret = true;
            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte nObj = 0;
            byte byte1 = 0;
            byte byte2 = 2;
            ret = cmder._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotno + 1)}, nObj, byte1, byte2 }, outpara);
            if (ret)
            {
                // Here success is an empty reply. Returned data or a failed command leaves
                // TextValue as entered.
                if (outpara.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return ret;
        }
        /// <summary>
        /// Nothing follows an update, so it reports true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }


    }
}
