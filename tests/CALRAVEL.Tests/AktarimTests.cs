/*
 * Drives the main window's transfer menu end to end. Menu opens a fresh frmDefault with a
 * frmTemelRapor child, clicks one item of the mnuAktar drop-down, answers the file dialog with the
 * given path and collects the text of every message box it closes. One test moves records through
 * a .ttd file under a backup key and across cultures. The other moves definition tables through a
 * .ttt file and compares them row by row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CALRAVEL.Tests
{
    public class AktarimTests
    {
        /// <summary>Clicks a menu item of the main window, answering its file dialog with dosya; returns the messages shown.</summary>
        static List<string> Menu(string oge, string dosya)
        {
            var mesajlar = new List<string>();
            using (var ana = new frmDefault())
            {
                Ortam.Ac(ana);
                // The child window lets the definition import be checked for closing every MDI
                // child.
                new frmTemelRapor { MdiParent = ana }.Show();
                Ortam.Yanitla(() => ((ToolStripMenuItem)ana.MainMenuStrip.Items["mnuAktar"]).DropDownItems[oge].PerformClick(), f =>
                {
                    // Any form that is not a message box goes to Ortam.DosyaSec, whose result
                    // becomes the handler's answer.
                    if (Ortam.MesajKutusu(f)) { mesajlar.Add(Ortam.Mesaj(f)); f.Close(); return true; }
                    return Ortam.DosyaSec(f, dosya);
                });
                if (oge == "mnuTanimIceAktar") Assert.Empty(ana.MdiChildren);
            }
            return mesajlar;
        }

        /// <summary>
        /// The message every successful export and import is expected to show alone.
        /// </summary>
        static string Tamam { get { return Ortam.Metin("txt413"); } }

        [Fact]
        public void KayitlarTtdIleTasinir()
        {
            string dosya = Path.Combine(Path.GetTempPath(), "gece.ttd");
            File.Delete(dosya);
            // The same settings text is given to Ortam.Sifirla for the export and for the working
            // import, so both use one key.
            string anahtar = "[Backup]\nKey=GIZLI123\n";
            Ortam.Sifirla(anahtar);
            Data.Veriler = Ortam.Gece();
            // Written on an English machine, read on a Turkish one.
            CultureInfo kultur = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // The culture is restored in finally, so a failed assertion does not leave en-US on
            // the thread for later tests.
            try { Assert.Equal(new[] { Tamam }, Menu("mnuKayitDisaAktar", dosya)); }
            finally { Thread.CurrentThread.CurrentCulture = kultur; }
            Assert.True(File.Exists(dosya));

            // The file is written with the site's key, which the built-in one does not open.
            Ortam.Sifirla();
            Assert.Equal(new[] { Ortam.Metin("txt163") }, Menu("mnuKayitIceAktar", dosya));

            Ortam.Sifirla(anahtar);
            // Definitions are loaded after the reset, so the imported rows can be matched to the
            // point and person names checked below.
            Ortam.Tanimla();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            // The reader is new to these databases, and the message says it was registered.
            try { Assert.StartsWith(Tamam + "\n777", Menu("mnuKayitIceAktar", dosya).Single()); }
            finally { Thread.CurrentThread.CurrentCulture = kultur; }
            File.Delete(dosya);
            using (var rapor = Ortam.TemelRapor())
            {
                var satirlar = rapor.dgvTemelRapor.Rows.Cast<DataGridViewRow>().ToList();
                // The event read a minute after Kapı shows on Kapı's row.
                Assert.Equal(new[] { "00000000B1", "00000000A1", "00000000A2", "00000000FF" }, satirlar.Select(r => r.Cells["CardID"].Value));
                Assert.Equal("Kapı", satirlar[1].Cells["Point"].Value);
                Assert.Equal("Kırık Cam", satirlar[1].Cells["Event"].Value);
                Assert.Equal("Ali Veli", satirlar[2].Cells["Person"].Value);
            }
        }

        /// <summary>
        /// Flattens one table of the TumTablolar backup into text, one line per row with '|'
        /// between values, so two snapshots compare as strings; Nokta is looked up as "[Nokta]".
        /// </summary>
        static string Tablo(string ad)
        {
            DataTable t = DataBase.TumTablolar(Data.ConSTR).Tables["[" + ad + "]"];
            return string.Join("\n", t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void TanimlarTttIleTasinir()
        {
            string dosya = Path.Combine(Path.GetTempPath(), "tanim.ttt");
            File.Delete(dosya);
            Ortam.Sifirla();
            Ortam.Tanimla();
            string[] tablolar = { "Kart", "Nokta", "Personel", "Olay", "Tur", "TurNokta" };
            var once = tablolar.Select(Tablo).ToList();
            Assert.Equal(new[] { Tamam }, Menu("mnuTanimDisaAktar", dosya));

            Ortam.Sifirla();
            // An empty result shows the reset left Nokta with no rows, so any rows found later
            // came from the import.
            Assert.Equal("", Tablo("Nokta"));
            Assert.Equal(new[] { Tamam }, Menu("mnuTanimIceAktar", dosya));
            File.Delete(dosya);
            Assert.Equal(once, tablolar.Select(Tablo));
            // The in-memory tour list is checked too, not only the database tables.
            Assert.Equal("Gece Turu", Data.Turlar.Rows[0]["Isim"]);
        }
    }
}
