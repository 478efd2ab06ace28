/*
 * Turns a raw 7760 frame, given as a byte array, into a list of DataModel rows whose phase values
 * are already formatted as strings. Byte 2 of the frame picks the decoder, and most decoders then
 * use byte 3 to pick the row counts or block layout. Every decoder reads its data after a six-byte
 * prefix. Several first read a five-byte block (one name byte and a four-byte frequency) and emit
 * it as a leading row. Named 17-byte value rows (one name byte plus four 4-byte values for phases
 * A, B, C and N) or packed 16-bit and 24-bit unsigned big-endian samples follow; name lookup,
 * scaling and four-byte conversion are handed to Tools helpers. The caller must pass a frame long
 * enough for the chosen layout, because indexing past the end of the array raises
 * IndexOutOfRangeException.
 */
using System.Collections.Generic;

namespace _7760Library
{
    /// <summary>
    /// The class declares no fields, so each call works only on its argument and returns a new
    /// list. The per-type methods are public and can be called directly without the dispatcher, as
    /// long as the frame matches the layout that method reads.
    /// </summary>
    public class DataDecode2
    {
        /// <summary>
        /// 7760数据转换
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public List<DataModel> Decode7760Data(byte[] bytes)
        {
            // An unknown type byte falls through to default and this empty list is returned rather
            // than null, so callers can iterate the result without a null check.
            List<DataModel> dataModelList = new List<DataModel>();
            // Byte 2 selects the measurement type, so the frame needs at least three bytes before
            // any decoding starts. Codes 0xE5, 0xE9 and 0xEA have no case here and give an empty
            // list.
            switch (bytes[2])
            {
                case 0xE0:
                    dataModelList = DecodeVolts_Amps_Hertz(bytes);
                    break;
                case 0xE1:
                    dataModelList = DecodeScope(bytes);
                    break;
                case 0xE2:
                    dataModelList = DecodePower_Energy(bytes);
                    break;
                case 0xE3:
                    dataModelList = DecodeHarmonics(bytes);
                    break;
                case 0xE4:
                    // The 0xE4 decoder has a body that matches DecodeVolts_Amps_Hertz line for
                    // line, so both types are read with the same frequency-row plus 17-byte-row
                    // layout.
                    dataModelList = DecodeUnbalance(bytes);
                    break;
                case 0xE6:
                    dataModelList = DecodeFlicker(bytes);
                    break;
                case 0xE7:
                    dataModelList = DecodeTransient(bytes);
                    break;
                case 0xE8:
                    dataModelList = DecodeInrush(bytes);
                    break;
                case 0xEB:
                    dataModelList = DecodeRecord(bytes);
                    break;
                default:
                    break;
            }
            return dataModelList;
        }
        /// <summary>
        /// 闪变数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodeFlicker(byte[] bytes)
        {
            // The result holds one frequency row, then NoOfRows named value rows, then ListRows
            // unnamed sample rows, in frame order. Code 0x00 gives 1 + 7 + 100 = 108 items and
            // code 0x01 gives 128.
            List<DataModel> flickerDataModelList = new List<DataModel>();
            // Both counts stay 0 for an unlisted function code, so both loops are skipped and the
            // list holds only the frequency row. That row is still read, so even then the frame
            // must reach byte 10.
            int NoOfRows = 0;
            int ListRows = 0;
            // LineNum is not advanced after the frequency row, so that row and the first value row
            // both carry 0. With code 0x00 the value rows are numbered 0 to 6 and the sample rows
            // 7 to 106.
            int LineNum = 0;
            //Function字节判断数量 
            switch (bytes[3])
            {
                // Code 0x00 needs a frame of at least 930 bytes: 11 + 7×17 = 130 bytes for the
                // prefix, frequency block and value rows, plus 100×8 = 800 bytes of samples.
                case 0x00:
                    NoOfRows = 7;
                    ListRows = 100;
                    break;
                // Code 0x01 differs only in its sample count, so the frame needs at least 130 +
                // 120×8 = 1090 bytes.
                case 0x01:
                    NoOfRows = 7;
                    ListRows = 120;
                    break;
                default:
                    break;
            }
            DataModel dataModel = new DataModel();
            // Offset 6 holds the name byte of the five-byte frequency block, and Tools.NewFucName
            // turns that byte into the row's label.
            string chFuncName = Tools.NewFucName(bytes[6]);
            dataModel.LineName = chFuncName;
            dataModel.LineNum = LineNum;
            // Bytes 7 to 10 are copied in frame order into a new four-byte array and passed with
            // scale 1 to Tools.returnDataBy4bytes. The result goes into HZValue, and this row's
            // phase values are left unset.
            byte[] hzByte = new byte[] { bytes[7], bytes[8], bytes[9], bytes[10] };
            dataModel.HZValue = Tools.returnDataBy4bytes(hzByte, 1);
            flickerDataModelList.Add(dataModel);
            for (int i = 0; i < NoOfRows; i++)
            {
                // Each value row is 17 bytes: a name byte, then four 4-byte values in A, B, C, N
                // order. The +6 skips the frame prefix and the +5 skips the frequency block, so
                // row 0 starts at 11, row 1 at 28 and row 6 at 113.
                int index = i * 17 + 6 + 5;
                DataModel item = new DataModel();
                string chFucName = Tools.NewFucName(bytes[index]);
                item.LineName = chFucName;
                item.LineNum = LineNum;
                byte[] laByte = new byte[] { bytes[index + 1], bytes[index + 2], bytes[index + 3], bytes[index + 4] };
                item.LAValue = Tools.returnDataBy4bytes(laByte, 1);
                byte[] lbByte = new byte[] { bytes[index + 5], bytes[index + 6], bytes[index + 7], bytes[index + 8] };
                item.LBValue = Tools.returnDataBy4bytes(lbByte, 1);
                byte[] lcByte = new byte[] { bytes[index + 9], bytes[index + 10], bytes[index + 11], bytes[index + 12] };
                item.LCValue = Tools.returnDataBy4bytes(lcByte, 1);
                byte[] lnByte = new byte[] { bytes[index + 13], bytes[index + 14], bytes[index + 15], bytes[index + 16] };
                item.LNValue = Tools.returnDataBy4bytes(lnByte, 1);
                flickerDataModelList.Add(item);
                LineNum++;
            }
            for (int i = 0; i < ListRows; i++)
            {
                // Sample rows are 8 bytes each and start right after the last value row, at 7×17 +
                // 11 = 130. Sample 0 therefore uses bytes 130 to 137 and sample 1 starts at 138.
                // The four phases are interleaved inside each row, unlike the channel-per-block
                // layout that DecodeScope reads.
                int index = i * 8 + NoOfRows * 17 + 6 + 5;
                DataModel item = new DataModel();
                // Sample rows get an empty label. Only the frequency row and the value rows are
                // named from a frame byte.
                item.LineName = "";
                item.LineNum = LineNum;
                byte[] laByte = new byte[] { bytes[index + 0], bytes[index + 1] };
                // Two bytes form an unsigned big-endian count that is divided by 10. For example,
                // 0x01 0x2C is 300 and is shown as "30.0". The largest count, 0xFF 0xFF, shows as
                // "6553.5", so this form never yields a negative value.
                float la = (laByte[0] * 256 + laByte[1]) / 10.0f;
                // ToString("F1") formats with the current thread culture, so on some systems the
                // decimal separator is a comma.
                item.LAValue = la.ToString("F1");
                byte[] lbByte = new byte[] { bytes[index + 2], bytes[index + 3] };
                float lb = (lbByte[0] * 256 + lbByte[1]) / 10.0f;
                item.LBValue = lb.ToString("F1");
                byte[] lcByte = new byte[] { bytes[index + 4], bytes[index + 5] };
                float lc = (lcByte[0] * 256 + lcByte[1]) / 10.0f;
                item.LCValue = lc.ToString("F1");
                byte[] lnByte = new byte[] { bytes[index + 6], bytes[index + 7] };
                float ln = (lnByte[0] * 256 + lnByte[1]) / 10.0f;
                item.LNValue = ln.ToString("F1");
                flickerDataModelList.Add(item);
                LineNum++;
            }

            return flickerDataModelList;
        }

