/*
 * Drives modFelicaLib's connect, read, write and name checks through the reader library built into
 * the test output. The reader is chosen by an environment variable. It also checks the adapters'
 * rounding of tunnel lengths and the settings file reader. Calls follow the order the library
 * needs: clear errors, connect, request, read or write, deal with the receive buffer, disconnect.
 * Each test resets the variable first, because the environment is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Quabelix.DataAdapter;
using Quabelix.NoWire;
using Xunit;

namespace Quabelix.Tests
{
    /// <summary>
    /// The reader layer over the stand-in (stubs/winscard_standin.c, built into the test output),
    /// and the data adapters where they run without WPF. The adapters' block steps do not:
    /// every step updates the progress bar, a WPF window, so DataAdapter_NFC_RF is left to the
    /// build. The rounding is checked on adapters made without their constructors, which read
    /// DataAdapter_NFC's static messages (WPF).
    /// </summary>
    public class ReaderTests
    {
        // The stand-in reads its reader name from the process environment at each call.
        [DllImport("libc.so.6")] private static extern int setenv(string name, string value, int overwrite);
        [DllImport("libc.so.6")] private static extern int unsetenv(string name);

        /// <summary>
        /// null removes the variable so the default reader is used. Any other string, even an empty
        /// one, becomes the reader name.
        /// </summary>
        private static void _reader(string name)
        {
            if (name == null) unsetenv("QUABELIX_STANDIN_READER");
            else setenv("QUABELIX_STANDIN_READER", name, 1);
        }

        [Fact]
        public void BlocksWrittenAreReadBack()
        {
            _reader(null);
            modFelicaLib.Nfc_ClrErr();
            modFelicaLib.Nfc_connect();
            modFelicaLib.Nfc_req();
            byte[] data = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            // 32 bytes 1 to 32 go to tunnel address 0xA30. A zero block goes to tag block 0xA3, so
            // a mix-up of the two areas would show in the read-back.
            modFelicaLib.nfc_tunnel_write(0xA30, data, 32);
            // the tag's own storage block 0xA3 is another area than tunnel address 0xA30
            modFelicaLib.nfc_rf_write(0xA3, new byte[16], 16);
            Assert.True(modFelicaLib.nfc_tunnel_read(0xA30, 32));
            // A read only fills RecvTunnelData after Nfc_tunnel_DealRecvBuffer, so that call comes
            // before each comparison.
            Assert.True(modFelicaLib.Nfc_tunnel_DealRecvBuffer());
            Assert.Equal(data, modFelicaLib.RecvTunnelData.Take(32).ToArray());
            Assert.True(modFelicaLib.nfc_rf_read(0xA3, 16));
            Assert.True(modFelicaLib.Nfc_tunnel_DealRecvBuffer());
            modFelicaLib.Nfc_disconnect();
            // The buffer is checked after disconnect: it keeps the last read's data.
            Assert.Equal(new byte[16], modFelicaLib.RecvTunnelData.Take(16).ToArray());
            Assert.DoesNotContain(true, modFelicaLib.ErrorStatus);
        }

        [Fact]
        public void RefusedBlockSetsTheFlagOfItsStep()
        {
            _reader(null);
            modFelicaLib.Nfc_ClrErr();
            modFelicaLib.Nfc_connect();
            Assert.False(modFelicaLib.nfc_tunnel_read(0x1000, 16));
            Assert.False(modFelicaLib.nfc_tunnel_write(0x1000, new byte[16], 16));
            modFelicaLib.Nfc_disconnect();
            // Of the 16 error flags, only the read and write flags may be set, one for each
            // refused step.
            Assert.Equal(new[] { modFelicaLib.ERR_READ, modFelicaLib.ERR_WRITE }, Enumerable.Range(0, 16).Where(i => modFelicaLib.ErrorStatus[i]));
        }

        [Theory]
        [InlineData(null, true, false)]
        [InlineData("", false, false)]
        [InlineData("Sony NFC Reader 0", true, true)]
        public void ReaderIsFoundByName(string name, bool present, bool sony)
        {
            _reader(name);
            try
            {
                Assert.Equal(present, modFelicaLib.Nfc_CheckName());
                Assert.Equal(sony, modFelicaLib.Nfc_CheckSony());
                modFelicaLib.Nfc_ClrErr();
                modFelicaLib.Nfc_connect();
                // Connecting with no reader must set ERR_NOREADER, and a read must then fail.
                Assert.Equal(!present, modFelicaLib.ErrorStatus[modFelicaLib.ERR_NOREADER]);
                Assert.Equal(present, modFelicaLib.nfc_tunnel_read(0, 16));
                modFelicaLib.Nfc_disconnect();
            }
            finally
            {
                // Resets the variable even when an assert fails, so later tests get the default
                // reader.
                _reader(null);
            }
        }

        [Theory]
        [InlineData(typeof(DataAdapter_NFC_Tunnel_AddCmd), 0, 16)]
        [InlineData(typeof(DataAdapter_NFC_Tunnel_AddCmd), 16, 32)]
        [InlineData(typeof(DataAdapter_NFC_Tunnel_TcpCmd), 10, 16)]
        [InlineData(typeof(DataAdapter_NFC_Tunnel_TcpCmd), 15, 32)]
        public void TunnelLengthsRoundToBlocks(Type adapter, int count, int rounded)
        {
            // Made without running the constructor, which needs WPF. The rounding method uses no
            // field that the constructor sets.
            object a = RuntimeHelpers.GetUninitializedObject(adapter);
            MethodInfo round = adapter.GetMethod("_find_nearest_16bytes_for_num", BindingFlags.NonPublic | BindingFlags.Instance);
            // A zero count still gives one 16-byte block. The AddCmd adapter turns 16 into 32,
            // while the TcpCmd adapter turns 10 into 16 and 15 into 32.
            Assert.Equal(rounded, round.Invoke(a, new object[] { count }));
        }

        [Fact]
        public void SettingsFileIsReadByRow()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "0a ff 01", "", "10 20" });
            var rows = new List<List<byte>>();
            Assert.True(new DataAdapter_From_File()._Read_From_File(0, 4, rows, path));
            // Row 0 is 16 zero bytes, not read from the file. The file's lines follow as rows 1 to
            // 3.
            Assert.Equal(new byte[16], rows[0]);
            Assert.Equal(new byte[] { 0x0a, 0xff, 0x01 }, rows[1]);
            // An empty line gives an empty row, not an error.
            Assert.Empty(rows[2]);
            Assert.Equal(new byte[] { 0x10, 0x20 }, rows[3]);
            // Asking for five rows from a three-line file fails.
            Assert.False(new DataAdapter_From_File()._Read_From_File(0, 5, new List<List<byte>>(), path));
            File.Delete(path);
        }
    }
}
