// Stand-in for DGVPrinterHelper.DGVPrinter, outside code that no package registry serves. It has
// only the members that CALRAVEL's reports set and call, written from those callers:
// PrintPreviewDataGridView lays the grid out on pages (title, subtitle, the visible columns in
// display order with the widths given, the rows, in colour when asked, page numbers, the page's
// margins and orientation) and shows them in a PrintPreviewDialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("CALRAVEL.Tests")]

namespace DGVPrinterHelper
{
    public class DGVPrinter
    {
        public enum ColumnWidthSetting { Porportional, DataWidth, CellWidth }

        /// <summary>One printed row: its cell texts, its colour and its height.</summary>
        internal class Satir
        {
            public string[] Metinler;
            public Color Renk;
            public float Yukseklik;
        }

        readonly PrintDocument belge = new PrintDocument();
        DataGridView grid;
        bool renkli;
        List<DataGridViewColumn> sutunlar;
        float[] genislikler;
        int sayfa;

        /// <summary>The rows of each page, laid out when the first page is drawn.</summary>
        internal List<List<Satir>> Sayfalar;

        public DGVPrinter()
        {
            ColumnWidths = new Dictionary<string, float>();
            PrintDialogSettings = new PrintDialog();
            PrintMargins = new Margins(0, 0, 0, 0);
            TitleFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
            SubTitleFont = new Font(FontFamily.GenericSansSerif, 8);
            PageText = "";
            PageSeparator = " / ";
            belge.BeginPrint += (s, e) => { Sayfalar = null; sayfa = 0; };
            belge.PrintPage += SayfaCiz;
        }

        public string Title { get; set; }
        public Font TitleFont { get; set; }
        public string SubTitle { get; set; }
        public Font SubTitleFont { get; set; }
        public StringAlignment SubTitleAlignment { get; set; }
        public StringFormatFlags SubTitleFormatFlags { get; set; }
        public StringFormatFlags CellFormatFlags { get; set; }
        public StringAlignment HeaderCellAlignment { get; set; }
        public Dictionary<string, float> ColumnWidths { get; private set; }
        /// <summary>
        /// This stub stores ColumnWidth but never reads it, whereas DGVPrinter uses it to pick how
        /// column widths are sized.
        /// </summary>
        public ColumnWidthSetting ColumnWidth { get; set; }
        public string PageText { get; set; }
        public string PageSeparator { get; set; }
        public bool PageNumbers { get; set; }
        public bool ShowTotalPageNumber { get; set; }
        public bool PageNumberInHeader { get; set; }
        public float FooterSpacing { get; set; }
        public Margins PrintMargins { get; set; }
        public PageSettings PageSettings { get { return belge.DefaultPageSettings; } }
        public PrinterSettings PrintSettings { get { return belge.PrinterSettings; } }
        public PrintDialog PrintDialogSettings { get; private set; }
        public Icon PreviewDialogIcon { get; set; }

        public void PrintPreviewDataGridView(DataGridView dgv, bool colour)
        {
            grid = dgv;
            renkli = colour;
            belge.DocumentName = Title;
            using (var onizleme = new PrintPreviewDialog())
            {
                onizleme.Document = belge;
                if (PreviewDialogIcon != null) onizleme.Icon = PreviewDialogIcon;
                onizleme.WindowState = FormWindowState.Maximized;
                // Mono's preview leaves its print button without an action: it prints the document here.
                foreach (ToolBar arac in onizleme.Controls.OfType<ToolBar>())
                    arac.ButtonClick += (s, e) =>
                    {
                        if (arac.Buttons.IndexOf(e.Button) != 0) return;
                        // The preview left its own controller on the document.
                        belge.PrintController = new StandardPrintController();
                        belge.Print();
                    };
                onizleme.ShowDialog();
            }
        }

        float Basliklar(Graphics g, RectangleF alan)
        {
            float y = alan.Top;
            using (var ortala = new StringFormat { Alignment = StringAlignment.Center })
                if (!string.IsNullOrEmpty(Title))
                {
                    g.DrawString(Title, TitleFont, Brushes.Black, new RectangleF(alan.Left, y, alan.Width, TitleFont.GetHeight(g) * 2), ortala);
                    y += g.MeasureString(Title, TitleFont, (int)alan.Width).Height + 4;
                }
            if (!string.IsNullOrEmpty(SubTitle))
                using (var bicim = new StringFormat(SubTitleFormatFlags) { Alignment = SubTitleAlignment })
                {
                    SizeF boyut = g.MeasureString(SubTitle, SubTitleFont, (int)alan.Width, bicim);
                    g.DrawString(SubTitle, SubTitleFont, Brushes.Black, new RectangleF(alan.Left, y, alan.Width, boyut.Height + 2), bicim);
                    y += boyut.Height + 6;
                }
            return y;
        }