        /// <summary>
        /// 谐波数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodeHarmonics(byte[] bytes)
        {
            // The result has the same shape as the flicker result: one frequency row, NoOfRows
            // value rows, then 50 labelled harmonic rows. Code 0x00 therefore gives 1 + 58 + 50 =
            // 109 items.
            List<DataModel> harmonicDataModelList = new List<DataModel>();
            int NoOfRows = 0;
            int ListRows = 0;
            int LineNum = 0;
            //Function字节判断数量
            switch (bytes[3])
            {
                // Only the value-row count changes between function codes (58, 55, 57 or 56),
                // which moves where the harmonic rows begin. An unlisted code leaves both counts
                // at 0 and returns just the frequency row.
                case 0x00:
                    // For 0x00 the harmonic rows begin at 58×17 + 11 = 997 and end at 997 + 50×9 =
                    // 1447, which is the minimum frame length.
                    NoOfRows = 58;
                    ListRows = 50;
                    break;
                case 0x10:
                    // For 0x10 the harmonic rows begin at 55×17 + 11 = 946, so the frame needs at
                    // least 946 + 450 = 1396 bytes.
                    NoOfRows = 55;
                    ListRows = 50;
                    break;
                case 0x20:
                    // For 0x20 the harmonic rows begin at 57×17 + 11 = 980, so the frame needs at
                    // least 1430 bytes.
                    NoOfRows = 57;
                    ListRows = 50;
                    break;
                case 0x30:
                    // For 0x30 the harmonic rows begin at 56×17 + 11 = 963, so the frame needs at
                    // least 1413 bytes.
                    NoOfRows = 56;
                    ListRows = 50;
                    break;
                default:
                    break;
            }
            DataModel dataModel = new DataModel();
            // The frequency block is read before the row counts are used, so a frame with an
            // unlisted code still needs at least 11 bytes to avoid an IndexOutOfRangeException
            // here.
            string chFuncName = Tools.NewFucName(bytes[6]);
            dataModel.LineName = chFuncName;
            dataModel.LineNum = LineNum;
            byte[] hzByte = new byte[] { bytes[7], bytes[8], bytes[9], bytes[10] };
            dataModel.HZValue = Tools.returnDataBy4bytes(hzByte, 1);
            harmonicDataModelList.Add(dataModel);
            for (int i = 0; i < NoOfRows; i++)
            {
                // Value rows start at 11 and step 17 bytes. For code 0x00 the last one is row 57,
                // which starts at 11 + 57×17 = 980 and ends at byte 996, just before the harmonic
                // rows.
                int index = i * 17 + 6 + 5;
                DataModel item = new DataModel();
                string chFucName = Tools.NewFucName(bytes[index]);
                item.LineName = chFucName;
                item.LineNum = LineNum;
                byte[] laByte = new byte[] { bytes[index + 1], bytes[index + 2], bytes[index + 3], bytes[index + 4] };
                item.LAValue = Tools.returnDataBy4bytes(laByte, 1);
                byte[] lbByte = new byte[] { bytes[index + 5], bytes[index + 6], bytes[index + 7], bytes[index + 8] };
                item.LBValue = Tools.returnDataBy4bytes(lbByte, 1);
                byte[] lcByte = new byte[] { bytes[index + 9], bytes[index + 10], bytes[index + 11], bytes[index + 12] };
                item.LCValue = Tools.returnDataBy4bytes(lcByte, 1);
                byte[] lnByte = new byte[] { bytes[index + 13], bytes[index + 14], bytes[index + 15], bytes[index + 16] };
                item.LNValue = Tools.returnDataBy4bytes(lnByte, 1);
                harmonicDataModelList.Add(item);
                LineNum++;
            }
            for (int i = 0; i < ListRows; i++)
            {
                // Harmonic rows are 9 bytes: a name byte, then four 2-byte phase values. That is
                // one byte more per row than a flicker sample row, because each row carries its
                // own label. Row i starts i×9 bytes past the value rows, so with 58 value rows row
                // 0 is at 997 and row 1 at 1006.
                int index = i * 9 + NoOfRows * 17 + 6 + 5;
                DataModel item = new DataModel();
                // Unlike flicker samples, each harmonic row takes its label from its own name byte
                // through Tools.NewFucName.
                item.LineName = Tools.NewFucName(bytes[index]);
                item.LineNum = LineNum;
                byte[] laByte = new byte[] { bytes[index + 1], bytes[index + 2] };
                // The value is read as unsigned 16-bit tenths, as in the flicker samples. For
                // example, 0x00 0x0F is 15 and is shown as "1.5".
                float la = (laByte[0] * 256 + laByte[1]) / 10.0f;
                item.LAValue = la.ToString("F1");
                byte[] lbByte = new byte[] { bytes[index + 3], bytes[index + 4] };
                float lb = (lbByte[0] * 256 + lbByte[1]) / 10.0f;
                item.LBValue = lb.ToString("F1");
                byte[] lcByte = new byte[] { bytes[index + 5], bytes[index + 6] };
                float lc = (lcByte[0] * 256 + lcByte[1]) / 10.0f;
                item.LCValue = lc.ToString("F1");
                byte[] lnByte = new byte[] { bytes[index + 7], bytes[index + 8] };
                float ln = (lnByte[0] * 256 + lnByte[1]) / 10.0f;
                item.LNValue = ln.ToString("F1");
                harmonicDataModelList.Add(item);
                // LineNum carries on from the value rows, so with code 0x00 the harmonic rows are
                // numbered 58 to 107.
                LineNum++;
            }

            return harmonicDataModelList;
        }

