/*
 * Form for adding, looking up and updating devices, plus a grid of all devices. Load fills the
 * type and usage combo boxes from BaglantiClass; save sends the controls and formatted dates to
 * CihazEkle and clears the form when no exception occurs. The Getir/Güncelle button alternates on
 * the sayac counter: an odd click fetches a device into the controls and keeps its id, and the
 * next even click writes the edited fields back under that id. Saving and clearing reset sayac to
 * zero so the next click fetches again.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for CihazEkle.xaml
    /// </summary>
    public partial class CihazEkle : Window
    {
        private BaglantiClass bag = BaglantiClass.getInstance();
        /// <summary>
        /// Click counter for btn_Guncelle; only whether it is odd or even matters.
        /// </summary>
        private int sayac = 0;
        /// <summary>
        /// Device ID returned by the last fetch, used by the following update.
        /// </summary>
        private int id = 0;
        public CihazEkle()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            Uri resource = new Uri("images/bg_blue.jpg", UriKind.Relative);
            System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(resource);
            BitmapFrame temp = BitmapFrame.Create(streamInfo.Stream);
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = temp;
            Background = brush;

            // The index is set after TurDoldur fills the combo box, so the first type is selected.
            bag.TurDoldur(cb_CihazTur);
            cb_CihazTur.SelectedIndex = 0;
            bag.ParametreDoldur(cb_CihazKullanim);
        }

        private void btn_CKaydet_Click(object sender, RoutedEventArgs e)
        {
            // Stays 0 for unusable and also when neither radio button is checked; only the usable
            // button gives 1.
            byte kullanim = 0;
            if (rb_Kullanilir.IsChecked == true)
            {
                kullanim = 1;
            }
            else if (rb_Kullanilamaz.IsChecked == true)
            {
                kullanim = 0;
            }
          
            try
            {
                // SelectedDate.Value throws when a date picker is empty, so a missing date lands
                // in the catch with its message and the form keeps its input; dates are sent as
                // zero-padded year-month-day text.
                bag.CihazEkle(tb_CihazAdi, tb_SeriNo, tb_BarkodNo, cb_CihazTur, cb_CihazKullanim, kullanim,dp_KalibTarih.SelectedDate.Value.ToString("yyyy-MM-dd"),dp_PlanTarih.SelectedDate.Value.ToString("yyyy-MM-dd"));
                tb_BarkodNo.Clear();
                tb_CihazAdi.Clear();
                tb_SeriNo.Clear();
                cb_CihazTur.SelectedIndex = -1;
                cb_CihazKullanim.SelectedIndex = -1;
                rb_Kullanilamaz.IsChecked = false;
                rb_Kullanilir.IsChecked = false;
                dp_KalibTarih.SelectedDate = null;
                dp_PlanTarih.SelectedDate = null;
                // Resetting the counter makes the next Getir/Güncelle click a fetch.
                sayac = 0;
                btn_Guncelle.Content = "Getir";
            }
            catch (Exception)
            {
                MessageBox.Show("Lütfen Girdiğiniz Bilgileri Kontrol Ediniz.", "Hata",MessageBoxButton.OK,MessageBoxImage.Error);
            }
            
        }

        private void btn_Guncelle_Click(object sender, RoutedEventArgs e)
        {
            sayac++;
            // First click gives sayac 1 and fetches, second gives 2 and updates with the stored
            // id, third gives 3 and fetches again.
            if (sayac % 2 != 0)
            {
                id =bag.CihazGetir(tb_CihazAdi, tb_SeriNo, tb_BarkodNo, cb_CihazTur, cb_CihazKullanim, rb_Kullanilir, rb_Kullanilamaz, dp_KalibTarih, dp_PlanTarih);
                btn_Guncelle.Content = "Güncelle";
                
               
            }
            else
            {
                // Same usage rule as on save: 1 only when usable is checked.
                byte kullanim = 0;
                if (rb_Kullanilir.IsChecked == true)
                {
                    kullanim = 1;
                }
                else if (rb_Kullanilamaz.IsChecked == true)
                {
                    kullanim = 0;
                }


                bag.CihazGuncelle(id, tb_CihazAdi, tb_SeriNo, tb_BarkodNo, cb_CihazTur, kullanim, dp_KalibTarih,dp_PlanTarih);
                MessageBox.Show("Güncelleme Başarılı!","Onay",MessageBoxButton.OK,MessageBoxImage.Information);
                tb_BarkodNo.Clear();
                tb_CihazAdi.Clear();
                tb_SeriNo.Clear();
                cb_CihazTur.SelectedIndex = -1;
                rb_Kullanilamaz.IsChecked = false;
                rb_Kullanilir.IsChecked = false;
                dp_KalibTarih.SelectedDate = null;
                dp_PlanTarih.SelectedDate = null;
                btn_Guncelle.Content = "Getir";

            }
        }

        private void tb_SeriNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            
            // The barcode field mirrors the serial on every change.
            tb_BarkodNo.Text = tb_SeriNo.Text; 
            if (tb_SeriNo.Text=="")
            {
                // Fetching and updating need a serial, so the button is disabled while it is
                // empty.
                btn_Guncelle.IsEnabled = false;
            }
            else
                btn_Guncelle.IsEnabled = true;

        }

        private void tb_SeriNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any non-digit, and setting Handled drops that input, so typed
            // serials contain digits only.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void btn_Temizle_Click(object sender, RoutedEventArgs e)
        {
            // Zeroing the counter here also makes the next Getir/Güncelle click a fetch.
            sayac = 0;
            tb_BarkodNo.Clear();
            tb_CihazAdi.Clear();
            tb_SeriNo.Clear();
            cb_CihazTur.SelectedIndex = -1;
            cb_CihazKullanim.SelectedIndex = -1;
            rb_Kullanilamaz.IsChecked = false;
            rb_Kullanilir.IsChecked = false;
            dp_KalibTarih.SelectedDate = null;
            dp_PlanTarih.SelectedDate = null;
            btn_Guncelle.Content = "Getir";
        }

        private void ti_TumCihazlar_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid is refilled each time the tab raises Loaded.
            dg_cihazlar.DataContext=bag.TumCihazlariGetir();
        }

        private void dg_cihazlar_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
           
        }

       

       
    }
}