        float Yukseklik(Graphics g, string[] metinler, Font font)
        {
            float h = font.GetHeight(g) + 4;
            using (var bicim = new StringFormat(CellFormatFlags))
                for (int i = 0; i < metinler.Length; i++)
                    h = Math.Max(h, g.MeasureString(metinler[i], font, (int)Math.Max(1, genislikler[i] - 4), bicim).Height + 4);
            return h;
        }

        /// <summary>Splits the visible rows into pages that fit below the titles and headers.</summary>
        void Yerlestir(Graphics g, RectangleF alan)
        {
            sutunlar = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            genislikler = sutunlar.Select(c => ColumnWidths.ContainsKey(c.Name) ? ColumnWidths[c.Name] : c.Width).ToArray();
            float toplam = genislikler.Sum();
            if (toplam > alan.Width) genislikler = genislikler.Select(w => w * alan.Width / toplam).ToArray();

            Font font = grid.DefaultCellStyle.Font ?? grid.Font;
            float basla = Basliklar(g, alan) + Yukseklik(g, sutunlar.Select(c => c.HeaderText).ToArray(), font);
            float alt = alan.Bottom - (PageNumbers ? font.GetHeight(g) + FooterSpacing : 0);
            Sayfalar = new List<List<Satir>> { new List<Satir>() };
            float y = basla;
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (!row.Visible) continue;
                // Only the row's BackColor is kept here, and text is always printed black in the
                // grid's default font, whereas DGVPrinter prints cells with their own styles.
                var satir = new Satir
                {
                    Metinler = sutunlar.Select(c => row.Cells[c.Index].FormattedValue == null ? "" : row.Cells[c.Index].FormattedValue.ToString()).ToArray(),
                    Renk = row.DefaultCellStyle.BackColor
                };
                float h = satir.Yukseklik = Yukseklik(g, satir.Metinler, font);
                if (y + h > alt && Sayfalar.Last().Count > 0)
                {
                    Sayfalar.Add(new List<Satir>());
                    y = basla;
                }
                Sayfalar.Last().Add(satir);
                y += h;
            }
        }

        void Satir_(Graphics g, float x, float y, string[] metinler, Color renk, Font font, StringAlignment hiza, float h)
        {
            using (var bicim = new StringFormat(CellFormatFlags) { Alignment = hiza, LineAlignment = StringAlignment.Center })
                for (int i = 0; i < metinler.Length; i++)
                {
                    var hucre = new RectangleF(x, y, genislikler[i], h);
                    if (!renk.IsEmpty)
                        using (var firca = new SolidBrush(renk)) g.FillRectangle(firca, hucre);
                    g.DrawRectangle(Pens.Gray, hucre.X, hucre.Y, hucre.Width, hucre.Height);
                    g.DrawString(metinler[i], font, Brushes.Black, new RectangleF(hucre.X + 2, hucre.Y, hucre.Width - 4, hucre.Height), bicim);
                    x += genislikler[i];
                }
        }

        void SayfaCiz(object sender, PrintPageEventArgs e)
        {
            RectangleF alan = e.MarginBounds;
            Graphics g = e.Graphics;
            if (Sayfalar == null) Yerlestir(g, alan);
            Font font = grid.DefaultCellStyle.Font ?? grid.Font;

            float y = Basliklar(g, alan);
            string[] basliklar = sutunlar.Select(c => c.HeaderText).ToArray();
            float h = Yukseklik(g, basliklar, font);
            using (var kalin = new Font(font, FontStyle.Bold))
                Satir_(g, alan.Left, y, basliklar, Color.LightGray, kalin, HeaderCellAlignment, h);
            y += h;
            foreach (Satir satir in Sayfalar[sayfa])
            {
                Satir_(g, alan.Left, y, satir.Metinler, renkli ? satir.Renk : Color.Empty, font, StringAlignment.Near, satir.Yukseklik);
                y += satir.Yukseklik;
            }
            if (PageNumbers)
            {
                string no = PageText + (sayfa + 1) + (ShowTotalPageNumber ? PageSeparator + Sayfalar.Count : "");
                float ny = PageNumberInHeader ? alan.Top - font.GetHeight(g) : alan.Bottom - font.GetHeight(g);
                using (var sag = new StringFormat { Alignment = StringAlignment.Far })
                    g.DrawString(no, font, Brushes.Black, new RectangleF(alan.Left, ny, alan.Width, font.GetHeight(g) + 2), sag);
            }
            sayfa++;
            e.HasMorePages = sayfa < Sayfalar.Count;
        }
    }
}
