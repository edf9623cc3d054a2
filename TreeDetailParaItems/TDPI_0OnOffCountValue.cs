/*
 * Reads and writes one 32-bit ON/OFF counter value for the selected channel and slot, over either
 * serial commands or TCP parameter commands. The slot-master and slot-M-slave serial hooks call
 * _doupdateslot and _dosaveslot, and the slot-M-slave TCP hooks call _doupdateslottcp and
 * _dosaveslottcp. The plain master and M-slave hooks return false. Each helper takes the channel
 * and slot index from TDIInfo_List, sends one command and hands its success flag back as the
 * hook's result. Readings are shown in Text, and TextValue is cleared after a write. The
 * slot-master TCP hooks return the incoming flag without sending anything.
 */
using System.Collections.Generic;


using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0OnOffCountValue : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                // Display label for this item; TDPI_0OnOffCountValueRDX uses the same text.
                return "Ch0:ON/OFF Counter Value";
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
            // A false incoming flag skips the read, so a failure earlier in the chain sends no
            // further traffic.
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
                ret = _dosaveslot();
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
                ret = _dosaveslot(); 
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
        /// Serial read: sends Cmd2_80 with the channel, slot index and address 0, then builds the
        /// counter from reply entries 1 to 4, most significant first, leaving entry 0 out.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are cleared first, so a failed command leaves an empty display and not a
            // stale count.
            Text = "";
            TextValue = "";

            AddCommand.Cmd2_80 받은명령값81 = new AddCommand.Cmd2_80();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 0;

            다음진행 = 받은명령값81._DoCmd(다음진행, new List<object>() { channel, slotindex, addr }, params81);

            if (다음진행)
            {
                Text = "";
                // Fewer than five entries cannot hold the four counter bytes, so "--" is shown
                // instead.
                if (params81.Count >= 5)
                {
                    // Each entry must be a boxed byte, because unboxing any other type throws
                    // InvalidCastException. Example: entries 1 to 4 of 0x00, 0x01, 0x02, 0x03 give
                    // 0x00010203 = 66051.
                    int Tmp_Int = (((((((byte)params81[1]) << 8) + (byte)params81[2]) << 8) + (byte)params81[3]) << 8) + (byte)params81[4];
                    Text = Tmp_Int.ToString();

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
        /// TCP read through TcpPara09_R_4byte, addressed by a pair of channel and slot index plus
        /// one, then address 0 and count 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara09_R_4byte 받은명령값81 = new TcpPara09_R_4byte();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 0x00;
            byte count = 0x00;

            // The slot byte is one-based here, unlike the serial path: slot index 0 goes out as
            // 0x01.
            다음진행 = 받은명령값81._DoCmd(다음진행,
              new List<object>()
            { new byte[] { (byte)channel,
                           (byte)(slotindex + 0x01) },
              (byte)addr,
              (byte)count},
            params81);



            if (다음진행)
            {
                // With fewer than four entries Text stays empty from the clearing above, and no
                // "--" marker is set on this path.
                if (params81.Count >= 4)
                {
                    // Same most-significant-first packing as the serial read, but it starts at
                    // entry 0.
                    int Tmp_Int = (((((((byte)params81[0]) << 8) + (byte)params81[1]) << 8) + (byte)params81[2]) << 8) + (byte)params81[3];
                    Text = Tmp_Int.ToString();

                }
            }
            return 다음진행;
        }
        /// <summary>
        /// Serial write: sends Cmd2_76 with channel, slot index, address 0 and four zero data
        /// bytes, matching the address and four-byte width the read uses.
        /// </summary>
        private bool _dosaveslot()
        {
            AddCommand.Cmd2_76 받은명령값81 = new AddCommand.Cmd2_76();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 0;

            다음진행 = 받은명령값81._DoCmd(다음진행, new List<object>() { channel, slotindex, addr, (byte)0, (byte)0, (byte)0, (byte)0 }, params81);

            // On success the display is cleared so the next update shows a fresh reading.
            // TextValue is emptied only when the reply holds at least one entry.
            if (다음진행)
            {
                Text = "";
                if (params81.Count >= 1)
                {
                    TextValue = "";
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
            return 다음진행;
        }
        private bool _dosaveslottcp()
        {
            // TextValue is emptied before the send, whether or not the write succeeds.
            TextValue = "";

            TcpPara0A_W_1byte 받은명령값81 = new TcpPara0A_W_1byte();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 0x00;
            byte count = 0x00;

            // Addressed like _doupdateslottcp, with one zero data byte after address 0 and count
            // 0.
            다음진행 = 받은명령값81._DoCmd(다음진행,
                 new List<object>() { new byte[] { (byte)channel,(byte)(slotindex+0x01) }, (byte)addr, (byte)count, (byte)0 },
                 params81);

            if (다음진행)
            {
                // An empty reply counts as acceptance here, and only then is Text cleared.
                if (params81.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }
            }
            else
            {
                Text = Text;
            }
            return 다음진행;
        }
        protected override bool _doAfterUpdate()
        {
            bool 다음진행 = true;
            return 다음진행;
        }

    }
}
