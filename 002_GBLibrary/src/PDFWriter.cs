/*
 * Builds two landscape A4 PDF reports, one for voltage and one for current. Each report is a
 * single 18-column table that compares phases A, B and C with limit values from a Harmonic
 * instance. The caller sets the public str* header fields, then calls CreatVoltPDF or
 * CreatCurrentPDF with a file path and one AVHarmReport per phase. Every cell is drawn with the
 * SimSun-based fonts that the constructor loads. Each phase's reportDatas is read by position:
 * index 1 is the fundamental, indexes 2 to 25 are the harmonic orders, and index 0 is the total
 * distortion, which only the voltage report prints.
 */
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;

namespace GBLibrary
{
    //PDF生成器
    public class PDFWriter
    {

        /// <summary>
        /// Holds the report being built. Each Creat*PDF call replaces it with a new Document and
        /// closes it at the end, so no content carries over from one report to the next.
        /// </summary>
        Document doc;

        /// <summary>
        /// Loaded with IDENTITY_H encoding and embedded in the PDF, so the Chinese labels render
        /// even on a machine without SimSun installed.
        /// </summary>
        public BaseFont baseFontSub;   //简体中文
        /// <summary>
        /// Wraps baseFontSub at iTextSharp's default size. It draws all ordinary cells, and its
        /// Size also sets the size of fontRed.
        /// </summary>
        public Font baseFont;          //简体中文
        /// <summary>
        /// BaseFont.CreateFont throws if either font file is missing, so a missing font stops
        /// construction before any report can be made.
        /// </summary>
        public BaseFont fontArial;     //英文
        /// <summary>
        /// Points to the same BaseFont object as baseFontSub; the font is not loaded a second time.
        /// </summary>
        public BaseFont fontSimsun;    //中文


        /// <summary>
        /// A size of -1 is iTextSharp's marker for an undefined size, so the title uses the default
        /// size in bold.
        /// </summary>
        public Font fontTitle;     //标题
        /// <summary>
        /// Has the same face and size as baseFont but in red. It is used only for the 不合格 result
        /// cells, so failing entries stand out.
        /// </summary>
        public Font fontRed;       //红色文字

        //--电压参数
        public string strPosition = "";     //监测位置
        /// <summary>
        /// Both reports copy these values into the header value cells exactly as given, with no
        /// formatting. A field left at its empty default prints as a blank cell, so set these
        /// before calling a Creat*PDF method.
        /// </summary>
        public string strTime = "";         //监测时间
        public string strLine = "";         //线路
        public string strVolt = "";         //电压等级
        public string strPT = "";           //PT
        public string strCT = "";           //CT
        public string strBaseCapacity = ""; //基准短路容量
        public string strMinCapacity = "";  //最小短路容量
        public string strProtocolCapacity = "";       //用户协议容量
        public string strDeviceCapacity = "";         //供电设备容量
        public string strWorkMode = "";               //工况，即工作状况

        //表头
        public string lblPosition = "";     //监测位置
        public string lblTime = "";         //监测时间
        public string lblLine = "";         //线路
        public string lblVolt = "";         //电压等级
        public string lblPT = "";           //PT
        public string lblCT = "";           //CT
        public string lblBaseCapacity = ""; //基准短路容量
        public string lblMinCapacity = "";  //最小短路容量
        public string lblProtocolCapacity = "";       //用户协议容量
        public string lblDeviceCapacity = "";         //供电设备容量
        public string lblWorkMode = "";               //工况，即工作状况
        public string lblResultOK = "";               //国标内
        public string lblResultNo = "";               //国标外
        public string lblVoltTitle = "";              //电压与电流标题
        public string lblCurrentTitle = "";           //电压与电流标题


