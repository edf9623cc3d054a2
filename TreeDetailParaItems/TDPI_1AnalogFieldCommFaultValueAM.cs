/*
 * Reads and writes one unsigned 16-bit value for a channel on one slot over the direct link. Each
 * override takes the result of the previous step as ret and acts only when it is true. The master
 * and slave-level overrides return false, and the TCP slot overrides send nothing. A read sends
 * Cmd2_115 with the channel, slot and a selector, then decodes the reply into Text. A save first
 * checks that TextValue parses as a UInt16, then sends Cmd2_116 with the value high byte first.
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
    /// <summary>
    /// types : uint16
    /// </summary>
    public class TDPI_1AnalogFieldCommFaultValueAM : TreeDetailParaItem
    {
        /// <summary>
        /// collection title
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Ch1:Analog Field Comm Fault Value";
            }
        }


        /// <summary>
        /// Ignores ret and returns false, so a master-level read never contacts the device and
        /// reports failure.
        /// </summary>
        protected override bool _updateMaster(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// Reads only when ret is true, so a false result from an earlier step skips the request
        /// and is passed on unchanged.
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
        /// Sends nothing and returns ret as given, so on this path a true ret is reported as
        /// success without any read.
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

        /// <summary>
        /// Master and slave-level saves report false whatever ret is.
        /// </summary>
        protected override bool _saveMaster(bool ret = false)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret = false)
        {
            return false;
        }

        /// <summary>
        /// _checkinput must run before _dosaveslot. _dosaveslot converts TextValue with
        /// Convert.ToUInt16, which throws on text such as "abc" or "70000" instead of returning
        /// false.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret = false)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret = false)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                    ret = this._dosaveslot();
                }
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret = false)
        {
            if (ret)
            {
            }
            return ret;
        }

        /// <summary>
        /// Validates only and sends nothing.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret = false)
        {
            if (ret)
            {
                ret = this._checkinput();
                if (ret)
                {
                }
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
        /// <summary>
        /// Sends the read command, sets Text from the reply and returns the command's result.
        /// TextValue is left empty.
        /// </summary>
        private bool _doupdateslot()
        {
            // Both fields are cleared before the request, so a failed or short reply never leaves
            // an earlier value on screen.
            this.Text = "";
            this.TextValue = "";
            Cmd2_115 aCmd2_115 = new Cmd2_115();
            bool cRet = true;
            //参数定义
            List<object> lstRet1_2 = new List<object>();
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;
            // Selector 3 here, where the other fault-value item uses 1. The TCP paths use
            // parameter code 0x0 in both items.
            int fault = 3;

            //设置参数 取得返回
            cRet = aCmd2_115._DoCmd(cRet, 
                new List<object> { slave_channel, slave_tslot, fault }, 
                lstRet1_2);


            // cRet was true going in, so after the call it holds the command's own result.
            if (cRet)
            {
                List<Prop_Text> fltvalue = new List<Prop_Text>();

                this.Text = "";

                // Element 0 is not read, so three elements are needed to reach elements 1 and 2.
                if (lstRet1_2.Count >= 3)
                {
                    // Big-endian in reply bytes 1 and 2. For example, 0x00 and 0x64 give 100.
                    UInt16 value = (UInt16)(((byte)lstRet1_2[1] << 8) + (byte)lstRet1_2[2]);
                    this.Text = value.ToString();
                }
                else
                {
                    // "--" marks a reply that came back too short, while a failed command leaves
                    // Text empty.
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
        /// Reads through TcpPara08_R_2byte, putting the channel and the slot index plus one
        /// together in a two-byte array.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            this.TextValue = "";
            TcpPara08_R_2byte aCmd2_115 = new TcpPara08_R_2byte();
            bool cRet = true;

            //参数定义
            List<object> lstRet1_2 = new List<object>();
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;

            byte parancode = 0x0;
            byte ptype = (byte)0;
            //设置参数 取得返回
            cRet = aCmd2_115._DoCmd(cRet, 
                new List<object> { new byte[] { (byte)slave_channel, (byte)(slave_tslot + 1) }, 
                                   parancode, 
                                   ptype }, 
                lstRet1_2);


            // A short TCP reply leaves Text empty here, with no "--" as in the direct-link read.
            if (cRet)
            {
                List<Prop_Text> fltvalue = new List<Prop_Text>();

                this.Text = "";

                // The TCP reply carries the value in bytes 0 and 1, with no leading byte.
                if (lstRet1_2.Count >= 2)
                {
                    // Two bytes give 0 to 65535, so the int result shows the same number a UInt16
                    // would.
                    int value = ((byte)lstRet1_2[0] << 8) + (byte)lstRet1_2[1];
                    this.Text = value.ToString();
                }

            }

            return cRet;
        }

        /// <summary>
        /// Writes TextValue through Cmd2_116 as channel, slot, selector, then the high and low
        /// bytes. The selector matches the one the read uses.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_116 aCmd2_116 = new Cmd2_116();
            bool cRet = true;
            //参数定义
            List<object> lstRet1_1 = new List<object>();
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;
            int fault = 3;


            // Decimal text only. Values above 65535, negative values or empty text throw.
            UInt16 value = Convert.ToUInt16(this.TextValue);
            byte valuelow = (byte)(value & 0xFF);
            // The high byte is sent first. For example, 1000 becomes 0x03 then 0xE8.
            byte valuehigh = (byte)((value & 0xFF00) >> 8);


            //设置参数 取得返回
            cRet = aCmd2_116._DoCmd(cRet, 
                new List<object> { slave_channel, slave_tslot, fault, valuehigh, valuelow }, 
                lstRet1_1);

            if (cRet)
            {
                List<Prop_Text> fltvalue = new List<Prop_Text>();

                // Text is cleared on any successful command, whether or not the reply has
                // elements.
                this.Text = "";

                // Serial success needs at least one reply item. The TCP write at 1465 treats an
                // empty reply as success.
                if (lstRet1_1.Count >= 1)
                {
                    // An accepted write empties the entry field. An empty reply or a failed
                    // command keeps the typed value in place.
                    this.TextValue = "";//设置修改成功，上传修改值到主设备
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return cRet;
        }

        /// <summary>
        /// Writes through TcpPara08_W_2byte with the one-based slot, parameter code 0 and type 0,
        /// then the high and low bytes. On this path only an empty reply counts as success.
        /// </summary>
        private bool _dosaveslottcp()
        {

            TcpPara08_W_2byte aCmd2_116 = new TcpPara08_W_2byte();
            bool cRet = true;
            //参数定义
            List<object> lstRet1_1 = new List<object>();
            int slave_channel = (int)TDIInfo_List.Channel.Content;
            int slave_tslot = (int)TDIInfo_List.SlotIndex.Content;

            byte parancode = 0x0;
            byte ptype = (byte)0;

            UInt16 value = Convert.ToUInt16(this.TextValue);
            byte valuelow = (byte)(value & 0xFF);
            byte valuehigh = (byte)((value & 0xFF00) >> 8);


            //设置参数 取得返回
            cRet = aCmd2_116._DoCmd(cRet, 
                new List<object> { new byte[] { (byte)slave_channel, (byte)(slave_tslot + 1) },
                                   (byte)parancode,
                                   (byte)ptype,
                                   valuehigh, 
                                   valuelow }, 
                lstRet1_1);

            if (cRet)
            {
                // An empty reply clears both fields, which is the opposite of the direct-link
                // check.
                if (lstRet1_1.Count == 0)
                {
                    //设置修改成功，上传修改值到主设备
                    this.Text = "";
                    this.TextValue = "";
                }
                else
                {
                    this.TextValue = this.TextValue;
                }
            }
            else
            {
                this.TextValue = this.TextValue;
            }
            return cRet;
        }

        /// <summary>
        /// Parsing is the real check. Failure returns false, and any parsed value passes.
        /// </summary>
        private bool _checkinput()
        {
            // For example "500" passes, while "", "-1", "65536" and "12.5" fail because
            // UInt16.TryParse rejects them.
            bool bRet = false;
            UInt16 curfrequence;
            if (UInt16.TryParse(this.TextValue, out curfrequence) && curfrequence >= 0 && curfrequence <= UInt16.MaxValue)
            {
                bRet = true;
            }
            else
            {
            }

            return bRet;
        }

        /// <summary>
        /// There is no follow-up step after a read, so this reports success.
        /// </summary>
        protected override bool _doAfterUpdate()
        {

            bool bRet = true;

            return bRet;
        }
    }
}
