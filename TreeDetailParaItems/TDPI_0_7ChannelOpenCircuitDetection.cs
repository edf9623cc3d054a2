/*
 * Shows and sets the open-circuit-detection flags of channels 0 to 7 as one hex byte, with bit i
 * standing for channel i. Over serial, the byte is assembled from eight per-channel Cmd2_83 reads,
 * and on save each channel's byte is rewritten with Cmd2_78. Over TCP, one TcpPara06 read or write
 * moves the whole byte at once. The slot-master and slot-M-slave serial save hooks validate
 * TextValue with _checkinput before _dosaveslot runs. The TCP save hook relies on _dosaveslottcp's
 * own parsing. Readings go to Text as "0x" plus two uppercase hex digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7ChannelOpenCircuitDetection : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // The "0xXX" in the label matches the hex format that reads produce and saves
                // expect.
                return "Ch7-0:Open Circuit Detection(0xXX)";
            }
        }
        /// <summary>
        /// 更新（Master）
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// 更新(Slot Master)
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        /// <summary>
        /// 更新（M —— Slave）
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// 更新（Master）
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }
        /// <summary>
        /// 更新(Slot Master M —— Slave)
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _doupdateslottcp(); }
            return ret;
        }
        /// <summary>
        /// 保存（Master）
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// 保存（ M en —— Slave）
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }
        /// <summary>
        /// 保存Slot（Master）
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // Validation comes first, so _dosaveslot only sees text whose part after the first
                // two characters parses as one hex byte.
                ret = _checkinput();

                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }
        /// <summary>
        /// 保存Slot（Master MSlave）
        /// </summary>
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
        /// 保存（Master）
        /// </summary>
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret)
            {

            }
            return ret;
        }
        /// <summary>
        /// 保存（ M en —— Slave）
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslottcp();
            }
            return ret;
        }
        /// <summary>
        /// 更新(Slot Master M —— Slave)
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        /// <summary>
        /// Serial read: one Cmd2_83 per index 0 to 7, taking bit 5 of reply entry 1 as that
        /// channel's flag.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            AddCommand.Cmd2_83 받은명령값81 = new AddCommand.Cmd2_83();
            bool 다음진행 = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;

            // Holds one 0 or 1 per answered index, in index order, so position i becomes bit i.
            List<int> lsap = new List<int>();
            lsap.Clear();

            for (int i = 0; i < 8; i++)
            {
                // Once a command fails, later passes send nothing and the flag stays false.
                if (다음진행)
                {
                    List<object> params81 = new List<object>();
                    params81.Clear();
                    다음진행 = 받은명령값81._DoCmd(다음진행, new List<object>() { channel, slotindex, i }, params81);
                    if (다음진행)
                    {
                        if (params81.Count >= 3)
                        {
                            // The mask is 0x20, so a reply byte of 0xA4 gives 1 and 0x84 gives 0.
                            lsap.Add(((((byte)params81[1]) & Convert.ToByte("00100000", 2)) >> 5));
                        }
                    }
                }
            }



            if (다음진행)
            {
                Text = "";
                // A reply with fewer than three entries adds no bit, which leaves fewer than eight
                // bits and shows "--".
                if (lsap.Count >= 8)
                {

                    // Example: flags only at indexes 0 and 3 give 1 + 8 = 0x09, shown as "0x09".
                    byte Tmp_Int = (byte)(lsap[0] +
                       (lsap[1] << 1) +
                       (lsap[2] << 2) +
                       (lsap[3] << 3) +
                       (lsap[4] << 4) +
                       (lsap[5] << 5) +
                       (lsap[6] << 6) +
                       (lsap[7] << 7));

                    Text = "0x" + Tmp_Int.ToString("X2");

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
            return 다음진행;
        }
        /// <summary>
        /// TCP read: TcpPara06_R_1byte returns the whole flag byte in entry 0, addressed by channel
        /// and one-based slot with both address bytes 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara06_R_1byte 받은명령값81 = new TcpPara06_R_1byte();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0x00;
            byte addr2 = 0x00;

            다음진행 = 받은명령값81._DoCmd(다음진행,
              new List<object>()
            { new byte[] { (byte)channel,
                         (byte)(slotindex + 0x01) },
              addr1, addr2 },
            params81);



            if (다음진행)
            {
                // An empty reply leaves Text cleared and still returns the command's flag.
                if (params81.Count >= 1)
                {
                    byte Tmp_Int = (byte)(params81[0]);

                    Text = "0x" + Tmp_Int.ToString("X2");

                }
            }
            return 다음진행;
        }
        /// <summary>
        /// Serial write: splits the parsed byte into eight bits and writes each into bit 5 of the
        /// matching channel's byte, keeping that byte's other bits.
        /// </summary>
        private bool _dosaveslot()
        {
            bool 다음진행 = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;

            string valueS = "";

            // The first two characters are dropped as the prefix. _checkinput has already accepted
            // the text on both calling paths, so the conversion below gets a hex byte.
            if (TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                valueS = TextValue.Substring(2);
            }

            byte value = Convert.ToByte(valueS, 16);

            if (0 <= value
                && 255 >= value)
            {


                // lsb[i] is bit i of the value, 0 or 1. For example, 0x05 gives lsb[0] = 1, lsb[1]
                // = 0 and lsb[2] = 1.
                byte[] lsb = new byte[8];

                lsb[0] = (byte)((value & 0x01) >> 0);
                lsb[1] = (byte)((value & 0x02) >> 1);
                lsb[2] = (byte)((value & 0x04) >> 2);
                lsb[3] = (byte)((value & 0x08) >> 3);
                lsb[4] = (byte)((value & 0x10) >> 4);
                lsb[5] = (byte)((value & 0x20) >> 5);
                lsb[6] = (byte)((value & 0x40) >> 6);
                lsb[7] = (byte)((value & 0x80) >> 7);

                AddCommand.Cmd2_83 받은명령값81 = new AddCommand.Cmd2_83();

                AddCommand.Cmd2_78 받은명령값78 = new AddCommand.Cmd2_78();

                // Unlike the read loop, every pass calls _DoCmd and hands it the current flag,
                // including after a failure.
                for (int i = 0; i < 8; i++)
                {
                    List<object> params81 = new List<object>();
                    params81.Clear();


                    // Reads the current byte first, because the write must carry its other bits
                    // and the second address byte unchanged.
                    다음진행 = 받은명령값81._DoCmd(다음진행, new List<object>() { channel, slotindex, i}, params81);

                    if (다음진행)
                    {


                        if (params81.Count >= 3)
                        {
                            // 0xDF clears only bit 5. Example: 0xA3 becomes 0x83.
                            byte tmpbyte1 = (byte)((byte)params81[1] & (byte)0xDF);
                            // Adding the new bit at position 5 cannot carry because that bit was
                            // just cleared. Example: 0x83 with lsb[i] = 1 becomes 0xA3.
                            byte tmpbyte2 = (byte)(tmpbyte1 + (byte)(lsb[i] << 5));
                            byte tmpaddr2 = (byte)params81[2];

                            List<object> par78 = new List<object>();
                            par78.Clear();

                            // Cmd2_78 gets the channel, slot, index, new byte and the entry 2
                            // value read back above.
                            다음진행 = 받은명령값78._DoCmd(다음진행, new List<object>() { channel, slotindex, i, tmpbyte2, tmpaddr2 }, par78);
                            if (다음진행 && par78.Count >= 0)
                            {
                                TextValue = "";
                            }
                            else
                            {
                                TextValue = TextValue;
                            }

                        }

                    }
                    else
                    {
                        Text = "";
                        TextValue = TextValue;
                    }
                }
            }
            else
            {
                다음진행 = false;
            }
            return 다음진행;
        }
        /// <summary>
        /// TCP write: sends the whole byte with TcpPara06_W_1byte, addressed like the TCP read.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara06_W_1byte 받은명령값81 = new TcpPara06_W_1byte();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0x00;
            byte addr2 = 0x00;

            string valueS = "";

            // Only a lowercase "0x" is accepted here; any other text sets the flag false.
            if (TextValue.Contains("0x")) valueS = TextValue.Substring(2);
            else 다음진행 = false;

            // Text that is not one hex byte after the prefix also sends no command and returns
            // false.
            byte value;
            if (!byte.TryParse(valueS, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out value)) 다음진행 = false;


            // On a failed parse, value is 0 and the flag is false, so _DoCmd receives false.
            다음진행 = 받은명령값81._DoCmd(다음진행,
                new List<object>() { new byte[] { (byte)channel, (byte)(slotindex + 0x01) }, addr1, addr2, value },
                params81);



            if (다음진행)
            {
                // TextValue is cleared only on success with an empty reply.
                if (params81.Count == 0)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }

            }
            return 다음진행;
        }
        /// <summary>
        /// Returns true only when TextValue contains "0x" or "0X" and the text after its first two
        /// characters is a hex byte from 0x00 to 0xFF. Example: "0x1F" passes, while "0x1FF" and
        /// "1F" fail.
        /// </summary>
        private bool _checkinput()
        {
            bool ret = false;

            if(TextValue.Contains("0x") || TextValue.Contains("0X"))
            {
                    string tmps = TextValue.Substring(2);

                // Non-hex text or values above 0xFF return false, so the range test below always
                // passes when reached.
                byte value;
                try
                {
                    value = Convert.ToByte(tmps, 16);
                }
                catch (Exception)
                {
                    return false;
                }


                if (0 <= value
                    && 255 >= value)
                {
                    ret = true;
                }
            }
            else
            {
            }
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool 다음진행 = true;
            return 다음진행;
        }



    }
}
