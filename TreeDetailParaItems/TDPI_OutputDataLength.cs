/*
 * Shows one byte of slot configuration, labelled "OUTPUT Data Length", as a decimal number in
 * Text. The slot-Master and slot-MSlave hooks read it with Cmd2_70 using parameter type 0x06. The
 * slot-MSlave TCP hook reads it with TcpPara12_R_1byte. The Master and MSlave hooks return false,
 * and the slot-Master TCP hooks return ret unchanged.
 */
using System;
using System.Collections.Generic;
using Quabelix.NoWire;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_OutputDataLength : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "OUTPUT Data Length";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The serial read runs only when ret is true; a false ret is passed through.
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

                if (ret)
                {
                    ret = _dosaveslottcp();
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
        /// Text and TextValue are both cleared first, so a failed read or a reply shorter than
        /// three elements leaves the item blank.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";

            Cmd2_70 cmd2_70 = new Cmd2_70();
            bool cret = true;
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            int cmdclass = 0;
            byte pajamatype = 0x06;
            List<object> rdata = new List<object>();

            // Channel and SlotIndex go out unchanged, with class 0 and type 0x06.
            cret = cmd2_70._DoCmd(cret, new List<object> { mat, slot, cmdclass, pajamatype }, rdata);
            if (cret)
            {
                if (rdata.Count >= 3)
                {
                    // Only the second reply element is displayed, in decimal; a byte 0x20 shows
                    // "32".
                    int Index = (byte)rdata[1];
                    Text = Index.ToString();
                }
                else
                {

                }
            }
            else
            {

            }

            return cret;
        }

        /// <summary>
        /// The TCP read uses address {channel, SlotIndex + 1} and sub-indices 0, 0. For example,
        /// SlotIndex 0 is sent as slot byte 1.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";

            TcpPara12_R_1byte tcpmd = new TcpPara12_R_1byte();
            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
             byte sub0 = 0x00;
            byte sub1 = 0x00;
            m_Result = tcpmd._DoCmd(m_Result, new List<object>{new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1}, liRc);
         
            if (m_Result)
            {
                // An empty reply leaves Text blank while the command's result is still returned.
                if (liRc.Count >= 1)                {

                    byte param = (byte)liRc[0];
                    // Any byte from 0 to 255 is shown as is; there is no range check on read.
                    Text = param.ToString();
                }
            }
            return m_Result;
        }

       

        private bool _dosaveslot()
        {
            bool cret = true;



            return cret;
        }

        private bool _dosaveslottcp()
        {
            bool cret = true;

            return cret;
        }

        private bool _checkinput()
        {
            bool ret = false;

            int setval = System.Convert.ToInt32(TextValue);
            if (setval >= 0 && setval <= 191)
            {
                ret = true;
            }
            else
            {
            }


            return ret;
        }

        /// <summary>
        /// Nothing follows an update for this item, so it reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