        /// <summary>
        /// 浪涌数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodeInrush(byte[] bytes)
        {
            // No frequency row is read here. The first sample sits at offset 6, and every item in
            // the list comes from the sample blocks.
            List<DataModel> inrushDataModelList = new List<DataModel>();
            int NoOfRows = 0;
            // Voltage counts are divided by 100 and shown with two decimals. Current counts are
            // divided by 10 and shown with one. The URMS block uses the voltage divisor.
            float vrms = 100;
            float arms = 10;
            // LineNum runs from 0 upward across all blocks of a frame. With three 25-slot blocks,
            // the rows are numbered 0 to 74.
            int LineNum = 0;

            // The function code picks the layout. Codes 0x00-0x03, 0x10 and 0x11 hold four phase
            // blocks of 3-byte samples. Codes 0x20-0x41 hold one phase's VRMS, ARMS and URMS
            // blocks of 4-byte slots, 0x50-0x51 the neutral's VRMS and ARMS only. In every listed
            // code, an even low nibble means 25 samples and an odd one means 30. Unlisted codes
            // return an empty list.
            switch (bytes[3])
            {
                // Four-phase voltage layout: the A, B, C and N blocks each hold NoOfRows 3-byte
                // samples back to back. With 25 samples the blocks start at 6, 81, 156 and 231, so
                // the frame needs at least 306 bytes.
                case 0x00:
                case 0x02:
                    NoOfRows = 25;                    
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        // Each output row collects sample i from all four blocks, so the number of
                        // rows equals the sample count, not four times it.
                        int index = i * 3 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        // Three bytes form an unsigned big-endian 24-bit count. For example, 0x00
                        // 0x59 0xD8 is 23000, which divided by 100 is shown as "230.00". A float
                        // holds any 24-bit count exactly, so only the division and the formatting
                        // round.
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        // Adding NoOfRows×3 steps from phase A's block to the same sample in phase
                        // B's block. The multiples 6 and 9 reach phases C and N in the same way.
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Same layout as 0x00 but with 30 samples: the blocks start at 6, 96, 186 and 276,
                // so the frame needs at least 366 bytes.
                case 0x01:
                case 0x03:
                    NoOfRows = 30;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 3 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Current layout that matches the 25-sample voltage layout byte for byte, but is
                // labelled ARMS1/2 and divided by 10. For example, a count of 0x00 0x00 0x7B (123)
                // is shown as "12.3".
                case 0x10:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 3 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Current layout with 30 samples: the blocks start at 6, 96, 186 and 276, and the
                // frame needs at least 366 bytes.
                case 0x11:
                    NoOfRows = 30;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 3 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Single-phase layout with 4-byte slots: VRMS starts at 6, ARMS at 6 + 25×4 = 106
                // and URMS at 206, ending at byte 305. It gives 75 items, and each item has only
                // LAValue set.
                case 0x20:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        // The first byte of each 4-byte slot is skipped and the next three are
                        // read as the 24-bit count, so slot 0 uses bytes 7 to 9 and slot 1 uses
                        // bytes 11 to 13.
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        // NoOfRows×4 skips the whole VRMS block, so ARMS sample i lies exactly 100
                        // bytes after VRMS sample i.
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        // NoOfRows×8 skips both earlier blocks. The URMS counts use the voltage
                        // divisor of 100 and two decimals.
                        int index = i * 4 + 6 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The 30-slot version of the phase-A layout: VRMS starts at 6, ARMS at 126 and
                // URMS at 246, so the frame needs 366 bytes and 90 items result.
                case 0x21:
                    NoOfRows = 30;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Same three-block 25-slot layout as 0x20, but the values go into LBValue, so
                // LAValue, LCValue and LNValue stay unset on every row.
                case 0x30:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The 30-slot layout with values in LBValue: the blocks start at 6, 126 and 246.
                case 0x31:
                    NoOfRows = 30;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Same three-block 25-slot layout, but the values go into LCValue only: the blocks
                // start at 6, 106 and 206.
                case 0x40:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The 30-slot layout with values in LCValue: the blocks start at 6, 126 and 246,
                // and 90 items result.
                case 0x41:
                    NoOfRows = 30;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;

                    }
                    break;
                // With 25 slots, VRMS starts at 6 and ARMS at 106, so the frame needs 206 bytes
                // and 50 items result.
                case 0x50:
                    // Neutral: VRMS and ARMS blocks only (no URMS), and only LNValue is filled.
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The two 30-slot blocks end at byte 245, so the frame needs 246 bytes and 60
                // items result.
                case 0x51:
                    // Neutral with 30 slots per block: blocks start at 6 and 126.
                    NoOfRows = 30;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        inrushDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Nothing is added before the switch in this decoder, unlike in DecodeTransient,
                // so this branch leaves the list with no items at all.
                default:
                    break;
            }

