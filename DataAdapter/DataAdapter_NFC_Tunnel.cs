/*
 * An NFC tunnel adapter that checks whether a device answers, reads 16-byte blocks into a caller's
 * list, and writes 16-byte blocks from a list. Each operation has a direct form and a form that
 * runs a matching invoker on a worker task. In that form the caller waits on t for up to
 * timeout_update_maxtime, then polls nfc_running every 700 ms until the invoker clears it.
 * Invokers pass their result back through the shared nfc_ok field. Every operation runs the same
 * steps: make the link ready, read or write, check the error status, then close the connection.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using Quabelix.NoWire;

namespace Quabelix.DataAdapter
{
    public class DataAdapter_NFC_Tunnel : DataAdapter_NFC
    {
        public DataAdapter_NFC_Tunnel()
        {
            GeLog._LogLog(this.ToString() + " Initializing a NFC tunnel adapter");
        }

        public override string ToString()
        {
            return "Data Adapter NFC-Tunnel";
        }

        public bool _Check_if_Online_without_timeout()
        {
            GeLog._LogLog(this.ToString() + " check if machine is online");
            bool theCheckSucceed = true;
            theCheckSucceed = _make_nfc_ready(theCheckSucceed);
            // Reads 16 bytes from address 0 only as a probe. The online result comes from the
            // error status checked next, and the bytes read are never copied out.
            modFelicaLib.nfc_tunnel_read(0, 16);
            modFelicaLib.Nfc_tunnel_DealRecvBuffer();
            theCheckSucceed = !this._check_nfc_err_status();
            // Closes on every path, whatever the outcome, so each check leaves no open connection
            // behind.
            _close_nfc_connection();
            GeLog._LogLog(this.ToString() + " Online status evaluates to [ "+ theCheckSucceed.ToString() +" ].", GeLog.LogLevels.MustBeRecordedIndentityLog);
            return theCheckSucceed;
        }

        public bool _Check_if_Online()
        {
            GeLog._LogLog(this.ToString() + " check if machine is online");
            // Clears t before the worker starts, so a signal left over from an earlier call cannot
            // end the wait below at once.
            t.Reset();

            var worker = new Action(_check_if_online_invoker);
            System.Threading.Tasks.Task.Run(worker);

            // WaitOne returns false when the time runs out, so if_timeout becomes true only on
            // timeout. The method still goes on to the polling loop afterwards.
            if_timeout = !t.WaitOne(timeout_update_maxtime);
            if (if_timeout){
                _show_timeout();
            }
            // Updates the progress display every 700 ms while the invoker reports it is running.
            // The method returns nfc_ok only once nfc_running has been cleared.
            while (true) {
                if (nfc_running) {
                    _updatepb();
                    _wait(700);
                } else {
                    break;
                }
            }
            return nfc_ok;
        }

        /// <summary>
        /// On success, appends exactly 16 bytes to b and keeps anything already in it. On any
        /// failure, nothing is appended.
        /// </summary>
        public bool _Update_Tunnel_Data_without_timeout(int addr, List<byte> b)
        {
            bool theReadSucceed = true;
            theReadSucceed = _make_nfc_ready(theReadSucceed);
            if (theReadSucceed) {
                modFelicaLib.nfc_tunnel_read(addr, 16);
                modFelicaLib.Nfc_tunnel_DealRecvBuffer();
                theReadSucceed = !this._check_nfc_err_status();
                if(theReadSucceed){
                    for(int i = 0; i < 16; i++)
                        b.Add(modFelicaLib.RecvTunnelData[i]);
                }
            }
            _close_nfc_connection();
            return theReadSucceed;
        }

        public bool _Update_Tunnel_Data(int addr, List<byte> b)
        {
            GeLog._LogLog(this.ToString() + " start update tunnel data");
            t.Reset();

            var worker = new Action<int, List<byte>>(_update_tunnel_data_invoker);
            // The lambda captures addr and b, so the worker appends to the caller's own list. The
            // bytes are there when this method returns true.
            System.Threading.Tasks.Task.Run(() => worker(addr, b));

            if_timeout = !t.WaitOne(timeout_update_maxtime);
            if (if_timeout) { 
                _show_timeout(); 
            }
            while (true) {
                if (nfc_running) {
                    _updatepb();
                    _wait(700);
                } else {
                    break;
                }
            }
            return nfc_ok;
        }
        
        public bool _Save_Tunnel_Data_without_timeout(int addr, List<byte> b)
        {
            bool theWriteSucceed = true;
            theWriteSucceed = _make_nfc_ready(theWriteSucceed);
            if (theWriteSucceed){
                // Sends the whole list as an array with a length of 16, starting at addr.
                modFelicaLib.nfc_tunnel_write(addr, b.ToArray(), 16);
                theWriteSucceed = !this._check_nfc_err_status();
            }
            _close_nfc_connection();
            return theWriteSucceed;
        }

        public bool _Save_Tunnel_Data(int addr, List<byte> b)
        {
            GeLog._LogLog(this.ToString() + " start save tunnel data");
            t.Reset();

            var worker = new Action<int, List<byte>>(_save_tunnel_data_invoker);
            System.Threading.Tasks.Task.Run(() => worker(addr, b));

            if_timeout = !t.WaitOne(timeout_update_maxtime);
            if (if_timeout) { 
                _show_timeout(); 
            }
            while (true) {
                if (nfc_running) {
                    _updatepb();
                    _wait(700);
                } else {
                    break;
                }
            }
            return nfc_ok;
        }

        /// <summary>
        /// Sets nfc_running first and clears it last, which is the flag the caller's polling loop
        /// watches. The result is left in nfc_ok.
        /// </summary>
        public void _check_if_online_invoker()
        {
            GeLog._LogLog(this.ToString() + " check online invoker is working");
            _set_nfc_running();

            // This readiness result is replaced by the error-status check a few steps later.
            nfc_ok = _make_nfc_ready(true);
            modFelicaLib.nfc_tunnel_read(0, 16);
            modFelicaLib.Nfc_tunnel_DealRecvBuffer();
            nfc_ok = !this._check_nfc_err_status();
            GeLog._LogLog(this.ToString() + " Online status evaluates to [ " + nfc_ok.ToString() + " ].", GeLog.LogLevels.MustBeRecordedIndentityLog);

            this._close_nfc_connection();
            _clr_nfc_running();
        }

        public void _update_tunnel_data_invoker(int addr, List<byte> b)
        {
            GeLog._LogLog(this.ToString() + " update tunnel invoker is working");
            _set_nfc_running();

            nfc_ok = _make_nfc_ready(true);
            if (nfc_ok) { 
                modFelicaLib.nfc_tunnel_read(addr, 16);
                modFelicaLib.Nfc_tunnel_DealRecvBuffer();
                nfc_ok = !this._check_nfc_err_status();
                if(nfc_ok){
                    // Copies the first 16 bytes of the library's receive buffer into b, only after
                    // a read with no error status.
                    for(int i = 0; i < 16; i++)
                        b.Add(modFelicaLib.RecvTunnelData[i]);
                }
            }

            // Runs even when getting ready failed, so the connection is always closed before
            // nfc_running is cleared.
            _close_nfc_connection();
            _clr_nfc_running();
        }

        public void _save_tunnel_data_invoker(int addr, List<byte> b)
        {
            GeLog._LogLog(this.ToString() + " save tunnel invoker is working");
            _set_nfc_running();

            nfc_ok = _make_nfc_ready(true);
            if (nfc_ok) { 
                // Same write as the direct save, with its outcome stored in nfc_ok for the waiting
                // caller to return.
                modFelicaLib.nfc_tunnel_write(addr, b.ToArray(), 16);
                nfc_ok = !this._check_nfc_err_status();
            }

            _close_nfc_connection();
            _clr_nfc_running();
        }
    }
}
