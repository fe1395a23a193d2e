using System.Drawing;
using System.Windows.Forms;

namespace Mesaj
{
    /// <summary>
    /// A small panel over a form that shows the progress of an import or export.
    /// </summary>
    public class IEMesaj
    {
        readonly Label panel;

        /// <summary>x is the panel's left edge on the form; null centres it.</summary>
        public IEMesaj(Form form, int? x, int genislik, int yukseklik)
        {
            panel = new Label
            {
                Name = "IEMesaj",
                Size = new Size(genislik, yukseklik),
                Location = new Point(x ?? (form.ClientSize.Width - genislik) / 2, (form.ClientSize.Height - yukseklik) / 2),
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = Color.LightYellow,
                TextAlign = ContentAlignment.MiddleCenter,
                Visible = false
            };
            form.Controls.Add(panel);
        }

        /// <summary>Shows the text in that colour, in bold when kalin is set.</summary>
        public void MesajGoster(string mesaj, Color renk, bool kalin)
        {
            panel.Text = mesaj;
            panel.ForeColor = renk;
            panel.Font = new Font(panel.Font, kalin ? FontStyle.Bold : FontStyle.Regular);
            MesajGoster(true);
        }

        public void MesajGoster(bool goster)
        {
            panel.Visible = goster;
            if (goster) panel.BringToFront();
            panel.Refresh();
        }
    }
}
