/*
 * Turns instrument frames that start with 0xAA and end with 0xFF into lists of DataModel rows.
 * Each row holds a line name, a running row number and up to four phase values, all as display
 * strings. Decode7760Data checks the two frame markers, then dispatches on bytes 1 and 2 to one
 * private decoder, which reads fixed offsets in the frame. Four-byte fields go through
 * returnDataBy4bytes and formatByScale; two- and three-byte fields are read big-endian and divided
 * by 10 or 100 in place. All decoders share the instance field lineNum, so concurrent calls on one
 * instance share one counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace _7760Library
{
    public class DataDecode
    {
        /// <summary>
        /// Running row number stamped into DataModel.LineNum. Decode7760Data zeroes it before each
        /// frame, and DecodeV9EB, DecodeV10DA and DecodeV9DA zero it again themselves. Decoders
        /// differ on whether they increment before or after stamping a row. In DecodeV8E0 the
        /// header row gets 0 and the records 1, 2, 3…; in DecodeV9E1 the first record already gets
        /// 0.
        /// </summary>
        int lineNum = 0;
        /// <summary>
        /// Writes a fixed console message followed by text; it touches no decoder state.
        /// </summary>
        public void TestFunc(string text)
        {
            Console.WriteLine("你调用了动态链接库！" + text);
        }

        //64字节的数据包
        #region
        //根据总返回标志位 分解数据
        //1.测量数据和波动数据
        public List<DataModel> Decode7760Data(byte[] datas)
        {
            // Zeroing here makes row numbers start fresh for every frame, whatever the previous
            // call left in the field.
            lineNum = 0;
            // The list starts empty and stays empty when a marker check fails or no code below
            // matches, so callers get an empty list rather than null. A zero-length array throws
            // IndexOutOfRangeException on datas[0].
            List<DataModel> list = new List<DataModel>();

            //数据加验证
            if (datas[0] == 0xAA && datas[datas.Length - 1] == 0xFF)
            {
                // datas[1] chooses the group (0x08, 0x09 or 0x0A) and datas[2] chooses the decoder
                // within it. A pair that is not listed leaves the list empty.
                if (datas[1] == 0x08)//数据类型
                {
                    if (datas[2] == 0xE0)
                    {
                        list = DecodeV8E0(datas);
                    }
                    else if (datas[2] == 0xE2)
                    {
                        list = DecodeV8E2(datas);
                    }
                    else if (datas[2] == 0xE4)
                    {
                        list = DecodeV8E4(datas);
                    }
                }
                else if (datas[1] == 0x09)
                {
                    if (datas[2] == 0xE0)
                    {
                        list = DecodeV9E0(datas);
                    }
                    // This test is a separate if, not part of the chain above. An 0xE0 frame is
                    // therefore decoded by DecodeV9E0 first and then also checked against the
                    // codes below; none of them match, so the DecodeV9E0 result is what is
                    // returned.
                    if (datas[2] == 0xE1)
                    {
                        list = DecodeV9E1(datas);
                    }
                    else if (datas[2] == 0xE3)
                    {
                        list = DecodeV9E3(datas);
                    }
                    else if (datas[2] == 0xE6)
                    {
                        list = DecodeV9E6(datas);
                    }
                    else if (datas[2] == 0xE7)
                    {
                        list = DecodeV9E7(datas);
                    }
                    else if (datas[2] == 0xE8)
                    {
                        list = DecodeV9E8(datas);

                        //测试代码
                        ModelAllData m = TestPrase.DecodeV9E8_New_09_05(datas);
                    }
                    else if (datas[2] == 0xEB)
                    {
                        list = DecodeV9EB(datas);
                    }
                    else if (datas[2] == 0xDA)
                    {
                        // Whole-frame decoder with a fixed header block followed by 400-sample
                        // tables; see DecodeV9DA for the offsets.
                        list = DecodeV9DA(datas);//32个int16 + 8个数据
                    }

                }
                else if (datas[1] == 0x0A)
                {
                    if (datas[2] == 0xDA)
                    {
                        // Like the 0x09 branch, but with 380-sample tables; see DecodeV10DA.
                        list = DecodeV10DA(datas);//32个int16 + 8个数据
                    }
                    //查询当前程序运行  
                    else if (datas[2] == 0xD2)
                    {
                        int X = (int)datas[6];
                        int Y = (int)datas[7];
                        int C = (int)datas[8];
                        int Asfas = (int)datas[9];
                        string resultretStr = X.ToString() + "." + Y.ToString() + "." + C.ToString() + "." + Asfas.ToString();
                        // The reply is a single row whose only field set is HardVersion; LineName,
                        // LineNum and the phase values stay at their defaults.
                        DataModel vd = new DataModel();
                        vd.HardVersion = resultretStr;
                        list.Add(vd);
                    }
                }


            }

            return list;
        }

        /// <summary>
        /// 解析E0接收的报文信息
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private List<DataModel> DecodeV8E0(byte[] bytes)
        {
            // Frame layout: byte 6 is a name byte and bytes 7 to 10 a four-byte value, which
            // together form a header row holding HZValue. After that come 17-byte records from
            // byte 11, each one name byte followed by four four-byte values for A, B, C and N.
            List<DataModel> list = new List<DataModel>();
            //第一组数据包含三个时间
            DataModel m = new DataModel();
            string LineName = Tools.NewFucName(bytes[6]);
            m.LineName = LineName;
            // The header row takes the counter as Decode7760Data left it (0). The records
            // increment first, so they are numbered 1, 2, 3…
            m.LineNum = lineNum;
            byte[] hzByte = { bytes[7], bytes[8], bytes[9], bytes[10] };
            m.HZValue = returnDataBy4bytes(hzByte); ;
            list.Add(m);
            // The loop stops at the 0xFF trailer at Length - 1, but checks only each record's
            // start. With Length 97 it reads records at 11, 28, 45, 62 and 79, and the last one
            // ends at byte 95. If the record area is not a whole multiple of 17 bytes, the last
            // record reads past the end and throws.
            for (int i = 11; i < bytes.Length - 1; i += 17)
            {
                //70个字节 共5组数据
                DataModel n = new DataModel();
                lineNum++;
                string LineName1 = Tools.NewFucName(bytes[i]);
                n.LineName = LineName1;
                n.LineNum = lineNum;
                // Each four-byte group is three big-endian magnitude bytes plus a scale byte;
                // returnDataBy4bytes turns it into text, for example 00 5B CC 02 becomes "235.00".
                byte[] aa = { bytes[i + 1], bytes[i + 2], bytes[i + 3], bytes[i + 4] };
                n.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[i + 5], bytes[i + 6], bytes[i + 7], bytes[i + 8] };
                n.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[i + 9], bytes[i + 10], bytes[i + 11], bytes[i + 12] };
                n.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[i + 13], bytes[i + 14], bytes[i + 15], bytes[i + 16] };
                n.LNValue = returnDataBy4bytes(dd);
                list.Add(n);
            }

            return list;
        }

        private List<DataModel> DecodeV9E0(byte[] bytes)
        {
            // Same layout and numbering as DecodeV8E0: a header row with HZValue from bytes 6 to
            // 10, then 17-byte records from byte 11 up to the trailer.
            List<DataModel> list = new List<DataModel>();
            //第一组数据包含三个时间
            DataModel m = new DataModel();
            string LineName = Tools.NewFucName(bytes[6]);
            m.LineName = LineName;
            m.LineNum = lineNum;
            byte[] hzByte = { bytes[7], bytes[8], bytes[9], bytes[10] };
            m.HZValue = returnDataBy4bytes(hzByte); ;
            list.Add(m);
            // Same stopping rule as in DecodeV8E0: with Length 97 it reads five records, and a
            // record area that is not a multiple of 17 bytes makes the last read throw.
            for (int i = 11; i < bytes.Length - 1; i += 17)
            {
                //70个字节 共5组数据
                DataModel n = new DataModel();
                lineNum++;
                string LineName1 = Tools.NewFucName(bytes[i]);
                n.LineName = LineName1;
                n.LineNum = lineNum;
                byte[] aa = { bytes[i + 1], bytes[i + 2], bytes[i + 3], bytes[i + 4] };
                n.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[i + 5], bytes[i + 6], bytes[i + 7], bytes[i + 8] };
                n.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[i + 9], bytes[i + 10], bytes[i + 11], bytes[i + 12] };
                n.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[i + 13], bytes[i + 14], bytes[i + 15], bytes[i + 16] };
                n.LNValue = returnDataBy4bytes(dd);
                list.Add(n);
            }
            return list;
        }

        /// <summary>
        ///      解析报文信息E1
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private List<DataModel> DecodeV9E1(byte[] bytes)
        {
            // Reads a fixed number of 17-byte records from byte 6, then 200 two-byte samples per
            // channel starting right after them. bytes[3] selects how many records there are and
            // whether two or four sample channels follow.
            List<DataModel> resultl = new List<DataModel>();

            int listcount = 16;
            int num = 0;
            bool isTwo = false;
            // Codes 0x00 to 0x02 give 18 records and four channels. Any other code gives 20
            // records and two channels.
            if (bytes[3] == 0x00 || bytes[3] == 0x01 || bytes[3] == 0x02)
            {
                //PST模式下  4个大数据  以及 312个小数据 
                listcount = 18;
                // 312 is where the 18 records end: 6 + 18 × 17 = 312. In the same way, 346 = 6 +
                // 20 × 17 for the 20-record case.
                num = 312;
                isTwo = true;
            }
            else
            {
                listcount = 20;
                num = 346;
                isTwo = false;
            }

            //小数据换算规则为  xx.xxxx

            //前面单条数据一样
            for (int i = 0; i < listcount; i++)
            {

                // Record i starts at 6 + 17 × i. Its first byte is the name byte and the next 16
                // bytes are the four phase values.
                int offsetByte = i * 17 + 6;
                DataModel n = new DataModel();
                string LineName = Tools.NewFucName(bytes[offsetByte]);
                n.LineName = LineName;
                // Rows are stamped before the increment at the end of the loop, so the first
                // record carries 0.
                n.LineNum = lineNum;
                byte[] aa = { bytes[offsetByte + 1], bytes[offsetByte + 2], bytes[offsetByte + 3], bytes[offsetByte + 4] };
                n.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[offsetByte + 5], bytes[offsetByte + 6], bytes[offsetByte + 7], bytes[offsetByte + 8] };
                n.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[offsetByte + 9], bytes[offsetByte + 10], bytes[offsetByte + 11], bytes[offsetByte + 12] };
                n.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[offsetByte + 13], bytes[offsetByte + 14], bytes[offsetByte + 15], bytes[offsetByte + 16] };
                n.LNValue = returnDataBy4bytes(dd);
                resultl.Add(n);
                // One console line per record with its number and name; this output does not
                // change the result.
                Console.WriteLine($"当前的line num:{lineNum},line name:{LineName}");
                lineNum++;
            }
            // Each channel is a block of 200 big-endian 16-bit samples, so channel blocks are 400
            // bytes apart. In four-channel mode the frame needs at least 312 + 1600 bytes before
            // the trailer; in two-channel mode it needs 346 + 800.
            for (int j = 0; j < 200; j++)
            {
                //波形波动也要换算
                DataModel m = new DataModel();
                // Sample rows get an empty name, which sets them apart from the named records
                // before them.
                m.LineName = "";
                m.LineNum = lineNum;
                if (isTwo)
                {
                    byte[] aa = { bytes[num + j * 2], bytes[num + 1 + j * 2] };
                    // High byte × 256 plus low byte, divided by 10. For example 0x09 and 0x2E give
                    // 2350, so the value is 235.0, shown as "235.0".
                    float A = (aa[0] * 256 + aa[1]) / 10.0f;

                    m.LAValue = A.ToString("F1");//换算
                    byte[] bb = { bytes[num + 400 + j * 2], bytes[num + 401 + j * 2] };
                    float B = (bb[0] * 256 + bb[1]) / 10.0f;
                    m.LBValue = B.ToString("F1");//换算
                    byte[] cc = { bytes[num + 800 + j * 2], bytes[num + 801 + j * 2] };
                    float C = (cc[0] * 256 + cc[1]) / 10.0f;
                    m.LCValue = C.ToString("F1");//换算

                    //4,4的时候
                    byte[] dd = { bytes[num + 1200 + j * 2], bytes[num + 1201 + j * 2] };
                    float D = (dd[0] * 256 + dd[1]) / 10.0f;
                    m.LNValue = D.ToString("F1");//N线电压
                }
                else
                {
                    // In two-channel mode only LAValue and LBValue are set; LCValue and LNValue
                    // keep their defaults.
                    byte[] aa = { bytes[num + j * 2], bytes[num + 1 + j * 2] };
                    float A = (aa[0] * 256 + aa[1]) / 10.0f;
                    m.LAValue = A.ToString("F1");//换算
                    byte[] bb = { bytes[num + 400 + j * 2], bytes[num + 401 + j * 2] };
                    float B = (bb[0] * 256 + bb[1]) / 10.0f;
                    m.LBValue = B.ToString("F1");//换算
                }
                resultl.Add(m);
                lineNum++;
            }
            return resultl;
        }

        /// <summary>
        ///      解析报文信息E2
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private List<DataModel> DecodeV8E2(byte[] bytes)
        {
            // This frame has no header row. 17-byte records start at byte 6 and run up to the 0xFF
            // trailer. The counter is incremented before stamping, so the first record is numbered
            // 1.
            List<DataModel> list = new List<DataModel>();
            // A record area that is not a multiple of 17 bytes makes the last record read past the
            // array and throw.
            for (int i = 6; i < bytes.Length - 1; i += 17)
            {
                DataModel n = new DataModel();
                lineNum++;
                string LineName = Tools.NewFucName(bytes[i]);
                n.LineName = LineName;
                n.LineNum = lineNum;
                byte[] aa = { bytes[i + 1], bytes[i + 2], bytes[i + 3], bytes[i + 4] };
                n.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[i + 5], bytes[i + 6], bytes[i + 7], bytes[i + 8] };
                n.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[i + 9], bytes[i + 10], bytes[i + 11], bytes[i + 12] };
                n.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[i + 13], bytes[i + 14], bytes[i + 15], bytes[i + 16] };
                n.LNValue = returnDataBy4bytes(dd);
                list.Add(n);
            }
            return list;
        }

        /// <summary>
        ///      解析报文信息E3
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private List<DataModel> DecodeV9E3(byte[] bytes)
        {
            // Header row with HZValue from bytes 6 to 10, then num 17-byte records from byte 11,
            // then 50 nine-byte entries starting right after those records.
            List<DataModel> list = new List<DataModel>();
            DataModel m = new DataModel();
            string LineName = Tools.NewFucName(bytes[6]);
            m.LineName = LineName;
            // The counter is not advanced after the header row. The header and the first record
            // therefore both carry the same LineNum (0 after a dispatcher reset).
            m.LineNum = lineNum;
            byte[] hzByte = { bytes[7], bytes[8], bytes[9], bytes[10] };
            m.HZValue = returnDataBy4bytes(hzByte); ;
            // Prints the decoded HZ text to the console; this does not affect the returned list.
            Console.WriteLine("解析到的HZ为:{0}", m.HZValue);
            list.Add(m);

            //t1v2a3 1,2,3 电压THD 9组 每组70;
            //t1v2c3 16,17 电压THD 9组 每组70;
            //t1v1c3 0 电流THD 58组 每组70;
            //t2v2a3 32 电压THD 55组 每组70;
            //t2v1a3 48 电流THD 56组 每组70;
            //t3v2a3 64 电压频谱 57组 每组70;
            //t3v1a3 80 电流频谱  48组 每组70;

            int num = 9;
            int offsetk = 0;
            // bytes[3] sets the record count: 0x00 gives 58, 0x10 gives 55, 0x20 gives 57, 0x30
            // gives 56, and any other code keeps the default of 9.
            if (bytes[3] == 0x00)
            {
                num = 58;
            }
            else if (bytes[3] == 0x10)
            {
                num = 55;
            }
            else if (bytes[3] == 0x20)
            {
                num = 57;
            }
            else if (bytes[3] == 0x30)
            {
                num = 56;
            }
            // This offset is where the records end: 11 + num × 17. For num = 9 it is 164, and the
            // 50 entries then end at 164 + 450 = 614.
            offsetk = num * 17 + 6 + 5;
            for (int i = 0; i < num; i++)
            {
                DataModel n = new DataModel();
                // Record i starts at 11 + 17 × i, so the name byte is read there and the four
                // values follow.
                LineName = Tools.NewFucName(bytes[i * 17 + 11]);
                n.LineName = LineName;
                n.LineNum = lineNum;
                byte[] aa = { bytes[i * 17 + 12], bytes[i * 17 + 13], bytes[i * 17 + 14], bytes[i * 17 + 15] };
                n.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[i * 17 + 16], bytes[i * 17 + 17], bytes[i * 17 + 18], bytes[i * 17 + 19] };
                n.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[i * 17 + 20], bytes[i * 17 + 21], bytes[i * 17 + 22], bytes[i * 17 + 23] };
                n.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[i * 17 + 24], bytes[i * 17 + 25], bytes[i * 17 + 26], bytes[i * 17 + 27] };
                n.LNValue = returnDataBy4bytes(dd);
                list.Add(n);
                lineNum++;
            }
            //后面的数据
            for (int i = 0; i < 50; i++)
            {
                DataModel n = new DataModel();
                // Each entry has one name byte, then four big-endian 16-bit values divided by 10
                // for A, B, C and N.
                n.LineName = Tools.NewFucName(bytes[offsetk + 0 + i * 9]);
                n.LineNum = lineNum;
                byte[] xxd = { bytes[offsetk + 1 + i * 9], bytes[offsetk + 2 + i * 9] };
                // For example 0x00 and 0x7B give 123, which is shown as "12.3".
                float A = (xxd[0] * 256 + xxd[1]) / 10.0f;

                n.LAValue = A.ToString("F1");//换算
                byte[] bb = { bytes[offsetk + 3 + i * 9], bytes[offsetk + 4 + i * 9] };
                float B = (bb[0] * 256 + bb[1]) / 10.0f;
                n.LBValue = B.ToString("F1");//换算
                byte[] cc = { bytes[offsetk + 5 + i * 9], bytes[offsetk + 6 + i * 9] };
                float C = (cc[0] * 256 + cc[1]) / 10.0f;
                n.LCValue = C.ToString("F1");//换算

                //4,4的时候
                byte[] dd = { bytes[offsetk + 7 + i * 9], bytes[offsetk + 8 + i * 9] };
                float D = (dd[0] * 256 + dd[1]) / 10.0f;
                n.LNValue = D.ToString("F1");//N线电压
                list.Add(n);
                lineNum++;
            }

            return list;
        }
        /// <summary>
        ///      解析报文信息E4
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private List<DataModel> DecodeV8E4(byte[] bytes)
        {
            // Same layout and numbering as DecodeV8E0: a header row with HZValue from bytes 6 to
            // 10, then 17-byte records from byte 11 up to the trailer.
            List<DataModel> list = new List<DataModel>();
            DataModel m = new DataModel();
            string LineName = Tools.NewFucName(bytes[6]);
            m.LineName = LineName;
            m.LineNum = lineNum;
            byte[] hzByte = { bytes[7], bytes[8], bytes[9], bytes[10] };
            m.HZValue = returnDataBy4bytes(hzByte); ;
            list.Add(m);
            // The records must fill the space up to Length - 1 exactly in 17-byte steps, or the
            // last four-byte read runs past the end of the array and throws.
            for (int i = 11; i < bytes.Length - 1; i += 17)
            {
                DataModel n = new DataModel();
                lineNum++;
                string LineName1 = Tools.NewFucName(bytes[i]);
                n.LineName = LineName1;
                n.LineNum = lineNum;
                byte[] aa = { bytes[i + 1], bytes[i + 2], bytes[i + 3], bytes[i + 4] };
                n.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[i + 5], bytes[i + 6], bytes[i + 7], bytes[i + 8] };
                n.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[i + 9], bytes[i + 10], bytes[i + 11], bytes[i + 12] };
                n.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[i + 13], bytes[i + 14], bytes[i + 15], bytes[i + 16] };
                n.LNValue = returnDataBy4bytes(dd);
                list.Add(n);
            }

            return list;
        }
        /// <summary>
        ///      解析报文信息E6
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private List<DataModel> DecodeV9E6(byte[] bytes)
        {
            // Header row with HZValue, then six 17-byte records from byte 11, then 100 or 120
            // eight-byte rows of four 16-bit values.
            List<DataModel> list = new List<DataModel>();
            DataModel m = new DataModel();
            string LineName = Tools.NewFucName(bytes[6]);
            m.LineName = LineName;
            m.LineNum = lineNum;
            byte[] hzByte = { bytes[7], bytes[8], bytes[9], bytes[10] };
            m.HZValue = returnDataBy4bytes(hzByte); ;
            list.Add(m);

            //谐波统计值 用一个中断 转发相应数据
            int listoff = 6;//统数据
            // bytes[3] equal to 0x00 keeps 100 rows; any other code gives 120. The 120-row case
            // reads up to byte 113 + 960 - 1 = 1072.
            int dataoff = 100;//闪烁数值

            if (bytes[3] == 0x00)
            {
                dataoff = 100;
            }
            else
            {
                dataoff = 120;
            }

            // 6 + 6 × 17 + 5 = 113, the byte just after the six records, which start at 11 and
            // take 102 bytes.
            int offset = 6 + 6 * 17 + 5;
            for (int i = 0; i < listoff; i++)
            {
                // Incrementing before stamping makes the header 0, the six records 1 to 6, and the
                // eight-byte rows 7 onward.
                lineNum++;

                DataModel n = new DataModel();
                string LineName1 = Tools.NewFucName(bytes[i * 17 + 11]);
                n.LineName = LineName1;
                n.LineNum = lineNum;
                byte[] aa = { bytes[i * 17 + 12], bytes[i * 17 + 13], bytes[i * 17 + 14], bytes[i * 17 + 15] };
                n.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[i * 17 + 16], bytes[i * 17 + 17], bytes[i * 17 + 18], bytes[i * 17 + 19] };
                n.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[i * 17 + 20], bytes[i * 17 + 21], bytes[i * 17 + 22], bytes[i * 17 + 23] };
                n.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[i * 17 + 24], bytes[i * 17 + 25], bytes[i * 17 + 26], bytes[i * 17 + 27] };
                n.LNValue = returnDataBy4bytes(dd);
                list.Add(n);
            }

            // The window moves forward 8 bytes per row, one two-byte value for each of the four
            // phases, so rows do not share values.
            for (int j = 0; j < dataoff; j++)
            {
                lineNum++;
                // 100个闪要换算 %
                DataModel m1 = new DataModel();
                m1.LineNum = lineNum;
                byte[] aa = { bytes[offset + j * 8], bytes[offset + 1 + j * 8] };
                // Same scaling as elsewhere: high × 256 + low, divided by 10, formatted with one
                // decimal place.
                float A = (aa[0] * 256 + aa[1]) / 10.0f;
                m1.LAValue = A.ToString("F1");//换算
                byte[] bb = { bytes[offset + 2 + j * 8], bytes[offset + 3 + j * 8] };
                float B = (bb[0] * 256 + bb[1]) / 10.0f;
                m1.LBValue = B.ToString("F1");//换算
                byte[] cc = { bytes[offset + 4 + j * 8], bytes[offset + 5 + j * 8] };
                float C = (cc[0] * 256 + cc[1]) / 10.0f;
                m1.LCValue = C.ToString("F1");//换算

                byte[] dd = { bytes[offset + 6 + j * 8], bytes[offset + 7 + j * 8] };
                float D = (dd[0] * 256 + dd[1]) / 10.0f;
                m1.LNValue = D.ToString("F1");//N线电压
                // For row 98 only, the two raw N bytes are written to the console as hex through
                // ToHexString; the decoded value is unaffected.
                if (j == 98)
                {
                    Console.WriteLine("需要解析的N是:{0}", ToHexString(dd));
                }
                list.Add(m1);
            }


            return list;
        }
        private List<DataModel> DecodeV9E7(byte[] bytes)
        {
            // Header row with HZValue, then rows whose count and layout depend on bytes[3]. Mode
            // codes 0x00 to 0x11 give four-channel rows of 24-bit values. The 0x2X to 0x5X codes
            // give three groups of four-byte records, each filling one chosen phase.
            List<DataModel> list = new List<DataModel>();
            DataModel m = new DataModel();
            string LineName = Tools.NewFucName(bytes[6]);
            m.LineName = LineName;
            m.LineNum = lineNum;
            // Unlike the E0 decoders, the counter is advanced right after the header, so the first
            // data row is numbered one higher than the header.
            lineNum++;

            byte[] hzByte = { bytes[7], bytes[8], bytes[9], bytes[10] };
            m.HZValue = returnDataBy4bytes(hzByte); ;
            list.Add(m);

            //这个数据有点太多了 涉及到3个数据类型 闪烁 谐波 波动 
            //基频数据
            int PinCi = 25;
            int phase = 0;
            bool isVoltage = true;
            //判断口令描述是多少
            if (bytes[3] == 0x00)
            {
                PinCi = 25;
                isVoltage = true;
                phase = 0;
            }
            else if (bytes[3] == 0x01)
            {
                PinCi = 30;
                isVoltage = true;
                phase = 0;
            }
            else if (bytes[3] == 0x02)
            {
                PinCi = 25;
                isVoltage = true;
                phase = 0;
            }
            else if (bytes[3] == 0x03)
            {
                PinCi = 30;
                isVoltage = true;
                phase = 0;
            }
            // The two chains are separate ifs, but each code matches at most one branch in total,
            // so the later chain never overrides a value set by the first.
            if (bytes[3] == 0x10)
            {
                PinCi = 25;
                isVoltage = false;
                phase = 0;
            }
            else if (bytes[3] == 0x11)
            {
                PinCi = 30;
                isVoltage = false;
                phase = 0;
            }
            else if (bytes[3] == 0x20)
            {
                // isVoltage is left true in these branches. The phase 1 to 4 path below does not
                // read it and uses fixed divisors for each group.
                PinCi = 75;
                phase = 1;
            }
            else if (bytes[3] == 0x21)
            {
                PinCi = 90;
                phase = 1;
            }
            else if (bytes[3] == 0x30)
            {
                PinCi = 75;
                phase = 2;
            }
            else if (bytes[3] == 0x31)
            {
                PinCi = 90;
                phase = 2;
            }
            else if (bytes[3] == 0x40)
            {
                PinCi = 75;
                phase = 3;
            }
            else if (bytes[3] == 0x41)
            {
                PinCi = 90;
                phase = 3;
            }
            else if (bytes[3] == 0x50)
            {
                PinCi = 50;
                phase = 4;
            }
            else if (bytes[3] == 0x51)
            {
                PinCi = 60;
                phase = 4;
            }

            //基频数据3个字节表示0.001

            if (phase == 0)
            {
                //每3个字节做以为
                for (int j = 0; j < PinCi; j++)
                {
                    // The -1 offsets the +1 on each read, so for j = 0 the bytes read are 11, 12
                    // and 13.
                    int norNum = j * 3 + 6 + 5 - 1;
                    //我需要多创建一条数据
                    DataModel modelt = new DataModel();
                    // Current modes 0x10 and 0x11 label the rows "ARMS1/2"; every other phase-0
                    // code labels them "VRMS1/2".
                    if (bytes[3] == 0x10 || bytes[3] == 0x11)
                    {
                        modelt.LineName = "ARMS1/2";
                    }
                    else
                    {
                        modelt.LineName = "VRMS1/2";
                    }
                    modelt.LineNum = lineNum;

                    byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                    // Three bytes are read big-endian as an unsigned 24-bit value. For example
                    // 0x00, 0x5B and 0xCC give 23500, which is shown as "235.00" under voltage
                    // scaling (÷100) or "2350.0" under current scaling (÷10).
                    int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));

                    if (isVoltage)
                    {
                        float DD = (A / 100.0f);//换算
                        modelt.LAValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (A / 10.0f);
                        modelt.LAValue = (DD).ToString("F1");
                    }

                    byte[] bb = { bytes[norNum + 1 + PinCi * 3], bytes[norNum + 2 + PinCi * 3], bytes[norNum + 3 + PinCi * 3] };
                    int B = ((bb[0] & 0xff) << 16) | ((bb[1] & 0xff) << 8) | ((bb[2] & 0xff));
                    if (isVoltage)
                    {
                        float DD = (B / 100.0f);//换算
                        modelt.LBValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (B / 10.0f);//换算
                        modelt.LBValue = DD.ToString("F1");
                    }
                    byte[] cc = { bytes[norNum + 1 + PinCi * 3 * 2], bytes[norNum + 2 + PinCi * 3 * 2], bytes[norNum + 3 + PinCi * 3 * 2] };
                    int C = ((cc[0] & 0xff) << 16) | ((cc[1] & 0xff) << 8) | ((cc[2] & 0xff));
                    if (isVoltage)
                    {
                        float DD = (C / 100.0f);//换算
                        modelt.LCValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (C / 10.0f);//换算
                        modelt.LCValue = DD.ToString("F1");

                    }

                    byte[] dd = { bytes[norNum + 1 + PinCi * 3 * 3], bytes[norNum + 2 + PinCi * 3 * 3], bytes[norNum + 3 + PinCi * 3 * 3] };
                    int D = ((dd[0] & 0xff) << 16) | ((dd[1] & 0xff) << 8) | ((dd[2] & 0xff));
                    if (isVoltage)
                    {
                        float DD = (D / 100.0f);//换算
                        modelt.LNValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (D / 10.0f);//换算
                        modelt.LNValue = DD.ToString("F1");

                    }
                    lineNum++;
                    list.Add(modelt);
                }
            }
            else
            {
                // In the phase 1..4 modes PinCi counts three groups of records, so num = PinCi / 3
                // records per group; for example 75 gives 25.
                int num = PinCi / 3;
                for (int j = 0; j < num; j++)
                {
                    // These records are 4 bytes, one name byte then a 24-bit value; only the phase
                    // chosen by phase is filled and the other three phase values are left unset.
                    int norNum = j * 4 + 6 + 5;
                    DataModel modelt = new DataModel();
                    string LineName1 = Tools.NewFucName(bytes[norNum]);
                    modelt.LineName = LineName1;
                    modelt.LineNum = lineNum;
                    if (phase == 1)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LAValue = (DD).ToString("F2");
                    }
                    else if (phase == 2)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LBValue = (DD).ToString("F2");
                    }
                    else if (phase == 3)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LCValue = (DD).ToString("F2");

                    }
                    else if (phase == 4)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LNValue = (DD).ToString("F2");
                    }
                    lineNum++;
                    list.Add(modelt);
                }
                for (int j = 0; j < num; j++)
                {
                    // The second group starts num records later: with num 30 it begins at byte 11
                    // + 120 = 131 and is scaled by ÷10 instead of ÷100.
                    int norNum = (j + num) * 4 + 6 + 5;
                    DataModel modelt = new DataModel();
                    string LineName1 = Tools.NewFucName(bytes[norNum]);
                    modelt.LineName = LineName1;
                    modelt.LineNum = lineNum;

                    if (phase == 1)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LAValue = (DD).ToString("F1");
                    }
                    else if (phase == 2)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LBValue = (DD).ToString("F1");
                    }
                    else if (phase == 3)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LCValue = (DD).ToString("F1");
                    }
                    else if (phase == 4)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LNValue = (DD).ToString("F1");
                    }
                    lineNum++;
                    list.Add(modelt);
                }
                for (int j = 0; j < num; j++)
                {
                    // The third group starts after 2 × num records. Its name byte is skipped and
                    // every row is labelled "URMS1/2".
                    int norNum = (j + num + num) * 4 + 6 + 5;
                    DataModel modelt = new DataModel();
                    modelt.LineName = "URMS1/2";
                    modelt.LineNum = lineNum;
                    if (phase == 1)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LAValue = (DD).ToString("F2");
                    }
                    else if (phase == 2)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LBValue = (DD).ToString("F2");
                    }
                    else if (phase == 3)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LCValue = (DD).ToString("F2");
                    }
                    else if (phase == 4)
                    {
                        byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LNValue = (DD).ToString("F2");
                    }
                    lineNum++;
                    list.Add(modelt);
                }
            }
            return list;
        }

        private List<DataModel> DecodeV9E8(byte[] bytes)
        {
            // Same mode table as DecodeV9E7, but there is no header row and data starts at byte 6.
            // Phase 0 reads four channel blocks of PinCi three-byte values. Phases 1 to 4 read
            // four-byte records, each a name byte and a 24-bit value.
            List<DataModel> list = new List<DataModel>();
            //这里需要进行口令判断
            int PinCi = 25;
            int phase = 0;
            bool isVoltage = true;
            //判断口令描述是多少
            if (bytes[3] == 0x00)
            {
                PinCi = 25;
                isVoltage = true;
                phase = 0;
            }
            else if (bytes[3] == 0x01)
            {
                PinCi = 30;
                isVoltage = true;
                phase = 0;
            }
            else if (bytes[3] == 0x02)
            {
                PinCi = 25;
                isVoltage = true;
                phase = 0;
            }
            else if (bytes[3] == 0x03)
            {
                PinCi = 30;
                isVoltage = true;
                phase = 0;
            }
            // As in DecodeV9E7, the two if chains never both match one code, and an unlisted code
            // falls back to PinCi 25, voltage scaling and phase 0.
            if (bytes[3] == 0x10)
            {
                PinCi = 25;
                isVoltage = false;
                phase = 0;
            }
            else if (bytes[3] == 0x11)
            {
                PinCi = 30;
                isVoltage = false;
                phase = 0;
            }
            else if (bytes[3] == 0x20)
            {
                PinCi = 75;
                phase = 1;
            }
            else if (bytes[3] == 0x21)
            {
                PinCi = 90;
                phase = 1;
            }
            else if (bytes[3] == 0x30)
            {
                PinCi = 75;
                phase = 2;
            }
            else if (bytes[3] == 0x31)
            {
                PinCi = 90;
                phase = 2;
            }
            else if (bytes[3] == 0x40)
            {
                PinCi = 75;
                phase = 3;
            }
            else if (bytes[3] == 0x41)
            {
                PinCi = 90;
                phase = 3;
            }
            else if (bytes[3] == 0x50)
            {
                PinCi = 50;
                phase = 4;
            }
            else if (bytes[3] == 0x51)
            {
                PinCi = 60;
                phase = 4;
            }

            //基频数据3个字节表示0.001

            if (phase == 0)
            {
                //每3个字节做以为
                for (int j = 0; j < PinCi; j++)
                {
                    // norNum + 1 is the first byte read, so for j = 0 the value comes from bytes 6
                    // to 8. The B, C and N blocks follow at strides of PinCi × 3 bytes.
                    int norNum = j * 3 + 6 - 1;
                    //我需要多创建一条数据



                    DataModel modelt = new DataModel();
                    // Rows are stamped before the increment, so the first row carries 0 after the
                    // dispatcher reset.
                    modelt.LineNum = lineNum;
                    if (bytes[3] == 0x10 || bytes[3] == 0x11)
                    {
                        modelt.LineName = "ARMS1/2";
                    }
                    else
                    {
                        modelt.LineName = "VRMS1/2";
                    }
                    byte[] aa = { bytes[norNum + 1], bytes[norNum + 2], bytes[norNum + 3] };
                    int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));

                    if (isVoltage)
                    {
                        float DD = (A / 100.0f);//换算
                        modelt.LAValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (A / 10.0f);
                        modelt.LAValue = (DD).ToString("F1");
                    }

                    byte[] bb = { bytes[norNum + 1 + PinCi * 3], bytes[norNum + 2 + PinCi * 3], bytes[norNum + 3 + PinCi * 3] };
                    int B = ((bb[0] & 0xff) << 16) | ((bb[1] & 0xff) << 8) | ((bb[2] & 0xff));
                    if (isVoltage)
                    {
                        float DD = (B / 100.0f);//换算
                        modelt.LBValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (B / 10.0f);//换算
                        modelt.LBValue = DD.ToString("F1");
                    }
                    byte[] cc = { bytes[norNum + 1 + PinCi * 3 * 2], bytes[norNum + 2 + PinCi * 3 * 2], bytes[norNum + 3 + PinCi * 3 * 2] };
                    int C = ((cc[0] & 0xff) << 16) | ((cc[1] & 0xff) << 8) | ((cc[2] & 0xff));
                    if (isVoltage)
                    {
                        float DD = (C / 100.0f);//换算
                        modelt.LCValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (C / 10.0f);//换算
                        modelt.LCValue = DD.ToString("F1");

                    }

                    byte[] dd = { bytes[norNum + 1 + PinCi * 3 * 3], bytes[norNum + 2 + PinCi * 3 * 3], bytes[norNum + 3 + PinCi * 3 * 3] };
                    int D = ((dd[0] & 0xff) << 16) | ((dd[1] & 0xff) << 8) | ((dd[2] & 0xff));
                    if (isVoltage)
                    {
                        float DD = (D / 100.0f);//换算
                        modelt.LNValue = DD.ToString("F2");
                    }
                    else
                    {
                        float DD = (D / 10.0f);//换算
                        modelt.LNValue = DD.ToString("F1");

                    }
                    lineNum++;
                    list.Add(modelt);
                }
            }
            else
            {
                // A phase view carries three groups (VRMS, ARMS, URMS), the neutral view (phase 4)
                // only the first two.
                int num = PinCi / (phase == 4 ? 2 : 3);
                for (int j = 0; j < num; j++)
                {
                    // Records are four bytes each from byte 6. The name byte is at norNum + 6 and
                    // the 24-bit value at norNum + 7 to + 9.
                    int norNum = j * 4;
                    DataModel modelt = new DataModel();
                    string LineName1 = Tools.NewFucName(bytes[norNum + 6]);
                    modelt.LineName = LineName1;
                    modelt.LineNum = lineNum;



                    if (phase == 1)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LAValue = (DD).ToString("F2");
                    }
                    else if (phase == 2)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LBValue = (DD).ToString("F2");
                    }
                    else if (phase == 3)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LCValue = (DD).ToString("F2");

                    }
                    else if (phase == 4)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;
                        modelt.LNValue = (DD).ToString("F2");
                    }
                    lineNum++;
                    list.Add(modelt);

                }
                for (int j = 0; j < num; j++)
                {
                    // The second group starts right after the first num records and is scaled by
                    // ÷10 with one decimal place.
                    int norNum = (j + num) * 4;
                    DataModel modelt = new DataModel();
                    string LineName1 = Tools.NewFucName(bytes[norNum + 6]);
                    modelt.LineName = LineName1;
                    modelt.LineNum = lineNum;

                    if (phase == 1)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LAValue = (DD).ToString("F1");
                    }
                    else if (phase == 2)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LBValue = (DD).ToString("F1");
                    }
                    else if (phase == 3)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LCValue = (DD).ToString("F1");
                    }
                    else if (phase == 4)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 10.0f;//换算
                        modelt.LNValue = (DD).ToString("F1");
                    }
                    lineNum++;
                    list.Add(modelt);

                }
                // The third group takes whatever remains of PinCi: 75 gives 25, 25 and 25; 50 with
                // phase 4 gives 25, 25 and 0, so this loop adds nothing.
                for (int j = 0; j < PinCi - num - num; j++)
                {
                    int norNum = (j + num + num) * 4;
                    DataModel modelt = new DataModel();
                    // The name byte of these records is not read; every row in this group is
                    // labelled "URMS1/2".
                    modelt.LineName = "URMS1/2";
                    modelt.LineNum = lineNum;
                    if (phase == 1)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LAValue = (DD).ToString("F2");
                    }
                    else if (phase == 2)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LBValue = (DD).ToString("F2");
                    }
                    else if (phase == 3)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LCValue = (DD).ToString("F2");
                    }
                    else if (phase == 4)
                    {
                        byte[] aa = { bytes[norNum + 6 + 1], bytes[norNum + 2 + 6], bytes[norNum + 3 + 6] };
                        int A = ((aa[0] & 0xff) << 16) | ((aa[1] & 0xff) << 8) | ((aa[2] & 0xff));
                        float DD = A / 100.0f;//换算
                        modelt.LNValue = (DD).ToString("F2");
                    }
                    lineNum++;
                    list.Add(modelt);

                }
            }


            return list;

        }

        private List<DataModel> DecodeV9EB(byte[] bytes)
        {
            // Records have no name byte. Their names come from getEBLineName by position, and each
            // record is 16 bytes (four four-byte values) from byte 6 up to the trailer.
            List<DataModel> list = new List<DataModel>();

            List<string> namel = getEBLineName(bytes[3]);
            // The counter doubles as the index into namel. Before the increment it is 0-based;
            // after it, the stamped LineNum is 1-based.
            lineNum = 0;
            for (int i = 6; i < bytes.Length - 1; i += 16)
            {
                DataModel m = new DataModel();
                // There must be at least as many names as records. More records than names, or a
                // bytes[3] code with no names, makes this index throw ArgumentOutOfRangeException.
                // For code 0x01 (four names), a four-record frame has its trailer at byte 70.
                string LineName = namel[lineNum];
                lineNum++;
                m.LineName = LineName;
                m.LineNum = lineNum;
                byte[] aa = { bytes[i], bytes[i + 1], bytes[i + 2], bytes[i + 3] };
                m.LAValue = returnDataBy4bytes(aa);
                byte[] bb = { bytes[i + 4], bytes[i + 5], bytes[i + 6], bytes[i + 7] };
                m.LBValue = returnDataBy4bytes(bb);
                byte[] cc = { bytes[i + 8], bytes[i + 9], bytes[i + 10], bytes[i + 11] };
                m.LCValue = returnDataBy4bytes(cc);
                byte[] dd = { bytes[i + 12], bytes[i + 13], bytes[i + 14], bytes[i + 15] };
                m.LNValue = returnDataBy4bytes(dd);
                list.Add(m);
            }
            return list;
        }


        private List<DataModel> DecodeV10DA(byte[] bytes)
        {
            // Four header rows of four-byte values, then 380 voltage rows and 380 current rows of
            // 16-bit samples per channel.
            List<DataModel> list = new List<DataModel>();
            // The counter is zeroed here as well as in the dispatcher, so numbering starts at 1
            // for the first header row.
            lineNum = 0;
            //读取前面头部4组数据大小
            for (int i = 0; i < 4; i++)
            {
                DataModel m = new DataModel();
                // Each header record is 17 bytes from byte 6. Its first byte is skipped, so the
                // values start at 7 + 17 × i.
                byte[] aa = { bytes[7 + i * 17], bytes[8 + i * 17], bytes[9 + i * 17], bytes[10 + i * 17] };
                byte[] bb = { bytes[11 + i * 17], bytes[12 + i * 17], bytes[13 + i * 17], bytes[14 + i * 17] };
                byte[] cc = { bytes[15 + i * 17], bytes[16 + i * 17], bytes[17 + i * 17], bytes[18 + i * 17] };
                byte[] dd = { bytes[19 + i * 17], bytes[20 + i * 17], bytes[21 + i * 17], bytes[22 + i * 17] };
                string A = returnDataBy4bytes(aa);
                string B = returnDataBy4bytes(bb);
                string C = returnDataBy4bytes(cc);
                string D = returnDataBy4bytes(dd);

                lineNum++;
                // Header rows alternate Max, Min, Max, Min for i = 0 to 3.
                if (i == 0 || i == 2)
                {
                    m.LineName = "Max";
                }
                else
                {
                    m.LineName = "Min";
                }
                m.LineNum = lineNum;
                m.LAValue = A;
                m.LBValue = B;
                m.LCValue = C;
                m.LNValue = D;
                list.Add(m);

            }

            // 74 = 6 + 4 × 17, the first byte after the four header records. Each channel block
            // holds 380 two-byte samples, so blocks are 760 bytes apart.
            int A1 = 74;
            int B1 = 380;

            //先读取电压 最大最小 长度380
            for (int i = 0; i < B1; i++)
            {
                DataModel m = new DataModel();
                lineNum++;
                // High byte shifted left by 8, OR the low byte, then divided by 10; for example
                // 0x09 and 0x2E give 235.
                float A = (((int)bytes[i * 2 + A1] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 1] & 0xff) / 10.0f;
                float B = (((int)bytes[i * 2 + A1 + 760] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 760 + 1] & 0xff) / 10.0f;
                float C = (((int)bytes[i * 2 + A1 + 1520] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 1520 + 1] & 0xff) / 10.0f;
                float D = (((int)bytes[i * 2 + A1 + 2280] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 2280 + 1] & 0xff) / 10.0f;

                //存储string
                string A2 = A + "" ?? "";
                string B2 = B + "" ?? "";
                string C2 = C + "" ?? "";
                string D2 = D + "" ?? "";
                m.LineName = "V";
                m.LineNum = lineNum;
                m.LAValue = A2;
                m.LBValue = B2;
                m.LCValue = C2;
                m.LNValue = D2;
                list.Add(m);
            }
            //测量电流 最大最小
            for (int i = 0; i < B1; i++)
            {
                DataModel m = new DataModel();
                lineNum++;
                // The current blocks start at 3040 = 4 × 760, right after the four voltage blocks.
                // The last read is byte 74 + 5320 + 759 = 6153, so the frame must be at least 6155
                // bytes including the trailer.
                float A = (((int)bytes[i * 2 + A1 + 3040] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 3040 + 1] & 0xff) / 10.0f;
                float B = (((int)bytes[i * 2 + A1 + 3800] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 3800 + 1] & 0xff) / 10.0f;
                float C = (((int)bytes[i * 2 + A1 + 4560] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 4560 + 1] & 0xff) / 10.0f;
                float D = (((int)bytes[i * 2 + A1 + 5320] & 0xff) << 8 | (int)bytes[i * 2 + A1 + 5320 + 1] & 0xff) / 10.0f;

                //存储string
                string A2 = A + "" ?? "";
                string B2 = B + "" ?? "";
                string C2 = C + "" ?? "";
                string D2 = D + "" ?? "";
                m.LineName = "A";
                m.LineNum = lineNum;
                m.LAValue = A2;
                m.LBValue = B2;
                m.LCValue = C2;
                m.LNValue = D2;
                list.Add(m);
            }
            return list;
        }

        private List<DataModel> DecodeV9DA(byte[] bytes)
        {
            // Same scheme as DecodeV10DA, with 400 samples per channel instead of 380.
            List<DataModel> list = new List<DataModel>();
            lineNum = 0;
            //读取前面头部4组数据大小
            for (int i = 0; i < 4; i++)
            {
                DataModel m = new DataModel();
                lineNum++;
                // Header values start one byte past each 17-byte record start, at 6 + 17 × i + 1.
                byte[] aa = { bytes[i * 17 + 6 + 1], bytes[i * 17 + 6 + 2], bytes[i * 17 + 6 + 3], bytes[i * 17 + 6 + 4] };
                byte[] bb = { bytes[i * 17 + 6 + 5], bytes[i * 17 + 6 + 6], bytes[i * 17 + 6 + 7], bytes[i * 17 + 6 + 8] };
                byte[] cc = { bytes[i * 17 + 6 + 9], bytes[i * 17 + 6 + 10], bytes[i * 17 + 6 + 11], bytes[i * 17 + 6 + 12] };
                byte[] dd = { bytes[i * 17 + 6 + 13], bytes[i * 17 + 6 + 14], bytes[i * 17 + 6 + 15], bytes[i * 17 + 6 + 16] };
                string A = returnDataBy4bytes(aa);
                string B = returnDataBy4bytes(bb);
                string C = returnDataBy4bytes(cc);
                string D = returnDataBy4bytes(dd);

                if (i == 0 || i == 2)
                {
                    m.LineName = "Max";
                }
                else
                {
                    m.LineName = "Min";
                }
                m.LineNum = lineNum;
                m.LineName = "V";
                m.LAValue = A;
                m.LBValue = B;
                m.LCValue = C;
                m.LNValue = D;
                list.Add(m);

            }


            int A1 = 74;
            // 400 samples of two bytes make each channel block 800 bytes long, so the B, C and N
            // blocks start at offsets 800, 1600 and 2400 from byte 74.
            int B1 = 400;

            //先读取电压 最大最小 长度400
            for (int i = 0; i < B1; i++)
            {
                DataModel m = new DataModel();
                lineNum++;
                float A = (((int)bytes[i * 2 + A1] & 0xff) << 8 | (int)bytes[i * 2 + 1 + A1] & 0xff) / 10.0f;
                float B = (((int)bytes[i * 2 + A1 + 800] & 0xff) << 8 | (int)bytes[i * 2 + 1 + A1 + 800] & 0xff) / 10.0f;
                float C = (((int)bytes[i * 2 + A1 + 1600] & 0xff) << 8 | (int)bytes[i * 2 + 1 + A1 + 1600] & 0xff) / 10.0f;
                float D = (((int)bytes[i * 2 + A1 + 2400] & 0xff) << 8 | (int)bytes[i * 2 + 1 + A1 + 2400] & 0xff) / 10.0f;

                //存储string
                string A2 = A + "" ?? "";
                string B2 = B + "" ?? "";
                string C2 = C + "" ?? "";
                string D2 = D + "" ?? "";
                m.LineNum = lineNum;
                m.LAValue = A2;
                m.LBValue = B2;
                m.LCValue = C2;
                m.LNValue = D2;
                list.Add(m);
            }
            //读取电流 最大最小
            int C1 = B1 * 4 * 2;//要跳转的
            for (int i = 0; i < B1; i++)
            {
                DataModel m = new DataModel();
                lineNum++;
                float A = (((int)bytes[i * 2 + C1 + A1] & 0xff) << 8 | (int)bytes[i * 2 + C1 + 1 + A1] & 0xff) / 10.0f;
                float B = (((int)bytes[i * 2 + C1 + A1 + 800] & 0xff) << 8 | (int)bytes[i * 2 + C1 + 1 + A1 + 800] & 0xff) / 10.0f;
                float C = (((int)bytes[i * 2 + C1 + A1 + 1600] & 0xff) << 8 | (int)bytes[i * 2 + C1 + 1 + A1 + 1600] & 0xff) / 10.0f;
                float D = (((int)bytes[i * 2 + C1 + A1 + 2400] & 0xff) << 8 | (int)bytes[i * 2 + C1 + 1 + A1 + 2400] & 0xff) / 10.0f;

                //存储string
                string A2 = A + "" ?? "";
                string B2 = B + "" ?? "";
                string C2 = C + "" ?? "";
                string D2 = D + "" ?? "";
                m.LineName = "A";
                m.LineNum = lineNum;
                m.LAValue = A2;
                m.LBValue = B2;
                m.LCValue = C2;
                m.LNValue = D2;
                list.Add(m);
            }
            return list;
        }

        /// <summary>
        /// 有多少个EB设置中间窗口会用到
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private List<string> getEBLineName(byte bytes)
        {
            // Returns names in the order DecodeV9EB assigns them to records. Code 0x00 gives 15
            // names, 0x01 gives 4 and 0x02 gives 1. Codes 0x03/0x13 and 0x04/0x14 give 54 each.
            // Codes 0x05/0x15 give 5, 0x06/0x16 give 9 and 0x07/0x17 give 6. Any other code gives
            // an empty list.
            List<string> list = new List<string>();

            switch (bytes)
            {
                case 0x00:
                    list.Add("Urms");
                    list.Add("Udc");
                    list.Add("Upeak+");
                    list.Add("Upeak-");
                    list.Add("Vrms");
                    list.Add("Vdc");
                    list.Add("Vpeak+");
                    list.Add("Vpeak-");
                    list.Add("Arms");
                    list.Add("Adc");
                    list.Add("Apeak+");
                    list.Add("Apeak-");
                    list.Add("Ucf");
                    list.Add("Vcf");
                    list.Add("Acf");
                    break;
                case 0x01:
                    list.Add("Pst(1min)");
                    list.Add("Pst");
                    list.Add("Plt");
                    list.Add("Pinst");
                    break;
                case 0x02:
                    list.Add("Hz");
                    break;
                case 0x03:
                case 0x13:
                    list.Add("Vfund");
                    list.Add("THD%f");
                    list.Add("THD%r");
                    list.Add("Volt DC");
                    // Adds H1 to H50 after the four fixed names, for 54 names in all.
                    for (int i = 1; i < 51; i++)
                    {
                        string color = "H" + i;
                        list.Add(color);
                    }
                    break;
                case 0x04:
                case 0x14:
                    list.Add("Afund");
                    list.Add("THD%f");
                    list.Add("THD%r");
                    list.Add("Amp DC");
                    for (int i = 1; i < 51; i++)
                    {
                        string color = "H" + i;
                        list.Add(color);
                    }
                    break;
                case 0x05:
                case 0x15:
                    list.Add("Unbal(%)");
                    list.Add("Vneg");
                    list.Add("Vzero");
                    list.Add("Aneg");
                    list.Add("Azero");

                    break;
                case 0x06:
                case 0x16:
                    list.Add("Kw");
                    list.Add("Kva unb");
                    list.Add("Kva");
                    list.Add("Kw fund");
                    list.Add("Kvar");
                    list.Add("Kva fund");
                    list.Add("Kva harm");
                    list.Add("W fund");
                    list.Add("Cos");
                    break;
                case 0x07:
                case 0x17:
                    list.Add("Kvah");
                    list.Add("Kvarh");
                    list.Add("Kva");
                    list.Add("Kwh forw");
                    list.Add("Kwh rev");
                    list.Add("Kwh");
                    break;
            }
            return list;
        }

        #endregion

        #region E0和E2和E4
        /// <summary>
        /// 前三个字节为数值，第四个字节表示小数位数和符号，在这里转换成字符串
        /// </summary>
        /// <param name="bb"></param>
        /// <returns></returns>
        private string returnDataBy4bytes(byte[] bb)
        {
            // Two fixed byte patterns in the first three bytes are returned as fixed strings
            // before any scaling, whatever the fourth byte holds.
            if (bb[0] == 0xFE && bb[1] == 0xEE && bb[2] == 0xEE)
            {
                return "- - -";
            }
            else if (bb[0] == 0xF0 && bb[1] == 0x00 && bb[2] == 0x00)
            {
                return "";
            }
            // The first three bytes form an unsigned big-endian 24-bit magnitude from 0 to
            // 16777215; the sign comes only from the scale byte.
            int anums = (bb[0] & 0xff) << 16 | (bb[1] & 0xff) << 8 | bb[2] & 0xff;
            int dnums = 0xff & bb[3];
            double A = 1;
            #region MyRegion
            // The scale byte sets the divisor: 0x01 gives 10, 0x02/0x12/0x22 give 100, 0x03 gives
            // 1000, and 0x81 and 0x82 give -10 and -100. A zero magnitude returns the literal
            // string listed in its case.
            switch (dnums)
            {
                case 0x00:
                    if (anums == 0)
                    {
                        return "0";
                    }
                    
                    break;
                case 0x01:
                    A = 10;
                    if (anums == 0)
                    {
                        return "0.0";
                    }
                    
                    break;
                case 0x02:
                    A = 100;
                    if (anums == 0)
                    {
                        return "0.00";
                    }
                    
                    break;
                case 0x03:
                    A = 1000;
                    if (anums == 0)
                    {
                        return "0.000";
                    }

                    break;
                case 0x12:
                    A = 100;
                    if (anums == 0)
                    {
                        return "0.00";
                    }
                    
                    break;
                case 0x22:
                    A = 100;
                    if (anums == 0)
                    {
                        return "0.00";
                    }
                   
                    break;
                case 0x81:
                    A = -10;
                    if (anums == 0)
                    {
                        return "-0.0";
                    }
                    
                    break;
                case 0x82:
                    A = -100;
                    if (anums == 0)
                    {
                        return "-0.00";
                    }
                  
                    break;
                // Any other decimal byte leaves the divisor at 1, and formatByScale then returns an
                // empty string because it has no matching case.
                default:
                    break;
            }
            #endregion
            // anums is divided by a double, so the result is fractional. For example 00 00 7B 81
            // gives 123 / -10 = -12.3, shown as "-12.3".
            double value = anums / A;
            // The same scale byte now picks the number of decimal places, so the divisor and the
            // formatting stay paired.
            var result = formatByScale(dnums, value);
            return result;

        }

        /// <summary>
        /// 两个数据转换
        /// </summary>
        /// <param name="nums"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        string formatByScale(int nums, double value)
        {

            // The code maps to a fixed-point format: 0x00 to 0x03 give 0 to 3 decimal places, 0x12
            // and 0x22 give three, 0x81 gives one and 0x82 gives two. Output follows the current
            // culture's decimal separator.
            String result = "";
            switch (nums)
            {
                case 0x00:

                    result = value.ToString("F0");
                    break;
                case 0x01:

                    result = value.ToString("F1");
                    break;
                case 0x02:

                    result = value.ToString("F2");
                    break;
                case 0x03:

                    result = value.ToString("F3");
                    break;
                case 0x12:

                    // With divisor 100, a magnitude of 23500 and code 0x12 gives 235 formatted as
                    // "235.000".
                    result = value.ToString("F3");
                    break;
                case 0x22:

                    result = value.ToString("F3");
                    break;
                case 0x81:

                    result = value.ToString("F1");
                    break;
                case 0x82:

                    result = value.ToString("F2");
                    break;
                // Unlisted codes give an empty string, whatever the value.
                default:
                    break;
            }

            return result;

        }


        #endregion

        /// <summary>
        /// 把一个byte转化为16进制显示
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public string ToHexString(byte[] bytes) // 0xae00cf => "AE00CF"
        {
            // A null array returns an empty string, and so does an empty array. Otherwise each
            // byte becomes two uppercase hex digits with no separator, so 0x0A and 0xFF give
            // "0AFF".
            string hexString = string.Empty;
            if (bytes != null)
            {
                StringBuilder strB = new StringBuilder();

                for (int i = 0; i < bytes.Length; i++)
                {
                    strB.Append(bytes[i].ToString("X2"));
                }
                hexString = strB.ToString();
            }
            return hexString;
        }
    }
}
