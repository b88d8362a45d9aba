/*
 * Runs the login window. On load it paints a background image from the application's resources and
 * fills the description label. The login button and the Return key in the password box both go
 * through Giris. Giris needs both fields to be non-empty, asks BaglantiClass to log in, and hides
 * the window when the returned ID is nonzero. The sign-up button hides this window and opens
 * SignUp with this window as its Owner. Closing this window shuts down the whole application.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using System.Data.SqlClient;
using System.Data.Sql;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        public static string _isim = "";

        public void Giris()
        {
            try
            {
                // IsNullOrEmpty rejects only empty text, so a username or password made of spaces
                // still reaches Login.
                if (!string.IsNullOrEmpty(tb_username.Text) && !string.IsNullOrEmpty(pb_password.Password))
                {
                    BaglantiClass bgl = BaglantiClass.getInstance();

                    // The login result is stored application-wide under the key "ID", so it can be
                    // read after this window is hidden.
                    Application.Current.Properties["ID"] = bgl.Login(tb_username, pb_password);
                    // When the ID is 0 the window stays visible and the user can try again.
                    if((int)Application.Current.Properties["ID"] != 0)
                    this.Visibility = Visibility.Hidden;
                   

                }
                else
                    MessageBox.Show("Kullanıcı adı veya şifre alanı boş olamaz.", "UYARI", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
           
            catch (Exception ex)
            {
                // Any exception thrown by Login or by the int cast ends up here. It is shown as a
                // message, and the window stays open.
                MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        private void form_login_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            // Loads images/bg_blue.jpg from the application's resources and decodes it into a
            // brush for the window background.
            Uri resourceUri = new Uri("images/bg_blue.jpg", UriKind.Relative);
            StreamResourceInfo streamInfo = Application.GetResourceStream(resourceUri);
            BitmapFrame temp = BitmapFrame.Create(streamInfo.Stream);
            var brush = new ImageBrush();
            brush.ImageSource = temp;
            this.Background = brush;
            lbl_Aciklamalar.Content = "Cihaz Takip Uygulaması Nedir?\n" +
                "1)Yapacağınız ölçümlere yönelik cihaz yönetimi yapabileceğiniz,\n" +
                "2)Cihazlarınızı günlük olarak takip edebileceğiniz,\n" +
                "3)Cihazların geçmişe dönük kullanımlarını kontrol edebileceğiniz \n"+
                "bir uygulamadır.";
            
            
        }
        private void btn_Login_Click(object sender, RoutedEventArgs e)
        {
            Giris();
        }

        private void btn_KayitOl_Click(object sender, RoutedEventArgs e)
        {
            // SignUp shows its Owner again when it closes.
            SignUp su = new SignUp();
            // Owner must be set before Show, because SignUp's closing handler uses it to make this
            // window visible again.
            su.Owner = this;
            this.Visibility = Visibility.Hidden;
            su.Show();
        }

        private void form_login_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Application app = Application.Current;
            app.Exit += new ExitEventHandler(App_Exit);
            // Closing the login window ends the application, even if other windows are still open.
            app.Shutdown();
        }
        void App_Exit(object sender, ExitEventArgs e)
        {
            Application app = Application.Current;
            app.Shutdown();

        }

        private void tb_username_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the username every time the box gains focus, including when the user comes
            // back to text they already typed.
            tb_username.Text = "";
        }

        private void pb_password_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Return in the password box does the same as clicking the login button.
            if(e.Key == Key.Return)
            {
                Giris();
            }
        }
    }
}
