/*
 * Tests frmTemelRapor, the basic report, over the night from Ortam.Gece. The constructor stores
 * those five reads in TemelRapor through Hazirla and again in Temp, so both tables start alike.
 * Tests set the form's filters and call btnArastir_Click to search again, and answer its dialogs
 * through Ortam.Yanitla. They check the grid rows, column settings kept between two openings of
 * the form, deletion of the shown rows, and registration of an unknown card as a point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CALRAVEL.Tests
{
    public class TemelRaporTests
    {
        public TemelRaporTests()
        {
            // Hazirla empties the databases, adds the definitions and splits the reads;
            // Data.IlkTar to Data.SonTar then span all of December.
            Ortam.Hazirla(Ortam.Gece());
            // Temp gets the same reads so that deleting from the report can be checked in both
            // tables.
            DataBase.KayitlariGir(Data.ConTempSTR, Ortam.Gece());
        }

        [Fact]
        public void SuzgeclerVeSaatAraligi()
        {
            using (var rapor = Ortam.TemelRapor())
            {
                // Reader 777 together with point 2 leaves only Depo's row.
                rapor.cmbReader.SelectedValue = 777;
                ((ComboBox)rapor.Controls.Find("cmbNoktaID", true)[0]).SelectedValue = 2;
                rapor.btnArastir_Click(null, EventArgs.Empty);
                Assert.Equal("Depo", rapor.dgvTemelRapor.Rows.Cast<DataGridViewRow>().Single().Cells["Point"].Value);
                ((ComboBox)rapor.Controls.Find("cmbNoktaID", true)[0]).SelectedIndex = 0;
                // A daily window from 22:05 to 22:15 keeps Depo (22:10) alone.
                ((DateTimePicker)rapor.Controls.Find("dtpIlkZaman", true)[0]).Value = new DateTime(2026, 1, 1, 22, 5, 0);
                ((DateTimePicker)rapor.Controls.Find("dtpSonZaman", true)[0]).Value = new DateTime(2026, 1, 1, 22, 15, 0);
                rapor.btnArastir_Click(null, EventArgs.Empty);
                Assert.Equal("Depo", rapor.dgvTemelRapor.Rows.Cast<DataGridViewRow>().Single().Cells["Point"].Value);
                // A window across midnight, 23:00 to 21:00, leaves the night's reads out.
                ((DateTimePicker)rapor.Controls.Find("dtpIlkZaman", true)[0]).Value = new DateTime(2026, 1, 1, 23, 0, 0);
                ((DateTimePicker)rapor.Controls.Find("dtpSonZaman", true)[0]).Value = new DateTime(2026, 1, 1, 21, 0, 0);
                rapor.btnArastir_Click(null, EventArgs.Empty);
                Assert.Equal(0, rapor.dgvTemelRapor.Rows.Count);
                // Continuous: from the first date and time to the last, whatever the hour.
                ((CheckBox)rapor.Controls.Find("cbDevamEden", true)[0]).Checked = true;
                // With continuous on, the search runs from 1 Dec 23:00 to 31 Dec 21:00 as one
                // span, which takes in the reads of 10 Dec and gives the same four rows as no time
                // filter.
                rapor.btnArastir_Click(null, EventArgs.Empty);
                Assert.Equal(4, rapor.dgvTemelRapor.Rows.Count);
                // Type 3 also finds the event folded into a point's row.
                ((ComboBox)rapor.Controls.Find("cmbTypeID", true)[0]).SelectedValue = 3;
                rapor.btnArastir_Click(null, EventArgs.Empty);
                Assert.Equal("Kırık Cam", rapor.dgvTemelRapor.Rows.Cast<DataGridViewRow>().Single().Cells["Event"].Value);
            }
        }

        [Fact]
        public void IkinciOlayKendiSatirindaGorunur()
        {
            // Kapı 22:01, Kırık Cam 22:02 and Açık Kapı 22:02:30: only the first event folds into Kapı's row.
            DataBase.kartEkle(Data.ConSTR, "Olay", "Açık Kapı", "", "00000000C2", 3, 2);
            string mesaj = "";
            // Only the new read is split, since TemelRapor already holds the night; the report
            // then shows staff at 22:00, Kapı with Kırık Cam, then Açık Kapı on its own.
            Data.KayitlariBol(new Records.RecordList { Ortam.Kayit("00000000C2", 22, 2, 30) }, ref mesaj);
            using (var rapor = Ortam.TemelRapor())
            {
                var satirlar = rapor.dgvTemelRapor.Rows.Cast<DataGridViewRow>().ToList();
                Assert.Equal(new object[] { "Kapı", "Kırık Cam" }, new[] { satirlar[1].Cells["Point"].Value, satirlar[1].Cells["Event"].Value });
                Assert.Equal(new object[] { "Olay", "Açık Kapı" }, new[] { satirlar[2].Cells["TypeID"].Value, satirlar[2].Cells["Event"].Value });
            }
        }

        [Fact]
        public void SutunlarGizlenirGenisliklerSaklanir()
        {
            using (var rapor = Ortam.TemelRapor())
            {
                // The column chooser frmTRHideColumn has a checkbox named Person; unchecking it
                // and closing the chooser hides that column of the report.
                Ortam.Yanitla(() => Ortam.Tikla(rapor, "btnSutunSec"), f =>
                {
                    if (f.Name != "frmTRHideColumn") return false;
                    ((CheckBox)f.Controls.Find("Person", false)[0]).Checked = false;
                    f.Close();
                    return true;
                });
                Assert.False(rapor.dgvTemelRapor.Columns["Person"].Visible);
                // The width is set by hand before closing; the second opening must come back with
                // 177 and with Person still hidden, so both settings outlive the form.
                rapor.dgvTemelRapor.Columns["Point"].Width = 177;
                rapor.Close();
            }
            using (var rapor = Ortam.TemelRapor())
            {
                Assert.False(rapor.dgvTemelRapor.Columns["Person"].Visible);
                Assert.Equal(177, rapor.dgvTemelRapor.Columns["Point"].Width);
            }
        }

        [Fact]
        public void GosterilenKayitlarSilinir()
        {
            // At Yetki 0, as Sifirla sets it, the delete button is hidden; at Yetki 2 it is shown.
            using (var rapor = Ortam.TemelRapor())
                Assert.False(rapor.Controls.Find("btnRaporSil", true)[0].Visible);
            Data.Yetki = 2;
            using (var rapor = Ortam.TemelRapor())
            {
                Assert.True(rapor.Controls.Find("btnRaporSil", true)[0].Visible);
                ((ComboBox)rapor.Controls.Find("cmbNoktaID", true)[0]).SelectedValue = 1;
                rapor.btnArastir_Click(null, EventArgs.Empty);
                // The confirmation box is answered by clicking its button with the text Yes.
                Ortam.Yanitla(() => Ortam.Tikla(rapor, "btnRaporSil"), f => { if (!Ortam.MesajKutusu(f)) return false; Ortam.Dugme(f, "Yes"); return true; });
                // After deleting, the grid is left with no data source.
                Assert.Null(rapor.dgvTemelRapor.DataSource);
                ((ComboBox)rapor.Controls.Find("cmbNoktaID", true)[0]).SelectedIndex = 0;
                rapor.btnArastir_Click(null, EventArgs.Empty);
            }
            // Kapı's read went from both tables; the event folded into its row, a minute later, stays.
            foreach (string cn in new[] { Data.ConSTRTemelRapor, Data.ConTempSTR })
                Assert.Equal(new[] { "00000000A2", "00000000B1", "00000000C1", "00000000FF" },
                    DataBase.tabloOlustur(cn, "select CardID from " + (cn == Data.ConTempSTR ? "Temp" : "TemelRapor") + " order by CardID").AsEnumerable().Select(r => r[0]));
        }

        [Fact]
        public void TanimsizKartNoktaOlarakKaydedilir()
        {
            Data.Yetki = 2;
            var uyarilar = new List<string>();
            // Builds the answer for one registration try: message boxes are recorded and closed,
            // and frmOkuyucuKaydet, which must open with card FF, gets the name and has its save
            // button clicked. It is closed if saving left it open.
            Func<string, Func<Form, bool>> kaydet = isim => f =>
            {
                if (Ortam.MesajKutusu(f)) { uyarilar.Add(Ortam.Mesaj(f)); f.Close(); return true; }
                if (f.Name != "frmOkuyucuKaydet") return false;
                Assert.Equal("00000000FF", f.Controls.Find("txtKart", true)[0].Text);
                f.Controls.Find("txtIsim", true)[0].Text = isim;
                Ortam.Tikla(f, "btnKaydet");
                if (f.Visible) f.Close();
                return true;
            };
            Action<frmTemelRapor, string> sagTikla = (rapor, isim) =>
            {
                // A right-button mouse-up on column 0, row 3, the unknown card's row, puts that
                // card in Data.KartIDNo; then the add-as-point item of the context menu is
                // clicked.
                rapor.GetType().GetMethod("dgvTemelRapor_CellMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(rapor, new object[] { null, new DataGridViewCellMouseEventArgs(0, 3, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)) });
                Assert.Equal("00000000FF", Data.KartIDNo);
                Ortam.Yanitla(() => Ortam.Ozel<ToolStripMenuItem>(rapor, "cmsEkleNokta").PerformClick(), kaydet(isim));
            };
            using (var rapor = Ortam.TemelRapor())
            {
                // "Kapı" is already a point name, so the first try is refused. "Bahçe" is saved,
                // and "Bahçe 2" is then refused because card FF is now registered.
                sagTikla(rapor, "Kapı");
                Assert.Equal(new[] { "Bu isim zaten kayıtlı." }, uyarilar);
                sagTikla(rapor, "Bahçe");
                sagTikla(rapor, "Bahçe 2");
                Assert.Equal("Bu kart zaten kayıtlı.", uyarilar.Last());
            }
            using (var rapor = Ortam.TemelRapor())
            {
                // A new report shows row 3 as point Bahçe instead of an unknown card.
                DataGridViewRow satir = rapor.dgvTemelRapor.Rows[3];
                Assert.Equal(new object[] { "Nokta", "Bahçe" }, new[] { satir.Cells["TypeID"].Value, satir.Cells["Point"].Value });
            }
            // Points 1 and 2 come from Tanimla, so Bahçe gets 3 and enBuyukNo for type 1 gives
            // "3".
            Assert.Equal("3", DataBase.enBuyukNo(Data.ConSTR, 1));
        }
    }
}
