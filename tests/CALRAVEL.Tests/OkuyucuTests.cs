/*
 * Tests the reading of records from a reader that the tests stand in with a text file, whose path
 * they put in the CALRAVEL_OKUYUCU environment variable. Each test rewrites that file with
 * Okuyucu. It then either drives frmKayitlariAl by its buttons, answering its message boxes
 * through Ortam.Yanitla, or calls Data.KayitlariBol and V1000 directly. Results are checked in the
 * file itself, in Data.Veriler, in the Temp, TemelRapor and Okuyucu tables, and in the basic and
 * tour reports. The constructor and Dispose reset the shared state around every test, since all
 * tests use the same folder and variable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Records;
using V1000DLL;
using Xunit;
using Record = Records.Record;

namespace CALRAVEL.Tests
{
    public class OkuyucuTests : IDisposable
    {
        /// <summary>
        /// The same path serves every test; each test writes it afresh before reading.
        /// </summary>
        readonly string dosya = Path.Combine(Ortam.Dizin, "okuyucu.txt");

        public OkuyucuTests()
        {
            // Sifirla must come before Tanimla: it deletes the databases and resets Data's lists
            // and dates, and Tanimla then adds the tour, points, staff and event that the
            // assertions name.
            Ortam.Sifirla();
            Ortam.Tanimla();
            Environment.SetEnvironmentVariable("CALRAVEL_OKUYUCU", dosya);
        }

        public void Dispose()
        {
            // File.Delete raises no error on a missing file, so this also works after tests that
            // delete the file themselves.
            File.Delete(dosya);
            Environment.SetEnvironmentVariable("CALRAVEL_OKUYUCU", null);
        }

        void Okuyucu(IEnumerable<Record> kayitlar)
        {
            // Three header lines give serial 777, a reader clock of 1 Jan 2020 and one impact at
            // 22:30 on 10 Dec 2026. Then comes one Kart line per record, e.g. Kayit("00000000A1",
            // 22, 1) becomes "Kart=00000000A1 10.12.2026 22:01:00". A record's ReaderID is not
            // written; the serial line alone names the reader.
            File.WriteAllLines(dosya, new[] { "SeriNo=777", "Saat=01.01.2020 00:00:00", "Darbe=10.12.2026 22:30:00" }
                .Concat(kayitlar.Select(k => "Kart=" + k.CardID + " " + k.Time.ToString("dd.MM.yyyy HH:mm:ss"))));
        }

        /// <summary>
        /// Clicks btnAl and collects the text of each message box that appears, closing it; an
        /// empty list means the read raised no warning. Other windows get false, so Yanitla offers
        /// them again on a later tick.
        /// </summary>
        static List<string> Uyarilar(frmKayitlariAl frm)
        {
            var uyarilar = new List<string>();
            Ortam.Yanitla(() => Ortam.Tikla(frm, "btnAl"), f =>
            {
                if (!Ortam.MesajKutusu(f)) return false;
                uyarilar.Add(Ortam.Mesaj(f)); f.Close(); return true;
            });
            return uyarilar;
        }

        [Fact]
        public void OkuyucuOkunurTemizlenirVeRaporlardaGorunur()
        {
            Okuyucu(Ortam.Gece());
            using (var frm = new frmKayitlariAl())
            {
                frm.Show();
                ((CheckBox)frm.Controls.Find("cbSil", true)[0]).Checked = true;
                ((CheckBox)frm.Controls.Find("cbZaman", true)[0]).Checked = true;
                // With cbSil and cbZaman checked, the read must also remove the file's Kart lines
                // and set its clock, as checked after the form is disposed.
                Assert.Empty(Uyarilar(frm));
                string[] satirlar = frm.Controls.Find("txtKayitlar", true)[0].Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(5, satirlar.Length);
                Assert.Equal("777\t00000000A1\t10.12.2026 22:01:00", satirlar[1]);
                Assert.Equal("5", frm.Controls.Find("txtKayitSayisi", true)[0].Text);
            }
            // Cleared, and its clock set to now.
            Assert.DoesNotContain(File.ReadAllLines(dosya), s => s.StartsWith("Kart="));
            Assert.Contains("Saat=" + DateTime.Now.ToString("dd.MM.yyyy"), File.ReadAllText(dosya));
            // Data.Veriler and the Temp rows with [check] true both hold the five reads.
            Assert.Equal(5, Data.Veriler.Count);
            Assert.Equal(5, DataBase.tabloOlustur(Data.ConTempSTR, "select * from Temp where [check]=true").Rows.Count);

            using (var rapor = Ortam.TemelRapor())
            {
                var grid = rapor.dgvTemelRapor;
                // The event, a minute after Kapı, is folded into Kapı's row.
                Assert.Equal(4, grid.Rows.Count);
                // Reads a cell of the report grid as text, so empty cells compare as "".
                Func<int, string, string> hucre = (i, s) => Convert.ToString(grid.Rows[i].Cells[s].Value);
                Assert.Equal(new[] { "Personel", "Ali Veli" }, new[] { hucre(0, "TypeID"), hucre(0, "Person") });
                Assert.Equal(new[] { "Nokta", "Kapı", "Ön kapı", "Ali Veli", "Kırık Cam" }, new[] { hucre(1, "TypeID"), hucre(1, "Point"), hucre(1, "Aciklama"), hucre(1, "Person"), hucre(1, "Event") });
                // Row 3 is the unknown card FF, painted yellow; it carries Ali Veli, the staff
                // card read at 22:00 on the same reader.
                Assert.Equal(new[] { "Tanımsız Kart", "00000000FF", "Ali Veli" }, new[] { hucre(3, "TypeID"), hucre(3, "CardID"), hucre(3, "Person") });
                Assert.Equal(System.Drawing.Color.Yellow, grid.Rows[3].DefaultCellStyle.BackColor);
                Assert.Equal("777", hucre(3, "Reader"));
            }
            using (var tur = new frmTurRaporu())
            {
                tur.Show();
                Ortam.Cagir(tur, "btnArastir_Click");
                var ozet = (DataGridView)tur.Controls.Find("dgvOzet", true)[0];
                Assert.Equal(1, ozet.Rows.Count);
                // Kapı at 22:01 and Depo at 22:10 make one run of Gece Turu with 2 points, both on
                // time, none late or missed.
                Assert.Equal(new object[] { 1, "Gece Turu", "10.12.2026", 2, 2, 0, 0 }, new[] { "ID", "Tour", "Tarih", "Toplam", "Vaktinde", "Gec", "Gidilmemis" }.Select(s => ozet.Rows[0].Cells[s].Value));
            }
        }

        [Fact]
        public void IptalVeOkuyucuYokken()
        {
            // 3000 reads of card A1, one second apart from 22:00:00 on 10 Dec 2026, so the read
            // lasts long enough to be cancelled midway.
            Okuyucu(Enumerable.Range(0, 3000).Select(i => Ortam.Kayit("00000000A1", 0, 0).Time.AddSeconds(i)).Select(t => new Record { CardID = "00000000A1", Time = t }));
            using (var frm = new frmKayitlariAl())
            {
                frm.Show();
                var uyarilar = new List<string>();
                Ortam.Yanitla(() => Ortam.Tikla(frm, "btnAl"), f =>
                {
                    // frm is already visible, so the first tick only sees it and a later tick
                    // clicks btnIptal while the read is under way; returning true keeps it from
                    // being clicked twice.
                    if (f == frm) { Ortam.Tikla(frm, "btnIptal"); return true; }
                    if (!Ortam.MesajKutusu(f)) return false;
                    uyarilar.Add(Ortam.Mesaj(f)); f.Close(); return true;
                });
                Assert.Equal(new[] { "İşlem iptal edildi." }, uyarilar);
                int okunan = int.Parse(frm.Controls.Find("txtKayitSayisi", true)[0].Text);
                // The cancel must land after the first record and before the last.
                Assert.InRange(okunan, 1, 2999);
                // What was read before the cancel is split, and the reader keeps its records.
                Assert.Equal(okunan, DataBase.tabloOlustur(Data.ConSTRTemelRapor, "select * from TemelRapor").Rows.Count);
                Assert.Equal(3000, File.ReadAllLines(dosya).Count(s => s.StartsWith("Kart=")));

                // Without the file the reader counts as absent, and btnAl gives only that warning.
                File.Delete(dosya);
                Assert.Equal(new[] { "Okuyucu takılı değil." }, Uyarilar(frm));
            }
        }

        [Fact]
        public void KayitlarKartlarinaGoreBolunur()
        {
            // The Depo card is read at 21:00 on reader 888, the only read not on 777.
            Record ikinci = Ortam.Kayit("00000000A2", 21, 0);
            ikinci.ReaderID = 888;
            var kayitlar = new RecordList { Ortam.Kayit("00000000A1", 21, 59), Ortam.Kayit("00000000B1", 22, 0), Ortam.Kayit("00000000C1", 22, 5), ikinci, Ortam.Kayit("00000000EE", 22, 6) };
            string mesaj = "";
            // KayitlariBol returns false and names reader 888 in its message, yet the rows below
            // show that every read is still stored.
            Assert.False(Data.KayitlariBol(kayitlar, ref mesaj));
            Assert.Contains("888", mesaj);
            // Columns per row: Reader, CardID, TypeID, TurID, NoktaID, PersonelID, OlayID, ordered
            // by reader and then time. C1 and EE carry PersonelID 1 from B1, read earlier on
            // reader 777.
            DataTable tr = DataBase.tabloOlustur(Data.ConSTRTemelRapor, "select Reader, CardID, TypeID, TurID, NoktaID, PersonelID, OlayID from TemelRapor order by Reader, Saat");
            Assert.Equal(new object[] { 777, "00000000A1", 1, 1, 1, 0, 0 }, tr.Rows[0].ItemArray);
            Assert.Equal(new object[] { 777, "00000000B1", 2, 0, 0, 1, 0 }, tr.Rows[1].ItemArray);
            Assert.Equal(new object[] { 777, "00000000C1", 3, 0, 0, 1, 1 }, tr.Rows[2].ItemArray);
            Assert.Equal(new object[] { 777, "00000000EE", 5, 0, 0, 1, 0 }, tr.Rows[3].ItemArray);
            // The staff card of another reader does not carry over.
            Assert.Equal(new object[] { 888, "00000000A2", 1, 1, 2, 0, 0 }, tr.Rows[4].ItemArray);
            // The Okuyucu table then holds both readers, 777 and 888.
            Assert.Equal(2, DataBase.tabloOlustur(Data.ConSTR, "select * from Okuyucu").Rows.Count);
        }

        [Fact]
        public void V1000Cagrilari()
        {
            Okuyucu(Ortam.Gece());
            // Model gives "V1000" while the file exists and "" once it is deleted.
            Assert.Equal("V1000", BagliCihazBul.Model());
            var v = new V1000(new Form(), "");
            // A return of 0 means success; the call fills SeriNo, KayitSayisi, DarbeKayitSayisi
            // and OkuyucuZamani from the file's header and Kart lines.
            Assert.Equal(0, v.ParametreGetir(0, true, true));
            Assert.Equal(new object[] { 777, 5, 1, new DateTime(2020, 1, 1) }, new object[] { v.SeriNo, v.KayitSayisi, v.DarbeKayitSayisi, v.OkuyucuZamani });
            int hata = -1;
            Assert.Equal(new[] { new DateTime(2026, 12, 10, 22, 30, 0) }, v.DarbeleriGetir(ref hata, 5));
            Assert.Equal(0, hata);
            // With no count given, every impact is read.
            Assert.Equal(new[] { new DateTime(2026, 12, 10, 22, 30, 0) }, v.DarbeleriGetir(ref hata));
            Assert.Equal(5, v.KayitlariGetir(false, false).Count);
            // Command 5 sets the reader's clock, so the next ParametreGetir reads today's date.
            // Command 6 clears the reads, after which KayitlariGetir returns none and DonusMesaj
            // reports no records.
            Assert.Equal(0, v.KomutGonder(5, true, true));
            Assert.Equal(0, v.ParametreGetir(5, false, false));
            Assert.Equal(DateTime.Today, v.OkuyucuZamani.Date);
            Assert.Equal(0, v.KomutGonder(6, true, true));
            Assert.Empty(v.KayitlariGetir(false, false));
            Assert.Equal("Okuyucuda kayıt yok.", v.DonusMesaj());
            File.Delete(dosya);
            // With the file gone ParametreGetir returns 99, and DonusMesaj(99) gives the
            // not-attached message.
            Assert.Equal(99, v.ParametreGetir(0, true, true));
            Assert.Equal("Okuyucu takılı değil.", v.DonusMesaj(99));
            Assert.Equal("", BagliCihazBul.Model());
        }
    }
}
