using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CALRAVEL.Rapor
{
    /// <summary>
    /// Saves a report grid as a PDF at Path/dosya: the title, the visible columns in display
    /// order, every visible row with its colour.
    /// </summary>
    public class PDFKaydet
    {
        public string Path;
        public string dosya;
        /// <summary>The number that the next row written gets in the first column (#).</summary>
        public int PdfRowIndex = 1;

        // Page margin, row height and the width of the # column, in points.
        const double kenar = 30, yukseklik = 16, noGenislik = 30;

        PdfDocument belge;

        static PDFKaydet()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        /// <summary>
        /// Writes the grid under its title on new pages, numbering the rows from PdfRowIndex on.
        /// son: the last grid of the file, which is then saved; otherwise the next call adds to it.
        /// </summary>
        public void ToPdf(DataGridView grid, string baslik, bool yatay, bool son)
        {
            if (belge == null) belge = new PdfDocument();
            var sutunlar = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            XFont font = new XFont("Arial", 8), kalin = new XFont("Arial", 8, XFontStyleEx.Bold), baslikFont = new XFont("Arial", 14, XFontStyleEx.Bold);
            PdfPage sayfa = null;
            XGraphics g = null;
            double y = 0;
            double[] genislikler = null;
            var satirlar = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).ToList();
            for (int i = 0; i <= satirlar.Count; i++)
            {
                if (g == null || y + yukseklik > sayfa.Height.Point - kenar)
                {
                    if (g != null) g.Dispose();
                    sayfa = belge.AddPage();
                    sayfa.Orientation = yatay ? PageOrientation.Landscape : PageOrientation.Portrait;
                    g = XGraphics.FromPdfPage(sayfa);
                    y = kenar;
                    if (i == 0)
                    {
                        g.DrawString(baslik, baslikFont, XBrushes.Black, new XRect(kenar, y, sayfa.Width.Point - 2 * kenar, 24), XStringFormats.Center);
                        y += 30;
                    }
                    double olcek = Math.Min(1, (sayfa.Width.Point - 2 * kenar - noGenislik) / Math.Max(1, sutunlar.Sum(c => c.Width)));
                    genislikler = sutunlar.Select(c => c.Width * olcek).ToArray();
                    Satir(g, y, "#", sutunlar.Select(c => c.HeaderText), genislikler, XColors.LightGray, kalin);
                    y += yukseklik;
                }
                if (i == satirlar.Count) break;
                DataGridViewRow satir = satirlar[i];
                Color renk = satir.DefaultCellStyle.BackColor;
                Satir(g, y, (PdfRowIndex++).ToString(), sutunlar.Select(c => satir.Cells[c.Index].FormattedValue == null ? "" : satir.Cells[c.Index].FormattedValue.ToString()),
                    genislikler, renk.IsEmpty ? XColor.Empty : XColor.FromArgb(renk.ToArgb()), font);
                y += yukseklik;
            }
            g.Dispose();
            if (son)
            {
                belge.Save(System.IO.Path.Combine(Path, dosya));
                belge = null;
            }
        }

        static void Satir(XGraphics g, double y, string no, System.Collections.Generic.IEnumerable<string> metinler, System.Collections.Generic.IEnumerable<double> genislikler, XColor renk, XFont font)
        {
            double x = kenar;
            foreach (var hucre in new[] { Tuple.Create(no, noGenislik) }.Concat(metinler.Zip(genislikler, Tuple.Create)))
            {
                var alan = new XRect(x, y, hucre.Item2, yukseklik);
                if (!renk.IsEmpty) g.DrawRectangle(new XSolidBrush(renk), alan);
                g.DrawRectangle(XPens.Gray, alan);
                g.DrawString(hucre.Item1, font, XBrushes.Black, new XRect(x + 2, y, hucre.Item2 - 4, yukseklik), XStringFormats.CenterLeft);
                x += hucre.Item2;
            }
        }
    }
}
