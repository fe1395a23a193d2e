using System;
using System.Drawing;
using System.Windows.Forms;
using CALRAVEL.Rapor;
using static Language.Metinler;

namespace CALRAVEL.EMail
{
    /// <summary>
    /// Sends the report form named by Tag as a PDF, through EMail.email.MailGonder, with the
    /// server settings of V1200.ini's [Email] section.
    /// </summary>
    public class frmEmailGonder : Form
    {
        TextBox txtKime = new TextBox { Name = "txtKime", Location = new Point(80, 15), Size = new Size(360, 20) };
        TextBox txtKonu = new TextBox { Name = "txtKonu", Location = new Point(80, 45), Size = new Size(360, 20) };
        TextBox txtMesaj = new TextBox { Name = "txtMesaj", Location = new Point(80, 75), Size = new Size(360, 120), Multiline = true };
        Button btnGonder = new Button { Name = "btnGonder", Location = new Point(284, 205), Size = new Size(75, 23) };
        Button btnIptal = new Button { Name = "btnIptal", Location = new Point(365, 205), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

        public frmEmailGonder()
        {
            Name = "frmEmailGonder";
            Text = Metin.Getir("txt71");
            ClientSize = new Size(460, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false; MinimizeBox = false;
            btnGonder.Text = Metin.Getir("txt426");
            btnIptal.Text = Metin.Getir("txt406");
            Controls.AddRange(new Control[] {
                new Label { Text = Metin.Getir("txt423"), Location = new Point(12, 18), AutoSize = true },
                new Label { Text = Metin.Getir("txt424"), Location = new Point(12, 48), AutoSize = true },
                new Label { Text = Metin.Getir("txt425"), Location = new Point(12, 78), AutoSize = true },
                txtKime, txtKonu, txtMesaj, btnGonder, btnIptal });
            CancelButton = btnIptal;
            btnGonder.Click += btnGonder_Click;
        }

        private void btnGonder_Click(object sender, EventArgs e)
        {
            // Tag must hold the Name of an open report form; otherwise rapor is null and the next
            // line throws.
            Form rapor = Application.OpenForms[Tag.ToString()];
            // Tour reports print their summary grid and other reports the base grid. The search
            // includes nested controls, and the first match is taken.
            DataGridView grid = (DataGridView)rapor.Controls.Find(rapor is frmTurRaporu ? "dgvOzet" : "dgvTemelRapor", true)[0];
            PDFKaydet pdf = new PDFKaydet();
            pdf.Path = System.IO.Path.GetTempPath();
            // The timestamp keeps repeated sends from overwriting the same temp file.
            pdf.dosya = rapor.Text + "_" + DateTime.Now.ToString("dd_MM_yyyy_HH_mm_ss") + ".pdf";
            // Row numbers restart at 1 for each mail.
            pdf.PdfRowIndex = 1;
            // son is true, so the file is saved here before MailGonder attaches it.
            pdf.ToPdf(grid, rapor.Text, Data.inifile.GetirBool("PrintSetup", "Yatay", false), true);
            // MailGonder deletes the file once it is sent.
            string sonuc = global::EMail.email.MailGonder(Language.iniFiles.Getir("Email", "Host", ""), Data.inifile.GetirSayi("Email", "Port", 25),
                Language.iniFiles.Getir("Email", "User", ""), Language.iniFiles.Getir("Email", "Password", ""),
                Language.iniFiles.Getir("Email", "From", ""), Language.iniFiles.Getir("Email", "DisplayName", ""),
                txtKime.Text, txtKonu.Text, txtMesaj.Text, System.IO.Path.Combine(pdf.Path, pdf.dosya),
                Data.inifile.GetirBool("Email", "SSL", false), Data.inifile.GetirBool("Email", "Receipt", false));
            if (sonuc != "")
            {
                MessageBox.Show(sonuc == "Internet" ? Metin.Getir("txt427") : sonuc, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // An "Internet" result keeps the dialog open for another try. Any other error is
                // shown, and the dialog still closes.
                if (sonuc == "Internet") return;
            }
            Close();
        }
    }
}
