/*
 * Each class below is one parameter read or write command built on TcpParaCmd. Its constructor
 * fixes the settings, and its _getDataForSending override copies addressing and payload from a
 * positional object list. Read classes pass 0x0002 first and end with the expected byte count (1,
 * 2 or 4). Write classes pass 0x0001 and put a ushort payload length before the description, and
 * that length equals the number of bytes their override appends to Data. The list holds Index as a
 * byte[] at item 0, SubIndex and Kind as boxed bytes at items 1 and 2, then the payload bytes for
 * writes. An empty list yields false, and any index or cast exception is passed with ret by
 * reference to _DealATriedFailedCase.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Threading;

using Quabelix.BasicDef;

namespace Quabelix.TCPParameterComand
{
    /// <summary>
    /// Reads a 2-byte value at subindex 0x01. In the read overload the description string comes
    /// before the trailing byte count (0x02 here), and the fourth value passed is 0xFE.
    /// </summary>
    class TcpPara01_R_2byte : TcpParaCmd
    {
        public TcpPara01_R_2byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x01, //subindex
                (byte)0x00,
                "Read Operation Pressure",
                (byte)0x02)
        {

        }

        /// <summary>
        /// Sets Index, SubIndex and Kind from the caller's list rather than from the constructor
        /// arguments. obj[1] and obj[2] must be boxed bytes: unboxing with (byte) throws
        /// InvalidCastException for a boxed int such as 1, whereas (byte)1 works.
        /// </summary>
        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                // Count > 0 only rules out an empty list. A list of one or two items gets past
                // this test, then throws ArgumentOutOfRangeException at obj[1] or obj[2] and ends
                // up in the catch below.
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            // True after all three fields are copied and false for an empty list. After an
            // exception the result is whatever _DealATriedFailedCase leaves in ret.
            return ret;
        }

    }

    /// <summary>
    /// Writes a 2-byte value at subindex 0x01 and passes 0x00 as the fourth value, where the
    /// matching read passes 0xFE. The ushort 0x0002 is the declared payload length.
    /// </summary>
    class TcpPara01_W_2byte : TcpParaCmd
    {
        public TcpPara01_W_2byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x01, //subindex
                (byte)0x00,
                (ushort)0x0002,
                "Write Operation Pressure")
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                // A write needs at least five items: Index, SubIndex, Kind, and then the two
                // payload bytes at obj[3] and obj[4].
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Clearing first matters when an instance is reused: without it a second call
                    // would leave four bytes in Data, twice the declared length.
                    this.Data.Clear();
                    // Bytes enter Data in list order with no swapping, so obj[3] stays ahead of
                    // obj[4]. A caller splitting a 16-bit value decides here which half goes
                    // first.
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            // If obj[4] is missing, obj[3] was already added when the exception fired, so Data is
            // left holding one byte while ret goes through the failure handler.
            return ret;

        }
    }

    /// <summary>
    /// Reads two bytes at subindex 0x02, passing 0x00 as the fourth value. Its override differs
    /// from the subindex 0x01 read only in the class it belongs to.
    /// </summary>
    class TcpPara02_R_2byte : TcpParaCmd
    {
        public TcpPara02_R_2byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x02, //subindex
                (byte)0x00,
                "Read RDX unit Ch counter limit value and ...",
                (byte)0x02)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    // The subindex 0x02 given to the base constructor is not what ends up in
                    // SubIndex here: the caller's obj[1] is assigned instead.
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }
    }

    /// <summary>
    /// Counterpart write for subindex 0x02, with fourth value 0x00 and a declared 2-byte payload
    /// taken from obj[3] and obj[4].
    /// </summary>
    class TcpPara02_W_2byte : TcpParaCmd
    {
        public TcpPara02_W_2byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x02, //subindex
                (byte)0x00,
                (ushort)0x0002,
                "Write RDX unit Ch counter limit value and ...")
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Data is emptied before the two payload bytes go in, so after a successful
                    // call it holds exactly the two bytes the constructor's 0x0002 declares.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }
    }


    /// <summary>
    /// Reads two bytes at subindex 0x03. TcpPara03_R_4byte and TcpPara03_R_1byte use the same
    /// subindex and fourth value and differ only in the trailing byte count.
    /// </summary>
    class TcpPara03_R_2byte : TcpParaCmd
    {
        public TcpPara03_R_2byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x03, //subindex
                (byte)0x00,
                "Read unit ad update time and ...",
                (byte)0x02)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    // A null obj[0] becomes a null Index without an exception, because casting
                    // null to byte[] succeeds.
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }
    }


    /// <summary>
    /// Four-byte read at subindex 0x03. Its _getDataForSending matches the 2-byte read, so the
    /// trailing 0x04 in the constructor is the only place the size differs.
    /// </summary>
    class TcpPara03_R_4byte : TcpParaCmd
    {
        public TcpPara03_R_4byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x03, //subindex
                (byte)0x00,
                 @"Read RDX unit Ch# ON/OFF Counter Value",
                (byte)0x04)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                // Read commands carry no payload, so only the three addressing items are taken;
                // any extra list items are ignored.
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }
    }


    /// <summary>
    /// Writes two bytes at subindex 0x03 with fourth value 0x00. The size pairs with the 2-byte
    /// read of the same subindex, not with the 4-byte one.
    /// </summary>
    class TcpPara03_W_2byte : TcpParaCmd
    {
        public TcpPara03_W_2byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x03, //subindex
                (byte)0x00,
                (ushort)0x0002,
                "Write unit ad update time and ...")
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // For the write to hold exactly the declared two bytes, Data is reset before
                    // obj[3] and obj[4] are appended.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }
    }
    /// <summary>
    /// Reads two bytes at subindex 0x04 and passes 0xFE as the fourth value, as the subindex 0x01
    /// and 0x05 2-byte reads also do.
    /// </summary>
    class TcpPara04_R_2byte : TcpParaCmd
    {
        public TcpPara04_R_2byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x04, //subindex
                (byte)0x00,
                "Read Standby Flow Rate(Threshold)...",
                (byte)0x02)
        {

        }

        /// <summary>
        /// Same three-item copy as the other reads; a list with items of the wrong type fails at
        /// the first cast that does not match.
        /// </summary>
        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }

    }

    /// <summary>
    /// Writes two bytes at subindex 0x04. Its fourth value is 0x00, unlike the 0xFE passed by
    /// TcpPara04_R_2byte.
    /// </summary>
    class TcpPara04_W_2byte : TcpParaCmd
    {
        public TcpPara04_W_2byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x04, //subindex
                (byte)0x00,
                (ushort)0x0002,
                "Write Standby Flow Rate(Threshold)...")
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // A caller that passes only four items gets obj[3] appended and then an
                    // exception at obj[4], leaving one byte in Data.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;

        }


    }

    /// <summary>
    /// Reads two bytes at subindex 0x05 with 0xFE as the fourth value and 0x02 as the trailing
    /// count.
    /// </summary>
    class TcpPara05_R_2byte : TcpParaCmd
    {
        public TcpPara05_R_2byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x05, //subindex
                (byte)0x00,
                "Read Standby Flow Rate(Hysteresis)...",
                (byte)0x02)
        {
        }

        /// <summary>
        /// Returns false without touching any field when the list is empty, so Index, SubIndex and
        /// Kind keep their previous values.
        /// </summary>
        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }
    }
    /// <summary>
    /// Writes two bytes at subindex 0x05 with fourth value 0x00; payload length 0x0002 matches the
    /// two Add calls below.
    /// </summary>
    class TcpPara05_W_2byte : TcpParaCmd
    {
        public TcpPara05_W_2byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x05, //subindex
                (byte)0x00,
                (ushort)0x0002,
                "Write Standby Flow Rate(Hysteresis)...")
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Clearing before adding keeps Data at two bytes across repeated sends with
                    // one instance.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;

        }


    }
    /// <summary>
    /// Reads two bytes at subindex 0x06 with fourth value 0x00. TcpPara06_R_1byte reads the same
    /// subindex with a count of 1.
    /// </summary>
    class TcpPara06_R_2byte : TcpParaCmd
    {
        public TcpPara06_R_2byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x06, //subindex
                (byte)0x00,
                "Read Ch Open Circuit Detection nd ...",
                (byte)0x02)
        {

        }

        /// <summary>
        /// Copies only addressing; the expected reply size comes from the constructor's trailing
        /// 0x02, not from the list.
        /// </summary>
        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }
    }
    /// <summary>
    /// Writes two bytes at subindex 0x06 with fourth value 0x00, taking the payload from obj[3] and
    /// obj[4].
    /// </summary>
    class TcpPara06_W_2byte : TcpParaCmd
    {
        public TcpPara06_W_2byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x06, //subindex
                (byte)0x00,
                (ushort)0x0002,
                "Write unit ad update time and ...")
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Data is reset first so the two appended bytes are the whole payload for this
                    // send.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }
    }

    /// <summary>
    /// Reads two bytes at subindex 0x07 with fourth value 0x00; TcpPara07_R_4byte shares the
    /// subindex and asks for four bytes.
    /// </summary>
    class TcpPara07_R_2byte : TcpParaCmd
    {
        public TcpPara07_R_2byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x07, //subindex
                (byte)0x00,
                "Read Vendor Id",
                (byte)0x02)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];

                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }
    }

     /// <summary>
     /// Four-byte read at subindex 0x07. Apart from the description, it differs from the 2-byte
     /// read only in its trailing 0x04.
     /// </summary>
     class TcpPara07_R_4byte : TcpParaCmd
    {
        public TcpPara07_R_4byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x07, //subindex
                (byte)0x00,
                @"Read Ch# ON/OFF Counter Value RDX",
                (byte)0x04)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                // An empty list returns false; a list shorter than three items is handled through
                // the catch instead.
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];

                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }
    }

     /// <summary>
     /// One-byte read at subindex 0x08 with fourth value 0xFE. The 4-byte read of the same subindex
     /// passes 0x00 here.
     /// </summary>
     class TcpPara08_R_1byte : TcpParaCmd
    {
        public TcpPara08_R_1byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x08, //subindex
                (byte)0x00,
                "Read Isolation Enable/Disable...",
                (byte)0x01)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    // The list layout is the same as for the wider reads even though only one byte
                    // is expected back.
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];

                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }
          
    }
    /// <summary>
    /// One-byte write at subindex 0x08 with fourth value 0xFE. The ushort 0x0001 matches the single
    /// Add of obj[3] below.
    /// </summary>
    class TcpPara08_W_1byte : TcpParaCmd
    {
        public TcpPara08_W_1byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x08, //subindex
                (byte)0x00,
                (ushort)0x0001,
                "Write Isolation Enable/Disable...")
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Only obj[3] is appended, so four items are enough; any further items are
                    // ignored.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }
    }
    /// <summary>
    /// Four-byte write at subindex 0x08 with fourth value 0x00, declared by the ushort 0x0004.
    /// </summary>
    class TcpPara08_W_4byte : TcpParaCmd
    {
        public TcpPara08_W_4byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x08, //subindex
                (byte)0x00,
                (ushort)0x0004,
                "Write Deviece Id") 
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    // This command needs seven items: three addressing entries plus four payload
                    // bytes at obj[3] through obj[6].
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Emptied first so that after success Data holds exactly four bytes. If, say,
                    // obj[5] is missing, Data is left with two bytes when the exception reaches
                    // the catch.
                    this.Data.Clear();
                    // The four bytes are kept in list order; no byte swapping happens here, so
                    // obj[3] is first in Data and obj[6] last.
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                    this.Data.Add((byte)obj[5]);
                    this.Data.Add((byte)obj[6]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }

    }
    /// <summary>
    /// Writes two bytes at subindex 0x07 with fourth value 0x00; payload from obj[3] and obj[4].
    /// </summary>
    class TcpPara07_W_2byte : TcpParaCmd
    {
        public TcpPara07_W_2byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x07, //subindex
                (byte)0x00,
                (ushort)0x0002,
                "Write Vendor Id")
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Reset before appending so Data matches the declared 0x0002 length after a
                    // successful call.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                    this.Data.Add((byte)obj[4]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;

        }

    }
    /// <summary>
    /// Four-byte read at subindex 0x08 with fourth value 0x00, alongside the 1-byte read of the
    /// same subindex that passes 0xFE.
    /// </summary>
    class TcpPara08_R_4byte : TcpParaCmd
    {
        public TcpPara08_R_4byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x08, //subindex
                (byte)0x00,
                "Read Device Id",
                (byte)0x04)
        {
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }
    }

    /// <summary>
    /// One-byte read at subindex 0x00 with fourth value 0xFE. It has no size suffix in its name;
    /// the trailing 0x01 sets the width.
    /// </summary>
    class TcpPara00_R : TcpParaCmd
    {
        public TcpPara00_R()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x00, //subindex
                (byte)0x00,
                "Read Unit Short Circuit Detection Output",
                (byte)0x01 )
        {
        
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Index is assigned first, so if obj[1] is not a boxed byte, Index has already
                    // changed while SubIndex and Kind have not.
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }

    }

    /// <summary>
    /// One-byte write at subindex 0x00 with fourth value 0xFE; its payload is the single byte at
    /// obj[3].
    /// </summary>
    class TcpPara00_W : TcpParaCmd
    {
         public TcpPara00_W()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x00, //subindex
                (byte)0x00,
                (ushort)0x0001,
                "Write Unit Short Circuit Detection Output")
        {
        
        }

         protected override bool _getDataForSending(List<Object> obj)
         {
             bool ret = true;
             try
             {
                 if (obj.Count > 0)
                 {
                     this.Index = (byte[])obj[0];
                     this.SubIndex = (byte)obj[1];
                     this.Kind = (byte)obj[2];
                     // Data is cleared and refilled with one byte, matching the ushort 0x0001
                     // passed to the base.
                     this.Data.Clear();
                     this.Data.Add((byte)obj[3]);
                 }
                 else ret = false;
             }
             catch (Exception ex)
             { _DealATriedFailedCase(ref ret, ex); }
             return ret;

         }
    }

    /// <summary>
    /// One-byte read at subindex 0x01 with fourth value 0xFE, the same subindex and fourth value as
    /// TcpPara01_R_2byte but with a count of 1.
    /// </summary>
    class TcpPara01_R : TcpParaCmd
    {
        public TcpPara01_R()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x01, //subindex
                (byte)0x00,
                "Read Unit Restart After Short Circuit",
                (byte)0x01)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }

    }

    /// <summary>
    /// One-byte write at subindex 0x01 with fourth value 0xFE, whereas the 2-byte write at this
    /// subindex passes 0x00.
    /// </summary>
    class TcpPara01_W : TcpParaCmd
    {
        public TcpPara01_W()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0xFE,
                (byte)0x01, //subindex
                (byte)0x00,
                (ushort)0x0001,
                "Write Unit Restart After Short Circuit")
        {
        
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    // Only one payload byte is appended, so this command needs four list items.
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;

        }
    
    }

    /// <summary>
    /// One-byte read at subindex 0x02 with fourth value 0x00.
    /// </summary>
    class TcpPara02_R : TcpParaCmd
    {
         public TcpPara02_R()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x02, //subindex
                (byte)0x00,
                "Read Ch Hold State for Fieldbus Idle and ...",
                (byte)0x01)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret; 
        }       
    }
    /// <summary>
    /// One-byte write at subindex 0x02 with fourth value 0x00; the payload is obj[3].
    /// </summary>
    class TcpPara02_W : TcpParaCmd
    {
         public TcpPara02_W()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x02, //subindex
                (byte)0x00,
                (ushort)0x0001,
                "Write Ch Hold State for Fieldbus Idle and ...")
        {
        
        }

         protected override bool _getDataForSending(List<Object> obj)
         {
             bool ret = true;
             try
             {
                 if (obj.Count > 0)
                 {
                     this.Index = (byte[])obj[0];
                     this.SubIndex = (byte)obj[1];
                     this.Kind = (byte)obj[2];
                     this.Data.Clear();
                     this.Data.Add((byte)obj[3]);
                 }
                 else ret = false;
             }
             catch (Exception ex)
             { _DealATriedFailedCase(ref ret, ex); }

             return ret; 
         }
       
    }
    /// <summary>
    /// One-byte read at subindex 0x03, the third width defined for this subindex after the 2- and
    /// 4-byte reads.
    /// </summary>
    class TcpPara03_R_1byte : TcpParaCmd
    {
         public TcpPara03_R_1byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x03, //subindex
                (byte)0x00,
                "Read Ch Output State for Fieldbus Idle and ...",
                (byte)0x01)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }

 
    }
    /// <summary>
    /// One-byte write at subindex 0x03 with fourth value 0x00 and declared length 0x0001.
    /// </summary>
    class TcpPara03_W_1byte : TcpParaCmd
    {
         public TcpPara03_W_1byte()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x03, //subindex
                (byte)0x00,
                (ushort)0x0001,
                "Write Ch Output State for Fieldbus Idle and ...")
        {
        
        }

         protected override bool _getDataForSending(List<Object> obj)
         {
             bool ret = true;
             try
             {
                 if (obj.Count > 0)
                 {
                     this.Index = (byte[])obj[0];
                     this.SubIndex = (byte)obj[1];
                     this.Kind = (byte)obj[2];
                     this.Data.Clear();
                     this.Data.Add((byte)obj[3]);
                 }
                 else ret = false;
             }
             catch (Exception ex)
             { _DealATriedFailedCase(ref ret, ex); }

             return ret; 
         }
         
    }
    /// <summary>
    /// One-byte read at subindex 0x04 with fourth value 0x00, unlike the 2-byte read at this
    /// subindex, which passes 0xFE.
    /// </summary>
    class TcpPara04_R : TcpParaCmd
    {
        public TcpPara04_R()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x04, //subindex
                (byte)0x00,
                "Read Ch Hold State for RF Timeout and ...",
                (byte)0x01)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;
        }

 
    }
    /// <summary>
    /// One-byte write at subindex 0x04 with fourth value 0x00; a single payload byte at obj[3].
    /// </summary>
    class TcpPara04_W:TcpParaCmd
    {
        public TcpPara04_W()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x04, //subindex
                (byte)0x00,
                 (ushort)0x0001,
                "Write Ch Hold State for RF Timeout")
        {
        
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;

        }
   
    }
    /// <summary>
    /// One-byte read at subindex 0x05 with fourth value 0x00.
    /// </summary>
    class TcpPara05_R : TcpParaCmd
    {
        public TcpPara05_R()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x05, //subindex
                (byte)0x00,
                "Read Ch Output State for RF Timeout",
                (byte)0x01)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }

    }
    /// <summary>
    /// One-byte write at subindex 0x05 with fourth value 0x00, appending obj[3] after clearing
    /// Data.
    /// </summary>
    class TcpPara05_W : TcpParaCmd
    {
        public TcpPara05_W()
            : base((ushort)0x0001,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x05, //subindex
                (byte)0x00,
                 (ushort)0x0001,
                "Write Ch Output State for RF Timeout")
        {
        
        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                    this.Data.Clear();
                    this.Data.Add((byte)obj[3]);
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }
            return ret;

        }

    }
    /// <summary>
    /// One-byte read at subindex 0x06 with fourth value 0x00, the 1-byte companion of
    /// TcpPara06_R_2byte.
    /// </summary>
    class TcpPara06_R_1byte : TcpParaCmd
    {
        public TcpPara06_R_1byte()
            : base((ushort)0x0002,
                (byte)0x00, //byte context, 
                new byte[] { 0x01, 0x01 }, //byte[] splitode,
                (byte)0x00,
                (byte)0x06, //subindex
                (byte)0x00,
                "Read Ch Open Circuit Detection",
                (byte)0x01)
        {

        }

        protected override bool _getDataForSending(List<Object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else ret = false;
            }
            catch (Exception ex)
            { _DealATriedFailedCase(ref ret, ex); }

            return ret;
        }

    }
}
