/*
 * A Windows Forms report window that searches tour records by date range, time-of-day window and
 * tour. It lists one summary row per tour run in dgvOzet and shows the chosen run's detail rows in
 * dgvAyrinti. btnArastir_Click builds the query, turns the result table into Tur objects through
 * TurRapor, and fills both the grid and the turlar array. Row clicks, arrow keys and the full
 * Excel export all look tours up by grid row index, so turlar's positions must match the grid's
 * rows. Every filter change handler clears the results, so print, PDF, e-mail and Excel actions
 * only see rows from a search made with the current filters. Settings come from inifile, and the
 * last searched range is kept in Data and restored when the form loads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using CALRAVEL.Rapor;
using Excel = Microsoft.Office.Interop.Excel;
using static Language.Metinler;
using System.Runtime.InteropServices;
using static CALRAVEL.Data;
using DGVPrinterHelper;

namespace CALRAVEL
{
    public partial class frmTurRaporu : Form
    {
        /// <summary>
        /// Filled by btnArastir_Click in the same order as the rows added to dgvOzet, so turlar[i]
        /// belongs to summary row i. dgvOzet_KeyDown and ExceleTumunuAktar index it by row. It
        /// stays null until the first search, and the filter handlers clear the grid without
        /// resetting it.
        /// </summary>
        Tur[] turlar;
        /// <summary>
        /// Read in frmTurRaporu_Load from the Hid/Plan setting. It shows or hides the Plan and
        /// PlanZaman columns and is passed to ListeyiDoldur on every search.
        /// </summary>
        bool planvarmi = false;
        
        public frmTurRaporu()
        {
            
            InitializeComponent();
        }
        /// <summary>
        /// Data source of cmbTur: a copy of Data.Turlar with an extra first row. Where Tur appears
        /// as a declared type, as in "Tur tur", it names the Tur type, not this field.
        /// </summary>
        System.Data.DataTable Tur = new System.Data.DataTable();

        /// <summary>
        /// Keeps the upper panel at 40% of the form height, with integer division done first: a
        /// height of 478 gives 478/100 = 4, times 40 = 160. Heights under 100 give 0, and the guard
        /// then leaves the splitter where it is.
        /// </summary>
        private void frmTurRaporu_Resize(object sender, EventArgs e)
        {
            if (this.Height / 100 * 40 > 0)
            {
                splitContainer1.SplitterDistance = this.Height / 100 * 40;
            }
        }


        /// <summary>
        /// Applies settings to the controls, restores the last searched range from Data, and builds
        /// the tour list. Setting the pickers' values and cmbTur's DataSource here can raise their
        /// change handlers, which only clear the still-empty grid.
        /// </summary>
        private void frmTurRaporu_Load(object sender, EventArgs e)
        {

            planvarmi = inifile.GetirBool("Hid", "Plan", false);
            
            // Plan.Name and PlanZaman.Name are the designer column names, so both plan columns are
            // shown or hidden together by planvarmi.
            dgvOzet.Columns[Plan.Name].Visible = dgvOzet.Columns[PlanZaman.Name].Visible=planvarmi;
            // The full Excel button and the e-mail button stay hidden unless their settings are
            // turned on.
            btnExcelTumu.Visible = inifile.GetirBool("TourReport", "SendAllExcel", false);
            btnEmail.Visible = inifile.GetirBool("Email", "Visible", false);
            dtpIlkTarih.Value = Data.IlkTar;
            dtpSonTarih.Value = Data.SonTar;
            dtpIlkZaman.Value = Data.IlkZam;
            dtpSonZaman.Value = Data.SonZam;
            // The shared table is filled only when it has not been loaded yet; otherwise the
            // existing table is reused as is.
            if (Data.Turlar == null) { Data.TurDoldur(); }
            // Copied so the "Hepsi" row goes only into this form's list and not into the shared
            // Data.Turlar table.
            Tur = Data.Turlar.Copy();
            // The extra row gets TurID "0", which btnArastir_Click treats as no tour filter.
            // Inserting it at position 0 makes it the first entry and so the combo's starting
            // selection.
            DataRow dr = Tur.NewRow();
            dr["TurID"] = "0";
            dr["Isim"] = "Hepsi";
            Tur.Rows.InsertAt(dr, 0);
            cmbTur.DataSource = Tur;
            cmbTur.ValueMember = "TurID";
            cmbTur.DisplayMember = "Isim";
            // The Tour column width comes from the BasicReport/Tour setting, or 100 pixels if the
            // setting is missing.
            dgvOzet.Columns["Tour"].Width = inifile.GetirSayi("BasicReport", "Tour", 100);
            // Sizes dgvOzet for the starting splitter position. The handler reads neither
            // argument, so null is passed for the event data.
            splitContainer1_SplitterMoved(splitContainer1, null);
        }

        /// <summary>
        /// Returns true when the summary grid, or the detail grid when ayrintimi is set, has at
        /// least one row. Both grids disallow user-added rows, so the count holds only real rows
        /// and is 0 after a filter change or an empty search. Every print, PDF, e-mail and Excel
        /// handler checks this first.
        /// </summary>
        private bool DgvKontrol(bool ayrintimi = false) //dgv'de dataların olup olmadığını kontrol ediyor.
        {
            bool kontrol = false;
            if (ayrintimi)
            {
                if (dgvAyrinti.Rows.Count > 0)
                {
                    kontrol = true;
                }
            }
            else
            {
                if (dgvOzet.Rows.Count > 0)
                {
                    kontrol = true;
                }
            }
            return kontrol;
        }

        /// <summary>
        /// Opens a new, visible Excel workbook and copies the visible summary columns and visible
        /// rows into its active sheet. Row 1 gets a merged title, row 2 the headers, and data
        /// starts at row 3. Column order follows DisplayIndex, and headers and column indexes come
        /// from dgvOzet, so DisDataGrid must share dgvOzet's columns; btnExcel_Click passes dgvOzet
        /// itself. Any failure ends in the txt37 message box. The workbook is neither saved nor
        /// closed here and stays open in Excel.
        /// </summary>
        public void ExceleAktar(DataGridView DisDataGrid, string CalismaSayfasiIsmi)
        {

            try
            {

                Excel.Application xlex;
                Excel.Workbook xlWB;
                Excel.Worksheet xlWs;
                Excel.Range rng;
                Excel.Range rng2;
                Excel.Range rngborders;
                // Sutun_No counts output columns and Satir_Dizini is the next sheet row. Row 1
                // holds the merged title, row 2 the headers, and data starts at row 3.
                int Sutun_No = 1;
                int Satir_Dizini = 3;

                // Starts Excel through COM interop. If Excel cannot be started, the exception
                // reaches the outer catch and the message is shown.
                xlex = new Excel.Application();
                xlWB = xlex.Workbooks.Add(Type.Missing);
                try
                {
                    // A failure while filling the sheet leaves the partial sheet open and is
                    // passed on to the outer message.
                    try
                    {
                        xlWs = (Excel.Worksheet)xlWB.ActiveSheet;
                        xlWs.Name = CalismaSayfasiIsmi;
                        if (CALRAVEL.Data.inifile.GetirBool("PrintSetup", "Yatay", false))
                        {
                            xlWs.PageSetup.Orientation = Excel.XlPageOrientation.xlLandscape;
                        }
                        xlWs.PageSetup.LeftMargin = 10;
                        xlWs.PageSetup.RightMargin = 10;
                        xlWs.PageSetup.TopMargin = 10;
                        xlWs.PageSetup.BottomMargin = 10;
                        xlWs.PageSetup.FooterMargin = 0;
                        xlWs.PageSetup.HeaderMargin = 0;

                        // Counts the visible summary columns to size the merged title. ID is
                        // hidden and the two plan columns follow planvarmi, so this gives 8
                        // columns (A1:H1) without plans and 10 columns (A1:J1) with them.
                        int dgvCol = 0;
                        foreach (DataGridViewColumn dataGridViewColumn in dgvOzet.Columns)
                        {
                            if (dataGridViewColumn.Visible)
                            {
                                dgvCol++;
                            }
                        }

                        // Excel is made visible before the sheet is filled, so rows appear in the
                        // window as they are written.
                        xlex.Visible = true;
                        rng = xlWs.Cells[1, 1];
                        rng2 = xlWs.Cells[1, dgvCol];
                        rngborders = xlWs.get_Range(rng, rng2);
                        rngborders.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                        rngborders.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        rngborders.Merge(Type.Missing);
                        rngborders.RowHeight = 50;
                        rngborders.Font.Bold = true;
                        rngborders.Font.Size = 14;
                        rngborders.Value2 = Metin.Getir("txt346");


                        // A deferred LINQ query, evaluated again on each foreach: once for the
                        // headers and once for every data row. Each pass uses DisplayIndex order,
                        // so the values stay under the right headers.
                        var columnQuery = from DataGridViewColumn dataGridViewColumns in dgvOzet.Columns
                                          orderby dataGridViewColumns.DisplayIndex ascending
                                          select dataGridViewColumns;


                        foreach (DataGridViewColumn dataGridViewColumn in columnQuery)
                        {
                            if (dataGridViewColumn.Visible)
                            {
                                xlWs.Cells[2, Sutun_No] = dataGridViewColumn.HeaderText;
                                // Excel column widths are in characters, so pixel widths are
                                // divided by 6 with integer division. A 60-pixel column becomes
                                // 10, and the default branch below widens a 60-pixel text column
                                // to 11.
                                xlWs.Range[xlWs.Cells[2, Sutun_No], xlWs.Cells[2, Sutun_No]].ColumnWidth = dataGridViewColumn.Width / 6;
                                // The four count columns are centred across the whole Excel
                                // column. Every other visible column is left-aligned and gets one
                                // extra character of width.
                                switch (dataGridViewColumn.Name)
                                {
                                    case "Toplam":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    case "Vaktinde":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    case "Gec":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    case "Gidilmemis":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    default:
                                        xlWs.Columns[Sutun_No].ColumnWidth = dataGridViewColumn.Width / 6 + 1;
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                                        break;
                                }
                                Sutun_No++;
                            }
                        }

                        foreach (DataGridViewRow dataGridViewRow in DisDataGrid.Rows)
                        {
                            if (dataGridViewRow.Visible)
                            {
                                dgvCol = 0;
                                foreach (DataGridViewColumn dataGridViewColumn in columnQuery)
                                {
                                    if (dataGridViewColumn.Visible)
                                    {
                                        // Cells are written as text, and a null value becomes an
                                        // empty string. dgvCol restarts at 0 for each row, so
                                        // values fill the sheet from column A in header order.
                                        xlWs.Cells[Satir_Dizini, dgvCol + 1] = dataGridViewRow.Cells[dataGridViewColumn.Index].Value != null ? dataGridViewRow.Cells[dataGridViewColumn.Index].Value.ToString() : "";
                                        dgvCol++;
                                    }
                                }
                                // Color.Empty has an ARGB value of 0, so uncoloured rows are
                                // skipped. The LightPink and LightCoral colours set in
                                // btnArastir_Click are carried over to the row's used cells.
                                if (dataGridViewRow.DefaultCellStyle.BackColor.ToArgb() != 0)
                                {
                                    xlWs.get_Range(xlWs.Cells[Satir_Dizini, 1], xlWs.Cells[Satir_Dizini, dgvCol]).Interior.Color = ColorTranslator.ToOle(dataGridViewRow.DefaultCellStyle.BackColor);
                                }

                                Satir_Dizini++;
                            }
                        }

                        // Styles the header row over the fixed span A2:J2. That is ten columns,
                        // the most the summary grid shows when the plan columns are visible.
                        xlWs.get_Range("A2", "J2").Font.Bold = true;
                        xlWs.get_Range("A2", "J2").RowHeight = 16;
                        xlWs.get_Range("A2", "J2").Rows.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        xlWs.get_Range("A2", "J2").Rows.VerticalAlignment = 2;
                    }
                    catch
                    {
                        // Rethrows the error. The finally block releases the workbook reference,
                        // and then the outer catch shows the message.
                        throw;
                    }
                }
                finally
                {
                    // Releases only this method's reference to the workbook's COM wrapper. The
                    // Excel window and the workbook remain open for the user.
                    Marshal.ReleaseComObject(xlWB);
                }
            }
            catch
            {
                MessageBox.Show(Metin.Getir("txt37"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// Works like ExceleAktar, but after each visible summary row it also writes that tour's
        /// details: a merged subtitle, the detail headers, then the first five cells of every
        /// detail row. Each summary row after the first is preceded by a copy of the header row.
        /// dgvAyrinti is rebound to each tour in turn. It is reached from btnExcelTumu, which is
        /// shown only when the TourReport/SendAllExcel setting is on.
        /// </summary>
        public void ExceleTumunuAktar(DataGridView DisDataGrid, string CalismaSayfasiIsmi)
        {

            try
            {

                Excel.Application xlex;
                Excel.Workbook xlWB;
                Excel.Worksheet xlWs;
                Excel.Range rng;
                Excel.Range rng2;
                Excel.Range rngborders;
                Excel.Range rnggenel;
                int Sutun_No = 1;
                int Satir_Dizini = 3;

                xlex = new Excel.Application();
                xlWB = xlex.Workbooks.Add(Type.Missing);
                try
                {
                    try
                    {
                        xlWs = (Excel.Worksheet)xlWB.ActiveSheet;
                        xlWs.Name = CalismaSayfasiIsmi;
                        if (CALRAVEL.Data.inifile.GetirBool("PrintSetup", "Yatay", false))
                        {
                            xlWs.PageSetup.Orientation = Excel.XlPageOrientation.xlLandscape;
                        }
                        xlWs.PageSetup.LeftMargin = 10;
                        xlWs.PageSetup.RightMargin = 10;
                        xlWs.PageSetup.TopMargin = 10;
                        xlWs.PageSetup.BottomMargin = 10;
                        xlWs.PageSetup.FooterMargin = 0;
                        xlWs.PageSetup.HeaderMargin = 0;

                        int dgvCol = 0;
                        foreach (DataGridViewColumn dataGridViewColumn in dgvOzet.Columns)
                        {
                            if (dataGridViewColumn.Visible)
                            {
                                dgvCol++;
                            }
                        }

                        xlex.Visible = true;
                        rng = xlWs.Cells[1, 1];
                        rng2 = xlWs.Cells[1, dgvCol];
                        rngborders = xlWs.get_Range(rng, rng2);
                        rngborders.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                        rngborders.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        rngborders.Merge(Type.Missing);
                        rngborders.RowHeight = 50;
                        rngborders.Font.Bold = true;
                        rngborders.Font.Size = 14;
                        // The main title uses txt267, the same text key as the form caption, while
                        // ExceleAktar uses txt346.
                        rngborders.Value2 = Metin.Getir("txt267");


                        var columnQuery = from DataGridViewColumn dataGridViewColumns in dgvOzet.Columns
                                          orderby dataGridViewColumns.DisplayIndex ascending
                                          select dataGridViewColumns;


                        foreach (DataGridViewColumn dataGridViewColumn in columnQuery)
                        {
                            if (dataGridViewColumn.Visible)
                            {
                                xlWs.Cells[2, Sutun_No] = dataGridViewColumn.HeaderText;
                                xlWs.Range[xlWs.Cells[2, Sutun_No], xlWs.Cells[2, Sutun_No]].ColumnWidth = dataGridViewColumn.Width / 6;
                                switch (dataGridViewColumn.Name)
                                {
                                    case "Toplam":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    case "Vaktinde":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    case "Gec":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    case "Gidilmemis":
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                        break;
                                    default:
                                        xlWs.Columns[Sutun_No].ColumnWidth = dataGridViewColumn.Width / 6 + 1;
                                        xlWs.Range[xlWs.Columns[Sutun_No], Type.Missing].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                                        break;
                                }
                                Sutun_No++;
                            }
                        }
                        // rnggenel holds the formatted header row, from column 1 to the last
                        // written column, so it can be copied above later summary rows.
                        rnggenel = xlWs.get_Range(xlWs.Cells[2, 1], xlWs.Cells[2, Sutun_No - 1]);
                        rnggenel.Font.Bold = true;
                        rnggenel.RowHeight = 16;
                        rnggenel.Rows.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        rnggenel.Rows.VerticalAlignment = 2;

                        foreach (DataGridViewRow dataGridViewRow in DisDataGrid.Rows)
                        {
                            if (dataGridViewRow.Visible)
                            {
                                dgvCol = 0;
                                // Row layout example: the first summary row goes to row 3. A tour
                                // with two detail rows puts its subtitle in row 4, detail headers
                                // in row 5 and details in rows 6 and 7, then leaves rows 8 and 9
                                // blank. The next summary row gets a copied header in row 10 and
                                // its values in row 11.
                                if (Satir_Dizini > 3)
                                {
                                    rngborders = xlWs.get_Range(xlWs.Cells[Satir_Dizini, 1], xlWs.Cells[Satir_Dizini, Sutun_No - 1]);
                                    // Range.Copy with a destination copies both the header texts
                                    // and their formatting into the current row.
                                    rnggenel.Copy(rngborders);
                                    Satir_Dizini++;
                                }
                                foreach (DataGridViewColumn dataGridViewColumn in columnQuery)
                                {
                                    if (dataGridViewColumn.Visible)
                                    {
                                        xlWs.Cells[Satir_Dizini, dgvCol + 1] = dataGridViewRow.Cells[dataGridViewColumn.Index].Value != null ? dataGridViewRow.Cells[dataGridViewColumn.Index].Value.ToString() : "";
                                        dgvCol++;
                                    }
                                }
                                if (dataGridViewRow.DefaultCellStyle.BackColor.ToArgb() != 0)
                                {
                                    xlWs.get_Range(xlWs.Cells[Satir_Dizini, 1], xlWs.Cells[Satir_Dizini, dgvCol]).Interior.Color = ColorTranslator.ToOle(dataGridViewRow.DefaultCellStyle.BackColor);
                                }
                                // The lookup below, turlar[dataGridViewRow.Index], relies on
                                // turlar and the dgvOzet rows sharing one order, as set up by
                                // btnArastir_Click.
                                if (turlar.Count() != 0)
                                {
                                    Satir_Dizini++;
                                    // Rebinds dgvAyrinti for each exported tour; the finally below
                                    // gives it back the selected tour's details.
                                    Tur tur = turlar[dataGridViewRow.Index];
                                    dgvAyrinti.DataSource = tur.Ayrinti;

                                    rng = xlWs.Cells[Satir_Dizini, 1];
                                    rng2 = xlWs.Cells[Satir_Dizini, Sutun_No - 1];
                                    rngborders = xlWs.get_Range(rng, rng2);
                                    rngborders.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                                    rngborders.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                    rngborders.Merge(Type.Missing);
                                    // The subtitle row is merged across the same width as the
                                    // summary columns. It is smaller than the main title: 12 pt
                                    // and 25 high, against 14 pt and 50 high.
                                    rngborders.RowHeight = 25;
                                    rngborders.Font.Bold = true;
                                    rngborders.Font.Size = 12;
                                    rngborders.Value2 = Metin.Getir("txt345");
                                    Satir_Dizini++;
                                    foreach (DataGridViewColumn dataGridViewColumn in dgvAyrinti.Columns)
                                    {
                                        if (dataGridViewColumn.Visible)
                                        {
                                            // Detail headers are placed by the detail column's
                                            // Index, so a hidden column leaves its cell empty
                                            // rather than shifting the others left.
                                            xlWs.Cells[Satir_Dizini, dataGridViewColumn.Index + 1] = dataGridViewColumn.HeaderText;
                                        }
                                    }
                                    // Bolds columns A through E, the five detail columns the loop
                                    // below writes.
                                    xlWs.get_Range("A" + Satir_Dizini, "E" + Satir_Dizini).Font.Bold = true;
                                    xlWs.get_Range("A" + Satir_Dizini, "E" + Satir_Dizini).RowHeight = 16;
                                    xlWs.get_Range("A" + Satir_Dizini, "E" + Satir_Dizini).Rows.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                    xlWs.get_Range("A" + Satir_Dizini, "E" + Satir_Dizini).Rows.VerticalAlignment = 2;

                                    Satir_Dizini++;

                                    foreach (DataGridViewRow dataGridViewRow_ayrinti in dgvAyrinti.Rows)
                                    {
                                        // Recolours the detail grid rows by their Sonuc text, as
                                        // dgvOzet_KeyDown does. The sheet receives only the cell
                                        // values, not these colours. Each detail row needs a Sonuc
                                        // value, since ToString is called on it.
                                        if (dataGridViewRow_ayrinti.Cells["Sonuc"].Value.ToString() == Metin.Getir("txt343"))
                                        {
                                            dataGridViewRow_ayrinti.DefaultCellStyle.BackColor = Color.Yellow;
                                        }
                                        if (dataGridViewRow_ayrinti.Cells["Sonuc"].Value.ToString() == Metin.Getir("txt323"))
                                        {
                                            dataGridViewRow_ayrinti.DefaultCellStyle.BackColor = Color.LightPink;
                                        }

                                        // Copies exactly the first five detail cells, the same
                                        // five columns that dgvAyrinti_DataBindingComplete sizes
                                        // and titles.
                                        for (int i = 0; i < 5; i++)
                                        {
                                            xlWs.Cells[Satir_Dizini, i + 1] = dataGridViewRow_ayrinti.Cells[i].Value != null ? dataGridViewRow_ayrinti.Cells[i].Value.ToString() : "";
                                        }
                                        Satir_Dizini++;
                                    }
                                    // Leaves one blank row after the details, and with the
                                    // increment below a second one, before the next header copy.
                                    Satir_Dizini++;
                                }

                                Satir_Dizini++;
                            }
                        }

                    }
                    catch
                    {
                        throw;
                    }
                }
                finally
                {
                    // Runs on success and on failure. It clears the per-tour binding and, when a
                    // summary row is still selected, replays Return through dgvOzet_KeyDown. That
                    // handler acts on CurrentRow and binds its details again.
                    dgvAyrinti.DataSource = null;
                    if (dgvOzet.SelectedRows.Count > 0) dgvOzet_KeyDown(dgvOzet, new KeyEventArgs(Keys.Return));
                    Marshal.ReleaseComObject(xlWB);
                }
            }
            catch
            {
                MessageBox.Show(Metin.Getir("txt37"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs a search. It checks the range with Data.TarihKontrol, queries TemelRapor, turns the
        /// result into Tur objects, fills dgvOzet and turlar in the same order, updates the status
        /// strip and saves the range in Data. An invalid range shows the txt31 message and changes
        /// nothing; GC.Collect runs in both cases.
        /// </summary>
        private void btnArastir_Click(object sender, EventArgs e)
        {
            if (Data.TarihKontrol(dtpIlkTarih.Value, dtpIlkZaman.Value, dtpSonTarih.Value, dtpSonZaman.Value))
            {
                // The button shows a busy text and is disabled while the search runs. Both are
                // restored at the end of the valid-range branch.
                btnArastir.Text = Metin.Getir("txt16");
                dgvOzet.Rows.Clear();
                dgvAyrinti.DataSource = null;
                btnArastir.Enabled = false;
                string sql1 = "";
                int turID = 0;
                // "0" is the ID of the "Hepsi" row added in Load. For that row no TurID filter is
                // added, and turID stays 0 for ListeyiDoldur.
                if (cmbTur.SelectedValue.ToString() != "0")
                {
                    // The selected value goes through ToInt32, and the resulting number is what
                    // gets appended to the SQL text.
                    sql1 = " and TurID=" + cmbTur.SelectedValue.ToString().ToInt32();
                    turID = cmbTur.SelectedValue.ToString().ToInt32();
                }
                // A time-of-day filter applied on every day of the range, with the end minute
                // widened to its 59th second. For example, 08:00 to 17:30 keeps times from
                // 08:00:00 through 17:30:59.
                string zamanData = " and (TimeValue(Saat) between #" + dtpIlkZaman.Value.ToString("HH:mm:ss") + "# and #" + dtpSonZaman.Value.ToString("HH:mm:59") + "#)";

                // A start time later than the end time means a window that crosses midnight, so
                // the complement is excluded instead. For example, 22:00 to 06:00 drops 06:01:00
                // through 21:59:59 and keeps 22:00 through 06:00:59.
                if (dtpIlkZaman.Value > dtpSonZaman.Value)
                {
                    zamanData = " and not (TimeValue(Saat) between #" + dtpSonZaman.Value.AddMinutes(1).ToString("HH:mm:ss") + "# and #" + dtpIlkZaman.Value.AddMinutes(-1).ToString("HH:mm:59") + "#)";
                }


                // With OleDb, parameters are matched by position rather than by name, so the array
                // must list IlkTarih and SonTarih in the order their placeholders appear in the
                // SQL.
                OleDbParameter IlkTarih = new OleDbParameter("@IlkTarih", OleDbType.Date);
                IlkTarih.Value = dtpIlkTarih.Value.Date.Add(dtpIlkZaman.Value.TimeOfDay);
                OleDbParameter SonTarih = new OleDbParameter("@SonTarih", OleDbType.Date);
                // The end bound is the end date plus the end picker's hour and minute, with second
                // 59. An end of 23:59 therefore includes records up to 23:59:59 of that day.
                SonTarih.Value = dtpSonTarih.Value.Date.Add(new TimeSpan(dtpSonZaman.Value.Hour, dtpSonZaman.Value.Minute, 59));
                // DateValue(Tarih)+TimeValue(Saat) joins the separate date and time fields into
                // one moment for the overall range, and zamanData then narrows each day to the
                // time window. For example, from the 1st at 08:00 to the 3rd at 17:00 returns only
                // 08:00 to 17:00:59 on each of the three days.
                DataTable dt = DataBase.tabloOlustur(Data.ConSTRTemelRapor, "SELECT * from TemelRapor where ((DateValue(Tarih)+TimeValue(Saat)) between  [@IlkTarih] and [@SonTarih])" + zamanData + sql1 + " order by TurID, Tarih, Saat asc", new[] { IlkTarih, SonTarih });


                TurRapor dtr = new TurRapor();
                dtr.ListeyiDoldur(dt, dtpIlkTarih.Value, dtpIlkZaman.Value,dtpSonTarih.Value, dtpSonZaman.Value, planvarmi, turID);
                // The tours are sorted by tour, date and time, the same keys as the SQL ORDER BY.
                // Rows are added in this order, which is what makes turlar[i] match dgvOzet row i.
                // The summary columns are NotSortable, so the grid cannot reorder the rows
                // afterwards.
                turlar = dtr.OrderBy(tur => tur.TurID).ThenBy(tur => tur.Tarih).ThenBy(tur => tur.Saat).ToArray();
                foreach (var tur in turlar)
                {
                    // PlanZaman is nullable, and a tour without a planned time gets a null cell in
                    // the PlanZaman column.
                    object PlanZ = tur.PlanZaman.HasValue ? (object)tur.PlanZaman.Value.TimeOfDay : null;
                    int i = dgvOzet.Rows.Add();
                    DataGridViewRow dgvr = dgvOzet.Rows[i];
                    // Values go in the designer's column order: ID, Tour, Tarih, Saat, Toplam,
                    // Vaktinde, Gec, Gidilmemis, Uzunluk, Plan, PlanZaman. Tarih is stored as
                    // dd.MM.yyyy text and Saat as a TimeSpan.
                    dgvr.SetValues(tur.TurID, tur.TurAdi, tur.Tarih.ToString("dd.MM.yyyy"), tur.Saat.TimeOfDay, tur.Toplam, tur.Vaktinde, tur.Gec, tur.Gidilmemis,tur.Sure, (tur.Planli?Metin.Getir("txt391"):Metin.Getir("txt311")), PlanZ);


                    //toplam-vaktinde farklıysa 
                    if (dgvr.Cells["Toplam"].Value.ToString() != dgvr.Cells["Vaktinde"].Value.ToString())
                    {
                        dgvr.DefaultCellStyle.BackColor = System.Drawing.Color.LightPink;
                    }
                    //Gec ve vaktinde 0 ise
                    if (dgvr.Cells["Gec"].Value.ToString() == "0" && dgvr.Cells["Vaktinde"].Value.ToString() == "0")
                    {
                        // This test runs after the pink one, so it takes precedence: a row with
                        // Toplam 5, Vaktinde 0 and Gec 0 ends up LightCoral.
                        dgvr.DefaultCellStyle.BackColor = System.Drawing.Color.LightCoral;
                    }

                }
                // The count is shown with its caption label only when rows exist. An empty search
                // shows the txt237 text alone, with the caption label left hidden.
                if (dgvOzet.Rows.Count > 0)
                {
                    ssToplamTur.Text = dgvOzet.Rows.Count.ToString();
                    ssToplamTur.Visible = true;
                    ssToplamTurL.Visible = true;
                }
                else
                {
                    ssToplamTur.Text = Metin.Getir("txt237");
                    ssToplamTur.Visible = true;
                }

                // No summary row is selected after a search, so the detail grid stays empty until
                // a row is chosen.
                dgvOzet.ClearSelection();
                dgvAyrinti.DataSource = null;
                //son aranan verileri depoluyoruz date o yüzden değişkene atadık.
                Data.IlkTar = dtpIlkTarih.Value;
                Data.SonTar = dtpSonTarih.Value;
                Data.IlkZam = dtpIlkZaman.Value;
                Data.SonZam = dtpSonZaman.Value;



                btnArastir.Text = Metin.Getir("txt15");
                btnArastir.Enabled = true;
            }
            else
            {
                MessageBox.Show(Metin.Getir("txt31"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Forces a garbage collection after every click, including when the range was
            // rejected.
            GC.Collect();
        }

        /// <summary>
        /// dgvOzet is docked to the bottom of the upper panel. Giving it the panel height minus 90
        /// keeps the top 90 pixels free for the buttons and filter controls.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            dgvOzet.Height = splitContainer1.Panel1.Height - 90;

        }

        /// <summary>
        /// A filter change empties both grids and hides the status count, so actions guarded by
        /// DgvKontrol only see results from a search made with the current filters. The four date
        /// and time handlers below repeat this same body.
        /// </summary>
        private void cmbTur_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgvOzet.Rows.Clear();
            dgvAyrinti.DataSource = null;

            ssToplamTur.Text = "";
            ssToplamTur.Visible = false;
            ssToplamTurL.Visible = false;
        }

        /// <summary>
        /// Print preview of the summary grid through DGVPrinter, with a subtitle showing the
        /// searched date and time range. An empty grid shows the txt214 message instead.
        /// </summary>
        private void btnYazdir_Click(object sender, EventArgs e)
        {
            if (DgvKontrol(false))
            {
                DGVPrinter printer = new DGVPrinter();
                printer.Title = Metin.Getir("txt346");
                printer.TitleFont = new Font(FontFamily.GenericSansSerif, 14.0f, FontStyle.Bold);
                foreach (DataGridViewColumn dc in dgvOzet.Columns)
                {
                    // Column widths are registered by column name with 5 pixels of padding,
                    // including the hidden ID column.
                    printer.ColumnWidths.Add(dc.Name, dc.Width + 5);
                }
                printer.SubTitleFont = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
                printer.SubTitle = Metin.Getir("txt261") + " : " + dtpIlkTarih.Value.ToShortDateString() + " " + dtpIlkZaman.Value.ToShortTimeString() + " -> " + dtpSonTarih.Value.ToShortDateString() + " " + dtpSonZaman.Value.ToShortTimeString();
                printer.SubTitleAlignment = StringAlignment.Near;
                printer.SubTitleFormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                printer.CellFormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                printer.ColumnWidth = DGVPrinter.ColumnWidthSetting.DataWidth;
                printer.PageText = Metin.Getir("txt313") + ": ";
                printer.ShowTotalPageNumber = true;
                printer.PageSeparator = " " + Metin.Getir("txt314") + ": ";
                printer.PageNumbers = true;
                printer.PageSettings.PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                printer.PageNumberInHeader = false;
                printer.HeaderCellAlignment = StringAlignment.Near;
                printer.FooterSpacing = 0;
                // Orientation follows the PrintSetup/Yatay setting, which the Excel and PDF
                // exports also read. Colour printing follows PrintSetup/ColorPrint, passed when
                // the preview opens.
                printer.PageSettings.Landscape = inifile.GetirBool("PrintSetup", "Yatay", false);
                printer.PrintMargins = new Margins(0, 0, 0, 0);
                // Margins are set on several settings objects: the print and page settings get 20
                // on the left and 10 on the other sides, and the print margins get 0.
                printer.PrintSettings.DefaultPageSettings.Margins = new Margins(20, 10, 10, 10);
                printer.PrintDialogSettings.AllowCurrentPage = true;
                printer.PrintDialogSettings.AllowPrintToFile = true;
                printer.PrintDialogSettings.AllowSelection = true;
                printer.PrintDialogSettings.AllowSomePages = true;
                printer.PageSettings.Margins = new Margins(20, 10, 10, 10);
                // The preview icon is read from Tuna.ico in the application folder, so that file
                // has to be there when printing.
                printer.PreviewDialogIcon = new Icon(Application.StartupPath + "\\Tuna.ico");
                printer.PrintPreviewDataGridView(dgvOzet,inifile.GetirBool("PrintSetup", "ColorPrint", false));
            }
            else
            {
                MessageBox.Show(Metin.Getir("txt214"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// Saves the summary grid as a PDF in a folder the user picks, starting at the desktop.
        /// Cancelling the folder dialog does nothing.
        /// </summary>
        private void btnPDFKaydet_Click(object sender, EventArgs e)
        {
            if (DgvKontrol(false))
            {
                PDFKaydet pdfkaydet = new PDFKaydet();

                FolderBrowserDialog kaydet = new FolderBrowserDialog();
                kaydet.Description = Metin.Getir("txt347");
                kaydet.RootFolder = Environment.SpecialFolder.Desktop;
                kaydet.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (kaydet.ShowDialog() == DialogResult.OK)
                {

                    pdfkaydet.Path = kaydet.SelectedPath;
                    // The file name is the txt346 title, an underscore, then the start and end
                    // dates in dd_MM_yyyy form joined by a hyphen, with a .pdf extension.
                    pdfkaydet.dosya = Metin.Getir("txt346") + "_" + dtpIlkTarih.Value.ToString("dd_MM_yyyy") + "-" + dtpSonTarih.Value.ToString("dd_MM_yyyy") + ".pdf";
                    pdfkaydet.PdfRowIndex = 1;
                    pdfkaydet.ToPdf(dgvOzet, Metin.Getir("txt346"),inifile.GetirBool("PrintSetup", "Yatay", false), true);
                }
            }
            else
            {
                MessageBox.Show(Metin.Getir("txt214"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Exports the summary grid through ExceleAktar. With no rows it returns without a message.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (DgvKontrol(false))
            {
                ExceleAktar(dgvOzet, Metin.Getir("txt346"));
            }
        }

        /// <summary>
        /// Same clearing as cmbTur_SelectedIndexChanged, here for a change of the start date.
        /// </summary>
        private void dtpIlkTarih_ValueChanged(object sender, EventArgs e)
        {
            dgvOzet.Rows.Clear();
            dgvAyrinti.DataSource = null;

            ssToplamTur.Text = "";
            ssToplamTur.Visible = false;
            ssToplamTurL.Visible = false;
        }

        private void dtpIlkZaman_ValueChanged(object sender, EventArgs e)
        {
            dgvOzet.Rows.Clear();
            dgvAyrinti.DataSource = null;

            ssToplamTur.Text = "";
            ssToplamTur.Visible = false;
            ssToplamTurL.Visible = false;
        }

        private void dtpSonTarih_ValueChanged(object sender, EventArgs e)
        {
            dgvOzet.Rows.Clear();
            dgvAyrinti.DataSource = null;

            ssToplamTur.Text = "";
            ssToplamTur.Visible = false;
            ssToplamTurL.Visible = false;
        }

        private void dtpSonZaman_ValueChanged(object sender, EventArgs e)
        {
            dgvOzet.Rows.Clear();
            dgvAyrinti.DataSource = null;

            ssToplamTur.Text = "";
            ssToplamTur.Visible = false;
            ssToplamTurL.Visible = false;
        }

        /// <summary>
        /// Opens the e-mail dialog modally with this form as owner and passes it this form's Name
        /// through Tag. The button is shown only when the Email/Visible setting is on.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            if (DgvKontrol(false))
            {
                CALRAVEL.EMail.frmEmailGonder frm = new EMail.frmEmailGonder();
                frm.Tag = this.Name;
                frm.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(Metin.Getir("txt214"), "Veri Yok", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Print preview of the detail grid. DgvKontrol(true) checks only the detail rows, but the
        /// subtitle reads dgvOzet.SelectedRows[0], so a summary row must also be selected. Details
        /// are normally bound only through that selection.
        /// </summary>
        private void btnAyrintiYazdir_Click(object sender, EventArgs e)
        {
            if (DgvKontrol(true))
            {
                DGVPrinter printer = new DGVPrinter();

                printer.Title = Metin.Getir("txt321");
                printer.TitleFont = new Font(FontFamily.GenericSansSerif, 14.0f, FontStyle.Bold);
                foreach (DataGridViewColumn dc in dgvAyrinti.Columns)
                {
                    printer.ColumnWidths.Add(dc.Name, dc.Width + 5);
                }
                printer.SubTitleFont = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
                // Tarih holds dd.MM.yyyy text and is parsed back with Convert.ToDateTime under the
                // current culture. Saat holds the TimeSpan set in btnArastir_Click; its text goes
                // through ToDateTime and is printed as HH:mm:ss.
                printer.SubTitle = Metin.Getir("txt304") + " : " + Convert.ToDateTime(dgvOzet.SelectedRows[0].Cells["Tarih"].Value).ToShortDateString() + " " + dgvOzet.SelectedRows[0].Cells["Saat"].Value.ToString().ToDateTime().ToString("HH:mm:ss");
                printer.SubTitleAlignment = StringAlignment.Near;
                printer.SubTitleFormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                printer.CellFormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                printer.ColumnWidth = DGVPrinter.ColumnWidthSetting.DataWidth;
                printer.PageText = Metin.Getir("txt313") + ": ";
                printer.ShowTotalPageNumber = true;
                printer.PageSeparator = " " + Metin.Getir("txt314") + ": ";
                printer.PageNumbers = true;
                printer.PageSettings.PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                printer.PageNumberInHeader = false;
                printer.HeaderCellAlignment = StringAlignment.Near;
                printer.FooterSpacing = 0;
                printer.PageSettings.Landscape = inifile.GetirBool("PrintSetup", "Yatay", false);
                printer.PrintMargins = new Margins(0, 0, 0, 0);
                printer.PrintSettings.DefaultPageSettings.Margins = new Margins(20, 10, 10, 10);
                printer.PrintDialogSettings.AllowCurrentPage = true;
                printer.PrintDialogSettings.AllowPrintToFile = true;
                printer.PrintDialogSettings.AllowSelection = true;
                printer.PrintDialogSettings.AllowSomePages = true;
                printer.PageSettings.Margins = new Margins(20, 10, 10, 10);
                printer.PreviewDialogIcon = new Icon(Application.StartupPath + "\\Tuna.ico");
                printer.PrintPreviewDataGridView(dgvAyrinti, inifile.GetirBool("PrintSetup", "ColorPrint", false));
            }
            else
            {
                MessageBox.Show(Metin.Getir("txt213"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// A left click on empty grid area clears the selection and the details. A click on a cell
        /// selects its row and sends Enter, so dgvOzet_KeyDown loads that tour's details. A header
        /// click has RowIndex -1; the row indexer then throws, and the empty catch ignores it.
        /// </summary>
        private void dgvOzet_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var hittest = dgvOzet.HitTest(e.X, e.Y);
                if (hittest.Type == DataGridViewHitTestType.None)
                {
                    dgvOzet.ClearSelection();
                    dgvAyrinti.DataSource = null;
                }
                else
                {
                    try
                    {
                        dgvOzet.Rows[hittest.RowIndex].Selected = true;
                        // SendKeys delivers the key to the control that has focus, which is the
                        // grid just clicked, so the Enter reaches dgvOzet_KeyDown.
                        SendKeys.Send("{ENTER}");
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Binds the detail grid to the current summary row's tour and colours the detail rows by
        /// Sonuc. ExceleTumunuAktar also calls it directly, with a constructed Return key event.
        /// </summary>
        private void dgvOzet_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && dgvOzet.CurrentRow != null)
            {
                dgvOzet.CurrentRow.Selected = true;
                // Setting Handled stops the grid's own Enter handling, which would otherwise move
                // the current cell down one row.
                e.Handled = true;
                // turlar is indexed by the current row's position, which relies on
                // btnArastir_Click filling turlar in grid row order.
                if (turlar.Count() != 0)
                {
                    Tur tur = turlar[dgvOzet.CurrentRow.Index];
                    dgvAyrinti.DataSource = tur.Ayrinti;
                }
                foreach (DataGridViewRow dataGridViewRow_ayrinti in dgvAyrinti.Rows)
                {
                    // Rows whose Sonuc equals the txt343 text turn yellow, and rows equal to the
                    // txt323 text turn light pink. txt323 is the same key used for the Gidilmemis
                    // header. Each detail row needs a Sonuc value, since ToString is called on it.
                    if (dataGridViewRow_ayrinti.Cells["Sonuc"].Value.ToString() == Metin.Getir("txt343"))
                    {
                        dataGridViewRow_ayrinti.DefaultCellStyle.BackColor = Color.Yellow;
                    }
                    if (dataGridViewRow_ayrinti.Cells["Sonuc"].Value.ToString() == Metin.Getir("txt323"))
                    {
                        dataGridViewRow_ayrinti.DefaultCellStyle.BackColor = Color.LightPink;
                    }
                }
                // Clearing the selection keeps the selection highlight from hiding the yellow and
                // pink row colours.
                dgvAyrinti.ClearSelection();
            }
        }

        /// <summary>
        /// After Up or Down has moved the current row, the sent Enter makes dgvOzet_KeyDown load
        /// the new row's details, so the details follow the keyboard.
        /// </summary>
        private void dgvOzet_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                SendKeys.Send("{ENTER}");
            }
        }

        /// <summary>
        /// Runs the full export with details. With an empty grid nothing happens.
        /// </summary>
        private void btnExcelTumu_Click(object sender, EventArgs e)
        {
            if (DgvKontrol(false))
            {
                ExceleTumunuAktar(dgvOzet, Metin.Getir("txt346"));
            }

        }

        /// <summary>
        /// Runs after each rebinding of dgvAyrinti and sets the width and header text of its first
        /// five columns by position. Every Ayrinti source therefore needs at least five columns in
        /// this order. ExceleTumunuAktar copies exactly these five.
        /// </summary>
        private void dgvAyrinti_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvAyrinti.Columns[0].Width = 180;
            dgvAyrinti.Columns[0].HeaderText = Metin.Getir("txt1001");
            dgvAyrinti.Columns[1].Width = 70;
            dgvAyrinti.Columns[1].HeaderText = Metin.Getir("txt261");
            dgvAyrinti.Columns[2].Width = 60;
            dgvAyrinti.Columns[2].HeaderText = Metin.Getir("txt195");
            dgvAyrinti.Columns[3].Width = 120;
            dgvAyrinti.Columns[3].HeaderText = Metin.Getir("txt194");
            dgvAyrinti.Columns[4].Width = 70;
            dgvAyrinti.Columns[4].HeaderText =Metin.Getir("txt390");
        }
    }
}