        /// <summary>
        /// Loads both font files once and builds the derived Font objects. Every report written by
        /// this instance reuses them.
        /// </summary>
        public PDFWriter()
        {
            // Application.StartupPath is the folder of the running executable, so the font folder
            // must sit beside the executable and not in the working directory.
            baseFontSub = BaseFont.CreateFont(Application.StartupPath + "\\font\\simsun.ttf", BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            baseFont = new Font(baseFontSub);
            fontTitle = new Font(baseFontSub, -1, Font.BOLD);
            // This line reads baseFont.Size, so baseFont must be created on the line above it; the
            // red text then matches the ordinary cell size.
            fontRed = new Font(baseFontSub, baseFont.Size, Font.NORMAL, iTextSharp.text.BaseColor.Red);
            fontArial = BaseFont.CreateFont(Application.StartupPath + "\\font\\ariblk.ttf", BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            fontSimsun = baseFontSub;
        }

        //创建电压部分报表
        public void CreatVoltPDF(string path, AVHarmReport APharse, AVHarmReport BPharse, AVHarmReport CPharse)
        {
            // The limits shown in the last column come from phase A's Grid_V alone; the Grid_V
            // values of BPharse and CPharse are never read.
            Harmonic harm = new Harmonic();
            VHarmLimit harmLimit = harm.VHarmLimits[APharse.Grid_V];
            // Landscape A4 with 10-point left and right margins and no top or bottom margin, which
            // leaves the full width for the 18 columns.
            doc = new Document(PageSize.A4.Rotate(), 10, 10, 0, 0);

            // FileMode.Create overwrites any existing file at path. The writer must be attached
            // before doc.Open, so that the page content goes into this stream.
            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(path, System.IO.FileMode.Create));

            doc.Open();
            // doc.Open has already started a page; in iTextSharp, NewPage on a page with nothing
            // on it adds no extra blank page.
            doc.NewPage();

            //标题   
            Paragraph par = new Paragraph("电能质量统计报表（电压）", fontTitle);
            par.Alignment = Element.ALIGN_CENTER;
            // Leaves 8 points of space between the title and the table.
            par.SpacingAfter = 8;

            doc.Add(par);

            //正式报表

            //初始化表格
            PdfPTable myTable = new PdfPTable(18);
            // SetWidths treats these numbers as relative weights, scaled to the width set by
            // WidthPercentage. Column 120 holds the rotated harmonic label and the start of each
            // two-column row label, and column 45 holds the harmonic order. Next come three groups
            // of 80, 80, 80, 80, 70, one group per phase, for max, average, min, 95% and result.
            // The final column, 50, holds the limit.
            int[] widths = new int[] { 120, 45, 80, 80, 80, 80, 70, 80, 80, 80, 80, 70, 80, 80, 80, 80, 70, 50 }; // 表格列宽

            myTable.SetWidths(widths);

            //默认居中
            myTable.DefaultCell.HorizontalAlignment = 1;
            // These defaults apply only to cells that AddCell creates from text or a Phrase. A
            // PdfPCell is added as it is, which is why every cell below sets its own
            // HorizontalAlignment; the value 1 is Element.ALIGN_CENTER.
            myTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            //长度百分比
            myTable.WidthPercentage = 100;                   //width 是百分比

            //表头                    
            PdfPCell celMain = new PdfPCell(new Phrase("监测位置：", baseFont)); celMain.Colspan = 2;
            // The table fills row by row, so each header row's colspans must add up to 18 (here 2
            // + 5 + 2 + 9). A span that breaks the sum shifts every later cell.
            PdfPCell celMainValue = new PdfPCell(new Phrase(strPosition, baseFont)); celMainValue.Colspan = 5;
            PdfPCell celMain1 = new PdfPCell(new Phrase("监测时间:", baseFont)); celMain1.Colspan = 2;
            PdfPCell celMain1Value = new PdfPCell(new Phrase(strTime, baseFont)); celMain1Value.Colspan = 9;
            myTable.AddCell(celMain); myTable.AddCell(celMainValue); myTable.AddCell(celMain1); myTable.AddCell(celMain1Value);

            PdfPCell celMain2 = new PdfPCell(new Phrase("监测线路：", baseFont)); celMain2.Colspan = 2;
            PdfPCell celMain2Value = new PdfPCell(new Phrase(strLine, baseFont)); celMain2Value.Colspan = 16;
            myTable.AddCell(celMain2); myTable.AddCell(celMain2Value);

            PdfPCell celMain3 = new PdfPCell(new Phrase("电压等级：", baseFont)); celMain3.Colspan = 2;
            PdfPCell celMain3Value = new PdfPCell(new Phrase(strVolt, baseFont)); celMain3Value.Colspan = 5;
            PdfPCell celMain4 = new PdfPCell(new Phrase("PT：", baseFont)); celMain4.Colspan = 2;
            // This row splits as 2 + 5 + 2 + 4 + 2 + 3 = 18 columns.
            PdfPCell celMain4Value = new PdfPCell(new Phrase(strPT, baseFont)); celMain4Value.Colspan = 4;
            PdfPCell celMain5 = new PdfPCell(new Phrase("CT：", baseFont)); celMain5.Colspan = 2;
            PdfPCell celMain5Value = new PdfPCell(new Phrase(strCT, baseFont)); celMain5Value.Colspan = 3;

            myTable.AddCell(celMain3); myTable.AddCell(celMain3Value); myTable.AddCell(celMain4); myTable.AddCell(celMain4Value); myTable.AddCell(celMain5); myTable.AddCell(celMain5Value);

            PdfPCell celMain6 = new PdfPCell(new Phrase("基准短路容量：", baseFont)); celMain6.Colspan = 2;
            PdfPCell celMain6Value = new PdfPCell(new Phrase(strBaseCapacity, baseFont)); celMain6Value.Colspan = 5;
            PdfPCell celMain7 = new PdfPCell(new Phrase("最小短路容量：", baseFont)); celMain7.Colspan = 2;
            PdfPCell celMain7Value = new PdfPCell(new Phrase(strMinCapacity, baseFont)); celMain7Value.Colspan = 9;
            myTable.AddCell(celMain6); myTable.AddCell(celMain6Value); myTable.AddCell(celMain7); myTable.AddCell(celMain7Value);

            PdfPCell celMain8 = new PdfPCell(new Phrase("用户协议容量：", baseFont)); celMain8.Colspan = 2;
            PdfPCell celMain8Value = new PdfPCell(new Phrase(strProtocolCapacity, baseFont)); celMain8Value.Colspan = 5;
            PdfPCell celMain9 = new PdfPCell(new Phrase("供电设备容量：", baseFont)); celMain9.Colspan = 2;
            PdfPCell celMain9Value = new PdfPCell(new Phrase(strDeviceCapacity, baseFont)); celMain9Value.Colspan = 9;
            myTable.AddCell(celMain8); myTable.AddCell(celMain8Value); myTable.AddCell(celMain9); myTable.AddCell(celMain9Value);

            PdfPCell celMain10 = new PdfPCell(new Phrase("工况：", baseFont)); celMain10.Colspan = 2;
            PdfPCell celMain10Value = new PdfPCell(new Phrase(strWorkMode, baseFont)); celMain10Value.Colspan = 16;
            myTable.AddCell(celMain10); myTable.AddCell(celMain10Value);

            // A blank, full-width row that separates the header block from the data part of the
            // table.
            PdfPCell celSpace = new PdfPCell(new Phrase(" ", baseFont)); celSpace.Colspan = 18;
            myTable.AddCell(celSpace);

            //参数栏
            PdfPCell celTitle = new PdfPCell(new Phrase("参数", baseFont)); celTitle.Rowspan = 2; celTitle.Colspan = 2; celTitle.HorizontalAlignment = Element.ALIGN_CENTER; celTitle.VerticalAlignment = Element.ALIGN_MIDDLE;
            // Each phase heading spans that phase's five value columns. The two-row 参数 and 国标值
            // cells let the five sub-headings added next line up under these headings.
            PdfPCell celTitle1 = new PdfPCell(new Phrase("A相", baseFont)); celTitle1.Colspan = 5; celTitle1.HorizontalAlignment = 1;
            PdfPCell celTitle2 = new PdfPCell(new Phrase("B相", baseFont)); celTitle2.Colspan = 5; celTitle2.HorizontalAlignment = 1;
            PdfPCell celTitle3 = new PdfPCell(new Phrase("C相", baseFont)); celTitle3.Colspan = 5; celTitle3.HorizontalAlignment = 1;
            PdfPCell celTitle4 = new PdfPCell(new Phrase("国标值", baseFont)); celTitle4.Colspan = 2; celTitle4.Rowspan = 2; celTitle4.HorizontalAlignment = 1;

            myTable.AddCell(celTitle); myTable.AddCell(celTitle1); myTable.AddCell(celTitle2); myTable.AddCell(celTitle3); myTable.AddCell(celTitle4);
            //标题
            for (int i = 0; i < 3; i++)
            {
                // Three passes add the same five sub-headings, one group under each of A, B and C.
                PdfPCell celTitle11 = new PdfPCell(new Phrase("最大值", baseFont)); celTitle11.HorizontalAlignment = 1;
                PdfPCell celTitle21 = new PdfPCell(new Phrase("平均值", baseFont)); celTitle21.HorizontalAlignment = 1;
                PdfPCell celTitle31 = new PdfPCell(new Phrase("最小值", baseFont)); celTitle31.HorizontalAlignment = 1;
                PdfPCell celTitle41 = new PdfPCell(new Phrase("95%值", baseFont)); celTitle41.HorizontalAlignment = 1;
                PdfPCell celTitle51 = new PdfPCell(new Phrase("结论", baseFont)); celTitle51.HorizontalAlignment = 1;
                myTable.AddCell(celTitle11); myTable.AddCell(celTitle21); myTable.AddCell(celTitle31); myTable.AddCell(celTitle41); myTable.AddCell(celTitle51);
            }

            //基波
            PdfPCell celJi = new PdfPCell(new Phrase("基波电压(KV)", baseFont)); celJi.Colspan = 2;
            myTable.AddCell(celJi);
            //基波具体数据，按照顺序ABC
            {
                // Pass 0 picks A, pass 1 picks B and any other pass picks C. Every data row uses
                // this pattern, so the phases always run left to right as A, B, C.
                AVHarmReport temData;
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            temData = APharse;
                            break;
                        case 1:
                            temData = BPharse;
                            break;
                        default:
                            temData = CPharse;
                            break;
                    }
                    // Index 1 of reportDatas is the fundamental. "F2" formats with the current
                    // culture, so a value of 10.456 prints as 10.46, using that culture's decimal
                    // separator.
                    PdfPCell cel1 = new PdfPCell(new Phrase(temData.reportDatas[1].MaxValue.ToString("F2"), baseFont)); cel1.HorizontalAlignment = 1;   //最大值保留两位小数
                    PdfPCell cel2 = new PdfPCell(new Phrase(temData.reportDatas[1].AvgValue.ToString("F2"), baseFont)); cel2.HorizontalAlignment = 1;   //平均值保留两位小数
                    PdfPCell cel3 = new PdfPCell(new Phrase(temData.reportDatas[1].MinValue.ToString("F2"), baseFont)); cel3.HorizontalAlignment = 1;   //最小值保留两位小数
                    PdfPCell cel4 = new PdfPCell(new Phrase(temData.reportDatas[1].Value95.ToString("F2"), baseFont)); cel4.HorizontalAlignment = 1;    //95%值保留两位小数
                    // The fundamental has no pass/fail result, so its result cell is left empty.
                    PdfPCell cel5 = new PdfPCell(new Phrase("", baseFont)); cel5.HorizontalAlignment = 1;

                    myTable.AddCell(cel1); myTable.AddCell(cel2); myTable.AddCell(cel3); myTable.AddCell(cel4); myTable.AddCell(cel5);
                }
            }

