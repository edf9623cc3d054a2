using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Quabelix;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Tree item for the channel 7 counter limit, read with Cmd2_84 and written with Cmd2_79 on
    /// block 15.
    /// </summary>
    public class TDPI_7CounterLimitDM : TreeDetailParaItem       
    {
        public override string Collection_Name  { get { return "Ch7:Counter Limit Value(1k-65000k) "; } }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
                ret = _doupdateslot();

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

        /// <summary>
        /// The range check runs before the write, so values outside 1 to 65000 are never sent to
        /// the device.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                    ret = _dosaveslot();

            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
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
                ret = _doupdateslot();
            return ret;
        }


        private bool _doupdateslot()
        {
            Text = "";
            this.TextValue = "";
            Cmd2_84 cmd1 = new Cmd2_84();
            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 15;
            ret = cmd1._DoCmd(ret, new List<object>{
                                                                Channel,SlotIndex, BlockIndex,
                                                 }, vars);
            if (ret)
            {
                List<Prop_Text> stack = new List<Prop_Text>();
                Text = "";
                if (vars.Count < 3)
                {
                    Text = "--";
                }
                else
                {
                    // The limit sits in the second and third returned values, high byte first; for
                    // example 0x00 and 0x64 give 100.
                    int x1 = ((byte)vars[1] << 8) + (byte)vars[2];

                    Text = x1.ToString();

                }
            }
            else
            {
                // A failed read leaves the field blank rather than showing "--" as a short reply
                // does.
                Text = "";
            }

            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            this.TextValue = "";


            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;

            byte maj = 15;
            byte Hi = 0x00;

            ret = cmd._DoCmd(ret, new List<object>{

                    new byte[2] {(byte)Channel,(byte)(SlotIndex+1) },
                    maj,Hi
            }, vars);

            if (ret)
            {
                if (vars.Count < 2)
                { }
                else
                {

                    int x1 = ((byte)vars[0] << 8) + (byte)vars[1];

                    this.Text = x1.ToString();

                }
            }
            return ret;
        }

        private bool _dosaveslot()
        {
            Cmd2_79 cmd1 = new Cmd2_79();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 15;
            // Parsed as a decimal UInt16; with the earlier 1 to 65000 check it always fits in the
            // two bytes sent.
            int x = Convert.ToUInt16(this.TextValue);
            byte Lo, Hi;
            Lo = (byte)((x & 0x00ff) );
            // Sent high byte first to match the order used when reading, for example 65000 gives
            // Hi 0xFD and Lo 0xE8.
            Hi = (byte)((x & 0xff00) >> 8);
            ret = cmd1._DoCmd(ret, new List<object>{
                                                                Channel,SlotIndex, BlockIndex,
                                                                Hi,Lo
                                                 }, vars);
            if (ret)
            {
                List<Prop_Text> stack = new List<Prop_Text>();
                Text = "";
                // A reply with no values keeps the typed text for another try; any reply clears
                // it.
                if (vars.Count < 1)
                {
                    this.TextValue = TextValue;
                }
                else
                {
                    this.TextValue = "";
                }
            }
            else
            {
                this.TextValue = TextValue;
            }
            return ret;


        }

        private bool _dosaveslottcp()
        {


            TcpPara08_W_2byte cmd1 = new TcpPara08_W_2byte();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 15;

            byte maj = 0x00;
            byte Hi, Lo;
            // This path has no range check of its own, so input above 65535 throws during parsing.
            int x = Convert.ToUInt16(this.TextValue);
            Lo = (byte)((x & 0x00ff));
            Hi = (byte)((x & 0xff00) >> 8);

            ret = cmd1._DoCmd(ret, new List<object>{

                    new byte[2] {(byte)Channel,(byte)(SlotIndex+1) },
                    (byte)BlockIndex,maj, Hi,Lo,
            }, vars);

            if (ret)
            {
                if (vars.Count == 0)
                {
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {

                    this.TextValue = TextValue;


                }
            }
            else
            {
                this.TextValue = TextValue;

            }
            return ret;
        }


        private bool _checkinput()
        {
            bool ret = false;
            Int32 x;
            if (!Int32.TryParse(TextValue, out x))
                return ret;
            if (x >= 1 && x <= 65000)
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
        
        public TDPI_7CounterLimitDM()
        {
        }


    }
    
}
