/*
 * Reads and writes a two-byte limit for command index 18 on the channel and slot taken from
 * TDIInfo_List, over a serial command pair or a TCP parameter pair. The update overrides call a
 * read helper that clears Text and TextValue and then shows the decoded value in Text. The save
 * overrides first check that TextValue parses to 1–65000, then send it high byte first. The TCP
 * helpers send the slot as index plus one, while the serial helpers send it unchanged. The Master
 * and MSlave overrides return false, and the SlotMasterTCP overrides hand ret back without sending
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_18CounterLimitRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch18:Counter Limit Value(1k-65000k)"; }
        }
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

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

        /// <summary>
        /// Sends nothing, so a true ret comes back true although Text is not refreshed.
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
            if (ret)
            {
                // Range check runs before the write so the serial path never sends a value outside
                // 1 to 65000. Empty or non-numeric text makes the check return false.
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslot();
                }
            }
            return ret;
        }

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
                 // This TCP path runs _checkinput before the write, as the serial paths do.
                 ret = _checkinput();
                 if (ret)
                 {
                     ret=_dosaveslottcp();
                 }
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

        /// <summary>
        /// Serial read through Cmd2_84 with channel, slot and index 18. The value sits in reply
        /// entries 1 and 2, high byte first, and entry 0 is not used. Example: {x, 0x01, 0xF4}
        /// gives (1&lt;&lt;8)+244 = 500. A reply shorter than three entries shows "--".
        /// </summary>
        private bool _doupdateslot()
        {
            // Clearing both fields first means a failed command leaves Text empty rather than
            // showing an old value.
            this.Text = "";
            TextValue = "";
            Cmd2_84 cmd_84 = new Cmd2_84();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            int cmdidx = 18;
            bret = cmd_84._DoCmd(bret, new List<Object>() { ch, ss, cmdidx }, retData);
            if (bret)
            {
                 Text = "";
                 if (retData.Count < 3)
                 {
                     Text = "--";
                 }
                 else
                 {
                     int limit = ((byte)retData[1] << 8) + (byte)retData[2];
                     Text = limit.ToString();
                 }

            }
            else
            {
                Text = "";
            }


            return bret;
        }

        /// <summary>
        /// TCP read: the address is a byte array of channel and slot+1, followed by index 18 and a
        /// zero byte. The value is in entries 0 and 1, so {0x03, 0xE8} shows 1000. With fewer than
        /// two entries Text stays empty, but the command's result is still returned.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara02_R_2byte cmd_call = new TcpPara02_R_2byte();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;

            byte cmdidx = 18;
            byte cmddat1 = 0;
            bret = cmd_call._DoCmd(bret, new List<Object>() { new byte[]{(byte)ch, (byte)(ss+1)}, cmdidx, cmddat1 }, retData);
            if (bret)
            {
                if(retData.Count >=2 )
                {
                    int limit = ((byte)retData[0] << 8) + (byte)retData[1];
                     Text = limit.ToString();
                }
            }
            return bret;
        }

 


        /// <summary>
        /// Serial write of TextValue through Cmd2_79, split so that 65000 = 0xFDE8 goes out as high
        /// 0xFD then low 0xE8. After success Text is cleared. TextValue is cleared only when the
        /// reply has entries; otherwise it is kept, as it is on failure.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_79 cmd_79 = new Cmd2_79();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            int cmdidx = 18;
            // Convert.ToUInt16 throws on non-numeric text or text above 65535, which is why
            // _checkinput must pass before this helper runs.
            int cmddat = Convert.ToUInt16(TextValue);
            byte cmddat_low = (byte)(cmddat & 0xFF);
            byte cmddat_high = (byte)((cmddat & 0xFF00)>>8);

            bret = cmd_79._DoCmd(bret, new List<Object>() { ch, ss, cmdidx,cmddat_high,cmddat_low }, retData);
           
            if (bret)
            {
                 Text = "";
                 if (retData.Count < 1)
                 {
                    TextValue = TextValue;
                 }
                 else
                 {
                     TextValue = "";
                 }
            }
            else
            {
                TextValue = TextValue;
            }

            return bret;
        }
        /// <summary>
        /// TCP write: the address is laid out as in the TCP read, then a zero byte, then the high
        /// and low value bytes. Here an empty reply clears both Text and TextValue, which is the
        /// reverse of the serial helper's test on the reply.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TcpPara02_W_2byte cmd_call = new TcpPara02_W_2byte();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;

            int cmdidx = 18;
            byte cmddat1 = 0;
            int cmddat = Convert.ToUInt16(TextValue);
            byte cmddat_low = (byte)(cmddat & 0xFF);
            byte cmddat_high = (byte)((cmddat & 0xFF00) >> 8);
            bret = cmd_call._DoCmd(bret, new List<Object>() { new byte[]{(byte)ch, (byte)(ss+1)}, (byte)cmdidx, cmddat1, cmddat_high, cmddat_low }, retData);
            if (bret)
            {
                if (retData.Count == 0)
                {
                    this.Text = "";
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
            return bret;
        }
        /// <summary>
        /// Accepts only text that int.TryParse reads as a whole number from 1 to 65000 inclusive.
        /// Example: "500" passes, while "0", "65001" and "1.5" fail.
        /// </summary>
        private bool _checkinput()
        {
            bool bret = false;
            int v;
            if (!int.TryParse(TextValue, out v))
            { return bret; }
            if (v >= 1 && v <= 65000)
            { bret = true; }
            else
            {}

            return bret;
        }
        /// <summary>
        /// No follow-up work is needed after an update, so this always returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bret = true;

            return bret;
        }
    }
}
