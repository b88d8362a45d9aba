/*
 * A menu window that opens other windows and shows notifications, which are fetched once at load
 * time through the shared BaglantiClass instance. Clicking the notification icon alternates
 * between opening a NotifyWindow that lists them and closing it. A click counter drives this
 * alternation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Syncfusion.Pdf;
using System.Data.SqlClient;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for Yetkili.xaml
    /// </summary>
    public partial class Yetkili : Window
    {
        MainWindow mw = new MainWindow();
        /// <summary>
        /// This is set only in Window_Loaded, when the fetched list is non-empty, and decides
        /// between the message box and the list window.
        /// </summary>
        bool have_notify = false;
        List<string> bildirimler = new List<string>();
        int click = 0;
        NotifyWindow nw;
        public Yetkili()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Uri location = new Uri("images/bg_blue.jpg", UriKind.Relative);
            System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(location);
            BitmapFrame temp = BitmapFrame.Create(streamInfo.Stream);
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = temp;
            this.Background = brush;

            // Notifications are read only here, so later changes are not picked up until the
            // window loads again.
            BaglantiClass bc = BaglantiClass.getInstance();
            bildirimler = bc.BildirimleriGoster();
            if (bildirimler.Count != 0)
            {
                img_notification.Source = new BitmapImage(new Uri("images/havenotify.png", UriKind.Relative));
                have_notify = true;
            }
        }

        private void sp_Cikis_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
            mw.Visibility = Visibility.Visible;
        }

        private void sp_CihazAta_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CihazAta ihaz_ata = new CihazAta();
            ihaz_ata.Show();
        }

        private void sp_CihazEkle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CihazEkle ce = new CihazEkle();
            ce.Show();
        }

        private void sp_Ayarlar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ayarlar ay = new Ayarlar();
            ay.Show();
        }

        private void sp_CihazTakip_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CihazIzle ci = new CihazIzle();
            ci.Show();
        }

        private void sp_Barkod_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Barkod b = new Barkod();
            b.Show();
        }

        private void img_notification_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Odd click counts open and even ones close: click 1 creates a window and shows the
            // list, click 2 reuses it and closes it, and click 3 creates a fresh one.
            click++;
            if (click % 2 != 0 || nw == null)
                nw = new NotifyWindow();
            if (click % 2 != 0)
            {
                if (!have_notify)
                    System.Windows.MessageBox.Show("Gösterilecek bildirim yok.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                else
                {
                    // Content starts null, and appending strings builds one text block with each
                    // notification on its own line; for example, items x and y give "x\ny\n".
                    Label l = new Label();
                    for (int i = 0; i < bildirimler.Count; i++)
                    {
                        l.Content += bildirimler[i].ToString()+"\n";
                    }
                    nw.sp.Children.Add(l);
                    nw.Show();
                }
            }
            else
            {
                // On even clicks, nw is the window built on the previous odd click, and it is
                // closed only when its ShowActivated property is true.
                if(nw.ShowActivated)
                    nw.Close();
            }
        }
    }
}