            return inrushDataModelList;
        }
        /// <summary>
        /// 功率能量数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodePower_Energy(byte[] bytes)
        {
            List<DataModel> PowerDataModelList = new List<DataModel>();
            int LineNum = 0;
            // The row count comes from the frame length, not from the function byte. Each 17-byte
            // row follows the six-byte prefix, and trailing bytes that do not make a full row are
            // ignored. A 74-byte frame gives (74 − 6) / 17 = 4 rows, and so does an 80-byte frame.
            // Frames shorter than 23 bytes give no rows, because C# integer division truncates
            // toward zero.
            int NoOfRows = (bytes.Length - 6) / 17;
            for (int i = 0; i < NoOfRows; i++)
            {
                // No frequency block comes first here, so the rows start directly at offset 6: row
                // 0 at 6, row 1 at 23 and row 2 at 40.
                int index = i * 17 + 6;
                DataModel item = new DataModel();
                string chFucName = Tools.NewFucName(bytes[index]);
                item.LineName = chFucName;
                item.LineNum = LineNum;
                // The scale factor comes from Tools.GetMultiple applied to the row's name byte.
                // The same byte therefore drives both the label and the scale, and all four phase
                // values in a row share one factor.
                double multiple= Tools.GetMultiple(bytes[index]);
                byte[] laByte = new byte[] { bytes[index + 1], bytes[index + 2], bytes[index + 3], bytes[index + 4] };
                item.LAValue = Tools.returnDataBy4bytes(laByte, multiple);
                byte[] lbByte = new byte[] { bytes[index + 5], bytes[index + 6], bytes[index + 7], bytes[index + 8] };
                item.LBValue = Tools.returnDataBy4bytes(lbByte, multiple);
                byte[] lcByte = new byte[] { bytes[index + 9], bytes[index + 10], bytes[index + 11], bytes[index + 12] };
                item.LCValue = Tools.returnDataBy4bytes(lcByte, multiple);
                byte[] lnByte = new byte[] { bytes[index + 13], bytes[index + 14], bytes[index + 15], bytes[index + 16] };
                item.LNValue = Tools.returnDataBy4bytes(lnByte, multiple);
                PowerDataModelList.Add(item);
                LineNum++;
            }

            return PowerDataModelList;
        }

