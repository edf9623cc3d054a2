/*
 * Decodes a device reply held as a list of boxed bytes into two display strings. An eight-byte
 * timestamp is read from the first eight entries, and an eight-byte status code from entries 12 to
 * 19. time_stamp and status_code each copy their bytes into a list field and then format it into
 * timeStamp or statusCode, so those strings hold the result of the latest call. The timestamp is
 * read big-endian as a count of 100-nanosecond units and shown either as an elapsed time or as a
 * local date.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quabelix.ToolKits;
using System.Windows.Threading;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.DataCollections;
using Quabelix.AddCommand;
using Quabelix.Tabs;
using Quabelix.MasterSlave;


namespace Quabelix.Tabs
{
    public class EventTcpCmd
    {
        /// <summary>
        /// Number of timestamp bytes, taken from the start of the reply.
        /// </summary>
        const int TCPTIMEST = 8;
        public List<byte> timestamp = new List<byte>();
        public List<byte> statuscode = new List<byte>();
        public string timeStamp = "";
        public string statusCode = "";

        public  void time_stamp(List<object> readbuff)
        {
            timestamp.Clear();
            for (int i = 0; i < TCPTIMEST; i++)
            {
                timestamp.Add((byte)0);
                // Each entry must be a boxed byte, since unboxing any other type throws
                // InvalidCastException; readbuff needs at least eight entries.
                timestamp[i] = (byte)readbuff[i];
            }
            bytesToTime(timestamp);
        }
        public  void status_code(List<object> readbuff)
        {
            statuscode.Clear();
            for (int i = 12; i < 12 + 8; i++)
            {
                statuscode.Add((byte)0);
                // Index i in the reply maps to i - 12 here, so readbuff needs at least 20 entries.
                statuscode[i - 12] = (byte)readbuff[i];
            }
            bytesToStatus(statuscode);
        }

        private void bytesToTime(List<byte> by)
        {
            long time = 0;
            time = bytesTolong(by);
            // Both DateTime values have unspecified kind, which ToFileTimeUtc treats as UTC. As a
            // result time11 is 0 and time22 is the count of 100-ns units from 1601 to 1900.
            System.DateTime time1 = new System.DateTime(1601, 1, 1, 0, 0, 0);
            long time11 = time1.ToFileTimeUtc();
            System.DateTime time2 = new System.DateTime(1900, 1, 1, 0, 0, 0);
            long time22 = time2.ToFileTimeUtc();
            // Values up to the 1900 bound are shown as an elapsed time; larger ones are shown as a
            // date.
            if (time <= time22)
            {
                long dec = time - time11;
                // Units of 100 ns times 100 give nanoseconds, and dividing by 1e9 gives whole
                // seconds. For example, 36,610,000,000 units are 3661 seconds, shown as "0days
                // 01:01:01".
                int seconds = System.Convert.ToInt32(dec * 100 / 1000000000);
                int d = seconds / (3600 * 24);
                int h = (seconds - d * 24 * 60 * 60) / 3600;
                int m = (seconds - d * 60 * 60 * 24 - h * 60 * 60) / 60;
                int s = seconds - d * 60 * 60 * 24 - h * 60 * 60 - m * 60;
                string hout = h.ToString();
                string mout = m.ToString();
                string sout = s.ToString();
                if (h < 10)
                    hout = "0" + h.ToString();
                if (m < 10)
                    mout = "0" + m.ToString();
                if (s < 10)
                    sout = "0" + s.ToString();
                this.timeStamp = d.ToString() + "days " + hout + ":" + mout + ":" + sout;
            }
            else
            {
                // FromFileTime converts to local time, and ToString uses the current culture's
                // format.
                System.DateTime dt = System.DateTime.FromFileTime(time);
                this.timeStamp = dt.ToString();
            }
        }

        private void bytesToStatus(List<byte> by)
        {
            string strstr = "0x";
            for (int i = 0; i < by.Count; i++)
            {
                // Each byte adds two upper-case hex digits after "0x", so bytes 00 1A give
                // "0x001A".
                string mid = by[i].ToString("X2");
                strstr = strstr.Insert(strstr.Length, mid);
            }
            this.statusCode = strstr;
        }

        private long bytesTolong(List<byte> b)
        {
            long t = 0;
            // Big-endian: b[0] becomes the top byte and b[7] the lowest.
            long t0 = b[0] & 0xff;
            long t1 = b[1] & 0xff;
            long t2 = b[2] & 0xff;
            long t3 = b[3] & 0xff;
            long t4 = b[4] & 0xff;
            long t5 = b[5] & 0xff;
            long t6 = b[6] & 0xff;
            long t7 = b[7] & 0xff;

            t6 = t6 << 8;
            t5 = t5 << 16;
            t4 = t4 << 24;
            t3 = t3 << 32;
            t2 = t2 << 40;
            t1 = t1 << 48;
            t0 = t0 << 56;

            t = t0 | t1 | t2 | t3 | t4 | t5 | t6 | t7;
            return t;
        }

        /// <summary>
        /// Same day and hh:mm:ss format as the elapsed branch of bytesToTime, but no base is
        /// subtracted.
        /// </summary>
        private string longTotimestring(long time)
        {
            string s = "";
            int seconds = System.Convert.ToInt32(time * 100 / 1000000000);
            int d = seconds / (3600 * 24);
            int h = (seconds - d * 24 * 60 * 60) / 3600;
            int m = (seconds - d * 60 * 60 * 24 - h * 60 * 60) / 60;
            int se = seconds - d * 60 * 60 * 24 - h * 60 * 60 - m * 60;
            string hout = h.ToString();
            string mout = m.ToString();
            string sout = se.ToString();
            if (h < 10)
                hout = "0" + h.ToString();
            if (m < 10)
                mout = "0" + m.ToString();
            if (se < 10)
                sout = "0" + se.ToString();
            s = d.ToString() + "days " + hout + ":" + mout + ":" + sout;
            return s;
        }
    }
}