            //谐波     harmLimit是国标
            PdfPCell celfirst = new PdfPCell(new Phrase("", baseFont)); celfirst.HorizontalAlignment = 1;
            // The fundamental row uses 2 columns for its label plus 3 phases of 5 cells, which is
            // 17 columns. This empty cell fills the 18th (limit) column and closes the row, so the
            // fundamental gets no limit.
            myTable.AddCell(celfirst);

            // Rotation 270 makes the label run vertically. Rowspan 24 matches the 24 rows for
            // orders 2 to 25 added below, so the label fills the first column of all of them.
            // VerticalAlignment 5 is Element.ALIGN_MIDDLE.
            PdfPCell cel278 = new PdfPCell(new Phrase("2至25次谐波电压含有率（%）", baseFont)); cel278.Rotation = 270; cel278.HorizontalAlignment = 1; cel278.VerticalAlignment = 5; cel278.Rowspan = 24;
            myTable.AddCell(cel278);

            // i is both the printed harmonic order and the reportDatas index, so each phase's
            // reportDatas must hold entries 0 through 25.
            for (int i = 2; i < 26; i++)
            {
                // Each harmonic row adds 17 cells: the order, 15 phase cells and the limit. The
                // rotated label already fills the first column, which makes up the 18th.
                PdfPCell cel279 = new PdfPCell(new Phrase(i.ToString(), baseFont)); cel279.HorizontalAlignment = 1;
                myTable.AddCell(cel279);
                AVHarmReport temData;
                for (int j = 0; j < 3; j++)
                {
                    switch (j)
                    {
                        case 0:
                            temData = APharse;
                            break;
                        case 1:
                            temData = BPharse;
                            break;
                        default:
                            temData = CPharse;
                            break;
                    }
                    PdfPCell cel1 = new PdfPCell(new Phrase(temData.reportDatas[i].MaxValue.ToString("F2"), baseFont)); cel1.HorizontalAlignment = 1;   //最大值保留两位小数
                    PdfPCell cel2 = new PdfPCell(new Phrase(temData.reportDatas[i].AvgValue.ToString("F2"), baseFont)); cel2.HorizontalAlignment = 1;   //平均值保留两位小数
                    PdfPCell cel3 = new PdfPCell(new Phrase(temData.reportDatas[i].MinValue.ToString("F2"), baseFont)); cel3.HorizontalAlignment = 1;   //最小值保留两位小数
                    PdfPCell cel4 = new PdfPCell(new Phrase(temData.reportDatas[i].Value95.ToString("F2"), baseFont)); cel4.HorizontalAlignment = 1;    //95%值保留两位小数
                    PdfPCell cel5;
                    // Result is read from the data; it is not compared with harmLimit here. The
                    // limit in the last column is only printed.
                    if (temData.reportDatas[i].Result)
                    {
                        cel5 = new PdfPCell(new Phrase("合格", baseFont)); cel5.HorizontalAlignment = 1;
                    }
                    else
                    {
                        cel5 = new PdfPCell(new Phrase("不合格", fontRed)); cel5.HorizontalAlignment = 1;
                    }

                    myTable.AddCell(cel1); myTable.AddCell(cel2); myTable.AddCell(cel3); myTable.AddCell(cel4); myTable.AddCell(cel5);
                }
                // Even orders print harmLimit.EVEN and odd orders print harmLimit.ODD; for
                // example, order 4 shows EVEN and order 5 shows ODD.
                PdfPCell celStandard = new PdfPCell(new Phrase(i % 2 == 0 ? harmLimit.EVEN.ToString("F2") : harmLimit.ODD.ToString("F2"), baseFont)); celStandard.HorizontalAlignment = 1;
                myTable.AddCell(celStandard);

            }

