namespace Quabelix.DataAdapter
{
    using Quabelix.NoWire;
    using System.Collections.Generic;

    /// <summary>
    /// Adapter for the legacy (simple) tunnel registration that Master uses. The flow is the one of
    /// DataAdapter_NFC_Tunnel_For_Slave_Advance (count, records by groups of five, regi-over flag,
    /// commit wait, status, reread check); what differs is the record size (24 registered, 28
    /// free) and that the tables are read and written directly as 16-byte tunnel blocks in the old
    /// slave areas instead of through Tcp commands:
    ///   count    first byte of the block at 0x000 (registered) / 0x500 (free)
    ///   records  packed from 0x040 / 0x540, a group of five records = 120 / 140 bytes, moved as
    ///            the tunnel blocks that hold them (the last one zero-padded)
    ///   flags    regi-over flag in the first byte at 0xA00 (written 1; the unit changes it when it
    ///            has taken the table), registration status in the first byte at 0xA10
    ///            (0 idle, 1 pending, 2 OK).
    /// </summary>
    public class DataAdapter_NFC_Tunnel_For_Slave : DataAdapter_NFC_Tunnel_For_Slave_Advance
    {
        private const int BLOCK = 16;
        public static new readonly int[] Num_Of_Bytes_in_one_Slave = new int[] { 24, 28 };

        protected override int[] Slave_Bytes { get { return Num_Of_Bytes_in_one_Slave; } }

        protected override bool _read_slvnum_tcp(bool ret, int regiorfree)
        {
            if (ret)
            {
                List<byte> num = new List<byte>();
                ret = _read_area(block_index_slvnum[regiorfree], 1, num);
                if (ret)
                {
                    databuf_slave_slvnum[regiorfree] = num[0];
                }
                else
                {
                    Error_Status = ErrorTypes.ErrReadSlvNum;
                }
                _updatepb();
            }
            return ret;
        }

        protected override bool _read_slvdata_byblock_tcp(bool ret, int readtimes, List<byte> buf, int regiorfree)
        {
            if (ret)
            {
                ret = _read_area(block_index_slvdata[regiorfree], readtimes * NUM_OF_SLAVES_IN_ONE_BLOCK * Num_Of_Bytes_in_one_Slave[regiorfree], buf);
                if (!ret)
                {
                    Error_Status = ErrorTypes.ErrReadSlvDataByBlock;
                }
            }
            return ret;
        }

        protected override bool _write_slvnum_tcp(bool ret, int realslavenum, int regiorfree)
        {
            if (ret)
            {
                ret = _write_area(block_index_slvnum[regiorfree], new List<byte> { (byte)realslavenum });
                if (!ret)
                {
                    Error_Status = ErrorTypes.ErrWriteSlvNum;
                }
                _updatepb();
            }
            return ret;
        }

        protected override bool _write_slvdata_byblock_tcp(bool ret, int writetimes, int regiorfree)
        {
            if (ret)
            {
                List<byte> data = new List<byte>();
                for (int i = 0; i < writetimes; i++)
                {
                    data.AddRange(_prepare_slvdata_for_writing_byblock(regiorfree, null, i));
                }
                ret = _write_area(block_index_slvdata[regiorfree], data);
                if (!ret)
                {
                    Error_Status = ErrorTypes.ErrWriteSlvDataByBlock;
                }
                _updatepb();
            }
            return ret;
        }

        protected override bool _write_regi_is_over_flag(bool ret)
        {
            if (ret)
            {
                // Same order as the Tcp form: status (0) first, then the regi-over flag (1).
                ret = _write_area(block_index_func[1], new List<byte> { regi_is_over_flag2 })
                    && _write_area(block_index_func[0], new List<byte> { regi_is_over_flag1 });
                if (!ret)
                {
                    Error_Status = ErrorTypes.ErrWriteRegiOverFlag;
                }
                _updatepb();
            }
            return ret;
        }

        protected override bool _read_regi_over_flag(bool ret, List<object> tmplist)
        {
            return _read_flag(ret, block_index_func[0], tmplist);
        }

        protected override bool _read_regi_status(bool ret, List<object> tmplist)
        {
            return _read_flag(ret, block_index_func[1], tmplist);
        }

        private bool _read_flag(bool ret, int addr, List<object> tmplist)
        {
            List<byte> flag = new List<byte>();
            ret = ret && _read_area(addr, 1, flag);
            if (ret)
            {
                tmplist.Add(flag[0]);
            }
            return ret;
        }

        /// <summary>Appends num bytes read from addr on, block by block.</summary>
        private bool _read_area(int addr, int num, List<byte> into)
        {
            bool ret = true;
            for (int done = 0; ret && done < num; done += BLOCK)
            {
                modFelicaLib.nfc_tunnel_read(addr + done, BLOCK);
                modFelicaLib.Nfc_tunnel_DealRecvBuffer();
                ret = !_check_nfc_err_status();
                for (int i = 0; ret && i < BLOCK && done + i < num; i++)
                {
                    into.Add(modFelicaLib.RecvTunnelData[i]);
                }
            }
            return ret;
        }

        /// <summary>Writes data from addr on; the last block is zero-padded.</summary>
        private bool _write_area(int addr, List<byte> data)
        {
            modFelicaLib.nfc_tunnel_write(addr, data.ToArray(), data.Count);
            return !_check_nfc_err_status();
        }
    }
}
