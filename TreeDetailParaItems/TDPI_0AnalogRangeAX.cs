/*
 * Reads and writes the channel-0 analog range, shown as one of five labels in Itemm. The device
 * codes 0x03 to 0x07 map onto list positions 0 to 4. On the slot paths, an update sends Cmd2_128
 * (EX600 slot type, index 0) and takes the code from the third reply element. A slot save first
 * reads with Cmd2_128, then sends Cmd2_107 with the first two reply bytes plus the new code. The
 * TCP slave paths use TcpPara00_R and TcpPara00_W instead, and there the code travels as the first
 * reply element or the last argument. Each override hands an incoming false straight back, while
 * the non-slot paths return false whatever they receive.
 */
using System;
using System.Collections.Generic;

using Quabelix.AddCommand;
using Quabelix.Props;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0AnalogRangeAX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch0:Analog Range"; }
        }
        /// <summary>
        /// Non-slot update and save paths report false unconditionally, so this item only has a
        /// value at slot level.
        /// </summary>
        protected override bool _updateMaster(bool ret) { return false; }
        /// <summary>
        /// An incoming false skips the device read and is returned unchanged; _updateSlotMSlave
        /// does the same through the same helper.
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
                ret = _doupdateslottcp();
            }
            return ret;
        }
        protected override bool _saveMaster(bool ret) { return false; }
        protected override bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// Both slot saves share _dosaveslot; the value written comes from Item_Selected rather
        /// than typed text.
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
        /// The master TCP save sends nothing and passes ret through.
        /// </summary>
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
        /// Itemm's order is the device code minus 3, and both reading and saving rely on it: reply
        /// code 0x05 shows Itemm[2], "1..5V".
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");

 
            Text = "";
            Item_Selected = -1;

            Cmd2_128 Rxx = new Cmd2_128();
            Rxx.SlotType = Cmd2_128.SlotTypes.EX600;
            bool ret = true;

            // Slot is taken from TDIInfo_List.Channel and Channel from SlotIndex, and every
            // command in this class gets them in this order.
            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            int index_no = 0x00;

            List<object> Recv = new List<object>();

            // Reply values are appended to Recv; ret is passed in first and replaced by the
            // command's result.
            ret = Rxx._DoCmd(ret, new List<object>() { Slot, Channel, index_no }, Recv);

            if (ret)
            {
                List<Prop_Text> Prop_Text_List = new System.Collections.Generic.List<Prop_Text>();
                Text = "";
                // Only the third reply element carries the range code. A shorter reply shows "--"
                // but still returns true.
                if (Recv.Count >= 3)
                {
                    int Items = (byte)Recv[2];
                    // Codes 0x03..0x07 map to positions 0..4, so 0x07 shows "4..20mA". Any other
                    // code shows "--" and makes the update report false.
                    if (Items >= 0x03 && Items <= 0x07)
                    {
                        Text = Itemm[Items - 0x03];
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
            Itemm = new List<string>();
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");

            Item_Selected = -1;
            Quabelix.TCPParameterComand.TcpPara00_R cmd = new Quabelix.TCPParameterComand.TcpPara00_R();
            bool ret = true;
            List<object> Recv = new List<object>();

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;

            byte commanandchannel = (byte)0x00;
            byte index_no = 0x00;

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Slot, (byte)(Channel + 1) }, commanandchannel, index_no }, Recv);

            if (ret)
            {
                // Over TCP the code is the first reply element, with the same 0x03..0x07 mapping.
                // An empty reply leaves Text empty and still returns true.
                if (Recv.Count >= 1)
                {
                    byte value1 = (byte)Recv[0];
                    if (value1 >= 0x03 && value1 <= 0x07)
                    {
                        Text = Itemm[value1 - 0x03];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
//TCP(End)-----------

        private bool _dosaveslot()
        {

            // The write needs two bytes that only the read reply supplies, so the read must come
            // first.
            Cmd2_128 CmdRead = new Cmd2_128();
            CmdRead.SlotType = Cmd2_128.SlotTypes.EX600;
            Cmd2_107 CmdWrite = new Cmd2_107();
            bool ret = true;
            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            int index_no = 0x00;
            // Turns the list index back into the device code: index 4, "4..20mA", becomes 0x07. A
            // pending -1 gives 0xFF + 3 = 0x02, which is not written.
            byte data0 = (byte)((byte)Item_Selected + 0x03);
            // An out-of-range code clears ret, and that false is what the read command receives as
            // its first argument.
            if ((data0 < 0x03) || (data0 > 0x07))
            {
                ret = false;
            }
            List<object> recv_read = new List<object>();

            ret = CmdRead._DoCmd(ret, new List<object>() { Slot, Channel, index_no }, recv_read);

            if (ret)
            {
                // A read reply with fewer than three elements shows "--" and leaves the selection
                // pending.
                if (recv_read.Count >= 3)
                {
                    byte data1 = (byte)recv_read[0];
                    byte data2 = (byte)recv_read[1];
                    List<object> recv_write = new List<object>();
                    recv_write.Clear();
                    // The write arguments are slot, channel, the first reply byte widened to int,
                    // the second reply byte, then the new code.
                    ret = CmdWrite._DoCmd(ret, new List<object>() { Slot, Channel, (int)data1, data2, data0 }, recv_write);

                    if (ret)
                    {
                        // Only a non-empty write reply clears Text and the pending selection.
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
            Quabelix.TCPParameterComand.TcpPara00_W cmd = new Quabelix.TCPParameterComand.TcpPara00_W();
            bool ret = true;
            List<object> Recv = new List<object>();

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;

            byte commanandchannel = (byte)0x00;
            byte index_no = 0x00;
            byte cmd1 = (byte)((byte)Item_Selected + 0x03);
            if ((cmd1 < 0x03) || (cmd1 > 0x07))
            {
                ret = false;
            }
 
            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Slot, (byte)(Channel + 1) }, commanandchannel, index_no, cmd1 }, Recv);

            if (ret)
            {
                // Here an empty reply is what clears Text and the selection. A non-empty reply
                // leaves the selection pending.
                if (Recv.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }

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
        /// Nothing follows an update here; it always reports success.
        /// </summary>
        protected override bool _doAfterUpdate(){ bool ret = true; return ret; }
    }
}
