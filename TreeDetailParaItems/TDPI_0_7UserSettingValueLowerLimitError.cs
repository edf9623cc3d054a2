/*
 * Two parameter items show a small hex value for one channel and slot, built from bit 0 of the
 * second byte that Cmd2_81 returns for each of several entry indices. The AM item reads indices 2
 * and 3 for a two-bit value, and the AX item reads indices 0 to 3 for a four-bit value, with the
 * lowest index as bit 0. Only the slot update overrides query the device; every save override
 * returns false or passes ret through without sending anything.
 */
using System;
using System.Collections.Generic;

using System.Windows;





using System.Windows.Threading;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Reads indices 2 and 3, so the shown value runs from 0x00 to 0x03.
    /// </summary>
    public class TDPI_0_7UserSettingValueLowerLimitErrorAM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch 7-0:User Setting Value Lower Limit Error";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Queries the device only while ret is true.
        /// </summary>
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
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return ret;
        }
 
        /// <summary>
        /// Uses the same read as the master slot path.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Queries Cmd2_81 per index and keeps bit 0 of Rv[1]. Unlike the upper-limit items, this
        /// read resets only Text and leaves TextValue as it was.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Quabelix.AddCommand.Cmd2_81 R81 = new AddCommand.Cmd2_81();
            bool ret = true;
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
 
            List<int> resuct = new List<int>();
            resuct.Clear();
            // Index 2 supplies bit 0 and index 3 bit 1; a failed query skips the rest.
            for (int i = 2; i < 4; i++)
            {
                if (ret)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R81._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, }, Rv);
                    if (ret)
                    {
                        if (Rv.Count >= 3)
                        {
                            // The mask 00000001 keeps only bit 0, so each entry is already 0 or 1
                            // and needs no shift.
                            resuct.Add((byte)Rv[1] & Convert.ToByte("00000001", 2));
                        }
                    }
                }
            }
           
                if (ret)
                {
                    Text = "";
                    // A short reply leaves fewer than two bits and shows --; a failed query leaves
                    // Text empty instead.
                    if (resuct.Count >= 2)
                    {
                        // Example: bits [0, 1] give 0 + 2 = 2, shown as 0x02.
                        byte data = (byte)(resuct[0] + (resuct[1] << 1));
                        Text = @"0x" + data.ToString("X2");
                    }
                    else
                    {
                        Text = @"--";
                    }
                }
                else
                {
                    Text = "";
                }
           
            return ret;
        }

       private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // TCP  止投缓化下限阈值  
            TcpPara07_R_1byte p = new TcpPara07_R_1byte();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte p1 = 0x00;
            byte pfix = 0x00;
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, p1, pfix }, Rv);
            if (ret)
            {
                if (Rv.Count >= 1)
                {
                    byte data = (byte)Rv[0];
                    Text = @"0x" + data.ToString("X2");
                }
            }
            return ret;
        }
 
        private bool _dosaveslot()
        {
            bool ret = true;
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }

    /// <summary>
    /// Reads indices 0 to 3, so the shown value runs from 0x00 to 0x0F.
    /// </summary>
    public class TDPI_0_7UserSettingValueLowerLimitErrorAX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "Ch 7-0:User Setting Value Lower Limit Error";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Queries the device only while ret is true.
        /// </summary>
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
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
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

        /// <summary>
        /// Same read as the AM item but over four indices, from index 0 as bit 0 to index 3 as bit
        /// 3.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Quabelix.AddCommand.Cmd2_81 R81 = new AddCommand.Cmd2_81();
            bool ret = true;
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
 
            List<int> resuct = new List<int>();
            resuct.Clear();
            // After a query fails, ret stays false and the later indices are not queried.
            for (int i = 0; i < 4; i++)
            {
                if (ret)
                {
                    List<object> Rv = new List<object>();
                    Rv.Clear();
                    ret = R81._DoCmd(ret, new List<object>() { Chn, SlotIndex, i, },Rv);
                    if (ret)
                    {
                        if (Rv.Count >= 3)
                        {
                            resuct.Add((byte)Rv[1] & Convert.ToByte("00000001", 2));
                        }
                    }
                }
            }
           
                if (ret)
                {
                    Text = "";
                    // Every one of the four replies must have supplied a bit, or -- is shown.
                    if (resuct.Count >= 4)
                    {
                        // Example: bits [1, 1, 0, 1] give 1 + 2 + 0 + 8 = 11, shown as 0x0B.
                        byte data = (byte)(resuct[0] + (resuct[1] << 1) + (resuct[2] << 2) + (resuct[3] << 3) );
                        Text = @"0x" + data.ToString("X2");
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
           
            return ret;
        }

       private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // TCP  止投缓化下限阈值  
            TcpPara07_R_1byte p = new TcpPara07_R_1byte();
            bool ret = true;
            List<object> Rv = new List<object>();
            int Chn = (int)TDIInfo_List.Channel.Content;
            int SlotIndex = (int)TDIInfo_List.SlotIndex.Content;
            byte p1 = 0x00;
            byte pfix = 0x00;
            ret = p._DoCmd(ret, new List<object>() { new byte[] { (byte)Chn, (byte)(SlotIndex + 1) }, p1, pfix }, Rv);
            if (ret)
            {
                if (Rv.Count >= 1)
                {
                    byte data = (byte)Rv[0];
                    Text = @"0x" + data.ToString("X2");
                }

            }
            return ret;
        }
        private bool _dosaveslot()
        {
            bool ret = true;
            return ret;
        }

        /// <summary>
        /// Reports success with no follow-up work after an update.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;

            return ret;
        }

    }


}
