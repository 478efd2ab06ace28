using System.Data;
using System.IO;
using System.Text;

namespace Pack
{
    /// <summary>
    /// Comma-separated export of DataTable rows, the sibling of TxtHelper.dt2txt.
    /// </summary>
    public static class CsvHelper
    {
        /// <summary>
        /// Datatable 转换为csv文件
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool dt2csv(DataTable dt, string strFilePath)
        {
            // Overwrites the file in UTF-8: a header line of column names, then one comma-joined
            // line per row. Any exception gives false instead of being thrown.
            try
            {
                using (StreamWriter wty = new StreamWriter(strFilePath, false, Encoding.UTF8))
                {
                    string strLine = "";
                    for (int x = 0; x < dt.Columns.Count; x++)
                    {
                        if (x > 0)
                            strLine += ",";
                        strLine += Field(dt.Columns[x].ToString());
                    }
                    wty.WriteLine(strLine);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strLine = "";
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (j > 0)
                                strLine += ",";
                            strLine += Field(dt.Rows[i][j].ToString());
                        }
                        wty.WriteLine(strLine);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A value holding a comma (a decimal comma in some cultures), a quote or a line break is
        /// put in double quotes, its quotes doubled, so it stays one field.
        /// </summary>
        private static string Field(string value)
        {
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
