/*
 * Tests frmTurRaporu, the tour report. Ara builds fresh databases holding three point reads of
 * tour 1 on 10 Dec 2026, limits Data's dates to that day, opens the form and runs its search. One
 * test checks the run summary, its colours and the detail shown on Enter. The other adds plans,
 * whose column the ini line Plan=True shows, and checks how runs match them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Records;
using Xunit;

namespace CALRAVEL.Tests
{
    public class TurRaporTests
    {
        /// <summary>
        /// Tour 1 (30 min, tolerance 5): Kapı 22:00 and Depo 22:33, late; Kapı 23:00 opens a
        /// second run, in which Depo is missed.
        /// </summary>
        public static frmTurRaporu Ara(string ini = "")
        {
            // Kapı 22:00 and Depo 22:33 form the first run; Kapı at 23:00 starts a second run that
            // has no Depo read.
            Ortam.Hazirla(new RecordList { Ortam.Kayit("00000000A1", 22, 0), Ortam.Kayit("00000000A2", 22, 33), Ortam.Kayit("00000000A1", 23, 0) }, ini);
            // Both ends of the date range fall on the one day of the reads.
            Data.IlkTar = Data.SonTar = new DateTime(2026, 12, 10);
            var tur = new frmTurRaporu();
            tur.Show();
            Ortam.Cagir(tur, "btnArastir_Click");
            return tur;
        }

        /// <summary>
        /// Finds a DataGridView by name anywhere inside the form.
        /// </summary>
        static DataGridView Grid(Form f, string ad) { return (DataGridView)f.Controls.Find(ad, true)[0]; }

        /// <summary>
        /// Reads the given cells of one row as objects, so a row can be compared with one array.
        /// </summary>
        static object[] Satir(DataGridView g, int i, params string[] sutunlar) { return sutunlar.Select(s => g.Rows[i].Cells[s].Value).ToArray(); }

        [Fact]
        public void TurlarVaktindeGecVeGidilmemisSayilir()
        {
            using (var tur = Ara())
            {
                DataGridView ozet = Grid(tur, "dgvOzet");
                Assert.Equal(2, ozet.Rows.Count);
                Assert.True(ozet.DisplayedRowCount(false) > 0);
                // Run 1 took 33 minutes from Kapı to Depo, with one point on time and one late.
                // Run 2 has only Kapı, 0 minutes and Depo missed, so its row is pink.
                Assert.Equal(new object[] { new TimeSpan(22, 0, 0), 2, 1, 1, 0, "33 dk" }, Satir(ozet, 0, "Saat", "Toplam", "Vaktinde", "Gec", "Gidilmemis", "Uzunluk"));
                Assert.Equal(new object[] { new TimeSpan(23, 0, 0), 2, 1, 0, 1, "0 dk" }, Satir(ozet, 1, "Saat", "Toplam", "Vaktinde", "Gec", "Gidilmemis", "Uzunluk"));
                Assert.Equal(Color.LightPink, ozet.Rows[1].DefaultCellStyle.BackColor);
                // Enter on a cell of row 1 fills dgvAyrinti with that run's points.
                ozet.CurrentCell = ozet.Rows[1].Cells[1];
                tur.GetType().GetMethod("dgvOzet_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tur, new object[] { ozet, new KeyEventArgs(Keys.Return) });
                DataGridView ayrinti = Grid(tur, "dgvAyrinti");
                Assert.Equal(new object[] { "Kapı", "Vaktinde" }, Satir(ayrinti, 0, "Nokta", "Sonuc"));
                Assert.Equal(new object[] { "Depo", "Gidilmemiş" }, Satir(ayrinti, 1, "Nokta", "Sonuc"));
                Assert.Equal(Color.LightPink, ayrinti.Rows[1].DefaultCellStyle.BackColor);
            }
        }

        [Fact]
        public void PlanliTurlarEslesirYaDaGidilmemisGorunur()
        {
            using (var tur = Ara("[Hid]\nPlan=True\n"))
            {
                // Tour 2 is planned at 22:00, when tour 1 ran, and did not run.
                DataBase.TurEkle(Data.ConSTR, "2", "Sabah Turu", "30", "5");
                Data.TurDoldur();
                // NonQuerySqliYaz returns "" when the insert succeeds. Each plan covers all seven
                // days: tour 1 at 22:03 and 23:30, and tour 2 at 22:00.
                Assert.Equal("", DataBase.NonQuerySqliYaz(Data.ConSTR, "insert into Program (TurID, Baslangic, Gun0, Gun1, Gun2, Gun3, Gun4, Gun5, Gun6) values (1, #22:03:00#, true, true, true, true, true, true, true), (1, #23:30:00#, true, true, true, true, true, true, true), (2, #22:00:00#, true, true, true, true, true, true, true)"));
                Ortam.Cagir(tur, "btnArastir_Click");
                DataGridView ozet = Grid(tur, "dgvOzet");
                Assert.True(ozet.Columns["Plan"].Visible);
                // Four rows: the 22:00 run matched to the 22:03 plan, the 23:00 run with no plan,
                // the 23:30 plan with no run, and tour 2's plan at 22:00.
                Assert.Equal(4, ozet.Rows.Count);
                Assert.Equal(new object[] { "Sabah Turu", new TimeSpan(22, 0, 0), "Planlı" }, Satir(ozet, 3, "Tour", "Saat", "Plan"));
                Assert.Equal(new object[] { "Planlı", new TimeSpan(22, 3, 0) }, Satir(ozet, 0, "Plan", "PlanZaman"));
                Assert.Equal(new object[] { "Plansız", null }, Satir(ozet, 1, "Plan", "PlanZaman"));
                // The 23:30 plan had no run: every point missed.
                Assert.Equal(new object[] { new TimeSpan(23, 30, 0), 2, 0, 0, 2, "Planlı" }, Satir(ozet, 2, "Saat", "Toplam", "Vaktinde", "Gec", "Gidilmemis", "Plan"));
                Assert.Equal(Color.LightCoral, ozet.Rows[2].DefaultCellStyle.BackColor);
            }
        }
    }
}
