/*
 * Reads and writes the channel-2 analog filter, shown as one of four labels whose list position
 * equals the device code. On the slot paths, an update reads with Cmd2_109 at index 0x02 and shows
 * the third reply element as a list position. A slot save reads with Cmd2_109 first, then writes
 * with Cmd2_110, passing back the first two reply bytes followed by Item_Selected. The TCP
 * overrides send nothing. The TCP helpers instead treat the value as a 16-bit number through
 * TcpPara08_R_2byte and TcpPara08_W_2byte with command channel 0. Update clears the pending
 * selection, and a successful save clears it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.AddCommand;
using Quabelix.Props;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_2AnalogFilter : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch2:Analog Filter"; }
        }
        protected override bool _updateMaster(bool ret) { return false; }
        /// <summary>
        /// Both slot updates run _doupdateslot; an incoming false skips the read.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret) { return false; }

//TCP ---------------------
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
        protected override bool _saveMaster(bool ret) { return false; }
        protected override bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// Both slot saves go through _dosaveslot with no text check, because the input is a list
        /// position.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                    ret = _dosaveslot();
                }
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

        /// <summary>
        /// The slave TCP save returns ret unchanged and sends nothing.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                if (ret)
                {
                }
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
        /// List position equals the device code, so code 2 shows "4AVG".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("None");
            Itemm.Add("2AVG");
            Itemm.Add("4AVG");
            Itemm.Add("8AVG");
 
            Text = "";
            Item_Selected = -1;

            Cmd2_109 Rxx = new Cmd2_109();
            bool ret = true;

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            int index_no = 0x02;

            List<object> Recv = new List<object>();

            ret = Rxx._DoCmd(ret, new List<object>() { Slot, Channel, index_no }, Recv);

            if (ret)
            {
                List<Prop_Text> Prop_Text_List = new System.Collections.Generic.List<Prop_Text>();
                Text = "";
                // A reply with fewer than three elements shows "--" yet returns true.
                if (Recv.Count >= 3)
                {
                    int Items = (byte)Recv[2];
                    // With four labels, Items < Itemm.Count narrows the accepted codes to 0..3.
                    // Codes 4..7 show "--" and report false.
                    if (Items >= 0 && Items <= 7 && Items < Itemm.Count)
                    {
                        Text = Itemm[Items];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }                   
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }


            return ret;
        }
//TCP(Start)---------
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara08_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;
            List<object> Recv = new List<object>();

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;

            byte commanandchannel = (byte)0x00;
            byte index_no = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Slot, (byte)(Channel + 1) }, commanandchannel, index_no }, Recv);

            if (ret)
            {
                if (Recv.Count >= 2)
                {
                    UInt16 value1 = (UInt16)((((byte)Recv[0]) << 8) + (byte)Recv[1]);
                    Text = value1.ToString();
                }
            }
            return ret;
        }
//TCP(End)-----------

        private bool _dosaveslot()
        {

            // The write needs the first two bytes of the current read reply, so the read comes
            // first.
            Cmd2_109 CmdRead = new Cmd2_109();
            Cmd2_110 CmdWrite = new Cmd2_110();
            bool ret = true;
            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            int index_no = 0x02;
            // Item_Selected is sent as the raw filter code with no offset; at -1 nothing was
            // picked, so nothing is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte data0 = (byte)Item_Selected;
            List<object> recv_read = new List<object>();

            ret = CmdRead._DoCmd(ret, new List<object>() { Slot, Channel, index_no }, recv_read);

            if (ret)
            {
                // A read reply shorter than three elements shows "--" and keeps the selection
                // pending.
                if (recv_read.Count >= 3)
                {
                    byte data1 = (byte)recv_read[0];
                    byte data2 = (byte)recv_read[1];
                    List<object> recv_write = new List<object>();
                    recv_write.Clear();
                    // The arguments are slot, channel, the first reply byte as int, the second
                    // reply byte, then the filter code: picking "8AVG" sends 3.
                    ret = CmdWrite._DoCmd(ret, new List<object>() { Slot, Channel, (int)data1, data2, data0 }, recv_write);

                    if (ret)
                    {
                        // Only a non-empty write reply clears Text and resets Item_Selected to -1.
                        if (recv_write.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
             }
            return ret;
        }

//TCP(Start)--------
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> Recv = new List<object>();

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;

            byte commanandchannel = (byte)0x00;
            byte index_no = 0x00;

            int num = System.Convert.ToUInt16(TextValue, 10);
            byte value1 = (byte)(num & 0x00ff);
            // The value goes out high byte then low byte: 300 gives value2 0x01 and value1 0x2C.
            byte value2 = (byte)((num & 0xff00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Slot, (byte)(Channel + 1) }, commanandchannel, index_no, value2, value1 }, Recv);

            if (ret)
            {
                // Over TCP an empty reply means success and clears both Text and TextValue.
                if (Recv.Count == 0)
                {
                    Text = "";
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
//TCP(End)-----------
        private bool _checkinput()
        {
            bool isok = false;
            int num = System.Convert.ToInt32(TextValue);
            if (num >= 1 && num <= 65000)
            {
                isok = true;
            }
            return isok;
        }
        /// <summary>
        /// Nothing follows an update; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate(){ bool ret = true; return ret; }
    }
}
