/*
 * Settings window that shows and updates the record of the user whose ID is held in application
 * properties, and lets users with permission level 2 or lower register new users. All data work
 * goes through the shared BaglantiClass instance, which reads and fills the passed controls
 * itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for Ayarlar.xaml
    /// </summary>
    public partial class Ayarlar : Window
    {
        BaglantiClass bag = BaglantiClass.getInstance();
        /// <summary>
        /// Read once when the window is created; a missing ID key converts to 0.
        /// </summary>
        int id = Convert.ToInt32(Application.Current.Properties["ID"]);

        public Ayarlar()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            bag.KisiGetir(id,tb_Kadi,tb_Sifre,tb_Mail);
        }

        private void btn_Guncelle_Click(object sender, RoutedEventArgs e)
        {
            bag.KisiGuncelle(id,tb_Kadi,tb_Sifre,tb_Mail);
        }

        private void btn_Kayit_Click(object sender, RoutedEventArgs e)
        {
            bag.SignUp(tb_adsoyad, tb_kadi2, tb_sifre2, tb_mail2, cb_pozisyon);
            MessageBox.Show("Kayıt Başarılı");
            tb_adsoyad.Clear();
            tb_kadi2.Clear();
            tb_sifre2.Clear();
            tb_mail2.Clear();
            // Resets the position box to its first entry, ready for the next registration.
            cb_pozisyon.SelectedIndex = 0;
        }

        private void ti_kullaniciekle_Loaded(object sender, RoutedEventArgs e)
        {
            // A level of 3 or more replaces the whole form with a notice, so cb_pozisyon is left
            // unfilled.
            if (bag.Yetki(id) > 2)
            {
                sp_kullaniciekle.Children.Clear();
                Label lbl = new Label();
                lbl.Content = "Bu sayfayı görmek için yetkiniz yok...";
                lbl.HorizontalAlignment = HorizontalAlignment.Center;
                lbl.VerticalAlignment = VerticalAlignment.Center;
                sp_kullaniciekle.Children.Add(lbl);
            }
            else
                bag.Doldur(cb_pozisyon);
        }
    }
}
