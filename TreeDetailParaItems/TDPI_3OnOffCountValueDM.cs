/*
 * Shows a 32-bit ON/OFF counter for one slot and lets a save set it back to zero. The master and
 * slave slot read overrides both call _doupdateslot, which sends Cmd2_80 and joins four reply
 * bytes into an unsigned value for Text. The master and slave slot save overrides both call
 * _dosaveslot, which always sends Cmd2_76 with four zero bytes. No user input is read or checked
 * on that path.
 */
using Quabelix.AddCommand;
using Quabelix.Props;
using System;
using System.Collections.Generic;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_3OnOffCountValueDM : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch3:ON/OFF Counter Value "; }
        }

        protected override bool _updateMaster(bool ret)
        {
            // Non-slot master reads are not handled by this item; the result is always false.
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            // The device is queried only while the incoming flag is still true.
            if (ret)
            {
                ret = _doupdateslot();
            }

            return ret;
        }

        protected override bool _updateMSlave(bool ret)
        {
            // Non-slot slave reads are not handled either and always give false.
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
        //---------------------------------------------
        protected override bool _saveMaster(bool ret)
        {
            // Non-slot master saves are refused with false.
            return false;
        }


        protected override bool _saveMSlave(bool ret)
        {
            // Non-slot slave saves are refused the same way.
            return false;
        }

        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret)
            {
                // No _checkinput step is needed, because the value written is fixed at zero rather
                // than taken from TextValue.
                ret = _dosaveslot();
            }

            return ret;
        }

        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                // The slave slot save sends the same zeroing command as the master slot save.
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
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret)
            {
                // The slave slot read uses the same Cmd2_80 query as the master slot read.
                ret = _doupdateslot();
            }

            return ret;
        }

        /// <summary>
        /// Reads the counter into Text and clears TextValue. It returns the command's result, even
        /// when the reply is too short to show a value.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Cmd2_80 mCmd2_80 = new Cmd2_80();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x0B;//cq key; work around
            ret = mCmd2_80._DoCmd(ret, new List<Object>(new Object[] { cha, slot, feature }), outputs);
            if (ret)
            {
                Text = "";
                // The count takes reply items 1 through 4, so fewer than five items shows "--".
                if (outputs.Count < 5)
                {
                    Text = "--";
                }
                else
                {
                    // Each byte is cast to UInt32 before shifting, so a top byte of 0x80 or more
                    // cannot make the value negative. For example, 0x00, 0x01, 0x86 and 0xA0 give
                    // 100000.
                    UInt32 retV = ((UInt32)(byte)outputs[1] << 24) + ((UInt32)(byte)outputs[2] << 16) + ((UInt32)(byte)outputs[3] << 8) + (byte)outputs[4];
                    Text = retV.ToString();
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--".
                Text = "";
            }
            return ret;
        }

        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            TcpPara09_R_4byte mTcpPara09_R_4byte = new TcpPara09_R_4byte();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x0B;//cq key; work around
            byte type = 0x00;
            ret = mTcpPara09_R_4byte._DoCmd(ret, new List<Object>(new Object[] { new byte[] { (byte)cha, (byte)(slot + 1) }, (byte)feature, type }), outputs);
            if (ret)
            {
                if (outputs.Count >= 4) //4byte
                {
                    UInt32 retV = ((UInt32)(byte)outputs[0] << 24) + ((UInt32)(byte)outputs[1] << 16) + ((UInt32)(byte)outputs[2] << 8) + (byte)outputs[3];
                    Text = retV.ToString();
                }
            }

            return ret;
        }
        //---------------------------

        private bool _dosaveslot()
        {
            Cmd2_76 mCmd2_76 = new Cmd2_76();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x0B;//cq key; work around
            ret = mCmd2_76._DoCmd(ret,
                new List<Object>(new Object[] { cha, slot, feature, (byte)0, (byte)0, (byte)0, (byte)0}), outputs);
            if (ret)
            {
                Text = "";
                // Any reply item clears TextValue. An empty reply keeps it, yet the method still
                // returns true.
                if (outputs.Count >= 1)
                {
                    TextValue = ""; //cur
                }
                else
                {
                    TextValue = TextValue; //cur
                }
            }
            else
            {
                // If the command fails, TextValue is kept and false is returned.
                TextValue = TextValue; //cur
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            TextValue = "";
            TcpPara0A_W_1byte mTcpPara0A_W_1byte = new TcpPara0A_W_1byte();
            bool ret = true;
            List<Object> outputs = new List<Object>();
            int cha = (int)TDIInfo_List.Channel.Content; //channel
            int slot = (int)TDIInfo_List.SlotIndex.Content;
            int feature = 0x0B;//cq key; work around
            byte type = 0x00;
            ret = mTcpPara0A_W_1byte._DoCmd(ret,
                new List<Object>(new Object[] { new byte[] { (byte)cha, (byte)(slot + 1) }, (byte)feature, type, (byte)0 }), outputs);
            if (ret)
            {
                if (outputs.Count == 0)
                {
                    Text = ""; //cur
                }
                else
                {
                    Text = Text; //cur
                }
            }
            else
            {
                Text = Text; //cur
            }
            return ret;
        }


        protected override bool _doAfterUpdate()
        {
            // Nothing extra runs after an update for this item; it always reports success.
            bool ret = true;
            return ret;
        }

    }
}
