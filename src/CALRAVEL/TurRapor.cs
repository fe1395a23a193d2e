/*
 * Builds a report of patrol runs (Tur) from checkpoint readings, optionally merged with scheduled
 * runs. ListeyiDoldur walks each patrol's readings in date and time order. It opens a run with
 * TuruBaslat, records later readings with TuruGuncelle, and closes the run with TuruTamamla before
 * adding it to the list. Each run keeps its still-unread checkpoints in Noktalar and removes them
 * as they are read, so the counters and the Ayrinti rows stay in step. When scheduling is
 * requested, empty runs are generated from the Program table and either matched to real runs or
 * added as unvisited ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALRAVEL
{
    /// <summary>
    /// One run of a patrol: its timing, its on-time, late and unvisited counts, and a detail table
    /// with one row per checkpoint.
    /// </summary>
    public class Tur
    {
        public int ID { get; set; }
        public int TurID { get; set; }
        public string TurAdi { get; set; }
        public DateTime Tarih { get; set; }
        public DateTime Saat { get; set; }
        public DateTime BaslamaZamani { get; set; }
        public DateTime SonGecerliZamani { get; set; }
        public int Toplam { get; set; }
        public int Vaktinde { get; set; }
        public int Gec { get; set; }
        public int Gidilmemis { get; set; }
        public string Sure { get; set; }
        public DataTable Ayrinti { get; set; }
        /// <summary>
        /// Checkpoints of the patrol not yet read in this run, keyed by CardID; TuruBaslat fills it
        /// and each accepted reading removes its entry.
        /// </summary>
        public Dictionary<int, string> Noktalar { get; set; }
        public DateTime TurTamKapanis { get; set; } //Türün tamamlanması gereken zaman
        public DateTime TurKapanisZamani { get; set; } //Standart zaman planı
        public int Uzunluk { get; set; }
        public int Tolerans { get; set; }
        public bool Planli { get; set; }
        public DateTime? PlanZaman { get; set; }

        public Tur()
        {

        }

        /// <summary>
        /// The five string columns are in the order in which TuruBaslat, TuruGuncelle and
        /// TuruTamamla pass row values.
        /// </summary>
        private DataTable BosAyrinti()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Nokta", typeof(string));
            dt.Columns.Add("Tarih", typeof(string));
            dt.Columns.Add("Saat", typeof(string));
            dt.Columns.Add("Personel", typeof(string));
            dt.Columns.Add("Sonuc", typeof(string));
            return dt;
        }

        public void TakipOlustur()
        {

        }
        /// <summary>
        /// TurID must already be set, because the checkpoint query uses it. For a real start,
        /// NoktaID must be one of those CardIDs or the dictionary indexer throws. With 5
        /// checkpoints this leaves Toplam 5, Vaktinde 1 and Gidilmemis 4. With bosTur, Gidilmemis
        /// is 5 and every checkpoint gets an unvisited detail row.
        /// </summary>
        public void TuruBaslat(int NoktaID, string Personel, bool bosTur = false)
        {
            Noktalar = DataBase.tabloOlustur(Data.ConSTR, "Select CardID, Isim from Nokta where TurID=" + TurID).AsEnumerable().ToDictionary(row => row.Field<int>("CardID"), row => row.Field<string>("Isim"));
            Ayrinti = BosAyrinti();
            Toplam = Noktalar.Count;
            Gec = 0;
            Sure = "0 " + Language.Metinler.Metin.Getir("txt158");

            if (!bosTur)
            {
                Gidilmemis = Noktalar.Count - 1;
                Vaktinde = 1;
                Ayrinti.Rows.Add(Noktalar[NoktaID], Tarih.Date.ToString("dd.MM.yyyy"),
                                                    Saat.ToString("HH:mm:ss"),
                                                    Personel, Language.Metinler.Metin.Getir("txt334"));
                Noktalar.Remove(NoktaID);
            }
            else
            {
                Gidilmemis = Noktalar.Count;
                TuruTamamla();
            }
        }

        /// <summary>
        /// A NoktaID that is absent from Noktalar is ignored, so a repeated read of the same
        /// checkpoint is counted once. SonGecerliZamani moves only on accepted reads, and the Sure
        /// calculation uses it.
        /// </summary>
        public void TuruGuncelle(DateTime saat, DateTime zaman, int NoktaID, string Personel, bool gec = false)
        {
            if (Noktalar.ContainsKey(NoktaID))
            {
                if (gec)
                {
                    Gec++;
                    Gidilmemis--;
                    Ayrinti.Rows.Add(Noktalar[NoktaID], Tarih.Date.ToString("dd.MM.yyyy"),
                                                        saat.ToString("HH:mm:ss"),
                                                    Personel, Language.Metinler.Metin.Getir("txt343"));
                    Noktalar.Remove(NoktaID);
                }
                else
                {
                    Vaktinde++;
                    Gidilmemis--;
                    Ayrinti.Rows.Add(Noktalar[NoktaID], Tarih.Date.ToString("dd.MM.yyyy"),
                                                        saat.ToString("HH:mm:ss"),
                                                        Personel, Language.Metinler.Metin.Getir("txt334"));
                    Noktalar.Remove(NoktaID);
                }
                SonGecerliZamani = zaman;
            }
        }

        /// <summary>
        /// Adds a detail row with empty date, time and person for each checkpoint still in
        /// Noktalar; the dictionary itself is not cleared.
        /// </summary>
        public void TuruTamamla()
        {
            foreach (var n in Noktalar)
            {
                Ayrinti.Rows.Add(n.Value, "", "", "", Language.Metinler.Metin.Getir("txt323"));
            }
        }
    }

    public class TurRapor : List<Tur>
    {
        public TurRapor()
        {
            this.Clear();
        }

        /// <summary>
        /// Maps a DayOfWeek number (0 Sunday through 6 Saturday) to the Program column name that
        /// holds that weekday's flag; any other value gives an empty string.
        /// </summary>
        private string GunGetir(int haftaningunu)
        {
            string date = "";
            switch (haftaningunu)
            {
                case 1:
                    date = "Gun1";
                    break;
                case 2:
                    date = "Gun2";
                    break;
                case 3:
                    date = "Gun3";
                    break;
                case 4:
                    date = "Gun4";
                    break;
                case 5:
                    date = "Gun5";
                    break;
                case 6:
                    date = "Gun6";
                    break;
                case 0:
                    date = "Gun0";
                    break;
                default:
                    break;
            }
            return date;
        }

        /// <summary>
        /// dt must carry TurID, TypeID, Tarih, Saat, NoktaID and PersonelID columns. IlkZaman and
        /// SonZaman give a time-of-day window, turID 0 means every patrol in Data.Turlar, and
        /// planvarmi adds scheduled runs.
        /// </summary>
        public void ListeyiDoldur(DataTable dt, DateTime IlkTarih, DateTime IlkZaman, DateTime SonTarih, DateTime SonZaman, bool planvarmi = false, int turID = 0)
        {
            // The chosen dates are kept because the schedule loop advances IlkTarih itself; they
            // are restored for each patrol.
            DateTime secilenIlkTarih = IlkTarih, secilenSonTarih = SonTarih;
            // A placeholder run, so that a closing row seen before any start still has an object
            // to finish.
            Tur t = new Tur();
            t.TurID = 0;
            var persDict = DataBase.tabloOlustur(Data.ConSTR, "select CardID, Isim from Personel order by Isim").AsEnumerable().ToDictionary(row => row.Field<int>("CardID"), row => row.Field<string>("Isim"));
            string EnSon = "", personelAdi = "";
            bool EkleYeni = false;
            bool Eklenecek;

            DateTime TarihBolum, SaatBolum, TarihSaat;
            int NoktaID;
            var planliTurlar = new List<Tur>();
            DataRow[] turDt = turID == 0 ? Data.Turlar.Select() : Data.Turlar.AsEnumerable().Where(r => r.Field<int>("TurID") == turID).ToArray();
            foreach (DataRow turSatiri in turDt)
            {
                int ilkID = turSatiri["BaslangicID"].ToString().ToInt32();
                int tolerans = turSatiri["Tolerans"].ToString().ToInt32();


                // With a negative BaslangicID, all reading types are taken and TypeID 2 or NoktaID
                // 0 rows break runs. Otherwise only TypeID 1 rows are used, and reading checkpoint
                // ilkID starts a new run.
                bool traktifmi = ilkID < 0;
                string sql2 = "";
                if (!traktifmi)
                    sql2 = " and TypeID=1"; //eğer tur aktif değilse sadece tur okumaları gelsin


                // Sorting by Tarih then Saat is required, because the loop below assumes readings
                // arrive in time order.
                var rows = dt.Select("TurID=" + turSatiri["TurID"].ToString() + sql2, "Tarih asc, Saat asc");

                #region Planlı turlar

                if (planvarmi)
                {
                    // Example: 08:00 to 17:30 gives between #08:00:00# and #17:30:59#, so the last
                    // minute is included in full.
                    string PlanSql = " and (TimeValue(Baslangic) between #" + IlkZaman.ToString("HH:mm:ss") + "#" + " and #" + SonZaman.ToString("HH:mm:59") + "#)";
                    // When the window wraps past midnight (for example 22:00 to 06:00), the
                    // negated form is used with the start moved back one second.
                    if (IlkZaman > SonZaman)
                    {
                        PlanSql = " and not (TimeValue(Baslangic) between #" + IlkZaman.AddSeconds(-1).ToString("HH:mm:ss") + "#" + " and #" + SonZaman.ToString("HH:mm:59") + "#)";
                    }
                    System.Data.DataTable programlar = DataBase.tabloOlustur(Data.ConSTR, "Select * from Program where TurID=" + turSatiri["TurID"].ToString() + PlanSql);
                    IlkTarih = secilenIlkTarih;
                    SonTarih = secilenSonTarih;
                    // For every day in the range, each Program row whose weekday column is true
                    // yields one empty run at that day plus its Baslangic time.
                    for (; IlkTarih.Date <= SonTarih.Date; IlkTarih = IlkTarih.AddDays(1))
                    {
                        foreach (DataRow dr in programlar.Rows)
                        {
                            if (Convert.ToBoolean(dr[GunGetir((int)IlkTarih.Date.DayOfWeek)].ToString()))
                            {
                                Tur x = new Tur
                                {
                                    TurID = turSatiri["TurID"].ToString().ToInt32(),
                                    TurAdi = turSatiri["Isim"].ToString(),
                                    Tarih = IlkTarih.Date,
                                    Saat = dr["Baslangic"].ToString().ToDateTime(),
                                    Planli = true,
                                    PlanZaman = IlkTarih.Date + Convert.ToDateTime(dr["Baslangic"]).TimeOfDay
                                };
                                x.TuruBaslat(0, "", true);
                                planliTurlar.Add(x);
                            }
                        }
                    }
                    // Drops candidates outside the full range, from the first date plus IlkZaman
                    // minus one second to the last date plus SonZaman.
                    planliTurlar.RemoveAll(r => r.PlanZaman > SonTarih.Date + SonZaman.TimeOfDay || r.PlanZaman < ((secilenIlkTarih + IlkZaman.TimeOfDay).AddSeconds(-1)));
                }

                #endregion

                Eklenecek = false;
                for (int satir = 0; satir < rows.Length; satir++)
                {
                    DataRow row = rows[satir];
                    TarihBolum = row["Tarih"].ToString().ToDateTime().Date;
                    SaatBolum = row["Saat"].ToString().ToDateTime();
                    TarihSaat = TarihBolum.Date + SaatBolum.TimeOfDay;
                    NoktaID = row["NoktaID"].ToString().ToInt32();
                    // When the PersonelID is not found, the name falls back to EnSon, which stays
                    // empty here.
                    personelAdi = ((persDict.TryGetValue(row["PersonelID"].ToString().ToInt32(), out personelAdi)) ? personelAdi : EnSon);

                    if (traktifmi)
                    {
                        // A TypeID 2 row after the first closes the current run and flags the next
                        // usable row to start a new one. Further TypeID 2 rows are skipped while
                        // that flag is set.
                        if ((row["TypeID"].ToString().ToInt32()) == 2 && satir != 0)//Yanlış tur kaydı
                        {
                            if (EkleYeni) continue; //ikincisine bakmasın
                            // Example: start 10:00 and last accepted read 10:12:30 give "12.5"
                            // plus the text for txt158. With no accepted reads, SonGecerliZamani
                            // is still MinValue, so the start time is used and the duration is 0.
                            t.Sure = ((t.SonGecerliZamani == DateTime.MinValue ? t.BaslamaZamani : t.SonGecerliZamani) - t.BaslamaZamani).TotalMinutes.ToString("0.#") + " " + Language.Metinler.Metin.Getir("txt158");
                            t.Sure = t.Sure == " " + Language.Metinler.Metin.Getir("txt158") ? "0 " + Language.Metinler.Metin.Getir("txt158") : t.Sure;
                            t.TuruTamamla();
                            // Cleared so that the closed run is not added a second time after the
                            // loop.
                            Eklenecek = false;
                            this.Add(t);
                            EkleYeni = true;
                            continue; //bu satırı atla
                        }
                        // A NoktaID 0 row is not recorded; it only makes the next row start a new
                        // run.
                        if (NoktaID == 0)
                        {
                            EkleYeni = true;
                            continue;
                        }
                    }

                    #region Bugünkü datagrid için satırları ekleme kodu
                    // ID is the run's index in the list at creation. Example: Uzunluk 30 and
                    // Tolerans 10 with a 10:00 start give a planned close at 10:30 and a hard
                    // close at 10:40.
                    if (satir == 0 | EkleYeni)
                    {
                        t = new Tur();
                        t.ID = this.Count;
                        t.TurID = turSatiri["TurID"].ToString().ToInt32();
                        t.TurAdi = turSatiri["Isim"].ToString();
                        t.Tarih = TarihBolum;
                        t.Saat = SaatBolum;
                        t.BaslamaZamani = TarihSaat;
                        t.Uzunluk = turSatiri["Uzunluk"].ToString().ToInt32();
                        t.Tolerans = tolerans;
                        t.TurKapanisZamani = TarihSaat.AddMinutes(t.Uzunluk);
                        t.TurTamKapanis = t.TurKapanisZamani.AddMinutes(t.Tolerans);
                        t.TuruBaslat(NoktaID, personelAdi, false);
                        Eklenecek = true;
                        EkleYeni = false;
                        continue;
                    }

                    // The current run is closed and this reading starts a new one if it comes
                    // after the hard close (for example at 10:41), all checkpoints are already
                    // read, or it is the patrol's start checkpoint.
                    if (t.TurTamKapanis < TarihSaat || t.Noktalar.Count == 0 || (ilkID > 0 && (ilkID == NoktaID)))
                    {
                        t.Sure = ((t.SonGecerliZamani == DateTime.MinValue ? t.BaslamaZamani : t.SonGecerliZamani) - t.BaslamaZamani).TotalMinutes.ToString("#.#") + " " + Language.Metinler.Metin.Getir("txt158");
                        // "#.#" formats zero minutes as an empty string, which leaves only a space
                        // and the text; this line turns that into "0" plus the text.
                        t.Sure = t.Sure == " " + Language.Metinler.Metin.Getir("txt158") ? "0 " + Language.Metinler.Metin.Getir("txt158") : t.Sure;
                        t.TuruTamamla();
                        Eklenecek = false;
                        this.Add(t);
                        t = new Tur();
                        t.ID = this.Count;
                        t.TurID = turSatiri["TurID"].ToString().ToInt32();
                        t.TurAdi = turSatiri["Isim"].ToString();
                        t.Tarih = TarihBolum;
                        t.Saat = SaatBolum;
                        t.BaslamaZamani = TarihSaat;
                        t.Uzunluk = turSatiri["Uzunluk"].ToString().ToInt32();
                        t.Tolerans = tolerans;
                        t.TurKapanisZamani = TarihSaat.AddMinutes(t.Uzunluk);
                        t.TurTamKapanis = t.TurKapanisZamani.AddMinutes(t.Tolerans);
                        t.TuruBaslat(NoktaID, personelAdi, false);
                        Eklenecek = true;
                        continue;

                    }
                    else
                    {
                        // With the example times, reads after 10:30 and up to 10:40 count as late,
                        // and reads up to and including 10:30 count as on time.
                        if (t.TurKapanisZamani < TarihSaat)
                        {
                            // Geç okutulan noktalar
                            t.TuruGuncelle(SaatBolum, TarihSaat, NoktaID, personelAdi, true);
                            continue;
                        }
                        else
                        {
                            // Belirlanen zaman aralığında okutulan noktalar
                            t.TuruGuncelle(SaatBolum, TarihSaat, NoktaID, personelAdi);
                            continue;
                        }
                    }

                    #endregion

                }
                // The last open run of each patrol is added here, because no following row closes
                // it.
                if (Eklenecek)
                {
                    t.Sure = ((t.SonGecerliZamani == DateTime.MinValue ? t.BaslamaZamani : t.SonGecerliZamani) - t.BaslamaZamani).TotalMinutes.ToString("#.#") + " " + Language.Metinler.Metin.Getir("txt158");
                    t.Sure = t.Sure == " " + Language.Metinler.Metin.Getir("txt158") ? "0 " + Language.Metinler.Metin.Getir("txt158") : t.Sure;
                    t.TuruTamamla();
                    this.Add(t);
                }
            }

            #region Planla eşleşen turları göstermek için
            foreach (var item in planliTurlar)
            {
                // A run of the same patrol matches a schedule when it starts within ±tolerance
                // minutes, e.g. tolerance 5 accepts starts from 09:55 to 10:05 for a 10:00 plan;
                // the minute difference is truncated.
                var eslesenTur = this.AsEnumerable().Where(tr => tr.TurID == item.TurID && Enumerable.Range(-tr.Tolerans, tr.Tolerans * 2 + 1).Contains((int)(tr.BaslamaZamani - (item.Tarih + item.Saat.TimeOfDay)).TotalMinutes)).FirstOrDefault();
                // A scheduled run with no matching real run is added as a run with every
                // checkpoint unvisited. A match is marked as planned and takes the scheduled time;
                // only the first match in list order is used.
                if (eslesenTur == null)
                {
                    this.Add(item);
                }
                else
                {
                    eslesenTur.Planli = true;
                    eslesenTur.PlanZaman = item.PlanZaman;
                }
            }
            #endregion

        }

    }

    public class TurPlanZaman
    {
        public int DayOfWeek { get; set; }
        public DateTime Zaman { get; set; }

        public TurPlanZaman()
        {

        }
    }
}
