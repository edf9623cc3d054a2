/*
 * Reads one slot's AR/ITV active mode over TCP and shows it as text. Of the update overrides, only
 * the slot MSlave TCP one does any work. Every other update override returns false, and every save
 * override except the slot MSlave TCP one returns false. The update rebuilds the two-entry choice
 * list, issues a one-byte read addressed by channel and slot, and maps the returned byte onto that
 * list.
 */
using System.Collections.Generic;
using Quabelix;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;

namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// AR/ITV Active Mode            0-AR;1-ITV
    /// </summary>
    public class TDPI_ARITVActiveMode : Quabelix.TreeDetailParaItems.TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get
            {
                return "AR/ITV Active Mode";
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
        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }
        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _updateMSlaveTCP(bool ret)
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
        protected override bool _saveMasterTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveMSlaveTCP(bool ret)
        {
            return false;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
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
        /// Resets Text and the selection first, so a reply with no bytes leaves Text empty while
        /// the method still returns true.
        /// </summary>
        private bool _doupdateslottcp()
        {
            this.Text = "";
            // The list order is the code order. The byte read back is used directly as the index,
            // so 0 shows "AR" and 1 shows "ITV".
            Itemm = new List<string>();
            Itemm.Add("AR");//0
            Itemm.Add("ITV");//1
            this.Item_Selected = -1;
            
            TcpPara0F_R_1byte cmder = new TcpPara0F_R_1byte();
            bool ret = true;
            List<object> outpara = new List<object>();
            // Channel and slot come from the item's TDIInfo_List and are narrowed to single bytes
            // below, so values above 255 wrap.
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotno = (int)TDIInfo_List.SlotIndex.Content;
            byte byte1 = 0xfe;
            byte byte2 = 0;
            // The address array carries the slot index plus one, so slot index 0 is sent as 1. The
            // bytes 0xfe and 0 follow as the next two parameters.
            ret = cmder._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)(slotno+1)}, byte1, byte2 }, outpara);
            if (ret)
            {
                if (outpara.Count >= 1)
                {
                    byte activemode;
                    activemode = (byte)outpara[0];
                    // Any other byte, for example 2, is treated as a bad reply: Text becomes "--"
                    // and the method returns false even though the command itself succeeded.
                    if (activemode == (byte)0 || activemode == (byte)1)
                    {
                        this.Text = Itemm[(int)activemode];
                        this.Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        this.Text = "--";
                        this.Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        private bool _dosaveslottcp()
        {
            bool ret = true;

            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }


    }
}
