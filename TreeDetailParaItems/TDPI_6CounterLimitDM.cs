using System;
using System.Collections.Generic;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Counter limit for channel 6. The typed value must be 1 to 65000 and goes to the unit as a
    /// big-endian 16-bit word.
    /// </summary>
    public class TDPI_6CounterLimitDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch6:Counter Limit Value(1k-65000k) "; }
        }

        protected override bool _updateMaster(bool ret)
        {
            ret = false;

            return ret;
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
            ret = false;
            return ret;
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
            ret = false;
            return ret;
        }
        protected override bool _saveMSlave(bool ret)
        {
            ret = false;
            return ret;
        }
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
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_84 comm = new Quabelix.AddCommand.Cmd2_84();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            // 0x0E selects this counter parameter for both the read and the write commands.
            int Thttype = 0x0E;

            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, Thttype }, outList);

            if (ret)
            {
                List<Prop_Text> ptList = new List<Prop_Text>();
                Text = "";
                if (outList.Count >= 3)
                {
                    // The limit is sent big-endian in reply entries 1 and 2; for example 0x03 and
                    // 0xE8 give 1000.
                    int xxt = ((byte)outList[1] << 8) + (byte)outList[2];
                    Text = xxt.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                Text = "";
            }
            return ret;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara08_R_2byte comm = new Quabelix.TCPParameterComand.TcpPara08_R_2byte();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte parameterNo = 0x0E;
            byte numberofdata = 0x00;

            ret = comm._DoCmd(ret
                , new List<object> { new byte[] { (byte)ch, (byte)(sIndex + 1) }, parameterNo, numberofdata }
                , outList);

            if (ret)
            {
                if (outList.Count >= 2)
                {
                    int xxt = ((byte)outList[0] << 8) + (byte)outList[1];
                    Text = xxt.ToString();
                }
            }
            return ret;
        }
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_79 comm = new Quabelix.AddCommand.Cmd2_79();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Thttype = 0x0E;
            // Convert.ToUInt16 throws on text that is not a number or is above 65535; _checkinput
            // runs first on both save paths.
            int value0 = Convert.ToUInt16(TextValue);
            byte value1 = (byte)(value0 & 0x00FF);
            // The high byte is sent before the low byte; for example 1000 is sent as 0x03 then
            // 0xE8.
            byte value2 = (byte)((value0 & 0xFF00) >> 8);

            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, Thttype, value2, value1 }, outList);

            if (ret)
            {
                List<Prop_Text> ptList = new List<Prop_Text>();
                Text = "";
                if (outList.Count >= 1)
                {
                    // TextValue is cleared only after a reply arrives; in every other case the
                    // typed value stays for another try.
                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
            else
            {
                TextValue = this.TextValue;
            }
            return ret;
        }
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_2byte comm = new Quabelix.TCPParameterComand.TcpPara08_W_2byte();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int parameterNo = 0x0E;
            byte numberofdata = 0x00;
            int value0 = Convert.ToUInt16(TextValue);

            byte value1 = (byte)(value0 & 0x00FF);
            byte value2 = (byte)((value0 & 0xFF00) >> 8);

            ret = comm._DoCmd(ret
                , new List<object> { new byte[] { (byte)ch, (byte)(sIndex + 1) }, (byte)parameterNo, numberofdata, value2, value1 }
                , outList);

            if (ret)
            {
                if (outList.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = this.TextValue;
                }
            }
            else
            {
                TextValue = this.TextValue;
            }


            return ret;
        }

        private bool _checkinput()
        {
            bool ret = false;

            // int.TryParse returns false for non-numeric text and for null, which then fails
            // the check below.
            int xxy;
            if (int.TryParse(TextValue, out xxy) && xxy >= 1 && xxy <= 65000)
            {
                ret = true;
            }
            else
            {

            }

            return ret;
        }
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
