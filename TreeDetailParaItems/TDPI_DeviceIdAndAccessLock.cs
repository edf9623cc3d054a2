/*
 * Tree detail entries that read and write single device parameters for the selected channel and
 * slot, either over a direct command link or over TCP. Each class overrides the base item's update
 * and save hooks; a hook that does work runs only when the incoming result is true and passes its
 * own result on, while hooks for modes an item does not serve return false. The private helpers
 * take the channel and slot from TDIInfo_List, build one or more command objects, and either
 * decode the reply list into Text or encode TextValue or Item_Selected into request bytes. The
 * direct link sends the zero-based slot index and every TCP path sends slot + 1 inside a two-byte
 * address array. The two lock items read their register before writing so one byte of it is
 * carried into the write, and the ID items build 32-bit values from big-endian reply bytes.
 */
using System;
using System.Collections.Generic;
using Quabelix.AddCommand;

namespace Quabelix.TreeDetailParaItems
{
    /// ==============================================
    public class TDPI_9OnOffCountValueRDX : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Ch9:ON/OFF Counter Value"; } 
        }

        /// <summary>
        /// Master and M-slave modes are not served by this item, so this hook returns false
        /// whatever result came in, which marks that path as failed.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        /// <summary>
        /// The slot master and slot M-slave direct-link reads share _doupdateslot, so both decode
        /// the reply and fill Text in the same way.
        /// </summary>
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        /// <summary>
        /// Only the slot M-slave hook reaches the TCP read, which addresses the slot as one-based
        /// inside the address array.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _doupdateslottcp(); }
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
        /// No input check runs before this save, and none is needed for the bytes sent: the write
        /// carries four fixed zero bytes and does not read TextValue.
        /// </summary>
        protected override bool _saveSlotMaster(bool ret)
        {
            if (ret) { ret = _dosaveslot(); }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret) { ret = _dosaveslot(); }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        /// <summary>
        /// The TCP save needs no read first; its helper clears TextValue before sending and then
        /// sends function 9 with a zero data byte.
        /// </summary>
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _dosaveslottcp(); }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        //---模块函数
        private bool _doupdateslot()
        {
            // Both fields are blanked before the command, so a failed or short reply cannot leave
            // a value from an earlier read of this or another slot on screen.
            Text = "";
            TextValue = "";
            // Cmd2_80 is given the channel, the zero-based slot and function 9, and the reply
            // elements come back in cList for decoding.
            Cmd2_80 cmd = new Cmd2_80();
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int idfunction = 9;

            // The first argument is the running result; bRet is reassigned from the return value,
            // and that value alone decides which branch below fills Text.
            bRet = cmd._DoCmd(bRet, new List<object> { ch, sl, idfunction }, cList);
            if (bRet)
            {
                Text = "";
                // Fewer than five reply elements means the command succeeded but carried no value,
                // so "--" is shown instead of a blank.
                if (cList.Count >= 5)
                {
                    // Direct-link reply carries the 4-byte value in elements 1..4, most
                    // significant byte first, so element 0 is skipped. Example: bytes 00 00 01 2C
                    // give 300. If element 1 is 0x80 or higher the shift overflows into the sign
                    // bit and the text shows a negative number.
                    int val =((byte)cList[1] << 24) + ((byte)cList[2] << 16) + ((byte)cList[3] << 8) + (byte)cList[4];
                    Text = val.ToString();
                }
                else
                {
                    Text = "--";
                }
            }
            else
            {
                // A failed command leaves Text empty rather than "--", so the display tells a
                // failed read apart from a successful reply that was too short.
                Text = "";
            }
            return bRet;
        }


        /// <summary>
        /// TCP form of the counter read; function 9 goes in the function byte with a zero parameter
        /// byte.
        /// </summary>
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara03_R_4byte cmd = new Quabelix.TCPParameterComand.TcpPara03_R_4byte(); ;
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int idfunction = 9;

            byte pc = 0;

            // The TCP address pairs the channel with a one-based slot, hence sl + 1; the
            // direct-link commands take the zero-based slot index unchanged.
            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, (byte)idfunction, pc }, cList);
            if (bRet)
            {
                if (cList.Count >= 4)
                {
                    // Unlike the direct link, the TCP reply starts the value at element 0,
                    // big-endian. Example: 00 00 00 0A gives 10. A reply shorter than four
                    // elements leaves Text empty while still returning success.
                    int val = ((byte)cList[0] << 24) + ((byte)cList[1] << 16) + ((byte)cList[2] << 8) + (byte)cList[3];
                    Text = val.ToString();
                }
            }
            return bRet;
        }
        private bool _dosaveslot()
        {
            // Cmd2_76 is given the channel, the zero-based slot and function 9, followed by the
            // four data bytes of the write.
            Cmd2_76 cmd = new Cmd2_76();
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int idfunction = 9;
            // Writing four zero bytes to function 9 is what this item sends as its save; nothing
            // typed by the user is sent.
            bRet = cmd._DoCmd(bRet, new List<object> { ch, sl, idfunction, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 }, cList);
            if (bRet)
            {
                // On success the old counter text is removed, so nothing is shown until the next
                // read fills Text in again.
                Text = "";
                // On success with any reply element the pending input is cleared; with an empty
                // reply or on failure TextValue keeps what was typed.
                if (cList.Count >= 1)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }

            return bRet;
        }
        /// <summary>
        /// TCP save of the counter: sends function 9 with a zero data byte. TextValue is cleared
        /// before the command, so it is cleared even when the command fails.
        /// </summary>
        private bool _dosaveslottcp()
        {
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara04_W cmd = new Quabelix.TCPParameterComand.TcpPara04_W(); ;
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int idfunction = 9;
            byte pc = 00;


            // The TCP request carries the address array, the function byte, pc and then a single
            // zero data byte, unlike the four zero bytes of the direct-link write.
            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, (byte)idfunction, pc, (byte)0x00 }, cList);
            if (bRet)
            {
                // For TCP writes an empty reply list is the success case, the reverse of the
                // direct-link save above, which clears input only when a reply element exists.
                if (cList.Count == 0)
                {
                    Text = "";
                }
                else
                {
                    Text = Text;
                }

            }
            else
            {
                // On a failed write the displayed counter stays as it was, while TextValue has
                // already been cleared at the top of the method.
                Text = Text;
            }

            return bRet;
        }
        //---模块函数
        protected override bool _doAfterUpdate()
        {
            // No work follows an update here, so true is returned without touching Text, TextValue
            // or the selection.
            bool bRet = true;
            return bRet;
        }
    }



    /// ==============================================
    public class TDPI_AccumulatedFlowReset : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Accumulated Flow Reset"; }
        }

        /// <summary>
        /// Of the hooks overridden in this class, only the slot M-slave TCP update and save do any
        /// work; every other mode returns false, so the reset is reachable only over TCP on a slot
        /// M-slave.
        /// </summary>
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
        /// <summary>
        /// The update hook reads nothing from the device; it only resets the display and the
        /// selection before a possible save.
        /// </summary>
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _doupdateremotetcp(); }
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
            if (ret) { ret = _dosaveremotetcp(); }
            return ret;
        }
        //---模块函数
        private bool _doupdateremotetcp()
        {
            Text = "";

            // Setting -1 removes any selection left over from an earlier showing of this item.
            Item_Selected = -1;
            
            bool bRet = true;

            return bRet;
        }
        /// <summary>
        /// Issues the reset as a single write with fixed parameter bytes 0xFE, 0x00 and 190. Any
        /// selection the user made is not part of the command.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            // TcpPara0E_W_1byte receives the address array, two parameter bytes and one value
            // byte; the reply elements come back in cList.
            Quabelix.TCPParameterComand.TcpPara0E_W_1byte cmd = new Quabelix.TCPParameterComand.TcpPara0E_W_1byte(); 
            bool bRet = true;
            List<object> cList = new List<object>();

            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte pr1 = (byte)0xFE;
            byte pr2 = (byte)0x00;
            
            byte pc = (byte)190;

            // The slot goes into the address array as one-based, as on every TCP path in this
            // file.
            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pr1, pr2, pc }, cList);
            if (bRet)
            {
                // An empty reply list is taken as success and clears the selection; a non-empty
                // reply leaves it as it was.
                if (cList.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;

                }
                else
                {
                    Item_Selected = Item_Selected;
                }

            }

            // When the command fails, false is returned and neither Text nor Item_Selected is
            // changed.
            return bRet;
        }
        //---模块函数
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;

            return bRet;
        }
    }


    /// ==============================================
    public class TDPI_DeviceAccessLockForITV : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Device Access Lock For ITV"; }
        }

        /// <summary>
        /// Only the slot M-slave TCP update and save do work in this item; the lock is read and
        /// written solely through the 12 register commands.
        /// </summary>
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
            if (ret) { ret = _doupdateslottcp(); }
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
            if (ret) { ret = _dosaveslottcp(); }
            return ret;
        }
        //---模块函数
        private bool _doupdateslottcp()
        {
            Text = "";
            // The option list is rebuilt on every read, and its order matters: the save maps
            // Item_Selected 0 and 1 to the lock values 0 and 0x08 that this read decodes into the
            // first and second entries.
            Itemm = new List<string>();
            Itemm.Add("Key lock release, DS unlock");
            Itemm.Add("Key lock, DS unlock");

            // The read shows the device state only in Text and never preselects an option, so
            // Item_Selected afterwards holds only what the user picks.
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara12_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara12_R_2byte();

            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            // pc 254 and pr 0 are the same fixed bytes that the save uses for its read and its
            // write, so all three requests address the same register.
            byte pc = 254;
            byte pr = 0;

            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr }, cList);
            if (bRet)
            {
                // The lock state is taken from element 1 of the two-byte reply; element 0 is kept
                // by the save and written back unchanged.
                if (cList.Count >= 2)
                {
                    byte dat1 = (byte)cList[1];
                    if (dat1 == 0)
                    {
                        // Example: a reply of [x, 0] shows the first option and [x, 8] the second;
                        // element 0 has no effect on what is displayed.
                        Text = Itemm[0];
                        Item_Selected = -1;
                    }
                    else if (dat1 == 8)
                    {
                        Text = Itemm[1];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // An unknown lock value turns a successful transfer into a failure so the
                        // caller does not accept "--" as a valid state.
                        bRet = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }


            return bRet;
        }
        /// <summary>
        /// Read-modify-write: the register is read first so that its element 0 can be written back
        /// as is, with only the lock byte changed. Skipping the read would overwrite that byte.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara12_W_2byte cmd1 = new Quabelix.TCPParameterComand.TcpPara12_W_2byte();
            Quabelix.TCPParameterComand.TcpPara12_R_2byte cmd2 = new Quabelix.TCPParameterComand.TcpPara12_R_2byte();
      
            bool bRet = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte pc = 254;
            byte pr1 = 0;
            // Item_Selected is -1 after every read; cast to byte that is 255, which matches
            // neither branch, so val1 stays 0 and the write sends "Key lock release" unless the
            // user picked an option.
            byte val = (byte)Item_Selected;
            byte val1 = (byte)0;

            // Example: Item_Selected 1 sends 0x08, which the next read shows as the second option;
            // 0 sends 0, which reads back as the first.
            if (val == 0) { val1 = (byte)0; }
            else if (val == 1) { val1 = (byte)0x08; }

            List<object> cList = new List<object>();

            cList.Clear();
            bRet = cmd2._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr1 }, cList);
            if (bRet)//读取SS寄存器
            {
                // If the read returns fewer than two elements no write is sent, yet the method
                // still returns the read's success.
                if (cList.Count >= 2)
                {
                    byte temp = (byte)cList[0];
                    List<object> pList = new List<object>();
                    pList.Clear();
                    // The data bytes follow the read reply's layout: the carried-over element 0
                    // first, then the new lock byte in the position the read decodes as the state.
                    bRet = cmd1._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr1, temp, val1 }, pList);
                    if (bRet)
                    {
                        // An empty reply marks a successful write, as with the other TCP writes
                        // here; Text and the selection are cleared, so the new state appears only
                        // after the next read.
                        if (pList.Count == 0)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                        else
                        {
                            Item_Selected = Item_Selected;
                        }

                    }
                }
            }
            // Returns the write's result when a write was sent; otherwise it returns the result of
            // the read.
            return bRet;
        }
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;


            return bRet;
        }
    }

    /// <summary>
    /// Same read-modify-write lock handling as the ITV item, using the 0D register commands instead
    /// of 12.
    /// </summary>
    public class TDPI_DeviceAccessLockForPF3A : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Device Access Lock For PF3A"; }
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
            if (ret) { ret = _doupdateslottcp(); }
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
            if (ret) { ret = _dosaveslottcp(); }
            return ret;
        }
        //---模块函数
        private bool _doupdateslottcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Key lock release, DS unlock");
            Itemm.Add("Key lock, DS unlock");

            Item_Selected = -1;

            // Reads from the 0D register with the same fixed pc 254 and pr 0 that the save below
            // uses.
            Quabelix.TCPParameterComand.TcpPara0D_R_2byte cmd = new Quabelix.TCPParameterComand.TcpPara0D_R_2byte();

            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte pc = 254;
            byte pr = 0;

            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr }, cList);
            if (bRet)
            {
                if (cList.Count >= 2)
                {
                    // Decoding matches the ITV read: element 1 equal to 0 or 8 selects the option
                    // text, and any other value fails the read.
                    byte dat1 = (byte)cList[1];
                    if (dat1 == 0)
                    {
                        Text = Itemm[0];
                        Item_Selected = -1;
                    }
                    else if (dat1 == 8)
                    {
                        Text = Itemm[1];
                        Item_Selected = -1;
                    }
                    else
                    {
                        // Forcing false keeps a transfer that returned an unrecognised lock byte
                        // from counting as a successful read.
                        bRet = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }


            return bRet;
        }
        /// <summary>
        /// See the ITV save: element 0 is preserved from the read, and an unchanged selection of -1
        /// writes the unlock value 0.
        /// </summary>
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara0D_W_2byte cmd1 = new Quabelix.TCPParameterComand.TcpPara0D_W_2byte();
            Quabelix.TCPParameterComand.TcpPara0D_R_2byte cmd2 = new Quabelix.TCPParameterComand.TcpPara0D_R_2byte();

            bool bRet = true;

            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte pc = 254;
            byte pr1 = 0;
            // Same mapping as the ITV save: Item_Selected 1 becomes 0x08, while 0 and any other
            // value, including -1 cast to 255, become 0.
            byte val = (byte)Item_Selected;
            byte val1 = (byte)0;

            if (val == 0) { val1 = (byte)0; }
            else if (val == 1) { val1 = (byte)0x08; }

            List<object> cList = new List<object>();

            cList.Clear();
            // The read must succeed and return at least two elements before anything is written;
            // in every other case no write command is sent.
            bRet = cmd2._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr1 }, cList);
            if (bRet)//读取SS寄存器
            {
                if (cList.Count >= 2)
                {
                    byte temp = (byte)cList[0];
                    List<object> pList = new List<object>();
                    pList.Clear();
                    bRet = cmd1._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr1, temp, val1 }, pList);
                    if (bRet)
                    {
                        if (pList.Count == 0)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                        else
                        {
                            Item_Selected = Item_Selected;
                        }

                    }
                }
            }
            return bRet;
        }
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;


            return bRet;
        }
    }


    /// ==============================================
    public class TDPI_DeviceIdStatus : TreeDetailParaItem
    {
        public override string Collection_Name
        {
            get { return "Device ID"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _doupdateslottcp(); }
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
            if (ret) { ret = _dosaveslot(); }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                if (ret) { ret = _dosaveslottcp(); }
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        //---模块函数
        private bool _doupdateslot()
        {
            // Both fields start empty, so a failed or short reply on either branch leaves the ID
            // blank.
            Text = "";
            TextValue = "";

            // All three command objects are created up front, but a single read uses either cmd
            // alone or the 89 and 90 pair, depending on the device flags.
            Quabelix.AddCommand.Cmd2_70 cmd = new Quabelix.AddCommand.Cmd2_70();
            Quabelix.AddCommand.Cmd2_89 cmd_89 = new Quabelix.AddCommand.Cmd2_89();
            Quabelix.AddCommand.Cmd2_90 cmd_90 = new Quabelix.AddCommand.Cmd2_90();
            bool bRet = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int idfunction = 0;

            List<object> cList = new List<object>();
            List<object> cList8960 = new List<object>();
            List<object> cList8961 = new List<object>();

            // Ex600 devices with the special adapter PID split the ID over two commands: the high
            // 16 bits come from elements 1 and 2 of the 89 reply, the low 16 bits from elements 1
            // and 2 of the 90 reply.
            if ((bool)TDIInfo_List.IfEx600.Content && (bool)TDIInfo_List.IfAdapterSpecialPID.Content)
            {
                bRet = cmd_89._DoCmd(bRet, new List<object> { ch, sl, idfunction }, cList8960);
                // bRet is passed along, so a failed 89 command carries its failure into the 90
                // call and into the final check.
                bRet = cmd_90._DoCmd(bRet, new List<object> { ch, sl, idfunction }, cList8961);
                // Both replies need at least three elements; if either is shorter, Text stays
                // empty even though bRet may still be true.
                if ((bRet) && (cList8960.Count >= 3) && (cList8961.Count >= 3))
                {
                    // Example: an 89 reply of [x, 0x00, 0x12] and a 90 reply of [x, 0x34, 0x56]
                    // give 0x00123456, which is 1193046.
                    int val = ((byte)cList8960[1] << 24) + ((byte)cList8960[2] << 16) + ((byte)cList8961[1] << 8) + (byte)cList8961[2];
                    Text = val.ToString();
                }
            }
            else
            {
                // Other devices return the whole ID in one reply, elements 1..4 big-endian, for
                // parameter 0x08.
                byte pb = 0x08;
                // Here the parameter byte 0x08 follows the function number in the request, whereas
                // the 89 and 90 requests carry only channel, slot and function.
                bRet = cmd._DoCmd(bRet, new List<object> { ch, sl, idfunction, pb }, cList);
                if (bRet)
                {
                    if (cList.Count >= 5)
                    {
                        // Example: a reply of [x, 00, 00, 03, E8] gives 1000.
                        int val = ((byte)cList[1] << 24) + ((byte)cList[2] << 16) + ((byte)cList[3] << 8) + (byte)cList[4];
                        Text = val.ToString();
                    }
                }
            }
            return bRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            // Over TCP the ID is read from the 14 register with zero parameter bytes, and the
            // value starts at element 0 of the reply.
            Quabelix.TCPParameterComand.TcpPara14_R_1byte cmd = new Quabelix.TCPParameterComand.TcpPara14_R_1byte(); ;
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte pc = 0;
            byte pr = 0;
            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr }, cList);
            if (bRet)
            {
                // With fewer than four reply elements Text stays empty, but the command's success
                // is still returned.
                if (cList.Count >= 4)
                {
                    int val = ((byte)cList[0] << 24) + ((byte)cList[1] << 16) + ((byte)cList[2] << 8) + (byte)cList[3];
                    Text = val.ToString();
                }
            }
            return bRet;
        }
        private bool _dosaveslot()
        {
            bool bRet = true;
            return bRet;
        }
        private bool _dosaveslottcp()
        {
            bool bRet = true;
            return bRet;
        }
        /// <summary>
        /// Accepts 0..0xBF (191). Not called by any path here; a non-numeric TextValue would make
        /// Convert.ToInt32 throw rather than return false.
        /// </summary>
        private bool _checkinput()
        {
            bool bRet = false;

            int id = Convert.ToInt32(TextValue);
            if ((id < 0) || (id > 0xBF)) { }
            else
            {
                bRet = true;
            }

            return bRet;
        }
        //---模块函数
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;
            return bRet;
        }
    }
    /// ==============================================
    public class TDPI_DevieceId : TreeDetailParaItem
    {
        /// <summary>
        /// Shares the Device ID label with TDPI_DeviceIdStatus but reads through the 91 and 92
        /// commands and writes through 71 on the direct link and the 08 register over TCP.
        /// </summary>
        public override string Collection_Name
        {
            get { return "Device ID"; }
        }

        protected override bool _updateMaster(bool ret)
        {
            return false;
        }
        protected override bool _updateSlotMaster(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        protected override bool _updateMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            if (ret) { ret = _doupdateslottcp(); }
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
            if (ret) { ret = _dosaveslot(); }
            return ret;
        }
        protected override bool _saveSlotMSlave(bool ret)
        {
            if (ret)
            {
                // A failed range check returns false before any command is sent, and TextValue
                // keeps the typed text so it can be corrected.
                ret = _checkinput();
                if (ret) { ret = _dosaveslot(); }
            }
            return ret;
        }
        protected override bool _saveSlotMasterTCP(bool ret)
        {
            if (ret) { }
            return ret;
        }
        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _checkinput();
                if (ret) { ret = _dosaveslottcp(); }
            }
            return ret;
        }
        protected override bool _updateSlotMSlave(bool ret)
        {
            if (ret) { ret = _doupdateslot(); }
            return ret;
        }
        //---模块函数
        private bool _doupdateslot()
        {
            Text = "";
            TextValue = "";
            Quabelix.AddCommand.Cmd2_91 cmd = new Quabelix.AddCommand.Cmd2_91();
            Quabelix.AddCommand.Cmd2_92 cmd1 = new Quabelix.AddCommand.Cmd2_92();

            bool bRet = true;
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int idfunction = 0;

            List<object> cList = new List<object>();
            List<object> cList1 = new List<object>();

            // The two reads run one after the other with the result carried between them; the ID
            // is shown only if the final result is true and each reply has at least three
            // elements.
            bRet = cmd._DoCmd(bRet, new List<object> { ch, sl, idfunction }, cList);
            bRet = cmd1._DoCmd(bRet, new List<object> { ch, sl, idfunction }, cList1);
            if ((bRet) && (cList.Count >= 3) && (cList1.Count >= 3))
            {
                // Same split as the Ex600 path above: 91 supplies the high two bytes, 92 the low
                // two.
                int val = ((byte)cList[1] << 24) + ((byte)cList[2] << 16) + ((byte)cList1[1] << 8) + (byte)cList1[2];
                Text = val.ToString();
            }

            return bRet;
        }
        private bool _doupdateslottcp()
        {
            Text = "";
            TextValue = "";
            Quabelix.TCPParameterComand.TcpPara08_R_4byte cmd = new Quabelix.TCPParameterComand.TcpPara08_R_4byte(); ;
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte pc = 0;
            byte pr = 0;
            // The TCP read uses the 08 register with two zero parameter bytes, the same address
            // that TcpPara08_W_4byte writes in the save.
            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr }, cList);
            if (bRet)
            {
                if (cList.Count >= 4)
                {
                    int val = ((byte)cList[0] << 24) + ((byte)cList[1] << 16) + ((byte)cList[2] << 8) + (byte)cList[3];
                    Text = val.ToString();
                }
            }
            return bRet;
        }
        private bool _dosaveslot()
        {
            // Cmd2_71 is given the channel, the zero-based slot, function 0 and then the five data
            // bytes, with pb placed among them.
            Cmd2_71 cmd = new Cmd2_71();
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            int idfunction = 0;
            byte pb = 0x08;

            // TextValue must parse as a base-10 int; empty or non-numeric text fails the save.
            int dat;
            if (!int.TryParse(TextValue, out dat))
            {
                return false;
            }
            byte b1 = (byte)((dat & 0x000000ff) >> 0);
            byte b2 = (byte)((dat & 0x0000ff00) >> 8);
            byte b3 = (byte)((dat & 0x00ff0000) >> 16);
            byte b4 = (byte)((dat & 0xff000000) >> 24);

            // Bytes go out high first, but with the fixed 0x08 placed between the second and third
            // bytes. Example: 0x00123456 sends 00, 12, 08, 34, 56.
            bRet = cmd._DoCmd(bRet, new List<object> { ch, sl, idfunction, b4, b3, pb, b2, b1 }, cList);
            if (bRet)
            {
                Text = "";
                // Any reply element counts as accepted and clears the typed ID; with an empty
                // reply TextValue keeps it for another attempt.
                if (cList.Count >= 1)
                {
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }
            }
            else
            {
                TextValue = TextValue;
            }

            return bRet;
        }
        private bool _dosaveslottcp()
        {
            Quabelix.TCPParameterComand.TcpPara08_W_4byte cmd = new Quabelix.TCPParameterComand.TcpPara08_W_4byte();
            bool bRet = true;
            List<object> cList = new List<object>();
            int ch = (int)TDIInfo_List.Channel.Content;
            int sl = (int)TDIInfo_List.SlotIndex.Content;
            byte pc = 0;
            byte pr = 0;

            // The ID is sent as four big-endian bytes. Example: 1000 gives 00 00 03 E8.
            int dat = Convert.ToInt32(TextValue);
            byte b1 = (byte)((dat & 0x000000ff) >> 0);
            byte b2 = (byte)((dat & 0x0000ff00) >> 8);
            byte b3 = (byte)((dat & 0x00ff0000) >> 16);
            byte b4 = (byte)((dat & 0xff000000) >> 24);
            // Example at the upper limit: 16777215 sends 00 FF FF FF after the address array and
            // the two zero parameter bytes. The only hook that calls this helper runs _checkinput
            // first, so TextValue already parses as a number from 0 to 0xFFFFFF.
            bRet = cmd._DoCmd(bRet, new List<object> { new byte[] { (byte)ch, (byte)(sl + 1) }, pc, pr, b4, b3, b2, b1 }, cList);
            if (bRet)
            {
                // An empty reply means success for this TCP write; the display is cleared, so the
                // new ID appears only after the next read.
                if (cList.Count == 0)
                {
                    Text = "";
                    TextValue = "";
                }
                else
                {
                    TextValue = TextValue;
                }

            }


            return bRet;
        }
        /// <summary>
        /// Valid IDs are 0..0xFFFFFF (16777215), so b4 is always zero once this check has passed. A
        /// non-numeric value returns false.
        /// </summary>
        private bool _checkinput()
        {
            bool bRet = false;

            int id;
            if (!int.TryParse(TextValue, out id))
            {
                return false;
            }
            if ((id < 0) || (id > 0xffffff)) { }
            else
            {
                bRet = true;
            }

            return bRet;
        }
        //---模块函数
        protected override bool _doAfterUpdate()
        {
            bool bRet = true;
            return bRet;
        }
    }

}
