/*
 * Reads and writes one 32-bit counter value for channel 6 of a slot, shown in Text. The serial
 * slot update and save overrides, master and slave alike, hand off to _doupdateslot and
 * _dosaveslot once the incoming flag is true. Those helpers build a request from the channel and
 * slot index in TDIInfo_List, run it through _DoCmd and turn the reply list into display text.
 * Non-slot master and slave overrides return false, and the TCP slot overrides return the incoming
 * flag without sending anything.
 */
using System.Collections.Generic;

using Quabelix.Props;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_6OnOffCountValueDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch6:ON/OFF Counter Value "; }
        }

        /// <summary>
        /// The incoming flag is ignored, so a non-slot master read is always reported as failed.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            ret = false;

            return ret;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // The read runs only when earlier steps succeeded; otherwise the false flag passes
            // straight back.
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
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Serial read of the counter. The request is the channel, the slot index and the fixed
        /// type code 0x0E, and the value comes from reply elements 1 to 4, most significant first.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_80 comm = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Thttype = 0x0E;

            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, Thttype }, outList);

            if (ret)
            {
                Text = "";
                // Element 0 is not part of the value. A shorter reply shows "--" while the call
                // still reports success.
                if (outList.Count >= 5)
                {
                    // Example: elements 1–4 of 0x00, 0x01, 0x02, 0x03 give 0x00010203 = 66051.
                    // Byte 1 lands in the sign bit of the int, so 0xFF, 0xFF, 0xFF, 0xFF displays
                    // as -1.
                    int xxt = ((byte)outList[1] << 24) + ((byte)outList[2] << 16) + ((byte)outList[3] << 8) + (byte)outList[4];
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
        /// <summary>
        /// TCP read of the counter. The address is a two-byte array of the channel and the slot
        /// index plus one, so slot index 0 goes out as 1. It is followed by parameter 0x0E and a
        /// data count of 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara09_R_4byte comm = new Quabelix.TCPParameterComand.TcpPara09_R_4byte();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int parameterNo = 0x0E;
            byte numberofdata = 0x00;

            ret = comm._DoCmd(ret
                , new List<object> { new byte[] { (byte)ch, (byte)(sIndex + 1) }, (byte)parameterNo, numberofdata }
                , outList);

            if (ret)
            {
                // Here the four value bytes start at element 0. A reply shorter than four leaves
                // Text empty with a true result.
                if (outList.Count >= 4)
                {
                    int xxt = ((byte)outList[0] << 24) + ((byte)outList[1] << 16) + ((byte)outList[2] << 8) + (byte)outList[3];
                    Text = xxt.ToString();
                }
            }

            return ret;
        }
        /// <summary>
        /// Writes to the slot with the same channel, slot and type code as the read, followed by
        /// four zero bytes.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 comm = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Thttype = 0x0E;

            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, Thttype, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 }, outList);

            if (ret)
            {
                Text = "";
                // Any reply element clears TextValue; an empty reply or a failed call leaves
                // TextValue as it was. Text is cleared only when the call succeeds.
                if (outList.Count >= 1)
                {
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
        /// <summary>
        /// TCP write using the same address layout as the TCP read, plus one zero data byte. An
        /// empty reply counts as done and clears Text; a non-empty reply or a failure keeps Text as
        /// it was.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara0A_W_1byte comm = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;

            List<object> outList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int parameterNo = 0x0E;
            byte numberofdata = 0x00;

            ret = comm._DoCmd(ret
                , new List<object> { new byte[] { (byte)ch, (byte)(sIndex + 1) }, (byte)parameterNo, numberofdata, (byte)0x00 }
                , outList);

            if (ret)
            {
                if (outList.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = this.Text;
                }
            }
            else
            {
                Text = this.Text;
            }


            return ret;
        }


        /// <summary>
        /// No follow-up work after an update; always reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }
    }
}
