/*
 * Holds the program's shared state as static fields: Jet connection strings, the settings file,
 * the current record set, lookup tables and the default date range. KayitlariBol is the central
 * path. It registers the readers, classifies each read record by its card through DataBase helpers
 * and writes the rows through ConSTRTemelRapor, which VeriTabaniSec can point at a file in the
 * archive folder. The remaining helpers filter key presses, find or close MDI child forms, check
 * for required files and check a date-time range.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Linq;
using Records;

namespace CALRAVEL
{
    class Data
    {
        #region Globals and Events

        /// <summary>
        /// Every connection string below is built from psd once, when Data is first used. A later
        /// change to psd only reaches the string VeriTabaniSec rebuilds.
        /// </summary>
        public static string psd = "DATABASE_PASSWORD_PLACEHOLDER";

        //Database Extention
        public static string dbuzanti = ".din";
        public static string ConSTR = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\v1200" + dbuzanti + "; Jet OLEDB:Database Password='" + psd + "';";
        public static string ConSTRTemelRapor = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\v1200TR" + dbuzanti + "; Jet OLEDB:Database Password='" + psd + "';";
        public static string ConSTRTemelRaporYol = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\v1200TR" + dbuzanti + "; Jet OLEDB:Database Password='" + psd + "';";
        public static string ConSTRArsiv = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password='" + psd + "'; Data Source=" + Application.StartupPath + "\\His\\";
        public static string ConTempSTR = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\vtmp" + dbuzanti + "; Jet OLEDB:Database Password='" + psd + "';";

        public static iniFiles inifile = new iniFiles(Application.StartupPath + "\\V1200.ini");
        public static string ArchivePath = Application.StartupPath + "\\His\\";
        public static string hangiTablo = "";
        public static byte TypeID = 1;
        public static bool Duzenle = false;
        public static bool admin = false;
        public static int Yetki = 0;
        public static int OlayKartNo = 0;
        public static bool YeniOlayKartimi = false;
        public static string KartIDNo = "";
        public static string sifre = "";
        public static bool TemelRapordanmiGeliyor = false;

        public static RecordList Veriler = new RecordList();

        public static DataTable Noktalar;
        public static DataTable Personeller;
        public static DataTable Olaylar;
        public static DataTable Turlar;

        /// <summary>
        /// The default range covers the last seven days. These initializers run only once, so the
        /// range does not move past midnight.
        /// </summary>
        public static DateTime IlkTar = DateTime.Today.AddDays(-7);
        public static DateTime SonTar = DateTime.Today;
        public static DateTime IlkZam = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
        public static DateTime SonZam = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0);

        #endregion

        public static string VeriTabaniSec(string dosyaadi)
        {
            string hata = "";
            try
            {
                // Repoints ConSTRTemelRapor at the named file under ArchivePath, so later use of
                // it, such as the report rows KayitlariBol writes, goes there. Returns an empty
                // string on success or the exception message.
                Data.ConSTRTemelRapor = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Data.ArchivePath + dosyaadi + "; Jet OLEDB:Database Password='" + psd + "';";

            }
            catch (Exception ex)
            {
                hata = ex.Message;
            }
            return hata;
        }   


        //Data before upload
        public static void TurDoldur()
        {
            // In SQL the parentheses do not limit DISTINCT to TurID; it drops only rows that
            // repeat in all five columns.
            Turlar = DataBase.tabloOlustur(ConSTR, "select Distinct(TurID), Isim, Uzunluk, BaslangicID, Tolerans from Tur order by TurID");
        }

        /// <summary>
        /// Splits read records into TemelRapor by their cards in Kart: 1 point (with its tour), 2
        /// staff, 3 event, a card not in Kart 5. Every row carries the last staff card read before
        /// it on the same reader. The readers are registered, the records marked in Temp and kept
        /// in Veriler. Returns true on an error; mesaj gets the notes and the error.
        /// </summary>
        public static bool KayitlariBol(RecordList kayitlar, ref string mesaj)
        {
            string okuyucuAdi = "";
            foreach (int okuyucu in kayitlar.Select(k => k.ReaderID).Distinct())
                mesaj += DataBase.OkuyucuKaydet(ConSTR, okuyucu.ToString(), ref okuyucuAdi);
            DataTable kartlar = DataBase.tabloOlustur(ConSTR, "select CardID, TypeID, MemberID from Kart");
            DataTable noktalar = DataBase.tabloOlustur(ConSTR, "select CardID, TurID from Nokta");
            DataTable veri = new DataTable();
            foreach (string sutun in new[] { "Reader", "Tarih", "Saat", "CardID", "TurID", "NoktaID", "PersonelID", "OlayID", "TypeID" })
                veri.Columns.Add(sutun, typeof(object));
            // Maps each reader ID to the MemberID of the last staff card read on it. Sorting by
            // reader and then by time below makes this the most recent earlier read.
            var sonPersonel = new System.Collections.Generic.Dictionary<int, int>();
            foreach (Record kayit in kayitlar.OrderBy(k => k.ReaderID).ThenBy(k => k.Time))
            {
                int tip = 5, uye = 0, tur = 0, personel;
                // Cards are matched by their text form. An unknown card keeps type 5 and member 0.
                DataRow kart = kartlar.AsEnumerable().FirstOrDefault(r => r["CardID"].ToString() == kayit.CardID);
                if (kart != null) { tip = Convert.ToInt32(kart["TypeID"]); uye = Convert.ToInt32(kart["MemberID"]); }
                if (tip == 1)
                {
                    // Point cards are looked up in Nokta by comparing its CardID column with the
                    // card's MemberID, not with the raw card number.
                    DataRow nokta = noktalar.AsEnumerable().FirstOrDefault(r => Convert.ToInt32(r["CardID"]) == uye);
                    if (nokta != null && nokta["TurID"] != DBNull.Value) tur = Convert.ToInt32(nokta["TurID"]);
                }
                if (tip == 2) sonPersonel[kayit.ReaderID] = uye;
                // personel stays 0 until a staff card has been read on that reader. Example: on
                // reader 3, a staff card with member 7 and then a point card with member 12 give
                // rows with PersonelID 7, and the second row also gets NoktaID 12.
                sonPersonel.TryGetValue(kayit.ReaderID, out personel);
                veri.Rows.Add(kayit.ReaderID, kayit.Time.Date, kayit.Time, kayit.CardID, tur, tip == 1 ? uye : 0, personel, tip == 3 ? uye : 0, tip);
            }
            string hata = "";
            // DataBase.Bol returns true on an error. In that case the records are neither checked
            // against Temp nor kept in Veriler.
            if (DataBase.Bol(ConSTRTemelRapor, veri.Select(), ref hata)) { mesaj += hata; return true; }
            hata = DataBase.TempRecordCheck(kayitlar, ConTempSTR);
            mesaj += hata;
            Veriler = kayitlar;
            return hata != "";
        }

        #region TextBox Filters

        public static void txtKontrol(object sender, KeyPressEventArgs e)
        {
            // Accepts one letter (Turkish ones included), a digit, a hyphen, a dot, whitespace,
            // backspace, or the Ctrl+X, Ctrl+V or Ctrl+C characters. Any other key is swallowed by
            // setting Handled.
            string pattern = @"^[a-zA-Z0-9-.üÜçÇİıöÖşŞğĞ\s\b\cx\cv\cc]$";
            Regex pattSample = new Regex(pattern);
            if (!pattSample.IsMatch(e.KeyChar.ToString()))//If Id is not the right pattern.
            {
                e.Handled = true;
            }
        }
        #endregion

        public static Form pencereKontrol(string pencere)
        {
           foreach(Form frm in Form.ActiveForm.MdiChildren)
           {
               if (frm.Name == pencere)
               {
                   return frm;
               }
           }
           return null;
        }

        public static bool DosyaKontrol(string[] filenames)
        {
            // Returns true when at least one named file is missing from the startup folder. It
            // returns false when all of them exist or the list is empty.
            bool eksikvarmi = false;

            foreach (string dosyaadi in filenames)
            {
                if (!System.IO.File.Exists(Application.StartupPath + "\\" + dosyaadi))
                    eksikvarmi = true;
            }

            return eksikvarmi;
        }

        public static void PenceleriKapat()
        {
            var frm = (frmDefault)Application.OpenForms["frmDefault"];

            foreach (Form form in frm.MdiChildren)
            {
                form.Close();
            }
        }

        public static bool TarihKontrol(DateTime baslangicta,DateTime baslangicsa,DateTime bitista,DateTime bitissa)
        {
            bool tarih = true;
            // Joins each date with the time of day of its separate time value. The result is false
            // only when the start is later than the end, so equal moments pass. Example: on the
            // same day, start 10:00 and end 09:30 give false.
            DateTime baslangic = baslangicta.Date.Add(baslangicsa.TimeOfDay);
            DateTime bitis = bitista.Date.Add(bitissa.TimeOfDay);

            if (baslangic > bitis)
            {
                tarih = false;
            }

            return tarih;
        }
    }
}