            // 总畸变
            PdfPCell cel999 = new PdfPCell(new Phrase("电压总畸变率(%)", baseFont)); cel999.Colspan = 2;
            // Index 0 of reportDatas holds the total distortion. This row is laid out like the
            // fundamental row, 2 + 15 columns, with the THD limit in the 18th column.
            myTable.AddCell(cel999);
            //总畸变具体数据，按照顺序ABC
            {
                AVHarmReport temData;
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            temData = APharse;
                            break;
                        case 1:
                            temData = BPharse;
                            break;
                        default:
                            temData = CPharse;
                            break;
                    }
                    PdfPCell cel1 = new PdfPCell(new Phrase(temData.reportDatas[0].MaxValue.ToString("F2"), baseFont)); cel1.HorizontalAlignment = 1;   //最大值保留两位小数
                    PdfPCell cel2 = new PdfPCell(new Phrase(temData.reportDatas[0].AvgValue.ToString("F2"), baseFont)); cel2.HorizontalAlignment = 1;   //平均值保留两位小数
                    PdfPCell cel3 = new PdfPCell(new Phrase(temData.reportDatas[0].MinValue.ToString("F2"), baseFont)); cel3.HorizontalAlignment = 1;   //最小值保留两位小数
                    PdfPCell cel4 = new PdfPCell(new Phrase(temData.reportDatas[0].Value95.ToString("F2"), baseFont)); cel4.HorizontalAlignment = 1;    //95%值保留两位小数
                    PdfPCell cel5;
                    // Failing total distortion uses the red font, as in the harmonic rows.
                    if (temData.reportDatas[0].Result)
                    {
                        cel5 = new PdfPCell(new Phrase("合格", baseFont)); cel5.HorizontalAlignment = 1;
                    }
                    else
                    {
                        cel5 = new PdfPCell(new Phrase("不合格", fontRed)); cel5.HorizontalAlignment = 1;
                    }

