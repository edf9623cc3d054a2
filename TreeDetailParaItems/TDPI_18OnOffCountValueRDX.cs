/*
 * Reads a four-byte ON/OFF counter for index 18 and resets it to zero, using Cmd2_80 and Cmd2_76
 * on serial and TcpPara03_R_4byte and TcpPara04_W on TCP. Each read helper first empties Text and
 * TextValue, then writes the decoded count into Text. The reset helpers send fixed zero bytes and
 * never consult TextValue. Channel and slot are read from TDIInfo_List on each call, and the TCP
 * helpers add one to the slot. The Master and MSlave overrides return false, and the SlotMasterTCP
 * overrides return ret untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// ON/OFF counter value read & reset
    /// </summary>
    public class TDPI_18OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch18:ON/OFF Counter Value"; }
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
        /// No request is sent, so ret passes straight through.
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
        /// <summary>
        /// No reset is sent, so ret passes straight through.
        /// </summary>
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

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }
            return ret;
        }

        /// <summary>
        /// Serial read: the count is taken from reply entries 1 to 4, high byte first, with entry 0
        /// skipped. Example: {x, 0, 0, 0x03, 0xE8} gives 1000. Fewer than five entries shows "--".
        /// On command failure Text stays empty.
        /// </summary>
        private bool _doupdateslot()
        {
            this.Text = "";
            TextValue = "";
            Cmd2_80 cmd_84 = new Cmd2_80();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            int cmdidx = 18;
            bret = cmd_84._DoCmd(bret, new List<Object>() { ch, ss, cmdidx }, retData);
            if (bret)
            {
                 Text = "";
                 if (retData.Count < 5)
                 {
                     Text = "--";
                 }
                 else
                 {
                     int limit = ((byte)retData[1] << 24) + ((byte)retData[2] << 16) + ((byte)retData[3] << 8) + (byte)retData[4];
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
        /// TCP read: the count is taken from reply entries 0 to 3. For example, {0, 0, 0, 0x0A}
        /// shows 10. A shorter reply leaves Text empty while the command's result is still
        /// returned.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara03_R_4byte cmd_call = new TcpPara03_R_4byte();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;

            byte cmdidx = 18;
            byte cmddat1 = 0;
            bret = cmd_call._DoCmd(bret, new List<Object>() { new byte[]{(byte)ch, (byte)(ss+1)}, (byte)cmdidx, cmddat1 }, retData);
            if (bret)
            {
                if(retData.Count >=4 )
                {
                    int limit = ((byte)retData[0] << 24) + ((byte)retData[1] << 16) + ((byte)retData[2] << 8) + (byte)retData[3];
                     Text = limit.ToString();
                }
            }
            return bret;
        }




        /// <summary>
        /// Serial reset writes four zero bytes after index 18 regardless of any entered text. On
        /// success Text is cleared, and TextValue is cleared only if the reply carries entries.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_76 cmd_79 = new Cmd2_76();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            int cmdidx = 18;
            bret = cmd_79._DoCmd(bret, new List<Object>() { ch, ss, cmdidx,(byte)0,(byte)0,(byte)0,(byte)0  }, retData);
           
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
        /// TCP reset: TextValue is emptied before sending, and one zero data byte follows the zero
        /// sub-byte. Text is cleared only when the command succeeds with an empty reply; otherwise
        /// it keeps its value.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara04_W cmd_call = new TcpPara04_W();
            bool bret = true;
            List<Object> retData = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int ss = (int)TDIInfo_List.SlotIndex.Content;
            int cmdidx = 18;
            byte cmddat1 = 0;

            bret = cmd_call._DoCmd(bret, new List<Object>() { new byte[]{(byte)ch, (byte)(ss+1)}, (byte)cmdidx, cmddat1,(byte)0 }, retData);
            if (bret)
            {
                if (retData.Count == 0)
                {
                    this.Text = "";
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
            return bret;
        }

  

        /// <summary>
        /// There is no post-update step, so this returns true.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool bret = true;

            return bret;
        }
    }
}
