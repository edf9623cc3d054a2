/*
 * Reads and writes a channel's analog range for one slot, shown as one of eight labels. Slot
 * master and slot slave updates call _doupdateslot, which rebuilds the label list, runs Cmd2_37 on
 * block 7 and shows the label picked by the third reply byte. Slot master and slot slave saves
 * call _dosaveslot, which reads the same block with Cmd2_37 and then sends its first two bytes,
 * together with the chosen index, through Cmd2_107. Non-slot master and slave updates and saves
 * return false, and the TCP overrides hand ret back unchanged. Every step takes a bool ret, skips
 * its work when ret is false and returns false when a command fails.
 */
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
    public class TDPI_7AnalogRange : TreeDetailParaItem       
    {

        public override string Collection_Name  { get { return "Ch7:Analog Range"; } }     

        /// <summary>
        /// Reports failure no matter what ret is, so no non-slot master read happens for this item.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // Runs the device read only while the chain is still successful, and returns that
            // read's result.
            if (ret)
                ret = _doupdateslot();
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Hands ret back unchanged, so no TCP exchange takes place on this path.
        /// </summary>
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

        /// <summary>
        /// Returns false for any ret, so no non-slot master write is made.
        /// </summary>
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
            // The inner test repeats the outer one, so _dosaveslot runs exactly once when ret is
            // true.
            if (ret)
            {
                
                if (ret)
                    ret = _dosaveslot();
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                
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
                
                if (ret)
                {
                }
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
                ret = _doupdateslot();
            return ret;
        }

        /// <summary>
        /// The list is rebuilt on every call, so a list position always matches the range code the
        /// device sends back.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("-10..+10V");
            Itemm.Add("-5..+5V");
            Itemm.Add("-20..+20mA");
            Itemm.Add("0..10V");
            Itemm.Add("0..5V");
            Itemm.Add("1..5V");
            Itemm.Add("0..20mA");
            Itemm.Add("4..20mA");
            // Item_Selected is reset to -1, which _dosaveslot treats as nothing chosen, so the
            // next save writes nothing unless the user picks again.
            Text = "";
            Item_Selected = -1;
            Cmd2_37 cmd1 = new Cmd2_37();
            bool ret = true;
            List<object> vars = new List<object>();
            // Content must hold a boxed int; any other type makes this cast throw
            // InvalidCastException.
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 7;
            ret = cmd1._DoCmd(ret, new List<object> { Channel, SlotIndex, BlockIndex}, vars);
            if (ret)
            {
                List<Prop_Text> stack = new List<Prop_Text>();
                Text = "";
                // A reply with fewer than three values shows "--" but leaves ret true.
                if (vars.Count < 3)
                {
                    Text = "--";
                    Item_Selected = -1;
                }
                else
                {

                    // The third reply value must be a boxed byte for this unboxing cast to work.
                    byte x1 = (byte)vars[2];

                    // A byte is never negative, so only codes 8 to 255 reach the else branch; for
                    // example, code 3 shows "0..10V".
                    if ((x1 >= 0) && x1 <= 7)
                    {
                        Text = Itemm[(int)x1];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // A code with no label makes the update fail, and the display shows "--".
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }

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
        /// The slot goes out one-based as (SlotIndex+1), paired with the channel and followed by
        /// two zero bytes.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            this.TextValue = "";


            TcpPara08_R_2byte cmd = new TcpPara08_R_2byte();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;

            byte maj = 0x00;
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

                    // The first two reply bytes form a big-endian 16-bit value; for example, 0x01
                    // and 0x2C give 300. With fewer than two values, Text stays empty and ret
                    // stays true.
                    int x1 = ((byte)vars[0] << 8) + (byte)vars[1];

                    this.Text = x1.ToString();

                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the block first, because the write needs the first two bytes of that reply as well
        /// as the chosen range index.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_37 cmd1 = new Cmd2_37();
            Cmd2_107 cmd2 = new Cmd2_107();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 7;
            // Nothing picked (-1) leaves no range code to write.
            if (Item_Selected < 0)
                return false;
            // The guard above ensures the index is not negative, so this cast keeps list positions
            // 0 to 7 unchanged.
            byte x1 = (byte)Item_Selected;
            ret = cmd1._DoCmd(ret, new List<object>{
                                                                Channel,SlotIndex, BlockIndex,
                                                 }, vars);
            if (ret)
            {
                // With a short reply, nothing is written and ret stays true; only the text
                // changes, to "--".
                if (vars.Count < 3)
                {                   
                    this.Text = "--";
                    Item_Selected = this.Item_Selected;
                }
                else
                {
                    byte Hi, Lo;
                    Hi = (byte)vars[0];
                    Lo = (byte)vars[1];
                    byte maj = x1;


                    List<object> vars2 = new List<object>();
                    vars2.Clear();
                    // Arguments go in this order: channel, slot, the first reply byte as an int,
                    // the second reply byte, then the range index.
                    ret = cmd2._DoCmd(ret, new List<object> { 

                        Channel,SlotIndex,
                        (int)Hi,Lo,
                        maj
                     }, vars2);
                    if (ret)
                    {
                        // Once the write reply has at least one value, the selection is cleared to
                        // -1, so saving again without a new choice returns false.
                        if (vars2.Count >= 1)

                        {

                            this.Text = "";
                            Item_Selected = -1;
                        }
                    }

                }

            }
            else
            {
        
                this.Text = "--";
                Item_Selected = this.Item_Selected;
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {


            // Block index and maj are both zero here, and the slot is sent one-based.
            TcpPara08_W_2byte cmd1 = new TcpPara08_W_2byte();

            bool ret = true;
            List<object> vars = new List<object>();
            int Channel = (int)this.TDIInfo_List.Channel.Content;
            int SlotIndex = (int)this.TDIInfo_List.SlotIndex.Content;
            int BlockIndex = 0x00;

            byte maj = 0x00;
            byte Hi, Lo;
            // TextValue is parsed as a base-10 UInt16 and split into two bytes; for example,
            // "1000" becomes Hi 0x03 and Lo 0xE8. Text that is not a number, or a value above
            // 65535, makes Convert throw.
            int x = Convert.ToUInt16(this.TextValue, 10);
            Lo = (byte)((x & 0x00ff));
            Hi = (byte)((x & 0xff00) >> 8);


            ret = cmd1._DoCmd(ret, new List<object>{

                    new byte[2] {(byte)Channel,(byte)(SlotIndex+1) },
                    (byte)BlockIndex,maj, Hi,Lo,
            }, vars);

            if (ret)
            {
                // An empty reply clears both Text and TextValue; any other reply, or a failed
                // command, keeps TextValue as it was.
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

        /// <summary>
        /// Accepts only values from 1 to 65000 inclusive; Convert.ToInt32 throws on text that is
        /// not a number.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;
            Int32 x = Convert.ToInt32(TextValue);
            if (x >= 1 && x <= 65000)
            {
                ret = true;
            }
            else
            {
            }
            return ret;
        }

        /// <summary>
        /// Nothing is done after an update, so this step always succeeds.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }        
        public TDPI_7AnalogRange()
        {
           

        }


    }
    
}
