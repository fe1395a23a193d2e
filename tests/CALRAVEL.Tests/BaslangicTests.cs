/*
 * Covers start-up: choosing the language on first launch, the login form, and opening screens from
 * the main menu. The constructor resets the shared state with Ortam.Sifirla, and xUnit builds a
 * new instance for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Language;
using Xunit;

namespace CALRAVEL.Tests
{
    public class BaslangicTests
    {
        public BaslangicTests() { Ortam.Sifirla(); }

        [Fact]
        public void DilIlkAcilistaSorulurVeSaklanir()
        {
            string ini = Path.Combine(Ortam.Dizin, "V1200.ini");
            // An empty V1200.ini holds no language, so constructing LanguageTexts must ask once
            // with the Select Language dialog.
            File.WriteAllText(ini, "");
            var sorulan = new List<string>();
            LanguageTexts metin = null;
            Ortam.Yanitla(() => metin = new LanguageTexts(), f => { sorulan.Add(f.Text); Ortam.Dugme(f, "OK"); return true; });
            Assert.Equal(new[] { "Select Language" }, sorulan);
            Assert.Contains("Language=tr-TR", File.ReadAllText(ini));
            // The looked-up text must differ from the key itself.
            Assert.NotEqual("txt401", metin.Getir("txt401"));

            sorulan.Clear();
            // The second construction reads the stored language, so this handler, which would
            // close any dialog, must never run.
            Ortam.Yanitla(() => metin = new LanguageTexts(), f => { sorulan.Add(f.Text); f.Close(); return true; });
            Assert.Empty(sorulan);
            Assert.NotEqual("txt401", metin.Getir("txt401"));
        }

        [Fact]
        public void GirisYanlisSifreyiGeriCevirir()
        {
            var mesajlar = new List<string>();
            // A wrong password and an SQL injection text are refused; the empty one matches
            // admin's null password and gives Yetki 2.
            var sifreler = new Queue<string>(new[] { "x", "x' or '1'='1", "" });
            DialogResult sonuc;
            using (var giris = new frmGiris())
            {
                Ortam.Yanitla(() => sonuc = giris.ShowDialog(), f =>
                {
                    if (Ortam.MesajKutusu(f)) { mesajlar.Add(Ortam.Mesaj(f)); f.Close(); return true; }
                    if (f != giris) return false;
                    f.Controls.Find("txtKullanici", true)[0].Text = "admin";
                    // All three attempts run inside one handler call while the dialog stays open;
                    // Yetki must still be 0 after each of the first two.
                    while (sifreler.Count > 0)
                    {
                        f.Controls.Find("txtSifre", true)[0].Text = sifreler.Dequeue();
                        Ortam.Tikla(f, "btnTamam");
                        if (sifreler.Count > 0) Assert.Equal(0, Data.Yetki);
                    }
                    return true;
                });
                Assert.Equal(DialogResult.OK, giris.DialogResult);
            }
            Assert.Equal(2, Data.Yetki);
            // Each refused attempt shows the txt402 message once, giving two.
            Assert.Equal(2, mesajlar.Count);
            Assert.All(mesajlar, m => Assert.Equal(Ortam.Metin("txt402"), m));
        }

        [Fact]
        public void MenuEkranlariBirKezAcar()
        {
            using (var ana = new frmDefault())
            {
                Ortam.Ac(ana);
                Assert.Contains(AssemblyInfo.Product, ana.Controls.Find("lblSurum", true)[0].Text);
                var menu = ana.MainMenuStrip.Items;
                // mnuTemelRapor is clicked twice; the second click must not open another window,
                // leaving three children.
                foreach (string ad in new[] { "mnuTemelRapor", "mnuTurRaporu", "mnuKayitlariAl", "mnuTemelRapor" })
                    menu.Find(ad, true)[0].PerformClick();
                Assert.Equal(new[] { "frmKayitlariAl", "frmTemelRapor", "frmTurRaporu" }, ana.MdiChildren.Select(f => f.Name).OrderBy(s => s));
                Assert.Same(Data.pencereKontrol("frmTemelRapor"), ana.ActiveMdiChild);
            }
        }
    }
}
