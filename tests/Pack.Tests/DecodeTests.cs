/*
 * Builds analyser reply frames byte by byte and checks what the decoders, the value-code formatter
 * and the receive buffer make of them. Frame, Fill and the U16/U24/V/Row helpers put the bytes
 * together, and each test hands the finished frame to DataDecode2 (DataDecode for the test-button
 * frame). The row count, the name and the A, B, C, N strings of one row are then compared. The
 * last test feeds a frame in pieces to DataPrase, which must first get InitCode and a praseEvent
 * handler before Enqueue is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using _7760Library;
using Xunit;

namespace Pack.Tests
{
    /// <summary>
    /// The analyser's replies, AA | 09 | type | sub-view | len hi | len lo | payload | FF, built
    /// here in the layout DataDecode2 reads and decoded as MainWindow does.
    /// </summary>
    public class DecodeTests
    {
        /// <summary>
        /// The length field counts the whole frame: six header bytes, the payload and the FF. A
        /// 20-byte payload gives 27, written as 00 1B.
        /// </summary>
        static byte[] Frame(byte type, byte sub, params byte[][] parts)
        {
            byte[] body = parts.SelectMany(p => p).ToArray();
            int len = 6 + body.Length + 1;
            return new byte[] { 0xAA, 9, type, sub, (byte)(len >> 8), (byte)len }.Concat(body).Concat(new byte[] { 0xFF }).ToArray();
        }

        /// <summary>
        /// Repeats the joined units n times, so Fill(3, U16(5)) gives 00 05 00 05 00 05.
        /// </summary>
        static byte[] Fill(int n, params byte[][] unit) => Enumerable.Repeat(unit.SelectMany(u => u), n).SelectMany(u => u).ToArray();
        /// <summary>
        /// Big-endian, keeping only the low 16 or 24 bits of v.
        /// </summary>
        static byte[] U16(int v) => new[] { (byte)(v >> 8), (byte)v };
        static byte[] U24(int v) => new[] { (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        // a value code: 24-bit magnitude, then the scale byte (2 = hundredths)
        static byte[] V(int v) => U24(v).Concat(new byte[] { 2 }).ToArray();
        // a named row: function code, then A, B, C, N
        static byte[] Row(byte code, params int[] v) => new[] { code }.Concat(v.SelectMany(V)).ToArray();
        // the header row of E0, E3, E4, E6, E7: Hz 50.00
        static readonly byte[] Hdr = { 60, 0, 0x13, 0x88, 2 };

        /// <summary>
        /// Each case holds the frame, whether a Hz header row comes first, the expected row count,
        /// the row to check, its name and its values. E1 expects 18 named rows plus 200 per-phase
        /// samples, so 218. E3 expects the header, 58 rows and 50 harmonic entries, so 109, and row
        /// 59 is the first harmonic entry.
        /// </summary>
        public static IEnumerable<object[]> Frames => new[]
        {
            new object[] { Frame(0xE0, 0x00, Hdr, Row(54, 23012, 23100, 22950, 0)), true, 2, 1, "RMS", "230.12|231.00|229.50|0.00" },
            new object[] { Frame(0xE1, 0x00, Fill(18, Row(54, 23000, 0, 0, 0)), Fill(200, U16(2314)), Fill(200, U16(0)), Fill(200, U16(1)), Fill(200, U16(5))), false, 218, 18, "", "231.4|0.0|0.1|0.5" },
            new object[] { Frame(0xE2, 0x00, Row(16, 15, 25, 0, 40)), false, 1, 0, "KW", "150.00|250.00|0.00|400.00" },
            new object[] { Frame(0xE3, 0x00, Hdr, Fill(58, Row(63, 312, 0, 0, 0)), Fill(50, new byte[] { 80 }, U16(1000), U16(995), U16(1000), U16(0))), true, 109, 59, "H1%f", "100.0|99.5|100.0|0.0" },
            new object[] { Frame(0xE4, 0x00, Hdr, Row(21, 120, 0, 0, 0)), true, 2, 1, "Unbal(%)", "1.20|0.00|0.00|0.00" },
            new object[] { Frame(0xE6, 0x00, Hdr, Fill(7, Row(51, 45, 46, 47, 0)), Fill(100, U16(300), U16(10), U16(0), U16(1))), true, 108, 8, "", "30.0|1.0|0.0|0.1" },
            new object[] { Frame(0xE7, 0x00, Hdr, Fill(25, U24(23100)), Fill(25, U24(23000)), Fill(25, U24(22900)), Fill(25, U24(5))), true, 26, 25, "VRMS1/2", "231.00|230.00|229.00|0.05" },
            new object[] { Frame(0xE8, 0x10, Fill(25, U24(500)), Fill(25, U24(510)), Fill(25, U24(490)), Fill(25, U24(0))), false, 25, 24, "ARMS1/2", "50.0|51.0|49.0|0.0" },
            new object[] { Frame(0xEB, 0x06, Fill(2, V(15), V(25), V(0), V(40))), false, 2, 1, "Kva unb", "150.00|250.00|0.00|400.00" },
        };

        [Theory, MemberData(nameof(Frames))]
        public void LiveFrameOfEachTypeGivesItsRows(byte[] frame, bool header, int count, int row, string name, string values)
        {
            // Each test builds a new decoder, so no state carries over between cases.
            List<DataModel> rows = new DataDecode2().Decode7760Data(frame);

            Assert.Equal(count, rows.Count);
            // Only frames that start with Hdr have the Hz row at index 0.
            if (header)
            {
                Assert.Equal("Hz", rows[0].LineName);
                Assert.Equal("50.00", rows[0].HZValue);
            }
            DataModel r = rows[row];
            Assert.Equal(name, r.LineName);
            Assert.Equal(values, string.Join("|", r.LAValue, r.LBValue, r.LCValue, r.LNValue));
        }

        // The neutral views (InrushN, TransientN and their 60 forms) carry a VRMS and an ARMS block only.
        [Theory]
        [InlineData(0xE8, 0x50, 25)]
        [InlineData(0xE7, 0x51, 30)]
        public void NeutralFrameGivesVoltAndAmpRows(byte type, byte sub, int n)
        {
            // E7 carries the Hz header and E8 does not, so h moves every later row index by one.
            int h = type == 0xE7 ? 1 : 0;
            // Each VRMS sample is a 0x2B byte and a 24-bit value, and each ARMS sample is a 0x35
            // byte and a 24-bit value.
            byte[] frame = Frame(type, sub, h == 1 ? Hdr : new byte[0], Fill(n, new byte[] { 0x2B }, U24(23002)), Fill(n, new byte[] { 0x35 }, U24(15)));

            List<DataModel> rows = new DataDecode2().Decode7760Data(frame);

            // E7 with 30 samples expects 1 + 60 = 61 rows.
            Assert.Equal(h + 2 * n, rows.Count);
            Assert.Equal("VRMS1/2", rows[h].LineName);
            Assert.Equal("230.02", rows[h].LNValue);
            Assert.Equal("ARMS1/2", rows[h + n].LineName);
            // The raw value 15 reads as 1.5, so ARMS values are shown in tenths.
            Assert.Equal("1.5", rows.Last().LNValue);
            // Only the neutral column is filled, and the phase columns stay null.
            Assert.Null(rows[h].LAValue);
        }

        [Fact]
        public void TestButtonFrameDecodes()
        {
            // the frame MainWindow.btnTest_Click feeds in, read from its source (no WPF on Mono):
            // InrushN, 25 VRMS1/2 slots (00 59 DA/DB) then 25 ARMS1/2 zeros
            string src = File.ReadAllText(Path.Combine(ResourceTests.PackDir(), "src", "MainWindow.xaml.cs"));
            // Singleline lets .*? run across lines, from the method name to the first byte-array
            // initializer after it.
            string literal = Regex.Match(src, @"btnTest_Click.*?new byte\[\]\s*\{(.*?)\};", RegexOptions.Singleline).Groups[1].Value;
            // Convert.ToByte with base 16 takes each element with its 0x prefix.
            byte[] frame = literal.Split(',').Select(b => Convert.ToByte(b.Trim(), 16)).ToArray();
            // The length field in bytes 4 and 5 must match the literal's real size before the
            // frame is decoded.
            Assert.Equal((frame[4] << 8) + frame[5], frame.Length);

            List<DataModel> rows = new DataDecode().Decode7760Data(frame);

            Assert.Equal(50, rows.Count);
            Assert.Equal("ARMS1/2", rows[25].LineName);
            Assert.Equal("VRMS1/2", rows[0].LineName);
            Assert.Equal("230.02", rows[0].LNValue);
            Assert.Equal("230.03", rows[3].LNValue);
            Assert.Null(rows[0].LAValue);
        }

        /// <summary>
        /// 0x003039 is 12345, shown as 123.45 at scale 02. A high bit in the scale byte adds a
        /// minus sign, and 0x12 gives three decimals. Scale 05 and a leading F0 give an empty
        /// string.
        /// </summary>
        [Theory]
        [InlineData(0x00, 0x30, 0x39, 0x02, 1.0, "123.45")]
        [InlineData(0x00, 0x30, 0x39, 0x82, 1.0, "-123.45")]
        [InlineData(0x00, 0x00, 0x00, 0x81, 1.0, "-0.0")]
        [InlineData(0x00, 0x30, 0x39, 0x12, 1.0, "123.450")]
        [InlineData(0x00, 0x00, 0x0F, 0x01, 1000.0, "1500.0")]
        [InlineData(0x00, 0x30, 0x39, 0x05, 1.0, "")]
        [InlineData(0xFE, 0xEE, 0xEE, 0x02, 1.0, "- - -")]
        [InlineData(0xF0, 0x00, 0x00, 0x02, 1.0, "")]
        public void ValueCodes(byte b0, byte b1, byte b2, byte scale, double multiple, string text)
        {
            Assert.Equal(text, Tools.returnDataBy4bytes(new[] { b0, b1, b2, scale }, multiple));
        }

        [Fact]
        public void ShortOrUnknownFrame()
        {
            DataDecode2 decode = new DataDecode2();
            // Type E5 has no layout and gives no rows.
            Assert.Empty(decode.Decode7760Data(Frame(0xE5, 0x00, Row(54, 1, 1, 1, 1))));
            // Sub-view 0x99 of E8 is not known either.
            Assert.Empty(decode.Decode7760Data(Frame(0xE8, 0x99, Fill(25, U24(1)))));
            // a frame shorter than its layout throws; MainWindow drops it
            Assert.Throws<IndexOutOfRangeException>(() => decode.Decode7760Data(Frame(0xE8, 0x10, Fill(25, U24(1)))));
        }

        [Fact]
        public void ReceivedChunksGiveOneWholeFrame()
        {
            // as MainWindow feeds it: InitCode with the requested FunctionCode's bytes, then each chunk read
            ushort code = (ushort)FunctionCode.Volts4V;
            byte[] frame = Frame(0xE0, 0x00, Hdr, Row(54, 23012, 23100, 22950, 0));
            DataPrase prase = new DataPrase();
            // The code's bytes are passed high byte first, and BitConverter reads them in the
            // host's byte order.
            prase.InitCode(BitConverter.ToInt16(new[] { (byte)(code >> 8), (byte)code }, 0));
            List<byte[]> frames = new List<byte[]>();
            prase.praseEvent += data => frames.Add((byte[])data);

            // before the frame: noise and an AA that no 08/09 follows
            prase.Enqueue(new byte[] { 0x55, 0xAA, 0x01 }.Concat(frame.Take(9)).ToArray());
            // Nine bytes of the frame are not enough, so nothing is raised yet.
            Assert.Empty(frames);
            // The rest of the frame completes it.
            prase.Enqueue(frame.Skip(9).ToArray());

            // The noise before AA is dropped, and the event gets the frame exactly as built.
            Assert.Equal(frame, Assert.Single(frames));
            // Row 1 follows the Hz row.
            Assert.Equal("230.12", new DataDecode2().Decode7760Data(frames[0])[1].LAValue);

            // a late reply to the previous request, then the next frame, in one chunk
            prase.Enqueue(Frame(0xE4, 0x00, Hdr, Row(21, 120, 0, 0, 0)).Concat(frame).ToArray());
            // The chunk holds two whole frames, but only one more is raised.
            Assert.Equal(2, frames.Count);
        }
    }
}
