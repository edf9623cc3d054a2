/*
 * Displays a per-slot byte built from bit 5 of the second response byte that Cmd2_81 returns for
 * each of channels 16 to 23, with channel 16 in the lowest bit. The slot refresh overrides run the
 * eight reads in order. The result appears in Text as two hex digits, as "--" for a short
 * response, or blank after a failed read. Saving sends nothing to the device: the master-slot save
 * returns false, the module-slave and TCP saves return their flag, and both private save helpers
 * return true. A one-request read through TcpPara0C_R_1byte is also provided.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Quabelix.Props;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_16_23UnitOpenCircuitDetection : TreeDetailParaItem
    {
        /// <summary>
        /// collection title
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch 23-16:Open Circuit Detection";
            }
        }

        protected override bool _updateMaster(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// The refresh runs only when the caller's flag is true; otherwise false is passed on
        /// untouched.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret = false)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }

        protected override bool _updateMSlave(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// A TCP slot refresh passes the flag on without reading, leaving Text as it was.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveMaster(bool ret = false)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret = false)
        {
            return false;
        }

        protected override bool _saveSlotMaster(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// Returns the flag unchanged, so a module-slave save succeeds without a device write for
        /// this item.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret = false)
        {
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// Refresh Data
        /// </summary>
        protected override bool _updateSlotMSlave(bool ret = false)
        {
            if (ret)
            {
                ret = this._doupdateslot();
            }
            return ret;
        }
        private bool _doupdateslot()
        {
            // Only Text is reset; this refresh leaves TextValue untouched.
            this.Text = "";
            Cmd2_81 aCmd2_81 = new Cmd2_81();
            bool cRet = true;
            //参数定义
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;
            // Gets one entry per successful channel read, with index 0 for channel 16 and index 7
            // for channel 23.
            List<int> lstbits = new List<int>();
            lstbits.Clear();
            //设置参数 取得返回
            for (int i = 16; i < 24; i++)
            {
                // Once a read fails, the remaining channels are skipped and cRet stays false, so
                // Text ends blank.
                if (cRet)
                {


                    List<object> lstRet1_2 = new List<object>();
                    lstRet1_2.Clear();


                    cRet = aCmd2_81._DoCmd(cRet,
                        new List<object> { slave_channel, slave_tslot, i },
                        lstRet1_2);

                    if (cRet)
                    {
                        // A response shorter than three elements contributes no bit, which later
                        // leads to "--".
                        if (lstRet1_2.Count >= 3)
                        {
                            // Selects bit 5, the same position as the fieldbus-idle item but read
                            // through Cmd2_81. For example, 0x20 gives 1 and 0xDF gives 0.
                            int inc2_3 = ((byte)lstRet1_2[1] & Convert.ToByte("00100000", 2)) >> 5;
                            lstbits.Add(inc2_3);
                        }
                    }

                }
            }

            //1、判断数值正确性
            //2、解析数值
            //3、显示
            if (cRet)
            {
                this.Text = "";


                if (lstbits.Count >= 8)
                {
                    // For example, if only channels 17 and 20 are set, the bits 0,1,0,0,1,0,0,0
                    // give 2+16 = 18, shown as 0x12.
                    byte s1 = ((byte)(lstbits[7] * (byte)Math.Pow(2, 7) +
                                      lstbits[6] * (byte)Math.Pow(2, 6) +
                                      lstbits[5] * (byte)Math.Pow(2, 5) +
                                      lstbits[4] * (byte)Math.Pow(2, 4) +
                                      lstbits[3] * (byte)Math.Pow(2, 3) +
                                      lstbits[2] * (byte)Math.Pow(2, 2) +
                                      lstbits[1] * (byte)Math.Pow(2, 1) +
                                      lstbits[0] * (byte)Math.Pow(2, 0)));

                    this.Text = "0x" + s1.ToString("X2");
                }
                else
                {
                    // Fewer than eight collected bits means a short response, so no partial byte
                    // is shown.
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }

            return cRet;
        }

        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            // Reads the byte in one TcpPara0C_R_1byte request, addressed by channel and a
            // one-based slot, each cast to a byte.
            TcpPara0C_R_1byte aCmd2_81 = new TcpPara0C_R_1byte();
            bool cRet = true;

            //参数定义
            List<object> lstRet = new List<object>();
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;

            byte parancode = 0x08;
            byte ptype = (byte)0;

            //设置参数
            cRet = aCmd2_81._DoCmd(cRet, 
                new List<object> { new byte[] { (byte)slave_channel, (byte)(slave_tslot + 1) }, parancode, ptype }, 
                lstRet);

            if (cRet)
            {
                // Only the first element is shown. An empty response leaves Text blank but still
                // returns true.
                if (lstRet.Count >= 1)
                {
                        byte value = (byte)lstRet[0];

                        this.Text = "0x" + value.ToString("X2");

                }
            }

            return cRet;
        }

        /// <summary>
        /// Both save helpers report success without sending any command.
        /// </summary>
        private bool _dosaveslot()
        {

            bool cRet = true;
            return cRet;
        }

        private bool _dosaveslottcp()
        {

            bool cRet = true;
            return cRet;
        }

        /// <summary>
        /// No follow-up step is needed after a refresh, so this reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {

            bool bRet = true;

            return bRet;
        }
    }
}