                    myTable.AddCell(cel1); myTable.AddCell(cel2); myTable.AddCell(cel3); myTable.AddCell(cel4); myTable.AddCell(cel5);
                }
            }
            // Closes the total distortion row with the THD limit for the same Grid_V used above.
            PdfPCell celTHDMax = new PdfPCell(new Phrase(harmLimit.THD.ToString("F2"), baseFont)); celTHDMax.HorizontalAlignment = 1;
            myTable.AddCell(celTHDMax);


            // The table is added to the document as one element, after all of its cells have been
            // added.
            doc.Add(myTable);
            // Closing the document finishes the PDF and, by iTextSharp's default, also closes the
            // FileStream given to the writer, which releases the file at path.
            doc.Close();

        }
        //创建电流部分报表
        public void CreatCurrentPDF(string path, AVHarmReport APharse, AVHarmReport BPharse, AVHarmReport CPharse)
        {
            // Uses the same header block and column layout as the voltage report, with two
            // differences: it has no total distortion row, and its limits come from AHarmLimits
            // keyed by phase A's Grid_V.
            Harmonic harm = new Harmonic();

            AHarmLimit harmLimit = harm.AHarmLimits[APharse.Grid_V];

            doc = new Document(PageSize.A4.Rotate(), 10, 10, 0, 0);

            // As in the voltage report, an existing file at path is overwritten, and the writer is
            // attached before the document opens.
            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(path, System.IO.FileMode.Create));

            doc.Open();
            doc.NewPage();

            //标题   
            Paragraph par = new Paragraph("电能质量统计报表（电流）", fontTitle);
            par.Alignment = Element.ALIGN_CENTER;
            par.SpacingAfter = 8;

            doc.Add(par);

            //正式报表

            //初始化表格
            PdfPTable myTable = new PdfPTable(18);
            // These widths match the voltage table except the last (limit) column, which is 70
            // here instead of 50.
            int[] widths = new int[] { 120, 45, 80, 80, 80, 80, 70, 80, 80, 80, 80, 70, 80, 80, 80, 80, 70, 70 }; // 表格列宽

            myTable.SetWidths(widths);

            //默认居中
            myTable.DefaultCell.HorizontalAlignment = 1;
            myTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;

            //长度百分比
            myTable.WidthPercentage = 100;                   //width 是百分比

            //表头                    
            PdfPCell celMain = new PdfPCell(new Phrase("监测位置：", baseFont)); celMain.Colspan = 2;
            // The header rows repeat the voltage report cell for cell, and each sums to 18
            // columns. Any change to the layout must be made in both methods.
            PdfPCell celMainValue = new PdfPCell(new Phrase(strPosition, baseFont)); celMainValue.Colspan = 5;
            PdfPCell celMain1 = new PdfPCell(new Phrase("监测时间:", baseFont)); celMain1.Colspan = 2;
            PdfPCell celMain1Value = new PdfPCell(new Phrase(strTime, baseFont)); celMain1Value.Colspan = 9;
            myTable.AddCell(celMain); myTable.AddCell(celMainValue); myTable.AddCell(celMain1); myTable.AddCell(celMain1Value);

            PdfPCell celMain2 = new PdfPCell(new Phrase("监测线路：", baseFont)); celMain2.Colspan = 2;
            PdfPCell celMain2Value = new PdfPCell(new Phrase(strLine, baseFont)); celMain2Value.Colspan = 16;
            myTable.AddCell(celMain2); myTable.AddCell(celMain2Value);

            PdfPCell celMain3 = new PdfPCell(new Phrase("电压等级：", baseFont)); celMain3.Colspan = 2;
            PdfPCell celMain3Value = new PdfPCell(new Phrase(strVolt, baseFont)); celMain3Value.Colspan = 5;
            PdfPCell celMain4 = new PdfPCell(new Phrase("PT：", baseFont)); celMain4.Colspan = 2;
            PdfPCell celMain4Value = new PdfPCell(new Phrase(strPT, baseFont)); celMain4Value.Colspan = 4;
            PdfPCell celMain5 = new PdfPCell(new Phrase("CT：", baseFont)); celMain5.Colspan = 2;
            PdfPCell celMain5Value = new PdfPCell(new Phrase(strCT, baseFont)); celMain5Value.Colspan = 3;

            myTable.AddCell(celMain3); myTable.AddCell(celMain3Value); myTable.AddCell(celMain4); myTable.AddCell(celMain4Value); myTable.AddCell(celMain5); myTable.AddCell(celMain5Value);

            PdfPCell celMain6 = new PdfPCell(new Phrase("基准短路容量：", baseFont)); celMain6.Colspan = 2;
            PdfPCell celMain6Value = new PdfPCell(new Phrase(strBaseCapacity, baseFont)); celMain6Value.Colspan = 5;
            PdfPCell celMain7 = new PdfPCell(new Phrase("最小短路容量：", baseFont)); celMain7.Colspan = 2;
            PdfPCell celMain7Value = new PdfPCell(new Phrase(strMinCapacity, baseFont)); celMain7Value.Colspan = 9;
            myTable.AddCell(celMain6); myTable.AddCell(celMain6Value); myTable.AddCell(celMain7); myTable.AddCell(celMain7Value);

            PdfPCell celMain8 = new PdfPCell(new Phrase("用户协议容量：", baseFont)); celMain8.Colspan = 2;
            PdfPCell celMain8Value = new PdfPCell(new Phrase(strProtocolCapacity, baseFont)); celMain8Value.Colspan = 5;
            PdfPCell celMain9 = new PdfPCell(new Phrase("供电设备容量：", baseFont)); celMain9.Colspan = 2;
            PdfPCell celMain9Value = new PdfPCell(new Phrase(strDeviceCapacity, baseFont)); celMain9Value.Colspan = 9;
            myTable.AddCell(celMain8); myTable.AddCell(celMain8Value); myTable.AddCell(celMain9); myTable.AddCell(celMain9Value);

            PdfPCell celMain10 = new PdfPCell(new Phrase("工况：", baseFont)); celMain10.Colspan = 2;
            PdfPCell celMain10Value = new PdfPCell(new Phrase(strWorkMode, baseFont)); celMain10Value.Colspan = 16;
            myTable.AddCell(celMain10); myTable.AddCell(celMain10Value);

            PdfPCell celSpace = new PdfPCell(new Phrase(" ", baseFont)); celSpace.Colspan = 18;
            myTable.AddCell(celSpace);



            //参数栏
            PdfPCell celTitle = new PdfPCell(new Phrase("参数", baseFont)); celTitle.Rowspan = 2; celTitle.Colspan = 2; celTitle.HorizontalAlignment = 1; celTitle.VerticalAlignment = Element.ALIGN_MIDDLE;
            // The phase headings line up under the same five-column groups as in the voltage
            // report.
            PdfPCell celTitle1 = new PdfPCell(new Phrase("A相", baseFont)); celTitle1.Colspan = 5; celTitle1.HorizontalAlignment = 1;
            PdfPCell celTitle2 = new PdfPCell(new Phrase("B相", baseFont)); celTitle2.Colspan = 5; celTitle2.HorizontalAlignment = 1;
            PdfPCell celTitle3 = new PdfPCell(new Phrase("C相", baseFont)); celTitle3.Colspan = 5; celTitle3.HorizontalAlignment = 1;
            PdfPCell celTitle4 = new PdfPCell(new Phrase("国标值", baseFont)); celTitle4.Colspan = 2; celTitle4.Rowspan = 2; celTitle4.HorizontalAlignment = 1; celTitle4.VerticalAlignment = Element.ALIGN_MIDDLE;

            myTable.AddCell(celTitle); myTable.AddCell(celTitle1); myTable.AddCell(celTitle2); myTable.AddCell(celTitle3); myTable.AddCell(celTitle4);
            //标题
            for (int i = 0; i < 3; i++)
            {
                PdfPCell celTitle11 = new PdfPCell(new Phrase("最大值", baseFont)); celTitle11.HorizontalAlignment = 1;
                PdfPCell celTitle21 = new PdfPCell(new Phrase("平均值", baseFont)); celTitle21.HorizontalAlignment = 1;
                PdfPCell celTitle31 = new PdfPCell(new Phrase("最小值", baseFont)); celTitle31.HorizontalAlignment = 1;
                PdfPCell celTitle41 = new PdfPCell(new Phrase("95%值", baseFont)); celTitle41.HorizontalAlignment = 1;
                PdfPCell celTitle51 = new PdfPCell(new Phrase("结论", baseFont)); celTitle51.HorizontalAlignment = 1;
                myTable.AddCell(celTitle11); myTable.AddCell(celTitle21); myTable.AddCell(celTitle31); myTable.AddCell(celTitle41); myTable.AddCell(celTitle51);
            }

            //基波
            PdfPCell celJi = new PdfPCell(new Phrase("基波电流(A)", baseFont)); celJi.Colspan = 2;
            // Index 1 of reportDatas is the fundamental current; the row uses 2 + 15 columns, as
            // in the voltage report.
            myTable.AddCell(celJi);
            //基波具体数据，按照顺序ABC
            {
                // Pass 0 picks A, pass 1 picks B and any other pass picks C, as in every data row.
                AVHarmReport temData;
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            temData = APharse;
                            break;
                        case 1:
                            temData = BPharse;
                            break;
                        default:
                            temData = CPharse;
                            break;
                    }
                    PdfPCell cel1 = new PdfPCell(new Phrase(temData.reportDatas[1].MaxValue.ToString("F2"), baseFont)); cel1.HorizontalAlignment = 1;   //最大值保留两位小数
                    PdfPCell cel2 = new PdfPCell(new Phrase(temData.reportDatas[1].AvgValue.ToString("F2"), baseFont)); cel2.HorizontalAlignment = 1;   //平均值保留两位小数
                    PdfPCell cel3 = new PdfPCell(new Phrase(temData.reportDatas[1].MinValue.ToString("F2"), baseFont)); cel3.HorizontalAlignment = 1;   //最小值保留两位小数
                    PdfPCell cel4 = new PdfPCell(new Phrase(temData.reportDatas[1].Value95.ToString("F2"), baseFont)); cel4.HorizontalAlignment = 1;    //95%值保留两位小数
                    // The fundamental current has no pass/fail result, so its result cell is left
                    // blank.
                    PdfPCell cel5 = new PdfPCell(new Phrase("", baseFont)); cel5.HorizontalAlignment = 1;

                    myTable.AddCell(cel1); myTable.AddCell(cel2); myTable.AddCell(cel3); myTable.AddCell(cel4); myTable.AddCell(cel5);
                }
            }
            //谐波     harmLimit是国标
            PdfPCell celfirst = new PdfPCell(new Phrase("", baseFont)); celfirst.HorizontalAlignment = 1;
            // This empty cell fills the 18th column of the fundamental row, so no limit is shown
            // for the fundamental current.
            myTable.AddCell(celfirst);

            // Spans the 24 harmonic rows below; in this report the values are harmonic currents,
            // labelled in amperes.
            PdfPCell cel278 = new PdfPCell(new Phrase("2至25次谐波电流含量（A）", baseFont)); cel278.Rotation = 270; cel278.HorizontalAlignment = 1; cel278.VerticalAlignment = 5; cel278.Rowspan = 24;
            myTable.AddCell(cel278);

            // i is both the printed order and the reportDatas index, so each phase's reportDatas
            // must hold entries 1 through 25.
            for (int i = 2; i < 26; i++)
            {
                PdfPCell cel279 = new PdfPCell(new Phrase(i.ToString(), baseFont)); cel279.HorizontalAlignment = 1;
                myTable.AddCell(cel279);
                AVHarmReport temData;
                for (int j = 0; j < 3; j++)
                {
                    switch (j)
                    {
                        case 0:
                            temData = APharse;
                            break;
                        case 1:
                            temData = BPharse;
                            break;
                        default:
                            temData = CPharse;
                            break;
                    }
                    PdfPCell cel1 = new PdfPCell(new Phrase(temData.reportDatas[i].MaxValue.ToString("F2"), baseFont)); cel1.HorizontalAlignment = 1;   //最大值保留两位小数
                    PdfPCell cel2 = new PdfPCell(new Phrase(temData.reportDatas[i].AvgValue.ToString("F2"), baseFont)); cel2.HorizontalAlignment = 1;   //平均值保留两位小数
                    PdfPCell cel3 = new PdfPCell(new Phrase(temData.reportDatas[i].MinValue.ToString("F2"), baseFont)); cel3.HorizontalAlignment = 1;   //最小值保留两位小数
                    PdfPCell cel4 = new PdfPCell(new Phrase(temData.reportDatas[i].Value95.ToString("F2"), baseFont)); cel4.HorizontalAlignment = 1;    //95%值保留两位小数
                    PdfPCell cel5;
                    // The Result flag decides the text: 合格 in the normal font, or 不合格 in red.
                    if (temData.reportDatas[i].Result)
                    {
                        cel5 = new PdfPCell(new Phrase("合格", baseFont)); cel5.HorizontalAlignment = 1;
                    }
                    else
                    {
                        cel5 = new PdfPCell(new Phrase("不合格", fontRed)); cel5.HorizontalAlignment = 1;
                    }

                    myTable.AddCell(cel1); myTable.AddCell(cel2); myTable.AddCell(cel3); myTable.AddCell(cel4); myTable.AddCell(cel5);
                }

                // Unlike the single even and odd voltage limits, this limit is looked up per
                // order. AmpLimits is indexed by the harmonic order i itself, so it must cover
                // indexes 2 to 25; for example, order 7 prints AmpLimits[7].
                PdfPCell celStandard = new PdfPCell(new Phrase(harmLimit.AmpLimits[i].ToString("F2"), baseFont)); celStandard.HorizontalAlignment = 1;
                myTable.AddCell(celStandard);
            }


            // The current report ends after the harmonic rows, with no total distortion row.
            doc.Add(myTable);
            // Closing finishes the PDF and releases the output file, as in the voltage report.
            doc.Close();
        }
    }
}
