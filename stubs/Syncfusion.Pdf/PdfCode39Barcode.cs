// Stand-in for Syncfusion's PDF library (Syncfusion.Pdf.Barcode): a Code 39 barcode drawn by PDFsharp's Code3of9Standard.
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Drawing.BarCodes;

namespace Syncfusion.Pdf.Barcode
{
    public class PdfCode39Barcode
    {
        private readonly string text;

        public PdfCode39Barcode(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The barcode as a drawable image: PDFsharp's Code 39 code for the text between its start and stop characters,
        /// wide elements three times narrow ones, so that each character with its gap takes 16 narrow units of 2 points.
        /// </summary>
        public BarCode ToImage()
        {
            Code3of9Standard code = new Code3of9Standard(text);
            code.WideNarrowRatio = 3;
            code.Size = new XSize(2 * 16 * (text.Length + 2), 60);
            return code;
        }

        public void Draw(PdfPageBase page)
        {
            BarCode code = ToImage();
            page.Graphics.Draw(gfx => gfx.DrawBarCode(code, new XPoint(40, 40)));
        }
    }
}
