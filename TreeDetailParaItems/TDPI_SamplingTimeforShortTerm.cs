/*
 * Reads and writes a slot's short-term sampling interval as a 16-bit count. The labels "10ms",
 * "1sec", "1min" and "10min" map to counts of 1, 100, 6000 and 60000, which are steps of 10 ms. In
 * slot MSlave mode, the serial path reads with Cmd2_132 and writes with Cmd2_133, and the TCP path
 * uses the TcpPara01 2-byte read and write. The other overrides return false or hand back their
 * flag without I/O. Reads fill Itemm, turn the returned count into its label in Text and clear
 * Item_Selected; saves turn Item_Selected back into two bytes, high byte first, and send them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 短时间采样
    /// </summary>
    public class TDPI_SamplingTimeforShortTerm : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Sampling Time for Short Term"; }
        }

        /// <summary>
        /// Non-slot master and MSlave modes do not carry this setting, so update and save fail
        /// here.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The slot master paths, serial and TCP, do no I/O and return the incoming flag.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return ret;
        }

        /// <summary>
        /// TCP read and save run only when the incoming flag is true.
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

        private bool _doupdateslot()
        {
            Text = "";
            // The order of Itemm pairs index 0 through 3 with the counts 1, 100, 6000 and 60000,
            // used both in the reads and in the saves.
            Itemm = new List<string>();
            Itemm.Add("10ms");
            Itemm.Add("1sec");
            Itemm.Add("1min");
            Itemm.Add("10min");
            this.Text = "";
            Item_Selected = (-1);
            AddCommand.Cmd2_132 cmd = new AddCommand.Cmd2_132();
            bool bRet = true;
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            int DataIndex = (int)0;
            //收到数据包
            List<object> retPacket = new List<object>();
            // The value sits in retPacket[1] and [2]; _dosaveslot reuses retPacket[0] as the
            // channel of its write.
            bRet = cmd._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex }, retPacket);//Channel:2为AD通道,slotindex:第几枚采样卡,DataIndex=0为485通道
            if (bRet)
            {
                List<Prop_Text> feedbacks = new List<Prop_Text>();
                this.Text = "";
                // A reply shorter than three entries shows "--" while the result stays true.
                if (retPacket.Count < 3)
                {
                    this.Text = "--";
                    Item_Selected = (-1);
                }
                else
                {
                    // Joins high byte and low byte as an int, so 60000 (0xEA60) stays positive.
                    // For example, [1] = 0x17 and [2] = 0x70 give 6000, which shows "1min".
                    int Item = (((byte)retPacket[1]) << 8) + (byte)retPacket[2];
                    if (Item == 1)
                    {
                        Text = this.Itemm[0];
                        Item_Selected = (-1);
                    }
                    else if (Item == 100)
                    {
                        Text = this.Itemm[1];
                        Item_Selected = (-1);
                    }
                    else if (Item == 6000)
                    {
                        Text = this.Itemm[2];
                        Item_Selected = (-1);
                    }
                    else if (Item == 60000)
                    {
                        Text = this.Itemm[3];
                        Item_Selected = (-1);
                    }
                    else
                    {
                        // A count other than the four known ones shows "--" and makes the read
                        // report false.
                        bRet = false;
                        this.Text = "--";
                        Item_Selected = (-1);
                    }
                }
            }
            else
            {
                // A failed command also shows "--".
                this.Text = "--";
                Item_Selected = (-1);
            }
            return bRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("10ms");
            Itemm.Add("1sec");
            Itemm.Add("1min");
            Itemm.Add("10min");
            this.Text = "";
            Item_Selected = (-1);
            TcpPara01_R_2byte cmd = new TcpPara01_R_2byte();
            bool bRet = true;
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte CmdType = 0xFE;//2byte
            byte ItemType = (byte)0;//A/D通道_采样时间_低4位
                                     //收到数据包
            List<object> retPacket = new List<object>();
            // The TCP address sends the slot index plus one, while the serial path sends it
            // unchanged.
            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[] { (byte)Cid, (byte)(Sid + 1) }, CmdType, ItemType }, retPacket);
            if (bRet)
            {
                // Fewer than two bytes leave Text empty and return true, unlike the serial read,
                // which shows "--".
                if (retPacket.Count < 2) { }
                else
                {
                    // Here the value starts at retPacket[0], with no channel byte before it.
                    int Item = (((byte)retPacket[0]) << 8) + (byte)retPacket[1];
                    if (Item == 1)
                    {
                        Text = this.Itemm[0];
                        Item_Selected = (-1);
                    }
                    else if (Item == 100)
                    {
                        Text = this.Itemm[1];
                        Item_Selected = (-1);
                    }
                    else if (Item == 6000)
                    {
                        Text = this.Itemm[2];
                        Item_Selected = (-1);
                    }
                    else if (Item == 60000)
                    {
                        Text = this.Itemm[3];
                        Item_Selected = (-1);
                    }
                    else
                    {
                        // As in the serial read, an unknown count shows "--" and reports false.
                        bRet = false;
                        this.Text = "--";
                        Item_Selected = (-1);
                    }
                }
            }
            else
            {
                this.Text = "--";
                Item_Selected = (-1);
            }
            return bRet;
        }

        private bool _dosaveslot()
        {
            AddCommand.Cmd2_132 cmd132 = new AddCommand.Cmd2_132();
            AddCommand.Cmd2_133 cmd133 = new AddCommand.Cmd2_133();
            bool bRet = true;
            //收到数据包
            List<object> retPacket = new List<object>();
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            int DataIndex = (int)0;
            // listByte receives the count high byte first: 0x0001 = 1, 0x0064 = 100, 0x1770 = 6000
            // and 0xEA60 = 60000, the same counts the reads accept.
            List<byte> listByte = new List<byte>();
            ///----SetItem--------
            listByte.Clear();
            if (this.Item_Selected == 0)
            {
                listByte.Add(0x00);
                listByte.Add(0x01);//10ms
            }
            else if (this.Item_Selected == 1)
            {
                listByte.Add(0x00);
                listByte.Add(0x64);//1sec
            }
            else if (this.Item_Selected == 2)
            {
                listByte.Add(0x17);
                listByte.Add(0x70);//1min
            }
            else if (this.Item_Selected == 3)
            {
                listByte.Add(0xEA);
                listByte.Add(0x60);//10min
            }
            else
            {
            }
            {
                // The read is sent even without a valid selection. The check below then finds
                // listByte empty, shows "--", writes nothing and returns true.
                bRet = cmd132._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex }, retPacket);
                if (bRet)
                {
                    // A short read reply is handled the same way as a missing selection.
                    if (retPacket.Count < 3 || listByte.Count < 2)
                    {
                        Text = "--";
                        Item_Selected = this.Item_Selected;
                    }
                    else
                    {
                        byte retChannel = ((byte)retPacket[0]);
                        byte valueNew1 = listByte[0];
                        byte valueNew0 = listByte[1];
                        List<object> retPacket2 = new List<object>();
                        retPacket2.Clear();
                        // Write arguments are channel, slot, the channel from the read reply as an
                        // int, then the high byte and the low byte.
                        bRet = cmd133._DoCmd(bRet, new List<object>() { Cid, Sid, (int)retChannel, valueNew1, valueNew0 }, retPacket2);
                        // The entry is cleared only when the write succeeds with a non-empty
                        // reply.
                        if (bRet && retPacket2.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = (-1);
                        }
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = this.Item_Selected;
                }
            }
            return bRet;
        }

        private bool _dosaveslottcp()
        {
            TcpPara01_W_2byte cmd136 = new TcpPara01_W_2byte();
            bool bRet = true;

            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte CmdType = 0xFE;
            byte ItemType = (byte)0;

            // With no valid selection nothing is written and "--" is shown, as in the serial write.
            int Item = 0;
            ///----SetItem--------
            if (this.Item_Selected == 0)
            {
                Item = 1;//10ms
            }
            else if (this.Item_Selected == 1)
            {
                Item = 100;//1s
            }
            else if (this.Item_Selected == 2)
            {
                Item = 6000;//1min
            }
            else if (this.Item_Selected == 3)
            {
                Item = 60000;//10min
            }
            else
            {
                Text = "--";
                return bRet;
            }
            // For example, 60000 gives byte1 0xEA and byte0 0x60, the same pair the serial save
            // writes for "10min".
            byte byte0 = (byte)(Item & 0xFF);
            byte byte1 = (byte)((Item & 0xFF00) >> 8);
            {
                List<object> retPacket136 = new List<object>();
                // Uses the same two-byte address and item selectors as the TCP read, followed by
                // the value high byte first.
                bRet = cmd136._DoCmd(bRet, new List<object>() { new byte[] { (byte)Cid, (byte)(Sid + 1) }, CmdType, ItemType, byte1, byte0 }, retPacket136);
                if (bRet)
                {
                    // Empty feedback counts as success and clears the entry. Any feedback shows
                    // "--" and keeps the selection while bRet stays true.
                    if (retPacket136.Count == 0)
                    {
                        Text = "";
                        Item_Selected = (-1);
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
            }
            return bRet;
        }

        /// <summary>
        /// Nothing follows a refresh, so this step reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;

            return bRet;
        }
    }
}
