/*
 * Shows and resets the 32-bit ON/OFF counter at register 15 of a channel and slot. It reads
 * through Cmd2_80 or TcpPara09_R_4byte and writes zeros through Cmd2_76 or TcpPara0A_W_1byte. The
 * base class drives the _update and _save hooks. Each hook passes a false ret straight back. Only
 * the slot hooks do any work: the non-slot ones return false and the SlotMasterTCP ones return ret
 * untouched. Reads decode big-endian reply bytes into the decimal Text, and saves ignore TextValue
 * and send zero.
 */
using System.Collections.Generic;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_15OnOffCountValue:TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch15:ON/OFF Counter Value"; }
        }
        #region [方法]
        #region _update
        /// <summary>
        /// Plain master reads are not handled and return false.
        /// </summary>
        protected override bool _updateMaster(bool ret) { return false; }

        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }


        protected override bool _updateMSlave(bool ret) { return false; }

        /// <summary>
        /// For a TCP master slot nothing is read; ret comes back as given.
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
                ret = _doupdateslottcp();
            }
            return ret;
        }

        #endregion
        #region _save
        /// <summary>
        /// Non-slot saves always report failure.
        /// </summary>
        protected override bool _saveMaster(bool ret) { return false; }
        protected override bool _saveMSlave(bool ret) { return false; }
        /// <summary>
        /// Master and MSlave slot saves share _dosaveslot and its zero write.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                ret = _dosaveslot();
            }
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
            if (ret)
            {

            }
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
        /// <summary>
        /// MSlave slot reads reuse the master slot read.
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }
        #endregion
        #region _doparm
        /// <summary>
        /// Reads register 15 with Cmd2_80 into Text. Text and TextValue are cleared first, so a
        /// failed exchange leaves both empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_80 cmd = new AddCommand.Cmd2_80();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 15;
            #endregion

            // _DoCmd fills para with the reply and returns the new retok.
            retok = cmd._DoCmd(retok, new List<object>{chan,slot,addr}, para);
            if(retok)
            {
                Text = "";
                // Five items are needed: para[0] is skipped and para[1] to para[4] are most
                // significant first. A shorter reply shows "--".
                if (para.Count >= 5)
                {
                    #region 
                    // The casts unbox each item as a byte. For example, 0x00,0x0F,0x42,0x40 gives
                    // 0x000F4240 = 1000000. A first byte of 0x80 or more makes the value negative.
                    int val = (byte)para[1] << 24;
                    val += (byte)para[2] << 16;
                    val += (byte)para[3] <<  8;
                    val += (byte)para[4] <<  0;
                    Text = val.ToString();
                    #endregion
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                //不用恢复 保留原始数据
                Text = "";
            }
            return retok;
        }
        /// <summary>
        /// TCP read through TcpPara09_R_4byte. The value starts at para[0], and a short reply
        /// leaves Text empty instead of "--".
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara09_R_4byte cmd = new Quabelix.TCPParameterComand.TcpPara09_R_4byte();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 15;
            byte item = 0;
            #endregion

            // Channel and slot index plus one go out as bytes, so slot 0 is addressed as 1,
            // followed by register 15 and item 0.
            retok = cmd._DoCmd(retok, new List<object> { 
                new byte[] { (byte)chan ,(byte)(slot+1) },
                (byte)addr ,
                item}, para);
            if (retok)
            {
                // Four items, para[0] first: 0x00,0x00,0x00,0xFF gives 255.
                if (para.Count >= 4)
                {
                    #region 
                    int val = (byte)para[0] << 24;
                    val += (byte)para[1] << 16;
                    val += (byte)para[2] << 8;
                    val += (byte)para[3] << 0;
                    Text = val.ToString();
                    #endregion
                }
            }
            return retok;
        }
        /// <summary>
        /// Zeroes register 15 by sending four zero bytes through Cmd2_76; the entered TextValue is
        /// not used.
        /// </summary>
        private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 cmd = new AddCommand.Cmd2_76();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 15;
            #endregion

            retok = cmd._DoCmd(retok, new List<object> { chan, slot, addr, (byte)0, (byte)0, (byte)0, (byte)0 }, para);
            if (retok)
            {
                Text = "";
                // Text is cleared on any success, and TextValue only when the reply has at least
                // one item.
                if (para.Count >= 1)
                {
                    #region 
                    TextValue = "";
                    #endregion
                }
                else
                {
                    //不用恢复 保留原始数据
                    TextValue = TextValue;
                }
            }
            else
            {
                //不用恢复 保留原始数据
                TextValue = TextValue;
            }
            return retok;
        }
        /// <summary>
        /// TCP reset with one zero byte through TcpPara0A_W_1byte. TextValue is cleared before
        /// sending, so it ends empty even when the write fails.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();

            bool retok = true;
            List<object> para = new List<object>();
            #region 参数
            int chan = (int)TDIInfo_List.Channel.Content;
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int addr = 15;
            byte item = 0;
            #endregion

            retok = cmd._DoCmd(retok, new List<object> { new byte[]{(byte)chan,(byte)(slot+1)}, (byte)addr,item,(byte)0 }, para);
            if (retok)
            {
                // An empty reply clears Text; one with items keeps it.
                if (para.Count == 0)
                {
                    #region 
                    Text = "";
                    #endregion
                }
                else
                {
                    //不用恢复 保留原始数据
                    Text = Text;
                }
            }
            else
            {
                //不用恢复 保留原始数据
                Text = Text;
            }
            return retok;
        }
        #endregion

        #region _doAfter
        /// <summary>
        /// Nothing follows an update; it always returns true.
        /// </summary>
        protected override bool _doAfterUpdate() { bool ret = true; return ret; }

        #endregion
        #endregion
    }
}
