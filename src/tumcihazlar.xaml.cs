/*
 * The print button opens the system print dialog. Only when the user confirms does it print the
 * lb_tc control, as drawn on screen, under the job description "Cihaz Çıktısı".
 */
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System.Windows;
using System.Windows.Controls;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for tumcihazlar.xaml
    /// </summary>
    public partial class tumcihazlar : Window
    {
        public tumcihazlar()
        {
            InitializeComponent();
        }

        private void btn_yazdir_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(lb_tc, "Cihaz Çıktısı");
            }
        }
    }
}
