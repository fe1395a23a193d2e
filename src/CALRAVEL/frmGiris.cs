using System;
using System.Drawing;
using System.Windows.Forms;
using static Language.Metinler;

namespace CALRAVEL
{
    /// <summary>
    /// The login at the start: Data.Yetki comes from DataBase.Login; a wrong pair is refused and
    /// asked again, and cancel ends the program.
    /// </summary>
    public class frmGiris : Form
    {
        TextBox txtKullanici = new TextBox { Name = "txtKullanici", Location = new Point(100, 15), Size = new Size(160, 20) };
        TextBox txtSifre = new TextBox { Name = "txtSifre", Location = new Point(100, 45), Size = new Size(160, 20), PasswordChar = '*' };
        Button btnTamam = new Button { Name = "btnTamam", Location = new Point(104, 80), Size = new Size(75, 23) };
        Button btnIptal = new Button { Name = "btnIptal", Location = new Point(185, 80), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

        public frmGiris()
        {
            Name = "frmGiris";
            Text = Metin.Getir("txt401");
            ClientSize = new Size(280, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false; MinimizeBox = false;
            btnTamam.Text = Metin.Getir("txt405");
            btnIptal.Text = Metin.Getir("txt406");
            Controls.AddRange(new Control[] {
                new Label { Text = Metin.Getir("txt403"), Location = new Point(12, 18), AutoSize = true },
                new Label { Text = Metin.Getir("txt404"), Location = new Point(12, 48), AutoSize = true },
                txtKullanici, txtSifre, btnTamam, btnIptal });
            AcceptButton = btnTamam;
            CancelButton = btnIptal;
            btnTamam.Click += btnTamam_Click;
        }

        private void btnTamam_Click(object sender, EventArgs e)
        {
            // Login takes the password as a condition; an empty one is a null Pass, as Sifre stores it.
            string sifre = txtSifre.Text == "" ? "Pass is null" : "Pass='" + txtSifre.Text.Replace("'", "''") + "'";
            Data.Yetki = DataBase.Login(Data.ConSTR, txtKullanici.Text.Trim(), sifre);
            if (Data.Yetki == 0)
            {
                MessageBox.Show(Metin.Getir("txt402"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSifre.Clear(); txtSifre.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
