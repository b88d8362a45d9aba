/*
 * A window for measurement records, built from three trees that share one list of measurements. In
 * the entry form a measurement is created with a type, two dates and five P picks, and a row
 * picked in tree2 can be updated or ended. In the assign tab, a row picked in tree loads its
 * details; acb then lists candidate devices, which move between lb_Cihazlar and lb_Atanacaklar by
 * double-click until Onayla sends them. The view tab lists the devices assigned to the row picked
 * in tv_Gor. All reads and writes go through the shared BaglantiClass instance.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for CihazAta.xaml
    /// </summary>
    public partial class CihazAta : Window
    {
        /// <summary>
        /// Shared BaglantiClass instance from getInstance; every load and save in this window goes
        /// through it.
        /// </summary>
        BaglantiClass bag = BaglantiClass.getInstance();

        /// <summary>
        /// Id parsed from column 0 of the row last picked in tree or tree2, and passed to
        /// UygunCihazGetir; it stays 0 until a row is picked.
        /// </summary>
        int Olcumid;

        /// <summary>
        /// Column 0 of the row most recently read by a tree handler, Güncelle, Sil or the
        /// assigned-list double-click, so btn_Onayla_Click uses whichever of those ran last.
        /// </summary>
        string valueOfItem;

        public List<string> cihazlar = new List<string>();

        public CihazAta()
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

            // Fills the type box and the five P boxes, then picks the first entry of each so every
            // box starts with a selection.
            bag.TurDoldur(cb_Tur);
            bag.Doldur(cb_P1, cb_P2, cb_P3, cb_P4, cb_P5);

            cb_Tur.SelectedIndex = 0;
            cb_P1.SelectedIndex = 0;
            cb_P2.SelectedIndex = 0;
            cb_P3.SelectedIndex = 0;
            cb_P4.SelectedIndex = 0;
            cb_P5.SelectedIndex = 0;
            
            // Each tree gets its own OlcumleriGetir result; Kaydet and Sil repeat these three
            // lines so every tab shows the new list.
            tree.DataContext = bag.OlcumleriGetir();
            tree2.DataContext = bag.OlcumleriGetir();
            tv_Gor.DataContext = bag.OlcumleriGetir();
            
            acb.ItemsSource = bag.ParametreDoldur();
            
        }

        private void btn_Kaydet_Click(object sender, RoutedEventArgs e)
        {
            // Both pickers must hold a date, since SelectedDate.Value throws on null; nothing is
            // saved, not even the team, until they do.
            if (dp_Tarih.SelectedDate == null || dp_bitisTarih.SelectedDate == null)
            {
                MessageBox.Show("Lütfen Ölçüm Tarihlerini Seçiniz.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // TakimOlustur is called with the five P boxes before OlcumKaydet sends the place,
            // type and dates.
            bag.TakimOlustur(cb_P1, cb_P2, cb_P3, cb_P4, cb_P5);
            // Start and end dates are sent as dd-MM-yyyy text with the invariant culture.
            bag.OlcumKaydet(tb_OlcumYeri.Text, cb_Tur.SelectedValue.ToString(), dp_Tarih.SelectedDate.Value.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), dp_bitisTarih.SelectedDate.Value.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture));

            // After saving, the form returns to its load state: text cleared, first entries
            // picked, dates emptied.
            tb_OlcumYeri.Clear();
            tb_RefNo.Clear();
            cb_Tur.SelectedIndex = 0;
            cb_P1.SelectedIndex = 0;
            cb_P2.SelectedIndex = 0;
            cb_P3.SelectedIndex = 0;
            cb_P4.SelectedIndex = 0;
            cb_P5.SelectedIndex = 0;
            dp_Tarih.SelectedDate = null;
            dp_bitisTarih.SelectedDate = null;

            tree.DataContext = bag.OlcumleriGetir();
            tree2.DataContext = bag.OlcumleriGetir();
            tv_Gor.DataContext = bag.OlcumleriGetir();
            

        }

        private void tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Items are DataRowView rows; when nothing is selected, such as after DataContext is
            // replaced, the cast gives null and the handler returns.
            var selectedItem = tree.SelectedItem as System.Data.DataRowView;
            if (selectedItem == null)
                return;
            valueOfItem = selectedItem[0].ToString();

            // Column 0 must be an integer id, e.g. "42" gives Olcumid 42.
            Olcumid = int.Parse(valueOfItem);

            // Fills the assign tab's text boxes; tb_Tarih and tb_Bitis are read again when devices
            // are listed and sent.
            bag.OlcumBilgileriGetir(valueOfItem, tb_Olcum, tb_Tur, tb_Tarih, tb_Bitis);
        }

        private void tb_Parametre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The list is emptied before UygunCihazGetir is called so repeated changes don't pile
            // up entries; acb_SelectionChanged does the same.
            lb_Cihazlar.Items.Clear();

            bag.UygunCihazGetir(lb_Cihazlar, acb,tb_Tarih,Olcumid);
        }

        private void lb_Cihazlar_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The item object itself is moved, so double-clicking it in lb_Atanacaklar puts it
            // back.
            if(lb_Cihazlar.SelectedItem!=null)
            {
            lb_Atanacaklar.Items.Add(lb_Cihazlar.SelectedItem);
            lb_Cihazlar.Items.Remove(lb_Cihazlar.SelectedItem);
            }
        }

        private void btn_Onayla_Click(object sender, RoutedEventArgs e)
        {

            // Each pending item's text is split on spaces and its first word is taken as the
            // device number, e.g. "105 abc" gives 105, sent with the id in valueOfItem and the
            // text of tb_Tarih and tb_Bitis.
            for (int i = 0; i < lb_Atanacaklar.Items.Count; i++)
            {
                var y = lb_Atanacaklar.Items[i].ToString().Split(' ');

                int bk = int.Parse(y[0].ToString());

                bag.CihazAta(bk, int.Parse(valueOfItem),tb_Tarih.Text,tb_Bitis.Text);

                
            }

            // The pending list is cleared only after the loop has sent every item.
            lb_Atanacaklar.Items.Clear();
        }

        private void tree2_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedItem = tree2.SelectedItem as System.Data.DataRowView;
            if (selectedItem == null)
                return;
            valueOfItem = selectedItem[0].ToString();

            Olcumid = int.Parse(valueOfItem);

            // Loads the chosen measurement into the entry form, where Güncelle and Sil act on the
            // same tree2 row.
            bag.OlcumBilgileriGetir(valueOfItem, tb_OlcumYeri, cb_Tur, dp_Tarih, dp_bitisTarih, tb_RefNo, cb_P1, cb_P2, cb_P3, cb_P4, cb_P5);
        }

        private void btn_Guncelle_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = tree2.SelectedItem as System.Data.DataRowView;
            // Güncelle does nothing until a row is selected in tree2.
            if (selectedItem == null)
                return;
            valueOfItem = selectedItem[0].ToString();

            // Here the dates go out as yyyy-MM-dd, while Kaydet sends dd-MM-yyyy.
            bag.OlcumGuncelle(valueOfItem, tb_OlcumYeri, cb_Tur, dp_Tarih.SelectedDate.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), dp_bitisTarih.SelectedDate.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), tb_RefNo, cb_P1, cb_P2, cb_P3, cb_P4, cb_P5);
        }

        private void lb_Atanacaklar_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lb_Atanacaklar.SelectedItem != null)
            {
            lb_Cihazlar.Items.Add(lb_Atanacaklar.SelectedItem);
            lb_Atanacaklar.Items.Remove(lb_Atanacaklar.SelectedItem);
            }
        }

        private void tv_Gor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedItem = tv_Gor.SelectedItem as System.Data.DataRowView;
            if (selectedItem == null)
                return;
            valueOfItem = selectedItem[0].ToString();

            bag.OlcumBilgileriGetir(valueOfItem, tb_OlcumGor, tb_TurGor, tb_TarihGor, tb_RefGor);
            // The assigned list is bound through ItemsSource, so each selection replaces it as a
            // whole.
            lb_Atananlar.ItemsSource = bag.AtananCihazGetir(Convert.ToInt32(valueOfItem));
        }

        private void acb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lb_Cihazlar.Items.Clear();
            bag.UygunCihazGetir(lb_Cihazlar, acb,tb_Tarih,Olcumid);

           
        }

        private void btn_TumunuGor_Click(object sender, RoutedEventArgs e)
        {
            // Copies each assigned item's text into a new tumcihazlar window, shown modal with
            // this window as owner.
            tumcihazlar tc = new tumcihazlar();

            for (int i = 0; i < lb_Atananlar.Items.Count; i++)
            {

                tc.lb_tc.Items.Add(lb_Atananlar.Items[i].ToString());

            }

            tc.Owner = this;
            tc.ShowDialog();
        }

        private void tab_ata_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking this tab header clears the entry form and the view tab but leaves the
            // assign tab as it is.
            tb_OlcumYeri.Clear();
            tb_RefNo.Clear();
            cb_Tur.SelectedIndex = 0;
            cb_P1.SelectedIndex = 0;
            cb_P2.SelectedIndex = 0;
            cb_P3.SelectedIndex = 0;
            cb_P4.SelectedIndex = 0;
            cb_P5.SelectedIndex = 0;
            dp_Tarih.SelectedDate = null;
            dp_bitisTarih.SelectedDate = null;
            tb_OlcumGor.Clear();
            tb_RefGor.Clear();
            tb_TarihGor.Clear();
            tb_TurGor.Clear();
            lb_Atananlar.ItemsSource = null;
        }

        private void tab_olcum_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clears the assign tab and the view tab, leaving the entry form.
            tb_Bitis.Clear();
            tb_Olcum.Clear();
            lb_Atanacaklar.Items.Clear();
            lb_Cihazlar.Items.Clear();
            tb_Tarih.Clear();
            tb_Tur.Clear();
            acb.Text = null;
            tb_OlcumGor.Clear();
            tb_RefGor.Clear();
            tb_TarihGor.Clear();
            tb_TurGor.Clear();
            lb_Atananlar.ItemsSource = null;
        }

        private void cihazal_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clears the assign tab and the entry form, leaving the view tab.
            tb_Bitis.Clear();
            tb_Olcum.Clear();
            lb_Atanacaklar.Items.Clear();
            lb_Cihazlar.Items.Clear();
            tb_Tarih.Clear();
            tb_Tur.Clear();
            acb.Text = null;
            tb_OlcumYeri.Clear();
            tb_RefNo.Clear();
            cb_Tur.SelectedIndex = 0;
            cb_P1.SelectedIndex = 0;
            cb_P2.SelectedIndex = 0;
            cb_P3.SelectedIndex = 0;
            cb_P4.SelectedIndex = 0;
            cb_P5.SelectedIndex = 0;
            dp_Tarih.SelectedDate = null;
            dp_bitisTarih.SelectedDate = null;
        }

        private void lb_Atananlar_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The measurement id comes from tv_Gor's selection; a double-click with no tree row
            // selected does nothing.
            var selectedItem = tv_Gor.SelectedItem as System.Data.DataRowView;
            if (selectedItem == null)
                return;
            valueOfItem = selectedItem[0].ToString();

            if(lb_Atananlar.SelectedItem!=null)
            {
                // The first space-separated word of the picked item goes to CihazSil as the device
                // number with the measurement id, then the list is reloaded from AtananCihazGetir.
                bag.CihazSil(lb_Atananlar.SelectedItem.ToString().Split(' ')[0], (valueOfItem));
                
                lb_Atananlar.ItemsSource = bag.AtananCihazGetir(Convert.ToInt32(valueOfItem));
                lb_Atananlar.Items.Refresh();
            }
        }

        private void btn_Aktar_Click(object sender, RoutedEventArgs e)
        {
            CihazAktar ao = new CihazAktar();
            // Opened with Show rather than ShowDialog, so this window stays usable while it is
            // open.
            ao.Show();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        private void btn_Sil_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = tree2.SelectedItem as System.Data.DataRowView;
            if (selectedItem == null)
                return;
            valueOfItem = selectedItem[0].ToString();

            // OlcumBitir gets tree2's row id as an int, then all three trees reload.
            bag.OlcumBitir(int.Parse(valueOfItem));

            tree.DataContext = bag.OlcumleriGetir();
            tree2.DataContext = bag.OlcumleriGetir();
            tv_Gor.DataContext = bag.OlcumleriGetir();
        }
    }
}
