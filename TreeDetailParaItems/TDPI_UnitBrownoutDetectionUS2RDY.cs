/*
 * Four tree items each show one two-choice unit setting read from a device, and each can write a
 * chosen value back. A read fills Itemm with two labels, puts the label for the device value into
 * Text, and resets Item_Selected to -1. A save writes Item_Selected, which must then be 0 or 1. On
 * the command path a read fetches a page of bytes and takes one bit of byte 1; a save rewrites
 * that bit and keeps the rest of the byte and byte 2. On the TCP path a whole parameter byte is
 * read or written, addressed by channel and slot from TDIInfo_List. Every override gets a ret flag
 * and does its work only when ret is true; overrides that return false regardless mark modes the
 * item does not handle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;


namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Holds the brown-out setting as bit 7 of byte 1 on page 1 (Cmd2_85 reads it, Cmd2_86 writes
    /// it) or as TCP parameter 0xfe, index 0 (TcpPara01). Only the MSlave and MSlaveTCP overrides
    /// do any work; every other update or save override returns false.
    /// </summary>
    public class TDPI_UnitBrownoutDetectionUS2RDY:TreeDetailParaItem
    {

        /// <summary>
        /// The same fixed label comes back on every call; the property reads no state.
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "Unit:Brown-out Detection for US2";
            }
        }

        /// <summary>
        /// Returns false even when ret is true, so an update in this mode always reports failure.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads from the device only when ret is true; a false ret passes straight through and
        /// Text and Itemm are left as they were.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateMasterTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// The TCP counterpart of _updateMSlave, with the same rule on ret.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Writes only when ret is true; on false the pending Item_Selected is kept and nothing is
        /// sent.
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremote();
            }
            return ret;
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

        /// <summary>
        /// Sends the TCP write only when ret is true and returns that write's result.
        /// </summary>
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads page 1 with Cmd2_85 and shows bit 7 of byte 1 as "Disable" (0) or "Enable" (1).
        /// Itemm, Text and Item_Selected are reset first, so a failed read leaves no earlier value
        /// on show. It returns false only when the command fails or the decoded bit is not 0 or 1.
        /// </summary>
        private bool _doupdateremote()
        {
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Text = "";
            Item_Selected = -1;
            
            Quabelix.AddCommand.Cmd2_85 objCmd = new Quabelix.AddCommand.Cmd2_85();
            bool ret = true;
            // Content is unboxed straight to int, so it must hold a boxed int; any other type
            // throws InvalidCastException.
            int channel = (int)TDIInfo_List.Channel.Content;
            // Page 1 is the page the save method reads and writes back too, so both must stay in
            // step.
            const int pageindex = 1;
            List<object> cmdpara = new List<object>();                 
            // cmdpara is filled by the command with the reply values; the bit is taken from entry
            // 1 and entry 2 is needed by the save, so at least three entries are required below.
            ret = objCmd._DoCmd(ret, new List<object> { channel, pageindex },cmdpara);
            if (ret)
            {
                // A reply with fewer than three entries shows "--" but keeps ret true, so the
                // caller sees success.
                if (cmdpara.Count >= 3)
                { 
                    // Masking with 0x80 and shifting right by 7 keeps only bit 7. For example,
                    // byte 0xC3 gives 0x80 >> 7 = 1 and shows "Enable"; 0x43 gives 0 and shows
                    // "Disable". Entry 1 must be a boxed byte for the cast to succeed.
                    int i = ((byte)cmdpara[1] & Convert.ToByte("10000000", 2)) >> 7;
                    if ((i == 0) || (i == 1))
                    {
                        Text = Itemm[i];
                        // After a read the selection is cleared so only the device value is on
                        // show, with no pending choice.
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        /// <summary>
        /// Reads TCP parameter 0xfe, index 0, with TcpPara01_R and shows 0 as "Disable" and 1 as
        /// "Enable". The reply's first entry is the whole value, not a bit within a byte.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara01_R objCmd = new Quabelix.TCPParameterComand.TcpPara01_R();
            bool ret = true;                      
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            // The slot index goes into the address together with the channel; the command path
            // uses only the channel.
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;

            // The address is a two-byte array of channel then slot. The explicit casts keep only
            // the low 8 bits when the code runs unchecked, so channel 260 would be sent as 4.
            ret = objCmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)slotaddress }, paraid, paraindex }, cmdpara);
            if (ret)
            {
                // An empty reply leaves Text as "" and ret as true; only a value other than 0 or 1
                // gives "--" and false.
                if (cmdpara.Count >= 1)
                {
                    byte para = (byte)cmdpara[0];
                    // Itemm[para] is only safe for 0 and 1, which matches the two labels set
                    // above; a value such as 2 is shown as "--" instead.
                    if ((para == 0) || (para == 1))
                    {
                        Text = Itemm[para];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Read, modify, write: reads page 1 with Cmd2_85, puts the selection into bit 7 of byte 1,
        /// and writes bytes 1 and 2 back with Cmd2_86. Byte 2 and the other bits of byte 1 keep
        /// their device values.
        /// </summary>
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_85 objCmdr = new Quabelix.AddCommand.Cmd2_85();
            Quabelix.AddCommand.Cmd2_86 objCmdw = new Quabelix.AddCommand.Cmd2_86();
            bool ret = true;
            // Channel and page are taken before the selection check; nothing is sent before that
            // check passes.
            int channel = (int)TDIInfo_List.Channel.Content;
            const int pageindex = 1;
            // With no selection (-1) nothing is written; otherwise Item_Selected is 0 or 1.
            if (Item_Selected < 0)
            {
                return false;
            }
            // The cast is done only after the < 0 check, so a selection of -1 never reaches the
            // device.
            byte para = (byte)Item_Selected;
            List<object> cmdpara = new List<object>();
            // The current bytes are read first so the write can carry the bits this item does not
            // own.
            ret = objCmdr._DoCmd(ret, new List<object> { channel, pageindex }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 3)
                { 
                    // ANDing with 127 (0x7F) clears bit 7 and keeps bits 0 to 6. For example, 0xC3
                    // becomes 0x43; with para 1, d1 is 0x43 + 0x80 = 0xC3, and with para 0 it
                    // stays 0x43.
                    byte o1 = (byte)((byte)cmdpara[1] &127);
                    // Because bit 7 of o1 is already cleared, the addition acts as a bitwise OR of
                    // the new bit. Item_Selected must be 0 or 1 here; any other value carries into
                    // bits that are not bit 7.
                    byte d1 = (byte)(o1 + (byte)(para << 7));
                    // Byte 2 goes back exactly as it was read, so the write leaves it unchanged.
                    byte d2 = (byte)cmdpara[2];
                    // A separate list takes the write reply so the read reply in cmdpara stays as
                    // it is.
                    List<object> cmdpara2 = new List<object>();
                    cmdpara2.Clear();
                    // The write reuses ret, so it is only sent when the read succeeded.
                    ret = objCmdw._DoCmd(ret, new List<object> { channel, pageindex, d1, d2 }, cmdpara2);
                    if (ret)
                    {
                        // Text and the selection are cleared only when the write reply has at
                        // least one entry; an empty reply keeps them while ret stays true.
                        if (cmdpara2.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read reply shows "--" and keeps the pending selection so the same
                    // value can be saved again.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                // When the read command fails, nothing is written and the pending selection is
                // kept.
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }

        /// <summary>
        /// Sends the selection straight to TCP parameter 0xfe, index 0, with TcpPara01_W, without
        /// reading it first, because the value fills the whole parameter.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara01_W objCmdw = new Quabelix.TCPParameterComand.TcpPara01_W();
            bool ret = true;            
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte para = (byte)Item_Selected;
            // The argument order is the address bytes, parameter id, index, and then the new
            // value.
            ret = objCmdw._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)slotaddress }, paraid, paraindex,para }, cmdpara); 
            if (ret)
            {
                // Here an empty reply counts as a confirmed write, the opposite of the command
                // path, which needs at least one reply entry.
                if (cmdpara.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;    
                }
                else
                {  
                    // When the reply has entries, the selection is left pending and Text is
                    // unchanged.
                    Item_Selected = Item_Selected;
                }
            }

            return ret;
        }

        /// <summary>
        /// No work follows an update; it returns true, so it never stops the caller.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }

    /// <summary>
    /// Holds the byte order as bit 4 of byte 1 on page 0 (Cmd2_43 reads it, Cmd2_119 writes it) or
    /// as TCP parameter 0xfe, index 0 (TcpPara04). The master overrides pass ret through unchanged
    /// without touching the device, while the slot overrides return false.
    /// </summary>
    public class TDPI_UnitByteOrder : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Unit:Byte Order";
            }
        }

        /// <summary>
        /// The empty block does nothing, so a master update returns ret as given and reports
        /// success without a device read.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads over the command path only when ret is true.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateMasterTCP(bool ret)
        {
            if (ret )
            {
            }
            return ret;
        }

        /// <summary>
        /// Reads over TCP only when ret is true.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// As with _updateMaster, a master save returns ret unchanged and sends nothing.
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            if (ret )
            {
            }
            return ret;
        }

        /// <summary>
        /// Writes over the command path only when ret is true.
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret =_dosaveremote();
            }
            return ret;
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
            if (ret )
            {
            }
            return ret;
        }

        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret =_dosaveremotetcp();
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads page 0 with Cmd2_43 and shows bit 4 of byte 1 as "LSB-MSB" (0) or "MSB-LSB" (1).
        /// It resets Itemm, Text and the selection first, like the brown-out read.
        /// </summary>
        private bool _doupdateremote()
        {
            Itemm = new List<string>();
            Itemm.Add("LSB-MSB");
            Itemm.Add("MSB-LSB");
            Text = "";
            Item_Selected = -1;
            
            Quabelix.AddCommand.Cmd2_43 objCmd = new Quabelix.AddCommand.Cmd2_43();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            // Page 0 must match the page that _dosaveremote reads and writes.
            const int pageindex = 0;
                       
            List<object> cmdpara = new List<object>();
                 
            ret = objCmd._DoCmd(ret, new List<object> { channel, pageindex },cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 3)
                { 
                    // Masking with 0x10 and shifting right by 4 gives bit 4 alone. For example,
                    // byte 0x35 gives 0x10 >> 4 = 1, which is "MSB-LSB"; 0x25 gives 0, which is
                    // "LSB-MSB".
                    int i = ((byte)cmdpara[1] & Convert.ToByte("00010000", 2)) >> 4;
                    if ((i == 0) || (i == 1))
                    {
                        Text = Itemm[i];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        /// <summary>
        /// Reads TCP parameter 0xfe, index 0, with TcpPara04_R and maps 0 and 1 to the two
        /// byte-order labels.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("LSB-MSB");
            Itemm.Add("MSB-LSB");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara04_R  objCmd = new Quabelix.TCPParameterComand.TcpPara04_R();
            bool ret = true;                      
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;
            
            // The address is channel then slot, each cast to one byte.
            ret = objCmd._DoCmd(ret, new List<object> {new byte[]{(byte)channel, (byte)slotaddress }, paraid, paraindex }, cmdpara);
            if (ret)
            {
                // An empty reply leaves Text as "" and returns true.
                if (cmdpara.Count >= 1)
                {
                    byte para = (byte)cmdpara[0];
                    if ((para == 0) || (para == 1))
                    {
                        Text = Itemm[para];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads parameter 0xfe, index 0, with TcpPara00_R and uses the labels "Disable" and
        /// "Enable". The address is a new two-byte array, so both bytes are 0 and no channel or
        /// slot is used.
        /// </summary>
        private bool _doupdatebasetcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara00_R objCmd = new Quabelix.TCPParameterComand.TcpPara00_R();
            bool ret = true;
            List<object> cmdpara = new List<object>();
            byte paraid = 0xfe;
            byte paraindex = 0;
            ret = objCmd._DoCmd(ret, new List<object> { new byte[2], paraid, paraindex }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 1)
                {
                    byte para = (byte)cmdpara[0];
                    // Values other than 0 and 1 return false and show "--".
                    if ((para == 0) || (para == 1))
                    {
                        Text = Itemm[para];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Read, modify, write on page 0: reads with Cmd2_43, puts the selection into bit 4 of byte
        /// 1, and writes bytes 1 and 2 with Cmd2_119.
        /// </summary>
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_43 objCmdr = new Quabelix.AddCommand.Cmd2_43();
            Quabelix.AddCommand.Cmd2_119 objCmdw = new Quabelix.AddCommand.Cmd2_119();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            const int pageindex = 0;
            // With no selection (-1) nothing is read or written and false is returned.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte para = (byte)Item_Selected;
            List<object> cmdpara = new List<object>();
            ret = objCmdr._DoCmd(ret, new List<object> { channel, pageindex }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 3)
                { 
                    // 239 is 0xEF, which clears bit 4 only. For example, 0x35 becomes 0x25; with
                    // para 1, d1 is 0x25 + 0x10 = 0x35. A para of 2 would give 0x20 and change bit
                    // 5, so the selection must be 0 or 1.
                    byte o1 = (byte)((byte)cmdpara[1] &239);
                    byte d1 = (byte)(o1 + (byte)(para << 4));
                    // Byte 2 is written back as it was read.
                    byte d2 = (byte)cmdpara[2];
                    List<object> cmdpara2 = new List<object>();
                    cmdpara2.Clear();
                    ret = objCmdw._DoCmd(ret, new List<object> { channel, pageindex, d1, d2 }, cmdpara2);
                    if (ret)
                    {
                        // The selection is cleared only when the write reply has at least one
                        // entry.
                        if (cmdpara2.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    // A short read shows "--" and keeps the pending selection.
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }

        /// <summary>
        /// Writes the selection to TCP parameter 0xfe, index 0, with TcpPara04_W; the value is the
        /// whole parameter, so no read comes first.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara04_W objCmdw = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ret = true;            
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte para = (byte)Item_Selected;
            ret = objCmdw._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)slotaddress }, paraid, paraindex, para }, cmdpara); 
            if (ret)
            {
                // An empty reply counts as success and clears Text and the selection.
                if (cmdpara.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                 }
                else
                {  
                    Item_Selected = Item_Selected;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes to parameter 0xfe, index 0, with TcpPara00_W, using the same two zero address
        /// bytes as _doupdatebasetcp.
        /// </summary>
        private bool _dosavebasetcp()
        {
            Quabelix.TCPParameterComand.TcpPara00_W objCmdw = new Quabelix.TCPParameterComand.TcpPara00_W();
            bool ret = true; 
            List<object> cmdpara = new List<object>();
            byte paraid = 0xfe;
            byte paraindex = 0;
            // The cast comes with no < 0 check before it, unlike the other save methods here.
            byte para = (byte)Item_Selected;
            ret = objCmdw._DoCmd(ret, new List<object> { new byte[2], paraid, paraindex, para }, cmdpara);
            if (ret)
            {
                // As on the other TCP writes, an empty reply is read as success.
                if (cmdpara.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns true with no extra work after an update.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    /// <summary>
    /// Same storage as TDPI_UnitByteOrder (bit 4 of byte 1 on page 0, or TcpPara04 parameter 0xfe,
    /// index 0), but the two choices are labeled "Little Endian" and "Big Endian". The
    /// Collection_Name string is also the same as in that class.
    /// </summary>
    public class TDPI_UnitByteOrderAX : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Unit:Byte Order";
            }
        }

        /// <summary>
        /// Returns ret unchanged with no device access.
        /// </summary>
        protected override bool _updateMaster(bool ret)
        {
            if (ret)
            {
            }
            return ret;
        }

        protected override bool _updateSlotMaster(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Runs the command-path read only when ret is true.
        /// </summary>
        protected override bool _updateMSlave(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremote();
            }
            return ret;
        }

        protected override bool _updateSlotMSlave(bool ret)
        {
            return false;
        }

        protected override bool _updateMasterTCP(bool ret)
        {
            if (ret )
            {
            }
            return ret;
        }

        /// <summary>
        /// Runs the TCP read only when ret is true.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// A master save sends nothing and returns ret as given.
        /// </summary>
        protected override bool _saveMaster(bool ret)
        {
            if (ret )
            {
            }
            return ret;
        }

        /// <summary>
        /// Runs the command-path write only when ret is true.
        /// </summary>
        protected override bool _saveMSlave(bool ret)
        {
            if (ret)
            {
                ret =_dosaveremote();
            }
            return ret;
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
            if (ret )
            {
            }
            return ret;
        }

        /// <summary>
        /// Runs the TCP write only when ret is true.
        /// </summary>
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret =_dosaveremotetcp();
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Reads page 0 with Cmd2_43 and maps bit 4 of byte 1 to "Little Endian" (0) or "Big
        /// Endian" (1).
        /// </summary>
        private bool _doupdateremote()
        {
            Itemm = new List<string>();
            Itemm.Add("Little Endian");
            Itemm.Add("Big Endian");
            Text = "";
            Item_Selected = -1;

            Quabelix.AddCommand.Cmd2_43 objCmd = new Quabelix.AddCommand.Cmd2_43();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            const int pageindex = 0;

            List<object> cmdpara = new List<object>();

            ret = objCmd._DoCmd(ret, new List<object> { channel, pageindex }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 3)
                {
                    // For example, byte 0x10 gives (0x10 & 0x10) >> 4 = 1, which is "Big Endian";
                    // 0x00 gives "Little Endian".
                    int i = ((byte)cmdpara[1] & Convert.ToByte("00010000", 2)) >> 4;
                    if ((i == 0) || (i == 1))
                    {
                        Text = Itemm[i];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = -1;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = -1;
            }
            return ret;
        }

        /// <summary>
        /// Reads TCP parameter 0xfe, index 0, with TcpPara04_R; a reply of 0 or 1 picks the
        /// matching label.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Little Endian");
            Itemm.Add("Big Endian");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara04_R objCmd = new Quabelix.TCPParameterComand.TcpPara04_R();
            bool ret = true;
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;

            ret = objCmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)slotaddress }, paraid, paraindex }, cmdpara);
            if (ret)
            {
                // An empty reply leaves Text as "" and ret as true.
                if (cmdpara.Count >= 1)
                {
                    byte para = (byte)cmdpara[0];
                    if ((para == 0) || (para == 1))
                    {
                        Text = Itemm[para];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads parameter 0xfe, index 0, at a two-byte address that is all zeros, and labels 0 and
        /// 1 "Disable" and "Enable".
        /// </summary>
        private bool _doupdatebasetcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Disable");
            Itemm.Add("Enable");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara00_R objCmd = new Quabelix.TCPParameterComand.TcpPara00_R();
            bool ret = true;
            List<object> cmdpara = new List<object>();
            byte paraid = 0xfe;
            byte paraindex = 0;
            ret = objCmd._DoCmd(ret, new List<object> { new byte[2], paraid, paraindex }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 1)
                {
                    byte para = (byte)cmdpara[0];
                    if ((para == 0) || (para == 1))
                    {
                        Text = Itemm[para];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Read, modify, write as in TDPI_UnitByteOrder: only bit 4 of byte 1 changes, and byte 2
        /// is written back as read.
        /// </summary>
        private bool _dosaveremote()
        {
            Quabelix.AddCommand.Cmd2_43 objCmdr = new Quabelix.AddCommand.Cmd2_43();
            Quabelix.AddCommand.Cmd2_119 objCmdw = new Quabelix.AddCommand.Cmd2_119();
            bool ret = true;
            int channel = (int)TDIInfo_List.Channel.Content;
            const int pageindex = 0;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte para = (byte)Item_Selected;
            List<object> cmdpara = new List<object>();
            ret = objCmdr._DoCmd(ret, new List<object> { channel, pageindex }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 3)
                {
                    // For example, 0x35 & 0xEF = 0x25; with para 1, d1 is 0x25 + 0x10 = 0x35, and
                    // with para 0 it stays 0x25.
                    byte o1 = (byte)((byte)cmdpara[1] & 239);
                    byte d1 = (byte)(o1 + (byte)(para << 4));
                    byte d2 = (byte)cmdpara[2];
                    List<object> cmdpara2 = new List<object>();
                    cmdpara2.Clear();
                    ret = objCmdw._DoCmd(ret, new List<object> { channel, pageindex, d1, d2 }, cmdpara2);
                    if (ret)
                    {
                        // The write counts as done, and the selection is cleared, only when its
                        // reply has at least one entry.
                        if (cmdpara2.Count >= 1)
                        {
                            Text = "";
                            Item_Selected = -1;
                        }
                    }
                }
                else
                {
                    Text = "--";
                    Item_Selected = Item_Selected;
                }
            }
            else
            {
                Text = "--";
                Item_Selected = Item_Selected;
            }
            return ret;
        }

        /// <summary>
        /// Writes the selection as the whole TCP parameter value with TcpPara04_W.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara04_W objCmdw = new Quabelix.TCPParameterComand.TcpPara04_W();
            bool ret = true;
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;
            if (Item_Selected < 0)
            {
                return false;
            }
            byte para = (byte)Item_Selected;
            ret = objCmdw._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)slotaddress }, paraid, paraindex, para }, cmdpara);
            if (ret)
            {
                // An empty reply clears Text and the selection; a non-empty one keeps the
                // selection pending.
                if (cmdpara.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes parameter 0xfe, index 0, at the all-zero two-byte address with TcpPara00_W.
        /// </summary>
        private bool _dosavebasetcp()
        {
            Quabelix.TCPParameterComand.TcpPara00_W objCmdw = new Quabelix.TCPParameterComand.TcpPara00_W();
            bool ret = true;
            List<object> cmdpara = new List<object>();
            byte paraid = 0xfe;
            byte paraindex = 0;
            // The selection is cast without the < 0 check that the other save methods make.
            byte para = (byte)Item_Selected;
            ret = objCmdw._DoCmd(ret, new List<object> { new byte[2], paraid, paraindex, para }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns true and does nothing more after an update.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
    /// <summary>
    /// Holds the communication-failure choice, "Clear" (0) or "Hold" (1), as TCP parameter 0xfe,
    /// index 0, read with TcpPara01_R and written with TcpPara01_W. Only the MSlaveTCP overrides do
    /// work; every other update and save override returns false, so no command-path read or write
    /// exists here.
    /// </summary>
    public class TDPI_UnitComunicationFailureAMS : TreeDetailParaItem
    {

        public override string Collection_Name
        {
            get
            {
                return "Unit:Communication failure";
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

        /// <summary>
        /// No command-path support: returns false whatever ret is.
        /// </summary>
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

        /// <summary>
        /// Reads over TCP only when ret is true; this is the only update path that reaches the
        /// device.
        /// </summary>
        protected override bool _updateMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _doupdateremotetcp();
            }
            return ret;
        }

        protected override bool _updateSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _updateSlotMSlaveTCP(bool ret)
        {
            return false;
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

        /// <summary>
        /// Writes over TCP only when ret is true; this is the only save path that sends anything.
        /// </summary>
        protected override bool _saveMSlaveTCP(bool ret)
        {
            if (ret)
            {
                ret = _dosaveremotetcp();
            }
            return ret;
        }

        protected override bool _saveSlotMasterTCP(bool ret)
        {
            return false;
        }

        protected override bool _saveSlotMSlaveTCP(bool ret)
        {
            return false;
        }

        /// <summary>
        /// Clears Text and the selection, sets the labels "Clear" and "Hold", then reads the
        /// parameter at the channel and slot address. The command and parameter id are the same as
        /// in the brown-out TCP read, so both items read the same parameter.
        /// </summary>
        private bool _doupdateremotetcp()
        {
            Text = "";
            Itemm = new List<string>();
            Itemm.Add("Clear");
            Itemm.Add("Hold");
            Item_Selected = -1;

            Quabelix.TCPParameterComand.TcpPara01_R objCmd = new Quabelix.TCPParameterComand.TcpPara01_R();
            bool ret = true;
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;

            ret = objCmd._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)slotaddress }, paraid, paraindex }, cmdpara);
            if (ret)
            {
                if (cmdpara.Count >= 1)
                {
                    byte para = (byte)cmdpara[0];
                    // Only 0 and 1 index into Itemm; any other value gives "--" and false, and an
                    // empty reply leaves Text as "".
                    if ((para == 0) || (para == 1))
                    {
                        Text = Itemm[para];
                        Item_Selected = -1;
                    }
                    else
                    {
                        ret = false;
                        Text = "--";
                        Item_Selected = -1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Sends the selection as the parameter value with no read first, because the value fills
        /// the whole parameter.
        /// </summary>
        private bool _dosaveremotetcp()
        {
            Quabelix.TCPParameterComand.TcpPara01_W objCmdw = new Quabelix.TCPParameterComand.TcpPara01_W();
            bool ret = true;
            List<object> cmdpara = new List<object>();
            int channel = (int)TDIInfo_List.Channel.Content;
            int slotaddress = (int)TDIInfo_List.SlotIndex.Content;
            byte paraid = 0xfe;
            byte paraindex = 0;
            // Item_Selected must be 0 or 1 before a save; with no selection (-1) nothing is sent.
            if (Item_Selected < 0)
            {
                return false;
            }
            byte para = (byte)Item_Selected;
            ret = objCmdw._DoCmd(ret, new List<object> { new byte[] { (byte)channel, (byte)slotaddress }, paraid, paraindex, para }, cmdpara);
            if (ret)
            {
                // An empty reply counts as a confirmed write and clears Text and the selection;
                // otherwise the choice stays pending.
                if (cmdpara.Count == 0)
                {
                    Text = "";
                    Item_Selected = -1;
                }
                else
                {
                    Item_Selected = Item_Selected;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns true; no step follows an update for this item.
        /// </summary>
        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            return ret;
        }
    }
}
