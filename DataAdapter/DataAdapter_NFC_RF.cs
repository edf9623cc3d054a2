using System.Collections.Generic;
using System.Threading.Tasks;
using Quabelix.NoWire;
using Quabelix.ToolKits;

namespace Quabelix.DataAdapter
{
    /// <summary>
    /// Reads and writes the tag's 16-byte storage blocks first..last. The lists are indexed by block number: reading (2, 7) puts blocks 2..7
    /// at [2]..[7], with empty rows added before first when the list is shorter; writing (3, 3)
    /// writes [3] to block 3. The plain forms wait up to timeout_update_maxtime for a background
    /// worker, show the timeout notice, then wait for the worker to end, as the tunnel adapter
    /// does; the _without_timeout forms run directly.
    /// </summary>
    public class DataAdapter_NFC_RF : DataAdapter_NFC
    {
        private const int BLOCK_SIZE = 16;

        public DataAdapter_NFC_RF()
        {
            GeLog._LogLog(this.ToString() + " Initializing a NFC RF adapter");
        }

        public override string ToString()
        {
            return "Data Adapter NFC-RF";
        }

        public bool _Read_From_NFC_without_timeout(int first, int last, List<List<byte>> blocks)
        {
            bool ret = _make_nfc_ready(true);
            ret = _read_blocks(ret, first, last, blocks);
            _close_nfc_connection();
            return ret;
        }

        public bool _Write_To_NFC_without_timeout(int first, int last, List<List<byte>> blocks)
        {
            bool ret = _make_nfc_ready(true);
            ret = _write_blocks(ret, first, last, blocks);
            _close_nfc_connection();
            return ret;
        }

        public bool _Read_From_NFC(int first, int last, List<List<byte>> blocks)
        {
            GeLog._LogLog(this.ToString() + " start read from nfc");
            return _run_with_timeout(() => nfc_ok = _Read_From_NFC_without_timeout(first, last, blocks));
        }

        public bool _Write_To_NFC(int first, int last, List<List<byte>> blocks)
        {
            GeLog._LogLog(this.ToString() + " start write to nfc");
            return _run_with_timeout(() => nfc_ok = _Write_To_NFC_without_timeout(first, last, blocks));
        }

        private bool _run_with_timeout(System.Action job)
        {
            t.Reset();
            Task.Run(() =>
            {
                _set_nfc_running();
                job();
                _clr_nfc_running();
            });
            if_timeout = !t.WaitOne(timeout_update_maxtime);
            if (if_timeout)
            {
                _show_timeout();
            }
            while (nfc_running)
            {
                _updatepb();
                _wait(700);
            }
            return nfc_ok;
        }

        private bool _read_blocks(bool ret, int first, int last, List<List<byte>> blocks)
        {
            while (ret && blocks.Count < first)
            {
                blocks.Add(new List<byte>());
            }
            for (int b = first; ret && b <= last; b++)
            {
                modFelicaLib.nfc_rf_read(b, BLOCK_SIZE);
                modFelicaLib.Nfc_tunnel_DealRecvBuffer();
                ret = !_check_nfc_err_status();
                if (ret)
                {
                    List<byte> row = new List<byte>();
                    for (int i = 0; i < BLOCK_SIZE; i++)
                    {
                        row.Add(modFelicaLib.RecvTunnelData[i]);
                    }
                    if (b < blocks.Count)
                    {
                        blocks[b] = row;
                    }
                    else
                    {
                        blocks.Add(row);
                    }
                }
                else
                {
                    Error_Status = ErrorTypes.ErrReadRF;
                }
                _updatepb();
            }
            return ret;
        }

        private bool _write_blocks(bool ret, int first, int last, List<List<byte>> blocks)
        {
            for (int b = first; ret && b <= last; b++)
            {
                // A row shorter than a block is sent zero-padded; a missing row fails the write.
                ret = b < blocks.Count;
                if (ret)
                {
                    modFelicaLib.nfc_rf_write(b, blocks[b].ToArray(), BLOCK_SIZE);
                    ret = !_check_nfc_err_status();
                }
                if (!ret)
                {
                    Error_Status = ErrorTypes.ErrWriteRF;
                }
                _updatepb();
            }
            return ret;
        }
    }
}
