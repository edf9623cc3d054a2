/*
 * Shows the exceeded ON/OFF counter limit flags of channels 0 to 7 as one hex byte, with bit i for
 * channel i. The item only reads: the serial update hooks build the byte from eight Cmd2_81
 * replies, and the slot-M-slave TCP hook reads it whole with TcpPara0B_R_1byte. The serial
 * slot-master save returns false, and the serial slot-M-slave save passes its flag back unchanged
 * without sending a command. The plain master and M-slave hooks return false. Channel and slot
 * index come from TDIInfo_List, and results are shown in Text as "0x" plus two uppercase hex
 * digits.
 */
using System;
using System.Collections.Generic;



using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0_7ExceedOnOffCountLimit : TreeDetailParaItem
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
            // Nothing is written; the incoming flag is returned as is.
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
        /// Serial read: sends Cmd2_81 for each index 0 to 7 and keeps bit 4 of reply entry 1. Only
        /// Text is cleared here, not TextValue.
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
                // After the first failed command the remaining passes send nothing.
                if (다음진행)
                {
                    List<object> params81 = new List<object>();
                    params81.Clear();
                    다음진행 = 받은명령값81._DoCmd(다음진행, new List<object>() { channel, slotindex, i }, params81);
                    if (다음진행)
                    {
                        if (params81.Count >= 3)
                        {
                            // Mask 0x10 then a shift of 4 gives 0 or 1. For example, 0x13 gives 1
                            // and 0x23 gives 0.
                            lsap.Add(((((byte)params81[1]) & Convert.ToByte("00010000", 2)) >> 4));
                        }
                    }
                }
            }



            if (다음진행)
            {
                Text = "";
                // Eight bits are present only if all eight replies had at least three entries;
                // otherwise "--" is shown.
                if (lsap.Count >= 8)
                {

                    // Index i becomes bit i. Example: flags at indexes 7 and 1 give 0x80 + 0x02 =
                    // 0x82.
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
        /// TCP read: TcpPara0B_R_1byte returns the whole flag byte in entry 0. It is addressed by
        /// channel and slot index plus one, with both address bytes 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara0B_R_1byte 받은명령값81 = new TcpPara0B_R_1byte();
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
                // With an empty reply, Text stays cleared and the method still returns the
                // command's flag.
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
