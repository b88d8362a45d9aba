// Stand-in for Syncfusion's PDF library (Syncfusion.Pdf), which is not served here: the members that Cihaz Takip calls,
// doing their work with PDFsharp.
namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        private readonly PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

        public PdfDocument()
        {
            Pages = new PdfPageCollection(document);
        }

        public PdfPageCollection Pages { get; }

        public void Save(string fileName)
        {
            document.Save(fileName);
        }

        /// <summary>
        /// This stub ignores the completely flag, while in Syncfusion that flag chooses whether the
        /// document's resources are released entirely.
        /// </summary>
        public void Close(bool completely)
        {
            document.Close();
        }
    }

    public class PdfPageCollection
    {
        private readonly PdfSharp.Pdf.PdfDocument document;

        internal PdfPageCollection(PdfSharp.Pdf.PdfDocument document)
        {
            this.document = document;
        }

        public PdfPageBase Add()
        {
            return new PdfPageBase(document.AddPage());
        }
    }

    public class PdfPageBase
    {
        internal PdfPageBase(PdfSharp.Pdf.PdfPage page)
        {
            Graphics = new Graphics.PdfGraphics(page);
        }

        internal Graphics.PdfGraphics Graphics { get; }
    }
}
