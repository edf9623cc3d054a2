/*
 * Reads and writes a four-way choice for a slot: "Direct", "Swap 16 bit", "Swap 32 bit" or "Swap
 * All", stored as its list index 0 to 3. The slot-Master and slot-MSlave hooks read with Cmd2_72
 * and write with Cmd2_72 followed by Cmd2_71, all with parameter type 0x00. The slot-MSlave TCP
 * hooks use TcpPara00_R and TcpPara00_W with sub-indices 0, 0. The slot-Master TCP hooks return
 * ret unchanged and the Master and MSlave hooks return false. Updates show the current label with
 * Item_Selected left at -1, and saves write the chosen index.
 */
using System;
using System.Collections.Generic;

using Quabelix.NoWire;
using Quabelix.AddCommand;
using Quabelix.TCPParameterComand;
namespace Quabelix.TreeDetailParaItems
{
    public class TDPI_PdByteSwap : TreeDetailParaItem
    {
        public override String Collection_Name
        {
            get
            {
                return "Pd Byte Swap";
            }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The serial read runs only when ret is true; a false ret is returned untouched.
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

        /// <summary>
        /// Master and MSlave slots share _dosaveslot and so receive the same write.
        /// </summary>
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
        /// The four labels are rebuilt and Text and the selection reset before the read, so a
        /// failed read leaves Text empty.
        /// </summary>
        private bool _doupdateslot()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Direct");
            Itemm.Add("Swap 16 bit");
            Itemm.Add("Swap 32 bit");
            Itemm.Add("Swap All");
            Item_Selected = -1;

            Cmd2_72 cmd2_72 = new Cmd2_72();
            bool cret = true;
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            int cmdclass = 0;
            byte pajamatype = 0x00;
            List<object> rdata = new List<object>();

            // Channel and SlotIndex go out unchanged, with class 0 and type 0x00.
            cret = cmd2_72._DoCmd(cret, new List<object> { mat, slot, cmdclass, pajamatype }, rdata);
            if (cret)
            {
                // Three elements are required although only the second is read here; the save path
                // also uses the third.
                if (rdata.Count >= 3)
                {
                    // A byte above 3 has no entry and shows "--".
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
        /// The TCP read uses address {channel, SlotIndex + 1}, so SlotIndex 3 goes out as slot byte
        /// 4.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Direct");
            Itemm.Add("Swap 16 bit");
            Itemm.Add("Swap 32 bit");
            Itemm.Add("Swap All");
            Item_Selected = -1;
            TcpPara00_R tcpmd = new TcpPara00_R() ;
            bool m_Result = true;
            List<object> liRc = new List<object>() ;
             int mat = (int)(TDIInfo_List.Channel.Content) ;
             int slot = (int)(TDIInfo_List.SlotIndex.Content);
             byte sub0 = 0;
            byte sub1 = 0x00;
            // The Parameter Enable/Disable item sends the same command class with sub0 0xFE; here
            // sub0 is 0.
            m_Result = tcpmd._DoCmd(m_Result, new List<object>{new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1}, liRc);
      
            if (m_Result)
            {
                if (liRc.Count >= 1)
                {

                    byte param = (byte)liRc[0];
                    // Valid replies are 0 through 3; any other byte shows "--".
                    Text = param < Itemm.Count ? Itemm[param] : "--";

                    Item_Selected = -1;
               }
             }
            return m_Result;
        }

        /// <summary>
        /// The write is built from the selection plus a fresh read of the same parameter.
        /// </summary>
        private bool _dosaveslot()
        {
            Cmd2_72 cmd2_72 = new Cmd2_72();
            Cmd2_71 cmd2_71 = new Cmd2_71();
            bool cret = true;
            List<object> rdata = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
            int cmdclass = 0;
            byte pajamatype = 0x00;

            if (Item_Selected < 0)
            {
                return false;
            }
            // A selection of -1 is refused above.
            byte index = (byte)(Item_Selected);

            // The read must come first because its third element becomes totalnum. For example, a
            // reply {x, 0, 4} with "Swap 32 bit" selected gives confignum 2 and totalnum 4.
            cret = cmd2_72._DoCmd(cret, new List<Object> { mat, slot, cmdclass, pajamatype }, rdata);
            if (cret)
            {
                if (rdata.Count >= 3)
                {

                    byte confignum = index;

                    byte totalnum = (byte)rdata[2];

                    List<object> liRc = new List<object>();
                    liRc.Clear();

                    cret = cmd2_71._DoCmd(cret, new List<Object> { mat, slot, cmdclass, confignum, totalnum, pajamatype }, liRc);
                    if (cret)
                    {
                        // At least one reply element counts as success and clears the display and
                        // selection; an empty reply leaves them unchanged.
                        if (liRc.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                        else
                        {

                        }
                    }

                }
                else
                {
                    // A short or failed read shows "--" but keeps the choice, so the save can be
                    // tried again.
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
            TcpPara00_W tcpmd = new TcpPara00_W();
            bool m_Result = true;
            List<object> liRc = new List<object>();
            int mat = (int)(TDIInfo_List.Channel.Content);
            int slot = (int)(TDIInfo_List.SlotIndex.Content);
             byte sub0 = 0;
            byte sub1 = 0x00;
            // No traffic is sent without a choice; a chosen index from the list, 0 to 3, goes out
            // as one byte.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte Index = (byte)(Item_Selected);
            m_Result = tcpmd._DoCmd(m_Result, new List<object>{new byte[] { (byte)mat, (byte)(slot + 1) }, sub0, sub1,Index}, liRc);
            if (m_Result)
            {
                           // An empty reply signals success here and clears Text and the
                           // selection.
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
