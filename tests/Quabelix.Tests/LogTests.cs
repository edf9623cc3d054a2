/*
 * Checks the decoding of event records from both command families and the wireless log figures
 * against values worked out by hand. Records are passed as boxed bytes, the form the read commands
 * hand out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Tabs;
using Xunit;

namespace Quabelix.Tests
{
    public class LogTests
    {
        /// <summary>
        /// Boxes each byte as object, so the test data matches the List&lt;object&gt; that a
        /// command's reply fills.
        /// </summary>
        private static List<object> _boxed(params byte[] b)
        {
            return b.Select(x => (object)x).ToList();
        }

        [Fact]
        public void TcpEventRecord_ElapsedTicksAndStatus()
        {
            // 90061 s = 1 day 01:01:01, in 100 ns ticks big-endian; bytes 8..11 unread
            List<object> rec = _boxed(0x00, 0x00, 0x00, 0xD1, 0xB0, 0x8A, 0x04, 0x80, 9, 9, 9, 9,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x10, 0x2A);
            EventErrorItem item = EventErrorItem._FromTcpRecord(4, 2, rec);
            Assert.Equal("1days 01:01:01", item.TimeStamp);
            // The status is the eight bytes 12 to 19 as sixteen hex digits: 00 00 00 00 00 00 10
            // 2A.
            Assert.Equal("0x000000000000102A", item.Status);
            Assert.Equal("REMOTE", item.Unit);
            // a record cut before the status throws; EventError._UpdateTunnel turns that into a failed read
            Assert.Throws<ArgumentOutOfRangeException>(() => EventErrorItem._FromTcpRecord(1, 0, rec.Take(12).ToList()));
        }

        [Fact]
        public void AddEventRecord_SecondsAndStatus_ShortRecordHasNoTime()
        {
            // byte 0 skipped, 0x00015F90 = 90000 s, then the status bytes
            EventErrorItem item = EventErrorItem._FromAddRecord(1, 0, _boxed(0x05, 0x00, 0x01, 0x5F, 0x90, 0x00, 0x12, 0x34));
            Assert.Equal("1days 01:00:00", item.TimeStamp);
            // The status here is the three bytes after the seconds, so the add record's status has
            // six hex digits against the TCP record's sixteen.
            Assert.Equal("0x001234", item.Status);
            Assert.Equal("BASE", item.Unit);
            // A four-byte record ends before the last seconds byte. It gives an empty timestamp
            // instead of throwing, unlike the short TCP record above.
            Assert.Equal("", EventErrorItem._FromAddRecord(1, 0, _boxed(0x05, 0x00, 0x01, 0x5F)).TimeStamp);
        }

        [Fact]
        public void ReportRates_RetryRateAccumulatedRateAndRssi()
        {
            WirelessLogReport report = new WirelessLogReport();
            byte[] b = new byte[71];
            b[70] = 10;  // packets base to remote
            // With a zero retry sum the rate is 0, not a division by zero.
            Assert.Equal(0d, report._calcRetryRate(b.ToList()));   // retry bins sum to 0
            b[4] = 10;   // retry bin 0
            b[8] = 20;   // retry bin 1
            Assert.Equal(0.25, report._calcRetryRate(b.ToList()));  // 10 / (30 + 10)
            Assert.Equal(0.5, report._calcAccumulatedSuccessRate(new List<uint> { 2, 3, 5, 10 }, 1));
            // 0xFF38 read as a signed 16-bit value is -200, which the report gives as -2.0.
            Assert.Equal(-2.0, report._calcRssi(0xFF, 0x38));
            // The packet count is read at index 70, so a 70-byte list throws instead of giving a
            // rate.
            Assert.Throws<ArgumentOutOfRangeException>(() => report._calcRetryRate(b.Take(70).ToList()));
        }

        [Fact]
        public void WchInfo_CountersRssiAndPer()
        {
            byte[] b = new byte[69];
            b[0] = 3;
            b[4] = 200;              // sent
            b[8] = 190;              // received
            b[12] = 2;               // comm errors
            b[14] = 15;              // response average
            b[16] = 100;             // response longest
            b[17] = 0xFF; b[18] = 0x38;
            // Byte 19 set to 1 is what the item shows as "ON".
            b[19] = 1;
            WirelessLogItem item = WirelessLogItem._FromWchInfo(_boxed(b));
            Assert.Equal(3, item.WCH);
            Assert.Equal(190u, item.ReceivedPackets);
            Assert.Equal(2u, item.CommError);
            Assert.Equal(15u, item.ResponseA);
            Assert.Equal(100u, item.ResponseL);
            Assert.Equal(-2.0, item.RSSI);
            Assert.Equal("ON", item.SimulationOn);
            // PER is (200 - 190) / 200 = 5 %. The expected text is formatted with the same "0.00"
            // pattern, so the check holds under any culture's decimal sign.
            Assert.Equal((5.0).ToString("0.00"), item.PER);
        }
    }
}
