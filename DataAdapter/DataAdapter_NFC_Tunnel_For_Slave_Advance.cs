/*
 * Reads and writes two areas of slave records, registered and free, on an NFC-linked device
 * through numbered TCP commands, and verifies a write by reading it back. _Update_Tunnel_Data and
 * _Save_Tunnel_Data each start a worker on the thread pool, wait on the inherited handle t for up
 * to timeout_update_maxtime, then poll nfc_running every 700 ms until the worker clears it, and
 * return base.nfc_ok. The update worker reads each area's count, then ceil(count/5) blocks into
 * the databuf_* lists, and copies them into the data_* lists only if every step succeeded; the
 * properties and _Give_* methods read those copies. The save worker writes a count and the records
 * five per block, sets the over flag, polls the device's flag and status, then rereads the
 * registered area and compares it with the records it sent. The steps pass a bool along, skip
 * their device call once it is false, and set base.Error_Status when their own call fails.
 */
namespace Quabelix.DataAdapter
{
    using Quabelix.TCPCommand;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Device handles, nfc_ok, nfc_running, t and Error_Status are inherited; the methods here only
    /// order the TCP commands and move bytes between the buffers.
    /// </summary>
    public class DataAdapter_NFC_Tunnel_For_Slave_Advance : DataAdapter_NFC_Tunnel
    {
        /// <summary>
        /// Block loops run only when the block count is below 30, so at most 29 blocks of 5 records
        /// (145 records) move; a larger count skips the transfer and returns ret unchanged, leaving
        /// the buffer empty.
        /// </summary>
        private const int VALUE_OF_MAX_SUBINDEX = 30;
        /// <summary>
        /// SLAVE_REGI and SLAVE_FREE are the regiorfree values and also index the two-element
        /// per-area arrays.
        /// </summary>
        public const int SLAVE_REGI = 0;
        public const int SLAVE_FREE = 1;
        public enum AreaSets { Slaves_Registed = SLAVE_REGI, Slaves_Free = SLAVE_FREE }
        private const byte NUN_OF_BYTES_THUNNEL_ONCE_CAN_READ = 16;
        /// <summary>
        /// Block counts are the ceiling of records / 5, e.g. 12 records give 3 blocks.
        /// </summary>
        public const int NUM_OF_SLAVES_IN_ONE_BLOCK = 5;
        public const int NUM_OF_BYTES_IN_ONE_SLAVE_REGI_ADVANCE = 32;
        public const int NUM_OF_BYTES_IN_ONE_SLAVE_FREE_ADVANCE = 32;
        private const int SLAVE_BLOCK_SN_END = 29;
        private const int SLAVE_BLOCK_SN_BEGIN = 4;
        private const int SIZE_OF_BLOCK_OF_TUNNEL_COMMAND = 16;
        private const int NUM_OF_BYTES_IN_ONE_FUNCDATA = 16;
        private const int NUM_OF_BLOCKS_OF_SLAVEAREA = 26;
        private const int NUM_OF_BLOCKS_OF_FUNCAREA = -4;
        private const int FUNC_BLOCK_SN_BEGIN = 165;
        private const int FUNC_BLOCK_SN_END = 160;
        /// <summary>
        /// Record size per area, indexed by SLAVE_REGI/SLAVE_FREE; the constructor's sizing uses
        /// this static array directly rather than Slave_Bytes.
        /// </summary>
        public static readonly int[] Num_Of_Bytes_in_one_Slave = new int[] { 32, 32 };
        /// <summary>Record sizes this adapter moves; the legacy adapter gives its own.</summary>
        protected virtual int[] Slave_Bytes { get { return Num_Of_Bytes_in_one_Slave; } }
        /// <summary>
        /// Last status byte read by _judge_if_regi_successed_do; its final value picks the result
        /// and Error_Status.
        /// </summary>
        private int lastregistatus;
        /// <summary>
        /// Counts read from the device, index 0 registered and 1 free; they become visible only
        /// when a copy method moves them into the data_*_slvnum lists.
        /// </summary>
        protected int[] databuf_slave_slvnum = new int[2];
        /// <summary>
        /// Raw bytes appended block by block during a read; nothing reads them until a copy method
        /// succeeds.
        /// </summary>
        private List<byte> databuf_regi_slave_slvdata = new List<byte>();
        private List<byte> databuf_free_slave_slvdata = new List<byte>();
        protected readonly int[] block_index_slvnum = new int[] { 0, 0x500 };
        protected readonly int[] block_index_slvdata = new int[] { 0x40, 0x540 };
        private readonly int[] TCP_SLAVE_BLOCK_BYTE_NUM = new int[] { Num_Of_Bytes_in_one_Slave[0] * NUM_OF_SLAVES_IN_ONE_BLOCK, Num_Of_Bytes_in_one_Slave[1] * NUM_OF_SLAVES_IN_ONE_BLOCK };
        /// <summary>
        /// Committed state: each *_slvnum list holds one byte at index 0, the count read by the
        /// properties, and each *_slvdata list holds the records back to back.
        /// </summary>
        private List<byte> data_regi_slave_slvnum = new List<byte>();
        private List<byte> data_regi_slave_slvdata = new List<byte>();
        private List<byte> data_free_slave_slvnum = new List<byte>();
        private List<byte> data_free_slave_slvdata = new List<byte>();
        protected readonly int[] block_index_func = new int[] { 0xa00, 0xa10 };
        private List<byte> data_func = new List<byte>();
        /// <summary>
        /// Values _write_regi_is_over_flag sends: flag2 (0) through command 3887, then flag1 (1)
        /// through 3886.
        /// </summary>
        protected byte regi_is_over_flag1 = 1;
        protected byte regi_is_over_flag2 = 0;
        /// <summary>
        /// Records of the current save; null until _save_tunnel_invoker sets it, so the write and
        /// check steps need a save first.
        /// </summary>
        private List<List<byte>> slavedump_for_reread_check;

