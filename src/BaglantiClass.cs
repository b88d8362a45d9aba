/*
 * Keeps one lazily created SQL Server connection and uses it to read and write the personnel,
 * role, measurement, team, device, assignment and pickup tables, often filling WPF controls
 * straight from the query rows. Callers get the object through getInstance, which opens Con once.
 * After that, most methods reopen Con when its state isn't Open, and many close it again when they
 * finish, so no method can rely on the state a previous call left behind. A measurement points to
 * a team row through TID, devices are assigned to a measurement in Tablo_Atanan, and each pickup
 * and drop is recorded in Tablo_Alinan, which later methods read to show history and availability.
 * A few methods build short-lived connections from the stored connection string instead of using
 * Con.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ProjectSettings;

namespace Cihaz_Takip
{
    /// <summary>
    /// The constructor is private, so code outside the class gets the instance only through
    /// getInstance. Methods share the single Con, so a reader opened on it has to be closed before
    /// another command runs on Con; otherwise that command needs its own connection.
    /// </summary>
    class BaglantiClass
    {
        #region [ GENERAL ]

        /// <summary>
        /// Used only by TumCihazlariGetir, which replaces it with a fresh connection on every call.
        /// </summary>
        SqlConnection conn222;
        getSettings gs;
        /// <summary>
        /// Set once in the constructor. It is reused by methods that open their own connections and
        /// by methods that reassign Con.ConnectionString before reopening Con.
        /// </summary>
        string connectionstring;
        /// <summary>
        /// Null until the first getInstance call, then holds the one instance for the rest of the
        /// process.
        /// </summary>
        private static BaglantiClass _instanceBaglanti = null;
        /// <summary>
        /// Public shared connection. If opening fails in the constructor, Con still holds a created
        /// but closed SqlConnection, and later methods try to open it again through their state
        /// checks.
        /// </summary>
        public SqlConnection Con = null;
        private BaglantiClass()
        {
            gs = new getSettings();          

            try
            {
                // Uses integrated Windows security, so the database login is the identity of the
                // user running the process.
                connectionstring = @"Data Source=localhost;Initial Catalog=CihazTakip;Integrated Security=True";
                Con = new SqlConnection(connectionstring);
                Con.Open();
            }
            catch (Exception ex)
            {
                // A failed open shows a message instead of throwing. The instance is still
                // constructed, and getInstance returns it with Con closed.
                MessageBox.Show("Veri Tabanı Bağlantı Hatası: " + ex.Message, "Kritik Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds the instance on the first call and returns the same object afterwards. The
        /// constructor, and with it the first connection attempt, runs only on that first call.
        /// </summary>
        public static BaglantiClass getInstance()
        {
            if (_instanceBaglanti == null)
            {
                _instanceBaglanti = new BaglantiClass();
            }
            return _instanceBaglanti;
        }
        #endregion
        #region [ LOGIN SPACE ]

        /// <summary>
        /// Returns the PID of the matching personnel row, or 0 when nothing matches, and opens a
        /// window chosen by P_Yetki as a side effect. If several rows match, a window opens for
        /// each one and the PID of the last row is returned.
        /// </summary>
        public int Login(TextBox tb, PasswordBox pb)
        {
            int UserID = 0;
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("SELECT * FROM Tablo_Personel WHERE P_KAdi=@kadi AND P_Sifre=@sifre", Con))
            {
                cmd.Parameters.AddWithValue("@kadi", tb.Text);
                cmd.Parameters.AddWithValue("@sifre", pb.Password);
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // The SQL match is checked again with exact, case-sensitive C# string
                        // equality. If the database compares text without regard to case, a row
                        // can satisfy the query yet fail here, leaving UserID at 0 and opening no
                        // window.
                        if (tb.Text == dr["P_KAdi"].ToString() && pb.Password == dr["P_Sifre"].ToString())
                        {
                            // UserID is set before the role check, so a row whose P_Yetki is
                            // neither 1, 2 nor 3 still returns its PID but opens no window.
                            UserID = Convert.ToInt32(dr["PID"]);
                            // Role values are compared as text. For example, a P_Yetki of 1 or 2
                            // opens Yetkili, 3 opens Personel, and 4 opens nothing.
                            if (dr["P_Yetki"].ToString() == "2" || dr["P_Yetki"].ToString() == "1")
                            {
                                Yetkili y = new Yetkili();
                                // Making the main window the owner keeps the new window above it,
                                // and WPF minimizes and closes the new window together with its
                                // owner.
                                y.Owner = Application.Current.MainWindow;
                                y.Visibility = Visibility.Visible;
                                y.lbl_user.Content = dr["P_AdiSadi"].ToString();
                                y.Show();
                            }
                            else if (dr["P_Yetki"].ToString() == "3")
                            {
                                Personel k = new Personel();
                                k.Owner = Application.Current.MainWindow;
                                k.Visibility = Visibility.Visible;
                                k.lbl_user.Content = dr["P_AdiSadi"].ToString();
                                k.Show();

                            }
                        }

                    }
                }
                // Returns 0 when the reader produced no row or no row passed the exact comparison.
                return UserID;
            }
        }



        /// <summary>
        /// Returns the role number stored for the given PID, or 0 when no row exists. A NULL
        /// P_Yetki makes the Int16 conversion throw, and the result is then widened to int.
        /// </summary>
        public int Yetki(int id)
        {
            int yetki = 0;
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("SELECT P_Yetki FROM Tablo_Personel Where PID=@id", Con))
            {
                cmd.Parameters.AddWithValue("@id", id);

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        yetki = Convert.ToInt16(dr["P_Yetki"]);
                    }
                }
            }
            return yetki;
        }
        #endregion
        #region [ SIGN UP SPACE ]
        /// <summary>
        /// Runs in two steps: it looks up the YetkiID for the role name selected in cb, then
        /// inserts the new staff row. cb must have a selection, because calling ToString on a null
        /// SelectedItem throws before any query runs.
        /// </summary>
        public void SignUp(TextBox adsoyad, TextBox kadi, TextBox sifre, TextBox mail, ComboBox cb)
        {
            if (Con.State == ConnectionState.Closed)
                Con.Open();
            int yetki = 0;
            SqlCommand end = new SqlCommand("SELECT YetkiID FROM Tablo_Yetki WHERE YetkiAdi=@yadi", Con);
            end.Parameters.AddWithValue("@yadi", cb.SelectedItem.ToString());
            // ExecuteScalar returns null when no role has that name, and Convert.ToInt32(null)
            // gives 0. An unknown role name therefore inserts a person with role 0.
            yetki = Convert.ToInt32(end.ExecuteScalar());

            // The VALUES list names no columns, so it depends on Tablo_Personel's column order:
            // full name, login name, password, role, mail.
            SqlCommand cmd = new SqlCommand("INSERT INTO Tablo_Personel values(@as,@kadi,@sifre,@yetki,@mail)", Con);
            cmd.Parameters.AddWithValue("@as", adsoyad.Text);
            cmd.Parameters.AddWithValue("@kadi", kadi.Text);
            cmd.Parameters.AddWithValue("@sifre", sifre.Text);
            cmd.Parameters.AddWithValue("@yetki", yetki);
            cmd.Parameters.AddWithValue("@mail", mail.Text);
            cmd.ExecuteNonQuery();
            // Con is closed here. The next method reopens it through its own state check.
            Con.Close();
            end.Dispose();
            cmd.Dispose();
            // Forces a full garbage collection and blocks until pending finalizers have run. The
            // method's effect on the database does not depend on these two calls.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Appends the name of each role with YetkiID above 1, so the role with ID 1 never appears
        /// as a choice. Existing items are not cleared, so calling it twice lists each role twice.
        /// </summary>
        public void Doldur(ComboBox cb)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            // The word after the table name is read by SQL as a table alias, not as a column list,
            // so every column comes back and only YetkiAdi is used.
            SqlCommand cmd = new SqlCommand("SELECT * FROM Tablo_Yetki YetkiAdi WHERE YetkiID>1", Con);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                cb.Items.Add(dr["YetkiAdi"].ToString());
            }
            cmd.Dispose();
            Con.Close();
            dr.Close();

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion
        #region [ ACTIVITY SPACE ]
        /// <summary>
        /// Appends measurement type names in whatever order the server returns them, since there is
        /// no ORDER BY. Other methods set a type combo's SelectedIndex to the stored TurID minus 1,
        /// which only works when the list's position matches the TurID order.
        /// </summary>
        public void TurDoldur(ComboBox _cb)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT TurAdi FROM Tablo_Tur", Con);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                _cb.Items.Add(dr["TurAdi"].ToString());
            }
            Con.Close();
            cmd.Dispose();
            dr.Close();

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Adds every person whose P_Yetki is 3 to all five boxes in the same order, so each team
        /// slot offers the same candidates. Items are appended, so the boxes should start empty.
        /// </summary>
        public void Doldur(ComboBox cb1, ComboBox cb2, ComboBox cb3, ComboBox cb4, ComboBox cb5)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT * FROM Tablo_Personel P_AdiSadi WHERE P_Yetki=3", Con);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                cb1.Items.Add(dr["P_AdiSadi"].ToString());
                cb2.Items.Add(dr["P_AdiSadi"].ToString());
                cb3.Items.Add(dr["P_AdiSadi"].ToString());
                cb4.Items.Add(dr["P_AdiSadi"].ToString());
                cb5.Items.Add(dr["P_AdiSadi"].ToString());
            }
            cmd.Dispose();
            Con.Close();
            dr.Close();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Single-box form of the overload above. It runs the same query and also appends without
        /// clearing.
        /// </summary>
        public void Doldur(ComboBox cb1, bool dogru)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT * FROM Tablo_Personel P_AdiSadi WHERE P_Yetki=3", Con);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                cb1.Items.Add(dr["P_AdiSadi"].ToString());
            }
            cmd.Dispose();
            Con.Close();
            dr.Close();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }


        /// <summary>
        /// Inserts an active measurement (OlcumDurumu = 1). The type ID is resolved from its name,
        /// and the team is taken as the highest TID in Tablo_Takim. The team for this measurement
        /// therefore has to be created with TakimOlustur immediately beforehand.
        /// </summary>
        public void OlcumKaydet(string yer, string tur, string tarih, string bitistarih)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            try
            {
                using (SqlCommand cmd = new SqlCommand("INSERT INTO Tablo_Olcum(OlcumYeri,OlcumTuru,OlcumTarihi,OlcumBitisTarihi,TID,OlcumDurumu) VALUES(@yer,(select TurID from Tablo_Tur WHERE TurAdi=@tur),@zaman,@bitis,(select TOP 1 TID from Tablo_Takim order by TID desc),1)", Con))
                {
                    cmd.Parameters.AddWithValue("@yer", yer);
                    cmd.Parameters.AddWithValue("@tur", tur);
                    // DateTime.Parse uses the current culture, so the date text must match its
                    // format. A FormatException is caught below and shown, and nothing is
                    // inserted.
                    cmd.Parameters.AddWithValue("@zaman", DateTime.Parse(tarih));
                    cmd.Parameters.AddWithValue("@bitis", DateTime.Parse(bitistarih));
                    cmd.ExecuteNonQuery();
                    // Con is closed only on success. After an exception it stays open, and the
                    // next method's state check skips reopening it.
                    Con.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Inserts one team row with as many members as there are leading boxes whose SelectedIndex
        /// is not 0, where index 0 counts as no choice. For example, boxes 1 and 2 chosen, box 3 at
        /// index 0 and box 4 chosen gives a row with PID1 and PID2 only. Box 1 at index 0 shows an
        /// error and inserts nothing.
        /// </summary>
        public void TakimOlustur(ComboBox cb1, ComboBox cb2, ComboBox cb3, ComboBox cb4, ComboBox cb5)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            try
            {
                // For string items with no SelectedValuePath, SelectedValue is the selected item
                // itself. Convert.ToString turns a missing selection into an empty string rather
                // than null.
                string p1 = Convert.ToString(cb1.SelectedValue);
                string p2 = Convert.ToString(cb2.SelectedValue);
                string p3 = Convert.ToString(cb3.SelectedValue);
                string p4 = Convert.ToString(cb4.SelectedValue);
                string p5 = Convert.ToString(cb5.SelectedValue);
                if (cb1.SelectedIndex != 0 && cb2.SelectedIndex != 0 && cb3.SelectedIndex != 0 && cb4.SelectedIndex != 0 && cb5.SelectedIndex != 0)
                {
                    // Each member's PID comes from a subquery on the display name. A name with no
                    // match stores NULL in that slot. A name shared by two people makes the
                    // subquery return two rows, which SQL Server rejects with an error that the
                    // catch below shows.
                    SqlCommand cmd5 = new SqlCommand("INSERT INTO Tablo_Takim (PID1,PID2,PID3,PID4,PID5) VALUES ((select PID from Tablo_Personel WHERE P_AdiSadi=@p1),(select PID from Tablo_Personel WHERE P_AdiSadi=@p2),(select PID from Tablo_Personel WHERE P_AdiSadi=@p3),(select PID from Tablo_Personel WHERE P_AdiSadi=@p4),(select PID from Tablo_Personel WHERE P_AdiSadi=@p5))", Con);
                    cmd5.Parameters.AddWithValue("@p1", p1);
                    cmd5.Parameters.AddWithValue("@p2", p2);
                    cmd5.Parameters.AddWithValue("@p3", p3);
                    cmd5.Parameters.AddWithValue("@p4", p4);
                    cmd5.Parameters.AddWithValue("@p5", p5);
                    cmd5.ExecuteNonQuery();
                    cmd5.Dispose();
                }
                else if (cb1.SelectedIndex != 0 && cb2.SelectedIndex != 0 && cb3.SelectedIndex != 0 && cb4.SelectedIndex != 0)
                {
                    SqlCommand cmd5 = new SqlCommand("INSERT INTO Tablo_Takim (PID1,PID2,PID3,PID4) VALUES ((select PID from Tablo_Personel WHERE P_AdiSadi=@p1),(select PID from Tablo_Personel WHERE P_AdiSadi=@p2),(select PID from Tablo_Personel WHERE P_AdiSadi=@p3),(select PID from Tablo_Personel WHERE P_AdiSadi=@p4))", Con);
                    cmd5.Parameters.AddWithValue("@p1", p1);
                    cmd5.Parameters.AddWithValue("@p2", p2);
                    cmd5.Parameters.AddWithValue("@p3", p3);
                    cmd5.Parameters.AddWithValue("@p4", p4);
                    cmd5.ExecuteNonQuery();
                    cmd5.Dispose();
                }
                else if (cb1.SelectedIndex != 0 && cb2.SelectedIndex != 0 && cb3.SelectedIndex != 0)
                {
                    SqlCommand cmd5 = new SqlCommand("INSERT INTO Tablo_Takim (PID1,PID2,PID3) VALUES ((select PID from Tablo_Personel WHERE P_AdiSadi=@p1),(select PID from Tablo_Personel WHERE P_AdiSadi=@p2),(select PID from Tablo_Personel WHERE P_AdiSadi=@p3))", Con);
                    cmd5.Parameters.AddWithValue("@p1", p1);
                    cmd5.Parameters.AddWithValue("@p2", p2);
                    cmd5.Parameters.AddWithValue("@p3", p3);
                    cmd5.ExecuteNonQuery();
                    cmd5.Dispose();
                }
                else if (cb1.SelectedIndex != 0 && cb2.SelectedIndex != 0)
                {
                    SqlCommand cmd5 = new SqlCommand("INSERT INTO Tablo_Takim (PID1,PID2) VALUES ((select PID from Tablo_Personel WHERE P_AdiSadi=@p1),(select PID from Tablo_Personel WHERE P_AdiSadi=@p2))", Con);
                    cmd5.Parameters.AddWithValue("@p1", p1);
                    cmd5.Parameters.AddWithValue("@p2", p2);
                    cmd5.ExecuteNonQuery();
                    cmd5.Dispose();
                }
                else if (cb1.SelectedIndex != 0)
                {
                    SqlCommand cmd5 = new SqlCommand("INSERT INTO Tablo_Takim (PID1) VALUES ((select PID from Tablo_Personel WHERE P_AdiSadi=@p1))", Con);
                    cmd5.Parameters.AddWithValue("@p1", p1);
                    cmd5.ExecuteNonQuery();
                    cmd5.Dispose();
                }
                else
                {
                    MessageBox.Show("Lütfen Seçimleri Gözden Geçirin", "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // Skipped when an exception jumps to the catch, so Con can be left open after a
                // failure.
                Con.Close();

                GC.Collect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }


        /// <summary>
        /// Builds a DataSet with two tables: Olcum holds the active measurements, and Tur holds
        /// each active measurement's type name. The tables are linked by a nested relation on
        /// OlcumID so bound controls can show types under their measurement. Any error is rethrown
        /// as a plain Exception that carries only the original message.
        /// </summary>
        public DataSet OlcumleriGetir()
        {
            try
            {
                if (Con.State != ConnectionState.Open)
                {
                    Con.Open();
                }
                // Because the filter fixes OlcumDurumu to 1, the first sort key is the same for
                // every row and the rows come out by OlcumTarihi, newest first.
                SqlDataAdapter adp1 = new SqlDataAdapter("SELECT OlcumID,OlcumYeri,OlcumTarihi FROM Tablo_Olcum WHERE OlcumDurumu=1 ORDER BY OlcumDurumu,OlcumTarihi DESC", Con);
                SqlDataAdapter adp2 = new SqlDataAdapter("SELECT OlcumID,OlcumTarihi,TurAdi FROM Tablo_Tur,Tablo_Olcum WHERE Tablo_Olcum.OlcumTuru=Tablo_Tur.TurID AND OlcumDurumu=1", Con);
                DataSet ds = new DataSet();
                adp1.Fill(ds, "Olcum");
                adp2.Fill(ds, "Tur");
                // Passing true adds a unique constraint on Olcum.OlcumID and a foreign key from
                // Tur.OlcumID. Adding the relation throws if the data breaks either constraint,
                // but both queries filter on OlcumDurumu = 1 and the second joins Tablo_Olcum, so
                // each Tur row has a parent.
                DataRelation relation = new DataRelation("DataRelationShip", ds.Tables[0].Columns["OlcumID"], ds.Tables[1].Columns["OlcumID"], true);
                relation.Nested = true;
                ds.Relations.Add(relation);
                return ds;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Adds the place name of each active measurement to both boxes in the same order, and
        /// leaves Con open afterwards.
        /// </summary>
        public void OlcumleriGetir(ComboBox cb1, ComboBox cb2)
        {
            if (Con.State != ConnectionState.Open)
            {
                // The connection string is assigned only when Con is not open, because
                // SqlConnection refuses a new string while it is open.
                Con.ConnectionString = connectionstring;
                Con.Open();
            }
            using (SqlCommand cmd = new SqlCommand("SELECT OlcumYeri FROM Tablo_Olcum WHERE OlcumDurumu=1", Con))
            {
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        cb1.Items.Add(dr["OlcumYeri"].ToString());
                        cb2.Items.Add(dr["OlcumYeri"].ToString());
                    }
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// Loads one measurement, joined with its type name, into four text boxes. Dates are shown
        /// through DateTime.ToString in the current culture. With no matching row the boxes keep
        /// their previous text.
        /// </summary>
        public void OlcumBilgileriGetir(string id, TextBox tb1, TextBox tb2, TextBox tb3, TextBox tb4)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.ConnectionString = connectionstring;
                Con.Open();
            }
            // The inner join on the type means a measurement whose OlcumTuru has no row in
            // Tablo_Tur returns nothing and fills no box.
            SqlCommand cmd = new SqlCommand("SELECT OlcumYeri,TurAdi as TA,OlcumTarihi,OlcumBitisTarihi FROM Tablo_Olcum,Tablo_Tur WHERE OlcumID=@id AND Tablo_Olcum.OlcumTuru=Tablo_Tur.TurID", Con);
            cmd.Parameters.AddWithValue("@id", id);
            SqlDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                tb1.Text = dr["OlcumYeri"].ToString();
                tb2.Text = dr["TA"].ToString();
                tb3.Text = dr["OlcumTarihi"].ToString();
                tb4.Text = dr["OlcumBitisTarihi"].ToString();
            }
            dr.Close();
            cmd.Dispose();
            Con.Close();
            GC.Collect();
        }
        /// <summary>
        /// Fills the edit form in three stages: the measurement's own columns, then the five member
        /// PIDs of its team, then one name lookup per PID. The results go into the five member
        /// combo boxes.
        /// </summary>
        public void OlcumBilgileriGetir(string id, TextBox firmaadi, ComboBox tur, DatePicker tarih, DatePicker bitis, TextBox refno, ComboBox p1, ComboBox p2, ComboBox p3, ComboBox p4, ComboBox p5)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.ConnectionString = connectionstring;
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT OlcumYeri,OlcumTuru,OlcumTarihi,OlcumBitisTarihi,RefNo FROM Tablo_Olcum WHERE OlcumID=@id", Con);
            cmd.Parameters.AddWithValue("@id", id);

            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {

                firmaadi.Text = dr["OlcumYeri"].ToString();
                // Turns the stored type ID into a list position. For example, TurID 3 selects
                // index 2, which assumes the combo was filled in TurID order starting at 1. The
                // cast requires the column to come back as an int.
                tur.SelectedIndex = (int)dr["OlcumTuru"] - 1;
                tarih.Text = dr["OlcumTarihi"].ToString();
                bitis.Text = dr["OlcumBitisTarihi"].ToString();
                refno.Text = dr["RefNo"].ToString();

            }
            dr.Close();
            cmd.Dispose();

            cmd = new SqlCommand("SELECT PID1,PID2,PID3,PID4,PID5 FROM Tablo_Takim,Tablo_Olcum WHERE Tablo_Olcum.OlcumID=@id AND Tablo_Takim.TID=Tablo_Olcum.TID", Con);
            cmd.Parameters.AddWithValue("@id", id);
            dr = cmd.ExecuteReader();
            // Holds the five team slots in order PID1 to PID5. A NULL column is stored here as
            // DBNull.
            object[] idarray = new object[5];
            while (dr.Read())
            {
                idarray[0] = dr["PID1"];
                idarray[1] = dr["PID2"];
                idarray[2] = dr["PID3"];
                idarray[3] = dr["PID4"];
                idarray[4] = dr["PID5"];
            }
            dr.Close();
            cmd.Dispose();
            string[] names = new string[5];
            // Each slot is looked up separately. A DBNull PID matches no row, so names[i] stays
            // null and becomes YOK. For example, a team with only PID1 to PID3 set yields three
            // names followed by YOK, YOK.
            for (int i = 0; i < 5; i++)
            {
                cmd = new SqlCommand("SELECT P_AdiSadi FROM Tablo_Personel WHERE PID=@id", Con);
                cmd.Parameters.AddWithValue("@id", idarray[i]);
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    names[i] = dr[0].ToString();
                }
                if (names[i] == null)
                    names[i] = "YOK";
                dr.Close();
            }

            // Setting SelectedValue selects the item equal to the name. A YOK slot shows as
            // selected only if the combo contains a YOK entry.
            p1.SelectedValue = names[0];
            p2.SelectedValue = names[1];
            p3.SelectedValue = names[2];
            p4.SelectedValue = names[3];
            p5.SelectedValue = names[4];
            cmd.Dispose();
            Con.Close();
        }

        /// <summary>
        /// Updates the measurement row and then the team row linked to it by TID. Member boxes left
        /// without a selection are detected first so that neither update runs with a missing
        /// member.
        /// </summary>
        public void OlcumGuncelle(string id, TextBox firmaadi, ComboBox tur, string tarih, string bitistarih, TextBox refno, ComboBox p1, ComboBox p2, ComboBox p3, ComboBox p4, ComboBox p5)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            object[] p = new object[5];

            try
            {
                // A box with no selection has a null SelectedValue, so ToString throws. The catch
                // turns that into a warning and returns before any database change.
                p[0] = p1.SelectedValue.ToString();
                p[1] = p2.SelectedValue.ToString();
                p[2] = p3.SelectedValue.ToString();
                p[3] = p4.SelectedValue.ToString();
                p[4] = p5.SelectedValue.ToString();
                for (int i = 0; i < 5; i++)
                {
                    if (p[i] == "YOK")
                        p[i] = null;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Lütfen Boş Personel Alanlarını Yok Olarak Seçiniz.", "Uyarı", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            {
                // The type is stored by resolving the selected type name to its TurID in a
                // subquery. The date strings are passed as they are, and the server converts them.
                using (SqlCommand cmd = new SqlCommand("UPDATE Tablo_Olcum SET OlcumYeri=@yer,OlcumTuru=(select TurID from Tablo_Tur WHERE TurAdi=@tur),OlcumTarihi=@tarih,OlcumBitisTarihi=@bitis,RefNo=@ref WHERE OlcumID=@id", Con))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.Parameters.AddWithValue("@yer", firmaadi.Text);
                    cmd.Parameters.AddWithValue("@tur", tur.SelectedValue);
                    cmd.Parameters.AddWithValue("@tarih", tarih);
                    cmd.Parameters.AddWithValue("@bitis", bitistarih);
                    cmd.Parameters.AddWithValue("@ref", refno.Text);
                    cmd.ExecuteNonQuery();
                }
                // The outer WHERE limits the update to the single team whose TID the measurement
                // references. Each member slot is re-resolved from its display name.
                using (SqlCommand cmd = new SqlCommand("UPDATE Tablo_Takim SET PID1=(SELECT PID FROM Tablo_Personel Where P_AdiSadi=@p1),PID2=(SELECT PID FROM Tablo_Personel Where P_AdiSadi=@p2),PID3=(SELECT PID FROM Tablo_Personel Where P_AdiSadi=@p3),PID4=(SELECT PID FROM Tablo_Personel Where P_AdiSadi=@p4),PID5=(SELECT PID FROM Tablo_Personel Where P_AdiSadi=@p5) WHERE TID IN (SELECT Tablo_Olcum.TID FROM Tablo_Olcum,Tablo_Takim WHERE OlcumID=@id AND Tablo_Olcum.TID=Tablo_Takim.TID)", Con))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.Parameters.AddWithValue("@p1", p[0]);
                    cmd.Parameters.AddWithValue("@p2", p[1]);
                    cmd.Parameters.AddWithValue("@p3", p[2]);
                    cmd.Parameters.AddWithValue("@p4", p[3]);
                    cmd.Parameters.AddWithValue("@p5", p[4]);
                    cmd.ExecuteNonQuery();
                }
            }
            Con.Close();
        }
        #endregion
        #region [ SETTINGS SPACE ]


        /// <summary>
        /// Adds a device only when no existing device has the same serial number or the same
        /// barcode. For example, a new device with a fresh serial but an existing barcode counts 1,
        /// and the duplicate message is shown instead.
        /// </summary>
        public void CihazEkle(TextBox adi, TextBox seri, TextBox barkod, ComboBox tur, ComboBox kullanim, byte durum, string tarih1, string tarih2)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            try
            {
                byte control = 0;
                SqlCommand cmd1 = new SqlCommand("SELECT COUNT(*) as Sonuc FROM Tablo_Cihaz WHERE CihazSeriNo=@serikontrol OR CihazBarkod=@barkodkontrol", Con);
                cmd1.Parameters.AddWithValue("@serikontrol", seri.Text);
                cmd1.Parameters.AddWithValue("@barkodkontrol", barkod.Text);
                SqlDataReader dr = cmd1.ExecuteReader();
                while (dr.Read())
                {
                    // COUNT is narrowed to a byte. More than 255 matches would throw
                    // OverflowException, which the catch below reports.
                    control = Convert.ToByte(dr["Sonuc"]);
                }
                if (control == 0)
                {
                    // The count reader must be closed before the insert runs on the same Con,
                    // because the connection string does not enable multiple active result sets.
                    dr.Close();
                    // The type and the device kind are stored as IDs resolved from the selected
                    // names by subqueries. A name with no match stores NULL in that column.
                    SqlCommand cmd2 = new SqlCommand("INSERT INTO Tablo_Cihaz (CihazAdi,CihazSeriNo,CihazBarkod,KullanimTuru,KullanimDurumu,KalibrasyonTarihi,PlanlamaTarihi,Parametre) VALUES (@adi,@seri,@barkod,(SELECT TurID FROM Tablo_Tur WHERE TurAdi=@tur),@durum,@kt,@pt,(SELECT CihazTurID FROM Tablo_CihazTurleri WHERE CihazTurAdi=@kullanim))", Con);
                    cmd2.Parameters.AddWithValue("@adi", adi.Text);
                    cmd2.Parameters.AddWithValue("@seri", seri.Text);
                    cmd2.Parameters.AddWithValue("@barkod", barkod.Text);
                    // A missing type or kind selection throws here, and the catch shows it as a
                    // server problem.
                    cmd2.Parameters.AddWithValue("@tur", tur.SelectedValue.ToString());
                    cmd2.Parameters.AddWithValue("@durum", durum);
                    cmd2.Parameters.AddWithValue("@kt", tarih1);
                    cmd2.Parameters.AddWithValue("@pt", tarih2);
                    cmd2.Parameters.AddWithValue("@kullanim", kullanim.SelectedValue.ToString());
                    cmd2.ExecuteNonQuery();
                    cmd2.Dispose();
                    cmd1.Dispose();

                    Con.Close();
                    dr.Close();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                else
                {
                    dr.Close();
                    MessageBox.Show("Aynı seri numaralı veya aynı barkodlu cihaz olamaz.", "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sunucuda sorun." + ex.ToString(), "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Loads the device whose serial is typed in seri into the form and returns its CihazID, or
        /// 0 when no device matches. Con is left open afterwards.
        /// </summary>
        public int CihazGetir(TextBox adi, TextBox seri, TextBox barkod, ComboBox tur, ComboBox kullanim, RadioButton rb1, RadioButton rb2, DatePicker dp1, DatePicker dp2)
        {
            int id = 0;
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT * FROM Tablo_Cihaz WHERE CihazSeriNo=@no", Con);
            cmd.Parameters.AddWithValue("@no", seri.Text);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                adi.Text = dr["CihazAdi"].ToString();
                seri.Text = dr["CihazSeriNo"].ToString();
                barkod.Text = dr["CihazBarkod"].ToString();
                // Uses the same convention of list position equal to ID minus 1 as the measurement
                // form. For example, KullanimTuru 2 selects index 1.
                tur.SelectedIndex = Convert.ToInt16(dr["KullanimTuru"]) - 1;
                // A usage status of 1 checks rb1. Any other value checks rb2.
                if (Convert.ToByte(dr["KullanimDurumu"]) == 1)
                {
                    rb1.IsChecked = true;
                }
                else
                    rb2.IsChecked = true;
                dp1.Text = dr["KalibrasyonTarihi"].ToString();
                dp2.Text = dr["PlanlamaTarihi"].ToString();
                id = Convert.ToInt32(dr["CihazID"]);
            }
            dr.Close();
            // A second query finds the device kind's name through the Parametre column. The kind
            // box is selected by that name, so its items must be the kind names added by
            // ParametreDoldur.
            cmd = new SqlCommand("SELECT CihazTurAdi FROM Tablo_CihazTurleri,Tablo_Cihaz WHERE CihazSeriNo=@seri AND Tablo_Cihaz.Parametre=CihazTurID", Con);
            cmd.Parameters.AddWithValue("@seri", seri.Text);
            dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                kullanim.SelectedValue = dr["CihazTurAdi"].ToString();
            }
            dr.Close();
            return id;
        }

        /// <summary>
        /// Rewrites the device's name, serial, barcode, type, status and two dates by CihazID. The
        /// device kind (Parametre) is not changed here.
        /// </summary>
        public void CihazGuncelle(int id, TextBox adi, TextBox seri, TextBox barkod, ComboBox tur, byte durum, DatePicker tarih1, DatePicker tarih2)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            try
            {
                SqlCommand cmd = new SqlCommand("UPDATE Tablo_Cihaz SET CihazAdi=@adi,CihazSeriNo=@seri,CihazBarkod=@barkod,KullanimTuru=(SELECT TurID FROM Tablo_Tur WHERE TurAdi=@tur),KullanimDurumu=@durum,KalibrasyonTarihi=@kt,PlanlamaTarihi=@pt WHERE CihazID=@id", Con);
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@adi", adi.Text);
                cmd.Parameters.AddWithValue("@seri", seri.Text);
                cmd.Parameters.AddWithValue("@barkod", barkod.Text);
                cmd.Parameters.AddWithValue("@tur", tur.SelectedValue.ToString());
                cmd.Parameters.AddWithValue("@durum", durum);
                // SelectedDate.Value throws InvalidOperationException when no date is picked, and
                // the catch shows it. The date is sent as culture-formatted short date text.
                cmd.Parameters.AddWithValue("@kt", tarih1.SelectedDate.Value.ToShortDateString());
                cmd.Parameters.AddWithValue("@pt", tarih2.SelectedDate.Value.ToShortDateString());
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                Con.Close();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Güncelleme Hatası...: " + ex.ToString(), "Hata", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
        #region [ A/PERSONELS SPACE ]
        /// <summary>
        /// Loads the login name, password and mail of the person with this PID. With no matching
        /// row the boxes keep their text.
        /// </summary>
        public void KisiGetir(int id, TextBox tb1, TextBox tb2, TextBox tb3)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT * FROM Tablo_Personel WHERE PID=@id", Con);
            cmd.Parameters.AddWithValue("@id", id);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                tb1.Text = dr["P_KAdi"].ToString();
                tb2.Text = dr["P_Sifre"].ToString();
                tb3.Text = dr["P_Mail"].ToString();
            }
            dr.Close();
            cmd.Dispose();
            Con.Close();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Overwrites the login name, password and mail of the given PID with the box contents. An
        /// unknown PID updates no row and raises no error.
        /// </summary>
        public void KisiGuncelle(int id, TextBox tb1, TextBox tb2, TextBox tb3)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("UPDATE Tablo_Personel SET P_KAdi=@kadi,P_Sifre=@sifre,P_Mail=@mail WHERE PID=@id", Con);
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@kadi", tb1.Text);
            cmd.Parameters.AddWithValue("@sifre", tb2.Text);
            cmd.Parameters.AddWithValue("@mail", tb3.Text);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            Con.Close();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion
        #region [ EMPLOYEE SPACE ]

        /// <summary>
        /// Appends every device kind name to the box. Con is closed afterwards.
        /// </summary>
        public void ParametreDoldur(ComboBox tb)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT CihazTurAdi FROM Tablo_CihazTurleri", Con);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                tb.Items.Add(dr["CihazTurAdi"].ToString());
            }
            Con.Close();
        }

        /// <summary>
        /// Same query as the box overload, returned as a list so callers can bind or filter it
        /// themselves.
        /// </summary>
        public List<string> ParametreDoldur()
        {
            List<string> parametre = new List<string>();
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT CihazTurAdi FROM Tablo_CihazTurleri", Con);
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                parametre.Add(dr["CihazTurAdi"].ToString());
            }
            Con.Close();
            return parametre;
        }

        #region [ DEVICE SPACE ]

        /// <summary>
        /// Returns the pickup date of each distinct assignment triple. GetDate2 runs the same query
        /// and returns the drop dates. The sort covers all three selected columns, so both lists
        /// line up row by row, and UygunCihazGetir pairs them by index.
        /// </summary>
        public List<string> GetDate()
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            List<string> tarihler = new List<string>();

            try
            {
                using (SqlCommand cmd = new SqlCommand("select DISTINCT OlcumID,AlinacakTarih,BirakilacakTarih from Tablo_Atanan order by AlinacakTarih DESC,OlcumID,BirakilacakTarih", Con))
                {
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            tarihler.Add(dr["AlinacakTarih"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown, and the dates read before the error are still returned.
                MessageBox.Show(ex.Message.ToString());
            }
            return tarihler;
        }

        /// <summary>
        /// Companion to GetDate. Entry i here is the drop date belonging to entry i there.
        /// </summary>
        public List<string> GetDate2()
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            List<string> tarihler2 = new List<string>();

            try
            {
                using (SqlCommand cmd = new SqlCommand("select DISTINCT OlcumID,AlinacakTarih,BirakilacakTarih from Tablo_Atanan order by AlinacakTarih DESC,OlcumID,BirakilacakTarih", Con))
                {
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            tarihler2.Add(dr["BirakilacakTarih"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            return tarihler2;
        }

        /// <summary>
        /// Lists the active devices of the chosen kind (KullanimDurumu = 1) as serial - name
        /// entries. When no assignments exist at all, every active device of that kind is listed.
        /// Any exception ends the method silently, leaving the box as filled so far.
        /// </summary>
        public void UygunCihazGetir(ListBox lb, AutoCompleteBox cb, TextBox tb, int olcumid)
        {
            int turid = 0;
            var tarihler = GetDate();
            var tarihler2 = GetDate2();
            if (Con.State != ConnectionState.Open)
                Con.Open();
            try
            {
                SqlCommand parametreid = new SqlCommand("SELECT CihazTurID FROM Tablo_CihazTurleri WHERE CihazTurAdi=@turadi", Con);
                parametreid.Parameters.AddWithValue("@turadi", cb.SelectedItem);
                SqlDataReader dr = parametreid.ExecuteReader();
                while (dr.Read())
                {
                    // With no matching kind name, turid stays 0, and the device queries below look
                    // for Parametre 0.
                    turid = Convert.ToInt16(dr["CihazTurID"]);
                }

                dr.Close();
                parametreid.Dispose();

                if (tarihler.Count != 0)
                {
                    for (int i = 0; i < tarihler.Count; i++)
                    {
                        // Each date is parsed with the current culture and re-sent as yyyy-MM-dd
                        // text.
                        string tarih = Convert.ToDateTime(tarihler[i]).ToString("yyyy-MM-dd");
                        string tarih2 = Convert.ToDateTime(tarihler2[i]).ToString("yyyy-MM-dd");
                        // For one date pair, the inner subquery excludes every device in
                        // Tablo_Atanan that is absent from Tablo_Alinan. It does this only when
                        // the pair's start is on or before the measurement's start and the pair's
                        // end is on or after the measurement's end.
                        parametreid = new SqlCommand("SELECT CihazAdi,CihazSeriNo FROM Tablo_Cihaz WHERE Parametre=@pid AND CihazID NOT IN(SELECT CihazID FROM Tablo_Atanan WHERE @tarih <= (Select OlcumTarihi from Tablo_Olcum WHERE OlcumID=@oid) AND @tarih2>=(Select OlcumBitisTarihi from Tablo_Olcum WHERE OlcumID=@oid)AND CihazID NOT IN(select CihazID from Tablo_Alinan)) AND KullanimDurumu=1", Con);
                        parametreid.Parameters.AddWithValue("@pid", turid);
                        parametreid.Parameters.AddWithValue("@oid", olcumid);
                        parametreid.Parameters.AddWithValue("@tarih", tarih);
                        parametreid.Parameters.AddWithValue("@tarih2", tarih2);
                        dr = parametreid.ExecuteReader();
                        while (dr.Read())
                        {

                            string cihaz = dr["CihazSeriNo"] + " - " + dr["CihazAdi"].ToString();
                            // Several date pairs can return the same device, so an entry is added
                            // only if the identical serial - name text isn't listed yet.
                            if (!lb.Items.Contains(cihaz))
                                lb.Items.Add(cihaz);



                        }
                        dr.Close();
                        parametreid.Dispose();
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    Con.Close();
                }
                else
                {
                    // No assignments exist, so nothing is excluded and every active device of this
                    // kind is offered.
                    parametreid = new SqlCommand("SELECT CihazAdi,CihazSeriNo FROM Tablo_Cihaz WHERE Parametre=@pid AND KullanimDurumu=1", Con);
                    parametreid.Parameters.AddWithValue("@pid", turid);
                    dr = parametreid.ExecuteReader();
                    while (dr.Read())
                    {

                        lb.Items.Add(dr["CihazSeriNo"] + " - " + dr["CihazAdi"].ToString());

                    }
                    dr.Close();
                    parametreid.Dispose();
                    Con.Close();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Records that the device with this serial is assigned to the measurement for the given
        /// period. CihazDurumu starts at 1, and the TID is copied from the measurement row.
        /// </summary>
        public void CihazAta(int cihazseri, int olcumid, string bastarih, string bittarih)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            try
            {
                using (SqlCommand cmd = new SqlCommand("INSERT INTO Tablo_Atanan (CihazID,TID,OlcumID,AlinacakTarih,BirakilacakTarih,CihazDurumu) VALUES((SELECT CihazID FROM Tablo_Cihaz WHERE CihazSeriNo=@cid),(SELECT TID FROM Tablo_Olcum WHERE OlcumID=@oid),@oid,@tarih,@tarih2,1)", Con))
                {
                    cmd.Parameters.AddWithValue("@cid", cihazseri);
                    cmd.Parameters.AddWithValue("@oid", olcumid);
                    // Both dates are parsed in the current culture. A parse failure is caught
                    // below and nothing is inserted.
                    cmd.Parameters.AddWithValue("@tarih", DateTime.Parse(bastarih));
                    cmd.Parameters.AddWithValue("@tarih2", DateTime.Parse(bittarih));
                    cmd.ExecuteNonQuery();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            Con.Close();
        }
        /// <summary>
        /// Removes the assignment of the device with this serial from the measurement. Errors
        /// propagate to the caller, and Con is left open.
        /// </summary>
        public void CihazSil(string cihazkod, string olcumid)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("DELETE FROM Tablo_Atanan WHERE OlcumID=@olcumid AND CihazID=(SELECT CihazID FROM Tablo_Cihaz WHERE CihazSeriNo=@kod)", Con))
            {
                cmd.Parameters.AddWithValue("@olcumid", olcumid);
                cmd.Parameters.AddWithValue("@kod", cihazkod);
                cmd.ExecuteNonQuery();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        /// <summary>
        /// Same two-table nested DataSet as OlcumleriGetir, limited to active measurements whose
        /// team has the PID in any of the five slots. For example, PID 7 sitting in PID3 of team 4
        /// includes every active measurement with TID 4.
        /// </summary>
        public DataSet KisiOlcumGetir(int id)
        {
            try
            {
                if (Con.State != ConnectionState.Open)
                {
                    Con.Open();
                }
                SqlDataAdapter adp1 = new SqlDataAdapter("SELECT OlcumID,OlcumYeri,OlcumTarihi FROM Tablo_Olcum WHERE OlcumDurumu = 1 AND Tablo_Olcum.TID IN (SELECT TID FROM Tablo_Takim WHERE PID1=@id OR PID2=@id OR PID3=@id OR PID4=@id OR PID5=@id)", Con);
                adp1.SelectCommand.Parameters.AddWithValue("@id", id);
                SqlDataAdapter adp2 = new SqlDataAdapter("SELECT OlcumID,TurAdi,OlcumTarihi FROM Tablo_Tur,Tablo_Olcum WHERE Tablo_Olcum.OlcumDurumu = 1 AND Tablo_Olcum.OlcumTuru=Tablo_Tur.TurID AND Tablo_Olcum.TID IN (SELECT TID FROM Tablo_Takim WHERE PID1=@id OR PID2=@id OR PID3=@id OR PID4=@id OR PID5=@id)", Con);
                adp2.SelectCommand.Parameters.AddWithValue("@id", id);
                DataSet ds = new DataSet();
                adp1.Fill(ds, "Olcum");
                adp2.Fill(ds, "Tur");
                DataRelation relation = new DataRelation("DataRelationShip", ds.Tables[0].Columns["OlcumID"], ds.Tables[1].Columns["OlcumID"], true);
                relation.Nested = true;

                ds.Relations.Add(relation);
                return ds;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Returns the PID for a display name, or 0 when none matches. When names repeat, the last
        /// row read wins. The cast requires PID to be an int column.
        /// </summary>
        public int KisiID(string name)
        {
            int id = 0;
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("SELECT PID FROM Tablo_Personel WHERE P_AdiSadi=@isim", Con))
            {
                cmd.Parameters.AddWithValue("@isim", name);
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                        id = (int)dr["PID"];
                    return id;
                }
            }
        }
        /// <summary>
        /// Lists the devices whose assignment to this measurement is still open (CihazDurumu = 1).
        /// CihazAl sets that flag to 0, so picked-up devices drop out of this list.
        /// </summary>
        public List<string> AtananCihazGetir(int olcumid)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            List<string> kodlar = new List<string>();
            using (SqlCommand cmd = new SqlCommand("SELECT CihazSeriNo,CihazAdi FROM Tablo_Cihaz WHERE CihazID IN (SELECT CihazID FROM Tablo_Atanan WHERE OlcumID=@id AND CihazDurumu=1)", Con))
            {
                cmd.Parameters.AddWithValue("@id", olcumid);

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        kodlar.Add(dr["CihazSeriNo"] + " - " + dr["CihazAdi"]);
                    }
                    return kodlar;
                }
            }
        }

        /// <summary>
        /// Returns the ID of the first measurement with this place name, or 0 if none exists.
        /// Without ORDER BY, which row is first among duplicates is up to the server, and inactive
        /// measurements are included.
        /// </summary>
        public int OlcumIDGetir(string OlcumAdi)
        {
            int id = 0;
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd1 = new SqlCommand("SELECT OlcumID FROM Tablo_Olcum WHERE OlcumYeri=@OlcumAdi", Con))
            {
                cmd1.Parameters.AddWithValue("@OlcumAdi", OlcumAdi);
                using (SqlDataReader dr = cmd1.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        id = Convert.ToInt32(dr["OlcumID"]);
                        break;
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Lists the devices currently held (Durum = 1) for this measurement whose pickup row
        /// belongs to a team that includes the person. CihazBirak sets Durum to 0 and removes them
        /// from this list.
        /// </summary>
        public List<string> AlinanCihazGetir(int kisiid, int olcumid)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            List<string> kodlar = new List<string>();
            using (SqlCommand cmd = new SqlCommand("SELECT CihazSeriNo,CihazAdi FROM Tablo_Cihaz WHERE CihazID IN (SELECT CihazID FROM Tablo_Alinan WHERE OlcumID=@oid AND TID IN(SELECT TID FROM Tablo_Takim WHERE PID1=@id OR PID2=@id OR PID3=@id OR PID4=@id OR PID5=@id ) AND Durum=1 )", Con))
            {
                cmd.Parameters.AddWithValue("@oid", olcumid);
                cmd.Parameters.AddWithValue("@id", kisiid);
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        kodlar.Add(dr["CihazSeriNo"] + " - " + dr["CihazAdi"]);
                    }
                    return kodlar;
                }
            }
        }

        /// <summary>
        /// Looks up the CihazID for the serial taken from the text before the first space of the
        /// list's last item. The cast needs ExecuteScalar to return a non-null int.
        /// </summary>
        public int GetDeviceID(ListBox lb)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            int id;
            using (SqlCommand idbul = new SqlCommand("SELECT CihazID From Tablo_Cihaz WHERE CihazSeriNo=@seri", Con))
            {
                string[] str = null;
                List<string> dahili = new List<string>();
                for (int i = 0; i < lb.Items.Count; i++)
                {
                    str = lb.Items[i].ToString().Split(' ');
                }
                idbul.Parameters.AddWithValue("@seri", str[0]);
                id = (int)idbul.ExecuteScalar();
            }
            return id;
        }

        /// <summary>
        /// Each list item is expected as "serial - name". For example, "1042 - Pump" gives serial
        /// 1042. A device that isn't already held for the measurement gets a pickup row stamped
        /// with the current time, and its assignment is marked as taken. Otherwise a notice is
        /// shown and the device is skipped.
        /// </summary>
        public void CihazAl(ListBox lb, int olcumid, int kisiid)
        {
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            for (int i = 0; i < lb.Items.Count; i++)
            {
                // The serial must parse as an int. Non-numeric text throws FormatException, which
                // is not caught here.
                if (!AtamaKontrol(Convert.ToInt32(lb.Items[i].ToString().Split(' ')[0]), olcumid))
                {
                    using (SqlCommand cmd1 = new SqlCommand("INSERT INTO Tablo_Alinan (CihazID,TID,OlcumID,AlindigiTarihSaat,Durum,AlanPID) VALUES((SELECT CihazID FROM Tablo_Cihaz WHERE CihazSeriNo=@cid),(SELECT TID FROM Tablo_Olcum WHERE OlcumID=@oid),@oid,@tarih,1,@kisiid)", Con))
                    {

                        cmd1.Parameters.AddWithValue("@oid", olcumid);
                        cmd1.Parameters.AddWithValue("@cid", lb.Items[i].ToString().Split(' ')[0]);
                        cmd1.Parameters.AddWithValue("@tarih", DateTime.Now);
                        cmd1.Parameters.AddWithValue("@kisiid", kisiid);
                        cmd1.ExecuteNonQuery();
                    }
                    // Setting CihazDurumu to 0 after the pickup insert is what removes the device
                    // from AtananCihazGetir's list.
                    using (SqlCommand cmd1 = new SqlCommand("UPDATE Tablo_Atanan SET CihazDurumu=0 WHERE CihazID IN(SELECT CihazID FROM Tablo_Cihaz WHERE CihazSeriNo=@cid) AND OlcumID=@oid ", Con))
                    {
                        cmd1.Parameters.AddWithValue("@oid", olcumid);
                        cmd1.Parameters.AddWithValue("@cid", lb.Items[i].ToString().Split(' ')[0]);
                        cmd1.ExecuteNonQuery();
                    }
                }
                else
                    MessageBox.Show("Bu cihaz zaten alınmış durumda. Lütfen cihaz durumunu kontrol edin.", "UYARI", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            Con.Close();
        }

        /// <summary>
        /// Marks the pickup rows of each listed device for this measurement as returned. It sets
        /// Durum to 0 and records the current time and the returning person.
        /// </summary>
        public void CihazBirak(ListBox lb, int kisiid, int olcumid)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            try
            {
                for (int i = 0; i < lb.Items.Count; i++)
                {
                    using (SqlCommand cmd1 = new SqlCommand("UPDATE Tablo_Alinan SET Durum=0,BirakildigiTarihSaat=@date,BirakanPID=@id WHERE OlcumID=@oid AND CihazID IN(SELECT CihazID FROM Tablo_Cihaz WHERE CihazSeriNo=@csn)", Con))
                    {
                        cmd1.Parameters.AddWithValue("@oid", olcumid);
                        cmd1.Parameters.AddWithValue("@csn", lb.Items[i].ToString().Split(' ')[0]);
                        cmd1.Parameters.AddWithValue("@date", DateTime.Now);
                        cmd1.Parameters.AddWithValue("@id", kisiid);
                        cmd1.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            Con.Close();
        }

        /// <summary>
        /// Marks the measurement finished (OlcumDurumu = 0) on its own connection, so Con's state
        /// doesn't matter. Every query that filters on OlcumDurumu = 1 then stops showing it.
        /// </summary>
        public void OlcumBitir(int idcontrol)
        {
            using (SqlConnection inner_conn = new SqlConnection(connectionstring))
            {
                inner_conn.Open();
                using (SqlCommand cmd = new SqlCommand("UPDATE Tablo_Olcum SET OlcumDurumu = 0 WHERE OlcumID=@id", inner_conn))
                {
                    cmd.Parameters.AddWithValue("@id", idcontrol);
                    cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Shows a pickup history panel for the serial typed in tb, one block per pickup row,
        /// newest first. For rows with Durum false, the next entry from a separately queried list
        /// of returns is appended to the block.
        /// </summary>
        public void Cihazİzle(TextBox tb, StackPanel sp)
        {
            // Counts the return entries used so far, so the n-th row with Durum false gets entry n
            // of the return list. For example, rows with Durum 1, 0, 0 give the second row entry 0
            // and the third row entry 1.
            int kontrol = 0;
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("SELECT Tablo_Cihaz.CihazSeriNo,Tablo_Cihaz.CihazAdi,Tablo_Personel.P_AdiSadi as Alan,Tablo_Alinan.AlindigiTarihSaat,Tablo_Olcum.OlcumYeri,Tablo_Alinan.Durum FROM Tablo_Cihaz,Tablo_Alinan,Tablo_Olcum,Tablo_Personel WHERE CihazSeriNo=@seri  AND Tablo_Alinan.AlanPID=Tablo_Personel.PID AND Tablo_Alinan.CihazID=Tablo_Cihaz.CihazID AND Tablo_Alinan.OlcumID=Tablo_Olcum.OlcumID ORDER BY Tablo_Alinan.ID DESC", Con))
            {
                cmd.Parameters.AddWithValue("@seri", tb.Text);
                // CloseConnection makes disposing the reader close Con, so the method ends with
                // Con closed.
                using (SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (dr.Read())
                    {
                        StackPanel sp1 = new StackPanel();
                        sp1.Height = 100.00;
                        sp1.Width = 700.00;
                        sp1.Background = Brushes.Lavender;
                        sp1.HorizontalAlignment = HorizontalAlignment.Left;
                        sp1.Margin = new Thickness(10, 5, 5, 0);
                        Label lblad = new Label();
                        lblad.Content = (dr["CihazSeriNo"].ToString()) + " - " + dr["CihazAdi"].ToString();
                        lblad.FontSize = 25.00;
                        lblad.Height = 50.00;
                        lblad.Width = 680.00;
                        lblad.HorizontalAlignment = HorizontalAlignment.Left;
                        sp1.Children.Add(lblad);
                        Label lblislem = new Label();
                        lblislem.Content = "Alan: " + dr["Alan"].ToString() + " tarafından " + dr["AlindigiTarihSaat"];
                        sp1.Children.Add(lblislem);
                        Label lblolcumhakkinda = new Label();
                        lblolcumhakkinda.Content = "#" + dr["OlcumYeri"].ToString() + " isimli ölçüm için işlem yapıldı.";
                        sp1.Children.Add(lblolcumhakkinda);
                        sp.Children.Add(sp1);

                        if (!Convert.ToBoolean(dr["Durum"]))
                        {
                            // A separate connection is needed because Con is still busy with the
                            // open reader dr.
                            using (SqlConnection conn = new SqlConnection(connectionstring))
                            {
                                conn.Open();
                                // The return list is re-queried for each returned row, with the
                                // same ID-descending order as the outer query so that positions
                                // correspond.
                                SqlCommand cmdd = new SqlCommand("SELECT Tablo_Personel.P_AdiSadi as Birakan,Tablo_Alinan.BirakildigiTarihSaat FROM Tablo_Alinan,Tablo_Cihaz,Tablo_Personel WHERE CihazSeriNo=@seri AND Tablo_Alinan.BirakanPID=Tablo_Personel.PID AND Tablo_Alinan.CihazID=Tablo_Cihaz.CihazID ORDER BY Tablo_Alinan.ID DESC", conn);
                                cmdd.Parameters.AddWithValue("@seri", tb.Text);
                                SqlDataReader abi = cmdd.ExecuteReader();
                                List<string> birakan = new List<string>();
                                List<string> birakanzamani = new List<string>();
                                while (abi.Read())
                                {
                                    birakan.Add(abi["Birakan"].ToString());
                                    birakanzamani.Add(abi["BirakildigiTarihSaat"].ToString());
                                }
                                for (int i = kontrol; i < birakan.Count; i++)
                                {
                                    lblislem.Content += " | Bırakan: " + birakan[i].ToString() + " tarafından " + birakanzamani[i].ToString();
                                    kontrol++;
                                    break;


                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Date form of the history view. It selects pickups whose pickup time falls on the given
        /// day, with the server converting tarih from text, and it uses the same counter scheme for
        /// return entries.
        /// </summary>
        public void Cihazİzle(string tarih, StackPanel sp)
        {
            int kontrol = 0;
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("SELECT Tablo_Cihaz.CihazSeriNo,Tablo_Cihaz.CihazAdi,Tablo_Personel.P_AdiSadi as Alan,Tablo_Alinan.AlindigiTarihSaat,Tablo_Olcum.OlcumYeri,Tablo_Alinan.Durum FROM Tablo_Cihaz,Tablo_Alinan,Tablo_Olcum,Tablo_Personel WHERE convert(date,AlindigiTarihSaat,101)=@tarih  AND Tablo_Alinan.AlanPID=Tablo_Personel.PID AND Tablo_Alinan.CihazID=Tablo_Cihaz.CihazID AND Tablo_Alinan.OlcumID=Tablo_Olcum.OlcumID ORDER BY Tablo_Alinan.ID DESC", Con))
            {
                cmd.Parameters.AddWithValue("@tarih", tarih);
                using (SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (dr.Read())
                    {
                        StackPanel sp1 = new StackPanel();
                        sp1.Height = 100.00;
                        sp1.Width = 700.00;
                        sp1.Background = Brushes.Lavender;
                        sp1.HorizontalAlignment = HorizontalAlignment.Left;
                        sp1.Margin = new Thickness(10, 5, 5, 0);
                        Label lblad = new Label();
                        lblad.Content = (dr["CihazSeriNo"].ToString()) + " - " + dr["CihazAdi"].ToString();
                        lblad.FontSize = 25.00;
                        lblad.Height = 50.00;
                        lblad.Width = 680.00;
                        lblad.HorizontalAlignment = HorizontalAlignment.Left;
                        sp1.Children.Add(lblad);
                        Label lblislem = new Label();
                        lblislem.Content = "Alan: " + dr["Alan"].ToString() + " tarafından " + dr["AlindigiTarihSaat"];
                        sp1.Children.Add(lblislem);
                        Label lblolcumhakkinda = new Label();
                        lblolcumhakkinda.Content = "#" + dr["OlcumYeri"].ToString() + " isimli ölçüm için işlem yapıldı.";
                        sp1.Children.Add(lblolcumhakkinda);
                        sp.Children.Add(sp1);

                        if (!Convert.ToBoolean(dr["Durum"]))
                        {
                            using (SqlConnection conn = new SqlConnection(connectionstring))
                            {
                                conn.Open();
                                // The return list here is filtered by pickup day rather than by
                                // serial, matching the outer query's filter.
                                SqlCommand cmdd = new SqlCommand("SELECT Tablo_Personel.P_AdiSadi as Birakan,Tablo_Alinan.BirakildigiTarihSaat FROM Tablo_Alinan,Tablo_Cihaz,Tablo_Personel,Tablo_Olcum WHERE convert(date,AlindigiTarihSaat,101)=@seri AND Tablo_Alinan.BirakanPID=Tablo_Personel.PID AND Tablo_Alinan.CihazID=Tablo_Cihaz.CihazID AND Tablo_Olcum.OlcumID=Tablo_Alinan.OlcumID ORDER BY Tablo_Alinan.ID DESC", conn);
                                cmdd.Parameters.AddWithValue("@seri", tarih);
                                SqlDataReader abi = cmdd.ExecuteReader();
                                List<string> birakan = new List<string>();
                                List<string> birakanzamani = new List<string>();
                                while (abi.Read())
                                {
                                    birakan.Add(abi["Birakan"].ToString());
                                    birakanzamani.Add(abi["BirakildigiTarihSaat"].ToString());
                                }
                                for (int i = kontrol; i < birakan.Count; i++)
                                {
                                    lblislem.Content += " | Bırakan: " + birakan[i].ToString() + " tarafından " + birakanzamani[i].ToString();
                                    kontrol++;
                                    break;


                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Adds one line per device kind showing its name and how many devices have it. The inner
        /// join leaves out devices whose Parametre matches no kind. Con is left open.
        /// </summary>
        public void TumCihazlar(StackPanel sp)
        {

            sp.HorizontalAlignment = HorizontalAlignment.Left;
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("SELECT Parametre,CihazTurAdi,Count(*) as Toplam FROM Tablo_Cihaz,Tablo_CihazTurleri WHERE Tablo_Cihaz.Parametre=Tablo_CihazTurleri.CihazTurID GROUP BY CihazTurAdi,Parametre", Con))
            {
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            WrapPanel wp1 = new WrapPanel();
                            wp1.Width = 500.00;
                            wp1.Height = 28.00;
                            Label lbl1 = new Label();
                            lbl1.Width = 200.00;
                            lbl1.Content = dr["CihazTurAdi"].ToString();
                            Label lbl2 = new Label();
                            lbl2.Width = 30.00;
                            lbl2.Content = dr["Toplam"].ToString();
                            wp1.Children.Add(lbl1);
                            wp1.Children.Add(lbl2);
                            sp.Children.Add(wp1);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true when the device with this serial has at least one open pickup (Durum = 1)
        /// for the measurement. For example, a count of 2 or 1 gives true, and 0 gives false.
        /// </summary>
        bool AtamaKontrol(int cihazserino, int olcumid)
        {
            bool control = false;
            if (Con.State != ConnectionState.Open)
            {
                Con.Open();
            }
            SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM Tablo_Alinan WHERE CihazID=(SELECT CihazID FROM Tablo_Cihaz WHERE CihazSeriNo=@sn) AND Durum=1 AND OlcumID=@oid", Con);
            cmd.Parameters.AddWithValue("@sn", cihazserino);
            cmd.Parameters.AddWithValue("@oid", olcumid);
            int sonuc = Convert.ToInt16(cmd.ExecuteScalar());
            if (sonuc != 0)
                control = true;
            return control;
        }

        /// <summary>
        /// Finds the measurement by place name and uses only its first row. For each list item, it
        /// inserts an assignment whose period is the measurement's start and end dates.
        /// </summary>
        public void CihazAktar(string olcumadi, ListBox lb_source)
        {
            if (Con.State != ConnectionState.Open)
                Con.Open();
            using (SqlCommand cmd = new SqlCommand("SELECT OlcumID,OlcumTarihi,OlcumBitisTarihi,TID FROM Tablo_Olcum WHERE OlcumYeri=@olcumadi", Con))
            {
                cmd.Parameters.AddWithValue("@olcumadi", olcumadi);
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        cmd.Dispose();
                        for (int i = 0; i < lb_source.Items.Count; i++)
                        {
                            // Each insert uses a new connection, because Con is occupied by the
                            // open reader dr for the whole loop.
                            SqlConnection inner_conn = new SqlConnection();
                            inner_conn.ConnectionString = connectionstring;



                            using (SqlCommand cmd2 = new SqlCommand("INSERT INTO Tablo_Atanan       (CihazID,TID,OlcumID,AlinacakTarih,BirakilacakTarih,CihazDurumu) VALUES((SELECT CihazID FROM Tablo_Cihaz WHERE CihazSeriNo=@cid),(SELECT TID FROM Tablo_Olcum WHERE OlcumID=@oid),@oid,@tarih,@tarih2,1)", inner_conn))
                            {
                                inner_conn.Open();
                                // The serial is the text before the first space of the item and
                                // must parse as an int.
                                cmd2.Parameters.AddWithValue("@cid", int.Parse(lb_source.Items[i].ToString().Split(' ')[0]));
                                cmd2.Parameters.AddWithValue("@oid", Convert.ToInt32(dr["OlcumID"]));
                                cmd2.Parameters.AddWithValue("@tarih", dr["OlcumTarihi"].ToString());
                                cmd2.Parameters.AddWithValue("@tarih2", dr["OlcumBitisTarihi"].ToString());
                                cmd2.ExecuteNonQuery();
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                cmd2.Dispose();
                                inner_conn.Close();
                                inner_conn.Dispose();
                            }

                        }
                        // Stops after the first measurement with this name, so devices are
                        // assigned once even if several measurements share it.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns up to 20 devices ordered by serial, read on a new connection stored in conn222.
        /// Errors are rethrown as a plain Exception with only the message.
        /// </summary>
        public DataTable TumCihazlariGetir()
        {
            try
            {
                conn222 = new SqlConnection(connectionstring);
                if (conn222.State != ConnectionState.Open)
                {
                    conn222.Open();
                }
                SqlDataAdapter adp1 = new SqlDataAdapter("SELECT TOP (20)CihazAdi,CihazSeriNo,KalibrasyonTarihi,PlanlamaTarihi,KullanimDurumu FROM Tablo_Cihaz ORDER BY CihazSeriNo", conn222);
                DataTable dt = new DataTable();
                adp1.Fill(dt);
                conn222.Close();
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds a warning for each device whose calibration date is on or before seven days from
        /// now, including devices already overdue. For example, run at time T, it lists every
        /// device with KalibrasyonTarihi up to T plus 7 days.
        /// </summary>
        public List<string> BildirimleriGoster()
        {
            List<string> bildirimler = new List<string>();
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("Select CihazSeriNo,CihazAdi From Tablo_Cihaz Where KalibrasyonTarihi<=@tarih", conn))
                {
                    // The limit keeps the current time of day, so it is exactly seven days from
                    // the moment of the call.
                    cmd.Parameters.AddWithValue("@tarih", DateTime.Now.AddDays(7));
                    using (SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {

                        while (dr.Read())
                        {
                            bildirimler.Add(dr["CihazSeriNo"] + " Kodlu " + dr["CihazAdi"].ToString() + " adlı cihazın kalibrasyon tarihi yaklaşıyor!");
                        }
                    }
                }
            }
            return bildirimler;
        }
        #endregion
    }
}
