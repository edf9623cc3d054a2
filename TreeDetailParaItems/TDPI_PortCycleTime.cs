/*
 * Reads and writes a slot's port cycle time, shown as a plain number, through two transports. The
 * slot master and slot MSlave paths read address 0x06 with Cmd2_72 and write it with Cmd2_71. The
 * slot MSlave TCP path uses TcpPara06_R_1byte and TcpPara06_W_1byte instead. Each save that sends
 * anything runs _checkinput first, which limits TextValue to 0..191 so the value fits the single
 * byte that is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PortCycleTime : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Port Cycle Time";
            }
        }

        #region _updateXX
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
            return false;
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
                ret = _doupdateslottcp();
            }

            return ret;
        }
        #endregion

        #region _saveXX
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Like the slot MSlave path, this one saves only after the 0..191 range check.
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

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {
               
            }

            return ret;
        }

        /// <summary>
        /// The same range check as the slot paths runs here, followed by the one-byte TCP write.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
            }

            return ret;
        }
        #endregion

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        /***********************************************/

        private bool _doupdateslot()
        {
            // Both fields are cleared up front, so a failed command or a short reply leaves the
            // field blank.
            Text = "";
            TextValue = "";

            Quabelix.AddCommand.Cmd2_72 CmdModeSet = new Quabelix.AddCommand.Cmd2_72();
            bool ISOk = true;

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;
            int per = 0;
            byte addr = 0x06;

            List<object> ReadVal = new List<object>();


            // The non-TCP command takes the 0-based SlotIndex as is, unlike the TCP path, which
            // adds one. per is 0, and addr 0x06 is the address both this read and _dosaveslot use.
            ISOk = CmdModeSet._DoCmd(ISOk,
                new List<object> { channl, slotidx, per, addr }, ReadVal);

            if (ISOk)
            {
                // The reply must hold at least three items. Item 1 is the value shown, while item
                // 2 is what _dosaveslot carries back into its write.
                if (!(ReadVal.Count < 3))
                {
                    int val = (byte)ReadVal[1];

                    Text = Convert.ToInt16(val).ToString();
                }
            }

            return ISOk;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            Quabelix.TCPParameterComand.TcpPara06_R_1byte TCPCmd = new Quabelix.TCPParameterComand.TcpPara06_R_1byte();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0x00;      //平台
            byte tcppara = 0;

            // The address is the channel and SlotIndex plus one, followed by selector 0x00 and
            // parameter 0.
            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara }, ReadVal);

            if (ISOk)
            {
                if (!(ReadVal.Count < 1))
                {
                    byte aryval = (byte)ReadVal[0];

                    // A reply byte of 100 shows as "100". With no reply items, Text stays empty.
                    Text = Convert.ToInt16(aryval).ToString();
                }
            }

            return ISOk;
        }

        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_72 CmdModeGet = new Quabelix.AddCommand.Cmd2_72();
            Quabelix.AddCommand.Cmd2_71 CmdModeSet = new Quabelix.AddCommand.Cmd2_71();
            bool ISOk = true;

            List<object> ReadVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;
            int per = 0;
            byte addr = 0x06;

            // _checkinput runs before this, so the text parses and lies within 0..191. Called
            // without that check, non-numeric text makes Convert.ToUInt16 throw.
            int val = Convert.ToUInt16(TextValue);

            // The current entry is read first because the write needs item 2 of this reply. The
            // write is not sent when the read fails or returns fewer than three items.
            ISOk = CmdModeGet._DoCmd(ISOk,
                new List<object> { channl, slotidx, per, addr }, ReadVal);
            
            if (ISOk)
            {
                if (!(ReadVal.Count < 3))
                {
                    byte wrillegalval = (byte)val;
                    byte val1 = (byte)ReadVal[2];

                    List<object> WriteVal = new List<object>();
                    WriteVal.Clear();

                    // The write sends the new value and the read-back item 2 unchanged, with addr
                    // last. This argument order differs from the read, where addr directly follows
                    // per.
                    ISOk = CmdModeSet._DoCmd(ISOk,
                        new List<object> { channl, slotidx, per, wrillegalval, val1, addr }, WriteVal);

                    if (ISOk)
                    {
                        // A non-empty write reply clears TextValue; Text is left as it is.
                        if (!(WriteVal.Count < 1))
                        {
                            TextValue = ""; ;
                        }
                    }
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

            return ISOk;
        }

        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara06_W_1byte TCPCmd = new Quabelix.TCPParameterComand.TcpPara06_W_1byte();
            bool ISOk = true;

            List<object> WriteVal = new List<object>();

            int channl = (int)TDIInfo_List.Channel.Content;
            int slotidx = (int)TDIInfo_List.SlotIndex.Content;

            byte tcpnum = 0x00;      //平台
            byte tcppara = 0;
            int val = Convert.ToUInt16(TextValue);

            // 191 is the largest value the check allows, so the byte cast keeps the full number.
            ISOk = TCPCmd._DoCmd(ISOk, new List<object> { new byte[] { (byte)channl, (byte)(slotidx + 1) }, tcpnum, tcppara, (byte)val }, WriteVal);

            if (ISOk)
            {
                // Here an empty reply list clears Text and TextValue. This is the reverse of
                // _dosaveslot, which clears TextValue on a non-empty reply.
                if (WriteVal.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }

            return ISOk;
        }

        /// <summary>
        /// Allows 0..191. Empty or non-numeric text returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            int Val;
            // TryParse fails on empty or null text. Any value of 192 or more is refused, so "200"
            // returns false.
            if (!int.TryParse(TextValue, out Val))
            {
                return false;
            }
            if (Val >= 0 && Val <= 191)
            {
                ret = true;
            }
            else
            {
                //帮助输入数值非法
            }

            return ret;
        }

        

        /***********************************************/

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
