/*
 * Shows the sign-up window opened from the login window. On load it fills the position combo box
 * through BaglantiClass. The register button passes the input controls to BaglantiClass.SignUp,
 * then confirms and resets the form. Closing makes the Owner visible again.
 */
using Syncfusion.Pdf.Graphics;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Windows.Controls;
using System.Windows;
using Syncfusion.Pdf;
using MessageBox = System.Windows.MessageBox;


namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for SignUp.xaml
    /// </summary>
    public partial class SignUp : Window
    {
        public SignUp()
        {
            InitializeComponent();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Owner.Visibility = Visibility.Visible;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BaglantiClass bgl = BaglantiClass.getInstance();
            bgl.Doldur(cb_pozisyon);
        }

        private void btn_Kayit_Click(object sender, RoutedEventArgs e)
        {
            BaglantiClass bgl = BaglantiClass.getInstance();

            bgl.SignUp(tb_adsoyad, tb_kadi, tb_sifre, tb_mail, cb_pozisyon);

            // This confirmation appears only if SignUp returns without throwing, because nothing
            // here catches an exception.
            MessageBox.Show("Kayıt Başarılı");
            tb_adsoyad.Clear();
            tb_kadi.Clear();
            tb_sifre.Clear();
            tb_mail.Clear();
            // Selects the first position again instead of leaving no selection.
            cb_pozisyon.SelectedIndex = 0;
        }
    }
}
