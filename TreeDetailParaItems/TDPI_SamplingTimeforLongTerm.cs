/*
 * Reads and writes a slot's long-term sampling interval as a 16-bit count, shown as one of six
 * labels from "1min" to "30days". The labels map to counts of 1, 10, 60, 1440, 10080 and 43200
 * minutes. In slot MSlave mode, the serial path reads with Cmd2_134 and writes with Cmd2_135,
 * while the TCP path uses the TcpPara02 2-byte read and write. The other overrides either return
 * false or hand back their flag without I/O. Each read rebuilds Itemm, matches the returned count
 * to its label in Text and clears Item_Selected; each save maps Item_Selected back to the count
 * and sends it high byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// 长时间采样
    /// </summary>
    public class TDPI_SamplingTimeforLongTerm : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Sampling Time for Long Term"; }
        }

        /// <summary>
        /// Non-slot master and MSlave modes do not hold this setting, so update and save fail here.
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
        /// TCP read and save run only when the incoming flag is true, as the serial slot MSlave
        /// paths do.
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
            // The order of Itemm must match the counts tested below and in both save methods:
            // index 0 through 5 stands for 1, 10, 60, 1440, 10080 and 43200.
            Itemm = new List<string>();
            Itemm.Add("1min");
            Itemm.Add("10min");
            Itemm.Add("1hour");
            Itemm.Add("1day");
            Itemm.Add("7days");
            Itemm.Add("30days");
            this.Text = "";
            Item_Selected = (-1);
            AddCommand.Cmd2_134 cmd = new AddCommand.Cmd2_134();
            bool bRet = true;
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            int DataIndex = (int)0;
            //收到数据包
            List<object> retPacket = new List<object>();
            // The reply carries a channel byte in [0], followed by the value's high byte and low
            // byte. _dosaveslot reuses [0] as the channel of its write.
            bRet = cmd._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex }, retPacket);//Channel:2为AD通道,slotindex:第几枚采样卡,DataIndex=0为485通道
            if (bRet)
            {
                List<Prop_Text> feedbacks = new List<Prop_Text>();
                this.Text = "";
                // A reply shorter than three entries shows "--" but leaves the result true.
                if (retPacket.Count < 3)
                {
                    this.Text = "--";
                    Item_Selected = (-1);
                }
                else
                {
                    // Joins the value big-endian. For example, [1] = 0x05 and [2] = 0xA0 give
                    // 0x05A0 = 1440, which shows "1day".
                    int Item = (((byte)retPacket[1]) << 8) + (byte)retPacket[2];
                    if (Item == 1)
                    {
                        Text = this.Itemm[0];
                        Item_Selected = (-1);
                    }
                    else if (Item == 10)
                    {
                        Text = this.Itemm[1];
                        Item_Selected = (-1);
                    }
                    else if (Item == 60)
                    {
                        Text = this.Itemm[2];
                        Item_Selected = (-1);
                    }
                    else if (Item == 1440)
                    {
                        Text = this.Itemm[3];
                        Item_Selected = (-1);
                    }
                    else if (Item == 10080)
                    {
                        Text = this.Itemm[4];
                        Item_Selected = (-1);
                    }
                    else if (Item == 43200)
                    {
                        Text = Itemm[5];
                        Item_Selected = (-1);
                    }
                    else
                    {
                        // A count outside the six known values shows "--" and makes the read
                        // report false.
                        bRet = false;
                        this.Text = "--";
                        Item_Selected = (-1);
                    }
                }
            }
            else
            {
                // A failed command also shows "--" with no selection.
                this.Text = "--";
                Item_Selected = (-1);
            }
            return bRet;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("1min");
            Itemm.Add("10min");
            Itemm.Add("1hour");
            Itemm.Add("1day");
            Itemm.Add("7days");
            Itemm.Add("30days");
            this.Text = "";
            Item_Selected = (-1);
            TcpPara02_R_2byte cmd = new TcpPara02_R_2byte();
            bool bRet = true;
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte CmdType = 0xFE;//2byte
            byte ItemType = (byte)0;//0_0_g0000 A/D通道_采样时间_低4位
                                     //收到数据包
            List<object> feedbacks = new List<object>();
            // The TCP address is two bytes, channel then slot index plus one, so slot 0 goes out
            // as 1; the serial path sends the slot index unchanged.
            bRet = cmd._DoCmd(bRet, new List<object>() { new byte[] { (byte)Cid, (byte)(Sid + 1) }, CmdType, ItemType }, feedbacks);
            if (bRet)
            {
                // Fewer than two feedback bytes leave Text empty and return true, unlike the
                // serial read, which shows "--".
                if (feedbacks.Count < 2) { }
                else
                {
                    // Here the value starts at feedback[0], with no channel byte ahead of it. For
                    // example, 0xA8 and 0xC0 give 43200, which shows "30days".
                    int Item = (((byte)feedbacks[0]) << 8) + (byte)feedbacks[1];
                    if (Item == 1)
                    {
                        Text = this.Itemm[0];
                        Item_Selected = (-1);
                    }
                    else if (Item == 10)
                    {
                        Text = this.Itemm[1];
                        Item_Selected = (-1);
                    }
                    else if (Item == 60)
                    {
                        Text = this.Itemm[2];
                        Item_Selected = (-1);
                    }
                    else if (Item == 1440)
                    {
                        Text = this.Itemm[3];
                        Item_Selected = (-1);
                    }
                    else if (Item == 10080)
                    {
                        Text = this.Itemm[4];
                        Item_Selected = (-1);
                    }
                    else if (Item == 43200)
                    {
                        Text = this.Itemm[5];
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
            AddCommand.Cmd2_134 cmd134 = new AddCommand.Cmd2_134();
            AddCommand.Cmd2_135 cmd135 = new AddCommand.Cmd2_135();
            bool bRet = true;
            //收到数据包
            List<object> retPacket = new List<object>();
            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            int DataIndex = (int)0;
            // With no valid selection nothing is written and "--" is shown.
            int Item = 0;
            ///----SetItem--------
            if (this.Item_Selected == 0)
            {
                Item = 1;//1min
            }
            else if (this.Item_Selected == 1)
            {
                Item = 10;//10min
            }
            else if (this.Item_Selected == 2)
            {
                Item = 60;//60min
            }
            else if (this.Item_Selected == 3)
            {
                Item = 1440;//24hr
            }
            else if (this.Item_Selected == 4)
            {
                Item = 10080;//7days
            }
            else if (this.Item_Selected == 5)
            {
                Item = 43200;//30days
            }
            else
            {
                Text = "--";
                return bRet;
            }
            // Splits the count into big-endian bytes. For example, 10080 = 0x2760 gives byte1 0x27
            // and byte0 0x60; the largest count, 43200, still fits in 16 bits.
            byte byte0 = (byte)(Item & 0xFF);
            byte byte1 = (byte)((Item & 0xFF00) >> 8);
            {
                // A read is sent before the write so its reply can supply the channel byte the
                // write must carry.
                bRet = cmd134._DoCmd(bRet, new List<object>() { Cid, Sid, DataIndex }, retPacket);
                if (bRet)
                {
                    // On a short reply, nothing is written, "--" is shown and the method returns
                    // true.
                    if (retPacket.Count < 3)
                    {
                        Text = "--";
                        Item_Selected = this.Item_Selected;
                    }
                    else
                    {
                        byte retChannel = ((byte)retPacket[0]);
                        byte valueNew1 = byte1;
                        byte valueNew0 = byte0;

                        List<object> retPacket2 = new List<object>();
                        retPacket2.Clear();
                        // Write arguments are channel, slot, the channel from the read reply as an
                        // int, then the high byte and the low byte.
                        bRet = cmd135._DoCmd(bRet, new List<object>() { Cid, Sid, (int)retChannel, valueNew1, valueNew0 }, retPacket2);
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
            TcpPara02_W_2byte cmd136 = new TcpPara02_W_2byte();
            bool bRet = true;

            int Cid = TDIInfo_List.Channel.Content;
            int Sid = TDIInfo_List.SlotIndex.Content;
            byte CmdType = 0xFE;
            byte ItemType = (byte)0;

            // As in the serial save, an unmatched selection shows "--", sends nothing and returns
            // true.
            int Item = 0;
            ///----SetItem--------
            if (this.Item_Selected == 0)
            {
                Item = 1;//1min
            }
            else if (this.Item_Selected == 1)
            {
                Item = 10;//10min
            }
            else if (this.Item_Selected == 2)
            {
                Item = 60;//60min
            }
            else if (this.Item_Selected == 3)
            {
                Item = 1440;//24hr
            }
            else if (this.Item_Selected == 4)
            {
                Item = 10080;//7days
            }
            else if (this.Item_Selected == 5)
            {
                Item = 43200;//30days
            }
            else
            {
                Text = "--";
                return bRet;
            }
            byte byte0 = (byte)(Item & 0xFF);
            byte byte1 = (byte)((Item & 0xFF00) >> 8);
            {
                List<object> feedbacks = new List<object>();
                // Uses the same two-byte address and item selectors as the TCP read, followed by
                // the value high byte first.
                bRet = cmd136._DoCmd(bRet, new List<object>() { new byte[] { (byte)Cid, (byte)(Sid + 1) }, CmdType, ItemType, byte1, byte0 }, feedbacks);
                if (bRet)
                {
                    // For this write, empty feedback counts as success and clears the entry. Any
                    // feedback shows "--" and keeps the selection while bRet stays true.
                    if (feedbacks.Count == 0)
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
