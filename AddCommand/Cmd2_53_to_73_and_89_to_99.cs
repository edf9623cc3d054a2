/*
 * Defines request classes derived from AddCmd, each passing fixed codes, a text description and a
 * trailing count to the base constructor. _getDataForSending unpacks the caller's List<object> by
 * position into ChannelNumber and SlotNumber, and sometimes into CMD2 and the Data payload. Where
 * _giveDataOrganized is overridden, it clears the caller's list and copies bytes from
 * RecvDataDumped into it. Every override catches any exception, such as a wrong boxed type, a
 * short list or a null list, and passes it with ret by reference to _DealATriedFailedCase.
 * Instances keep state between calls, so overrides that use Data or NumOfReplyChars set them
 * afresh on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.AddCommand
{
    #region 2-73(0x49)设备命令
    public class Cmd2_73 : AddCmd
    {
        public Cmd2_73() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_73, (byte)FlCmdSubCode.GET_ST_IN_IQNR_FOR_IOLINK, "read slot's channel number", 4)
        {

        }

        /// <summary>
        /// Reads only obj[0] and obj[1]; this override never touches Data or CMD2.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // (int) unboxes, so obj[0] must hold a boxed int; a boxed byte or long throws
                // InvalidCastException, and the catch below routes it to _DealATriedFailedCase.
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                // In the default unchecked context the byte cast keeps only the low eight bits, so
                // chn 260 becomes 4 and -1 becomes 255.
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
            }
            catch (Exception ex)
            {
                // Both values are read before either field is assigned, so a failed cast leaves
                // ChannelNumber and SlotNumber unchanged; the return value is whatever
                // _DealATriedFailedCase leaves in ret.
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_72 : AddCmd
    {
        /// <summary>
        /// AMS main types, named by size, with the values of MAIN_TYPE (the AMS unit's slot type id) that
        /// TDIInfos.AmsType holds.
        /// </summary>
        public enum amsTypes
        {
            /// <summary>
            /// Each member takes the numeric value of the MAIN_TYPE member beside it, so a
            /// MAIN_TYPE value cast to int and then to amsTypes keeps the same number.
            /// </summary>
            AMS_100 = (int)Quabelix.TreeDetailParaItems.MAIN_TYPE.TM24,
            AMS_250 = (int)Quabelix.TreeDetailParaItems.MAIN_TYPE.TM25,
            AMS_500 = (int)Quabelix.TreeDetailParaItems.MAIN_TYPE.TM26,
            AMS_1000 = (int)Quabelix.TreeDetailParaItems.MAIN_TYPE.TM27,
        }

        /// <summary>
        /// The final base argument, 6, is the same value that _getDataForSending sets
        /// NumOfReplyChars back to when CMD2 is not 8.
        /// </summary>
        public Cmd2_72() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_72, (byte)FlCmdSubCode.READ_PDBYTE_SWAP_FOR_IOLINK, "read slot's pd byte swap and ...", 6)
        {

        }

        /// <summary>
        /// Expects obj as [chn (int), slot (int), dir (int), cmd2 (byte)]; any elements after index
        /// 3 are ignored.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                int dir = (int)obj[2];
                // obj[3] must be a boxed byte, so a boxed int 8 fails to unbox here. All four
                // reads come before any assignment, so such a failure leaves the instance
                // unchanged.
                byte cmd2 = (byte)obj[3];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                CMD2 = cmd2;
                // Clearing first keeps the payload at exactly one byte when an instance is reused;
                // otherwise each call would append another dir byte after the earlier ones.
                Data.Clear();
                Data.Add((byte)dir);
                // Only CMD2 == 8 changes the reply length. Any other value restores the length set
                // in the constructor, so a reused instance does not keep 8 from an earlier call.
                if (CMD2 == 8)
                {
                    NumOfReplyChars = 8;
                }
                else
                {
                    NumOfReplyChars = 6;
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_71 : AddCmd
    {
        public Cmd2_71() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_71, (byte)FlCmdSubCode.WRITE_PDBYTE_SWAP_FOR_IOLINK, "write slot's pd byte swap and ...", 4)
        {

        }

        /// <summary>
        /// Expects obj as [chn, slot, dir (ints), two payload bytes, cmd2 (byte), then two more
        /// bytes when cmd2 is 8]. Here cmd2 sits at index 5, after the first two payload bytes, not
        /// at index 3 as in Cmd2_72.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                int dir = (int)obj[2];
                // cmd2 is read before any field is set, so a missing or wrongly typed obj[5]
                // leaves ChannelNumber, SlotNumber, CMD2 and Data unchanged.
                byte cmd2 = (byte)obj[5];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                CMD2 = cmd2;
                Data.Clear();
                Data.Add((byte)dir);
                // These casts run after Data has been cleared and dir added. A failure here
                // therefore leaves Data holding only the dir byte, while ChannelNumber, SlotNumber
                // and CMD2 already hold the new values.
                Data.Add((byte)obj[3]);
                Data.Add((byte)obj[4]);
                // With cmd2 = 8, Data becomes [dir, obj[3], obj[4], obj[6], obj[7]] (5 bytes);
                // otherwise it is [dir, obj[3], obj[4]] (3 bytes). In the second case obj[6] and
                // obj[7] are never read, so the list may end at index 5. NumOfReplyChars is not
                // changed by this class.
                if (CMD2 == 8)
                {
                    Data.Add((byte)obj[6]);
                    Data.Add((byte)obj[7]);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_70 : AddCmd
    {
        public Cmd2_70() : base(0, 1, 3, 0, (byte)FlCmdCode.RDPORT2_70, (byte)FlCmdSubCode.RDPORT_STATUS_ENUM, "read port status info and ...", 6)
        {

        }

        /// <summary>
        /// Takes the same input layout as Cmd2_72, [chn, slot, dir (ints), cmd2 (byte)], and makes
        /// the same one-byte Data payload.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                int dir = (int)obj[2];
                // obj[3] must be a boxed byte; a boxed int throws before any field is assigned.
                byte cmd2 = (byte)obj[3];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                CMD2 = cmd2;
                Data.Clear();
                Data.Add((byte)dir);
                // The condition checks the local cmd2, which is the same value just stored in
                // CMD2. A reply length of 8 applies only when it equals 8; any other value restores
                // the length set in the constructor.
                if (cmd2 == 8)
                {
                    NumOfReplyChars = 8;
                }
                else
                {
                    NumOfReplyChars = 6;
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_53 : AddCmd
    {
        /// <summary>
        /// The command code is passed as the literal 0x52, not as a FlCmdCode member. Cmd2_54
        /// passes the same literal with a different subcode.
        /// </summary>
        public Cmd2_53() : base(0, 1, 3, 0, 0x52, (byte)FlCmdSubCode.IOLINK_SLOT_INPUT_SIZE, "iolink slot input size read", 7)
        {

        }

        /// <summary>
        /// Needs only chn and slot; Data and CMD2 keep whatever values the instance already holds.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        /// <summary>
        /// Replaces the caller's list contents with one boxed int per received byte; for example,
        /// bytes 0x02, 0x10 give [2, 16]. Callers must unbox these as int, unlike Cmd2_55 to
        /// Cmd2_69, which store boxed bytes.
        /// </summary>
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                // Clearing first means an empty RecvDataDumped yields an empty list. A failure
                // partway through the loop leaves only the bytes copied up to that point.
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add((int)b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_54 : AddCmd
    {
        /// <summary>
        /// Identical to Cmd2_53 except for the subcode IOLINK_SLOT_OUTPUT_SIZE and the description.
        /// </summary>
        public Cmd2_54() : base(0, 1, 3, 0, 0x52, (byte)FlCmdSubCode.IOLINK_SLOT_OUTPUT_SIZE, "iolink slot output size read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        /// <summary>
        /// Returns each reply byte as a boxed int, the same as Cmd2_53, so the same unboxing rule
        /// applies to callers.
        /// </summary>
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add((int)b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_55 : AddCmd
    {
        /// <summary>
        /// Passes 0 as the second base argument, as do Cmd2_56 to Cmd2_66; every class here that
        /// sets SlotNumber passes 1 instead.
        /// </summary>
        public Cmd2_55() : base(0, 0, 3, 0, 0x01, 0x19, "iolink nfc block9's byte0-3 read", 7)
        {

        }

        /// <summary>
        /// Only obj[0] is read. SlotNumber is never assigned by this class, so it keeps the value
        /// the instance already had.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        /// <summary>
        /// Copies every reply byte into the cleared list as a boxed byte, so callers must unbox
        /// with (byte), not (int) as for Cmd2_53.
        /// </summary>
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_56 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x29 and the description.
        /// </summary>
        public Cmd2_56() : base(0, 0, 3, 0, 0x01, 0x29, "iolink nfc block9's byte4-7 read", 7)
        {

        }

        /// <summary>
        /// Like Cmd2_55, reads only chn from obj[0]; the list may hold just that one element.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_57 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x39 and the description.
        /// </summary>
        public Cmd2_57() : base(0, 0, 3, 0, 0x01, 0x39, "iolink nfc block9's byte8-11 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_58 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x49 and the description.
        /// </summary>
        public Cmd2_58() : base(0, 0, 3, 0, 0x01, 0x49, "iolink nfc block9's byte12-15 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_59 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x14 and the description.
        /// </summary>
        public Cmd2_59() : base(0, 0, 3, 0, 0x01, 0x14, "iolink nfc block4's byte0-3 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_60 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x24 and the description.
        /// </summary>
        public Cmd2_60() : base(0, 0, 3, 0, 0x01, 0x24, "iolink nfc block4's byte4-7 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_61 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x34 and the description.
        /// </summary>
        public Cmd2_61() : base(0, 0, 3, 0, 0x01, 0x34, "iolink nfc block4's byte8-11 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_62 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x44 and the description.
        /// </summary>
        public Cmd2_62() : base(0, 0, 3, 0, 0x01, 0x44, "iolink nfc block4's byte12-15 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_63 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x13 and the description.
        /// </summary>
        public Cmd2_63() : base(0, 0, 3, 0, 0x01, 0x13, "iolink nfc block3's byte0-3 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_64 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x23 and the description.
        /// </summary>
        public Cmd2_64() : base(0, 0, 3, 0, 0x01, 0x23, "iolink nfc block3's byte4-7 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_65 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x33 and the description.
        /// </summary>
        public Cmd2_65() : base(0, 0, 3, 0, 0x01, 0x33, "iolink nfc block3's byte8-11 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_66 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_55 apart from the subcode 0x43 and the description.
        /// </summary>
        public Cmd2_66() : base(0, 0, 3, 0, 0x01, 0x43, "iolink nfc block3's byte12-15 read", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        /// <summary>
        /// As in Cmd2_55, the result is the whole reply as boxed bytes, and an empty reply leaves
        /// the caller's list empty.
        /// </summary>
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_67 : AddCmd
    {
        public Cmd2_67() : base(0, 1, 3, 0, (byte)FlCmdCode.RDIOSLOT2_67, (byte)FlCmdSubCode.REAT_IOLINK_SLOTSTA_BY_SLOT, "reat iolink slotsta by slot blcok", 6)
        {

        }
        /// <summary>
        /// Expects [chn, slot, dir] as boxed ints. dir becomes the single Data byte, and CMD2 is
        /// never set by this class.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                ChannelNumber = (byte)chn;
                int slot = (int)obj[1];
                SlotNumber = (byte)slot;
                int dir = (int)obj[2];
                // chn, slot and dir are all read before this clear, so a cast failure on any of
                // them leaves Data as it was.
                Data.Clear();
                Data.Add((byte)dir);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
        /// <summary>
        /// Drops the first received byte and returns the rest as boxed bytes. For example, a reply
        /// of 0x05, 0x11, 0x22 gives [0x11, 0x22], and a reply of zero or one byte gives an empty
        /// list.
        /// </summary>
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                int i = 0;
                foreach (byte b in RecvDataDumped)
                {
                    // i counts every byte, including the skipped one, so only position 0 is left
                    // out.
                    if (i != 0)
                        obj.Add(b);
                    i++;
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_68 : AddCmd
    {
        /// <summary>
        /// Shares command code RDIOSLOTD2_68 with Cmd2_69; the two differ only in the subcode
        /// passed to the base, 0x00 here and 0x01 there.
        /// </summary>
        public Cmd2_68() : base(0, 1, 3, 0, (byte)FlCmdCode.RDIOSLOTD2_68, (byte)0x00, "reat iolink slot's indata by slot blcok", 7)
        {

        }

        /// <summary>
        /// Reads chn and slot only; Data and CMD2 are not touched.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
        /// <summary>
        /// Clears the caller's list and refills it with the received bytes, in order, as boxed
        /// bytes.
        /// </summary>
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                int i = 0;
                foreach (byte b in RecvDataDumped)
                {
                    if (i < RecvDataDumped.Count)
                    {
                        obj.Add(b);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_69 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_68 except for subcode 0x01; the input layout and the returned list are
        /// built the same way.
        /// </summary>
        public Cmd2_69() : base(0, 1, 3, 0, (byte)FlCmdCode.RDIOSLOTD2_68, (byte)0x01, "reat iolink slot's indata by slot blcok", 7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
        /// <summary>
        /// Returns the reply as boxed bytes, matching Cmd2_68, so callers unbox with (byte).
        /// </summary>
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                int i = 0;
                foreach (byte b in RecvDataDumped)
                {
                    if (i < RecvDataDumped.Count)
                    {
                        obj.Add(b);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }
    #endregion

    #region 2-89 2-90
    public class Cmd2_89 : AddCmd
    {
        /// <summary>
        /// Uses FlCmdCode.RDPORT2_70, the same code as Cmd2_70, with a device-ID subcode. Cmd2_90
        /// differs only in the subcode and the description.
        /// </summary>
        public Cmd2_89() : base(0, 1, 3, 0, (byte)FlCmdCode.RDPORT2_70, (byte)FlCmdSubCode.RDPORT_DIA_DEVICE_ID_BYTE_0_1, "read port diagnoise tab Device ID 0-1byte", 6)
        {

        }

        /// <summary>
        /// Expects [chn, slot, dir] as boxed ints. Data is reset to the one dir byte, but unlike
        /// Cmd2_70, CMD2 and NumOfReplyChars are not touched.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                int dir = (int)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                // All three casts run before this clear, so a failure on obj[0] to obj[2] leaves
                // Data holding its earlier contents.
                Data.Clear();
                Data.Add((byte)dir);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_90 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_89 apart from the subcode RDPORT_DIA_DEVICE_ID_BYTE_2_3 and the
        /// description.
        /// </summary>
        public Cmd2_90() : base(0, 1, 3, 0, (byte)FlCmdCode.RDPORT2_70, (byte)FlCmdSubCode.RDPORT_DIA_DEVICE_ID_BYTE_2_3, "read port diagnoise tab Device ID 2-3byte", 6)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                int dir = (int)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Clear();
                Data.Add((byte)dir);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_91 : AddCmd
    {
        /// <summary>
        /// Uses FlCmdCode.WRSLOT2_72, shared with Cmd2_72, with a device-ID subcode. Its inputs and
        /// one-byte payload match Cmd2_89.
        /// </summary>
        public Cmd2_91() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_72, (byte)FlCmdSubCode.RDSLOT_PARA_DEVICE_ID_BYTE_0_1, "read port slot's parameter tab Device ID 0-1byte", 6)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                int dir = (int)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Clear();
                Data.Add((byte)dir);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_92 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_91 apart from the subcode RDSLOT_PARA_DEVICE_ID_BYTE_2_3 and the
        /// description.
        /// </summary>
        public Cmd2_92() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_72, (byte)FlCmdSubCode.RDSLOT_PARA_DEVICE_ID_BYTE_2_3, "read port slot's parameter tab Device ID 2-3byte", 6)
        {

        }

        /// <summary>
        /// Expects [chn, slot, dir] as boxed ints and sends dir as the only Data byte.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                int dir = (int)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Clear();
                Data.Add((byte)dir);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_93 : AddCmd
    {
        /// <summary>
        /// The read classes Cmd2_93, 95, 97 and 99 use WRSLOT2_120 and send one Data byte. The
        /// write classes Cmd2_94, 96 and 98 use WRSLOT2_119 and send three. The final base argument
        /// is 6 for the reads and 4 for the writes.
        /// </summary>
        public Cmd2_93() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_120, (byte)FlCmdSubCode.RD_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_FAULT, "read SIO ch7-0 hold state for fieldbus fault, ", 6)
        {

        }

        /// <summary>
        /// Expects [chn (int), slot (int), channel (byte)]. Data is cleared before any cast, so a
        /// failed read of obj leaves Data empty rather than holding an earlier payload.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                // obj[2] must be a boxed byte, while obj[0] and obj[1] must be boxed ints; a boxed
                // int at index 2 throws InvalidCastException.
                byte channel = (byte)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Add(channel);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_94 : AddCmd
    {
        public Cmd2_94() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_119, (byte)FlCmdSubCode.WR_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_FAULT, "write SIO ch7-0 hold state for fieldbus fault", 4)
        {

        }

        /// <summary>
        /// Expects [chn (int), slot (int), channel (byte), byte, byte]; Data becomes [channel,
        /// obj[3], obj[4]].
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                byte channel = (byte)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Add(channel);
                // If obj[3] or obj[4] is missing or not a byte, the exception comes after the
                // channel byte was added. Data is then left with one byte, and ChannelNumber and
                // SlotNumber are already set.
                Data.Add((byte)obj[3]);
                Data.Add((byte)obj[4]);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_95 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_93 apart from the subcode RD_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_FAULT and the
        /// description.
        /// </summary>
        public Cmd2_95() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_120, (byte)FlCmdSubCode.RD_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_FAULT, "read SIO ch7-0 output state for fieldbus fault, ", 6)
        {

        }

        /// <summary>
        /// Same layout as Cmd2_93; Data ends as the single channel byte.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                byte channel = (byte)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Add(channel);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_96 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_94 apart from the subcode WR_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_FAULT and the
        /// description.
        /// </summary>
        public Cmd2_96() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_119, (byte)FlCmdSubCode.WR_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_FAULT, "write SIO ch7-0 output state for fieldbus fault", 4)
        {

        }

        /// <summary>
        /// Same three-byte payload and the same partial-fill behaviour on failure as Cmd2_94.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                byte channel = (byte)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Add(channel);
                Data.Add((byte)obj[3]);
                Data.Add((byte)obj[4]);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }


    public class Cmd2_97 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_93 apart from the subcode RD_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_IDLE and the
        /// description.
        /// </summary>
        public Cmd2_97() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_120, (byte)FlCmdSubCode.RD_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_IDLE, "read SIO ch7-0 hold state for fieldbus idle, ", 6)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                byte channel = (byte)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Add(channel);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    public class Cmd2_98 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_94 apart from the subcode WR_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_IDLE and the
        /// description.
        /// </summary>
        public Cmd2_98() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_119, (byte)FlCmdSubCode.WR_SIOCH7_0_HOLD_STATE_FOR_FIELDBUS_IDLE, "write SIO ch7-0 hold state for fieldbus idle", 4)
        {

        }

        /// <summary>
        /// Data becomes [channel, obj[3], obj[4]]; obj[2] to obj[4] must all be boxed bytes.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                byte channel = (byte)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Add(channel);
                Data.Add((byte)obj[3]);
                Data.Add((byte)obj[4]);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }

    public class Cmd2_99 : AddCmd
    {
        /// <summary>
        /// Same as Cmd2_93 apart from the subcode RD_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_IDLE and the
        /// description.
        /// </summary>
        public Cmd2_99() : base(0, 1, 3, 0, (byte)FlCmdCode.WRSLOT2_120, (byte)FlCmdSubCode.RD_SIOCH7_0_OUT_STATE_FOR_FIELDBUS_IDLE, "read SIO ch7-0 output state for fieldbus idle, ", 6)
        {

        }

        /// <summary>
        /// Same layout as Cmd2_93. Data is emptied first and then holds just the channel byte.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Data.Clear();
                int chn = (int)obj[0];
                int slot = (int)obj[1];
                byte channel = (byte)obj[2];
                ChannelNumber = (byte)chn;
                SlotNumber = (byte)slot;
                Data.Add(channel);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }

    #endregion

}
