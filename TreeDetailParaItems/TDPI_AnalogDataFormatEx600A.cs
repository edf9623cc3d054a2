/*
 * Reads and writes one slot's analog data format as a choice from a fixed list, and runs a read
 * command before each write. The non-TCP slot Master and slot MSlave overrides share one update
 * helper and one save helper. The MSlave and MSlave TCP overrides pass their flag through
 * unchanged, and the Master-family ones return false. The update helpers rebuild Itemm and
 * translate between list index and format code; the remote helpers use a two-entry list in which
 * "Scaled" stands for code 3. After a confirmed write, Text is cleared and Item_Selected returns
 * to -1.
 */
using System.Collections.Generic;
using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// D/A模拟量数据格式（4AO）
    /// </summary>
    public class TDPI_AnalogDataFormatEx600A : Quabelix.TreeDetailParaItems.TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Unit:Analog Data Format";
            }
        }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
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
            if (ret)
            {
            }
            return ret;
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
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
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
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        
        /// <summary>
        /// Builds the four-entry list so that each list index equals the format code read from the
        /// device, then reads that code with Cmd2_47 for object 0.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            Itemm = new List<string>();
            Itemm.Add("Offset binary");
            Itemm.Add("Signed magnitude");
            Itemm.Add("2's complement");
            Itemm.Add("Scaled");

            this.Text = "";
            this.Item_Selected = -1;
            Cmd2_47 cmder = new Cmd2_47();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int iObj = 0;
            List<object> outpara = new List<object>();
            // Channel, slot and object number 0 go in as ints, and outpara receives the reply
            // values.
            ret = cmder._DoCmd(ret, new List<object> { channel, slotno, iObj }, outpara);
            if (ret)
            {
                // The reply is expected to hold at least three values, with the format code in the
                // third. A shorter reply shows "--" but still returns true.
                if (outpara.Count >= 3)
                {
                    int itemu = (byte)outpara[2];
                    // Codes 0 to 3 index Itemm directly, so code 3 shows "Scaled". Any other code
                    // is reported as a failure and shown as "--".
                    if ( itemu==(int)0 || itemu == (int)1 || itemu == (int)2 ||itemu == (int)3)
                    {
                        this.Text = Itemm[itemu];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
                else
                {
                    this.Text = "--";
                    this.Item_Selected = -1;
                }

            }
            else
            {
                // A failed command also shows "--". Item_Selected is -1 on every path, so no
                // choice is pending after a read.
                this.Text = "--";
                this.Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// Writes the chosen format with Cmd2_108. It first reads Cmd2_47 to get the attribute and
        /// count bytes that the write sends alongside the format code.
        /// </summary>
        private bool _dosaveslot()
        {
            //Cmd2_47,Cmd2_108
            Cmd2_47 cmder_get = new Cmd2_47();
            Cmd2_108 cmder_set = new Cmd2_108();
            bool ret = true;

            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int iObj = 0;
            byte dataformat;
            // The selection index is sent as the format code unchanged, so index 2 becomes code 2;
            // this only holds while Itemm keeps the four-entry order. With nothing selected, the
            // format code read back from the device is written again.
            dataformat = (byte)Item_Selected;

            ret = cmder_get._DoCmd(ret, new List<object> { channel, slotno, iObj }, outpara);
            if (ret)
            {
                if (outpara.Count >= 3)
                {
                    byte attr;
                    // attr and count are echoed back unchanged in the write, so only the format
                    // byte can differ from what was read.
                    attr = (byte)outpara[0];
                    byte count;
                    count = (byte)outpara[1];
                    byte objid;
                    objid = Item_Selected < 0 ? (byte)outpara[2] : dataformat;
                    List<object> outpara2 = new List<object>();
                    outpara2.Clear();
                    // attr is widened to int for the write, while count and objid stay bytes.
                    ret = cmder_set._DoCmd(ret, new List<object> { channel, slotno, (int)attr, count, objid }, outpara2);
                    if (ret)
                    {
                        // The write counts as confirmed only when it returns at least one value;
                        // then Text is cleared and the selection dropped. An empty reply leaves
                        // the selection and Text as they were.
                        if (outpara2.Count >= 1)
                        {
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // On a short read reply or a failed read, no write is sent: Text shows "--"
                    // and Item_Selected keeps the user's choice.
                    this.Text = "--";
                    this.Item_Selected = this.Item_Selected;
                }
            }
            else
            {
                this.Text = "--";
                this.Item_Selected = this.Item_Selected;
            }
            return ret;
        }

        /// <summary>
        /// Two-entry variant: code 0 shows as "Offset binary" and code 3 as "Scaled". Codes 1 and
        /// 2, which the four-entry list accepts, fail here with "--".
        /// </summary>
        private bool _doupdateremote()
        {
            this.Text = "";
            Itemm = new List<string>();
            Itemm.Add("Offset binary");
            Itemm.Add("Scaled");

            this.Text = "";
            this.Item_Selected = -1;
            Cmd2_47 cmder = new Cmd2_47();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int iObj = 0;
            List<object> outpara = new List<object>();
            ret = cmder._DoCmd(ret, new List<object> { channel, slotno, iObj }, outpara);
            if (ret)
            {
                if (outpara.Count >= 3)
                {
                    int itemu = (byte)outpara[2];
                    if (itemu == (int)0)
                    {
                        this.Text = Itemm[itemu];
                        this.Item_Selected = -1;
                    }
                    else if (itemu == (int)3)
                    {
                        this.Text = Itemm[1];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
                else
                {
                    this.Text = "--";
                    this.Item_Selected = -1;
                }

            }
            else
            {
                this.Text = "--";
                this.Item_Selected = -1;
            }
            return ret;
        }
        /// <summary>
        /// TCP form of the two-entry read: a single reply byte holds the format code, decoded the
        /// same way as in _doupdateremote.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            this.Text = "";
            Itemm = new List<string>();
            Itemm.Add("Offset binary");
            Itemm.Add("Scaled");
            this.Item_Selected = -1;
            
            TcpPara05_R cmder_get = new TcpPara05_R();
            bool ret = true;
            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte byte1 = 0xfe;
            byte byte2 = 0;

            // Here the address array carries the slot index as is, followed by the bytes 0xfe and
            // 0.
            ret = cmder_get._DoCmd(ret, new List<object> { new byte[] { (byte)channel,(byte)slotno }, byte1, byte2 }, outpara);
            if (ret)
            {
                // A reply with no bytes leaves Text empty and returns true.
                if (outpara.Count >= 1)
                {
                    byte dataformat;
                    dataformat = (byte)outpara[0];
                    if (dataformat == (byte)0)
                    {
                        this.Text = Itemm[(int)dataformat];
                        this.Item_Selected = -1;
                    }
                    else if (dataformat == (byte)3)
                    {
                        this.Text = Itemm[1];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Maps the two-entry selection back to format codes: index 0 sends 0 and index 1 sends 3,
        /// so choosing "Scaled" writes 3. Any other index, including -1, leaves dataformat at 0.
        /// </summary>
        private bool _dosaveremote()
        {
            //Cmd2_47,Cmd2_108
            Cmd2_47 cmder_get = new Cmd2_47();
            Cmd2_108 cmder_set = new Cmd2_108();
            bool ret = true;

            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            int iObj = 0;
            byte dataformat=0;
            if (Item_Selected == (int)0)
            {
                dataformat = 0;
            }
            else if (Item_Selected == (int)1)
            {
                dataformat = 3;
            }

            ret = cmder_get._DoCmd(ret, new List<object> { channel, slotno, iObj }, outpara);
            if (ret)
            {
                // The read supplies attr and count for the write. Its third value is not used
                // here, because objid always comes from the selection.
                if (outpara.Count >= 3)
                {
                    byte attr;
                    attr = (byte)outpara[0];
                    byte count;
                    count = (byte)outpara[1];
                    byte objid;
                    objid = dataformat;
                    List<object> outpara2 = new List<object>();
                    outpara2.Clear();
                    ret = cmder_set._DoCmd(ret, new List<object> { channel, slotno, (int)attr, count, objid }, outpara2);
                    if (ret)
                    {
                        if (outpara2.Count >= 1)
                        {
                            this.Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    this.Text = "--";
                    this.Item_Selected = this.Item_Selected;
                }
            }
            else
            {
                this.Text = "--";
                this.Item_Selected = this.Item_Selected;
            }
            return ret;
        }
        /// <summary>
        /// Writes the format with TcpPara05_W, using the same index-to-code mapping as
        /// _dosaveremote; no read is made before the write.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            TcpPara05_W cmder_set = new TcpPara05_W();
            bool ret = true;

            List<object> outpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte byte1 = 0xfe;
            byte byte2 = 0;
            byte dataformat=0;
            if (Item_Selected == (int)0)
            {
                dataformat = 0;
            }
            else if (Item_Selected == (int)1)
            {
                dataformat = 3;
            }
            ret = cmder_set._DoCmd(ret, new List<object> { new byte[] {(byte) channel,(byte) slotno}, byte1, byte2,dataformat}, outpara);
            if (ret)
            {
                // Success here means an empty reply: Text is cleared and the selection dropped.
                // Any returned data leaves the selection in place.
                if (outpara.Count == 0)
                {
                    this.Text = "";
                    this.Item_Selected = -1;
                }
                else
                {
                    this.Item_Selected = this.Item_Selected;
                }
            }
            return ret;
        }
        /// <summary>
        /// Nothing runs after an update, so this step always reports true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }


    }
}
