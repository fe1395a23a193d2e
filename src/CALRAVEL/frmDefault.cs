using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Records;
using WinFormsControls;
using static Language.Metinler;

namespace CALRAVEL
{
    /// <summary>
    /// The main MDI window: the reports, record reading, and the import and export of records and
    /// definitions.
    /// </summary>
    public class frmDefault : Form
    {
        MenuStrip menu = new MenuStrip { Name = "menu" };
        TransparentLabel lblSurum = new TransparentLabel { Name = "lblSurum", Dock = DockStyle.Bottom, Height = 20, TextAlign = ContentAlignment.MiddleRight, ForeColor = Color.White };

        public frmDefault()
        {
            Name = "frmDefault";
            Text = "CALRAVEL";
            IsMdiContainer = true;
            ClientSize = new Size(1000, 650);
            StartPosition = FormStartPosition.CenterScreen;
            ToolStripMenuItem aktar = new ToolStripMenuItem(Metin.Getir("txt408")) { Name = "mnuAktar" };
            aktar.DropDownItems.AddRange(new ToolStripItem[] {
                Oge("mnuKayitIceAktar", "txt409", KayitIceAktar), Oge("mnuKayitDisaAktar", "txt410", KayitDisaAktar),
                Oge("mnuTanimDisaAktar", "txt411", TanimDisaAktar), Oge("mnuTanimIceAktar", "txt412", TanimIceAktar) });
            menu.Items.AddRange(new ToolStripItem[] {
                Oge("mnuTemelRapor", "txt249", (s, e) => Ac("frmTemelRapor", () => new frmTemelRapor())),
                Oge("mnuTurRaporu", "txt267", (s, e) => Ac("frmTurRaporu", () => new frmTurRaporu())),
                Oge("mnuKayitlariAl", "txt407", (s, e) => Ac("frmKayitlariAl", () => new frmKayitlariAl())),
                aktar });
            MainMenuStrip = menu;
            lblSurum.Text = AssemblyInfo.Product + " " + AssemblyInfo.Version;
            Controls.Add(lblSurum);
            Controls.Add(menu);
        }

        static ToolStripMenuItem Oge(string ad, string metin, EventHandler tikla)
        {
            ToolStripMenuItem oge = new ToolStripMenuItem(Metin.Getir(metin)) { Name = ad };
            oge.Click += tikla;
            return oge;
        }

        /// <summary>Brings an open window forward instead of opening it twice.</summary>
        void Ac(string ad, Func<Form> yeni)
        {
            Form frm = Data.pencereKontrol(ad);
            if (frm == null)
            {
                frm = yeni();
                frm.MdiParent = this;
                frm.Show();
            }
            else frm.Activate();
        }

        static void Sonuc(bool oldu, string mesaj = "")
        {
            MessageBox.Show((Metin.Getir(oldu ? "txt413" : "txt163") + "\n" + mesaj).Trim(), "", MessageBoxButtons.OK, oldu ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        void KayitIceAktar(object sender, EventArgs e)
        {
            RecordList kayitlar;
            if (!ImportExport.RaporuIceAktar(out kayitlar, this)) { Sonuc(false); return; }
            string mesaj = DataBase.KayitlariGir(Data.ConTempSTR, kayitlar);
            Sonuc(mesaj == "" && !Data.KayitlariBol(kayitlar, ref mesaj), mesaj);
        }

        void KayitDisaAktar(object sender, EventArgs e)
        {
            Sonuc(Data.Veriler.RaporuDisaAktar());
        }

        void TanimDisaAktar(object sender, EventArgs e)
        {
            Sonuc(DataBase.TumTablolar(Data.ConSTR).TanimiDisaAktar());
        }

        void TanimIceAktar(object sender, EventArgs e)
        {
            DataSet ds;
            if (!ImportExport.TanimiIceAktar(out ds, this)) { Sonuc(false); return; }
            // The open windows hold the old definitions.
            Data.PenceleriKapat();
            bool oldu = DataBase.TabloyuDegistir(Data.ConSTR, ds);
            Data.TurDoldur();
            Sonuc(oldu);
        }
    }
}
