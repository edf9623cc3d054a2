/*
 * Displays a per-slot byte whose bit n is bit 6 of the second response byte that Cmd2_81 returns
 * for channel 16+n. The slot refresh overrides read channels 16 to 23 in order and pack the bits
 * into Text as two hex digits. They show "--" when a response is short. No save override here
 * sends anything: the master-slot save returns false and the module-slave save returns its flag
 * unchanged. A single-request read through TcpPara0D_R_1byte is also provided.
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
    public class TDPI_16_23ShortCircuitDetectionOutput : TreeDetailParaItem
    {
        /// <summary>
        /// collection title
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch 23-16:Short Circuit Detection(OUTPUT)";
            }
        }

        protected override bool _updateMaster(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// Reads only when the incoming flag is true, so an earlier failure skips the device
        /// queries.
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
        /// Returns the flag unchanged, so a module-slave save chain continues without anything
        /// written for this item.
        /// </summary>
        protected override bool _saveSlotMSlave(bool ret = false)
        {
            return ret;
        }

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
            // Only Text is reset; TextValue keeps whatever it held.
            this.Text = "";
            Cmd2_81 aCmd2_81 = new Cmd2_81();
            bool cRet = true;
            //参数定义
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;
            // Collects one 0/1 entry per channel in ascending order, with index 0 for channel 16.
            List<int> lstbits = new List<int>();
            lstbits.Clear();
            //设置参数 取得返回
            for (int i = 16; i < 24; i++)
            {
                // After a failed read, the remaining channels are skipped and cRet stays false.
                if (cRet)
                {


                    List<object> lstRet1_2 = new List<object>();
                    lstRet1_2.Clear();


                    cRet = aCmd2_81._DoCmd(cRet,
                        new List<object> { slave_channel, slave_tslot, i },
                        lstRet1_2);

                    if (cRet)
                    {
                        if (lstRet1_2.Count >= 3)
                        {
                            // Takes bit 6 (mask 0x40, shifted right by 6), where the open-circuit
                            // item takes bit 5 with the same command. For example, 0x45 gives 1.
                            int inc2_3 = ((byte)lstRet1_2[1] & Convert.ToByte("01000000", 2)) >> 6;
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
                    // Channel 16 is the least significant bit. If only channel 23 reports 1, the
                    // sum is 128, shown as 0x80.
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
                    // Shown when any channel answered with fewer than three elements.
                    this.Text = "--";
                }
            }
            else
            {
                this.Text = "";
            }

            return cRet;
        }

        /// <summary>
        /// Reads the byte in one TcpPara0D_R_1byte request, sending the channel and a one-based
        /// slot as bytes with the fixed parameter code and type. Text stays blank if nothing comes
        /// back.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara0D_R_1byte aCmd2_81 = new TcpPara0D_R_1byte();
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
                if (lstRet.Count >= 1)
                {
                        byte value = (byte)lstRet[0];

                        this.Text = "0x" + value.ToString("X2");

                }
            }

            return cRet;
        }

        /// <summary>
        /// Sends no command and reports success.
        /// </summary>
        private bool _dosaveslot()
        {

            bool cRet = true;
            return cRet;
        }

        /// <summary>
        /// Nothing follows a refresh, so this reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {

            bool bRet = true;

            return bRet;
        }
    }
}
