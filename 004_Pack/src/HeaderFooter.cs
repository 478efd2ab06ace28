/*
 * iTextSharp page event that draws a logo header on every page, plus a helper that wraps an image
 * file in a full-width single-cell table. OnEndPage runs after each page's content is laid out and
 * writes straight to the page canvas, so the header takes no space in the document flow.
 */
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pack
{
    //页眉
    public class HeaderFooter : PdfPageEventHelper
    {
        public override void OnEndPage(PdfWriter writer, iTextSharp.text.Document document)
        {
            base.OnEndPage(writer, document);
            PdfPTable _table = new PdfPTable(1);//用于页眉
            // Setting TotalWidth lets the table lay out its rows, which TotalHeight needs when the
            // table is written below.
            _table.TotalWidth = document.PageSize.Width - document.LeftMargin - document.RightMargin;
            _table.DefaultCell.Border = 0;
            _table.DefaultCell.BorderWidth = 0;
            //build header cell left
            Bitmap btest = new Bitmap("logo.jpg");
            // logo.jpg is loaded from the current working directory at every page end, re-encoded
            // as JPEG, and scaled to fit within 100 by 40 points while keeping its aspect ratio.
            float maxWidth = 100f;
            float maxHeight = 40f;
            System.IO.MemoryStream logoStream = new System.IO.MemoryStream();
            btest.Save(logoStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            var leftTopImg = iTextSharp.text.Image.GetInstance(logoStream.ToArray());//设置左上角一张图片
            leftTopImg.ScaleToFit(maxWidth, maxHeight);
            btest.Dispose();//防止图片占用 

            PdfPCell _topLefCell = new PdfPCell(leftTopImg);
            _topLefCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            _topLefCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            _topLefCell.BorderColor = iTextSharp.text.BaseColor.White;
            // The table is then written with rows 0 to -1, meaning all rows. Its top sits at page
            // height minus top margin plus its own height plus 10, which puts its bottom edge 10
            // points above the top margin line.
            _table.AddCell(_topLefCell);
            //write _table to document
            _table.WriteSelectedRows(0, -1, document.LeftMargin, document.PageSize.Height - document.TopMargin + _table.TotalHeight + 10, writer.DirectContent);
        }

        public PdfPTable GetImagePdfPTable(string path)
        {
            Bitmap bmp1 = new Bitmap(path);
            // A4 is 595 points wide, so images get 545 points. The height follows the bitmap's
            // ratio: a 1000 by 500 bitmap gives 272.5, and ScaleToFit keeps that aspect.
            float maxWidth_regular = PageSize.A4.Width - 50;//留出页面边距：左右各25
            float maxHeight_regular_bmp1 = maxWidth_regular * bmp1.Height / bmp1.Width;//等比缩放，只需确定宽度
            System.IO.MemoryStream bmpStream = new System.IO.MemoryStream();
            bmp1.Save(bmpStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            iTextSharp.text.Image pdfimgQxTrend = iTextSharp.text.Image.GetInstance(bmpStream.ToArray());
            pdfimgQxTrend.ScaleToFit(maxWidth_regular, maxHeight_regular_bmp1);
            bmp1.Dispose();
            PdfPCell pdfCellQxTrend = new PdfPCell(pdfimgQxTrend);
            pdfCellQxTrend.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            pdfCellQxTrend.VerticalAlignment = PdfPCell.ALIGN_TOP;
            PdfPTable pdfTableQxTrend = new PdfPTable(1);
            pdfTableQxTrend.WidthPercentage = 100;
            pdfTableQxTrend.AddCell(pdfCellQxTrend);
            return pdfTableQxTrend;
        }

    }
}
