using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using static Language.Metinler;

namespace CALRAVEL
{
    /// <summary>
    /// Registers a card as a point or a staff member (Data.hangiTablo, Data.TypeID). Opened from
    /// the basic report, it takes the card number from Data.KartIDNo and turns that card's unknown
    /// (type 5) rows into rows of the new point or staff member.
    /// </summary>
    public class frmOkuyucuKaydet : Form
    {
        TextBox txtKart = new TextBox { Name = "txtKart", Location = new Point(100, 15), Size = new Size(200, 20) };
        TextBox txtIsim = new TextBox { Name = "txtIsim", Location = new Point(100, 45), Size = new Size(200, 20) };
        TextBox txtAciklama = new TextBox { Name = "txtAciklama", Location = new Point(100, 75), Size = new Size(200, 20) };
        Button btnKaydet = new Button { Name = "btnKaydet", Location = new Point(144, 110), Size = new Size(75, 23) };
        Button btnIptal = new Button { Name = "btnIptal", Location = new Point(225, 110), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

        public frmOkuyucuKaydet()
        {
            Name = "frmOkuyucuKaydet";
            ClientSize = new Size(320, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false; MinimizeBox = false;
            btnKaydet.Text = Metin.Getir("txt419");
            btnIptal.Text = Metin.Getir("txt406");
            Controls.AddRange(new Control[] {
                new Label { Text = Metin.Getir("txt324"), Location = new Point(12, 18), AutoSize = true },
                new Label { Text = Metin.Getir("txt418"), Location = new Point(12, 48), AutoSize = true },
                new Label { Text = Metin.Getir("txt4"), Location = new Point(12, 78), AutoSize = true },
                txtKart, txtIsim, txtAciklama, btnKaydet, btnIptal });
            AcceptButton = btnKaydet;
            CancelButton = btnIptal;
            txtIsim.KeyPress += Data.txtKontrol;
            txtAciklama.KeyPress += Data.txtKontrol;
            btnKaydet.Click += btnKaydet_Click;
            Load += (s, e) =>
            {
                Text = Metin.Getir(Data.hangiTablo == "Nokta" ? "txt125" : "txt196");
                txtKart.Text = Data.KartIDNo;
                txtKart.ReadOnly = Data.TemelRapordanmiGeliyor;
            };
            FormClosed += (s, e) => Data.TemelRapordanmiGeliyor = false;
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            string kart = txtKart.Text.Trim(), isim = txtIsim.Text.Trim();
            string hata = isim == "" ? "txt422" : DataBase.kartVarmi(Data.ConSTR, kart) ? "txt420" : DataBase.isimVarmi(Data.ConSTR, isim, Data.hangiTablo) ? "txt421" : "";
            if (hata != "")
            {
                MessageBox.Show(Metin.Getir(hata), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int no = DataBase.enBuyukNo(Data.ConSTR, Data.TypeID).ToInt32() + 1;
            DataBase.kartEkle(Data.ConSTR, Data.hangiTablo, isim, txtAciklama.Text.Trim(), kart, Data.TypeID, no);
            // The reverse of DataBase.kartSil: the card's unknown rows become the new member's.
            using (OleDbConnection cn = new OleDbConnection(Data.ConSTRTemelRapor))
            {
                cn.Open();
                OleDbCommand cm = new OleDbCommand("Update TemelRapor set " + (Data.TypeID == 1 ? "NoktaID" : "PersonelID") + "=[@No], TypeID=[@TypeID] where TypeID=5 and CardID=[@CardID]", cn);
                cm.Parameters.AddWithValue("@No", no);
                cm.Parameters.AddWithValue("@TypeID", (int)Data.TypeID);
                cm.Parameters.AddWithValue("@CardID", kart);
                cm.ExecuteNonQuery();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