        /// <summary>
        /// 事件解析
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public List<DataModel> DecodeRecord(byte[] bytes)
        {
            List<DataModel> PowerDataModelList = new List<DataModel>();
            int LineNum = 0;
            // Labels come from a list chosen by the function byte, not from the frame, because
            // these rows carry no name byte.
            List<string> lineNameList = Tools.getEBLineName(bytes[3]);
            // Rows are 16 bytes after the six-byte prefix. A 70-byte frame holds (70 − 6) / 16 = 4
            // rows, and any leftover bytes are dropped.
            int NoOfRows = (bytes.Length - 6) / 16;
            for (int i = 0; i < NoOfRows; i++)
            {
                int index = i * 16 + 6;
                DataModel item = new DataModel();
                // The label list is indexed by row number, so it must have at least as many
                // entries as the frame has rows. List<T> throws ArgumentOutOfRangeException when
                // indexed past its end.
                string chFucName = lineNameList[LineNum];
                item.LineName = chFucName;
                item.LineNum = LineNum;
                // The scale comes from the GetMultiple overload that takes the label string, since
                // there is no name byte to pass.
                double multiple = Tools.GetMultiple(chFucName);
                // Each row is four 4-byte values starting at the row's first byte. Row 0 uses
                // bytes 6–9 for A, 10–13 for B, 14–17 for C and 18–21 for N.
                byte[] laByte = new byte[] { bytes[index + 0], bytes[index + 1], bytes[index + 2], bytes[index + 3] };
                item.LAValue = Tools.returnDataBy4bytes(laByte, multiple);
                byte[] lbByte = new byte[] { bytes[index + 4], bytes[index + 5], bytes[index + 6], bytes[index + 7] };
                item.LBValue = Tools.returnDataBy4bytes(lbByte, multiple);
                byte[] lcByte = new byte[] { bytes[index + 8], bytes[index + 9], bytes[index + 10], bytes[index + 11] };
                item.LCValue = Tools.returnDataBy4bytes(lcByte, multiple);
                byte[] lnByte = new byte[] { bytes[index + 12], bytes[index + 13], bytes[index + 14], bytes[index + 15] };
                item.LNValue = Tools.returnDataBy4bytes(lnByte, multiple);
                PowerDataModelList.Add(item);
                LineNum++;
            }
            return PowerDataModelList;
        }

