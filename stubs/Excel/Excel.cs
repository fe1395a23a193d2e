// Stand-in for Microsoft.Office.Interop.Excel: Excel is a host program that is not here. It has
// just the types and members that CALRAVEL's reports call. A worksheet keeps what is written to
// it (cell values, merges, bold, colours); once the application is Visible, each sheet shows in
// a window of its own, a grid that follows the cells as they are written.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFont = System.Drawing.Font;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }

    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignTop = -4160 }

    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131, xlHAlignRight = -4152 }

    public class Application
    {
        bool visible;

        public Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach (Workbook wb in Workbooks.Liste) wb.Sayfa.Pencere(value);
            }
        }
    }

    public class Workbooks
    {
        readonly Application uygulama;
        internal readonly List<Workbook> Liste = new List<Workbook>();

        internal Workbooks(Application app) { uygulama = app; }

        /// <summary>
        /// The template argument is ignored; Excel uses it to choose the new workbook's sheets or
        /// template file.
        /// </summary>
        public Workbook Add(object template)
        {
            var wb = new Workbook();
            Liste.Add(wb);
            wb.Sayfa.Pencere(uygulama.Visible);
            return wb;
        }
    }

    public class Workbook
    {
        internal readonly Worksheet Sayfa = new Worksheet();

        public object ActiveSheet { get { return Sayfa; } }
    }

    public class PageSetup
    {
        public XlPageOrientation Orientation { get; set; } = XlPageOrientation.xlPortrait;
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double FooterMargin { get; set; }
        public double HeaderMargin { get; set; }
    }

    /// <summary>What a cell keeps.</summary>
    internal class Hucre
    {
        public object Deger;
        public bool Kalin;
        public double Boyut;
        public Color Renk = Color.Empty;
    }

    public class Worksheet
    {
        internal const int SonSatir = 1048576;
        string ad = "Sheet1";
        internal readonly Dictionary<Tuple<int, int>, Hucre> Hucreler = new Dictionary<Tuple<int, int>, Hucre>();
        internal readonly List<Range> Birlesikler = new List<Range>();
        Form pencere;
        DataGridView grid;

        public Worksheet() { PageSetup = new PageSetup(); }

        public string Name
        {
            get { return ad; }
            set { ad = value; if (pencere != null) pencere.Text = "Excel - " + ad; }
        }

        public PageSetup PageSetup { get; private set; }
        public Range Cells { get { return new Range(this, 1, 1, SonSatir, 16384); } }
        public Range Columns { get { return Cells; } }
        public Range Range { get { return Cells; } }

        public Range get_Range(object cell1, object cell2) { return Cells[cell1, cell2]; }

        internal Hucre Hucre(int satir, int sutun)
        {
            Hucre h;
            var k = Tuple.Create(satir, sutun);
            if (!Hucreler.TryGetValue(k, out h)) Hucreler[k] = h = new Hucre();
            return h;
        }

        internal void Pencere(bool goster)
        {
            if (!goster || pencere != null) return;
            grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true, Name = "grid" };
            pencere = new Form { Name = "Excel", Text = "Excel - " + ad, Size = new Size(900, 500) };
            pencere.Controls.Add(grid);
            pencere.FormClosed += (s, e) => pencere = null;
            pencere.Show();
            foreach (var k in Hucreler.Keys.ToList()) Guncelle(k.Item1, k.Item2);
        }

        /// <summary>Shows one cell in the window, growing the grid to reach it.</summary>
        internal void Guncelle(int satir, int sutun)
        {
            if (pencere == null || satir > 10000 || sutun > 256) return;
            while (grid.Columns.Count < sutun)
            {
                int n = grid.Columns.Count;
                grid.Columns.Add("C" + (n + 1), (n < 26 ? "" : ((char)('A' + n / 26 - 1)).ToString()) + (char)('A' + n % 26));
            }
            if (grid.Rows.Count < satir) grid.Rows.Add(satir - grid.Rows.Count);
            Hucre h = Hucre(satir, sutun);
            DataGridViewCell hucre = grid.Rows[satir - 1].Cells[sutun - 1];
            // A merged range shows its value in its first cell alone.
            hucre.Value = Birlesikler.Any(m => satir >= m.Satir1 && satir <= m.Satir2 && sutun >= m.Sutun1 && sutun <= m.Sutun2 && (satir != m.Satir1 || sutun != m.Sutun1)) ? null : h.Deger;
            hucre.Style.BackColor = h.Renk;
            if (h.Kalin || h.Boyut > 0)
            {
                hucre.Style.Font = new WinFont(grid.Font.FontFamily, h.Boyut > 0 ? (float)h.Boyut : grid.Font.Size, h.Kalin ? FontStyle.Bold : FontStyle.Regular);
                // A larger font makes the row taller, so that its text shows.
                grid.Rows[satir - 1].Height = Math.Max(grid.Rows[satir - 1].Height, hucre.Style.Font.Height + 8);
            }
            grid.Rows[satir - 1].HeaderCell.Value = satir.ToString();
        }
    }

    public class Font
    {
        readonly Range aralik;
        internal Font(Range range) { aralik = range; }
        public object Bold { set { aralik.Her(h => h.Kalin = Convert.ToBoolean(value)); } get { return aralik.Ilk.Kalin; } }
        public object Size { set { aralik.Her(h => h.Boyut = Convert.ToDouble(value)); } get { return aralik.Ilk.Boyut; } }
    }

    public class Interior
    {
        readonly Range aralik;
        internal Interior(Range range) { aralik = range; }

        /// <summary>An OLE colour number, as ColorTranslator.ToOle gives it; Excel takes no Color.</summary>
        public object Color
        {
            set { aralik.Her(h => h.Renk = ColorTranslator.FromOle(Convert.ToInt32(value))); }
            // Gives a System.Drawing.Color, where Excel gives the OLE number that the setter
            // takes.
            get { return aralik.Ilk.Renk; }
        }
    }

    public class Range
    {
        readonly Worksheet sayfa;
        internal readonly int Satir1, Sutun1, Satir2, Sutun2;

        internal Range(Worksheet ws, int satir1, int sutun1, int satir2, int sutun2)
        {
            sayfa = ws; Satir1 = satir1; Sutun1 = sutun1; Satir2 = satir2; Sutun2 = sutun2;
        }

        internal Hucre Ilk { get { return sayfa.Hucre(Satir1, Sutun1); } }

        /// <summary>Runs over the cells written so far in this range, and its first cell.</summary>
        internal void Her(Action<Hucre> is_)
        {
            var hucreler = sayfa.Hucreler.Keys.Where(k => k.Item1 >= Satir1 && k.Item1 <= Satir2 && k.Item2 >= Sutun1 && k.Item2 <= Sutun2).ToList();
            // For a range reaching the last row, only cells already written take the change; Excel
            // applies it to every cell.
            if (Satir2 < Worksheet.SonSatir)
                for (int r = Satir1; r <= Satir2; r++)
                    for (int c = Sutun1; c <= Sutun2; c++) hucreler.Add(Tuple.Create(r, c));
            foreach (var k in hucreler.Distinct()) { is_(sayfa.Hucre(k.Item1, k.Item2)); sayfa.Guncelle(k.Item1, k.Item2); }
        }

        static Range Adres(Worksheet ws, string a1)
        {
            // Only a plain address such as B3 parses here; Excel also takes $B$3 or B3:D5.
            string harf = new string(a1.TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
            int sutun = harf.Aggregate(0, (t, h) => t * 26 + (h - 'A' + 1));
            int satir = int.Parse(a1.Substring(harf.Length));
            return new Range(ws, satir, sutun, satir, sutun);
        }

        /// <summary>
        /// Cells[row, column] within this range; Range[a, b] spanning two cells or ranges, given
        /// as ranges or as A1 addresses (a Missing second gives the first alone).
        /// </summary>
        public dynamic this[object a, object b]
        {
            get
            {
                if (a is int && b is int) return new Range(sayfa, Satir1 + (int)a - 1, Sutun1 + (int)b - 1, Satir1 + (int)a - 1, Sutun1 + (int)b - 1);
                Range r1 = a as Range ?? Adres(sayfa, a.ToString());
                Range r2 = b is System.Reflection.Missing ? r1 : (b as Range ?? Adres(sayfa, b.ToString()));
                return new Range(sayfa, Math.Min(r1.Satir1, r2.Satir1), Math.Min(r1.Sutun1, r2.Sutun1), Math.Max(r1.Satir2, r2.Satir2), Math.Max(r1.Sutun2, r2.Sutun2));
            }
            set { ((Range)this[a, b]).Value2 = value; }
        }

        /// <summary>Columns[n]: the whole n-th column.</summary>
        public dynamic this[object sutun]
        {
            get { int c = Sutun1 + Convert.ToInt32(sutun) - 1; return new Range(sayfa, 1, c, Worksheet.SonSatir, c); }
        }

        /// <summary>
        /// Rows is the range itself, so Rows[n] gives the n-th column, unlike Excel, where it gives
        /// the n-th row.
        /// </summary>
        public Range Rows { get { return this; } }
        public Font Font { get { return new Font(this); } }
        public Interior Interior { get { return new Interior(this); } }
        /// <summary>
        /// These five properties are kept but change no cell or window, where Excel applies them.
        /// </summary>
        public object ColumnWidth { get; set; }
        public object RowHeight { get; set; }
        public object NumberFormat { get; set; }
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }

        public object Value2
        {
            // A range of many cells gives its first cell's value here; Excel gives a
            // two-dimensional array.
            get { return Ilk.Deger; }
            // An array is put whole into each cell; Excel spreads it over the cells.
            set { Her(h => h.Deger = value); }
        }

        public void Merge(object across)
        {
            // The across argument is ignored and the range becomes one merge; Excel, with across
            // true, merges each row apart.
            sayfa.Birlesikler.Add(this);
        }

        /// <summary>Copies values, bold, size and colour into the range given.</summary>
        public void Copy(object hedef)
        {
            var h = (Range)hedef;
            for (int r = Satir1; r <= Satir2; r++)
                for (int c = Sutun1; c <= Sutun2; c++)
                {
                    Hucre k = sayfa.Hucre(r, c), y = sayfa.Hucre(h.Satir1 + r - Satir1, h.Sutun1 + c - Sutun1);
                    y.Deger = k.Deger; y.Kalin = k.Kalin; y.Boyut = k.Boyut; y.Renk = k.Renk;
                    sayfa.Guncelle(h.Satir1 + r - Satir1, h.Sutun1 + c - Sutun1);
                }
        }
    }
}
