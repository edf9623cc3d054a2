using System;
using System.Collections.Generic;
using System.IO;
using Quabelix.ToolKits;

namespace Quabelix.DataAdapter
{
    /// <summary>
    /// Reads a settings file in the format the export writes
    /// (QUABELIX_MainWindow.TabSetupAndImportExport.cs): one
    /// row per line, bytes as two-digit hex separated by spaces, starting with row 1. Row 0 is not
    /// in the file and is given as 16 zero bytes. Rows are indexed by block number, as the RF
    /// adapter's lists are, so they can be written to the unit as they are.
    /// </summary>
    public class DataAdapter_From_File
    {
        private const int BLOCK_SIZE = 16;
        private const int TAG_ROW = 3;
        private const int IOLINK_IQ_ROW = 1;
        private const int IOLINK_IQ_BYTE = 14;
        // IQ modes of the four ports (two bits each) an IO-Link input unit starts with: mode 1.
        private const byte IOLINK_IQ_INIT_INPUT = 0x55;

        public override string ToString()
        {
            return "Data Adapter From File";
        }

        /// <summary>Reads num rows from row first on into rows[first..].</summary>
        public bool _Read_From_File(int first, int num, List<List<byte>> rows, string path)
        {
            bool ret = true;
            try
            {
                string[] lines = File.ReadAllLines(path);
                while (rows.Count < first)
                {
                    rows.Add(new List<byte>());
                }
                for (int r = first; ret && r < first + num; r++)
                {
                    List<byte> row = new List<byte>();
                    if (r == 0)
                    {
                        row.AddRange(new byte[BLOCK_SIZE]);
                    }
                    else if (r - 1 < lines.Length)
                    {
                        foreach (string hex in lines[r - 1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            row.Add(Convert.ToByte(hex, 16));
                        }
                    }
                    else
                    {
                        GeLog._LogLog(ToString() + " row " + r + " is missing in " + path, GeLog.LogLevels.PredefinedError);
                        ret = false;
                    }
                    if (r < rows.Count)
                    {
                        rows[r] = row;
                    }
                    else
                    {
                        rows.Add(row);
                    }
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
        /// Puts an IO-Link input unit's IQ modes (row 1, byte 14) back to its init data, so an
        /// exported file holds the value the import sets for input units.
        /// </summary>
        public bool _changeIolinkIQToInitData(List<List<byte>> rows)
        {
            bool ret = rows.Count > IOLINK_IQ_ROW && rows[IOLINK_IQ_ROW].Count > IOLINK_IQ_BYTE;
            if (ret)
            {
                rows[IOLINK_IQ_ROW][IOLINK_IQ_BYTE] = IOLINK_IQ_INIT_INPUT;
            }
            return ret;
        }

        /// <summary>
        /// Sets the tag row (block 3, 16 ASCII bytes, zero-padded, as the offline tag edit writes
        /// it) to the machine name, the tag a unit has from the factory.
        /// </summary>
        public bool _WriteTagToDataList(List<List<byte>> rows, string machineName)
        {
            bool ret = rows.Count > TAG_ROW && machineName != null;
            if (ret)
            {
                List<byte> tag = new List<byte>();
                for (int i = 0; i < BLOCK_SIZE; i++)
                {
                    tag.Add(i < machineName.Length ? (byte)machineName[i] : (byte)0);
                }
                rows[TAG_ROW] = tag;
            }
            return ret;
        }
    }
}
