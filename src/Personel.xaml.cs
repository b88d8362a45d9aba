/*
 * A menu window whose clickable panels each open a new instance of another window. Its exit panel
 * closes this window and shows a MainWindow. When the window finishes loading, its background is
 * set from an embedded image.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Syncfusion.Pdf;
using System.Data.SqlClient;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for Personel.xaml
    /// </summary>
    public partial class Personel : Window
    {
        /// <summary>
        /// This is created when the window is constructed, so building a Personel also builds a
        /// MainWindow; the exit handler makes this instance visible.
        /// </summary>
        MainWindow mw = new MainWindow();
        public Personel()
        {
            InitializeComponent();
        }

        private void sp_Cikis_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
            mw.Visibility = Visibility.Visible;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The relative Uri is resolved as an application resource, and the decoded frame is
            // wrapped in a brush so the image fills the window background.
            Uri location = new Uri("images/bg_blue.jpg", UriKind.Relative);
            System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(location);
            BitmapFrame temp = BitmapFrame.Create(streamInfo.Stream);
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = temp;
            this.Background = brush;
        }


        private void sp_CihazAl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CihazAl cihaz_al = new CihazAl();
            cihaz_al.Show();
        }

        private void sp_CihazTakip_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CihazIzle ci = new CihazIzle();
            ci.Show();
            
        }

        private void sp_Ayarlar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ayarlar ay = new Ayarlar();
            ay.Show();
        }
    }
}
