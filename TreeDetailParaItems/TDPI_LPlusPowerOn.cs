/*
 * Reads and writes the two-choice "Power ON"/"Power OFF" setting for a slot over two paths. The
 * slot-Master and slot-MSlave hooks use Cmd2_72 to read and Cmd2_71 to write. The slot-MSlave TCP
 * hooks use TcpPara01_R and TcpPara01_W. The slot-Master TCP hooks return ret unchanged without
 * contacting the device, and the Master and MSlave hooks return false. Updates show the current
 * label in Text with Item_Selected left at -1, while saves take Item_Selected as the value to
 * write; the Cmd2_71 save first reads again, because the write needs the third element of that
 * read's reply.
 */
using System;
using System.Collections.Generic;

using Quabelix.NoWire;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_LPlusPowerOn : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "L+ Power On";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The serial read runs only when ret is true; otherwise false is passed through.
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

        /// <summary>
        /// Both slot save hooks share _dosaveslot, so Master and MSlave slots get the same Cmd2_71
        /// request.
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
        /// The two labels are rebuilt and Text and the selection cleared before reading, so a
        /// failed read or a reply shorter than three elements leaves Text empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Power ON");
            Itemm.Add("Power OFF");
            Item_Selected = -1;

            Cmd2_72 cmd2_72 = new Cmd2_72();
            bool cret = true;
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            int cmdclass = 0;
            byte pajamatype = 0x01;
            List<object> rdata = new List<object>();

            // Cmd2_72 receives channel, SlotIndex as is, class 0 and type 0x01 as plain values;
            // unlike the TCP path, the slot is not incremented.
            cret = cmd2_72._DoCmd(cret, new List<object> { mat, slot, cmdclass, pajamatype }, rdata);
            if (cret)
            {
                // At least three elements are required even though only the second is used here,
                // which matches the save path that also needs the third.
                if (rdata.Count >= 3)
                {
                    // Only 0 and 1 are valid here; any other byte shows "--".
                    int Index = (byte)rdata[1];

                    Text = Index < Itemm.Count ? Itemm[Index] : "--";
                    Item_Selected = -1;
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
        /// The display rules match _doupdateslot, but this goes through TcpPara01_R with address
        /// {channel, SlotIndex + 1} and sub-indices 0, 0. A reply byte of 2 or more shows "--"
        /// while the returned result stays true.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Power ON");
            Itemm.Add("Power OFF");
            Item_Selected = -1;
            TcpPara01_R tcpmd = new TcpPara01_R() ;
            bool m_Result = true;
            List<object> liRc = new List<object>() ;
             int mat = (int)(TDIInfo_List.Channel.Content) ;
             int slot = (int)(TDIInfo_List.SlotIndex.Content);
             byte sub0 = 0;
            byte sub1 = 0x00;
            m_Result = tcpmd._DoCmd(m_Result, new List<object>{new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1}, liRc);
      
            if (m_Result)
            {
                if (liRc.Count >= 1)
                {

                    byte param = (byte)liRc[0];
                    Text = param < Itemm.Count ? Itemm[param] : "--";

                    Item_Selected = -1;
               }
             }
            return m_Result;
        }

        private bool _dosaveslot()
        {
            Cmd2_72 cmd2_72 = new Cmd2_72();
            Cmd2_71 cmd2_71 = new Cmd2_71();
            bool cret = true;
            List<object> rdata = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            int cmdclass = 0;
            byte pajamatype = 0x01;

            // This check runs before any command, so a missing selection sends nothing.
            if (Item_Selected < 0)
            {
                return false;
            }
            // Item_Selected is -1 when nothing is chosen; that is refused above.
            byte index = (byte)(Item_Selected);

            // The read comes first because its third reply element becomes totalnum for the write.
            // For example, a reply {x, 1, 5} with "Power OFF" chosen writes confignum 1 and
            // totalnum 5.
            cret = cmd2_72._DoCmd(cret, new List<Object> { mat, slot, cmdclass, pajamatype }, rdata);
            if (cret)
            {
                if (rdata.Count >= 3)
                {

                    byte confignum = index;

                    byte totalnum = (byte)rdata[2];

                    List<object> liRc = new List<object>();
                    liRc.Clear();
                    // The write repeats the read's channel, slot, class and type, adding the
                    // chosen index and the byte taken from the read.
                    cret = cmd2_71._DoCmd(cret, new List<Object> { mat, slot, cmdclass, confignum, totalnum, pajamatype }, liRc);
                    if (cret)
                    {
                        // At least one reply element counts as success; the display and selection
                        // are then cleared so the next update shows the device's value. An empty
                        // reply leaves both as they were.
                        if (liRc.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }

                }
                else
                {
                    // A short or failed read shows "--" but keeps the user's choice, so the save
                    // can be tried again.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }

            return cret;
        }

        private bool _dosaveslottcp()
        {
            TcpPara01_W tcpmd = new TcpPara01_W();
            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
             byte sub0 = 0;
            byte sub1 = 0x00;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte Index = (byte)(Item_Selected);
            // The selected index is sent as one byte after sub-indices 0, 0.
            m_Result = tcpmd._DoCmd(m_Result, new List<object>{new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1,Index}, liRc);
            if (m_Result)
            {
                           // Unlike the Cmd2_71 path, here an empty reply signals success and
                           // clears Text and the selection.
                           if (liRc.Count == 0)
                             {
                                 Text = "";
                                 Item_Selected = -1;
                             }
                           else
                           {
                                 Item_Selected = Item_Selected;
                           }
           }

           return m_Result;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
