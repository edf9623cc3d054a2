/*
 * Reads and writes a 16-bit value, labelled "Operation Pressure", for a slot device over TCP, and
 * only through the slot-MSlave TCP hooks; every other update and save override returns false. An
 * update reads two bytes and shows them as a decimal number in Text. A save first checks that
 * TextValue is a whole number from 0 to 1050. It then splits the value into two bytes and writes
 * them in the same high-then-low order the read uses.
 */
using System;
using System.Collections.Generic;

using Quabelix.NoWire;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_OperationPressure : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "Operation Pressure";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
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
            return false;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }
    
        /// <summary>
        /// Validation runs before the write, so empty, non-numeric or out-of-range text returns
        /// false and sends nothing.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret)
                {
                    ret = _dosaveslottcp();
                }
                
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }


        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara01_R_2byte tcpmd = new TcpPara01_R_2byte();
            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            byte sub0 = 0xFE;
            byte sub1 = 0x00;
            // The address is {channel, SlotIndex + 1} with sub-indices 0xFE, 0x00, and the write
            // below uses the same bytes.
            m_Result = tcpmd._DoCmd(m_Result, new List<object>{new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1}, liRc);
         
            if (m_Result)
            {
                if (liRc.Count >= 2)
                {
                    // The first reply byte is the high byte: 0x04 and 0x1A give 4 * 256 + 26 =
                    // 1050.
                    int  val=((byte)liRc[0]) * 0x100 + (byte)liRc[1];
                    Text = val .ToString();
                }
            }
            return m_Result;
        }

        private bool _dosaveslottcp()
        {
            TcpPara01_W_2byte tcpmd = new TcpPara01_W_2byte();

            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            byte sub0 = 0xFE;
            byte sub1 = 0x00;

            // Because _checkinput has already passed, the text is a number from 0 to 1050 and fits
            // the unsigned 16-bit conversion.
            int setint = System.Convert.ToUInt16(TextValue);//10진수로
            // For example, 1050 = 0x041A splits into setdata0 0x1A and setdata1 0x04.
            byte  setdata0 = (byte)(setint & 0x00FF);
            byte  setdata1 = (byte)((setint & 0xFF00) >> 8);

            // The high byte goes first, mirroring the read, so a written value reads back as the
            // same number.
            m_Result = tcpmd._DoCmd(m_Result, new List<object> { new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1,setdata1,setdata0 }, liRc);
            if (m_Result)
            {
                // An empty reply marks success and clears both fields, so the next update shows
                // the device's value.
                if (liRc.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                     TextValue = TextValue;
               }
            }


            return m_Result;
        }

        private bool _checkinput()
        {
            bool ret = false;

            int setval;
            // TryParse rejects empty or non-numeric text without throwing.
            if (!int.TryParse(TextValue, out setval))
            {
                return false;
            }
            if (setval >= 0 && setval <= 1050)
            {
                ret = true;
            }
            else
            {
            }


            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
