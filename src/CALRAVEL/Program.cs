/*
 * Starts the desktop application: loads the language texts, stops with text txt400 when
 * DataBase.OleKontrol rejects Data.ConSTR, then shows frmGiris modally and runs frmDefault only
 * after that dialog returns OK.
 */
using System;
using System.Windows.Forms;
using Language;

namespace CALRAVEL
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Touching the texts first asks for the language on the first run.
            LanguageTexts metin = Metinler.Metin;
            if (!DataBase.OleKontrol(Data.ConSTR))
            {
                MessageBox.Show(metin.Getir("txt400"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            using (frmGiris giris = new frmGiris())
            {
                // Cancelling or closing the login dialog ends the program without opening the main
                // form.
                if (giris.ShowDialog() != DialogResult.OK) return;
            }
            Application.Run(new frmDefault());
        }
    }
}
