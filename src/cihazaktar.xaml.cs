/*
 * Moves devices assigned to one measurement over to another measurement. On load, both combo boxes
 * are filled from the shared BaglantiClass instance. Choosing a source measurement lists its
 * assigned devices in lb_from; they are copied into lb_to one at a time by double-click or all at
 * once, and a double-click in lb_to drops one. After a yes/no prompt, the target measurement's
 * selected value and the whole lb_to list go to BaglantiClass.CihazAktar.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for CihazAktar.xaml
    /// </summary>
    public partial class CihazAktar : Window
    {
        BaglantiClass baglanti = BaglantiClass.getInstance();
        
        public CihazAktar()
        {
           
            InitializeComponent();
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            baglanti.OlcumleriGetir(cb_from,cb_to);
        }

        private void cb_from_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected measurement's text is turned into its ID, and that ID's assigned
            // devices become lb_from's source, replacing the list shown for the previous choice.
            lb_from.ItemsSource = baglanti.AtananCihazGetir(baglanti.OlcumIDGetir(cb_from.SelectedItem.ToString()));
        }

        private void lb_from_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            lb_to.Items.Add(lb_from.SelectedItem);
        }

        private void btn_Hepsi_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < lb_from.Items.Count; i++)
            {
                // Items already in lb_to are added again, so pressing this twice lists each device
                // twice.
                lb_to.Items.Add(lb_from.Items.GetItemAt(i));
            }

        }
        private void btn_Aktar_Click(object sender, RoutedEventArgs e)
        {
            // Without a target measurement nothing is sent and only a warning is shown.
            if (cb_to.SelectedValue == null)
                MessageBox.Show("Lütfen Cihaz Aktarılacak Ölçümü Seçiniz!", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
            else
            {
                try
                {
                    MessageBoxResult res = MessageBox.Show("Seçilen Cihazları Aktarmak İstiyor Musunuz ?", "Uyarı", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (res == MessageBoxResult.Yes)
                    {
                        // The success message shows only if CihazAktar returns without throwing;
                        // an exception's message is shown instead.
                        baglanti.CihazAktar(cb_to.SelectedValue.ToString(), lb_to);
                        MessageBox.Show("Aktarma İşlemi Başarılı", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Information);

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void lb_to_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Remove drops only the first matching entry, so one of two identical entries stays.
            lb_to.Items.Remove(lb_to.SelectedItem);
        }


    }
}
