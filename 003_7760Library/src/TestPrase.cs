/*
 * Decodes one byte frame into a ModelAllData. Byte 2 picks the data type, and byte 3 picks both
 * the E280 flag for type 226 and the layout: either rows carrying four 3-byte readings each, or
 * groups carrying one named reading per row. Each reading becomes text through
 * ZenraraByteTools.byteToIntV9E8, is parsed to a float when it is neither Common.olShow nor empty,
 * and is wrapped in ModelLineData rows that setModelLineData finally stores and maps to named
 * slots.
 */
namespace _7760Library
{
    public class TestPrase
    {
        /// <summary>
        /// Needs enough bytes for the chosen layout: the four-reading layout reads up to index
        /// 12·num + 5, which is 365 for 30 rows, and the grouped layout up to 4·num·groups + 5,
        /// which is 365 for 30 rows in 3 groups; a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public static ModelAllData DecodeV9E8_New_09_05(byte[] bytes)
        {
            ZenraraByteTools zenraraByteTools = new ZenraraByteTools();
            ModelAllData modelAllData = new ModelAllData();
            modelAllData.setE280(e280: false);
            System.Collections.Generic.List<ModelLineData> list = new System.Collections.Generic.List<ModelLineData>();
            modelAllData.setValueType(ModelAllData.AllData_valueType.E8_Surge_Suspended);
            // Any byte other than 224, 226 and 232 is stored unchanged, e.g. 227 stays 227, which
            // setModelLineData does not map; 232 becomes 2 like 226 but leaves E280 false.
            int dataType = bytes[2];
            if (bytes[2] == 224)
            {
                dataType = 0;
            }
            else if (bytes[2] == 226)
            {
                dataType = 2;
                // Byte 3 values 128 to 132 turn on E280, which selects the nine-row power layout
                // in setModelLineData.
                if (bytes[3] == 128 || bytes[3] == 129 || bytes[3] == 130 || bytes[3] == 131 || bytes[3] == 132)
                {
                    modelAllData.setE280(e280: true);
                }
                else
                {
                    modelAllData.setE280(e280: false);
                }
            }
            else if (bytes[2] == 232)
            {
                dataType = 2;
            }

            modelAllData.setDataType(dataType);
            // num is rows per group, count is passed to byteToIntV9E8, and flag selects the
            // grouped layout.
            int num = 0;
            int count = 0;
            string tmpname = "";
            bool flag = false;
            // Byte 3 values 0 and 2 give 25 rows and 1 and 3 give 30, all decoded with count 2 and
            // named VRMS1/2.
            if (bytes[3] == 0 || bytes[3] == 1 || bytes[3] == 2 || bytes[3] == 3)
            {
                num = ((bytes[3] != 0 && bytes[3] != 2) ? 30 : 25);
                tmpname = "VRMS1/2";
                count = 2;
                flag = false;
            }
            else if (bytes[3] == 16 || bytes[3] == 17)
            {
                // 16 gives 25 rows and 17 gives 30, decoded with count 1 and named ARMS1/2.
                num = ((bytes[3] == 16) ? 25 : 30);
                tmpname = "ARMS1/2";
                count = 1;
                flag = false;
            }
            else
            {
                // Every other byte 3 value, including the E280 codes 128 to 132, goes to the
                // grouped layout.
                flag = true;
            }

            if (!flag)
            {
                // Readings sit in four consecutive blocks of num·3 bytes from offset 6, and row i
                // of block k starts at 6 + num·3·k + i·3; with num 25, row 0 reads A at 6, B at
                // 81, C at 156 and N at 231.
                for (int i = 0; i < num; i++)
                {
                    ModelLineData modelLineData = new ModelLineData();
                    modelLineData.setLineName(tmpname);
                    ModelBaseData modelBaseData = new ModelBaseData();
                    ModelBaseData modelBaseData2 = new ModelBaseData();
                    ModelBaseData modelBaseData3 = new ModelBaseData();
                    ModelBaseData modelBaseData4 = new ModelBaseData();
                    byte[] value = new byte[3]
                    {
                        bytes[6 + i * 3],
                        bytes[7 + i * 3],
                        bytes[8 + i * 3]
                    };
                    byte[] value2 = new byte[3]
                    {
                        bytes[num * 3 + 6 + i * 3],
                        bytes[num * 3 + 6 + 1 + i * 3],
                        bytes[num * 3 + 6 + 2 + i * 3]
                    };
                    byte[] value3 = new byte[3]
                    {
                        bytes[num * 3 * 2 + 6 + i * 3],
                        bytes[num * 3 * 2 + 6 + 1 + i * 3],
                        bytes[num * 3 * 2 + 6 + 2 + i * 3]
                    };
                    byte[] value4 = new byte[3]
                    {
                        bytes[num * 3 * 3 + 6 + i * 3],
                        bytes[num * 3 * 3 + 6 + 1 + i * 3],
                        bytes[num * 3 * 3 + 6 + 2 + i * 3]
                    };
                    string text = zenraraByteTools.byteToIntV9E8(value, count);
                    string text2 = zenraraByteTools.byteToIntV9E8(value2, count);
                    string text3 = zenraraByteTools.byteToIntV9E8(value3, count);
                    string text4 = zenraraByteTools.byteToIntV9E8(value4, count);
                    // Overload and empty strings keep setValue only, with valueFl 0 and dataPoint
                    // 0. B, C and N are parsed only when both A's text and their own text pass
                    // this check.
                    if (!text.Equals(Common.olShow) && !text.Equals(""))
                    {
                        // The decimal count is the number of characters after the first '.', so
                        // "230.5" gives 5 - 3 - 1 = 1; text without '.' gets IndexOf -1 and a
                        // count equal to its length. B, C and N reuse this count.
                        int num2 = text.IndexOf(".");
                        int num3 = text.Length - num2 - 1;
                        float valueFl = float.Parse(text);
                        modelBaseData.setData(valueFl, num3);
                        if (!text2.Equals(Common.olShow) && !text2.Equals(""))
                        {
                            float valueFl2 = float.Parse(text2);
                            modelBaseData2.setData(valueFl2, num3);
                        }
                        if (!text3.Equals(Common.olShow) && !text3.Equals(""))
                        {
                            float valueFl3 = float.Parse(text3);
                            modelBaseData3.setData(valueFl3, num3);
                        }
                        if (!text4.Equals(Common.olShow) && !text4.Equals(""))
                        {
                            float valueFl4 = float.Parse(text4);
                            modelBaseData4.setData(valueFl4, num3);
                        }
                    }

                    // These run after setData, so the stored text is always the raw decoded
                    // string, replacing any "----" or rounded text that dataProcess produced;
                    // valueFl still holds the parsed number.
                    modelBaseData.setValue(text);
                    modelBaseData2.setValue(text2);
                    modelBaseData3.setValue(text3);
                    modelBaseData4.setValue(text4);
                    modelLineData.setaValue(modelBaseData);
                    modelLineData.setbValue(modelBaseData2);
                    modelLineData.setcValue(modelBaseData3);
                    modelLineData.setnValue(modelBaseData4);
                    modelLineData.setLineNumber(i);
                    list.Add(modelLineData);
                }
            }
            else
            {
                int num4 = 0;
                // Byte 3 values 32, 48, 64 and 80 give 25 rows per group and anything else 30; 80
                // and 81 give two groups, every other value three.
                if (bytes[3] == 32 || bytes[3] == 48 || bytes[3] == 64 || bytes[3] == 80)
                {
                    num = 25;
                    num4 = ((bytes[3] == 80) ? 2 : 3);
                }
                else
                {
                    num = 30;
                    num4 = ((bytes[3] == 81) ? 2 : 3);
                }

                // Groups lie back to back, num·4 bytes each; row j uses a 4-byte slot at 6 + j·4
                // whose first byte is the name code and next three the reading. Names are always
                // read from group 0, so every group repeats the first group's names; with num 30,
                // group 1 row 2 reads its value from 135.
                for (int i = 0; i < num4; i++)
                {
                    // Groups 0 and 2 decode with count 2, group 1 with count 1.
                    count = ((i == 0 || i == 2) ? 2 : 1);
                    for (int j = 0; j < num; j++)
                    {
                        ModelLineData modelLineData2 = new ModelLineData();
                        tmpname = Tools.NewFucName(bytes[j * 4 + 6]);
                        modelLineData2.setLineName(tmpname);
                        ModelBaseData modelBaseData5 = new ModelBaseData();
                        byte[] value5 = new byte[3]
                        {
                            bytes[7 + j * 4 + num * 4 * i],
                            bytes[8 + j * 4 + num * 4 * i],
                            bytes[9 + j * 4 + num * 4 * i]
                        };
                        string text5 = zenraraByteTools.byteToIntV9E8(value5, count);
                        if (!text5.Equals(Common.olShow) && !text5.Equals(""))
                        {
                            int num5 = text5.IndexOf(".");
                            int num6 = text5.Length - num5 - 1;
                            float valueFl5 = float.Parse(text5);
                            modelBaseData5.setData(valueFl5, num6);
                        }

                        modelBaseData5.setValue(text5);
                        // Byte 3 picks which single slot gets the reading: 32 or 33 aValue, 48 or
                        // 49 bValue, 64 or 65 cValue, any other value nValue.
                        if (bytes[3] == 32 || bytes[3] == 33)
                        {
                            modelLineData2.setaValue(modelBaseData5);
                        }
                        else if (bytes[3] == 48 || bytes[3] == 49)
                        {
                            modelLineData2.setbValue(modelBaseData5);
                        }
                        else if (bytes[3] == 64 || bytes[3] == 65)
                        {
                            modelLineData2.setcValue(modelBaseData5);
                        }
                        else
                        {
                            modelLineData2.setnValue(modelBaseData5);
                        }

                        modelLineData2.setLineNumber(j);
                        // The list ends with num·groups rows, e.g. 30·3 = 90, and line numbers
                        // repeat 0 to num-1 in each group.
                        list.Add(modelLineData2);
                    }
                }
            }

            // setModelLineData reads the data type and E280 flag set above; at most the leading
            // rows become named slots.
            modelAllData.setModelLineData(list);
            return modelAllData;
        }
    }
}
