/*
 * Window for taking devices out on a measurement job and handing them back, tied to the user ID
 * kept in the application properties. Picking a job in mytree loads its assigned devices, and the
 * first word of each entry goes into serials. Digit keys typed in the take tab build a code; Enter
 * matches it against serials and copies the same-index entry into lb_Alinanlar. Confirming passes
 * that list to BaglantiClass.CihazAl only when every assigned device was matched. The return tab
 * uses Itree, lb_Alinmislar, serials2 and lb_Birakilacaklar the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Media;



namespace Cihaz_Takip
{
    /// <summary>
    /// Interaction logic for CihazAl.xaml
    /// </summary>
    public partial class CihazAl : Window
    {
        private BaglantiClass bag = BaglantiClass.getInstance();
        private int id = 0;
        private string valueOfItem = "";
        /// <summary>
        /// Digits gathered since the last Enter; set to null after each Enter, and appending to
        /// null starts from an empty string.
        /// </summary>
        private string code;
        /// <summary>
        /// First word of each lb_Atananlar entry in the same order, so serials[i] names
        /// lb_Atananlar.Items[i].
        /// </summary>
        private List<string> serials = new List<string>();
        /// <summary>
        /// Same as serials but for lb_Alinmislar, rebuilt by TabItem_MouseLeftButtonUp.
        /// </summary>
        private List<string> serials2 = new List<string>();
        private List<string> atananlar = new List<string>();
        /// <summary>
        /// ID of the job last picked in either tree, shared by the confirm step and the return
        /// lookup.
        /// </summary>
        private int Olcumid;

        public CihazAl()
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
            
            // The ID property must hold a boxed int before this window loads, or the unboxing cast
            // throws.
            id = (int)Application.Current.Properties["ID"];
            this.mytree.DataContext = bag.KisiOlcumGetir(id);
            this.Itree.DataContext = bag.KisiOlcumGetir(id);

        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Stopwatch st = new Stopwatch();

                string combo = "";


                if (e.Key == Key.Enter)
                {
                    if (cihazbirak.IsSelected)
                    {
                        st.Stop();
                        for (int i = 0; i < serials2.Count; i++)
                        {
                            // A match copies the entry at the same index, which lines up because
                            // serials2 was built from lb_Alinmislar in item order; the Contains
                            // check keeps a device from being listed twice.
                            if (code == serials2[i])
                            {
                                if (!lb_Birakilacaklar.Items.Contains(lb_Alinmislar.Items[i]))
                                lb_Birakilacaklar.Items.Add(lb_Alinmislar.Items[i]);
                            }
                        }
                        // Clearing the code makes each Enter start a fresh scan.
                        code = null;
                    }
                    else if (cihazal.IsSelected)
                    {
                        st.Stop();
                        for (int i = 0; i < serials.Count; i++)
                        {
                            if (code == serials[i])
                            {
                                if (!lb_Alinanlar.Items.Contains(lb_Atananlar.Items[i]))
                                {
                                    lb_Alinanlar.Items.Add(lb_Atananlar.Items[i].ToString());
                                }
                            }
                        }
                        code = null;
                    }
                    else
                        code = null;

                }
                else
                {
                    st.Start();

                    // combo is a local, so it holds only this key's name; top-row digits are named
                    // D0 to D9, so Key.D7 appends 7, while names such as D, Down or NumPad7 add
                    // nothing.
                    combo += e.Key.ToString();
                    if (combo[0] == 'D' && combo.Length == 2)
                    {
                        code += combo[1].ToString();

                        st.Stop();
                    }

                }

            }
            catch (Exception)
            {


            }
        }

        private void mytree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DataRowView row = (DataRowView)mytree.SelectedItem;
            valueOfItem = row[0].ToString();
            
            // The first column of the selected row must be an integer job ID, or int.Parse throws.
            Olcumid = int.Parse(valueOfItem);
            bag.OlcumBilgileriGetir(valueOfItem, tb_Olcum, tb_Tur, tb_Tarih, tb_Ref);

            atananlar = bag.AtananCihazGetir(Olcumid);
             lb_Atananlar.ItemsSource=atananlar;
            // Devices scanned for the job picked before belong to that job, not to this one.
            lb_Alinanlar.Items.Clear();
            serials.Clear();
            if (lb_Atananlar.IsLoaded)
            {
                for (int i = 0; i < lb_Atananlar.Items.Count; i++)
                {
                    // Each entry's text up to its first space is kept as the serial, so "4711
                    // Multimeter" gives "4711"; if lb_Atananlar is not loaded yet, serials stays
                    // empty.
                    serials.Add(lb_Atananlar.Items.GetItemAt(i).ToString().Split(' ')[0].ToString());
                }
            }

        }

        private void btn_Onayla_Click(object sender, RoutedEventArgs e)
        {
              List<String> eksikler=new List<string>();
            foreach (object item in lb_Atananlar.Items)
            {

                // Assigned entries not found among the received ones are collected for the warning
                // text.
                if (lb_Alinanlar.Items.IndexOf(item) >= 0)
                {
                    continue;
                }
                else
                {
                    eksikler.Add(item.ToString());
                }


            }
             
            // Entries are only copied from lb_Atananlar, once each, and cleared on job change, so
            // equal counts mean every assigned device was scanned.
            if (lb_Atananlar.Items.Count == lb_Alinanlar.Items.Count)
            {
                bag.CihazAl(lb_Alinanlar, Olcumid, id);
                lb_Atananlar.Items.Refresh();
                // The received list is emptied after the call so the next job starts blank.
                lb_Alinanlar.Items.Clear();
            }

            else
            {
               
                string str=Print(eksikler);
                // The warning lists each missing device, followed by a separate information
                // message.
                MessageBox.Show("Eksik Cihaz Alamazsınız. Lütfen Cihazlarınız Kontrol Edin.\n"+str, "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                MessageBox.Show("Deneme sürümünde bu işlemi yapamazsınız...", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Information); 
            }
        }
        static string Print(List<String> list)
        {
            string str="";
            for (int i = 0; i < list.Count; i++)
        {
                // Each name ends with a newline, so the warning shows one device per line.
                str += list[i] + "\n";
            }
            return str;
        }

        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Rebuilds the return-side serials from scratch and empties the return list; nothing
            // is added while lb_Alinmislar is not loaded.
            serials2.Clear();
            lb_Birakilacaklar.Items.Clear();
            if (lb_Alinmislar.IsLoaded)
            {
                for (int i = 0; i < lb_Alinmislar.Items.Count; i++)
                {
                    serials2.Add(lb_Alinmislar.Items.GetItemAt(i).ToString().Split(' ')[0].ToString());
                }
            }
        }

        private void cihazbirak_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void cihazal_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        private void btn_Birak_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                 // Shows only an information message; no return is recorded here.
                 MessageBox.Show("Deneme sürümünde bu işlemi yapamazsınız...", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Information); 
            }
            catch (Exception)
            {
                lb_Alinanlar.Items.Refresh();
            }

        }

        private void Itree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DataRowView row = (DataRowView)Itree.SelectedItem;
            valueOfItem = row[0].ToString();
            Olcumid = int.Parse(valueOfItem);

            bag.OlcumBilgileriGetir(valueOfItem, tb_Olcum, tb_Tur, tb_Tarih, tb_Ref);
            
            // Lists the devices this user took for the chosen job.
            lb_Alinmislar.ItemsSource = bag.AlinanCihazGetir(id, Olcumid);
            // serials2 and the return list follow the new job, as when the tab is clicked.
            TabItem_MouseLeftButtonUp(Itree, null);
        }

       
       

        

       


    }
}
