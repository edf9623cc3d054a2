using System;
using System.Collections.Generic;
using System.Linq;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Event log record in master
    /// </summary>
    public class EventAddCmd
    {
        /// <summary>
        /// array save data of log
        /// </summary>
        public List<byte> timestamp = new List<byte>();
        /// <summary>
        /// storing the timestamp record
        /// </summary>
        public string timeStamp = "";

        const int OLDHANDTIMEST = 4;

        /// <summary>
        /// get time stamp from buff
        /// </summary>
        /// <param name="readbuff">obj read</param>
        public void time_stamp(List<object> readbuff)
        {
            timestamp.Clear();
            // Byte 0 of the buffer is skipped; four more are needed after it, so a buffer of four
            // items or fewer leaves timeStamp unchanged.
            if (readbuff.Count > OLDHANDTIMEST)
            {
                for (int i = 0; i < OLDHANDTIMEST; i++)
                {
                    timestamp.Add((byte)0x00);
                    timestamp[i] = (byte)readbuff[i+1];
                }
                byte[] m = new byte[OLDHANDTIMEST];
                // The four bytes are reversed before BitConverter reads them, which makes the
                // buffer big-endian on little-endian hosts.
                m[0] = timestamp[OLDHANDTIMEST - 1];
                m[1] = timestamp[OLDHANDTIMEST - 2];
                m[2] = timestamp[OLDHANDTIMEST - 3];
                m[3] = timestamp[OLDHANDTIMEST - 4];
                uint sn = BitConverter.ToUInt32(m, 0);
                this.timeStamp = intTotimestring(sn);
            }
        }
        /// <summary>
        /// no reference
        /// </summary>
        /// <param name="morehigh">highest byte</param>
        /// <param name="high">high byte</param>
        /// <param name="low">low byte</param>
        /// <param name="morelow">lowest byte</param>
        private void longToTime(byte morehigh, byte high, byte low, byte morelow)
        {
            long tmp = (morelow & 0xFF) | ((low & 0xFF) << 8) | ((high & 0xFF) << 16) | ((morehigh & 0xFF) << 24);
            this.timeStamp = tmp.ToString();
        }
        /// <summary>
        /// long to time stamp
        /// </summary>
        /// <param name="time">int value</param>
        /// <returns>time</returns>
        private string intTotimestring(uint time)
        {
            string timestap = "";
            uint ptime = time;
            // Elapsed seconds shown as days and time, e.g. 90061 gives "1days 01:01:01".
            uint ndays = ptime / (24 * 60 * 60);
            uint nhours = (ptime - (ndays * 24 * 60 * 60)) / (60 * 60);
            uint nminutes = (ptime - (ndays * 60 * 60 * 24) - (nhours * 60 * 60)) / 60;
            uint nseconds = (ptime - (ndays * 60 * 60 * 24) - (nhours * 60 * 60) - (nminutes * 60));
            string shours=nhours.ToString();
            string sminues=nminutes.ToString();
            string sseconds=nseconds.ToString();
            if(nhours<10)
            {
                shours="0"+nhours.ToString();
            }
            if(nminutes<10)
            {
                sminues="0"+nminutes.ToString();
            }
            if(nseconds<10)
            {
                sseconds="0"+nseconds.ToString();
            }
            timestap = ndays.ToString() + "days " + shours + ":" + sminues + ":" + sseconds;
            return timestap;
        }
    }
}
