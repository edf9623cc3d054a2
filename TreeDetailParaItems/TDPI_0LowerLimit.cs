/*
 * Shows and sets a channel's lower-limit option as Disable or Enable, which is list index 0 or 1.
 * On the slave slot path the state is bit 0 of the second Cmd2_83 reply element, read with command
 * 0x00. A save reads the same reply again, puts the selection into bit 0 of that byte and writes
 * it back with Cmd2_78. On the slave TCP path a one-byte read and write carry the index directly.
 * The master slot paths return ret as given, and non-slot paths return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quabelix.Props;

using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0LowerLimit : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Lower Limit";
            }
        }

        /// <summary>
        /// Non-slot master access is not offered: always false.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Nothing is read on the master slot; ret is returned as given.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
            }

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

        /// <summary>
        /// The slave TCP read uses the one-byte parameter command instead of Cmd2_83.
        /// </summary>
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
            }

            return ret;
        }

        /// <summary>
        /// Only the slave slot saves over serial; the master slot save returns ret untouched.
        /// </summary>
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

        /////////////////////
        // end of fixed
        /////////////////////

        #region Put Deference Processing Functions Here...begin

        private bool _doupdateslot()
        {
            this.Text = "";
            // Index 0 is Disable and 1 is Enable. Reads index the list with the flag value, and
            // saves send the index as the flag.
            this.Itemm = new List<string>();
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");

            this.Item_Selected = -1;
            //////////////////////////////// code for updating...
            // note: type of argu is object...
            Cmd2_83 cmd2_83 = new Cmd2_83();

            bool ret = true;

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Command = 0x00;

            List<Object> cmdreturninfo = new List<Object>();
            cmdreturninfo.Clear();
            // Command 0x00 is used again in _dosaveslot to fetch the ids for the write.
            ret = cmd2_83._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command }, cmdreturninfo
                );
            if (ret)
            {
                // A reply shorter than three elements shows "--" while ret stays true.
                if (cmdreturninfo.Count < 3) { Text = "--"; this.Item_Selected = -1; }
                else
                {
                    // Convert.ToByte("00000001", 2) parses the binary text to 1, so only bit 0 of
                    // reply element 1 is kept: 0x25 gives 1, "Enable", and 0x24 gives 0,
                    // "Disable".
                    int data = (int)((byte)cmdreturninfo[1] & Convert.ToByte("00000001", 2));
                    if ((data == 0x00) || (data == 0x01))
                    {
                        Text = Itemm[data ];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }
            else
            {
                // A failed command shows "--" and returns false.
                Text = "--";
                this.Item_Selected = -1;
            }
            /////////////////////////////////// end of updating

            return ret;
        }
        private bool _doupdateslottcp()
        {
            this.Text = "";
            // The TCP read builds its own list, because _updateSlotMSlaveTCP calls it without the
            // serial read having run.
            this.Itemm = new List<string>();
            this.Itemm.Add("Disable");
            this.Itemm.Add("Enable");

            this.Item_Selected = -1;
            //////////////////////////////// code for updating...
            // note: type of argu is object...
            Quabelix.TCPParameterComand.TcpPara06_R_1byte tcpcmd = new Quabelix.TCPParameterComand.TcpPara06_R_1byte();

            bool ret = true;
            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Parameter = 0x00;
            byte exPara = 0x00;

            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara },
                cmdreturninfo
            );
            if (ret)
            {
                if (cmdreturninfo.Count >= 1)
                {
                    // Here the whole first reply byte is the flag; any value but 0 or 1 shows "--"
                    // and returns false. An empty reply leaves Text empty and ret true.
                    int data = (int)(byte)cmdreturninfo[0];
                    if ((data == 0x00) || (data == 0x01))
                    {
                        Text = Itemm[data];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }
            /////////////////////////////////// end of updating

            return ret;
        }

        /// <summary>
        /// A read-modify-write of the flag bit: the current byte is fetched, bit 0 is replaced, and
        /// the byte is sent back.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_83 cmd2_83 = new Cmd2_83();
            Cmd2_78 cmd2_78 = new Cmd2_78();

            bool ret = true;
            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            int Command = 0x00;

            List<Object> cmdreturninfo = new List<Object>();
            // With no selection nothing is written.
            if (Item_Selected < 0)
            {
                return false;
            }
            // The selected index is the bit value; with the two-entry list it is 0 or 1.
            byte Wvalue = (byte)Item_Selected;

            ret = cmd2_83._DoCmd(ret,
                new List<Object> { Channel, SlotIndex, Command }, cmdreturninfo
                );
            if (ret)
            {
                if (cmdreturninfo.Count >= 3)
                {
                    byte Devicetype_id = (byte)cmdreturninfo[0];
                    // Masking with 0xFE clears bit 0 and keeps the other seven bits of the byte as
                    // read.
                    byte Functionitem_id = (byte)((byte)cmdreturninfo[1] & 0xFE);
                    // Element 2 is sent back unchanged with the write.
                    byte Value = (byte)cmdreturninfo[2];

                    // Because bit 0 was cleared, adding 0 or 1 sets it without a carry. Example:
                    // element 1 = 0x25 with selection 0 gives 0x24 (Disable); with selection 1 it
                    // gives 0x25.
                    byte Functionitem = (byte)(Functionitem_id + Wvalue);

                    // Cleared so the write's reply is judged alone.
                    cmdreturninfo.Clear();
                    ret = cmd2_78._DoCmd(ret,
                        new List<Object> { Channel, SlotIndex, (int)Devicetype_id, Functionitem, Value }, cmdreturninfo
                        );

                    if (ret)
                    {
                        // At least one reply element clears Text and the selection. An empty reply
                        // leaves them as they were while ret stays true.
                        if (cmdreturninfo.Count >= 1)
                        {
                            Text = "";
                            this.Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // The selection is kept for another attempt.
                    Text = "--";
                    this.Item_Selected = this.Item_Selected;
                }
            }
            else
            {
                Text = "--";
                this.Item_Selected = this.Item_Selected;
            }

            return ret;
        }


        private bool _dosaveslottcp()
        {
            bool ret = true;
            Quabelix.TCPParameterComand.TcpPara06_W_1byte tcpcmd = new Quabelix.TCPParameterComand.TcpPara06_W_1byte();

            List<Object> cmdreturninfo = new List<Object>();

            int Channel = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte Parameter = 0x00;
            byte exPara = 0x00; 
            // With no selection the method returns before any TCP traffic.
            if (Item_Selected < 0)
            {
                return false;
            }
            // The index itself is the byte written: 0 for Disable, 1 for Enable.
            byte dstL = (byte)Item_Selected;

            ret = tcpcmd._DoCmd(ret,
                new List<Object> { new byte[2] { (byte)Channel, (byte)(SlotIndex + 1) }, Parameter, exPara, dstL}, cmdreturninfo
            );
            if (ret)
            {
                // An empty reply is the success case and resets Text and the selection.
                if (cmdreturninfo.Count == 0)
                {
                    Text = "";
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
        /// Only text containing "0x" or "0X" can pass. The first two characters are dropped and the
        /// rest is parsed as one hex byte, so "0x1F" passes. Convert.ToByte throws a
        /// FormatException or OverflowException for non-hex digits or values above 0xFF, instead of
        /// returning false. Text without the prefix returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            if ((TextValue.Contains("0x")) || (TextValue.Contains("0X")))
            {
                string src = TextValue.Substring(2);
                byte dst = Convert.ToByte(src, 16);
                if ((dst >= 0x00) && (dst <= 0xFF))
                {
                    ret = true;
                }
            }
            else
            {

            }

            return ret;
        }

        /// <summary>
        /// No work follows an update; always true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

        #endregion Put Deference Processing Functions Here...end

        //END_OF_CLASS
    }

}
