// Stand-in for Syncfusion's PDF library (Syncfusion.Pdf.Graphics): what a page is drawn on, handed on to PDFsharp.
using System;
using PdfSharp.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        private readonly PdfSharp.Pdf.PdfPage page;

        internal PdfGraphics(PdfSharp.Pdf.PdfPage page)
        {
            this.page = page;
        }

        internal void Draw(Action<XGraphics> draw)
        {
            using (XGraphics gfx = XGraphics.FromPdfPage(page))
            {
                draw(gfx);
            }
        }
    }
}
