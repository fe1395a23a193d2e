/*
 * Exports the base and tour reports to an Excel window, a print preview and a PDF file, and checks
 * what comes out. TemelRapor loads Ortam.Gece's night data with optional INI settings and opens
 * the base report. Excel clicks a button, records message boxes, and returns the grid of the
 * window named Excel that the export opens. The preview's rows are read from the DGVPrinter found
 * behind its document by reflection, and the PDF's text is read with the external pdftotext tool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DGVPrinterHelper;
using Xunit;

namespace CALRAVEL.Tests
{
    public class DisaAktarTests
    {
        /// <summary>
        /// Internal so the e-mail test can start from the same report.
        /// </summary>
        internal static frmTemelRapor TemelRapor(string ini = "")
        {
            Ortam.Hazirla(Ortam.Gece(), ini);
            return Ortam.TemelRapor();
        }

        /// <summary>Runs an export; returns the grid of the sheet's window and the messages shown.</summary>
        static DataGridView Excel(Action aktar, List<string> mesajlar)
        {
            Form excel = null;
            Ortam.Yanitla(aktar, f =>
            {
                // The sheet window is kept open, so its grid can be read after Yanitla returns.
                if (f.Name == "Excel") { excel = f; return true; }
                if (!Ortam.MesajKutusu(f)) return false;
                mesajlar.Add(Ortam.Mesaj(f)); f.Close(); return true;
            });
            // If the handler never saw it, the last open form named Excel is used; Last throws
            // when there is none.
            if (excel == null) excel = Application.OpenForms.Cast<Form>().Last(f => f.Name == "Excel");
            return (DataGridView)excel.Controls.Find("grid", true)[0];
        }

        /// <summary>
        /// Converts each cell of row i to text, with a null value becoming an empty string.
        /// </summary>
        static string[] Satir(DataGridView g, int i) { return g.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray(); }

        [Fact]
        public void TemelRaporExceleAktarilir()
        {
            var mesajlar = new List<string>();
            using (var rapor = TemelRapor())
            {
                DataGridView sayfa = Excel(() => Ortam.Tikla(rapor, "btnExcel"), mesajlar);
                Assert.Equal("Excel - Temel Rapor", sayfa.FindForm().Text);
                // Row 0 holds the title and row 1 the headers; row 3 is the first data row
                // checked.
                Assert.Equal("Temel Rapor", sayfa.Rows[0].Cells[0].Value);
                Assert.Equal(new[] { "Okuyucu", "Kart No", "Tarih", "Saat", "Tip", "Personel", "Nokta", "Açıklama", "Okuyucu No" }, Satir(sayfa, 1).Take(9));
                Assert.Equal(new[] { "777", "00000000A1", "10.12.2026", "22:01:00", "Nokta", "Ali Veli", "Kapı", "Ön kapı", "777" }, Satir(sayfa, 3).Take(9));
                Assert.Equal(6, sayfa.Rows.Count);
                Assert.Equal(Color.Yellow.ToArgb(), sayfa.Rows[5].Cells[0].Style.BackColor.ToArgb());
                sayfa.FindForm().Close();
            }
            // Mono refuses ReleaseComObject for an object that is not COM, after the sheet is filled.
            Assert.Equal(new[] { "Excel'e aktarılamadı." }, mesajlar);
        }

        [Fact]
        public void TurRaporuExceleAktarilir()
        {
            using (var tur = TurRaporTests.Ara())
            {
                DataGridView sayfa = Excel(() => Ortam.Tikla(tur, "btnExcel"), new List<string>());
                Assert.Equal("Tur Özeti", sayfa.Rows[0].Cells[0].Value);
                Assert.Equal(new[] { "Tur", "Tarih", "Saat", "Toplam", "Vaktinde", "Geç", "Gidilmemiş", "Süre" }, Satir(sayfa, 1).Take(8));
                Assert.Equal(new[] { "Gece Turu", "10.12.2026", "23:00:00", "2", "1", "0", "1", "0 dk" }, Satir(sayfa, 3).Take(8));
                Assert.Equal(Color.LightPink.ToArgb(), sayfa.Rows[3].Cells[0].Style.BackColor.ToArgb());
                sayfa.FindForm().Close();
            }
        }

        [Fact]
        public void TurRaporuAyrintilariylaExceleAktarilir()
        {
            using (var tur = TurRaporTests.Ara("[TourReport]\nSendAllExcel=True\n"))
            {
                // SendAllExcel=True under [TourReport] makes btnExcelTumu visible.
                Assert.True(tur.Controls.Find("btnExcelTumu", true)[0].Visible);
                var ozet = (DataGridView)tur.Controls.Find("dgvOzet", true)[0];
                // Selecting a cell on the first summary row chooses the run whose details are
                // shown and exported.
                ozet.CurrentCell = ozet.Rows[0].Cells[1];
                DataGridView sayfa = Excel(() => Ortam.Tikla(tur, "btnExcelTumu"), new List<string>());
                // The details shown afterwards are the selected first run's, with Depo late.
                Assert.Equal("Geç", ((DataGridView)tur.Controls.Find("dgvAyrinti", true)[0]).Rows[1].Cells["Sonuc"].Value);
                // Each sheet row is joined with '|', so the checks below can match whole rows by
                // prefix.
                var metin = Enumerable.Range(0, sayfa.Rows.Count).Select(i => string.Join("|", Satir(sayfa, i))).ToList();
                Assert.Equal("Tur Raporu", sayfa.Rows[0].Cells[0].Value);
                Assert.StartsWith("Gece Turu|10.12.2026|22:00:00|2|1|1|0|33 dk", metin[2]);
                Assert.StartsWith("Tur Ayrıntıları", metin[3]);
                Assert.StartsWith("Nokta|Tarih|Saat|Personel|Sonuç", metin[4]);
                Assert.StartsWith("Kapı|10.12.2026|22:00:00||Vaktinde", metin[5]);
                Assert.StartsWith("Depo|10.12.2026|22:33:00||Geç", metin[6]);
                // Somewhere in the sheet Depo appears as Gidilmemiş, with empty date, time and
                // person cells.
                Assert.Contains(metin, s => s.StartsWith("Depo||||Gidilmemiş"));
                sayfa.FindForm().Close();
            }
        }

        [Fact]
        public void BaskiOnizlemesiSatirlariSayfalaraDizer()
        {
            string ikon = Path.Combine(Application.StartupPath, "Tuna.ico");
            // Only an icon copied by this test is deleted afterwards.
            bool kopya = !File.Exists(ikon);
            // The test host runs from the SDK's folder, where the program looks for its icon.
            if (kopya) File.Copy(Path.Combine(Ortam.Dizin, "Tuna.ico"), ikon);
            try
            {
                using (var rapor = TemelRapor("[PrintSetup]\nColorPrint=True\n"))
                {
                    DGVPrinter yazici = null;
                    Ortam.Yanitla(() => Ortam.Tikla(rapor, "btnYazdir"), f =>
                    {
                        var onizleme = f as PrintPreviewDialog;
                        if (onizleme == null) return false;
                        yazici = Yazici(onizleme.Document);
                        // The printer's pages appear only after the preview lays them out, so
                        // messages are pumped for at most 50 × 50 ms, about 2.5 s, until Sayfalar
                        // is filled.
                        for (int i = 0; i < 50 && yazici.Sayfalar == null; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                        f.Close();
                        return true;
                    });
                    // The rows of all pages are flattened into one list of four.
                    var satirlar = yazici.Sayfalar.SelectMany(s => s).ToList();
                    Assert.Equal(4, satirlar.Count);
                    // The date is laid out as the grid formats it in the current culture.
                    Assert.Equal(new DateTime(2026, 12, 10), DateTime.Parse(satirlar[1].Metinler[2]));
                    Assert.Equal(new[] { "777", "00000000A1", "22:01:00", "Nokta", "Ali Veli", "Kapı", "Ön kapı", "777" },
                        satirlar[1].Metinler.Where((s, i) => i != 2));
                    Assert.Equal(Color.Yellow, satirlar[3].Renk);
                }
            }
            finally { if (kopya) File.Delete(ikon); }
        }

        /// <summary>The DGVPrinter that draws the document's pages.</summary>
        static DGVPrinter Yazici(PrintDocument belge)
        {
            // Walks the document's type and each base type, reading every private instance field;
            // the first delegate with a DGVPrinter target gives the printer, and null is returned
            // if no field has one.
            for (Type t = belge.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo a in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    var d = a.GetValue(belge) as Delegate;
                    if (d != null && d.GetInvocationList().Any(x => x.Target is DGVPrinter))
                        return (DGVPrinter)d.GetInvocationList().First(x => x.Target is DGVPrinter).Target;
                }
            return null;
        }

        static string PdfMetni(string dosya)
        {
            // The '-' output argument sends the text to standard output; the path is quoted
            // because the file name contains a space.
            var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + dosya + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            // The output is read to the end before WaitForExit, so a full pipe cannot block the
            // tool.
            string metin = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return metin;
        }

        [Fact]
        public void TemelRaporPdfOlarakKaydedilir()
        {
            string masaustu = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Directory.CreateDirectory(masaustu);
            // The expected name is the report title followed by the range 01_12_2026-31_12_2026,
            // in day_month_year form.
            string dosya = Path.Combine(masaustu, "Temel Rapor_01_12_2026-31_12_2026.pdf");
            File.Delete(dosya);
            using (var rapor = TemelRapor())
                Ortam.Yanitla(() => Ortam.Tikla(rapor, "btnPDFKaydet"), f =>
                {
                    // Only the folder browser is answered; any other form is left to Yanitla.
                    if (f.Text != "Browse For Folder") return false;
                    // The folder at the top of the tree is the desktop.
                    TreeView agac = f.Controls.OfType<TreeView>().First();
                    agac.SelectedNode = agac.Nodes[0];
                    Ortam.Dugme(f, "OK"); return true;
                });
            string metin = PdfMetni(dosya);
            File.Delete(dosya);
            Assert.Contains("Temel Rapor", metin);
            Assert.Contains("Açıklama", metin);
            foreach (string s in new[] { "00000000FF", "Tanımsız Kart", "Ön kapı", "Gece bekçisi" }) Assert.Contains(s, metin);
        }
    }
}
