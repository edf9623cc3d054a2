/*
 * Reads and writes the channel-2 counter limit, a 16-bit number at parameter index 0x0A. A slot
 * update reads with Cmd2_84 and joins the second and third reply elements, high byte first, into a
 * decimal Text. A slot save first checks TextValue with _checkinput, then sends Cmd2_79 with the
 * value split into high and low bytes. The TCP overrides send nothing. The TCP helpers do the same
 * read and write through TcpPara08 commands with command channel 0x0A. Text holds the value read
 * back; TextValue holds the user's entry and is cleared after a successful write.
 */
using System;
using System.Collections.Generic;

using Quabelix.AddCommand;
using Quabelix.Props;


namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_2CounterLimitDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch2:Counter Limit Value(1k-65000k) "; }
        }
        protected override bool _updateMaster(bool ret) { return false; }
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
        /// A value outside 1..65000 stops the save before any command is sent, and the save reports
        /// false.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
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
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

        /// <summary>
        /// The TCP save and update overrides return ret without contacting the device.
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
        /// Both Text and TextValue are cleared before the read, so a failed read leaves both empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Cmd2_84 Rxx = new Cmd2_84();
            bool ret = true;

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            int index_no = 0x0A;

            List<object> Recv = new List<object>();

            ret = Rxx._DoCmd(ret, new List<object>() { Slot, Channel, index_no }, Recv);

            if (ret)
            {
                List<Prop_Text> Prop_Text_List = new System.Collections.Generic.List<Prop_Text>();
                Text = "";
                if (Recv.Count >= 3)
                {
                    // Recv[0] is skipped. The value is Recv[1] * 256 + Recv[2], so 0xFD and 0xE8
                    // give 65000.
                    int num = (((byte)Recv[1]) << 8) + ((byte)Recv[2]);

                    Text = num.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A failed read leaves Text empty rather than "--".
                Text = "";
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

            byte commanandchannel = (byte)0x0A;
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
            Cmd2_79 Txx = new Cmd2_79();
            bool ret = true;
            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;
            int index_no = 0x0A;

            // After _checkinput, the number lies in 1..65000 and fits a UInt16. For example, 1000
            // gives value2 0x03 and value1 0xE8.
            int num = System.Convert.ToUInt16(TextValue);
            byte value1 = (byte)(num & 0x00ff);
            byte value2 = (byte)((num & 0xff00) >> 8);

            List<object> recv = new List<object>();

            // The arguments are slot, channel, index, high byte, then low byte.
            ret = Txx._DoCmd(ret, new List<object>() { Slot, Channel, index_no, value2 ,value1}, recv);

            if (ret)
            {
                List<Prop_Text> Prop_Text_List = new System.Collections.Generic.List<Prop_Text>();
                Text = "";

                // Any success clears Text, but only a non-empty reply clears TextValue. Otherwise
                // the entry stays for another try.
                if (recv.Count >= 1)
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

//TCP(Start)--------
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte cmd = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;
            List<object> Recv = new List<object>();

            int Slot = (int)TDIInfo_List.Channel.Content;
            int Channel = (int)TDIInfo_List.SlotIndex.Content;

            byte commanandchannel = (byte)0x0A;
            byte index_no = 0x00;

            int num = System.Convert.ToUInt16(TextValue);
            byte value1 = (byte)(num & 0x00ff);
            byte value2 = (byte)((num & 0xff00) >> 8);

            ret = cmd._DoCmd(ret, new List<object>() { new byte[2] { (byte)Slot, (byte)(Channel + 1) }, commanandchannel, index_no, value2, value1 }, Recv);

            if (ret)
            {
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
            int num;
            if (int.TryParse(TextValue, out num) && num >= 1 && num <= 65000)
            {
                isok = true;
            }
            return isok;
        }
        protected override bool _doAfterUpdate(){ bool ret = true; return ret; }
    }
}
