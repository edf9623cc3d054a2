/*
 * Shows and changes a unit's analog data format, offered as the two choices in Itemm: offset
 * binary and scaled. Only the non-slot slave overrides act: _updateMSlave and _saveMSlave use
 * serial commands through _doupdateremote and _dosaveremote, and their TCP counterparts use
 * _doupdateremotetcp and _dosaveremotetcp. A read maps the device's format code to Text and leaves
 * Item_Selected at -1. A save maps Item_Selected back to a code and, on the serial path, first
 * reads the current settings so that two of their bytes can be sent back with the new code. Master
 * overrides return false, as do the TCP slot master ones.
 */
using System.Collections.Generic;

using Quabelix.Props;
using System.Windows.Controls;
using System.Windows;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_AnalogDataFormatAX : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get { return "Unit:Analog Data Format"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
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
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
        }
        protected override bool _saveSlotMaster(bool ret)
        {
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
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
                ret = _doupdateremotetcp();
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
                ret = _dosaveremotetcp();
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
            return ret;
        }






        /// <summary>
        /// Same steps as _doupdateremote: a Cmd2_47 request with the channel, the slot index and
        /// option index 0, whose reply element 2 holds the format code.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            // Itemm is rebuilt on every read, so the choice list holds exactly these two entries:
            // index 0 is offset binary and index 1 is scaled.
            Itemm = new System.Collections.Generic.List<string>();
            Itemm.Add("Offset binary");
            Itemm.Add(" Scaled");

            Text = "";
            // Item_Selected is reset before the request and no branch sets a selection, so after
            // any read it is -1.
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_47 comm = new Quabelix.AddCommand.Cmd2_47();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int opIndex = 0;

            List<object> getInfor = new List<object>();
            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, opIndex }, getInfor);
            if (ret)
            {
                if (getInfor.Count >= 3)
                {
                    int xxl = (byte)getInfor[2];
                    // Code 0 shows Itemm[0]; codes 1 and 2 show "Scaled"; code 3 shows Itemm[1],
                    // which carries a leading space. Any other code fails the read and shows "--".
                    if (xxl == (byte)0x00)
                    {
                        Text = Itemm[xxl];
                        Item_Selected = -1;
                    }
                    else if (xxl == (byte)0x01)
                    {
                        Text = "Scaled";
                    }
                    else if (xxl == (byte)0x02)
                    {
                        Text = "Scaled";
                    }
                    else if (xxl == (byte)0x03)
                    {
                        Text = Itemm[1];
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
                    // A reply shorter than three elements and a failed call both show "--"; only
                    // the short reply keeps the result true.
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

        /// <summary>
        /// Same steps as _dosaveremote: the Cmd2_47 read followed by the Cmd2_108 write.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_47 comm = new Quabelix.AddCommand.Cmd2_47();
            Quabelix.AddCommand.Cmd2_108 comm1 = new Quabelix.AddCommand.Cmd2_108();
            bool ret = true;

            List<object> getInfor = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int opIndex = 0;
            byte xxl = 0x00;

            if (Item_Selected == 0)
            {
                xxl = 0x00;
            }
            else if (Item_Selected == 1)
            {
                xxl = 0x03;
            }
            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, opIndex }, getInfor);
            if (ret)
            {
                if (getInfor.Count >= 3)
                {
                    byte anlog_x1 = (byte)getInfor[0];
                    byte anlog_x2 = (byte)getInfor[1];
                    byte val = xxl;

                    List<object> getInfor1 = new List<object>();
                    getInfor1.Clear();
                    ret = comm1._DoCmd(ret, new List<object> { ch, sIndex, (int)anlog_x1, anlog_x2, val }, getInfor1);
                    if (ret)
                    {
                        if (getInfor1.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = this.Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = this.Item_Selected;
            }
            return ret;
        }

        /// <summary>
        /// Serial read of the format. It sends the channel, the slot index and option index 0 with
        /// Cmd2_47 and decodes element 2 of the reply.
        /// </summary>
        private bool _doupdateremote()
        {
            Text = "";
            Itemm = new System.Collections.Generic.List<string>();
            Itemm.Add("Offset binary");
            Itemm.Add(" Scaled");

            Text = "";
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_47 comm = new Quabelix.AddCommand.Cmd2_47();
            bool ret = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int opIndex = 0;

            List<object> getInfor = new List<object>();
            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, opIndex }, getInfor);
            if (ret)
            {
                if (getInfor.Count >= 3)
                {
                    // Element 2 is the code. Elements 0 and 1 are what _dosaveremote later sends
                    // back unchanged.
                    int xxl = (byte)getInfor[2];
                    if (xxl == (byte)0x00)
                    {
                        Text = Itemm[xxl];
                        Item_Selected = -1;
                    }
                    else if (xxl == (byte)0x01)
                    {
                        Text = "Scaled";
                    }
                    else if (xxl == (byte)0x02)
                    {
                        Text = "Scaled";
                    }
                    else if (xxl == (byte)0x03)
                    {
                        Text = Itemm[1];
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

        /// <summary>
        /// TCP read of parameter 0xFE with a data count of 0. The address is the channel and the
        /// slot index as is, without adding one. Reply element 0 holds the format code, decoded
        /// with the same table as the serial read.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new System.Collections.Generic.List<string>();
            Itemm.Add("Offset binary");
            Itemm.Add(" Scaled");

            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara05_R comm = new Quabelix.TCPParameterComand.TcpPara05_R();
            bool ret = true;

            List<object> getInfor = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte parameterNo = 0xFE;
            byte numberofdata = 0x00;

            ret = comm._DoCmd(ret
                , new List<object> { new byte[] { (byte)ch, (byte)sIndex }, parameterNo, numberofdata }
                , getInfor);

            if (ret)
            {
                // An empty reply leaves Text empty and the result true.
                if (getInfor.Count >= 1)
                {
                    byte xxl = (byte)getInfor[0];
                    if (xxl == (byte)0x00)
                    {
                        Text = Itemm[xxl];
                        Item_Selected = -1;
                    }
                    else if (xxl == (byte)0x01)
                    {
                        Text = "Scaled";
                    }
                    else if (xxl == (byte)0x02)
                    {
                        Text = "Scaled";
                    }
                    else if (xxl == (byte)0x03)
                    {
                        Text = Itemm[1];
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

        /// <summary>
        /// Serial save: reads the current settings with Cmd2_47, then writes them with Cmd2_108,
        /// putting the code chosen in Item_Selected in place of the format code.
        /// </summary>
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_47 comm = new Quabelix.AddCommand.Cmd2_47();
            Quabelix.AddCommand.Cmd2_108 comm1 = new Quabelix.AddCommand.Cmd2_108();
            bool ret = true;

            List<object> getInfor = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            int opIndex = 0;
            byte xxl = 0x00;

            // Selection 0 maps to code 0x00 and selection 1 to code 0x03, the codes a read shows
            // as Itemm[0] and Itemm[1]. Any other selection, including the -1 left by a read,
            // sends 0x00.
            if (Item_Selected == 0)
            {
                xxl = 0x00;
            }
            else if (Item_Selected == 1)
            {
                xxl = 0x03;
            }
            // The read must come first because the write needs elements 0 and 1 of its reply. If
            // the read fails or returns fewer than three elements, nothing is written and Text
            // shows "--".
            ret = comm._DoCmd(ret, new List<object> { ch, sIndex, opIndex }, getInfor);
            if (ret)
            {
                if (getInfor.Count >= 3)
                {
                    byte anlog_x1 = (byte)getInfor[0];
                    byte anlog_x2 = (byte)getInfor[1];
                    byte val = xxl;

                    List<object> getInfor1 = new List<object>();
                    getInfor1.Clear();
                    // Example: with Item_Selected 1 and a read reply of a, b, c, the write sends
                    // the channel, the slot index, a as an int, b, and 0x03.
                    ret = comm1._DoCmd(ret, new List<object> { ch, sIndex, (int)anlog_x1, anlog_x2, val }, getInfor1);
                    if (ret)
                    {
                        // A successful write with a non-empty reply clears Text and the selection;
                        // an empty reply leaves both as they were.
                        if (getInfor1.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    Text = "--";
                    // Item_Selected keeps its value here, so the choice is still set after a
                    // failed save.
                    Item_Selected = this.Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = this.Item_Selected;
            }
            return ret;
        }

        /// <summary>
        /// TCP save: writes parameter 0xFE with a data count of 0 and the code from Item_Selected,
        /// mapped as in _dosaveremote, in one request with no read first.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara05_W comm = new Quabelix.TCPParameterComand.TcpPara05_W();
            bool ret = true;

            List<object> outList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte parameterNo = 0xFE;
            byte numberofdata = 0x00;
            byte xxl = 0x00;

            if (Item_Selected == 0)
            {
                xxl = 0x00;
            }
            else if (Item_Selected == 1)
            {
                xxl = 0x03;
            }
            ret = comm._DoCmd(ret
                , new List<object> { new byte[] { (byte)ch, (byte)sIndex }, parameterNo, numberofdata, xxl }
                , outList);

            if (ret)
            {
                // An empty reply counts as done and clears Text and the selection. A non-empty
                // reply keeps the selection, and a failed call changes neither.
                if (outList.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = this.Item_Selected;
                }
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