        /// <summary>
        /// Pre-sizes the committed lists: one byte for each count so index 0 exists, and 32 × 5 ×
        /// 26 = 4160 bytes for each record area.
        /// </summary>
        public DataAdapter_NFC_Tunnel_For_Slave_Advance()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " initializing Remote tunnel adapter");
            this._make_buf_data_area(this.data_regi_slave_slvnum, 1);
            this._make_buf_data_area(this.data_regi_slave_slvdata, Num_Of_Bytes_in_one_Slave[0] * NUM_OF_SLAVES_IN_ONE_BLOCK * NUM_OF_BLOCKS_OF_SLAVEAREA);
            this._make_buf_data_area(this.data_free_slave_slvnum, 1);
            this._make_buf_data_area(this.data_free_slave_slvdata, Num_Of_Bytes_in_one_Slave[1] * NUM_OF_SLAVES_IN_ONE_BLOCK * NUM_OF_BLOCKS_OF_SLAVEAREA);
            this._make_buf_data_area(this.data_func, NUM_OF_BYTES_IN_ONE_FUNCDATA * NUM_OF_BLOCKS_OF_FUNCAREA);
        }

        /// <summary>
        /// Appends num zero bytes to the existing contents; a zero or negative num appends nothing.
        /// </summary>
        private void _make_buf_data_area(List<byte> block, int num)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + "  _make_buf_data_area ");
            int added = 0;
            while (true)
            {
                if (added >= num)
                {
                    return;
                }
                block.Add(0);
                added++;
            }
        }

        /// <summary>
        /// Zeroes only the buffered counts; the committed counts in data_*_slvnum keep their values
        /// until a copy method runs.
        /// </summary>
        private void _clear_slvnum()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " clearing num of remote buff");
            this.databuf_slave_slvnum[1] = 0;
            this.databuf_slave_slvnum[0] = 0;
            base._updatepb();
        }

        /// <summary>
        /// Reads one area: count first, then the block count derived from it, then the blocks into
        /// bl, which is cleared even when ret is already false.
        /// </summary>
        private bool _update_from_nfc_tcp(bool ret, int regiorfree, List<byte> bl)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " update from nfc with tcp cmd");
            int readtimes = 0;
            ret = this._read_slvnum_tcp(ret, regiorfree);
            // Uses the count _read_slvnum_tcp just stored, e.g. 7 gives readtimes 2.
            this._calc_para_for_transmistion_tcp(ret, this.databuf_slave_slvnum[regiorfree], out readtimes);
            this._clear_read_buffer_tcp(bl);
            ret = this._read_slvdata_byblock_tcp(ret, readtimes, bl, regiorfree);
            return ret;
        }

        /// <summary>
        /// Commits both areas; copying into new lists keeps later clears of the read buffers from
        /// changing the committed data.
        /// </summary>
        private void _copy_read_buf_to_data()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " copying read buf to data");
            this.data_regi_slave_slvdata = new List<byte>(this.databuf_regi_slave_slvdata);
            this.data_regi_slave_slvnum[0] = (byte) this.databuf_slave_slvnum[0];
            this.data_free_slave_slvdata = new List<byte>(this.databuf_free_slave_slvdata);
            this.data_free_slave_slvnum[0] = (byte) this.databuf_slave_slvnum[1];
            base._updatepb();
        }

        /// <summary>
        /// Command 3880 reads the registered count; any other regiorfree value uses 3883.
        /// </summary>
        protected virtual bool _read_slvnum_tcp(bool ret, int regiorfree)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " read remote num with tcp cmd");
            if (ret)
            {
                List<object> tmplist = new List<object>();
                tmplist.Clear();
                switch (regiorfree)
                {
                    case SLAVE_REGI:
                    {
                        Tcp3880_1 cmdReadRegiNum = new Tcp3880_1();
                        ret = cmdReadRegiNum._DoCmd(ret, null, tmplist);
                        break;
                    }
                    default:
                    {
                        Tcp3883_1 cmdReadFreeNum = new Tcp3883_1();
                        ret = cmdReadFreeNum._DoCmd(ret, null, tmplist);
                        break;
                    }
                }
                if (ret && (tmplist.Count > 0))
                {
                    // The first reply element must be a boxed byte, because the unboxing cast
                    // throws for any other type.
                    this.databuf_slave_slvnum[regiorfree] = (byte) tmplist[0];
                }
                else
                {
                    // An empty reply also lands here, leaving the buffered count unchanged.
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrReadSlvNum;
                }
                base._updatepb();
            }
            return ret;
        }

        /// <summary>
        /// Ceiling division by five, cast to byte: 0 gives 0, 10 gives 2, 11 gives 3.
        /// </summary>
        private void _calc_para_for_transmistion_tcp(bool ret, int num_of_slaves, out int readtimes)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " calcing para for transmistion");
            readtimes = 0;
            if (ret)
            {
                if ((num_of_slaves % NUM_OF_SLAVES_IN_ONE_BLOCK) == 0)
                {
                    readtimes = (byte) (num_of_slaves / NUM_OF_SLAVES_IN_ONE_BLOCK);
                }
                else
                {
                    readtimes = (byte) ((num_of_slaves / NUM_OF_SLAVES_IN_ONE_BLOCK) + 1);
                }
                base._updatepb();
            }
        }

        private void _clear_read_buffer_tcp(List<byte> bl)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " clearing read buffer in tcp methord");
            bl.Clear();
            base._updatepb();
        }

        /// <summary>
        /// Sends one numbered block request per block and appends each reply to buf in order.
        /// </summary>
        protected virtual bool _read_slvdata_byblock_tcp(bool ret, int readtimes, List<byte> buf, int regiorfree)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " reading nfc slvdata by block in tcp cmd");
            if (ret && (readtimes < VALUE_OF_MAX_SUBINDEX))
            {
                List<object> tmplist = new List<object>();
                Tcp3882_1 inReadRegiBlock_Dataadvanced = new Tcp3882_1();
                Tcp3885_1 inReadFreeBlock_DataAdvanced = new Tcp3885_1();
                // Block numbers sent to the device start at 1.
                for (int i = 1; i <= readtimes; i++)
                {
                    tmplist.Clear();
                    switch (regiorfree)
                    {
                        case SLAVE_REGI:
                        {
                            List<object> l = new List<object> {
                                (byte) i
                            };
                            ret = inReadRegiBlock_Dataadvanced._DoCmd(ret, l, tmplist);
                            break;
                        }
                        default:
                            ret = inReadFreeBlock_DataAdvanced._DoCmd(ret, new List<object> { (byte) i }, tmplist);
                            break;
                    }
                    // Only successful replies are appended; the first failure sets the error and
                    // stops, keeping the blocks already appended.
                    if (ret)
                    {
                        foreach (byte b in tmplist)
                        {
                            buf.Add(b);
                        }
                        continue;
                    }
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrReadSlvDataByBlock;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs on the pool thread; passing base.nfc_ok by ref makes the final step's result the
        /// value _Save_Tunnel_Data returns.
        /// </summary>
        public void _save_tunnel_invoker(List<List<byte>> slavedump, int realslavenum, int regiorfree)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " remote saveing invoker working");
            base._set_nfc_running();
            // Copies the outer list only; the inner record lists are still the caller's.
            this.slavedump_for_reread_check = new List<List<byte>>(slavedump);
            base.nfc_ok = base._make_nfc_ready(true);
            this._save_to_nfc(ref base.nfc_ok, SLAVE_REGI, realslavenum);
            base._clr_nfc_running();
        }

        /// <summary>
        /// Order: count, blocks, over flag, wait for the flag to change, read status, pause, close,
        /// then reopen and reread to verify.
        /// </summary>
        private void _save_to_nfc(ref bool ret, int regiorfree, int realslavenum)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " start to save to nfc");
            int writetimes = 0;
            int remineslaves = 0;
            int remainbytes = 0;
            // The block count comes from the number of records, while the count written to the
            // device is realslavenum.
            int num_of_records = this.slavedump_for_reread_check.Count;
            ret = this._write_slvnum_tcp(ret, realslavenum, regiorfree);
            this._calc_para_for_transmistion(ret, num_of_records, out writetimes, out remineslaves, out remainbytes, regiorfree);
            ret = this._write_slvdata_byblock_tcp(ret, writetimes, regiorfree);
            ret = this._write_regi_is_over_flag(ret);
            ret = this._wait_for_regi_is_over_commited(ret);
            ret = this._judge_if_regi_successed(ret);
            // The pause and close run even after a failure; only the steps that test ret are
            // skipped.
            base._wait(500);
            base._close_nfc_connection();
            // Verification opens its own connection through _reread_regi_result_from_nfc, since
            // the connection was just closed.
            ret = this._check_written(ret, realslavenum);
        }

        /// <summary>
        /// Command 3880 in write form; the count is sent as a byte, so values above 255 wrap.
        /// </summary>
        protected virtual bool _write_slvnum_tcp(bool ret, int realslavenum, int regiorfree)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " writing slv num");
            if (ret)
            {
                Tcp3880_1_W cmdWriteSlvNum = new Tcp3880_1_W();
                List<object> tmplist = new List<object> {
                    (byte) realslavenum
                };
                ret = cmdWriteSlvNum._DoCmd(ret, tmplist, null);
                if (!ret)
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrWriteSlvNum;
                }
                base._updatepb();
            }
            return ret;
        }

        private void _calc_para_for_transmistion(bool ret, int num_of_slaves, out int writetimes, out int remineslaves, out int remainbytes, int regiorfree)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " calcing para for transmistion");
            writetimes = 0;
            remineslaves = 0;
            remainbytes = 0;
            if (ret)
            {
                if ((num_of_slaves % NUM_OF_SLAVES_IN_ONE_BLOCK) == 0)
                {
                    writetimes = (byte) (num_of_slaves / NUM_OF_SLAVES_IN_ONE_BLOCK);
                }
                else
                {
                    writetimes = (byte) ((num_of_slaves / NUM_OF_SLAVES_IN_ONE_BLOCK) + 1);
                }
                base._updatepb();
            }
        }

        /// <summary>
        /// Each block request carries its 1-based number and a 5-record payload from
        /// _prepare_slvdata_for_writing_byblock.
        /// </summary>
        protected virtual bool _write_slvdata_byblock_tcp(bool ret, int writetimes, int regiorfree)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " writing slv by block");
            if (ret && (writetimes < VALUE_OF_MAX_SUBINDEX))
            {
                List<byte> wrslv = new List<byte>();
                Tcp3882_1_W inOneBlockForWriteRegiDataByAdvanceW = new Tcp3882_1_W();
                for (int i = 1; i <= writetimes; i++)
                {
                    wrslv.Clear();
                    // Payload blocks are counted from 0 while command numbers start at 1, hence i
                    // - 1.
                    wrslv = this._prepare_slvdata_for_writing_byblock(regiorfree, wrslv, i - 1);
                    List<object> tmplist = new List<object> {
                        (byte) i,
                        wrslv
                    };
                    ret = inOneBlockForWriteRegiDataByAdvanceW._DoCmd(ret, tmplist, null);
                    // A failed block sets the error, but the loop still goes on, passing the false
                    // ret to later calls.
                    if (!ret)
                    {
                        base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrWriteSlvDataByBlock;
                    }
                }
                base._updatepb();
            }
            return ret;
        }

        /// <summary>
        /// Builds a 5 × Slave_Bytes[regiorfree] payload for block i (0-based); e.g. with 7 records,
        /// block 1 holds records 5 and 6 followed by 64 zero bytes.
        /// </summary>
        protected List<byte> _prepare_slvdata_for_writing_byblock(int regiorfree, List<byte> wrslv, int i)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " prepare slv data writing by block");
            wrslv = new List<byte>();
            for (int j = 0; j < NUM_OF_SLAVES_IN_ONE_BLOCK; j++)
            {
                for (int k = 0; k < Slave_Bytes[regiorfree]; k++)
                {
                    wrslv.Add(0);
                    // Slots past the last record stay zero, so every payload has full length.
                    if ((i * NUM_OF_SLAVES_IN_ONE_BLOCK) + j < this.slavedump_for_reread_check.Count)
                    {
                        // Each record needs at least Slave_Bytes bytes or this index throws; extra
                        // bytes are left out.
                        wrslv[(j * Slave_Bytes[regiorfree]) + k] = this.slavedump_for_reread_check[(i * NUM_OF_SLAVES_IN_ONE_BLOCK) + j][k];
                    }
                }
            }
            return wrslv;
        }

        private void _prepare_slvdata_for_writing_remain(int writetimes, int remineslaves, int remainbytes, int regiorfree, byte[] wrslv)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _prepare_slvdata_for_writing_remain");
            int num = 0;
            for (int i = 0; i < remineslaves; i++)
            {
                for (int j = 0; j < Num_Of_Bytes_in_one_Slave[regiorfree]; j++)
                {
                    wrslv[num] = this.slavedump_for_reread_check[(writetimes * NUM_OF_SLAVES_IN_ONE_BLOCK) + i][j];
                    num++;
                }
            }
            while (num < remainbytes)
            {
                wrslv[num] = 0;
                num++;
            }
        }

        /// <summary>
        /// Writes 3887 first and 3886 only if that succeeds, so the over flag is set after the
        /// status byte.
        /// </summary>
        protected virtual bool _write_regi_is_over_flag(bool ret)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _write_regi_is_over_flag advance");
            if (ret)
            {
                Tcp3887_1_W cmdWriteRegiOverTotal = new Tcp3887_1_W();
                List<object> paralist = new List<object>();
                paralist.Clear();
                paralist.Add(this.regi_is_over_flag2);
                ret = cmdWriteRegiOverTotal._DoCmd(ret, paralist, null);
                if (!ret)
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrWriteRegiOverFlag;
                }
                else
                {
                    Tcp3886_1_W cmdWriteRegiOver = new Tcp3886_1_W();
                    List<object> paralist2 = new List<object>();
                    paralist2.Clear();
                    paralist2.Add(this.regi_is_over_flag1);
                    ret = cmdWriteRegiOver._DoCmd(ret, paralist2, null);
                    if (!ret)
                    {
                        base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrWriteRegiOverFlag;
                    }
                }
                base._updatepb();
            }
            return ret;
        }

        /// <summary>
        /// Starts the wait as if the flag still reads 1, so at least one read happens.
        /// </summary>
        private bool _wait_for_regi_is_over_commited(bool ret)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _wait_for_regi_is_over_commited");
            if (ret)
            {
                int regi_is_committed_by_mcu = 1;
                this._wait_for_regi_commited_do(ref ret, ref regi_is_committed_by_mcu);
                base._updatepb();
            }
            return ret;
        }

        /// <summary>
        /// Polls command 3886 until it returns something other than 1, sleeping 200 ms per read; a
        /// failed or empty read ends the wait with ret as returned.
        /// </summary>
        private void _wait_for_regi_commited_do(ref bool ret, ref int regi_is_committed_by_mcu)
        {
            int num = 0;
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _wait_for_regi_commited_do");
            while (regi_is_committed_by_mcu == 1)
            {
                List<object> tmplist = new List<object>();
                ret = this._read_regi_over_flag(ret, tmplist);
                if (!ret || (tmplist.Count <= 0))
                {
                    return;
                }
                regi_is_committed_by_mcu = (byte) tmplist[0];
                Thread.Sleep(200);
                // The count is tested after each read, so the twelfth read (num 11), about 2.4 s
                // of sleeps, ends in ErrWaitRegiOverTimeOut.
                if (num > 10)
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrWaitRegiOverTimeOut;
                    ret = false;
                    return;
                }
                num++;
            }
        }

        /// <summary>Reads the regi-over flag (3886) into tmplist.</summary>
        protected virtual bool _read_regi_over_flag(bool ret, List<object> tmplist)
        {
            return new Tcp3886_1()._DoCmd(ret, null, tmplist);
        }

        /// <summary>Reads the registration status (3887) into tmplist.</summary>
        protected virtual bool _read_regi_status(bool ret, List<object> tmplist)
        {
            return new Tcp3887_1()._DoCmd(ret, null, tmplist);
        }

        /// <summary>
        /// Reads the status once; a failed or empty read sets ErrRegiStatusReadFailed and returns
        /// ret as the read left it.
        /// </summary>
        private bool _judge_if_regi_successed(bool ret)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _judge_if_regi_successed");
            if (ret)
            {
                List<object> tmplist = new List<object>();
                ret = this._read_regi_status(ret, tmplist);
                if (ret && (tmplist.Count > 0))
                {
                    ret = this._judge_if_regi_successed_do(ret, (byte) tmplist[0]);
                }
                else
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusReadFailed;
                }
                base._updatepb();
            }
            return ret;
        }

        /// <summary>
        /// Polls while the status is 1 (each round waits 200 ms, reads, and sleeps 200 ms), then
        /// maps the final value: 2 succeeds, and 0, 1 or anything else fails with its own error.
        /// </summary>
        private bool _judge_if_regi_successed_do(bool ret, byte flag)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _judge_if_regi_successed_do");
            this.lastregistatus = flag;
            int num = 0;
            while (this.lastregistatus == 1)
            {
                List<object> tmplist = new List<object>();
                base._wait(200);
                ret = this._read_regi_status(ret, tmplist);
                if (ret && (tmplist.Count > 0))
                {
                    this.lastregistatus = (byte) tmplist[0];
                }
                else
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusReadFailed;
                    break;
                }
                Thread.Sleep(200);
                // The twenty-seventh read (num 26) ends the poll as a timeout.
                if (num > 25)
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusTimeout;
                    ret = false;
                    break;
                }
                num++;
            }
            // These checks run after the loop whatever ended it, so the Error_Status set here
            // replaces one set inside the loop.
            if (this.lastregistatus == 0)
            {
                base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusIdle;
                return false;
            }
            if (this.lastregistatus == 1)
            {
                base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusTimeout;
                return false;
            }
            if (this.lastregistatus == 2)
            {
                base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusOK;
                return true;
            }
            base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrRegiStatusMissingSignal;
            return false;
        }

        /// <summary>
        /// Verification after a save: reread the registered area, then compare count and bytes with
        /// the records sent.
        /// </summary>
        public bool _check_written(bool ret, int real_slvnum_of_registed)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _check_written");
            if (Quabelix.ToolKits.GeLog.check_log_by_Wu)
            {
                Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _check_written", Quabelix.ToolKits.GeLog.LogLevels.KeyDebugLog);
            }
            if (ret)
            {
                // The block count is based on how many records were sent.
                ret = this._reread_regi_result_from_nfc(this.slavedump_for_reread_check.Count);
                if (!ret)
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrReReadFailed;
                }
                base._updatepb();
                // When the reread failed, ret is false and this check does nothing.
                ret = this._check_rereaded_data(ret, real_slvnum_of_registed);
                base._updatepb();
            }
            return ret;
        }

        /// <summary>
        /// Reads the registered area only, into databuf_regi_slave_slvdata, and commits it only on
        /// success.
        /// </summary>
        public bool _reread_regi_result_from_nfc(int realnum)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _reread_regi_result_from_nfc");
            this._clear_slvnum();
            bool flag = true;
            flag = base._make_nfc_ready(flag);
            int readtimes = 0;
            flag = this._read_slvnum_tcp(flag, SLAVE_REGI);
            // Reads as many blocks as the sent records fill, not as many as the count just read.
            this._calc_para_for_transmistion_tcp(flag, realnum, out readtimes);
            this._clear_read_buffer_tcp(this.databuf_regi_slave_slvdata);
            flag = this._read_slvdata_byblock_tcp(flag, readtimes, this.databuf_regi_slave_slvdata, SLAVE_REGI);
            base._close_nfc_connection();
            if (flag)
            {
                // Commits only the registered area; free-area data and its count stay as they
                // were.
                this._copy_rereadbuff_to_data();
            }
            return flag;
        }

        private void _copy_rereadbuff_to_data()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _copy_rereadbuff_to_data");
            this.data_regi_slave_slvdata = new List<byte>(this.databuf_regi_slave_slvdata);
            this.data_regi_slave_slvnum[0] = (byte) this.databuf_slave_slvnum[0];
            base._updatepb();
        }

        /// <summary>
        /// Num_Of_Slave_Registed now holds the count just reread, so a device count other than
        /// realslavenum fails here.
        /// </summary>
        private bool _check_rereaded_data(bool ret, int real_slvnum_of_registed)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _check_rereaded_data");
            if (ret)
            {
                if (this.Num_Of_Slave_Registed == real_slvnum_of_registed)
                {
                    ret = this._check_rereaded_data_after_comfirm_number();
                }
                else
                {
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrReReadSlvNumWrong;
                    ret = false;
                }
                base._updatepb();
            }
            return ret;
        }

        private bool _check_rereaded_data_after_comfirm_number()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _check_rereaded_data_after_comfirm_number");
            // Splits the reread bytes into as many records as were sent; this throws if fewer than
            // records × Slave_Bytes[0] bytes came back.
            List<List<byte>> slvtmp_regi = this._give_slvdata_registed_use_fake_number(this.slavedump_for_reread_check.Count);
            bool flag = (slvtmp_regi != null) ? this._check_rereaded_data_after_slavetempforcheck_loaded(slvtmp_regi) : false;
            if (slvtmp_regi == null)
            {
                base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrReReadNull;
                flag = false;
            }
            base._updatepb();
            return flag;
        }

        /// <summary>
        /// Cuts data_regi_slave_slvdata into p records of Slave_Bytes[0] bytes; record i starts at
        /// byte i × size.
        /// </summary>
        private List<List<byte>> _give_slvdata_registed_use_fake_number(int p)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _give_slvdata_registed_use_fake_number");
            List<List<byte>> list = new List<List<byte>>();
            for (int i = 0; i < p; i++)
            {
                List<byte> item = new List<byte>();
                for (int j = 0; j < Slave_Bytes[0]; j++)
                {
                    item.Add(this.data_regi_slave_slvdata[(i * Slave_Bytes[0]) + j]);
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Compares records in order and stops at the first mismatch; with no records sent the loop
        /// never runs and false is returned.
        /// </summary>
        private bool _check_rereaded_data_after_slavetempforcheck_loaded(List<List<byte>> slvtmp_regi)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _check_rereaded_data_after_slavetempforcheck_loaded");
            bool flag = false;
            for (int i = 0; i < this.slavedump_for_reread_check.Count; i++)
            {
                if (i >= slvtmp_regi.Count)
                {
                    flag = false;
                    base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrReReadDataBroken;
                    break;
                }
                flag = this._check_rereaded_data_check_each_slave_data(slvtmp_regi, i);
                if (!flag)
                {
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Compares a record byte by byte; bytes missing from the reread count as a mismatch.
        /// </summary>
        private bool _check_rereaded_data_check_each_slave_data(List<List<byte>> slvtmp_regi, int i)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " _check_rereaded_data_check_each_slave_data");
            bool flag = false;
            // Only the first Count − 9 bytes are compared: a 32-byte record checks bytes 0–22, and
            // a record of 9 bytes or fewer checks none and returns false.
            for (int j = 0; j < (this.slavedump_for_reread_check[i].Count - 7) - 2; j++)
            {
                if ((j < slvtmp_regi[i].Count) && (slvtmp_regi[i][j] == this.slavedump_for_reread_check[i][j]))
                {
                    flag = true;
                    continue;
                }
                flag = false;
                base.Error_Status = Quabelix.DataAdapter.DataAdapter_NFC.ErrorTypes.ErrReReadDataWrong;
                break;
            }
            return flag;
        }

        /// <summary>
        /// Returns Num_Of_Slave_Registed records from the committed data, each a new list, so
        /// callers cannot change the stored bytes; e.g. a count of 3 covers bytes 0–95.
        /// </summary>
        public List<List<byte>> _Give_SlvData_Registed()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " start to give registed slv data");
            List<List<byte>> list = new List<List<byte>>();
            for (int i = 0; i < this.Num_Of_Slave_Registed; i++)
            {
                List<byte> item = new List<byte>();
                for (int j = 0; j < Slave_Bytes[0]; j++)
                {
                    item.Add(this.data_regi_slave_slvdata[(i * Slave_Bytes[0]) + j]);
                }
                list.Add(new List<byte>(item));
            }
            return list;
        }

        /// <summary>
        /// Same as _Give_SlvData_Registed for the free area, using Slave_Bytes[1] and
        /// Num_Of_Slave_Free.
        /// </summary>
        public List<List<byte>> _Give_SlvData_Free()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " Start giving freed slv data");
            List<List<byte>> list = new List<List<byte>>();
            for (int i = 0; i < this.Num_Of_Slave_Free; i++)
            {
                List<byte> item = new List<byte>();
                for (int j = 0; j < Slave_Bytes[1]; j++)
                {
                    item.Add(this.data_free_slave_slvdata[(i * Slave_Bytes[1]) + j]);
                }
                list.Add(new List<byte>(item));
            }
            return list;
        }

        /// <summary>
        /// Blocks the calling thread until the save worker has cleared nfc_running, then returns
        /// its result.
        /// </summary>
        public bool _Save_Tunnel_Data(List<List<byte>> slavedump, int realslavenum, int regiorfree)
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " start to save tunnel data (remote)");
            // Reset before starting the worker so a signal left from an earlier call does not end
            // the wait early.
            t.Reset();
            Action<List<List<byte>>, int, int> worker = new Action<List<List<byte>>, int, int>(this._save_tunnel_invoker);
            System.Threading.Tasks.Task.Run(() => worker(slavedump, realslavenum, regiorfree));
            // WaitOne returns false when t is not signaled within timeout_update_maxtime; this
            // only records and shows the timeout and does not stop the worker.
            base.if_timeout = !t.WaitOne(timeout_update_maxtime);
            if (base.if_timeout)
            {
                base._show_timeout();
            }
            // Polls every 0x2bc = 700 ms, updating progress until the worker clears nfc_running.
            while (base.nfc_running)
            {
                base._updatepb();
                base._wait(0x2bc);
            }
            return base.nfc_ok;
        }

        /// <summary>
        /// Same wait pattern as _Save_Tunnel_Data, around _update_tunnel_data_invoker.
        /// </summary>
        public bool _Update_Tunnel_Data()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " start to update tunnel data (remote)");
            t.Reset();
            Action worker = new Action(this._update_tunnel_data_invoker);
            System.Threading.Tasks.Task.Run(worker);
            base.if_timeout = !t.WaitOne(timeout_update_maxtime);
            if (base.if_timeout)
            {
                base._show_timeout();
            }
            while (base.nfc_running)
            {
                base._updatepb();
                base._wait(0x2bc);
            }
            return base.nfc_ok;
        }

        /// <summary>
        /// Reads both areas over one connection and commits them only if both succeeded, so a
        /// failed update leaves the earlier data_* contents in place.
        /// </summary>
        public void _update_tunnel_data_invoker()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " remote update invoker working");
            base._set_nfc_running();
            this._clear_slvnum();
            base.nfc_ok = base._make_nfc_ready(true);
            base.nfc_ok = this._update_from_nfc_tcp(base.nfc_ok, SLAVE_REGI, this.databuf_regi_slave_slvdata);
            // If the registered read failed, this clears the free buffer but sends no commands.
            base.nfc_ok = this._update_from_nfc_tcp(base.nfc_ok, SLAVE_FREE, this.databuf_free_slave_slvdata);
            base._close_nfc_connection();
            if (base.nfc_ok)
            {
                this._copy_read_buf_to_data();
            }
            base._clr_nfc_running();
        }

        /// <summary>
        /// Backed by index 0 of data_free_slave_slvnum; the copy methods set it and
        /// _Give_SlvData_Free uses it as its record count.
        /// </summary>
        public byte Num_Of_Slave_Free
        {
            get
            {
                return this.data_free_slave_slvnum[0];
            }
            set
            {
                this.data_free_slave_slvnum[0] = value;
            }
        }

        /// <summary>
        /// Backed by index 0 of data_regi_slave_slvnum; the reread check and _Give_SlvData_Registed
        /// rely on it.
        /// </summary>
        public byte Num_Of_Slave_Registed
        {
            get
            {
                return this.data_regi_slave_slvnum[0];
            }
            set
            {
                this.data_regi_slave_slvnum[0] = value;
            }
        }
    }
}
