/*
 * Builds an A4 PDF summary of one PQ_Summary report using iTextSharp. The constructor loads three
 * TrueType fonts and builds two matching sets of iTextSharp fonts: one English set, and one set
 * that uses only the SimSun file. getFont picks a font from one of these sets based on the IsEn
 * flag. CreatPDF opens a writer on the target file and calls the table builders in a fixed order,
 * and each builder writes straight into the document. Every table reads its labels and numbers
 * from the stored report, and most numbers equal to -1 are printed as placeholders. The
 * GetCellStyleN helpers give the cells their look and share RowHeight as the minimum cell height.
 */
using System;
using System.Drawing;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PQ
{
    public class PQPDFSummary
    {
        /// <summary>
        /// Base font for the general-purpose fonts baseFont and baseFontHeard. The constructor
        /// points it at the SimSun file, so those fonts can show Chinese as well as Latin text.
        /// </summary>
        public BaseFont baseFontSub;
        public iTextSharp.text.Font baseFont;
        public BaseFont fontArial;
        public BaseFont fontSimsun;
        public BaseFont fontCalibri;
        /// <summary>
        /// 18-point font built on baseFontSub.
        /// </summary>
        public iTextSharp.text.Font baseFontHeard;
        /// <summary>
        /// White 9-point font. It is used for text on the blue backgrounds of GetCellStyle3, and
        /// getFont also returns it for any Arial size other than 10 or 13.
        /// </summary>
        public iTextSharp.text.Font baseFontArial9;
        public iTextSharp.text.Font baseFontArial10;
        /// <summary>
        /// White variant of the 10-point font. getFont returns it when its black argument is false,
        /// as GetCellStyle2 asks for headers on blue cells.
        /// </summary>
        public iTextSharp.text.Font baseFontArial10W;
        public iTextSharp.text.Font baseFontArial13;
        /// <summary>
        /// Both fonts built on fontCalibri are bold. getFont returns them for every Calibri
        /// request, whatever size is asked for.
        /// </summary>
        public iTextSharp.text.Font baseFontCalibri10;
        public iTextSharp.text.Font baseFontCalibri10U;

        /// <summary>
        /// Each _zh font matches the English field of the same name in size, style and colour but
        /// uses fontSimsun. This lets getFont swap whole sets one for one when IsEn is false.
        /// </summary>
        public iTextSharp.text.Font baseFontArial9_zh;
        public iTextSharp.text.Font baseFontArial10_zh;
        public iTextSharp.text.Font baseFontArial10W_zh;
        public iTextSharp.text.Font baseFontArial13_zh;
        public iTextSharp.text.Font baseFontCalibri10_zh;
        public iTextSharp.text.Font baseFontCalibri10U_zh;
        
        /// <summary>
        /// Read by getFont on every call, not in the constructor. It must therefore be set before
        /// CreatPDF so every table uses the same language set; both sets are built regardless.
        /// </summary>
        public bool IsEn = true;

        /// <summary>
        /// Assigned again on each CreatPDF call. It binds the document to the output file stream.
        /// </summary>
        PdfWriter writerPdf;
        /// <summary>
        /// Single data source for every label and value in the PDF. It is set once in the
        /// constructor.
        /// </summary>
        PQ_Summary PQReport;

        /// <summary>
        /// Loads all fonts at once, so construction depends on ariblk.ttf, simsun.ttf and
        /// calibri.ttf all being readable in the font folder. Later calls only hand out these
        /// prebuilt Font objects.
        /// </summary>
        public PQPDFSummary(PQ_Summary report)
        {
            string directory = System.AppDomain.CurrentDomain.BaseDirectory;

            // Fonts are loaded from the font folder in the program's folder, whatever the working
            // directory is.
            // IDENTITY_H with EMBEDDED embeds the glyphs so Chinese labels render without the
            // reader having the font.
            fontArial = BaseFont.CreateFont(System.IO.Path.Combine(directory, "font\\ariblk.ttf"), BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            fontSimsun = BaseFont.CreateFont(System.IO.Path.Combine(directory, "font\\simsun.ttf"), BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            fontCalibri = BaseFont.CreateFont(System.IO.Path.Combine(directory, "font\\calibri.ttf"), BaseFont.IDENTITY_H, BaseFont.EMBEDDED);

            // Aliasing the SimSun font here means the general-purpose fonts below support Chinese
            // whichever language is chosen.
            baseFontSub = fontSimsun;

            baseFont = new iTextSharp.text.Font(baseFontSub);
            baseFontHeard = new iTextSharp.text.Font(baseFontSub, 18);

            // The English set starts here. The font colour is fixed at construction, so callers
            // cannot recolour text per cell without affecting every cell that shares the font.
            baseFontArial9 = new iTextSharp.text.Font(fontArial, 9, iTextSharp.text.Font.UNDEFINED, BaseColor.White);
            baseFontArial10W = new iTextSharp.text.Font(fontArial, 10, iTextSharp.text.Font.UNDEFINED, BaseColor.White);
            baseFontArial10 = new iTextSharp.text.Font(fontArial, 10);
            baseFontArial13 = new iTextSharp.text.Font(fontArial, 13);
            baseFontCalibri10 = new iTextSharp.text.Font(fontCalibri, 10, iTextSharp.text.Font.BOLD);
            baseFontCalibri10U = new iTextSharp.text.Font(fontCalibri, 10, iTextSharp.text.Font.UNDERLINE | iTextSharp.text.Font.BOLD);

            // The Chinese set mirrors the English set line for line; only the base font changes.
            baseFontArial9_zh = new iTextSharp.text.Font(fontSimsun, 9, iTextSharp.text.Font.UNDEFINED, BaseColor.White);
            baseFontArial10W_zh = new iTextSharp.text.Font(fontSimsun, 10, iTextSharp.text.Font.UNDEFINED, BaseColor.White);
            baseFontArial10_zh = new iTextSharp.text.Font(fontSimsun, 10);
            baseFontArial13_zh = new iTextSharp.text.Font(fontSimsun, 13);
            baseFontCalibri10_zh = new iTextSharp.text.Font(fontSimsun, 10, iTextSharp.text.Font.BOLD);
            baseFontCalibri10U_zh = new iTextSharp.text.Font(fontSimsun, 10, iTextSharp.text.Font.UNDERLINE | iTextSharp.text.Font.BOLD);

            PQReport = report;
        }

        /// <summary>
        /// Minimum cell height in points for the styled cells and the data tables. iText still
        /// makes a cell taller when its text needs more room, so long labels wrap rather than being
        /// cut off.
        /// </summary>
        int RowHeight = 18;

        /// <summary>
        /// Writes the whole report to SavePath in one pass. FileMode.Create overwrites any existing
        /// file. The sections appear in the PDF in exactly the order the table methods are called
        /// here, because each one adds its table straight to the open document.
        /// </summary>
        public void CreatPDF(string SavePath)
        {
            // Margins are left 70, right 70, top 50 and bottom 0 points. With no bottom margin,
            // content can run down to the page edge before iText breaks to a new page.
            Document document = new Document(PageSize.A4, 70, 70, 50, 0);
            float pageWidth = PageSize.A4.Width;
            float PageHeight = PageSize.A4.Height;

            // The writer must be registered with the document before Open. Otherwise iText has
            // nowhere to send the content.
            writerPdf = PdfWriter.GetInstance(document, new FileStream(SavePath, FileMode.Create));

            document.Open();

            // The client block with the logo goes first, so it sits at the top of the first page
            // above the title.
            TableClient(document);

            // A null report title becomes an empty string, so the paragraph is still created.
            // Alignment 1 is Element.ALIGN_CENTER. For size 13, getFont ignores the black flag and
            // returns the 13-point font.
            Paragraph pH = new Paragraph(PQReport.strReport  ?? "", getFont(FontEnum.Arial, 13, true));
            pH.Alignment = 1;
            document.Add(pH);

            TableDeviceInfo(document);
            TableMeasure(document);
            // Spacer between the measurement and energy sections. Its height comes from the
            // 9-point font, and its single space character needs no visible colour.
            document.Add(new Paragraph(" ", getFont(FontEnum.Arial, 9)));
            TableEnergy(document);
            TablePower(document);

            TableChannel(document);

            // Closing finishes the PDF structure and writes it out. Until this call the file is
            // not a complete PDF.
            document.Close();
        }

        public void Header(Document document)
        {

        }

        /// <summary>
        /// Two-column borderless header with a 70/30 split. The left column holds four client
        /// lines, and the right column holds the logo spanning those four rows. Trace of the cell
        /// order: company fills row 1 column 1 and the logo takes row 1 column 2 with rowspan 4.
        /// Address, name and DB name then land in column 1 of rows 2 to 4, because column 2 is
        /// already taken.
        /// </summary>
        public void TableClient(Document document)
        {
            PdfPTable table = new PdfPTable(2);
            // A minimum height of 10 is lower than RowHeight, so the client lines sit closer
            // together than the data rows.
            table.DefaultCell.MinimumHeight = 10;
            int[] iWidth = { 70, 30 };
            table.SetWidths(iWidth);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            // DefaultCell settings apply only to cells added from a Phrase. The logo is an
            // explicit PdfPCell, so its border is set separately below.
            table.DefaultCell.BorderWidth = 0;
            table.WidthPercentage = 100;

            // For Calibri, getFont ignores size; the last true selects the underlined bold font.
            table.AddCell(new Phrase(PQReport.lblClientCompany, getFont(FontEnum.Calibri, 10, true, true)));

            // The logo is read from the program's folder; a missing file throws here and aborts
            // the whole report.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resource/logo.jpg"));
            // ScaleToFit keeps the aspect ratio within a 125 by 50 point box. For example, a 500
            // by 100 pixel logo becomes 125 by 25 points.
            float pw = 125.0F;  //图片宽度
            float ph = 50.0F;  //图片高度
            // The bitmap is saved again as JPEG into memory so iText gets raw image bytes; ToArray
            // takes those bytes for Image.GetInstance.
            MemoryStream logoStream = new MemoryStream();
            bitmap.Save(logoStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            iTextSharp.text.Image iTextImg = iTextSharp.text.Image.GetInstance(logoStream.ToArray());
            iTextImg.ScaleToFit(pw, ph);
            // Disposing the bitmap once its bytes are copied releases the logo file, which a
            // file-backed Bitmap keeps open.
            bitmap.Dispose();
            //在PdfPtable的指定位置添加   

            PdfPCell imgCell = new PdfPCell(iTextImg);
            imgCell.HorizontalAlignment = Element.ALIGN_RIGHT;
            imgCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            imgCell.BorderColor = iTextSharp.text.BaseColor.White;
            // The rowspan of 4 must match the four client text cells. If it differs, the text
            // cells shift into the logo column.
            imgCell.Rowspan = 4;

            table.AddCell(imgCell);



            table.AddCell(new Phrase(PQReport.lblClientAddress, getFont(FontEnum.Calibri, 10, true, true)));
            table.AddCell(new Phrase(PQReport.lblClientName, getFont(FontEnum.Calibri, 10, true, true)));
            table.AddCell(new Phrase(PQReport.lblDBName, getFont(FontEnum.Calibri, 10, true, true)));
            document.Add(table);

            table.DeleteBodyRows();
        }

        /// <summary>
        /// Draws the measurement block: a borderless heading row across both columns, then five
        /// label/value rows at 30/70 widths. Labels come from GetCellStyle3 (white text on blue)
        /// and values from GetCellStyle4 (left-aligned bold text with padding).
        /// </summary>
        public void TableMeasure(Document document)
        {
            // The white border of width 0 makes the heading read as plain text above the grid
            // rather than as a table row.
            PdfPCell titleCell = new PdfPCell();
            titleCell.MinimumHeight = RowHeight;
            titleCell.BorderColor = iTextSharp.text.BaseColor.White;
            titleCell.BorderWidth = 0;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = RowHeight;

            titleCell.Phrase = new Phrase(PQReport.strMeasurement, getFont(FontEnum.Arial, 10));
            // The heading must span both columns. Otherwise it would take only column 1 and push
            // every later label/value pair one cell out of step.
            titleCell.Colspan = 2;//合并单元格  
            table.AddCell(titleCell);

            //设置列宽  
            int[] iWidth = { 30, 70 };
            table.SetWidths(iWidth);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            table.WidthPercentage = 100;
            
            table.AddCell(GetCellStyle3(PQReport.strMeasurementStarTime));
            table.AddCell(GetCellStyle4(PQReport.lblMeasurementStartTime));
            table.AddCell(GetCellStyle3(PQReport.strMeasurementStopTime));
            table.AddCell(GetCellStyle4(PQReport.lblMeasurementEndTime));
            table.AddCell(GetCellStyle3(PQReport.strMeasurementDuration));
            table.AddCell(GetCellStyle4(PQReport.lblMeasurementDuration));
            table.AddCell(GetCellStyle3(PQReport.strMeasurementNominalVoltage));
            // F2 gives two decimals using the current culture. For example, 230 becomes "230.00
            // V", or "230,00 V" under a culture that uses a decimal comma.
            table.AddCell(GetCellStyle4(string.Format("{0} V", PQReport.RatedVoltage.ToString("F2"))));
            table.AddCell(GetCellStyle3(PQReport.strMeasurementNominalFrequency));
            table.AddCell(GetCellStyle4(string.Format("{0} Hz", PQReport.RatedFrequency.ToString("F2"))));

            document.Add(table);

            
            table.DeleteBodyRows();
        }

        /// <summary>
        /// Same layout as TableMeasure, with a borderless heading row and then two label/value rows
        /// for model and serial number.
        /// </summary>
        public void TableDeviceInfo(Document document)
        {
            PdfPCell titleCell = new PdfPCell();
            titleCell.MinimumHeight = RowHeight;
            titleCell.BorderColor = iTextSharp.text.BaseColor.White;
            titleCell.BorderWidth = 0;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = RowHeight;

            // Built like the TableMeasure heading: a 10-point font from getFont on a cell with
            // white border of width 0.
            titleCell.Phrase = new Phrase(PQReport.strInstrument, getFont(FontEnum.Arial, 10));
            titleCell.Colspan = 2;//合并单元格  
            table.AddCell(titleCell);

            //设置列宽  
            int[] iWidth = { 30, 70 };
            table.SetWidths(iWidth);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            table.WidthPercentage = 100;

            table.AddCell(GetCellStyle3(PQReport.strInstrumentModel));
            table.AddCell(GetCellStyle4(PQReport.lblModel));
            table.AddCell(GetCellStyle3(PQReport.strInstrumentSerialNumber));
            // SerialNumber is placed as given, with no formatting.
            table.AddCell(GetCellStyle4(PQReport.SerialNumber));
            document.Add(table);
            table.DeleteBodyRows();
        }

        /// <summary>
        /// Power totals table with five equal columns: a header row (label, kW, kVAR, kVA, Power
        /// factor), then Max, Min and Average rows. Each row has a blue label cell and four plain
        /// value cells.
        /// </summary>
        public void TablePower(Document document)
        {
            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = RowHeight;
            PdfPTable table2 = new PdfPTable(5);
            table2.DefaultCell.MinimumHeight = RowHeight;
            //设置列宽  
            int[] iWidth = { 20, 20, 20, 20, 20 };
            table2.SetWidths(iWidth);
            // The cells below are explicit PdfPCells that carry their own alignment, so these
            // DefaultCell settings do not affect them.
            table2.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            table2.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            table2.WidthPercentage = 100;
            // GetCellStyle2 passes black false to getFont, so the header text is the white
            // 10-point font on blue.
            table2.AddCell(GetCellStyle2(PQReport.StrElectricPower));
            table2.AddCell(GetCellStyle2("kW"));
            table2.AddCell(GetCellStyle2("kVAR"));
            table2.AddCell(GetCellStyle2("kVA"));
            table2.AddCell(GetCellStyle2("Power factor"));
            table2.AddCell(GetCellStyle3(PQReport.StrMax));
            // A value exactly equal to -1 prints "----", and this includes a real reading of -1.
            // Any other value is rounded to two decimals, for example 12.3456 prints "12.35".
            table2.AddCell(GetCellStyle5(PQReport.powerMaxKWTotal == -1 ? "----" : PQReport.powerMaxKWTotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerMaxKVARTotal == -1 ? "----" : PQReport.powerMaxKVARTotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerMaxKVATotal == -1 ? "----" : PQReport.powerMaxKVATotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerMaxPFTotal == -1 ? "----" : PQReport.powerMaxPFTotal.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrMin));
            table2.AddCell(GetCellStyle5(PQReport.powerMinKWTotal == -1 ? "----" : PQReport.powerMinKWTotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerMinKVARTotal == -1 ? "----" : PQReport.powerMinKVARTotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerMinKVATotal == -1 ? "----" : PQReport.powerMinKVATotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerMinPFTotal == -1 ? "----" : PQReport.powerMinPFTotal.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrAverage));
            table2.AddCell(GetCellStyle5(PQReport.powerAvgKWTotal == -1 ? "----" : PQReport.powerAvgKWTotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerAvgKVARTotal == -1 ? "----" : PQReport.powerAvgKVARTotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerAvgKVATotal == -1 ? "----" : PQReport.powerAvgKVATotal.ToString("F2")));
            table2.AddCell(GetCellStyle5(PQReport.powerAvgPFTotal == -1 ? "----" : PQReport.powerAvgPFTotal.ToString("F2")));
            document.Add(table2);
        }


        /// <summary>
        /// Energy table with four equal columns: a header row (label, kWh, kVARh, kVAh), then Total
        /// period, Weekday average, Weekend average and Night time rows. Each row fills 4 cells, so
        /// the 20 cells make exactly five rows.
        /// </summary>
        public void TableEnergy(Document document)
        {
            PdfPTable table = new PdfPTable(4);
            table.DefaultCell.MinimumHeight = RowHeight;
            
            //设置列宽  
            int[] iWidth = { 25, 25, 25, 25 };
            table.SetWidths(iWidth);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            table.WidthPercentage = 100;
            table.AddCell(GetCellStyle2(PQReport.StrElectricEnergy));
            table.AddCell(GetCellStyle2("kWh"));
            table.AddCell(GetCellStyle2("kVARh"));
            table.AddCell(GetCellStyle2("kVAh"));
            table.AddCell(GetCellStyle3(PQReport.StrTotalPeriod));
            // Same -1 rule as the power tables: the value prints "----", otherwise it has two
            // decimals.
            table.AddCell(GetCellStyle5(PQReport.energyTotalKWH == -1 ? "----" : PQReport.energyTotalKWH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyTotalKVARH == -1 ? "----" : PQReport.energyTotalKVARH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyTotalKVAH == -1 ? "----" : PQReport.energyTotalKVAH.ToString("F2")));
            table.AddCell(GetCellStyle3(PQReport.StrWeekdayAverage));
            table.AddCell(GetCellStyle5(PQReport.energyWeekDayKWH == -1 ? "----" : PQReport.energyWeekDayKWH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyWeekDayKVARH == -1 ? "----" : PQReport.energyWeekDayKVARH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyWeekDayKVAH == -1 ? "----" : PQReport.energyWeekDayKVAH.ToString("F2")));
            table.AddCell(GetCellStyle3(PQReport.StrWeekendAverage));
            table.AddCell(GetCellStyle5(PQReport.energyWeekEndKWH == -1 ? "----" : PQReport.energyWeekEndKWH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyWeekEndKVARH == -1 ? "----" : PQReport.energyWeekEndKVARH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyWeekEndKVAH == -1 ? "----" : PQReport.energyWeekEndKVAH.ToString("F2")));
            table.AddCell(GetCellStyle3(PQReport.StrNightTime));
            // The night row differs from the rows above: a -1 value prints "0.00" rather than
            // "----".
            table.AddCell(GetCellStyle5(PQReport.energyNightKWH == -1 ? "0.00" : PQReport.energyNightKWH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyNightKVARH == -1 ? "0.00" : PQReport.energyNightKVARH.ToString("F2")));
            table.AddCell(GetCellStyle5(PQReport.energyNightKVAH == -1 ? "0.00" : PQReport.energyNightKVAH.ToString("F2")));
            document.Add(table);
        }
        
        /// <summary>
        /// Per-channel table with six columns. The first column holds the quantity name (Vrms,
        /// Arms, kW, kVA, kvar, PF) spanning three rows, the second holds Max/Min/Average, and
        /// columns three to six hold channels 1 to 4. Value fields ending in A, B, C and N fill
        /// channels 1 to 4 in that order.
        /// </summary>
        public void TableChannel(Document document)
        {
            PdfPTable table9 = new PdfPTable(2);
            table9.DefaultCell.MinimumHeight = RowHeight;

            PdfPTable table2 = new PdfPTable(6);
            table2.DefaultCell.MinimumHeight = RowHeight;
            //设置列宽  
            int[] iWidth = { 15, 17, 17, 17, 17, 17 };
            table2.SetWidths(iWidth);
            table2.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            table2.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            table2.WidthPercentage = 100;
            // A colspan of 2 puts the heading over both the quantity and stat columns, so the four
            // channel headers line up over the value columns.
            table2.AddCell(GetCellStyle2(PQReport.StrChannelParameter, 2));
            // Each channel header uses a strong background (styles 6, 8, 10, 12), and that
            // channel's values use the paired light tint (styles 7, 9, 11, 13), which gives a
            // colour-coded column.
            table2.AddCell(GetCellStyle6("1ch"));
            table2.AddCell(GetCellStyle8("2ch"));
            table2.AddCell(GetCellStyle10("3ch"));
            table2.AddCell(GetCellStyle12("4ch"));

            // Rowspan 3 is needed for the cell counts to work. The Max row supplies 6 cells (name,
            // stat, four values), and the Min and Average rows supply only 5 each, because column
            // 1 is still taken. Changing the rowspan without changing the rows misaligns
            // everything after it.
            table2.AddCell(GetCellStyle2("Vrms", 1, 3));
            table2.AddCell(GetCellStyle3(PQReport.StrMax));
            // Same -1 rule as the totals tables: the value prints "----", otherwise it has two
            // decimals.
            table2.AddCell(GetCellStyle7(PQReport.powerMaxVA == -1 ? "----" : PQReport.powerMaxVA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMaxVB == -1 ? "----" : PQReport.powerMaxVB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMaxVC == -1 ? "----" : PQReport.powerMaxVC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMaxVN == -1 ? "----" : PQReport.powerMaxVN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrMin));
            table2.AddCell(GetCellStyle7(PQReport.powerMinVA == -1 ? "----" : PQReport.powerMinVA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMinVB == -1 ? "----" : PQReport.powerMinVB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMinVC == -1 ? "----" : PQReport.powerMinVC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMinVN == -1 ? "----" : PQReport.powerMinVN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrAverage));
            table2.AddCell(GetCellStyle7(PQReport.powerAvgVA == -1 ? "----" : PQReport.powerAvgVA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerAvgVB == -1 ? "----" : PQReport.powerAvgVB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerAvgVC == -1 ? "----" : PQReport.powerAvgVC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerAvgVN == -1 ? "----" : PQReport.powerAvgVN.ToString("F2")));

            table2.AddCell(GetCellStyle2("Arms", 1, 3));
            table2.AddCell(GetCellStyle3(PQReport.StrMax));
            table2.AddCell(GetCellStyle7(PQReport.powerMaxAA == -1 ? "----" : PQReport.powerMaxAA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMaxAB == -1 ? "----" : PQReport.powerMaxAB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMaxAC == -1 ? "----" : PQReport.powerMaxAC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMaxAN == -1 ? "----" : PQReport.powerMaxAN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrMin));
            table2.AddCell(GetCellStyle7(PQReport.powerMinAA == -1 ? "----" : PQReport.powerMinAA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMinAB == -1 ? "----" : PQReport.powerMinAB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMinAC == -1 ? "----" : PQReport.powerMinAC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMinAN == -1 ? "----" : PQReport.powerMinAN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrAverage));
            table2.AddCell(GetCellStyle7(PQReport.powerAvgAA == -1 ? "----" : PQReport.powerAvgAA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerAvgAB == -1 ? "----" : PQReport.powerAvgAB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerAvgAC == -1 ? "----" : PQReport.powerAvgAC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerAvgAN == -1 ? "----" : PQReport.powerAvgAN.ToString("F2")));


            table2.AddCell(GetCellStyle2("kW", 1, 3));
            table2.AddCell(GetCellStyle3(PQReport.StrMax));
            table2.AddCell(GetCellStyle7(PQReport.powerMaxKWA == -1 ? "----" : PQReport.powerMaxKWA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMaxKWB == -1 ? "----" : PQReport.powerMaxKWB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMaxKWC == -1 ? "----" : PQReport.powerMaxKWC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMaxKWN == -1 ? "----" : PQReport.powerMaxKWN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrMin));
            table2.AddCell(GetCellStyle7(PQReport.powerMinKWA == -1 ? "----" : PQReport.powerMinKWA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMinKWB == -1 ? "----" : PQReport.powerMinKWB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMinKWC == -1 ? "----" : PQReport.powerMinKWC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMinKWN == -1 ? "----" : PQReport.powerMinKWN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrAverage));
            table2.AddCell(GetCellStyle7(PQReport.powerAvgKWA == -1 ? "----" : PQReport.powerAvgKWA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerAvgKWB == -1 ? "----" : PQReport.powerAvgKWB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerAvgKWC == -1 ? "----" : PQReport.powerAvgKWC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerAvgKWN == -1 ? "----" : PQReport.powerAvgKWN.ToString("F2")));


            table2.AddCell(GetCellStyle2("kVA", 1, 3));
            table2.AddCell(GetCellStyle3(PQReport.StrMax));
            table2.AddCell(GetCellStyle7(PQReport.powerMaxKVAA == -1 ? "----" : PQReport.powerMaxKVAA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMaxKVAB == -1 ? "----" : PQReport.powerMaxKVAB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMaxKVAC == -1 ? "----" : PQReport.powerMaxKVAC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMaxKVAN == -1 ? "----" : PQReport.powerMaxKVAN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrMin));
            table2.AddCell(GetCellStyle7(PQReport.powerMinKVAA == -1 ? "----" : PQReport.powerMinKVAA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMinKVAB == -1 ? "----" : PQReport.powerMinKVAB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMinKVAC == -1 ? "----" : PQReport.powerMinKVAC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMinKVAN == -1 ? "----" : PQReport.powerMinKVAN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrAverage));
            table2.AddCell(GetCellStyle7(PQReport.powerAvgKVAA == -1 ? "----" : PQReport.powerAvgKVAA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerAvgKVAB == -1 ? "----" : PQReport.powerAvgKVAB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerAvgKVAC == -1 ? "----" : PQReport.powerAvgKVAC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerAvgKVAN == -1 ? "----" : PQReport.powerAvgKVAN.ToString("F2")));


            table2.AddCell(GetCellStyle2("kvar", 1, 3));
            table2.AddCell(GetCellStyle3(PQReport.StrMax));
            table2.AddCell(GetCellStyle7(PQReport.powerMaxKVARA == -1 ? "----" : PQReport.powerMaxKVARA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMaxKVARB == -1 ? "----" : PQReport.powerMaxKVARB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMaxKVARC == -1 ? "----" : PQReport.powerMaxKVARC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMaxKVARN == -1 ? "----" : PQReport.powerMaxKVARN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrMin));
            table2.AddCell(GetCellStyle7(PQReport.powerMinKVARA == -1 ? "----" : PQReport.powerMinKVARA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMinKVARB == -1 ? "----" : PQReport.powerMinKVARB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMinKVARC == -1 ? "----" : PQReport.powerMinKVARC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMinKVARN == -1 ? "----" : PQReport.powerMinKVARN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrAverage));
            table2.AddCell(GetCellStyle7(PQReport.powerAvgKVARA == -1 ? "----" : PQReport.powerAvgKVARA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerAvgKVARB == -1 ? "----" : PQReport.powerAvgKVARB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerAvgKVARC == -1 ? "----" : PQReport.powerAvgKVARC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerAvgKVARN == -1 ? "----" : PQReport.powerAvgKVARN.ToString("F2")));


            table2.AddCell(GetCellStyle2("PF", 1, 3));
            table2.AddCell(GetCellStyle3(PQReport.StrMax));
            table2.AddCell(GetCellStyle7(PQReport.powerMaxPFA == -1 ? "----" : PQReport.powerMaxPFA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMaxPFB == -1 ? "----" : PQReport.powerMaxPFB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMaxPFC == -1 ? "----" : PQReport.powerMaxPFC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMaxPFN == -1 ? "----" : PQReport.powerMaxPFN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrMin));
            table2.AddCell(GetCellStyle7(PQReport.powerMinPFA == -1 ? "----" : PQReport.powerMinPFA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerMinPFB == -1 ? "----" : PQReport.powerMinPFB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerMinPFC == -1 ? "----" : PQReport.powerMinPFC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerMinPFN == -1 ? "----" : PQReport.powerMinPFN.ToString("F2")));
            table2.AddCell(GetCellStyle3(PQReport.StrAverage));
            table2.AddCell(GetCellStyle7(PQReport.powerAvgPFA == -1 ? "----" : PQReport.powerAvgPFA.ToString("F2")));
            table2.AddCell(GetCellStyle9(PQReport.powerAvgPFB == -1 ? "----" : PQReport.powerAvgPFB.ToString("F2")));
            table2.AddCell(GetCellStyle11(PQReport.powerAvgPFC == -1 ? "----" : PQReport.powerAvgPFC.ToString("F2")));
            table2.AddCell(GetCellStyle13(PQReport.powerAvgPFN == -1 ? "----" : PQReport.powerAvgPFN.ToString("F2")));
            document.Add(table2);
        }
        
        /// <summary>
        /// Left-aligned cell on blue with the 10-point Arial-set font. getFont's default black true
        /// gives the font's default colour rather than white.
        /// </summary>
        public PdfPCell GetCellStyle1( string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_LEFT;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(19, 90, 170);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Arial, 10));
            return cell;
        }


        /// <summary>
        /// Centred header cell on blue with white 10-point text, because black false is passed to
        /// getFont.
        /// </summary>
        public PdfPCell GetCellStyle2( string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(19, 90, 170);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Arial, 10, false));

            return cell;
        }
        
        /// <summary>
        /// Centred row-label cell on blue. The 9-point font from getFont is white, so the text
        /// stays readable on the dark background.
        /// </summary>
        public PdfPCell GetCellStyle3(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(19, 90, 170);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Arial, 9));

            return cell;
        }

        /// <summary>
        /// Value cell for the two-column info tables: left-aligned, with a 5-point left padding so
        /// text clears the border, and no background. getFont returns bold Calibri, and the 10 does
        /// not change that.
        /// </summary>
        public PdfPCell GetCellStyle4(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_LEFT;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.PaddingLeft = 5f;
            cell.Colspan = colspan;
            cell.Rowspan = rowspan;

            cell.Phrase = new Phrase(text, getFont(FontEnum.Calibri, 10));

            return cell;
        }

        /// <summary>
        /// Centred value cell with no background for the totals tables. It uses the same bold
        /// Calibri font as GetCellStyle4.
        /// </summary>
        public PdfPCell GetCellStyle5(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;

            cell.Phrase = new Phrase(text, getFont(FontEnum.Calibri, 10));

            return cell;
        }

        /// <summary>
        /// Channel 1 header on a red background with black 10-point text.
        /// </summary>
        public PdfPCell GetCellStyle6(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(238, 29, 25);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Arial, 10));

            return cell;
        }

        /// <summary>
        /// Channel 1 value cell on a light pink tint, with bold Calibri text.
        /// </summary>
        public PdfPCell GetCellStyle7(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(251, 209, 221);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Calibri, 10));

            return cell;
        }

        /// <summary>
        /// Channel 2 header on a yellow background with black 10-point text.
        /// </summary>
        public PdfPCell GetCellStyle8(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(246, 239, 99);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Arial, 10));

            return cell;
        }

        /// <summary>
        /// Channel 2 value cell on a pale yellow tint.
        /// </summary>
        public PdfPCell GetCellStyle9(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(249, 244, 160);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Calibri, 10));

            return cell;
        }

        /// <summary>
        /// Channel 3 header on a cyan background with black 10-point text.
        /// </summary>
        public PdfPCell GetCellStyle10(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(0, 173, 239);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Arial, 10));

            return cell;
        }

        /// <summary>
        /// Channel 3 value cell on a pale blue tint.
        /// </summary>
        public PdfPCell GetCellStyle11(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(178, 226, 248);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Calibri, 10));

            return cell;
        }

        /// <summary>
        /// Channel 4 header on a grey background with black 10-point text.
        /// </summary>
        public PdfPCell GetCellStyle12(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(168, 169, 173);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Arial, 10));

            return cell;
        }

        /// <summary>
        /// Channel 4 value cell on a light grey tint.
        /// </summary>
        public PdfPCell GetCellStyle13(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = RowHeight;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = new BaseColor(226, 226, 228);
            cell.Phrase = new Phrase(text, getFont(FontEnum.Calibri, 10));

            return cell;
        }

        /// <summary>
        /// Font family selector for getFont. Simsun has no case of its own there, so it falls to
        /// the default branch and gets the white 9-point font of the current set.
        /// </summary>
        public enum FontEnum
        {
            Arial,
            Calibri,
            Simsun
        };

        /// <summary>
        /// Returns one of the shared fonts built in the constructor and never creates a new one.
        /// Changing a returned font therefore changes every cell that uses it. For Arial, only
        /// sizes 9, 10 and 13 are matched, and any other size gives the white 9-point font. The
        /// black flag matters only at size 10. For Calibri, size and black are ignored and only
        /// underliner chooses the font. Examples: getFont(Arial, 12) gives baseFontArial9, and
        /// getFont(Calibri, 10, true, true) gives baseFontCalibri10U.
        /// </summary>
        public iTextSharp.text.Font getFont(FontEnum fontEnum, int size, bool black = true, bool underliner = false)
        {
            if (IsEn)
            {
                switch (fontEnum)
                {
                    case FontEnum.Arial:
                        switch (size)
                        {
                            case 9:
                                return baseFontArial9;
                            case 10:
                                // black true gives the 10-point font in its default colour. black
                                // false gives the white copy used on blue header cells.
                                return black ? baseFontArial10 : baseFontArial10W;
                            case 13:
                                return baseFontArial13;
                            default:
                                return baseFontArial9;
                        }
                    case FontEnum.Calibri:
                        return underliner ? baseFontCalibri10U : baseFontCalibri10;
                    default:
                        return baseFontArial9;
                }
            }
            else
            {
                // Same choices as the English branch, but with the _zh fonts. A given set of
                // arguments gives the same size, style and colour in either language.
                switch (fontEnum)
                {
                    case FontEnum.Arial:
                        switch (size)
                        {
                            case 9:
                                return baseFontArial9_zh;
                            case 10:
                                return black ? baseFontArial10_zh : baseFontArial10W_zh;
                            case 13:
                                return baseFontArial13_zh;
                            default:
                                return baseFontArial9_zh;
                        }
                    case FontEnum.Calibri:
                        return underliner ? baseFontCalibri10U_zh : baseFontCalibri10_zh;
                    default:
                        return baseFontArial9_zh;
                }
            }
            
        }
    }

}