        /// <summary>
        /// 波形数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodeScope(byte[] bytes)
        {
            List<DataModel> scopeDataModelList = new List<DataModel>();
            int NoOfRows = 0;  //数值行数
            int ListRows = 0;  //波形行数
            int LineNum = 0;
            bool waveFlag = false; //判断是否为波形
            // Codes 0x00 to 0x02 carry 18 value rows and four waveform channels. Codes 0x10, 0x20,
            // 0x30 and 0x40 carry 20 value rows and only two channels. Any other code leaves every
            // count at zero, so the list comes back empty.
            switch (bytes[3])
            {
                case 0x00:
                case 0x01:
                case 0x02:
                    // For these codes the samples start at 18×17 + 6 = 312, followed by four
                    // channels of 400 bytes each, so the frame needs at least 1912 bytes.
                    NoOfRows = 18;
                    ListRows = 200;
                    waveFlag = true;
                    break;
                case 0x10:
                case 0x20:
                case 0x30:
                case 0x40:
                    // Samples start at 20×17 + 6 = 346. With only two channels read, the frame
                    // needs at least 1146 bytes.
                    NoOfRows = 20;
                    ListRows = 200;
                    waveFlag = false;
                    break;
                default:
                    break;
            }

            for (int i = 0; i < NoOfRows; i++)
            {
                // No frequency block comes before the value rows here; they begin at 6. The last
                // of 18 rows starts at 6 + 17×17 = 295 and ends at 311.
                int index = i * 17 + 6;
                DataModel item = new DataModel();
                string chFucName = Tools.NewFucName(bytes[index]);
                item.LineName = chFucName;
                item.LineNum = LineNum;
                byte[] laByte = new byte[] { bytes[index + 1], bytes[index + 2], bytes[index + 3], bytes[index + 4] };
                // Each value goes to Tools.returnDataBy4bytes with scale 1.0, the same fixed scale
                // the frequency-row decoders use.
                item.LAValue = Tools.returnDataBy4bytes(laByte, 1.0d);
                byte[] lbByte = new byte[] { bytes[index + 5], bytes[index + 6], bytes[index + 7], bytes[index + 8] };
                item.LBValue = Tools.returnDataBy4bytes(lbByte, 1.0d);
                byte[] lcByte = new byte[] { bytes[index + 9], bytes[index + 10], bytes[index + 11], bytes[index + 12] };
                item.LCValue = Tools.returnDataBy4bytes(lcByte, 1.0d);
                byte[] lnByte = new byte[] { bytes[index + 13], bytes[index + 14], bytes[index + 15], bytes[index + 16] };
                item.LNValue = Tools.returnDataBy4bytes(lnByte, 1.0d);
                scopeDataModelList.Add(item);
                LineNum++;
            }
            // This loop produces exactly 200 sample rows after the value rows. Their numbering
            // continues from the value rows, so the four-channel codes give rows 18 to 217.
            for (int i = 0; i < ListRows; i++)
            {
                // Here index is the fixed start of the waveform area, not a per-row position. The
                // sample offset i×2 is added inside each read.
                int index = NoOfRows * 17 + 6;
                DataModel item = new DataModel();
                item.LineName = "";
                item.LineNum = LineNum;
                if (waveFlag==true)
                {
                    // Waveform samples are stored channel by channel: 200 two-byte samples for A,
                    // then B at +400, C at +800 and N at +1200. With a base of 312, sample 5 of
                    // channel C is read from bytes 312 + 800 + 10 = 1122 and 1123.
                    byte[] laByte = new byte[] { bytes[index + i * 2 + 0], bytes[index + 1 + i * 2] };
                    // These are unsigned 16-bit tenths, as in the flicker samples, so the shown
                    // values range from "0.0" to "6553.5".
                    float la = (laByte[0] * 256 + laByte[1]) / 10.0f;
                    item.LAValue = la.ToString("F1");
                    byte[] lbByte = new byte[] { bytes[index + 400 + i * 2], bytes[index + 401 + i * 2] };
                    float lb = (lbByte[0] * 256 + lbByte[1]) / 10.0f;
                    item.LBValue = lb.ToString("F1");
                    byte[] lcByte = new byte[] { bytes[index + 800 + i * 2], bytes[index + 801 + i * 2] };
                    float lc = (lcByte[0] * 256 + lcByte[1]) / 10.0f;
                    item.LCValue = lc.ToString("F1");
                    byte[] lnByte = new byte[] { bytes[index + 1200 + i * 2], bytes[index + 1201 + i * 2] };
                    float ln = (lnByte[0] * 256 + lnByte[1]) / 10.0f;
                    item.LNValue = ln.ToString("F1");                    
                }else
                {
                    // The two-channel codes read only the first two channel blocks, into LAValue
                    // and LBValue. LCValue and LNValue stay unset on these rows.
                    byte[] laByte = new byte[] { bytes[index + i * 2 + 0], bytes[index + 1 + i * 2] };
                    float la = (laByte[0] * 256 + laByte[1]) / 10.0f;
                    item.LAValue = la.ToString("F1");
                    byte[] lbByte = new byte[] { bytes[index + 400 + i * 2], bytes[index + 401 + i * 2] };
                    float lb = (lbByte[0] * 256 + lbByte[1]) / 10.0f;
                    item.LBValue = lb.ToString("F1");                    
                }
                scopeDataModelList.Add(item);
                LineNum++;
            }
            return scopeDataModelList;
        }

