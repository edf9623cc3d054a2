using System;
using System.Collections.Generic;
using Quabelix.AddCommand;
using Quabelix.ToolKits;

namespace Quabelix.AnalogModule
{
    /// <summary>
    /// Converts an analog slot's data bytes to the values shown on the tab2 edit page and back.
    /// Each channel takes two bytes, high byte first, holding a signed 16-bit value in hundredths
    /// of the unit (V or mA), which is what the page shows with two decimals and accepts within
    /// ±24; the AT unit (type 38) holds tenths and is shown with one decimal. The range of each
    /// channel (Cmd2_37, the same read as the analog range parameter) names the row and bounds
    /// the values written: a value outside it is clipped to its end and reported as over range.
    /// </summary>
    public class AnalogSlotData
    {
        /// <summary>
        /// Analog range codes 0 to 7 in the order of the analog range parameter list, as
        /// {lowest, highest, text}.
        /// </summary>
        internal static readonly object[][] Ranges = new object[][]
        {
            new object[] { -10.0, 10.0, "-10..+10V" },
            new object[] { -5.0, 5.0, "-5..+5V" },
            new object[] { -20.0, 20.0, "-20..+20mA" },
            new object[] { 0.0, 10.0, "0..10V" },
            new object[] { 0.0, 5.0, "0..5V" },
            new object[] { 1.0, 5.0, "1..5V" },
            new object[] { 0.0, 20.0, "0..20mA" },
            new object[] { 4.0, 20.0, "4..20mA" },
        };

        const int AT_UNIT = 38;

        /// <summary>
        /// One row per channel: its title, then its value as a double. data holds the slot's bytes
        /// (at least io_size); a channel whose range cannot be read is titled without it.
        /// </summary>
        internal List<List<object>> _ReadData(List<object> data, int wsc, int slot_no, int io_size, bool p, int slot_id)
        {
            List<List<object>> rows = new List<List<object>>();
            for (int ch = 0; ch < io_size / 2; ch++)
            {
                int raw = _BytesToRaw(Convert.ToByte(data[ch * 2]), Convert.ToByte(data[ch * 2 + 1]));
                string title = "CH" + ch.ToString();
                int range = (slot_id == AT_UNIT) ? -1 : _readRange(wsc, slot_no, ch);
                if (range >= 0)
                {
                    title += " (" + (string)Ranges[range][2] + ")";
                }
                rows.Add(new List<object> { title, _RawToValue(raw, slot_id) });
            }
            return rows;
        }

        /// <summary>
        /// savelist holds {value, box index} pairs in channel order: a double is a value in the
        /// unit, an int a raw value typed in hex. Two bytes per channel are added to data_write.
        /// Returns false when a value cannot be converted.
        /// </summary>
        internal bool _makeDataForWrite(List<List<object>> savelist, int wsc, int slot_no, int io_size, int start_position, List<object> data_write, ref bool overRange)
        {
            bool ret = true;
            try
            {
                foreach (List<object> item in savelist)
                {
                    int ch = Convert.ToInt32(item[1]);
                    int raw;
                    if (item[0] is int)
                    {
                        raw = (int)item[0];
                    }
                    else
                    {
                        raw = _ValueToRaw(Convert.ToDouble(item[0]), _readRange(wsc, slot_no, ch), ref overRange);
                    }
                    data_write.Add((raw >> 8) & 0xFF);
                    data_write.Add(raw & 0xFF);
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 0xFF 0x38 gives -200.
        /// </summary>
        internal static int _BytesToRaw(byte high, byte low)
        {
            return (short)((high << 8) | low);
        }

        /// <summary>
        /// -200 gives -2.00, or -20.0 for the AT unit.
        /// </summary>
        internal static double _RawToValue(int raw, int slot_id)
        {
            return raw / ((slot_id == AT_UNIT) ? 10.0 : 100.0);
        }

        /// <summary>
        /// 4.5 gives 450. With a known range (0 to 7) a value outside it is clipped to the nearer
        /// end and overRange is set; 12 in 0..10V gives 1000. A value that still does not fit 16
        /// bits is clipped to the 16-bit limit.
        /// </summary>
        internal static int _ValueToRaw(double value, int range, ref bool overRange)
        {
            if (range >= 0 && range < Ranges.Length)
            {
                double lowest = (double)Ranges[range][0];
                double highest = (double)Ranges[range][1];
                if (value < lowest || value > highest)
                {
                    overRange = true;
                    value = Math.Min(Math.Max(value, lowest), highest);
                }
            }
            int raw = (int)Math.Round(value * 100.0);
            if (raw > short.MaxValue || raw < short.MinValue)
            {
                overRange = true;
                raw = Math.Min(Math.Max(raw, (int)short.MinValue), (int)short.MaxValue);
            }
            return raw;
        }

        /// <summary>
        /// Range code of one channel, or -1 when it cannot be read. wsc 0 addresses the master's
        /// own slots.
        /// </summary>
        private int _readRange(int wsc, int slot_no, int ch)
        {
            int range = -1;
            List<object> reply = new List<object>();
            bool ret = new Cmd2_37()._DoCmd(true, new List<object> { wsc, slot_no, ch }, reply);
            if (ret && reply.Count >= 3)
            {
                int code = Convert.ToInt32(reply[2]);
                if (code >= 0 && code < Ranges.Length)
                {
                    range = code;
                }
            }
            return range;
        }
    }
}
