/*
 * Shows the exceeded ON/OFF counter limit flags of channels 0 to 7 as one hex byte, in the same
 * way as TDPI_0_7ExceedOnOffCountLimit. Only the TCP read command differs: it uses TcpPara05_R.
 * The serial update hooks assemble the byte from eight Cmd2_81 replies, and the slot-M-slave TCP
 * hook reads it in one command. No save hook sends anything: the serial slot-master save returns
 * false, and the serial slot-M-slave save returns its incoming flag.
 */
using System;
using System.Collections.Generic;



using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7ExceedOnOffCountLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch 7-0:Exceeded ON/OFF Counter Limit";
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
            return false;
        }
        /// <summary>
        /// 保存Slot（Master MSlave）
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret)
        {
            // Writes nothing and passes the caller's flag through.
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
        /// Serial read of the eight per-index flags with Cmd2_81. TextValue is left as it was, and
        /// only Text is reset.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";


            AddCommand.Cmd2_81 받은명령값81 = new AddCommand.Cmd2_81();
            bool 다음진행 = true;

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;

            List<int> lsap = new List<int>();
            lsap.Clear();

            for (int i = 0; i < 8; i++)
            {
                // A failed command stops further sends for the rest of the loop.
                if (다음진행)
                {
                    List<object> params81 = new List<object>();
                    params81.Clear();
                    다음진행 = 받은명령값81._DoCmd(다음진행, new List<object>() { channel, slotindex, i }, params81);
                    if (다음진행)
                    {
                        if (params81.Count >= 3)
                        {
                            // Bit 4 of entry 1 becomes this channel's 0 or 1. Example: 0x1A gives
                            // 1.
                            lsap.Add(((((byte)params81[1]) & Convert.ToByte("00010000", 2)) >> 4));
                        }
                    }
                }
            }



            if (다음진행)
            {
                Text = "";
                // Any reply shorter than three entries drops a bit, so the count falls below eight
                // and "--" is shown.
                if (lsap.Count >= 8)
                {

                    // Example: flags at every index give 0xFF, and a flag only at index 4 gives
                    // 0x10.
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
        /// TCP read through TcpPara05_R. Entry 0 of the reply is the whole flag byte.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara05_R 받은명령값81 = new TcpPara05_R();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            byte addr1 = 0x00;
            byte addr2 = 0x00;

            // The slot byte is one-based on this path: slot index 0 is sent as 0x01.
            다음진행 = 받은명령값81._DoCmd(다음진행,
               new List<object>()
            { new byte[] { (byte)channel,
                         (byte)(slotindex + 0x01) },
              addr1, addr2 },
            params81);
            

            if (다음진행)
            {
                // An empty reply leaves Text empty, and the command's flag is still returned.
                if (params81.Count >= 1)
                {
                    byte Tmp_Int = (byte)(params81[0]);

                    Text = "0x" + Tmp_Int.ToString("X2");

                }
            }
            return 다음진행;
        }
        private bool _dosaveslot(bool ret)
        {
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool 다음진행 = true;
            return 다음진행;
        }



    }
}