        /// <summary>
        /// 异常数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodeTransient(byte[] bytes)
        {
            List<DataModel> transientDataModelList = new List<DataModel>();
            int NoOfRows = 0;
            int LineNum = 0;
            // These are the same divisors as in DecodeInrush: counts over 100 give two-decimal
            // voltages and counts over 10 give one-decimal currents.
            float vrms = 100;
            float arms = 10;
            // Unlike DecodeInrush, a frequency row is read first from offsets 6 to 10, before the
            // function code is checked. Any call that returns therefore yields at least this row,
            // and every sample block below starts 5 bytes later than its inrush counterpart.
            DataModel dataModel = new DataModel();
            string chFuncName = Tools.NewFucName(bytes[6]);
            dataModel.LineName = chFuncName;
            dataModel.LineNum = LineNum;
            byte[] hzByte = new byte[] { bytes[7], bytes[8], bytes[9], bytes[10] };
            // Bytes 7 to 10 pass through Tools.returnDataBy4bytes with scale 1.0 into HZValue; the
            // phase fields of this row stay unset.
            dataModel.HZValue = Tools.returnDataBy4bytes(hzByte, 1.0d);
            transientDataModelList.Add(dataModel);

            // LineNum is not advanced after the frequency row, so the first sample row also
            // carries 0. With three 25-slot blocks the sample rows run from 0 to 74.
            switch (bytes[3])
            {
                // Four 3-byte blocks of 25 voltage samples start at 11, 86, 161 and 236, so the
                // frame needs at least 311 bytes.
                case 0x00:
                case 0x02:
                    NoOfRows = 25;               
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        // Phase A's sample i sits at 11 + 3i, so sample 2 uses bytes 17 to 19. The
                        // other phases are reached by adding multiples of NoOfRows×3.
                        int index = i * 3 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        // The 24-bit big-endian count is divided by 100. For example, 0x00 0x5A
                        // 0x3C is 23100 and is shown as "231.00".
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // With 30 samples the four blocks start at 11, 101, 191 and 281, so the frame
                // needs at least 371 bytes.
                case 0x01:
                case 0x03:
                    NoOfRows = 30; 
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 3 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Current samples use the same 25-sample offsets as code 0x00 but are divided by
                // 10. For example, 0x00 0x01 0xF4 is 500 and is shown as "50.0".
                case 0x10:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 3 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The 30-sample current blocks start at 11, 101, 191 and 281, with one decimal in
                // each formatted value.
                case 0x11:
                    NoOfRows = 30;                     
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 3 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index] & 0xFF) << 16) | ((bytes[index + 1] & 0xFF) << 8) | ((bytes[index + 2] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        int lb = ((bytes[index + NoOfRows * 3] & 0xFF) << 16) | ((bytes[index + NoOfRows * 3 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 3 + 2] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        int lc = ((bytes[index + NoOfRows * 6] & 0xFF) << 16) | ((bytes[index + NoOfRows * 6 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 6 + 2] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        int ln = ((bytes[index + NoOfRows * 9] & 0xFF) << 16) | ((bytes[index + NoOfRows * 9 + 1] & 0xFF) << 8) | ((bytes[index + NoOfRows * 9 + 2] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Phase-A layout with 4-byte slots: VRMS starts at 11, ARMS at 111 and URMS at
                // 211, ending at byte 310. The result is 75 sample rows plus the frequency row, 76
                // items, with only LAValue filled.
                case 0x20:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        // The first byte of each slot is skipped, so slot 0 reads bytes 12 to 14
                        // and slot 1 reads bytes 16 to 18.
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // With 30 slots the blocks start at 11, 131 and 251, so the frame needs 371 bytes
                // and the list ends with 91 items.
                case 0x21:
                    NoOfRows = 30;                     
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / arms;
                        item.LAValue = laFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int la = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float laFloat = la / vrms;
                        item.LAValue = laFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Same 25-slot layout as 0x20, but the values go into LBValue only: the blocks
                // start at 11, 111 and 211.
                case 0x30:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The 30-slot layout with values in LBValue: the blocks start at 11, 131 and 251.
                case 0x31:
                    NoOfRows = 30;                    
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / arms;
                        item.LBValue = lbFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lb = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lbFloat = lb / vrms;
                        item.LBValue = lbFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The 25-slot layout with values in LCValue: the blocks start at 11, 111 and 211.
                case 0x40:
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The 30-slot layout with values in LCValue: 90 sample rows after the frequency
                // row.
                case 0x41:
                    NoOfRows = 30;                   
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / arms;
                        item.LCValue = lcFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 8;
                        DataModel item = new DataModel();
                        item.LineName = "URMS1/2";
                        item.LineNum = LineNum;
                        int lc = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lcFloat = lc / vrms;
                        item.LCValue = lcFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // VRMS starts at 11 and ARMS at 111, so the frame needs 211 bytes and 51 items
                // result, counting the frequency row.
                case 0x50:
                    // Neutral: VRMS and ARMS blocks only (no URMS), and only LNValue is filled.
                    NoOfRows = 25;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // The two blocks end at byte 250, giving 60 sample rows plus the frequency row.
                case 0x51:
                    // Neutral with 30 slots: blocks start at 11 and 131.
                    NoOfRows = 30;
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5;
                        DataModel item = new DataModel();
                        item.LineName = "VRMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / vrms;
                        item.LNValue = lnFloat.ToString("F2");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    for (int i = 0; i < NoOfRows; i++)
                    {
                        int index = i * 4 + 6 + 5 + NoOfRows * 4;
                        DataModel item = new DataModel();
                        item.LineName = "ARMS1/2";
                        item.LineNum = LineNum;
                        int ln = ((bytes[index + 1] & 0xFF) << 16) | ((bytes[index + 2] & 0xFF) << 8) | ((bytes[index + 3] & 0xFF));
                        float lnFloat = ln / arms;
                        item.LNValue = lnFloat.ToString("F1");
                        transientDataModelList.Add(item);
                        LineNum++;
                    }
                    break;
                // Any other function code returns just the frequency row read before the switch.
                default:
                    break;
            }
            

            return transientDataModelList;
        }

        /// <summary>
        /// 不平衡数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodeUnbalance(byte[] bytes)
        {
            List<DataModel> unbalanceDataModelList = new List<DataModel>();
            int LineNum = 0;
            // The row count comes from the length minus the prefix and the frequency block. A
            // 79-byte frame gives (79 − 11) / 17 = 4 rows. Frames of 11 to 27 bytes give only the
            // frequency row, and shorter ones throw while it is being read.
            int NoOfRows = (bytes.Length - 6 - 5) / 17;

            DataModel dataModel = new DataModel();
            // The frequency block's name byte at offset 6 labels the leading row, and bytes 7 to
            // 10 fill its HZValue.
            string chFuncName = Tools.NewFucName(bytes[6]);
            dataModel.LineName = chFuncName;
            // LineNum is not advanced after this row, so it and the first value row are both 0. A
            // 4-row frame gives LineNum values 0, 0, 1, 2 and 3.
            dataModel.LineNum = LineNum;
            byte[] hzByte = new byte[] { bytes[7], bytes[8], bytes[9], bytes[10] };
            dataModel.HZValue = Tools.returnDataBy4bytes(hzByte, 1.0d);
            unbalanceDataModelList.Add(dataModel);
            for (int i = 0; i < NoOfRows; i++)
            {
                // Rows start at 11 and step 17 bytes. Row 3 starts at 62 and ends at 78, the last
                // byte of a 79-byte frame.
                int index = i * 17 + 6 + 5;
                DataModel item = new DataModel();
                string chFucName = Tools.NewFucName(bytes[index]);
                item.LineName = chFucName;
                item.LineNum = LineNum;
                byte[] laByte = new byte[] { bytes[index + 1], bytes[index + 2], bytes[index + 3], bytes[index + 4] };
                // The scale is fixed at 1.0 for every value here, unlike DecodePower_Energy, which
                // asks Tools.GetMultiple for each row.
                item.LAValue = Tools.returnDataBy4bytes(laByte, 1.0d);
                byte[] lbByte = new byte[] { bytes[index + 5], bytes[index + 6], bytes[index + 7], bytes[index + 8] };
                item.LBValue = Tools.returnDataBy4bytes(lbByte, 1.0d);
                byte[] lcByte = new byte[] { bytes[index + 9], bytes[index + 10], bytes[index + 11], bytes[index + 12] };
                item.LCValue = Tools.returnDataBy4bytes(lcByte, 1.0d);
                byte[] lnByte = new byte[] { bytes[index + 13], bytes[index + 14], bytes[index + 15], bytes[index + 16] };
                item.LNValue = Tools.returnDataBy4bytes(lnByte, 1.0d);
                unbalanceDataModelList.Add(item);
                LineNum++;
            }
            return unbalanceDataModelList;
        }

        /// <summary>
        /// V A Hz数据解析
        /// </summary>
        /// <param name="bytes"></param>
        public List<DataModel> DecodeVolts_Amps_Hertz(byte[] bytes)
        {
            List<DataModel> VAHzDataModelList = new List<DataModel>();
            int LineNum = 0;
            // The count is derived from the length in the same way as in DecodeUnbalance. A
            // 96-byte frame gives (96 − 11) / 17 = 5 rows.
            int NoOfRows = (bytes.Length - 6 - 5) / 17;

            DataModel dataModel = new DataModel();
            string chFuncName = Tools.NewFucName(bytes[6]);
            dataModel.LineName = chFuncName;
            dataModel.LineNum = LineNum;
            byte[] hzByte = new byte[] { bytes[7], bytes[8], bytes[9], bytes[10] };
            // The frequency is decoded with scale 1.0 and stored only in HZValue, leaving this
            // row's phase fields unset.
            dataModel.HZValue = Tools.returnDataBy4bytes(hzByte, 1.0d);
            VAHzDataModelList.Add(dataModel);
            for (int i = 0; i < NoOfRows; i++)
            {
                // Row 4 of a 96-byte frame starts at 11 + 4×17 = 79 and ends at 95. Its name byte
                // comes first, then the A, B, C and N values.
                int index = i * 17 + 6 + 5;
                DataModel item = new DataModel();
                string chFucName = Tools.NewFucName(bytes[index]);
                item.LineName = chFucName;
                item.LineNum = LineNum;
                byte[] laByte = new byte[] { bytes[index + 1], bytes[index + 2], bytes[index + 3], bytes[index + 4] };
                item.LAValue = Tools.returnDataBy4bytes(laByte, 1.0d);
                byte[] lbByte = new byte[] { bytes[index + 5], bytes[index + 6], bytes[index + 7], bytes[index + 8] };
                item.LBValue = Tools.returnDataBy4bytes(lbByte, 1.0d);
                byte[] lcByte = new byte[] { bytes[index + 9], bytes[index + 10], bytes[index + 11], bytes[index + 12] };
                item.LCValue = Tools.returnDataBy4bytes(lcByte, 1.0d);
                byte[] lnByte = new byte[] { bytes[index + 13], bytes[index + 14], bytes[index + 15], bytes[index + 16] };
                item.LNValue = Tools.returnDataBy4bytes(lnByte, 1.0d);
                // Each row is appended after the frequency row, so the result holds NoOfRows + 1
                // items, which is 6 for a 96-byte frame.
                VAHzDataModelList.Add(item);
                LineNum++;
            }
            return VAHzDataModelList;
        }

    }
}
