/*
 * Renders a power-quality report object into an A4 PDF with iTextSharp, built as a sequence of
 * tables. The constructor loads the TrueType fonts and stores the report. CreatPDF then opens the
 * output file and writes a centred title, the measurement-parameter table and the instrument
 * table. It starts a second page, repeats the title, and calls one section method per EN50160
 * criterion before closing the document. Each section method builds a two-column heading table and
 * usually a wider grid of requirement, measured value and status; values come from the report's
 * strings, rated values and per-phase MeasurementInfo records, looked up by value type, phase and,
 * for harmonics, order. The section methods only append to a Document that is already open, so
 * they depend on CreatPDF having called Open and not yet Close.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;
using System.Linq;

namespace PQ
{
    /// <summary>
    /// One instance serves one report. The fonts and the report are fixed at construction, while
    /// writerPdf is replaced on each CreatPDF call, so calling CreatPDF again writes a fresh file
    /// from the same data.
    /// </summary>
    public class PQPDFWriter
    {
        /// <summary>
        /// Set to fontSimsun in the constructor and used to build baseFont and baseFontHeard, the
        /// two fonts that every table cell and heading in this class draws with.
        /// </summary>
        public BaseFont baseFontSub;
        /// <summary>
        /// Body font for all label and value cells. It is built without a size, so it takes the
        /// library's default size.
        /// </summary>
        public Font baseFont;
        /// <summary>
        /// Embedded Identity-H font loaded from ariblk.ttf in the font folder next to the program.
        /// </summary>
        public BaseFont fontArial;
        /// <summary>
        /// SimSun face, loaded with Identity-H encoding and embedded, so the Chinese labels written
        /// in these tables have their glyphs available in the PDF itself.
        /// </summary>
        public BaseFont fontSimsun;
        /// <summary>
        /// 18-point font for the report title and for the title cell at the top of each section's
        /// heading table.
        /// </summary>
        public Font baseFontHeard;
        /// <summary>
        /// Writer bound to the document in CreatPDF; it streams the PDF to the file as content is
        /// added.
        /// </summary>
        PdfWriter writerPdf;

        /// <summary>
        /// Source of every label string, rated value and measurement record the tables show; set
        /// once by the constructor.
        /// </summary>
        PQ_EN50160 PQReport;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="report"></param>
        public PQPDFWriter(PQ_EN50160 report)
        {
            // Font paths are built from the program's folder, so the "font" subfolder is found
            // whatever the working directory is.
            String fontPath_Arial = System.AppDomain.CurrentDomain.BaseDirectory;
            // IDENTITY_H with embedding set to true writes the used glyphs into the PDF.
            // CreateFont reads the file immediately, so a missing or unreadable font file raises
            // an exception here, during construction, rather than later when writing.
            fontArial = BaseFont.CreateFont(System.IO.Path.Combine(fontPath_Arial, "font\\ariblk.ttf"), BaseFont.IDENTITY_H, true);
            fontSimsun = BaseFont.CreateFont(System.IO.Path.Combine(fontPath_Arial, "font\\simsun.ttf"), BaseFont.IDENTITY_H, true);
            baseFontSub = fontSimsun;
            // Both Font objects share the SimSun base, so headings and body text differ only in
            // size.
            baseFont = new Font(baseFontSub);
            baseFontHeard = new Font(baseFontSub, 18);
            PQReport = report;
        }
        /// <summary>
        /// 生成PDF文件
        /// </summary>
        /// <param name="SavePath"></param>
        public void CreatPDF(string SavePath)
        {
            // A4 with margins of 25 (left), 25 (right), 50 (top) and 32 (bottom) points. The 25 +
            // 25 side margins match the 50 subtracted from the page width in GetImagePdfPTable.
            Document document = new Document(PageSize.A4, 25, 25, 50,32);
            float width = PageSize.A4.Width;
            float hight = PageSize.A4.Height;
            // FileMode.Create overwrites any existing file at SavePath. GetInstance has to run
            // before document.Open so that the writer receives everything added afterwards.
            writerPdf = PdfWriter.GetInstance(document, new System.IO.FileStream(SavePath, System.IO.FileMode.Create));
            // Open must come before any Add; every Table method called below relies on it.
            document.Open();

            // The title is the fixed prefix EN50160 followed by the report's own report text. The
            // same Paragraph object is added again at the top of page two.
            Paragraph heard = new Paragraph("EN50160 " + PQReport.strReport, baseFontHeard);
            // An Alignment value of 1 is Element.ALIGN_CENTER in iTextSharp.
            heard.Alignment = 1;
            document.Add(heard);
            // A paragraph holding one space serves as vertical spacing between blocks; the same
            // idiom follows the tables in the section methods.
            document.Add(new Paragraph(" "));

            //基本信息-EN50160基本参数
            TableMeasure(document);
            document.Add(new Paragraph(" "));
            TableDeviceInfo(document);
            // Page one holds only the title, the measurement parameters and the instrument
            // details. NewPage forces the EN50160 results onto a fresh page even if room remains.
            document.NewPage();


            // Re-adding the same heard Paragraph repeats the centred title on page two.
            document.Add(heard);
            document.Add(new Paragraph(" "));
            // Each section appends to the end of the document, so the order of these calls is the
            // order of the sections in the report.
            TableEN50160ResultHz(document);
            TableEN50160ResultVolt(document);
            TableEN50160ResultFlick(document);
            TableEN50160ResultVoltRange(document);
            TableEN50160ResultHarmonic(document);
            TableEN50160ResultInterHarmonic(document);
            TableEN50160ResultSignal(document);
            TableEN50160ResultDips(document);
            TableEN50160ResultOverVolt(document);
            // Close writes the remaining PDF structures; the file is not a complete PDF until this
            // has run.
            document.Close();
        }

        /// <summary>
        /// 公司信息
        /// </summary>
        /// <param name="document"></param>
        public void TableCompany(Document document)
        {
            // The title cell is a standalone PdfPCell. AddCell(PdfPCell) keeps this cell's own
            // settings rather than DefaultCell's, and the white border makes it read as a heading
            // instead of a boxed cell.
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;


            // Two columns: label on the left, value on the right.
            PdfPTable table = new PdfPTable(2);
            // The label rows get the same 25-point minimum height as the title cell.
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strCompany, baseFontHeard);
            // A column span of 2 makes the title fill the whole first row.
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            // Relative widths 30:70, so with WidthPercentage 100 the label column takes 30% of the
            // text width between the margins.
            table.SetWidths(itemWidths);
            // DefaultCell settings apply only to cells added from here on through AddCell(Phrase),
            // so they must stay before the label rows.
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
            
            table.WidthPercentage = 100;
            // Each label is paired with an empty value cell, so every row shows the label followed
            // by a blank box.
            table.AddCell(new Phrase(PQReport.strCompanyName, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strCompanyCompany, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strCompanyAddress, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strCompanyPhone, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strCompanyEmail, baseFont));
            table.AddCell(new Phrase("", baseFont));

            document.Add(table);
            // DeleteBodyRows runs after document.Add has laid the table out, so it clears the
            // object without changing what is already on the page.
            table.DeleteBodyRows();
        }

        /// <summary>
        /// 客户信息
        /// </summary>
        /// <param name="document"></param>
        public void TableClient(Document document)
        {
            // Same layout as TableCompany, filled from the client strings, with each value cell
            // left blank.
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;


            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strClient, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strClientName, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strClientCompany, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strClientAddress, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strClientPhone, baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase(PQReport.strClientEmail, baseFont));
            table.AddCell(new Phrase("", baseFont));

            document.Add(table);
            table.DeleteBodyRows();
        }
        /// <summary>
        /// 电能质量测量参数
        /// </summary>
        /// <param name="document"></param>
        public void TableMeasure(Document document)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;


            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strMeasurement, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            // Start, end and duration values arrive as ready-made strings from the report; only
            // the two rated values are formatted here.
            table.AddCell(new Phrase(PQReport.strMeasurementStarTime, baseFont));
            // Labels and values alternate, so each pair of AddCell calls makes one row. An
            // unmatched final cell would leave an incomplete row, which PdfPTable does not draw.
            table.AddCell(new Phrase(PQReport.lblMeasurementStartTime, baseFont));
            table.AddCell(new Phrase(PQReport.strMeasurementStopTime, baseFont));
            table.AddCell(new Phrase(PQReport.lblMeasurementEndTime, baseFont));
            table.AddCell(new Phrase(PQReport.strMeasurementDuration, baseFont));
            table.AddCell(new Phrase(PQReport.lblMeasurementDuration, baseFont));
            table.AddCell(new Phrase(PQReport.strMeasurementNominalVoltage, baseFont));
            // F2 gives two decimals in the current culture. For example, a RatedVoltage of 230
            // shows as 230.00 V, or 230,00 V where a comma is the decimal separator.
            table.AddCell(new Phrase(string.Format("{0} V", PQReport.RatedVoltage.ToString("F2")), baseFont));
            table.AddCell(new Phrase(PQReport.strMeasurementNominalFrequency, baseFont));
            table.AddCell(new Phrase(string.Format("{0} Hz", PQReport.RatedFrequency.ToString("F2")), baseFont));
         
            document.Add(table);

            table.DeleteBodyRows();
        }

        /// <summary>
        /// 设备基本信息
        /// </summary>
        /// <param name="document"></param>
        public void TableDeviceInfo(Document document)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;


            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strInstrument, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            // Two rows: instrument model and serial number, both printed as stored on the report.
            table.AddCell(new Phrase(PQReport.strInstrumentModel, baseFont));
            table.AddCell(new Phrase(PQReport.Model, baseFont));
            table.AddCell(new Phrase(PQReport.strInstrumentSerialNumber, baseFont));
            table.AddCell(new Phrase(PQReport.SerialNumber, baseFont));
            document.Add(table);

            table.DeleteBodyRows();
        }

        /// <summary>
        /// EN50160 分析摘要
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160Abstract(Document document)
        {

            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            // The heading and row labels here are hard-coded Chinese text rather than report
            // strings, and every result cell is an empty phrase.
            cell.Phrase = new Phrase("EN50160分析摘要", baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            table.AddCell(new Phrase("系统频率", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("电压比率", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("闪变PST", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("电压量程", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("谐波", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("间谐波", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("发信号", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("Dips", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("中断", baseFont));
            table.AddCell(new Phrase("", baseFont));
            table.AddCell(new Phrase("过压", baseFont));
            table.AddCell(new Phrase("", baseFont));
            document.Add(table);
            table.DeleteBodyRows();
        }

        /// <summary>
        /// EN50160 频率
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultHz(Document document)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;


            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            // The heading table holds the localized title, then the nominal frequency and the
            // EN50160 clause reference.
            cell.Phrase = new Phrase(PQReport.strPowerFrequency, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;


            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strNominalFrequency, baseFont));
            table.AddCell(new Phrase(string.Format("{0} Hz", PQReport.RatedFrequency.ToString("F2")), baseFont));
            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.2.1", baseFont));

            // Only the phase A frequency record is used. FirstOrDefault returns null when no
            // record matches, which selects the fallback branch below.
            MeasurementInfo info = PQReport.measurementInfos.Where(x => x.valueType == ValueType.Frequency).Where(x => x.phase == Phase.A).FirstOrDefault();
            // Four-column result grid with relative widths 24:30:24:22 (sum 100): limit range,
            // period label, measured range and status.
            PdfPTable itemTable = new PdfPTable(4);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = { 24, 30, 24, 22 };
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;


            // Header row. The second column, which holds the period label in the data rows, has no
            // heading.
            itemTable.AddCell(new Phrase(PQReport.strRequirements, baseFont));
            itemTable.AddCell(new Phrase("", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));

            // Without a record, the limits are computed from RatedFrequency. At 50 Hz the first
            // row reads 49.50-50.50 Hz (±1%) and the second reads 47.00-52.00 Hz (-6%/+4%), with
            // dashes as the measured value.
            if (info == null)
            {
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} Hz", (PQReport.RatedFrequency * 0.99).ToString("F2"), (PQReport.RatedFrequency * 1.01).ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek995, baseFont));
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));


                itemTable.AddCell(new Phrase(string.Format("{0}-{1} Hz", (PQReport.RatedFrequency * 0.94).ToString("F2"), (PQReport.RatedFrequency * 1.04).ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek100, baseFont));
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
            }
            else
            {
                // With a record, both the limits and the measured extremes come straight from it,
                // one row per period.
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} Hz", info.Target_995_MinValue.ToString("F2"), info.Target_995_MaxValue.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek995, baseFont));
                // The measured cell shows the observed minimum and maximum for that period,
                // formatted like the limits.
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} Hz", info.Measurement_995_MinValue.ToString("F2"), info.Measurement_995_MaxValue.ToString("F2")), baseFont));
                // Any result other than Passed prints as failed, not only an explicit failure
                // value.
                itemTable.AddCell(new Phrase(info.Measurement_995_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));


                itemTable.AddCell(new Phrase(string.Format("{0}-{1} Hz", info.Target_100_MinValue.ToString("F2"), info.Target_100_MaxValue.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek100, baseFont));
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} Hz", info.Measurement_100_MinValue.ToString("F2"), info.Measurement_100_MaxValue.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(info.Measurement_100_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));
            }
            // Output order is heading table, blank line, grid, blank line; the grid is built first
            // but added second.
            document.Add(table);
            document.Add(new Paragraph(" "));
            document.Add(itemTable);
            document.Add(new Paragraph(" "));
        }
        /// <summary>
        /// EN50160 电压变化
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultVolt(Document document)
        {
            // A record for each phase is looked up separately; any phase being null switches to
            // the not-measured branch.
            MeasurementInfo infoA = PQReport.measurementInfos.Where(x => x.valueType == ValueType.Voltage).Where(x => x.phase == Phase.A).FirstOrDefault();
            MeasurementInfo infoB = PQReport.measurementInfos.Where(x => x.valueType == ValueType.Voltage).Where(x => x.phase == Phase.B).FirstOrDefault();
            MeasurementInfo infoC = PQReport.measurementInfos.Where(x => x.valueType == ValueType.Voltage).Where(x => x.phase == Phase.C).FirstOrDefault();

            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;


            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strSupplyVoltageVariations, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;


            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strMeasurementNominalVoltage, baseFont));
            table.AddCell(new Phrase(string.Format("{0} V", PQReport.RatedVoltage.ToString("F2")), baseFont));

            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.2.2", baseFont));


            PdfPTable itemTable = new PdfPTable(4);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = { 24, 30, 24, 22 };
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;

            itemTable.AddCell(new Phrase(PQReport.strRequirements, baseFont));
            itemTable.AddCell(new Phrase("", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));

            // If any phase record is missing, all three are treated as not measured. At a rated
            // 230 V the fallback limits are 207.00-253.00 V (-10%/+10%) for the first row and
            // 195.50-253.00 V (-15%/+10%) for the second.
            if (infoA == null || infoB == null || infoC == null)
            {
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} V", (PQReport.RatedVoltage*0.9).ToString("F2"), (PQReport.RatedVoltage * 1.1).ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek95, baseFont));
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));


                itemTable.AddCell(new Phrase(string.Format("{0}-{1} V", (PQReport.RatedVoltage*0.85).ToString("F2"), (PQReport.RatedVoltage*1.1).ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek100, baseFont));
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
            }
            else
            {
                // The measured range spans all three phases: the lowest minimum and the highest
                // maximum. For example, phase minima of 225, 221 and 228 give 221.
                double minValue = new double[] { infoA.Measurement_95_MinValue, infoB.Measurement_95_MinValue, infoC.Measurement_95_MinValue }.Min();
                double maxValue = new double[] { infoA.Measurement_95_MaxValue, infoB.Measurement_95_MaxValue, infoC.Measurement_95_MaxValue }.Max();
                double minValue100 = new double[] { infoA.Measurement_100_MinValue, infoB.Measurement_100_MinValue, infoC.Measurement_100_MinValue }.Min();
                double maxValue100 = new double[] { infoA.Measurement_100_MaxValue, infoB.Measurement_100_MaxValue, infoC.Measurement_100_MaxValue }.Max();

                // The row reads as passed only when every phase passed.
                bool pass95 = infoA.Measurement_95_Result == MeasurementResult.Passed & infoB.Measurement_95_Result == MeasurementResult.Passed & infoC.Measurement_95_Result == MeasurementResult.Passed;
                // The & operator on bools evaluates all three comparisons; here it gives the same
                // result as && because the operands have no side effects.
                bool pass100 = infoA.Measurement_100_Result == MeasurementResult.Passed & infoB.Measurement_100_Result == MeasurementResult.Passed & infoC.Measurement_100_Result == MeasurementResult.Passed;

                // The requirement range shown comes from phase A's targets only; the targets on
                // phases B and C are not displayed.
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} V", infoA.Target_95_MinValue.ToString("F2"), infoA.Target_95_MaxValue.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek95, baseFont));
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} V", minValue.ToString("F2"), maxValue.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(pass95 ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));

                itemTable.AddCell(new Phrase(string.Format("{0}-{1} V", infoA.Target_100_MinValue.ToString("F2"), infoA.Target_100_MaxValue.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(PQReport.strWeek100, baseFont));
                // The second row repeats the merging for the other period, using the 100 fields
                // with the phase-A targets.
                itemTable.AddCell(new Phrase(string.Format("{0}-{1} V", minValue100.ToString("F2"), maxValue100.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(pass100 ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));

            }


            document.Add(table);
            document.Add(new Paragraph(" "));
            document.Add(itemTable);
            document.Add(new Paragraph(" "));
        }
        /// <summary>
        /// EN50160 闪变
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultFlick(Document document)
        {
            // Per-phase FlickerPLT records, with the same all-three-or-none rule as the voltage
            // section.
            MeasurementInfo infoA = PQReport.measurementInfos.Where(x => x.valueType == ValueType.FlickerPLT).Where(x => x.phase == Phase.A).FirstOrDefault();
            MeasurementInfo infoB = PQReport.measurementInfos.Where(x => x.valueType == ValueType.FlickerPLT).Where(x => x.phase == Phase.B).FirstOrDefault();
            MeasurementInfo infoC = PQReport.measurementInfos.Where(x => x.valueType == ValueType.FlickerPLT).Where(x => x.phase == Phase.C).FirstOrDefault();

            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;


            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;


            cell.Phrase = new Phrase(PQReport.strFlickerSeverity, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.2.3.2", baseFont));

            PdfPTable itemTable = new PdfPTable(4);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = { 24, 30, 24, 22 };
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;

            itemTable.AddCell(new Phrase(PQReport.strRequirements, baseFont));
            itemTable.AddCell(new Phrase("", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));

            // The requirement text and the period label are written before the branch, so each
            // branch adds exactly two more cells to complete the four-column row.
            itemTable.AddCell(new Phrase("Plt<1", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strWeek95, baseFont));

            if (infoA == null || infoB == null || infoC == null)
            {
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
            }
            else
            {
                // As in the voltage section, the lowest minimum and highest maximum over the three
                // phases form the measured range.
                double minValue = new double[] { infoA.Measurement_95_MinValue, infoB.Measurement_95_MinValue, infoC.Measurement_95_MinValue }.Min();
                double maxValue = new double[] { infoA.Measurement_95_MaxValue, infoB.Measurement_95_MaxValue, infoC.Measurement_95_MaxValue }.Max();

                bool pass95 = infoA.Measurement_95_Result == MeasurementResult.Passed & infoB.Measurement_95_Result == MeasurementResult.Passed & infoC.Measurement_95_Result == MeasurementResult.Passed;


                // No unit is appended. The cell reads as the minimum over phases to the maximum
                // over phases, for example 0.31-0.58.
                itemTable.AddCell(new Phrase(string.Format("{0}-{1}", minValue.ToString("F2"), maxValue.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(pass95 ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));

            }

            document.Add(table);
            document.Add(new Paragraph(" "));
            document.Add(itemTable);
            document.Add(new Paragraph(" "));
        }
        /// <summary>
        /// EN50160 电压不平衡
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultVoltRange(Document document)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;


            cell.Phrase = new Phrase(PQReport.strVoltageUnbalance, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.2.4", baseFont));


            PdfPTable itemTable = new PdfPTable(4);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = { 24, 30, 24, 22 };
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;

            itemTable.AddCell(new Phrase(PQReport.strRequirements, baseFont));
            itemTable.AddCell(new Phrase("", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));
            // This grid is fixed text: the limit, the period label, the dash placeholder and the
            // not-measured status are written without consulting measurementInfos.
            itemTable.AddCell(new Phrase("u-<2.00%", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strWeek95, baseFont));
            itemTable.AddCell(new Phrase("----", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));


            document.Add(table);
            document.Add(new Paragraph(" "));
            document.Add(itemTable);
            document.Add(new Paragraph(" "));

        }
        /// <summary>
        ///  EN50160  谐波
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultHarmonic(Document document)
        {

            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;


            cell.Phrase = new Phrase(PQReport.strHarmonicsVoltage, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.2.5", baseFont));


            // Eight columns: order, limit, then a measured/status pair for each phase. The widths
            // 14 + 14 plus six 12s sum to 100.
            PdfPTable itemTable = new PdfPTable(8);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = { 14, 14, 12, 12, 12, 12, 12, 12 };
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;

            // The first header row uses spans of 2, so the blank cell plus L1, L2 and L3 cover all
            // eight columns. Each phase label sits over its measured and status pair.
            itemTable.AddCell(GetPdfPCell("",2));
            itemTable.AddCell(GetPdfPCell("L1", 2));
            itemTable.AddCell(GetPdfPCell("L2", 2));
            itemTable.AddCell(GetPdfPCell("L3", 2));
            itemTable.AddCell(new Phrase(PQReport.strHarmonics, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strRequirements, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));


            MeasurementInfo infoA = PQReport.measurementInfos.Where(x => x.valueType == ValueType.VoltageTHD).Where(x => x.phase == Phase.A).FirstOrDefault();
            MeasurementInfo infoB = PQReport.measurementInfos.Where(x => x.valueType == ValueType.VoltageTHD).Where(x => x.phase == Phase.B).FirstOrDefault();
            MeasurementInfo infoC = PQReport.measurementInfos.Where(x => x.valueType == ValueType.VoltageTHD).Where(x => x.phase == Phase.C).FirstOrDefault();
            // The THD limit text differs by branch: a fixed <8.00% without data, and
            // VHarmonicLimit[0] with data.
            if (infoA == null || infoB == null || infoC == null)
            {
                itemTable.AddCell(new Phrase("THD", baseFont));
                itemTable.AddCell(new Phrase("<8.00%", baseFont));
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
                itemTable.AddCell(new Phrase("----", baseFont));
                itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
            }
            else
            {
                itemTable.AddCell(new Phrase("THD", baseFont));
                itemTable.AddCell(new Phrase(string.Format("<{0}%", PQReport.VHarmonicLimit[0].ToString("F2")), baseFont));
                // Each phase shows its own 95% value and status, unlike the voltage section, which
                // merges the three phases into one range.
                itemTable.AddCell(new Phrase(string.Format("{0}%", infoA.Measurement_95_Value.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(infoA.Measurement_95_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));
                itemTable.AddCell(new Phrase(string.Format("{0}%", infoB.Measurement_95_Value.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(infoB.Measurement_95_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));
                itemTable.AddCell(new Phrase(string.Format("{0}%", infoC.Measurement_95_Value.ToString("F2")), baseFont));
                itemTable.AddCell(new Phrase(infoC.Measurement_95_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));
            }


            // Harmonic orders 2 through 25. Limits are read at index i-1, so order 2 uses
            // VHarmonicLimit[1] and order 25 uses [24]. The array must therefore hold at least 25
            // entries, with index 0 serving as the THD limit above.
            for (int i = 2; i < 26; i++)
            {
                // FirstOrDefault runs each query at once, so the lambdas see the current value of
                // i. infoA to infoC are overwritten on every iteration, so nothing carries over
                // from the THD row.
                infoA = PQReport.measurementInfos.Where(x => x.valueType == ValueType.VoltageHarmonic).Where(x => x.phase == Phase.A).Where(x => x.Number == i).FirstOrDefault();
                infoB = PQReport.measurementInfos.Where(x => x.valueType == ValueType.VoltageHarmonic).Where(x => x.phase == Phase.B).Where(x => x.Number == i).FirstOrDefault();
                infoC = PQReport.measurementInfos.Where(x => x.valueType == ValueType.VoltageHarmonic).Where(x => x.phase == Phase.C).Where(x => x.Number == i).FirstOrDefault();

                // A missing record on any one phase shows all three phases as not measured for
                // that order, while the limit is still printed.
                if (infoA == null || infoB == null || infoC == null)
                {
                    itemTable.AddCell(new Phrase(i.ToString(), baseFont));
                    itemTable.AddCell(new Phrase(string.Format("<{0}%", PQReport.VHarmonicLimit[i-1].ToString("F2")), baseFont));
                    itemTable.AddCell(new Phrase("----", baseFont));
                    itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
                    itemTable.AddCell(new Phrase("----", baseFont));
                    itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
                    itemTable.AddCell(new Phrase("----", baseFont));
                    itemTable.AddCell(new Phrase(PQReport.strStatusNotMeasured, baseFont));
                }
                else
                {
                    itemTable.AddCell(new Phrase(i.ToString(), baseFont));
                    itemTable.AddCell(new Phrase(string.Format("<{0}%", PQReport.VHarmonicLimit[i-1].ToString("F2")), baseFont));
                    itemTable.AddCell(new Phrase(string.Format("{0}%", infoA.Measurement_95_Value.ToString("F2")), baseFont));
                    itemTable.AddCell(new Phrase(infoA.Measurement_95_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));
                    itemTable.AddCell(new Phrase(string.Format("{0}%", infoB.Measurement_95_Value.ToString("F2")), baseFont));
                    itemTable.AddCell(new Phrase(infoB.Measurement_95_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));
                    itemTable.AddCell(new Phrase(string.Format("{0}%", infoC.Measurement_95_Value.ToString("F2")), baseFont));
                    itemTable.AddCell(new Phrase(infoC.Measurement_95_Result == MeasurementResult.Passed ? PQReport.strStatusPassed : PQReport.strStatusFaild, baseFont));
                }
            }

            document.Add(table);
            document.Add(new Paragraph(" "));
            document.Add(itemTable);
            document.Add(new Paragraph(" "));
        }
        /// <summary>
        /// EN50160  间谐波
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultInterHarmonic(Document document)
        {

            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strInterharmonicsVoltage, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;


            table.WidthPercentage = 100;

            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.2.6", baseFont));


            // Five equal columns: order, requirement, then one measured column per phase, with no
            // status columns.
            PdfPTable itemTable = new PdfPTable(5);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = {20, 20, 20, 20, 20 };
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;

            // The first header cell spans the order and requirement columns, so L1 to L3 line up
            // over the three measured columns.
            itemTable.AddCell(GetPdfPCell("", 2));
            itemTable.AddCell(new Phrase("L1", baseFont));
            itemTable.AddCell(new Phrase("L2", baseFont));
            itemTable.AddCell(new Phrase("L3", baseFont));
            itemTable.AddCell(new Phrase(PQReport.strInterharmonics, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strRequirements, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));


            // Rows for orders 2 through 25 carry only dashes; no measurement records are read for
            // this section.
            for (int i = 2; i < 26; i++)
            {
                itemTable.AddCell(new Phrase(i.ToString(), baseFont));
                itemTable.AddCell(new Phrase("---", baseFont));
                itemTable.AddCell(new Phrase("---", baseFont));
                itemTable.AddCell(new Phrase("---", baseFont));
                itemTable.AddCell(new Phrase("---", baseFont));
            }

            document.Add(table);
            document.Add(new Paragraph(" "));
            document.Add(itemTable);
            document.Add(new Paragraph(" "));
        }
        /// <summary>
        /// EN50160  发信号
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultSignal(Document document)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strSignalling, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.2.7", baseFont));


            // Ten equal columns, so the spans of 2 and 4 used in the header divide the width
            // evenly.
            PdfPTable itemTable = new PdfPTable(10);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = {10,10,10,10,10,10,10,10,10,10};
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;

            // The title cell spans all ten columns. Row two is a span of 4 and then L1 to L3 with
            // spans of 2 (4+2+2+2=10). Row three is start and stop time with spans of 2, then
            // three measured/status pairs (2+2+6=10).
            itemTable.AddCell(GetPdfPCell("Voltage signal at 316.00 Hz(% of time less than 20.70 V)" , 10));
            itemTable.AddCell(GetPdfPCell("", 4));
            itemTable.AddCell(GetPdfPCell("L1", 2));
            itemTable.AddCell(GetPdfPCell("L2", 2));
            itemTable.AddCell(GetPdfPCell("L3", 2));
            itemTable.AddCell(GetPdfPCell(PQReport.strMeasurementStarTime, 2));
            itemTable.AddCell(GetPdfPCell(PQReport.strMeasurementStopTime, 2));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable.AddCell(new Phrase(PQReport.strStatus, baseFont));



            // A second grid with the same column layout for the 1060 Hz signal; it reuses the same
            // widths array.
            PdfPTable itemTable1 = new PdfPTable(10);
            itemTable1.DefaultCell.MinimumHeight = 25;
            itemTable1.SetWidths(widths);
            itemTable1.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable1.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable1.WidthPercentage = 100;

            itemTable1.AddCell(GetPdfPCell("Voltage signal at 1060.00 Hz(% of time less than 11.50 V)", 10));
            itemTable1.AddCell(GetPdfPCell("", 4));
            itemTable1.AddCell(GetPdfPCell("L1", 2));
            itemTable1.AddCell(GetPdfPCell("L2", 2));
            itemTable1.AddCell(GetPdfPCell("L3", 2));
            itemTable1.AddCell(GetPdfPCell(PQReport.strMeasurementStarTime, 2));
            itemTable1.AddCell(GetPdfPCell(PQReport.strMeasurementStopTime, 2));
            itemTable1.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable1.AddCell(new Phrase(PQReport.strStatus, baseFont));
            itemTable1.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable1.AddCell(new Phrase(PQReport.strStatus, baseFont));
            itemTable1.AddCell(new Phrase(PQReport.strMeasured, baseFont));
            itemTable1.AddCell(new Phrase(PQReport.strStatus, baseFont));
            document.Add(table);
            document.Add(new Paragraph(" "));
           
        }
        /// <summary>
        /// EN50160  电压暂降
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultDips(Document document)
        {
            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strDips, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            // The first row pairs the dips label with the rated voltage.
            table.AddCell(new Phrase(PQReport.strDips, baseFont));
            table.AddCell(new Phrase(string.Format("{0} V", PQReport.RatedVoltage.ToString("F2")), baseFont));
            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.3.2.4", baseFont));

            // Six columns: voltage band plus five duration bands, with widths 16:17:17:17:17:16
            // summing to 100.
            PdfPTable itemTable = new PdfPTable(6);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = { 16,17,17,17,17,16 };
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;
            // cell1 spans two rows, so it occupies column one of both header rows. cell2 spans the
            // other five columns of row one, and the five duration labels then fill columns two to
            // six of row two.
            PdfPCell cell1 = new PdfPCell();
            cell1.MinimumHeight = 25;
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.Rowspan = 2;
            cell1.Phrase = new Phrase(PQReport.strDipsVoltage,baseFont);
            itemTable.AddCell(cell1);

            PdfPCell cell2 = new PdfPCell();
            cell2.MinimumHeight = 25;
            cell2.HorizontalAlignment = Element.ALIGN_CENTER;
            cell2.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell2.Colspan = 5;
            cell2.Phrase = new Phrase(PQReport.strDipsDuration, baseFont);
            itemTable.AddCell(cell2);
            itemTable.AddCell(new Phrase("10≤t≤200", baseFont));
            itemTable.AddCell(new Phrase("200<t≤500", baseFont));
            itemTable.AddCell(new Phrase("500<t≤1000", baseFont));
            itemTable.AddCell(new Phrase("1000≤t≤5000", baseFont));
            itemTable.AddCell(new Phrase("5000<t≤60000", baseFont));
            // Each band row has its label and five count cells fixed at "0"; no event data is
            // read.
            itemTable.AddCell(new Phrase("90>U≥80", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("80>U≥70", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));

            itemTable.AddCell(new Phrase("70>U≥40", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("40>U≥5", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("U<5", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));

            document.Add(table);
            document.Add(new Paragraph(" "));
            document.Add(itemTable);
            document.Add(new Paragraph(" "));
        }
        /// <summary>
        /// EN50160 过压
        /// </summary>
        /// <param name="document"></param>
        public void TableEN50160ResultOverVolt(Document document)
        {

            PdfPCell cell = new PdfPCell();
            cell.MinimumHeight = 25;
            cell.BorderColor = iTextSharp.text.BaseColor.White;

            PdfPTable table = new PdfPTable(2);
            table.DefaultCell.MinimumHeight = 25;

            cell.Phrase = new Phrase(PQReport.strSwells, baseFontHeard);
            cell.Colspan = 2;
            table.AddCell(cell);
            int[] itemWidths = { 30, 70 };
            table.SetWidths(itemWidths);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            table.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            table.WidthPercentage = 100;
            table.AddCell(new Phrase(PQReport.strMeasurementNominalVoltage, baseFont));
            table.AddCell(new Phrase(string.Format("{0} V", PQReport.RatedVoltage.ToString("F2")), baseFont));
            table.AddCell(new Phrase(PQReport.strEN50160Standard, baseFont));
            table.AddCell(new Phrase(PQReport.strSection + " 4.3.2.6", baseFont));

            // Four equal columns: voltage band plus three duration bands.
            PdfPTable itemTable = new PdfPTable(4);
            itemTable.DefaultCell.MinimumHeight = 25;
            int[] widths = {25,25,25,25};
            itemTable.SetWidths(widths);
            itemTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
            itemTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            itemTable.WidthPercentage = 100;
            // Same header scheme as the dips grid: cell1 covers column one of two rows, cell2
            // spans the remaining three columns, and three duration labels complete row two.
            PdfPCell cell1 = new PdfPCell();
            cell1.MinimumHeight = 25;
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.Rowspan = 2;
            cell1.Phrase = new Phrase(PQReport.strSwellsVoltage, baseFont);
            itemTable.AddCell(cell1);

            PdfPCell cell2 = new PdfPCell();
            cell2.MinimumHeight = 25;
            cell2.HorizontalAlignment = Element.ALIGN_CENTER;
            cell2.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell2.Colspan = 3;
            // The duration header reuses the dips duration label.
            cell2.Phrase = new Phrase(PQReport.strDipsDuration, baseFont);
            itemTable.AddCell(cell2);
          
            itemTable.AddCell(new Phrase("10≤t≤500", baseFont));
            itemTable.AddCell(new Phrase("500<t≤5000", baseFont));
            itemTable.AddCell(new Phrase("5000<t≤60000", baseFont));
            // Two band rows with every count fixed at "0".
            itemTable.AddCell(new Phrase("120>U>110", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("U≥120", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));
            itemTable.AddCell(new Phrase("0", baseFont));

            document.Add(table);
            document.Add(new Paragraph(" "));
            // This is the last section CreatPDF calls; no trailing spacer is added before the
            // document is closed.
            document.Add(itemTable);
        }

        /// <summary>
        /// Builds a centred cell in the body font with a chosen column span. It is used wherever a
        /// header cell must cover more than one column, since AddCell(Phrase) takes its layout from
        /// DefaultCell.
        /// </summary>
        public PdfPCell GetPdfPCell(string text,int colspan=1)
        {
            PdfPCell cell1 = new PdfPCell();
            cell1.MinimumHeight = 25;
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.Colspan = colspan;
            cell1.Phrase = new Phrase(text, baseFont);
            return cell1;
               
        }
        /// <summary>
        /// 获取图片的PdfPTable 格式，用于添加到PDF表格
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public PdfPTable GetImagePdfPTable(string path)
        {
            // The file at path is loaded as a Bitmap, re-encoded as JPEG into memory, and handed
            // to iTextSharp as a byte array.
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(path);
            // The target width is the A4 width minus the 25-point left and right margins set in
            // CreatPDF: 595 - 50 = 545 points.
            float wit = PageSize.A4.Width - 50;
            // The height keeps the source aspect ratio. For example, a 1000×500 pixel image gives
            // 545 × 500 / 1000 = 272.5.
            float heit = (wit * image.Height) / image.Width;
            MemoryStream imageStream = new MemoryStream();
            image.Save(imageStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            iTextSharp.text.Image image1 = iTextSharp.text.Image.GetInstance(imageStream.ToArray());
            // ScaleToFit keeps proportions, and heit is already proportional, so the image ends up
            // 545 points wide.
            image1.ScaleToFit(wit, heit);
            // The Bitmap is disposed only after its JPEG copy is in imageStream and image1 has
            // been created from those bytes.
            image.Dispose();
            PdfPCell cell = new PdfPCell(image1);
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            // A one-column, full-width table wraps the centred image cell so that the caller can
            // add it like any other table.
            PdfPTable table = new PdfPTable(1);
            table.WidthPercentage = 100;
            table.AddCell(cell);
            return table;
        }
    }
}
