/*
 * Tests the static DataBase helpers directly against the databases behind Data.ConSTR,
 * Data.ConSTRTemelRapor and Data.ConTempSTR. The constructor resets and seeds the definitions
 * before each test, so cards, points and the tour come from Ortam.Tanimla. Satirlar builds untyped
 * rows in the column order given to Bol, and the hata field takes Bol's error text by reference.
 * Several checks show that a failing call returns its error as text, or that a thrown exception
 * leaves the shared connection usable for the next call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Records;
using Xunit;

namespace CALRAVEL.Tests
{
    public class DataBaseTests
    {
        public DataBaseTests() { Ortam.Sifirla(); Ortam.Tanimla(); }

        [Fact]
        public void KartlarEklenirBulunurGuncellenirSilinir()
        {
            Assert.True(DataBase.kartVarmi(Data.ConSTR, "00000000A1"));
            Assert.False(DataBase.kartVarmi(Data.ConSTR, "00000000ZZ"));
            Assert.True(DataBase.isimVarmi(Data.ConSTR, "Depo", "Nokta"));
            Assert.Equal("2", DataBase.enBuyukNo(Data.ConSTR, 1));
            Assert.Equal("1", DataBase.enBuyukNo(Data.ConSTR, 3));
            // The description holds an apostrophe, so the update must cope with a quote inside a
            // value; an empty return means no error.
            Assert.Equal("", DataBase.kartGuncelle(Data.ConSTR, "Nokta", 2, "Ambar", "O'nun"));
            Assert.Equal("O'nun", DataBase.tabloOlustur(Data.ConSTR, "Nokta", "Aciklama, Isim").Select("Isim='Ambar'")[0]["Aciklama"]);
            // A bad field name throws, and leaves the shared connection closed for the next call.
            Assert.ThrowsAny<Exception>(() => DataBase.tabloOlustur(Data.ConSTR, "Nokta", "Yok"));
            // Each card number is followed by a comma, here one card for event 1.
            Assert.Equal("00000000C1,", DataBase.OlayaAitKartlar(Data.ConSTR, 1));
            // Row for card 00000000B1 with PersonelID 1 and TypeID 2, written so that deleting
            // person 1 can be seen in TemelRapor.
            DataBase.Bol(Data.ConSTRTemelRapor, Satirlar(new object[] { 5, new DateTime(2026, 12, 10), new DateTime(1, 1, 1, 22, 0, 0), "00000000B1", 0, 0, 1, 0, 2 }), ref hata);
            Assert.Equal("", DataBase.kartSil(Data.ConSTR, Data.ConSTRTemelRapor, "Personel", 1, 2));
            Assert.False(DataBase.kartVarmi(Data.ConSTR, "00000000B1"));
            // After the person is deleted, that row reads TypeID 5 and PersonelID 0.
            DataRow r = DataBase.tabloOlustur(Data.ConSTRTemelRapor, "select * from TemelRapor").Rows[0];
            Assert.Equal(new object[] { 5, 0 }, new[] { r["TypeID"], r["PersonelID"] });
            // A bad SQL text comes back as the error, not as an exception.
            Assert.NotEqual("", DataBase.kartSil(Data.ConSTR, "Yok", 1));
            // An event's rows become unknown cards; point 1's row stays a point.
            DataBase.Bol(Data.ConSTRTemelRapor, Satirlar(new object[] { 5, new DateTime(2026, 12, 10), new DateTime(1, 1, 1, 22, 1, 0), "00000000A1", 1, 1, 0, 0, 1 },
                new object[] { 5, new DateTime(2026, 12, 10), new DateTime(1, 1, 1, 22, 2, 0), "00000000C1", 0, 0, 0, 1, 3 }), ref hata);
            Assert.Equal("", DataBase.kartSil(Data.ConSTR, Data.ConSTRTemelRapor, "Olay", 1, 3));
            // In time order, the point row keeps TypeID 1 and NoktaID 1 with OlayID 0, while the
            // event row's TypeID 3 becomes 5 and its OlayID becomes 0.
            Assert.Equal(new object[] { 1, 1, 0, 5, 0, 0 }, DataBase.tabloOlustur(Data.ConSTRTemelRapor, "select TypeID, NoktaID, OlayID from TemelRapor where CardID<>'00000000B1' order by Saat")
                .AsEnumerable().SelectMany(x => x.ItemArray));
        }

        /// <summary>
        /// Error text filled by Bol through ref; each test gets its own copy, since xUnit creates a
        /// new instance per test.
        /// </summary>
        string hata = "";

        /// <summary>
        /// Builds a table of nine object columns, Reader to TypeID, and returns its rows; every
        /// array passed must give its values in that order.
        /// </summary>
        static DataRow[] Satirlar(params object[][] satirlar)
        {
            DataTable t = new DataTable();
            foreach (string s in new[] { "Reader", "Tarih", "Saat", "CardID", "TurID", "NoktaID", "PersonelID", "OlayID", "TypeID" }) t.Columns.Add(s, typeof(object));
            foreach (object[] s in satirlar) t.Rows.Add(s);
            return t.Select();
        }

        [Fact]
        public void TurlarNoktalariylaKurulurSilinir()
        {
            // Links tour 1 to points 1 and 2; TuraAitKartlar then lists the points, each followed
            // by '|'.
            Assert.Equal("", DataBase.NonQuerySqliYaz(Data.ConSTR, "insert into TurNokta (TurID, NoktaID) values (1, 1), (1, 2)"));
            Assert.Equal("1|2|", DataBase.TuraAitKartlar(Data.ConSTR, 1));
            // The arguments come in a different order from Tur's columns: the reloaded row reads
            // 1, the name, 45, 1, 10.
            Assert.Equal("", DataBase.TuruDegistir(Data.ConSTR, "1", "45", "Sabah Turu", "1", "10"));
            Data.TurDoldur();
            DataRow tur = Data.Turlar.Rows[0];
            Assert.Equal(new object[] { 1, "Sabah Turu", 45, 1, 10 }, tur.ItemArray);
            Assert.Equal("1,", DataBase.NoktalaraAitTurlar(Data.ConSTR, "2"));
            // After TurSil the Tur table is empty and the linked point's TurID reads 0.
            Assert.Equal("", DataBase.TurSil(Data.ConSTR, Data.ConSTRTemelRapor, "1"));
            Assert.Empty(DataBase.tabloOlustur(Data.ConSTR, "select * from Tur").Rows);
            Assert.Equal(0, DataBase.tabloOlustur(Data.ConSTR, "select TurID from Nokta where CardID=1").Rows[0]["TurID"]);
        }

        [Fact]
        public void GirisVeSifre()
        {
            // The third argument is an SQL condition on Pass, not a password; admin starts with a
            // null password and Yetki 2, and a condition that matches no user gives 0.
            Assert.Equal(2, DataBase.Login(Data.ConSTR, "admin", "Pass is null"));
            Assert.Equal(0, DataBase.Login(Data.ConSTR, "admin", "Pass='x'"));
            // Sifre returns false here while the new password takes effect, as the next Login
            // shows.
            Assert.False(DataBase.Sifre(Data.ConSTR, 2, "Pass='gizli'"));
            Assert.Equal(2, DataBase.Login(Data.ConSTR, "admin", "Pass='gizli'"));
            // "Pass=''" (7 characters) clears the password back to null.
            Assert.False(DataBase.Sifre(Data.ConSTR, 2, "Pass=''"));
            Assert.Equal(2, DataBase.Login(Data.ConSTR, "admin", "Pass is null"));
            // A user with no Yetki throws, and the next login still reaches the database.
            DataBase.NonQuerySqliYaz(Data.ConSTR, "insert into Login (UserName) values ('bos')");
            Assert.ThrowsAny<Exception>(() => DataBase.Login(Data.ConSTR, "bos", "Pass is null"));
            Assert.Equal(2, DataBase.Login(Data.ConSTR, "admin", "Pass is null"));
        }

        [Fact]
        public void KayitlarTempVeTemelRaporaBirKezGirer()
        {
            var kayitlar = new RecordList { Ortam.Kayit("00000000A1", 22, 1, 30), Ortam.Kayit("00000000A2", 23, 59, 59) };
            // Two records go into Temp; an empty return means no error.
            Assert.Equal("", DataBase.KayitlariGir(Data.ConTempSTR, kayitlar));
            // The same records again are duplicates, which are passed over.
            Assert.Equal("", DataBase.KayitlariGir(Data.ConTempSTR, kayitlar));
            DataBase.kayitlariEkle(Data.ConTempSTR, "Temp", "", "", DateTime.Now, 1);
            DataBase.kayitlariEkle(Data.ConTempSTR, "Temp", "777", "00000000A1", new DateTime(2026, 12, 10, 22, 1, 30), 2);
            DataBase.kayitlariEkle(Data.ConTempSTR, "Temp", "777", "00000000B1", new DateTime(2026, 12, 10, 22, 5, 0), 2);
            DataBase.kayitlariEkle(Data.ConTempSTR, "Temp", "", "", DateTime.Now, 3);
            Assert.Equal(3, DataBase.tabloOlustur(Data.ConTempSTR, "select * from Temp").Rows.Count);
            // After the check against kayitlar, two Temp rows have [check] set to true.
            Assert.Equal("", DataBase.TempRecordCheck(kayitlar, Data.ConTempSTR));
            Assert.Equal(2, DataBase.tabloOlustur(Data.ConTempSTR, "select * from Temp where [check]=true").Rows.Count);

            // Both rows are for reader 777; the second differs in time, card and point, so it is a
            // new record.
            var satir = new object[] { 777, new DateTime(2026, 12, 10), new DateTime(2026, 12, 10, 22, 1, 30), "00000000A1", 1, 1, 0, 0, 1 };
            var yeni = new object[] { 777, new DateTime(2026, 12, 10), new DateTime(2026, 12, 10, 22, 9, 0), "00000000A2", 1, 2, 0, 0, 1 };
            // Bol returns false when nothing failed; true comes with the error in hata, as the
            // last check shows.
            Assert.False(DataBase.Bol(Data.ConSTRTemelRapor, Satirlar(satir), ref hata));
            // A duplicate first does not keep the new record behind it out.
            Assert.False(DataBase.Bol(Data.ConSTRTemelRapor, Satirlar(satir, yeni), ref hata));
            DataTable tr = DataBase.tabloOlustur(Data.ConSTRTemelRapor, "select * from TemelRapor order by Saat");
            Assert.Equal(2, tr.Rows.Count);
            Assert.Equal(new DateTime(2026, 12, 10), tr.Rows[0]["Tarih"]);
            // Saat is read back as a DateTime, and only its time of day is compared.
            Assert.Equal(new TimeSpan(22, 1, 30), ((DateTime)tr.Rows[0]["Saat"]).TimeOfDay);
            // A row with "x" as card and an empty string as TurID makes Bol return true and fill
            // hata.
            Assert.True(DataBase.Bol(Data.ConSTRTemelRapor, Satirlar(new object[] { 777, DateTime.Today, DateTime.Now, "x", "", 1, 0, 0, 1 }), ref hata));
            Assert.NotEqual("", hata);
        }

        [Fact]
        public void YedekAlinirVeBosVeritabaninaYazilir()
        {
            // Every table comes back under its bracketed name; with a table name as second
            // argument only that table is returned.
            DataSet yedek = DataBase.TumTablolar(Data.ConSTR);
            Assert.Contains("[Kart]", yedek.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Single(DataBase.TumTablolar(Data.ConSTR, "Tur").Tables);
            Ortam.Sifirla();
            // The backup taken before the reset is written into the emptied database, and true
            // reports success.
            Assert.True(DataBase.TabloyuDegistir(Data.ConSTR, yedek));
            Assert.Equal(2, DataBase.tabloOlustur(Data.ConSTR, "select * from Nokta where TurID=1").Rows.Count);
            Assert.Equal(6, DataBase.tabloOlustur(Data.ConSTR, "select * from Cesit").Rows.Count);
            // A table name that does not exist makes TabloyuDegistir return false.
            Assert.False(DataBase.TabloyuDegistir(Data.ConSTR, new DataSet { Tables = { new DataTable("Yok") { Columns = { "A" }, Rows = { { "1" } } } } }));
            // A row that can't be written puts the emptied table back.
            Assert.False(DataBase.TabloyuDegistir(Data.ConSTR, new DataSet { Tables = { new DataTable("Nokta") { Columns = { "Yok" }, Rows = { { "1" } } } } }));
            Assert.Equal(2, DataBase.tabloOlustur(Data.ConSTR, "select * from Nokta").Rows.Count);
        }

        [Fact]
        public void VeriSilTarihAraligiVeKosullarla()
        {
            // Three rows, a, b and c, on 9, 10 and 11 December, with c on reader 2 at 11:00.
            DataBase.Bol(Data.ConSTRTemelRapor, Satirlar(
                new object[] { 1, new DateTime(2026, 12, 9), new DateTime(1, 1, 1, 10, 0, 0), "a", 0, 0, 0, 0, 5 },
                new object[] { 1, new DateTime(2026, 12, 10), new DateTime(1, 1, 1, 10, 0, 0), "b", 0, 0, 0, 0, 5 },
                new object[] { 2, new DateTime(2026, 12, 11), new DateTime(1, 1, 1, 11, 0, 0), "c", 0, 0, 0, 0, 5 }), ref hata);
            Assert.Equal(new DateTime(2026, 12, 10), DataBase.NonQueryTarihSqliYaz(Data.ConSTRTemelRapor, "select Tarih from TemelRapor where CardID='b'"));
            // With both bounds on 10 December only b is deleted; the 15:00 in the first bound does
            // not keep it.
            Assert.Equal("", DataBase.VeriSil(Data.ConSTRTemelRapor, "TemelRapor", new DateTime(2026, 12, 10, 15, 0, 0), new DateTime(2026, 12, 10)));
            Assert.Equal(new[] { "a", "c" }, DataBase.tabloOlustur(Data.ConSTRTemelRapor, "select CardID from TemelRapor order by CardID").AsEnumerable().Select(r => r[0]));
            string kosul = "Reader=2 and Format(Tarih, 'MM/dd/yyyy')='" + new DateTime(2026, 12, 11).ToString("MM/dd/yyyy") + "' and Saat=#11:00:00#";
            // Each string in the list is a condition; this one matches only row c by reader, date
            // and time.
            Assert.Equal("", DataBase.VeriSil(Data.ConSTRTemelRapor, "TemelRapor", new List<string> { kosul }));
            Assert.Equal("a", DataBase.tabloOlustur(Data.ConSTRTemelRapor, "select CardID from TemelRapor").Rows.Cast<DataRow>().Single()[0]);
            // An unknown column returns error text instead of throwing.
            Assert.NotEqual("", DataBase.VeriSil(Data.ConSTRTemelRapor, "TemelRapor", new List<string> { "Yok=1" }));
        }

        [Fact]
        public void OkuyucuKaydedilirVeVeritabaniDenetlenir()
        {
            string ad = "";
            // A new serial gives a message containing it; registering it again returns empty and
            // sets ad to the serial.
            Assert.Contains("4242", DataBase.OkuyucuKaydet(Data.ConSTR, "4242", ref ad));
            Assert.Equal("", DataBase.OkuyucuKaydet(Data.ConSTR, "4242", ref ad));
            Assert.Equal("4242", ad);
            Assert.Equal("Okuyucu Seri Numarası alınamadı", DataBase.OkuyucuKaydet(Data.ConSTR, "0", ref ad));
            Assert.True(DataBase.OleKontrol(Data.ConSTR));
            // A connection string that points at a missing file fails the check.
            Assert.False(DataBase.OleKontrol(Data.ConSTRArsiv + "yok.din"));
            Assert.Equal("", DataBase.NonQuerySqliYazBaglantiAcik(Data.ConSTR, "update Okuyucu set Isim='Giriş'", true));
            Assert.Equal("Giriş", DataBase.tabloOlustur(Data.ConSTR, "select Isim from Okuyucu where SeriNo=4242").Rows[0][0]);
        }
    }
}
