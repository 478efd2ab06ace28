using System.Data;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Pack
{
    /// <summary>
    /// Excel (.xlsx) export of stored sessions with NPOI.
    /// </summary>
    public static class NPOIHelper
    {
        /// <summary>
        /// Writes one sheet: the header table (the session's start and end date and time, its
        /// column names, then its row) followed directly by the data table (its column names, then
        /// one line per row). Every value is written as text. An existing file is overwritten.
        /// </summary>
        public static void ExportCustomExcel(DataTable dtHeader, DataTable dtSource, string strFileName)
        {
            IWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");

            int rowIndex = 0;
            rowIndex = WriteTable(sheet, dtHeader, rowIndex);
            WriteTable(sheet, dtSource, rowIndex);

            // XSSF closes the stream it writes to; NpoiMemoryStream ignores that until AllowClose.
            using (NpoiMemoryStream ms = new NpoiMemoryStream())
            {
                ms.AllowClose = false;
                workbook.Write(ms);
                ms.Flush();
                ms.Seek(0, SeekOrigin.Begin);
                ms.AllowClose = true;

                using (FileStream fs = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
                {
                    ms.CopyTo(fs);
                }
            }
        }

        /// <summary>
        /// Column names in one row from rowIndex, then the rows; returns the next free row.
        /// </summary>
        private static int WriteTable(ISheet sheet, DataTable dt, int rowIndex)
        {
            IRow headerRow = sheet.CreateRow(rowIndex++);
            foreach (DataColumn column in dt.Columns)
            {
                headerRow.CreateCell(column.Ordinal).SetCellValue(column.ColumnName);
            }

            foreach (DataRow row in dt.Rows)
            {
                IRow dataRow = sheet.CreateRow(rowIndex++);
                foreach (DataColumn column in dt.Columns)
                {
                    dataRow.CreateCell(column.Ordinal).SetCellValue(row[column].ToString());
                }
            }
            return rowIndex;
        }
    }
}
