/*
 * A window for following devices. One tab fills sp_TumCihazlar with all devices, another fills
 * sp_table from a typed device number or a picked date, and a personal tab lists the measurements
 * of the person picked in cb_kisiler. A measurement picked in that tab shows its details and the
 * devices taken for it. All queries go through the shared BaglantiClass instance, which is handed
 * the boxes and panels to fill.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for CihazIzle.xaml
    /// </summary>
    public partial class CihazIzle : Window
    {

        BaglantiClass bag = BaglantiClass.getInstance();
        string valueOfItem = "";
        int Olcumid;
        
        public CihazIzle()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Uri oUri = new Uri("images/bg_blue.jpg", UriKind.Relative);
            var imgSource = Application.GetResourceStream(oUri);
            var frame = System.Windows.Media.Imaging.BitmapFrame.Create(imgSource.Stream);
            ImageBrush myBrush = new ImageBrush();
            myBrush.ImageSource = frame;
            this.Background = myBrush;
            
           
        }

        private void tb_araCihazNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every keystroke; sp_table is emptied first so earlier results don't stay.
            sp_table.Children.Clear();
            bag.Cihazİzle(tb_araCihazNo, sp_table);
        }

        private void tb_RefNo_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void ti_TumCihazlar_Loaded(object sender, RoutedEventArgs e)
        {
            bag.TumCihazlar(sp_TumCihazlar);
        }

        private void tv_Gor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Any exception, such as no row picked in tv_Gor or no person in cb_kisiler, is caught
            // and skips the rest of the handler.
            try
            {


                var selectedItem = tv_Gor.SelectedItem as System.Data.DataRowView;
                valueOfItem = selectedItem[0].ToString();

                Olcumid = int.Parse(valueOfItem);

                bag.OlcumBilgileriGetir(valueOfItem, tb_OlcumGor, tb_TurGor, tb_TarihGor, tb_RefGor);


                // KisiID turns cb_kisiler's selected value into a person id, which is paired with
                // Olcumid to list devices in lb_Aktif.
                lb_Aktif.ItemsSource = bag.AlinanCihazGetir(bag.KisiID(cb_kisiler.SelectedValue.ToString()), Olcumid); 

            }
            catch(Exception)
            {
            }

        }

        private void ti_Kisisel_Loaded(object sender, RoutedEventArgs e)
        {
            bag.Doldur(cb_kisiler, true);
            
        }

        private void cb_kisiler_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each new person rebinds tv_Gor to that person's measurements, which
            // tv_Gor_SelectedItemChanged then reads.
            tv_Gor.DataContext = bag.KisiOlcumGetir(bag.KisiID(cb_kisiler.SelectedValue.ToString()));
        }

        private void dp_Date_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            sp_table.Children.Clear();
            // Clearing the picker leaves SelectedDate null, and the table then stays empty. The
            // date is formatted as yyyy-MM-dd with the current culture.
            if (dp_Date.SelectedDate == null)
                return;
            string tarih = dp_Date.SelectedDate.Value.ToString("yyyy-MM-dd");
            bag.Cihazİzle(tarih, sp_table);
        }
    }
}
