// Stand-in for PdfiumViewer's PdfDocument and PdfPrintMode (the PdfiumViewer package and its
// native pdfium are not served). It holds the loaded file's bytes: PageCount is counted with
// iTextSharp's PdfReader and Save writes the bytes out. Pages are not rendered, so the print
// document it makes walks the pages without drawing them.
using System;
using System.Drawing.Printing;
using System.IO;
using iTextSharp.text.pdf;

namespace PdfiumViewer
{
    public enum PdfPrintMode
    {
        AdjustDocument
    }

    public class PdfDocument : IDisposable
    {
        private byte[] data;

        private PdfDocument(byte[] data)
        {
            this.data = data;
            var reader = new PdfReader(data);
            PageCount = reader.NumberOfPages;
            reader.Close();
        }

        /// <summary>Loads a PDF file; throws if it is not a PDF.</summary>
        public static PdfDocument Load(string path)
        {
            return new PdfDocument(File.ReadAllBytes(path));
        }

        public int PageCount { get; }

        /// <summary>Writes the loaded document to a file.</summary>
        public void Save(string path)
        {
            File.WriteAllBytes(path, data);
        }

        public PrintDocument CreatePrintDocument(PdfPrintMode printMode)
        {
            var printDocument = new PrintDocument();
            int page = 0;
            printDocument.BeginPrint += (s, e) =>
                page = printDocument.PrinterSettings.PrintRange == PrintRange.SomePages ? printDocument.PrinterSettings.FromPage : 1;
            printDocument.PrintPage += (s, e) =>
            {
                int last = printDocument.PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Min(printDocument.PrinterSettings.ToPage, PageCount) : PageCount;
                e.HasMorePages = ++page <= last;
            };
            return printDocument;
        }

        public void Dispose()
        {
            data = null;
        }
    }
}
