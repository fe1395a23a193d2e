using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Records;
using Xunit;
using Record = Records.Record;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALRAVEL.Tests
{
    /// <summary>
    /// The program's folder for the tests: the test host runs from the SDK, so Application.StartupPath
    /// is not beside CALRAVEL.exe; Data's paths are pointed at the folder of CALRAVEL.exe, with new
    /// databases and a V1200.ini that has the language chosen.
    /// </summary>
    static class Ortam
    {
        public static readonly string Dizin = Path.GetDirectoryName(typeof(Data).Assembly.Location);

        static string Yol(string s) { return s.Replace(Application.StartupPath + "\\", Dizin + "\\"); }

        static Ortam()
        {
            Data.ConSTR = Yol(Data.ConSTR);
            Data.ConSTRTemelRapor = Yol(Data.ConSTRTemelRapor);
            Data.ConTempSTR = Yol(Data.ConTempSTR);
            Data.inifile = new iniFiles(Dizin + "\\V1200.ini");
            // The test host is the entry assembly, not CALRAVEL.exe.
            AssemblyInfo.Configure(typeof(Data).Assembly);
        }

        /// <summary>Empty databases and a V1200.ini with only the language and the lines given.</summary>
        public static void Sifirla(string ini = "")
        {
            foreach (string f in Directory.GetFiles(Dizin, "*.din")) File.Delete(f);
            File.WriteAllText(Path.Combine(Dizin, "V1200.ini"), "[System]\nLanguage=tr-TR\n" + ini);
            Data.Turlar = null; Data.Yetki = 0; Data.Veriler = new RecordList();
            Data.IlkTar = new DateTime(2026, 12, 1); Data.SonTar = new DateTime(2026, 12, 31);
            Data.IlkZam = DateTime.Today; Data.SonZam = DateTime.Today.AddMinutes(23 * 60 + 59);
        }

        /// <summary>
        /// Definitions: tour 1 "Gece Turu" (30 min, tolerance 5) with points 1 "Kapı" (card
        /// 00000000A1) and 2 "Depo" (A2); staff 1 "Ali Veli" (B1); event 1 "Kırık Cam" (C1).
        /// </summary>
        public static void Tanimla()
        {
            DataBase.TurEkle(Data.ConSTR, "1", "Gece Turu", "30", "5");
            DataBase.kartEkle(Data.ConSTR, "Nokta", "Kapı", "Ön kapı", "00000000A1", 1, 1);
            DataBase.kartEkle(Data.ConSTR, "Nokta", "Depo", "Arka depo", "00000000A2", 1, 2);
            DataBase.TuraEkle(Data.ConSTR, "1", new List<string> { "1|1", "2|1" });
            DataBase.kartEkle(Data.ConSTR, "Personel", "Ali Veli", "Gece bekçisi", "00000000B1", 2, 1);
            DataBase.kartEkle(Data.ConSTR, "Olay", "Kırık Cam", "", "00000000C1", 3, 1);
        }

        /// <summary>Fresh databases with the definitions above, and kayitlar stored as the program stores a read.</summary>
        public static void Hazirla(RecordList kayitlar, string ini = "")
        {
            Sifirla(ini);
            Tanimla();
            string mesaj = "";
            Data.KayitlariBol(kayitlar, ref mesaj);
        }

        public static Record Kayit(string kart, int saat, int dakika, int saniye = 0)
        {
            return new Record { ReaderID = 777, CardID = kart, Time = new DateTime(2026, 12, 10, saat, dakika, saniye) };
        }

        /// <summary>
        /// A night: staff, point Kapı, an event a minute later, point Depo, an unknown card.
        /// </summary>
        public static RecordList Gece()
        {
            return new RecordList { Kayit("00000000B1", 22, 0), Kayit("00000000A1", 22, 1), Kayit("00000000C1", 22, 2),
                Kayit("00000000A2", 22, 10), Kayit("00000000FF", 22, 20) };
        }

        /// <summary>Runs eylem; meanwhile each window that appears is handed to yanit once.</summary>
        public static void Yanitla(Action eylem, Func<Form, bool> yanit)
        {
            var gorulen = new HashSet<Form>();
            var islenen = new HashSet<Form>();
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // Answered a tick after it is first seen, once its modal loop runs (Mono drops a
                // close or a click that comes sooner), and later, so that a window it opens has a
                // running timer too.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && !gorulen.Add(f) && islenen.Add(f))
                        f.BeginInvoke((Action)(() => { if (!yanit(f)) islenen.Remove(f); }));
            };
            timer.Start();
            try { eylem(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// A text of the language file. Mono sets Metinler up when it compiles a method that names
        /// it, which in a test could be before Sifirla has chosen the language.
        /// </summary>
        public static string Metin(string anahtar) { return Language.Metinler.Metin.Getir(anahtar); }

        /// <summary>The text of a MessageBox, which Mono keeps in a field of its form.</summary>
        public static string Mesaj(Form f)
        {
            return f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(a => a.FieldType == typeof(string)).Select(a => (string)a.GetValue(f)).FirstOrDefault(s => !string.IsNullOrEmpty(s) && s != f.Text);
        }

        public static bool MesajKutusu(Form f) { return f.GetType().Name == "MessageBoxForm"; }

        /// <summary>Clicks the button of a window by its text (Mono's dialogs have no names).</summary>
        public static void Dugme(Form f, string metin)
        {
            f.Controls.OfType<Button>().First(b => b.Text == metin).PerformClick();
        }

        /// <summary>Answers Mono's open or save dialog with a file.</summary>
        public static bool DosyaSec(Form f, string yol)
        {
            if (f.Text != "Save As" && f.Text != "Open") return false;
            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = yol;
            Dugme(f, f.Text == "Open" ? "Open" : "Save");
            return true;
        }

        /// <summary>The basic report, opened and searched over Data's dates.</summary>
        public static frmTemelRapor TemelRapor()
        {
            var rapor = new frmTemelRapor();
            rapor.Show();
            rapor.btnArastir_Click(null, EventArgs.Empty);
            return rapor;
        }

        /// <summary>Shows a window and waits until the window manager makes it the active one.</summary>
        public static void Ac(Form f)
        {
            f.Show(); f.Activate();
            for (int i = 0; i < 100 && Form.ActiveForm != f; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        public static void Tikla(Control kok, string ad) { ((Button)kok.Controls.Find(ad, true)[0]).PerformClick(); }

        public static T Ozel<T>(object nesne, string ad)
        {
            return (T)nesne.GetType().GetField(ad, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(nesne);
        }

        public static void Cagir(object nesne, string ad)
        {
            nesne.GetType().GetMethod(ad, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(nesne, new object[] { null, EventArgs.Empty });
        }
    }
}
