// Stand-in for PdfiumViewer's PdfViewer and PdfRenderer WinForms controls (the PdfiumViewer
// package and its native pdfium are not served). The viewer holds the document and the
// print settings; the renderer keeps the zoom factor but draws no pages.
using System.Windows.Forms;

namespace PdfiumViewer
{
    public class PdfViewer : UserControl
    {
        public PdfViewer()
        {
            Renderer = new PdfRenderer { Dock = DockStyle.Fill };
            Controls.Add(Renderer);
        }

        public PdfDocument Document { get; set; }

        public PdfRenderer Renderer { get; }

        public PdfPrintMode DefaultPrintMode { get; set; }

        public string DefaultPrinter { get; set; }
    }

    public class PdfRenderer : Control
    {
        private const double ZoomFactor = 1.2;

        public double Zoom { get; set; } = 1;

        public void ZoomIn()
        {
            Zoom *= ZoomFactor;
        }

        public void ZoomOut()
        {
            Zoom /= ZoomFactor;
        }
    }
}
