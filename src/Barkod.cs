/*
 * Draws a barcode for typed text onto a WPF canvas as alternating black and white rectangles with
 * a caption below, prints that canvas, and writes a PDF of Code 39 barcodes for a numeric range.
 * Each edit of the single-code box rebuilds the canvas and enables printing only while the box is
 * non-empty. The range box enables its own button, whose handler checks the "start-end" text
 * before building one PDF page per number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Syncfusion.Pdf.Barcode;
using Syncfusion.Pdf;

namespace Cihaz_Takip
{
    /// <summary>
    /// Barkod.xaml etkileşim mantığı
    /// </summary>
    public partial class Barkod : Window
    {
        /// <summary>
        /// Replaced on every BarkodOlustur call, so it holds the most recently encoded value.
        /// </summary>
        private Barcodes barkod;
        
        int thinWidth;
        int thickWidth;

        string outputString;
        string humanText;

        public Barkod()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empties cnv and refills it, then returns the same canvas instance. Each character of
        /// EncodedData becomes one rectangle, and HumanText becomes the caption.
        /// </summary>
        public Canvas BarkodOlustur(Canvas cnv, string kod)
        {
            cnv.Children.Clear();
            this.barkod = new Barcodes();
            barkod.BarcodeType = Barcodes.BarcodeEnum.Code39;
            this.barkod.Data = kod;
            this.barkod.CheckDigit = Barcodes.YesNoEnum.Yes;
            this.barkod.encode();

            // Wide elements are three times the narrow ones, 3 and 9 units.
            this.thinWidth = 3;
            this.thickWidth = 3 * this.thinWidth;

            outputString = this.barkod.EncodedData;
            humanText = this.barkod.HumanText;

            // offset is the x position of the next element and starts 10 from the left edge; mod
            // tracks which colour comes next.
            int len = outputString.Length;
            int offset = 10;
            int margin = 10;
            int mod = 0;

            for (int i = 0; i < len; i++)
            {
                Rectangle bar = new Rectangle();
                bar.Height = 100;

                // The first element is black and colours then alternate, whatever each element's
                // width.
                if (mod == 0)
                {
                    mod = 1;
                    bar.Fill = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    mod = 0;
                    bar.Fill = new SolidColorBrush(Colors.White);
                }
                Canvas.SetLeft(bar, offset);
                Canvas.SetTop(bar, margin);

                // Only 't' and 'w' set a width and advance offset. For example, "twt" gives widths
                // 3, 9 and 3, and offset ends at 25.
                if (outputString[i] == 't')
                {
                    bar.Width = this.thinWidth;
                    offset += this.thinWidth;
                }
                else if (outputString[i] == 'w')
                {
                    bar.Width = this.thickWidth;
                    offset += this.thickWidth;
                }
                cnv.Children.Add(bar);
            }

            TextBlock txt = new TextBlock();

            txt.Text = humanText;
            txt.FontSize = 32;
            txt.FontFamily = new FontFamily("Courier New");

            Rect someRect = new Rect(0, 0, 0, 0);
            txt.Arrange(someRect);

            // offset is now the right edge of the last element, so the caption is centred over the
            // span from 0 to that edge, 5 units below the 100-high bars.
            Canvas.SetLeft(txt, (offset - txt.ActualWidth) / 2);
            Canvas.SetTop(txt, margin + 105);

            cnv.Children.Add(txt);
            return cnv;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void tb_barkodolustur_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tb_barkodolustur.Text != "")
                btn_Yazdir.IsEnabled = true;
            else
            {
                btn_Yazdir.IsEnabled = false;
                mainCanvas.Children.Clear();
            }
            // Runs on every change, including when the box has just been emptied.
            mainCanvas = BarkodOlustur(mainCanvas, tb_barkodolustur.Text);
        }

        private void tb_Aralik_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tb_Aralik.Text != "")
                btn_AralikYazdir.IsEnabled = true;
            else
            {
                btn_AralikYazdir.IsEnabled = false;
            }
        }

        private void btn_AralikYazdir_Click(object sender, RoutedEventArgs e)
        {
            if (tb_Aralik.Text.IndexOf('-') == -1)
                MessageBox.Show("Ayraç Yok");
            else
            {
                short baslangicDegeri;
                short bitisDegeri;
                // Only the first two pieces of the split are read, and each must fit in a short.
                // For example, "5-8" passes with start 5 and end 8.
                if (!short.TryParse(tb_Aralik.Text.Split('-')[0], out baslangicDegeri) ||
                    !short.TryParse(tb_Aralik.Text.Split('-')[1], out bitisDegeri))
                {
                    MessageBox.Show("Geçersiz aralık");
                    return;
                }
                int Baslangic = baslangicDegeri;
                int Bitis = bitisDegeri;

                if (Baslangic > Bitis)
                    MessageBox.Show("Başlangıç değeri bitiş değerinden büyük olamaz...");
                else
                {
                    // Pages run from start to end inclusive, so "5-8" yields four pages for 5, 6,
                    // 7 and 8.
                    PdfDocument document = new PdfDocument();
                    PdfPageBase page;

                    //Generate the barcode.
                    for (int i = Baslangic; i <= Bitis; i++)
                    {
                        //Add a new page.
                        page = document.Pages.Add();

                        PdfCode39Barcode code = new PdfCode39Barcode(i.ToString());

                        //Export as image.
                        code.ToImage();
                        //Draw the barcode on the PDF page.
                        code.Draw(page);
                    }
                    // A relative name, so the file lands in the process's current working
                    // directory.
                    document.Save("output.pdf");
                    document.Close(true);
                }
            }
        }
        private void btn_Yazdir_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            // ShowDialog returns a nullable bool, and anything but true stops before printing.
            if (printDialog.ShowDialog() != true)
                return;
            //Visuals can also be printed.
            printDialog.PrintVisual(mainCanvas, "");
        }
    }
}
