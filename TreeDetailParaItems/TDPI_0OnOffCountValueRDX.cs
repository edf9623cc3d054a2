/*
 * Reads and writes the channel 0 ON/OFF counter in the same way as TDPI_0OnOffCountValue, with the
 * same serial commands and byte handling. Only the TCP path differs: it reads through
 * TcpPara03_R_4byte and writes through TcpPara04_W. The slot-master and slot-M-slave serial hooks
 * route to _doupdateslot and _dosaveslot, and the slot-M-slave TCP hooks route to _doupdateslottcp
 * and _dosaveslottcp. Each helper's command flag becomes the hook's result. The master and M-slave
 * hooks return false, and the slot-master TCP hooks return the incoming flag without any traffic.
 */
using System.Collections.Generic;


using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_0OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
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
            // The read runs only while the incoming flag is true, so an earlier failure stops the
            // chain.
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
        /// Serial read with Cmd2_80 at address 0. The count is taken from reply entries 1 to 4, and
        /// entry 0 is not part of it.
        /// </summary>
        private bool _doupdateslot()
        {
            // Cleared up front so that a failed read shows nothing rather than an older value.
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
                // Five entries are needed because the count starts at entry 1; a shorter reply
                // shows "--".
                if (params81.Count >= 5)
                {
                    // Big-endian packing of boxed bytes. Example: 0x00, 0x00, 0x01, 0x2C becomes
                    // 0x0000012C = 300.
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
        /// TCP read through TcpPara03_R_4byte. The first address element is a two-byte array of
        /// channel and one-based slot, followed by address 0 and count 0.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara03_R_4byte 받은명령값81 = new TcpPara03_R_4byte();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 0x00;
            byte count = 0x00;

            // Slot index 2 is sent as 0x03 here, while the serial commands take the slot index
            // unchanged.
            다음진행 = 받은명령값81._DoCmd(다음진행,
              new List<object>()
            { new byte[] { (byte)channel,
                           (byte)(slotindex + 0x01) },
              (byte)addr,
              (byte)count},
            params81);



            if (다음진행)
            {
                // A reply shorter than four entries leaves Text empty, with no "--" marker.
                if (params81.Count >= 4)
                {
                    // Here the count starts at entry 0, so four entries are enough.
                    int Tmp_Int = (((((((byte)params81[0]) << 8) + (byte)params81[1]) << 8) + (byte)params81[2]) << 8) + (byte)params81[3];
                    Text = Tmp_Int.ToString();

                }
            }
            return 다음진행;
        }
        /// <summary>
        /// Serial write through Cmd2_76: address 0 followed by four zero bytes, the same width as
        /// the counter read at that address.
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

            if (다음진행)
            {
                // Text is cleared after a successful write so a later update refills it. TextValue
                // is cleared only when the reply is non-empty.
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
        /// <summary>
        /// TCP write through TcpPara04_W with one zero data byte. TextValue is emptied before
        /// sending, whatever the result.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";

            TcpPara04_W 받은명령값81 = new TcpPara04_W();
            bool 다음진행 = true;

            List<object> params81 = new List<object>();

            int channel = (int)TDIInfo_List.Channel.Content;
            int slotindex = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 0x00;
            byte count = 0x00;

            다음진행 = 받은명령값81._DoCmd(다음진행,
                 new List<object>() { new byte[] { (byte)channel,(byte)(slotindex+0x01) }, (byte)addr, (byte)count, (byte)0 },
                 params81);

            if (다음진행)
            {
                // Success with an empty reply is treated as done, and only then is the display
                // cleared.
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
