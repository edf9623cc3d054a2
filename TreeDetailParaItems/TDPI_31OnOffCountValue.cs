/*
 * Reads a four-byte ON/OFF counter for one slot over serial or TCP and shows it in Text, and its
 * save paths send zero bytes instead of any typed value. The base class drives the _update* and
 * _save* callbacks with a running success flag. Slot-mode callbacks run their command only when
 * the flag is true, Master and MSlave modes always fail, and SlotMasterTCP passes the flag on
 * untouched. No input check precedes a save because TextValue is not sent.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;

#endregion

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_31OnOffCountValue : TreeDetailParaItem
    {
        #region CollectionName

        public override string Collection_Name
        {
            get
            {
                return "Ch31:ON/OFF Counter Value";
            }
        }

        #endregion CollectionName

        #region Call back update function

        /// <summary>
        /// Master mode always reports false and ignores the incoming flag.
        /// </summary>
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
        /// Slot-master mode has no TCP read, so the flag is returned as given and Text is left
        /// alone.
        /// </summary>
        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret)
            {
                // **  __func__  ** : not support TCP updating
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
        #endregion Call back update function

        #region Call back save function

        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        protected override bool _saveMSlave(bool ret)
        {
            return false;
        }

        /// <summary>
        /// No range check comes before this save, because the value written does not come from
        /// TextValue.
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
                // **  __func__  ** : not support TCP saving.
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

        #endregion Call back save function


        #region Call back update function

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }
        #endregion Call back update function

        #region Real action update function

        /// <summary>
        /// Sends Cmd2_80 with the channel content, the slot index and 31, then joins reply items 1
        /// to 4 into one big-endian int. Item 0 is not part of the number.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_80 cmd = new Quabelix.AddCommand.Cmd2_80();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 31;
            ret = cmd._DoCmd(ret, new List<object>() { ch, sl, cnt }, outobj);
            if (ret)
            {
                
                Text = "";
                // Fewer than five items cannot hold four value bytes, so "--" is shown.
                if (outobj.Count < 5)
                {
                    Text = "--";
                }
                else
                {
                    // Example: items 0x00, 0x01, 0x00, 0x02 give 65536 + 2 = 65538. A first value
                    // byte of 0x80 or more yields a negative number because the sum is a signed
                    // int. Each item must be a boxed byte for the casts to succeed.
                    int cvt_num = (
                        ((int)(byte)outobj[1] << 24) +
                        ((int)(byte)outobj[2] << 16) +
                        ((int)(byte)outobj[3] << 8) +
                        ((int)(byte)outobj[4])
                        );
                    Text = cvt_num.ToString();
                }
            }
            else
            {
                // A command failure leaves Text empty rather than "--".
                Text = "";
            }

            return ret;
        }

        # endregion Real action update function

        #region Real action update via TCP function

         /// <summary>
         /// TcpPara09_R_4byte receives channel and SlotIndex + 1 as a byte pair, and the reply
         /// holds the value in items 0 to 3.
         /// </summary>
         private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara09_R_4byte cmd = new Quabelix.TCPParameterComand.TcpPara09_R_4byte();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 31;
            byte adr = 0;
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sl + 1) }, (byte)cnt, (byte)adr }, outobj);
            if (ret)
            {
                // A reply shorter than four items leaves Text empty, and the command result is
                // still returned.
                if (outobj.Count >= 4)
                {
                    int cvt_num = ((((int)(byte)outobj[0]) << 24) + 
                                   (((int)(byte)outobj[1])<<16) +
                                   (((int)(byte)outobj[2])<<8) + 
                                   ((int)(byte)outobj[3]));
                    Text = cvt_num.ToString();
                }
            }
            return ret;
        }
        # endregion Real action update via TCP function

        #region Real action save function

         /// <summary>
         /// Cmd2_76 receives channel, slot, 31 and then four zero bytes, so the stored counter is
         /// written as zero whatever the user typed.
         /// </summary>
         private bool _dosaveslot()
        {
            Quabelix.AddCommand.Cmd2_76 cmd = new Quabelix.AddCommand.Cmd2_76();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 31;
            ret = cmd._DoCmd(ret, new List<object>() { ch, sl, cnt, (byte)0, (byte)0, (byte)0, (byte)0}, outobj);
            if (ret)
            {
                Text = "";
                // Any reply item counts as success and clears TextValue, while an empty reply
                // keeps it. Text is emptied either way.
                if (outobj.Count < 1)
                {
                    // error
                    TextValue = TextValue;

                }
                else
                {
                    TextValue = "";
                }
            }
            else
            {
                // fail to save
                TextValue = TextValue;
            }

            return ret;
        }
        # endregion Real action save function

        #region Real action save via TCP function
         /// <summary>
         /// TextValue is cleared before the command runs, so it stays empty after this call even
         /// when the write fails.
         /// </summary>
         private bool _dosaveslottcp()
        {
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara0A_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0A_W_1byte();
            bool ret = true;
            List<Object> outobj = new List<Object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int cnt = 31;
            byte adr = 0;
            // TcpPara0A_W_1byte gets one zero byte as its value after the address, 31 and adr.
            ret = cmd._DoCmd(ret, new List<object>() { new byte[] { (byte)ch, (byte)(sl + 1) }, (byte)cnt, (byte)adr, (byte)0 }, outobj);
            if (ret)
            {

                // On this TCP save, an empty reply means success and clears Text, while any
                // returned item leaves Text as it was.
                if (outobj.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    // fail to save
                    Text = Text;
                }
            }
            else
            {
                // fail to save
                Text = Text;
            }
            return ret;
        }

        # endregion Real action save via TCP function

        #region Do after update

        /// <summary>
        /// Always returns true and does no extra work after an update.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }

        #endregion Do after update
    }
}
