/*
 * Writes a DataTable as tab-separated UTF-8 text and reads such text back. dt2txt writes one
 * header line of column names, then one line per row, and turns any exception into a false result.
 * txt2dt skips the first n lines, splits each remaining line on spaces, and adds the parts as a
 * new row to the caller's table, which it returns.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;

namespace Pack
{
    public static class TxtHelper
    {
        /// <summary>
        /// Datatable 转换为txt文件
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool dt2txt(DataTable dt, string strFilePath)
        {
            try
            {
                string strLine = "";
                // The false argument overwrites any existing file rather than appending to it.
                System.IO.StreamWriter wty = new System.IO.StreamWriter(strFilePath, false, Encoding.UTF8);
                for (int x = 0; x < dt.Columns.Count; x++)
                {
                    if (x > 0)
                        strLine += ("\t");
                    strLine += (dt.Columns[x].ToString());
                }
                wty.WriteLine(strLine);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strLine = "";
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (j > 0)
                            strLine += "\t";
                        // DBNull cells convert to empty text, so they appear as nothing between
                        // two tabs.
                        strLine += (dt.Rows[i][j].ToString());
                    }
                    wty.WriteLine(strLine);
                }
                wty.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// txt文件转换为DataTable
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DataTable txt2dt(string filePath, int n,DataTable dt)
        {
            System.IO.StreamReader readFile = new StreamReader(filePath, Encoding.UTF8, false);
            int i = 0;
            readFile.Peek();
            // Peek returns -1 at end of file, which ends the loop.
            while (readFile.Peek() > 0)
            {
                i += 1;
                string b = readFile.ReadLine();
                // Lines are counted from 1, so n = 1 skips the header line written by dt2txt and n
                // = 0 reads every line.
                if (i >= n + 1)
                {
                    // Only space runs between word characters collapse to one space; each tab
                    // that dt2txt writes acts as a separator of its own.
                    b = Regex.Replace(b, @"\b[ ]+\b", " ").Replace('\t', ' ');   //去掉多余空格
                    string[] dvr;
                    // A value that itself contains a space is split into separate fields, shifting
                    // the fields after it.
                    dvr = b.Split(' ');
                    DataRow row = dt.NewRow();
                    // More parts than the table has columns throws ArgumentException. Each part is
                    // converted to its column's type, and a failed conversion throws.
                    row.ItemArray = dvr;
                    dt.Rows.Add(row);
                }
            }
            readFile.Close();
            return dt;
        }

    }
}
