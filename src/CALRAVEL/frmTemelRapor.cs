/*
 * Queries recorded reader entries from the TemelRapor database within a date/time window and
 * optional filters, turns their raw IDs into names and shows them in a grid. From there the rows
 * can be exported to Excel, printed, saved as PDF, emailed or deleted. Load fills the lookup
 * tables (readers, personnel, points, events, types, tours), and RaporGoster depends on them to
 * resolve IDs. RaporGoster also carries state from row to row: noktazaman and the checkpoint index
 * decide whether an event row is folded into the checkpoint row just before it. Every filter
 * handler clears the grid, so the export and delete actions, which are gated by DgvKontrol, act
 * only on the result of the latest search. Column widths and order are read from the ini file on
 * Load and written back on close.
 */
using System; using System.Collections.Generic; using System.Collections; using System.ComponentModel; using System.Data; using System.Drawing; using System.Text; using System.Windows.Forms; using System.Data.OleDb; using System.Reflection; using System.Linq; using DGVPrinterHelper;
using Language; using Excel = Microsoft.Office.Interop.Excel; using Mesaj; using Font = System.Drawing.Font;
using CALRAVEL.Rapor; using CALRAVEL.EMail;
namespace CALRAVEL
{
    public class frmTemelRapor : Form
    {
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel tsslToplamKayit;
        private System.Windows.Forms.ComboBox cmbPersonelID;
        private System.Windows.Forms.ComboBox cmbNoktaID;
        private System.Windows.Forms.ComboBox cmbTurID;
        private System.Windows.Forms.ComboBox cmbOlayID;
        private System.Windows.Forms.ComboBox cmbTypeID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTur;
        private System.Windows.Forms.Label lblOlay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblIle;
        private System.Windows.Forms.Label lblArasinda;
        private System.Windows.Forms.DateTimePicker dtpIlkZaman;
        private System.Windows.Forms.DateTimePicker dtpSonZaman;
        private System.Windows.Forms.ContextMenuStrip cmsTRSagB;
        private System.Windows.Forms.ToolStripMenuItem ekleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmsEkleNokta;
        private System.Windows.Forms.ToolStripMenuItem cmsEklePersonel;
        public System.Windows.Forms.DataGridView dgvTemelRapor;
        private System.Windows.Forms.Button btnSutunSec;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnYazdir;
        private System.Windows.Forms.Button btnPDFKaydet;
        public System.Windows.Forms.ComboBox cmbReader;
        public System.Windows.Forms.DateTimePicker dtpIlkTarih;
        public System.Windows.Forms.DateTimePicker dtpSonTarih;
        public System.Windows.Forms.Button btnArastir;
        private System.Windows.Forms.Button btnEmail;
        private System.Windows.Forms.Button btnRaporSil;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Reader;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tarih;
        private System.Windows.Forms.DataGridViewTextBoxColumn Saat;
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tour;
        private System.Windows.Forms.DataGridViewTextBoxColumn Person;
        private System.Windows.Forms.DataGridViewTextBoxColumn Point;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event;
        private System.Windows.Forms.DataGridViewTextBoxColumn Aciklama;
        /// <summary>
        /// Holds the raw reader serial next to the display name in Reader, because
        /// btnRaporSil_Click needs the number to build its delete conditions.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ReaderNo;
        /// <summary>
        /// Hidden column that carries each row's colour; dgvTemelRapor_DataBindingComplete copies
        /// it into the row style after binding.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn BackColor;
        /// <summary>
        /// When checked, btnArastir_Click drops the daily time-of-day window, so only the combined
        /// start and end date-times limit the query.
        /// </summary>
        private System.Windows.Forms.CheckBox cbDevamEden;
        /// <summary>
        /// Reader lookup (SeriNo to Isim). Its first row is a placeholder with SeriNo "0", used by
        /// the combo and by RaporGoster.
        /// </summary>
        private DataTable Okuyucu = new DataTable();
        private DataTable Personel = new DataTable();
        private DataTable Nokta = new DataTable();
        private DataTable Olay = new DataTable();
        /// <summary>
        /// Date and time, to the second, of the most recent type 1 row in RaporGoster. A type 3 row
        /// is measured against it and then resets it to the current time.
        /// </summary>
        private DateTime noktazaman = DateTime.Now;
        /// <summary>
        /// Type names keyed by CardID. After Load the names are localized, and RaporGoster and the
        /// right-click check match grid text against them.
        /// </summary>
        public DataTable Cesit = new DataTable();
        /// <summary>
        /// Event merge window in minutes, read from ini section EventTime, key Interval, default 2.
        /// </summary>
        public int EventInterval = Data.inifile.GetirSayi("EventTime", "Interval", 2);
        private DataTable Tur = new DataTable();
        /// <summary>
        /// Filter summary built by btnArastir_Click from the combos that are not on their
        /// placeholder. The print subtitle reuses it.
        /// </summary>
        private System.Text.StringBuilder sb = new System.Text.StringBuilder();
        private System.ComponentModel.IContainer components = null;
        #region
        public frmTemelRapor()
        {
            InitializeComponent();
        }
        #endregion
        #region
        /// <summary>
        /// Sets up the form: hides controls per rights and ini, restores the last search range, and
        /// binds each filter combo to a lookup table that gets a placeholder row with ID 0 at index
        /// 0. It then restores column layout from the ini file.
        /// </summary>
        private void frmTemelRapor_Load(object sender, EventArgs e)
        {
            // Without this the grid would add columns for every field of RaporDetay; the designer
            // columns bind by DataPropertyName instead.
            dgvTemelRapor.AutoGenerateColumns = false;
            btnEmail.Visible=Data.inifile.GetirBool("Email", "Visible", false);
            // Only users with Yetki 2 see the delete button. CellMouseUp applies the same check
            // before opening the context menu.
            if (Data.Yetki != 2) { btnRaporSil.Visible = false; } 

            if (!Data.inifile.GetirBool("Hid", "Event", false)) { cmbOlayID.Visible = false; lblOlay.Visible = false; dgvTemelRapor.Columns["Event"].Visible = false; }
            // When the tour filter is hidden, the whole row of date controls and the search button
            // moves 110 pixels left to close the gap.
            if (!Data.inifile.GetirBool("Hid", "Tour", false)) { cmbTurID.Visible = false; lblTur.Visible = false; dgvTemelRapor.Columns["Tour"].Visible = false;
            dtpIlkTarih.Left -= 110; dtpIlkZaman.Left -= 110; lblIle.Left -= 110; dtpSonTarih.Left -= 110;
            dtpSonZaman.Left -= 110; lblArasinda.Left -= 110; btnArastir.Left -= 110; cbDevamEden.Left -= 110; }

            // Restores the range used by the last successful search, which btnArastir_Click stores
            // back into these Data statics.
            dtpIlkTarih.Value = Data.IlkTar; dtpSonTarih.Value = Data.SonTar; dtpIlkZaman.Value = Data.IlkZam; dtpSonZaman.Value = Data.SonZam;
            
            Okuyucu = DataBase.tabloOlustur(Data.ConSTR, "select SeriNo, Isim from Okuyucu order by Isim");
            // Placeholder row with SeriNo "0" and the txt348 text. Its text is what
            // btnArastir_Click compares against to skip a filter.
            DataRow Okur = Okuyucu.NewRow(); Okur["SeriNo"] = "0"; Okur["Isim"] = Metinler.Metin.Getir("txt348"); Okuyucu.Rows.InsertAt(Okur, 0);
            cmbReader.DataSource = Okuyucu;
            cmbReader.ValueMember = "SeriNo";
            cmbReader.DisplayMember = "Isim";
            // OfType<string> skips DBNull names. The drop-down gets 7.8 pixels per character of
            // the longest name, so a longest name of 20 characters gives a width of 156.
            int maxLength = Okuyucu.AsEnumerable().Select(row => row["Isim"]).OfType<string>().Max(str => str.Length);
            cmbReader.DropDownWidth = Convert.ToInt32(maxLength * 7.8);

            Personel = DataBase.tabloOlustur(Data.ConSTR, "select CardID, Isim, Aciklama from Personel order by Isim");
            DataRow Pers = Personel.NewRow(); Pers["CardID"] = "0"; Pers["Isim"] = Metinler.Metin.Getir("txt348"); Personel.Rows.InsertAt(Pers, 0);
            cmbPersonelID.DataSource = Personel;
            cmbPersonelID.ValueMember = "CardID";
            cmbPersonelID.DisplayMember = "Isim";
            int maxLength1 = Personel.AsEnumerable().Select(row => row["Isim"]).OfType<string>().Max(str => str.Length);
            cmbPersonelID.DropDownWidth = Convert.ToInt32(maxLength1 * 7.8);

            Nokta = DataBase.tabloOlustur(Data.ConSTR, "select CardID, Isim, Aciklama from Nokta order by Isim");
            DataRow Nok = Nokta.NewRow(); Nok["CardID"] = "0"; Nok["Isim"] = Metinler.Metin.Getir("txt348"); Nokta.Rows.InsertAt(Nok, 0);
            cmbNoktaID.DataSource = Nokta;
            cmbNoktaID.ValueMember = "CardID";
            cmbNoktaID.DisplayMember = "Isim";
            int maxLength2 = Nokta.AsEnumerable().Select(row => row["Isim"]).OfType<string>().Max(str => str.Length);
            cmbNoktaID.DropDownWidth = Convert.ToInt32(maxLength2 * 7.8);

            Olay = DataBase.tabloOlustur(Data.ConSTR, "select CardID, Isim from Olay order by Isim");
            DataRow Oly = Olay.NewRow(); Oly["CardID"] = "0"; Oly["Isim"] = Metinler.Metin.Getir("txt348"); Olay.Rows.InsertAt(Oly, 0);
            cmbOlayID.DataSource = Olay;
            cmbOlayID.ValueMember = "CardID";
            cmbOlayID.DisplayMember = "Isim";
            int maxLength3 = Olay.AsEnumerable().Select(row => row["Isim"]).OfType<string>().Max(str => str.Length);
            cmbOlayID.DropDownWidth = Convert.ToInt32(maxLength3 * 7.8);

            Cesit = DataBase.tabloOlustur(Data.ConSTR, "select CardID, Isim from Cesit order by Isim");
            // Each type name is replaced by localized text keyed "txt100" plus its CardID; CardID
            // 3, for example, reads key txt1003.
            foreach (DataRow dr in Cesit.Rows) { dr["Isim"] = Metinler.Metin.Getir("txt100" + dr["CardID"]); }
            DataRow Ces = Cesit.NewRow(); Ces["CardID"] = "0"; Ces["Isim"] = Metinler.Metin.Getir("txt348"); Cesit.Rows.InsertAt(Ces, 0);
            cmbTypeID.DataSource = Cesit;
            cmbTypeID.ValueMember = "CardID";
            cmbTypeID.DisplayMember = "Isim";

            // Data.Turlar is shared and filled on first use. The copy below keeps the placeholder
            // row out of the shared table.
            if (Data.Turlar == null) { Data.TurDoldur(); }
            Tur = Data.Turlar.Copy(); DataRow Tu = Tur.NewRow(); Tu["TurID"] = "0"; Tu["Isim"] = Metinler.Metin.Getir("txt348"); Tur.Rows.InsertAt(Tu, 0);
            cmbTurID.DataSource = Tur;
            cmbTurID.ValueMember = "TurID";
            cmbTurID.DisplayMember = "Isim";
            int maxLength4 = Tur.AsEnumerable().Select(row => row["Isim"]).OfType<string>().Max(str => str.Length);
            cmbTurID.DropDownWidth = Convert.ToInt32(maxLength4 * 7.8);

            int i = 0;
            // For each column: width from section BasicReport (default 100), visibility from
            // BasicReportHid (0 hides), and position from BasicReportIndex (default is designer
            // order i).
            foreach (DataGridViewColumn dc in dgvTemelRapor.Columns)
            {
                dc.Width = Data.inifile.GetirSayi("BasicReport", dc.Name, 100);
                // ID and BackColor are skipped here so they stay hidden as set in the designer,
                // whatever the ini file holds.
                if (dc.Name != "ID" && dc.Name != "BackColor")
                {
                    if (Data.inifile.GetirSayi("BasicReportHid", dc.Name, 1) == 0) { dc.Visible = false; } 
                }
                dc.DisplayIndex = Data.inifile.GetirSayi("BasicReportIndex", dc.Name, i); i++;
            }
            // Removes the image margin from each submenu drop-down, matching the ShowImageMargin =
            // false set on the strip itself.
            foreach (ToolStripMenuItem tsmi in cmsTRSagB.Items) ((ToolStripDropDownMenu)tsmi.DropDown).ShowImageMargin = false; 
        }
        #endregion
        #region
        private void frmTemelRapor_Resize(object sender, EventArgs e)
        {
            // The grid takes the full form height minus 180 pixels for the buttons, filter rows
            // and status strip above and below it.
            dgvTemelRapor.Size = new Size(this.Width, this.Height - 180);
        }
        #endregion
        #region
        /// <summary>
        /// True when at least one row is on screen, partially shown rows included. Excel, print,
        /// PDF, email and delete all refuse with txt214 otherwise.
        /// </summary>
        private bool DgvKontrol()
        {
            bool durum = false;
            if (dgvTemelRapor.DisplayedRowCount(true) > 0)
            { durum = true; }

            return durum;
        }
        #endregion
        #region
        /// <summary>
        /// Starts Excel with a new workbook and builds the sheet. Row 1 holds a merged bold title
        /// across all visible columns, row 2 the headers, and rows from 3 on the visible grid rows.
        /// Columns follow DisplayIndex order. Column layout is taken from dgvTemelRapor and rows
        /// from DisDataGrid; the only caller passes that same grid.
        /// </summary>
        public void ExceleAktar(DataGridView DisDataGrid, string CalismaSayfasiIsmi)
        {
            try
            {
                Excel.Application ExcelUyg = new Excel.Application();
                Excel.Workbook ExcelWorkBook = ExcelUyg.Workbooks.Add(Missing.Value);

                // The inner block rethrows any error after the finally releases the workbook COM
                // reference; the outer catch then shows txt37. The Excel window itself is left
                // open for the user.
                try
                {
                    Excel.Worksheet ExcelWorkSheet = (Excel.Worksheet)ExcelWorkBook.ActiveSheet;
                    ExcelWorkSheet.Name = CalismaSayfasiIsmi;
                    // ExcelKolumn walks header columns. DisTabloSatiri starts at 3, below the
                    // title and header rows. ExcelSutun is the column offset within each data row.
                    int ExcelKolumn = 1; int DisTabloSatiri = 3; int ExcelSutun = 0;
                    if (Data.inifile.GetirBool("PrintSetup", "Yatay", false)) { ExcelWorkSheet.PageSetup.Orientation = Excel.XlPageOrientation.xlLandscape; }
                    ExcelWorkSheet.PageSetup.LeftMargin = 10.0; ExcelWorkSheet.PageSetup.RightMargin = 10.0;
                    ExcelWorkSheet.PageSetup.TopMargin = 10.0; ExcelWorkSheet.PageSetup.BottomMargin = 10.0;
                    ExcelWorkSheet.PageSetup.FooterMargin = 0.0; ExcelWorkSheet.PageSetup.HeaderMargin = 0.0;

                    int mrg = 0;
                    // mrg counts visible columns and sets how far the merged title and the header
                    // styling reach; with 9 visible columns they span A to I.
                    foreach (DataGridViewColumn dgvc in dgvTemelRapor.Columns) { if (dgvc.Visible) { mrg++; } }
                    // Excel is made visible before the cells are filled, so the sheet shows as it
                    // is written.
                    ExcelUyg.Visible = true;
                    Excel.Range range = ExcelWorkSheet.Cells[1, 1]; Excel.Range range2 = ExcelWorkSheet.Cells[1, mrg];
                    Excel.Range Rng = ExcelWorkSheet.get_Range(range, range2);

                    Rng.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter; 
                    Rng.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    Rng.Merge(Missing.Value);
                    Rng.RowHeight = 50; Rng.Font.Bold = true; Rng.Font.Size = 14;
                    Rng.Value2 = "Temel Rapor";

                    // Ordered by DisplayIndex so the sheet matches the order the user dragged
                    // columns into. The deferred query is enumerated again for every row.
                    var arrangedColumns = dgvTemelRapor.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex); 
                    foreach (DataGridViewColumn dc in arrangedColumns)
                    {
                        if (dc.Visible)
                        {
                            ExcelWorkSheet.Cells[2, ExcelKolumn] = dc.HeaderText;
                            // Converts pixel width to Excel character units by integer division,
                            // so a 100 pixel column becomes 16.
                            ExcelWorkSheet.Columns[ExcelKolumn].ColumnWidth = dc.Width / 6;
                            if (dc.Name=="TypeID") { ExcelWorkSheet.Cells[1, ExcelKolumn].ColumnWidth = 14; }
                            else if (dc.Name=="CardID") { ExcelWorkSheet.Columns[ExcelKolumn].NumberFormat = "@"; }
                            ExcelKolumn++;
                        }
                    }

                    foreach (DataGridViewRow dgvr in DisDataGrid.Rows)
                    {
                        if (dgvr.Visible)
                        {
                            ExcelSutun = 0;
                            foreach (DataGridViewColumn dc in arrangedColumns)
                            {
                                if (dc.Visible)
                                {
                                    string cellvalue = dgvr.Cells[dc.Index].Value != null ? dgvr.Cells[dc.Index].Value.ToString() : "";
                                    // Tarih and Saat hold full DateTime values, so each gets only
                                    // its own part: a Saat cell becomes HH:mm:ss regardless of its
                                    // date part.
                                    if (Extensions.IsDate(cellvalue))
                                    {
                                        if (dc.Name == "Tarih") { cellvalue = Convert.ToDateTime(cellvalue).ToString("dd.MM.yyyy"); }
                                        else if (dc.Name == "Saat") { cellvalue = Convert.ToDateTime(cellvalue).ToString("HH:mm:ss"); }
                                    }
                                    ExcelWorkSheet.Cells[DisTabloSatiri, ExcelSutun + 1] = cellvalue; ExcelSutun++;
                                }
                            }
                            // Ordinary rows carry Color.Empty, whose ToArgb is 0, so only the red,
                            // yellow and bisque rows get a fill. ColorTranslator.ToOle gives the
                            // BGR value Excel expects.
                            if (dgvr.DefaultCellStyle.BackColor.ToArgb() != 0)
                            {
                                ExcelWorkSheet.Range[ExcelWorkSheet.Cells[DisTabloSatiri, 1], ExcelWorkSheet.Cells[DisTabloSatiri, ExcelSutun]].Interior.Color = ColorTranslator.ToOle(dgvr.DefaultCellStyle.BackColor);
                            }
                            DisTabloSatiri++;
                        }
                    }

                    // Styles the header row over the same mrg columns as the title: bold, 16
                    // points high, centered both ways.
                    ExcelWorkSheet.get_Range(ExcelWorkSheet.Cells[2, 1], ExcelWorkSheet.Cells[2, mrg]).Font.Bold = true;
                    ExcelWorkSheet.get_Range(ExcelWorkSheet.Cells[2, 1], ExcelWorkSheet.Cells[2, mrg]).RowHeight = 16;
                    ExcelWorkSheet.get_Range(ExcelWorkSheet.Cells[2, 1], ExcelWorkSheet.Cells[2, mrg]).Rows.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    ExcelWorkSheet.get_Range(ExcelWorkSheet.Cells[2, 1], ExcelWorkSheet.Cells[2, mrg]).Rows.VerticalAlignment = 2;
                }
                catch { throw; }
                finally { System.Runtime.InteropServices.Marshal.ReleaseComObject(ExcelWorkBook); }
            }
            catch { MessageBox.Show(Metinler.Metin.Getir("txt37"), "", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }
        #endregion
        #region
        /// <summary>
        /// Converts raw TemelRapor rows into RaporDetay rows with names in place of IDs and binds
        /// them to the grid. It relies on rows arriving sorted by Tarih, Saat, because Username,
        /// noktazaman and the index pair NewIndexA/NewIndexB carry information from one row to the
        /// next.
        /// </summary>
        private void RaporGoster(DataTable rapor)
        {
            // Username is the last known person name. Rows with a non-zero PersonelID update it,
            // PersonelID "0" clears it, and an unknown PersonelID leaves the previous name in
            // place.
            string Username = "";
            // NewIndexB is the index the next added row will get; NewIndexA is the index of the
            // last type 1 row. NewIndexB - NewIndexA == 1 therefore means the checkpoint is the
            // latest row added.
            int NewIndexA = 0; int NewIndexB = 0;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";

            DataTable RaporDetay = new DataTable();
            RaporDetay.Columns.Add("ID", typeof(int));
            RaporDetay.Columns.Add("Reader");
            RaporDetay.Columns.Add("CardID");
            RaporDetay.Columns.Add("ReaderNo", typeof(int)); 
            RaporDetay.Columns.Add("Tarih", typeof(DateTime));
            RaporDetay.Columns.Add("Saat", typeof(DateTime));
            RaporDetay.Columns.Add("TypeID");
            RaporDetay.Columns.Add("Point");
            RaporDetay.Columns.Add("Person");
            RaporDetay.Columns.Add("Event");
            RaporDetay.Columns.Add("Aciklama");
            RaporDetay.Columns.Add("Tour");
            RaporDetay.Columns.Add("BackColor", typeof(System.Drawing.Color));

            foreach (DataRow kayit in rapor.Rows)
            {
                // Every row gets Color.Empty first, because DataBindingComplete casts this cell to
                // Color and would fail on DBNull.
                DataRow RprDr = RaporDetay.NewRow(); RprDr["BackColor"] = System.Drawing.Color.Empty;
                // An unknown serial leaves Select empty, so [0] throws and the catch falls back to
                // showing the raw serial.
                try { RprDr["Reader"] = Okuyucu.Select("SeriNo=" + kayit["Reader"].ToString())[0]["Isim"].ToString(); }
                catch { RprDr["Reader"] = kayit["Reader"].ToString(); }
                // ID is the position in this result, not the stored record ID, and it increases
                // only for rows actually added.
                RprDr["ID"] = NewIndexB; 
                RprDr["CardID"] = kayit["CardID"].ToString();
                RprDr["ReaderNo"] = kayit["Reader"].ToString();
                // Tarih keeps only the date; Saat keeps the full value and the grid's "T" format
                // shows its time.
                RprDr["Tarih"] = Convert.ToDateTime(kayit["Tarih"].ToString()).Date;
                RprDr["Saat"] = Convert.ToDateTime(kayit["Saat"].ToString());
                if (kayit["PersonelID"].ToString() != "0")
                {
                    if (Personel.Select("CardID=" + kayit["PersonelID"].ToString()).Length != 0)
                    { Username = Personel.Select("CardID=" + kayit["PersonelID"].ToString())[0]["Isim"].ToString(); }
                }
                else { Username = ""; }

                // Any failed lookup in the switch or the blocks after it is swallowed, and the row
                // is still added with whatever was filled in up to that point.
                try
                {
                    switch (kayit["TypeID"].ToString())
                    {
                        // Type 1 shows the point name; type 2 shows the person name from
                        // PersonelID. An unknown ID leaves the cell empty.
                        case "1": RprDr["TypeID"] = Cesit.Select("CardID=1")[0]["Isim"].ToString(); RprDr["Point"] = (Nokta.Select("CardID=" + kayit["NoktaID"].ToString()).Length == 0) ? "" : (Nokta.Select("CardID=" + kayit["NoktaID"].ToString())[0]["Isim"].ToString()); break;
                        case "2": RprDr["TypeID"] = Cesit.Select("CardID=2")[0]["Isim"].ToString(); RprDr["Person"] = (Personel.Select("CardID=" + kayit["PersonelID"].ToString()).Length == 0) ? "" : (Personel.Select("CardID=" + kayit["PersonelID"].ToString())[0]["Isim"].ToString()); break;
                        case "3":
                            // A type 3 row that comes straight after a type 1 row is folded into
                            // that row's Event column when it falls 0 to EventInterval minutes
                            // after the checkpoint time. For example, a checkpoint at 10:00:00 and
                            // an event at 10:01:30 are 1.5 minutes apart, so with the default of 2
                            // they merge. continue skips both the Add and NewIndexB++, so no row
                            // of its own is produced, and noktazaman is reset so that a second
                            // event after the same checkpoint gets a row of its own.
                            TimeSpan zamanAralik = Convert.ToDateTime(kayit["Tarih"]).Date + Convert.ToDateTime(kayit["Saat"]).TimeOfDay - noktazaman;
                            if (NewIndexB - NewIndexA == 1 && zamanAralik.TotalMinutes >= 0 && zamanAralik.TotalMinutes <= EventInterval)
                            {
                                RaporDetay.Rows[RaporDetay.Rows.Count - 1]["Event"] = (Olay.Select("CardID=" + kayit["OlayID"].ToString()).Length != 0) ? Olay.Select("CardID=" + kayit["OlayID"].ToString())[0]["Isim"].ToString() : "";
                                noktazaman = System.DateTime.Now;
                                continue;
                            }
                            else
                            {
                                // Not merged: the event gets its own row with the carried Username
                                // and the event name.
                                RprDr["TypeID"] = Cesit.Select("CardID=3")[0]["Isim"].ToString();
                                RprDr["Person"] = Username; RprDr["Event"] = (Olay.Select("CardID=" + kayit["OlayID"].ToString()).Length != 0) ? Olay.Select("CardID=" + kayit["OlayID"].ToString())[0]["Isim"].ToString() : "";
                                noktazaman = System.DateTime.Now; 
                            }
                            break;
                        // Types 4 and 6 blank CardID and are painted red and bisque. Type 5 keeps
                        // CardID and is painted yellow, and CellMouseUp reads that CardID. Other
                        // type values get only the common columns.
                        case "4": RprDr["TypeID"] = Cesit.Select("CardID=4")[0]["Isim"].ToString(); RprDr["Person"] = Username; RprDr["CardID"] = ""; RprDr["BackColor"] = System.Drawing.Color.Red; break;
                        case "5": RprDr["TypeID"] = Cesit.Select("CardID=5")[0]["Isim"].ToString(); RprDr["Person"] = Username; RprDr["BackColor"] = System.Drawing.Color.Yellow; break;
                        case "6": RprDr["TypeID"] = Cesit.Select("CardID=6")[0]["Isim"].ToString(); RprDr["Person"] = Username; RprDr["CardID"] = ""; RprDr["BackColor"] = System.Drawing.Color.Bisque; break; default: break;
                    }

                    // A type 1 row also takes the point's Aciklama and its own event (only when
                    // OlayID is non-zero), and records its time for the type 3 merge test. For
                    // example, Saat 10:00:00 on that Tarih gives noktazaman at 10:00:00 of that
                    // day.
                    if (String.Equals(kayit["TypeID"].ToString(), "1"))
                    {
                        RprDr["Aciklama"] = (Nokta.Select("CardID=" + kayit["NoktaID"].ToString()).Length != 0) ? Nokta.Select("CardID=" + kayit["NoktaID"].ToString())[0]["Aciklama"].ToString() : "";
                        RprDr["Event"] = (Olay.Select("CardID=" + kayit["OlayID"].ToString()).Length != 0 && kayit["OlayID"].ToString() != "0") ? Olay.Select("CardID=" + kayit["OlayID"].ToString())[0]["Isim"].ToString() : "";
                        RprDr["Person"] = Username;
                        noktazaman = new DateTime(Convert.ToDateTime(kayit["Tarih"].ToString()).Year, Convert.ToDateTime(kayit["Tarih"].ToString()).Month, Convert.ToDateTime(kayit["Tarih"].ToString()).Day, Convert.ToDateTime(kayit["Saat"].ToString()).Hour, Convert.ToDateTime(kayit["Saat"].ToString()).Minute, Convert.ToDateTime(kayit["Saat"].ToString()).Second);
                        // The tour name is set only for a non-zero TurID that matches a row in
                        // Tur, which excludes the placeholder.
                        foreach (DataRow turSatiri in Tur.Rows) { if (turSatiri["TurID"].ToString() == kayit["TurID"].ToString() && kayit["TurID"].ToString() != "0") { RprDr["Tour"] = turSatiri["Isim"].ToString(); } }
                        // Marks this row as the latest checkpoint; after the Add below, the index
                        // difference is 1 until another row is added.
                        NewIndexA = NewIndexB;
                    }
                    // A type 2 row sets Username to its person, so later rows without their own
                    // known PersonelID show this name.
                    if (String.Equals(kayit["TypeID"].ToString(), "2"))
                    {
                        RprDr["Aciklama"] = (Personel.Select("CardID=" + kayit["PersonelID"].ToString()).Length != 0) ? Personel.Select("CardID=" + kayit["PersonelID"].ToString())[0]["Aciklama"].ToString() : "";
                        Username = RprDr["Person"].ToString();
                    }
                   
                }
                catch { }
                // Merged type 3 rows never reach this line, so they consume no index.
                RaporDetay.Rows.Add(RprDr); NewIndexB++;

            }
            // Binding raises DataBindingComplete, which colours the rows; the status then shows
            // txt133 and the row count, or txt237 with no count when empty.
            dgvTemelRapor.DataSource = RaporDetay;
            toolStripStatusLabel1.Text = Metinler.Metin.Getir("txt133");
            tsslToplamKayit.Text = dgvTemelRapor.Rows.Count.ToString();

            dgvTemelRapor.Focus(); dgvTemelRapor.ClearSelection();
            if (dgvTemelRapor.Rows.Count == 0)
            {
                toolStripStatusLabel1.Text = Metinler.Metin.Getir("txt237");
                tsslToplamKayit.Text = "";
            }
        }
        #endregion
        #region
        /// <summary>
        /// Any filter change unbinds the grid, so DgvKontrol blocks exports and delete until a new
        /// search matches the filters on screen.
        /// </summary>
        private void cmbOkuyucu_SelectedValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = ""; 
        }
        #endregion
        #region
        /// <summary>
        /// Validates the range with Data.TarihKontrol (txt31 on failure), builds the SQL filter
        /// from the pickers and combos, loads the rows and passes them to RaporGoster.
        /// </summary>
        public void btnArastir_Click(object sender, EventArgs e)
        {
            if (Data.TarihKontrol(dtpIlkTarih.Value, dtpIlkZaman.Value, dtpSonTarih.Value, dtpSonZaman.Value))
            {
                // Disables the button while the query runs, so a second click cannot start another
                // search.
                btnArastir.Enabled = false; sb.Clear();
                // Only ComboBoxes placed directly on the form are summarized, hidden ones
                // included, each as its Tag label and shown text.
                foreach (Control ctrl in this.Controls)
                { if (ctrl.GetType() == typeof(ComboBox) && ctrl.Text != Metinler.Metin.Getir("txt348")) { sb.Append(ctrl.Tag.ToString() + ": " + ctrl.Text + " , "); } }

                // Daily time-of-day window. The end is widened to second 59: 08:00 to 17:30 gives
                // between #08:00:00# and #17:30:59#.
                string ZamanAraligi1 = " and (TimeValue(Saat) between #" + dtpIlkZaman.Value.ToString("HH:mm:ss") + "# and #" + dtpSonZaman.Value.ToString("HH:mm:59") + "#)";

                // A start later than the end wraps past midnight, so the gap between them is
                // excluded. 22:00 to 06:00 gives not between #06:01:00# and #21:59:59#, which
                // keeps 22:00:00 through 06:00:59.
                if (dtpIlkZaman.Value > dtpSonZaman.Value)
                { ZamanAraligi1 = " and not (TimeValue(Saat) between #" + dtpSonZaman.Value.AddMinutes(1).ToString("HH:mm:ss") + "# and #" + dtpIlkZaman.Value.AddMinutes(-1).ToString("HH:mm:59") + "#)"; }
                string OkurIDstr = "", TurIDstr = "", TypeIDstr = "", NoktaIDstr = "", PersonelIDstr = "", OlayIDstr = "";
                if (cmbReader.Text != Metinler.Metin.Getir("txt348")) { OkurIDstr = " and Reader=" + cmbReader.SelectedValue.ToString(); }
                if (cmbTurID.Text != Metinler.Metin.Getir("txt348")) { TurIDstr = " and TurID=" + cmbTurID.SelectedValue.ToString(); }
                // Choosing type 3 also returns any row with a non-zero OlayID, so checkpoint rows
                // that carry an event stay in the result.
                if (cmbTypeID.Text != Metinler.Metin.Getir("txt348"))
                { TypeIDstr = " and TypeID=" + cmbTypeID.SelectedValue.ToString(); if (cmbTypeID.SelectedValue.ToString() == "3") { TypeIDstr = " and (TypeID=" + cmbTypeID.SelectedValue.ToString() + " or OlayID<>0)"; } }
                if (cmbNoktaID.Text != Metinler.Metin.Getir("txt348")) { NoktaIDstr = " and NoktaID=" + cmbNoktaID.SelectedValue.ToString(); }
                if (cmbPersonelID.Text != Metinler.Metin.Getir("txt348")) { PersonelIDstr = " and PersonelID=" + cmbPersonelID.SelectedValue.ToString(); }
                if (cmbOlayID.Text != Metinler.Metin.Getir("txt348")) { OlayIDstr = " and OlayID=" + cmbOlayID.SelectedValue.ToString(); }
                if (cbDevamEden.Checked) { ZamanAraligi1 = ""; }

                // The start is the date of dtpIlkTarih plus the time of day of dtpIlkZaman.
                OleDbParameter IlkTarih = new OleDbParameter("@IlkTarih", OleDbType.Date);
                IlkTarih.Value = dtpIlkTarih.Value.Date.Add(dtpIlkZaman.Value.TimeOfDay);
                OleDbParameter SonTarih = new OleDbParameter("@SonTarih", OleDbType.Date);
                // The end runs to second 59 of its minute, as the daily window does.
                SonTarih.Value = dtpSonTarih.Value.Date.Add(new TimeSpan(dtpSonZaman.Value.Hour, dtpSonZaman.Value.Minute, 59));
                // OLE DB binds parameters by position, so IlkTarih and SonTarih must be passed in
                // the order their placeholders appear. The sort by Tarih, Saat is what
                // RaporGoster's merging depends on.
                DataTable Rapor = DataBase.tabloOlustur(Data.ConSTRTemelRapor, "SELECT * from TemelRapor where ((DateValue(Tarih)+TimeValue(Saat)) between  [@IlkTarih] and [@SonTarih])" + ZamanAraligi1 + OkurIDstr + TurIDstr + TypeIDstr + NoktaIDstr + PersonelIDstr + OlayIDstr + " order by Tarih, Saat, TurID, Reader asc", IlkTarih, SonTarih);

                RaporGoster(Rapor);
                // The range is stored only after a valid search, and Load restores it the next
                // time the form opens.
                Data.IlkTar = dtpIlkTarih.Value; Data.SonTar = dtpSonTarih.Value; Data.IlkZam = dtpIlkZaman.Value; Data.SonZam = dtpSonZaman.Value;
                btnArastir.Enabled = true;
            }
            else { MessageBox.Show(Metinler.Metin.Getir("txt31"), "", MessageBoxButtons.OK, MessageBoxIcon.Information); }
            GC.Collect();
        }
        #endregion
        #region
        /// <summary>
        /// Sorts the clicked column. The direction is Descending when a column is already sorted
        /// and the current order is not Ascending, and Ascending otherwise. On Ascending the old
        /// column's glyph is cleared first.
        /// </summary>
        private void dgvTemelRapor_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn oldColumn = dgvTemelRapor.SortedColumn; ListSortDirection sortDirection;
            if (oldColumn != null)
            { if (dgvTemelRapor.SortOrder != SortOrder.Ascending) { sortDirection = ListSortDirection.Descending; } else { sortDirection = ListSortDirection.Ascending; oldColumn.HeaderCell.SortGlyphDirection = SortOrder.None; } }
            else{ sortDirection = ListSortDirection.Ascending; }

            dgvTemelRapor.Sort(dgvTemelRapor.Columns[e.ColumnIndex], sortDirection);
        }
        #endregion
        /// <summary>
        /// Same unbinding as cmbOkuyucu_SelectedValueChanged; each filter control below repeats it.
        /// </summary>
        private void cmbPersonel_SelectedValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        private void cmbTur_SelectedValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        private void cmbNokta_SelectedValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        private void cmbOlay_SelectedValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }

        private void cmbCesit_SelectedValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        private void dtpIlkTarih_ValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        private void dtpIlkZaman_ValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        private void dtpSonTarih_ValueChanged(object sender, EventArgs e) 
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        private void dtpSonZaman_ValueChanged(object sender, EventArgs e)
        {
            dgvTemelRapor.DataSource = null;
            toolStripStatusLabel1.Text = ""; tsslToplamKayit.Text = "";
        }
        #region
        /// <summary>
        /// Opens the context menu only for a right-click on a data row whose type text equals the
        /// localized type 5 name, and only when Yetki is 2. That row's CardID is stored in
        /// Data.KartIDNo first.
        /// </summary>
        private void dgvTemelRapor_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The grid holds display names, not type IDs, so the row is matched against
                // Cesit's CardID 5 name.
                if (e.RowIndex >= 0 && !((dgvTemelRapor.Rows[e.RowIndex].Cells["TypeID"].Value.ToString() != Cesit.Select("CardID=5")[0]["Isim"].ToString()) || (Data.Yetki != 2)))
                { Data.KartIDNo = dgvTemelRapor.Rows[e.RowIndex].Cells["CardID"].Value.ToString(); cmsTRSagB.Show(Control.MousePosition); }
            }
        }
        #endregion

        /// <summary>
        /// Opens frmOkuyucuKaydet for a point. The dialog is created without arguments; hangiTablo,
        /// TypeID, TemelRapordanmiGeliyor and KartIDNo are the Data statics set before it is shown.
        /// </summary>
        private void cmsEkleNokta_Click(object sender, EventArgs e)
        {
            Data.hangiTablo = "Nokta"; Data.TypeID = 1; 
            frmOkuyucuKaydet frmOuKy = new frmOkuyucuKaydet();
            Data.TemelRapordanmiGeliyor = true; frmOuKy.ShowDialog(); frmOuKy.Dispose();
        }

        /// <summary>
        /// Right-click does not select a row by default, so the clicked row is selected here to
        /// show which one the menu acts on.
        /// </summary>
        private void dgvTemelRapor_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                dgvTemelRapor.Rows[e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Same as cmsEkleNokta_Click, but with hangiTablo "Personel" and TypeID 2.
        /// </summary>
        private void cmsEklePersonel_Click(object sender, EventArgs e)
        {
            Data.hangiTablo = "Personel"; Data.TypeID = 2; 
            frmOkuyucuKaydet frmOuKy = new frmOkuyucuKaydet();
            Data.TemelRapordanmiGeliyor = true; frmOuKy.ShowDialog(); frmOuKy.Dispose();
        }

        /// <summary>
        /// Saves each column's width and DisplayIndex under its name; Load reads them back from the
        /// same sections. Visibility is not written here.
        /// </summary>
        private void frmTemelRapor_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (DataGridViewColumn dc in dgvTemelRapor.Columns)
            { Data.inifile.YazSayi("BasicReport", dc.Name, dc.Width); Data.inifile.YazSayi("BasicReportIndex", dc.Name, dc.DisplayIndex); }
        }
        #region
        /// <summary>
        /// Opens the column selection dialog modally and disposes it on return.
        /// </summary>
        private void btnSutunSec_Click(object sender, EventArgs e)
        {
            frmTRHideColumn frmTRHC = new frmTRHideColumn();
            frmTRHC.ShowDialog(); frmTRHC.Dispose();
        }

        /// <summary>
        /// The sheet is named with the txt249 text, the same text used as the form title.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (DgvKontrol()) { ExceleAktar(dgvTemelRapor, Metinler.Metin.Getir("txt249")); }
            else { MessageBox.Show(Metinler.Metin.Getir("txt214"), "", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }

        /// <summary>
        /// Print preview through DGVPrinter. It uses the grid's column widths plus 5 pixels, and a
        /// subtitle with the search range and, on a second line, the sb filter summary. Orientation
        /// and colour printing come from the PrintSetup section of the ini file.
        /// </summary>
        private void btnYazdir_Click(object sender, EventArgs e)
        {
            if (DgvKontrol())
            {
                DGVPrinter printer = new DGVPrinter(); 
                printer.Title = Metinler.Metin.Getir("txt249");
                printer.TitleFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
                foreach (DataGridViewColumn dc in dgvTemelRapor.Columns)
                {
                    printer.ColumnWidths.Add(dc.Name, (dc.Width+5));
                }
                printer.SubTitleFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
                printer.SubTitle = Metinler.Metin.Getir("txt261") + " : " + dtpIlkTarih.Value.ToShortDateString() + " " + dtpIlkZaman.Value.ToShortTimeString() + " -> " + dtpSonTarih.Value.ToShortDateString() + " " + dtpSonZaman.Value.ToShortTimeString() + "\n" + sb.ToString();
                printer.SubTitleAlignment = StringAlignment.Near;
                printer.SubTitleFormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                printer.CellFormatFlags = System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
                printer.ColumnWidth = DGVPrinterHelper.DGVPrinter.ColumnWidthSetting.DataWidth;
                printer.PageText = Metinler.Metin.Getir("txt313") + ": " ;
                printer.ShowTotalPageNumber = true;
                printer.PageSeparator = " "+Metinler.Metin.Getir("txt314")+": ";
                printer.PageNumbers = true;
                printer.PageSettings.PrinterSettings.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                printer.PageNumberInHeader = false;
                printer.HeaderCellAlignment = StringAlignment.Near;
                printer.FooterSpacing = 0;
                printer.PageSettings.Landscape = Data.inifile.GetirBool("PrintSetup", "Yatay", false);
                printer.PrintMargins = new System.Drawing.Printing.Margins(0,0,0,0);
                printer.PrintSettings.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(20, 10, 10, 10);
                printer.PrintDialogSettings.AllowCurrentPage = true;
                printer.PrintDialogSettings.AllowPrintToFile = true;
                printer.PrintDialogSettings.AllowSelection = true;
                printer.PrintDialogSettings.AllowSomePages = true;
                printer.PageSettings.Margins = new System.Drawing.Printing.Margins(20, 10, 10, 10);
                // The preview icon is read from an .ico file in the application's startup folder.
                printer.PreviewDialogIcon = new Icon(Application.StartupPath + "\\Tuna.ico");

                printer.PrintPreviewDataGridView(dgvTemelRapor, Data.inifile.GetirBool("PrintSetup", "ColorPrint", false));
            }
            else { MessageBox.Show(Metinler.Metin.Getir("txt214"), "", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }

        /// <summary>
        /// Asks for a folder starting at the desktop, then writes the grid to a PDF named
        /// txt249_dd_MM_yyyy-dd_MM_yyyy.pdf from the start and end dates.
        /// </summary>
        private void btnPDFKaydet_Click(object sender, EventArgs e)
        {
            if (DgvKontrol())
            {
                PDFKaydet pdfkaydet = new PDFKaydet();
                FolderBrowserDialog fbdGir = new FolderBrowserDialog();
                fbdGir.Description = Metinler.Metin.Getir("txt347");
                fbdGir.RootFolder = Environment.SpecialFolder.Desktop;
                fbdGir.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (fbdGir.ShowDialog() == DialogResult.OK)
                {
                    pdfkaydet.Path = fbdGir.SelectedPath;
                    pdfkaydet.dosya = Metinler.Metin.Getir("txt249") + "_" + dtpIlkTarih.Value.ToString("dd_MM_yyyy") + "-" + dtpSonTarih.Value.ToString("dd_MM_yyyy") + ".pdf";
                    pdfkaydet.PdfRowIndex = 1;
                    pdfkaydet.ToPdf(dgvTemelRapor, Metinler.Metin.Getir("txt249"), Data.inifile.GetirBool("PrintSetup", "Yatay", false), true);
                }
            }
            else { MessageBox.Show(Metinler.Metin.Getir("txt214"), "", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }

        /// <summary>
        /// Opens the email dialog owned by this form, passing this form's Name through Tag.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            if (DgvKontrol())
            {
                frmEmailGonder frmEmlGnd = new frmEmailGonder();
                frmEmlGnd.Tag = this.Name;
                frmEmlGnd.ShowDialog(this);
            }
            else { MessageBox.Show(Metinler.Metin.Getir("txt214"), "", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }

        /// <summary>
        /// After confirmation (txt132), builds one condition per visible row from reader number,
        /// date and time to the second. It deletes the matching rows from both the TemelRapor and
        /// Temp databases, reports any returned error text under txt230, and unbinds the grid.
        /// </summary>
        private void btnRaporSil_Click(object sender, EventArgs e)
        {
            if (DgvKontrol())
            {
                if (MessageBox.Show(Metinler.Metin.Getir("txt132"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    List<string> SilKosullari = new List<string>();
                    foreach (DataGridViewRow dr in dgvTemelRapor.Rows)
                    {
                        if (dr.Visible)
                        {
                            // Converts the date to dd.MM.yyyy and back to year, month and day,
                            // which drops any time part before the date is formatted as
                            // MM/dd/yyyy.
                            string[] Tarih = Extensions.ToDateTime(dr.Cells["Tarih"].Value.ToString()).ToString("dd.MM.yyyy").Split('.');
                            DateTime KayitTarihi = new DateTime(Convert.ToInt32(Tarih[2]), Convert.ToInt32(Tarih[1]), Convert.ToInt32(Tarih[0]));
                            // Every stored record with the same reader, date and second matches
                            // its condition. The Saat format yields a #HH:mm:ss# literal, because
                            // # is copied through as plain text in a DateTime format string.
                            SilKosullari.Add("Reader=" + dr.Cells["ReaderNo"].Value + " and Format(Tarih, 'MM/dd/yyyy')='" + KayitTarihi.ToString("MM/dd/yyyy") + "' and Saat=" + Convert.ToDateTime(dr.Cells["Saat"].Value).ToString("#HH:mm:ss#"));
                        }
                    }
                    string hataliRaporSil = DataBase.VeriSil(Data.ConSTRTemelRapor, "TemelRapor", SilKosullari);
                    string hataliTempSil = DataBase.VeriSil(Data.ConTempSTR, "Temp", SilKosullari);

                    if (hataliRaporSil != "" || hataliTempSil != "")
                    {
                        MessageBox.Show(Metinler.Metin.Getir("txt230") + "\n" + hataliRaporSil + hataliTempSil, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    dgvTemelRapor.DataSource = null; SilKosullari.Clear();
                }
            }
            else { MessageBox.Show(Metinler.Metin.Getir("txt214"), "", MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }
        #endregion
        /// <summary>
        /// Copies each row's hidden BackColor value into its row style after every binding.
        /// Unbinding leaves no rows, so nothing runs then.
        /// </summary>
        private void dgvTemelRapor_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow row in dgvTemelRapor.Rows)
            {
                row.DefaultCellStyle.BackColor = (System.Drawing.Color)row.Cells["BackColor"].Value;
            }

        }

        /// <summary>
        /// Disposes the designer container, which holds the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Texts come from Metinler by key, each column binds by DataPropertyName
        /// to the matching RaporDetay column, and ID and BackColor start hidden. Each combo's Tag
        /// holds the label used in the filter summary, and AcceptButton lets Enter run the search.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTemelRapor));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslToplamKayit = new System.Windows.Forms.ToolStripStatusLabel();
            this.dgvTemelRapor = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Reader = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tarih = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Saat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TypeID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tour = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Person = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Point = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Aciklama = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReaderNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BackColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmbReader = new System.Windows.Forms.ComboBox();
            this.cmbPersonelID = new System.Windows.Forms.ComboBox();
            this.cmbNoktaID = new System.Windows.Forms.ComboBox();
            this.cmbTurID = new System.Windows.Forms.ComboBox();
            this.cmbOlayID = new System.Windows.Forms.ComboBox();
            this.cmbTypeID = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTur = new System.Windows.Forms.Label();
            this.lblOlay = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblIle = new System.Windows.Forms.Label();
            this.lblArasinda = new System.Windows.Forms.Label();
            this.dtpIlkTarih = new System.Windows.Forms.DateTimePicker();
            this.dtpSonTarih = new System.Windows.Forms.DateTimePicker();
            this.dtpIlkZaman = new System.Windows.Forms.DateTimePicker();
            this.dtpSonZaman = new System.Windows.Forms.DateTimePicker();
            this.btnArastir = new System.Windows.Forms.Button();
            this.cmsTRSagB = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ekleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEkleNokta = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEklePersonel = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSutunSec = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnYazdir = new System.Windows.Forms.Button();
            this.btnPDFKaydet = new System.Windows.Forms.Button();
            this.btnEmail = new System.Windows.Forms.Button();
            this.btnRaporSil = new System.Windows.Forms.Button();
            this.cbDevamEden = new System.Windows.Forms.CheckBox();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemelRapor)).BeginInit();
            this.cmsTRSagB.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.tsslToplamKayit});
            this.statusStrip1.Location = new System.Drawing.Point(0, 456);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(820, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // tsslToplamKayit
            // 
            this.tsslToplamKayit.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslToplamKayit.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tsslToplamKayit.Name = "tsslToplamKayit";
            this.tsslToplamKayit.Size = new System.Drawing.Size(4, 17);
            // 
            // dgvTemelRapor
            // 
            this.dgvTemelRapor.AllowUserToAddRows = false;
            this.dgvTemelRapor.AllowUserToDeleteRows = false;
            this.dgvTemelRapor.AllowUserToOrderColumns = true;
            this.dgvTemelRapor.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTemelRapor.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTemelRapor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTemelRapor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.Reader,
            this.CardID,
            this.Tarih,
            this.Saat,
            this.TypeID,
            this.Tour,
            this.Person,
            this.Point,
            this.Event,
            this.Aciklama,
            this.ReaderNo,
            this.BackColor});
            this.dgvTemelRapor.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvTemelRapor.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.dgvTemelRapor.Location = new System.Drawing.Point(0, 111);
            this.dgvTemelRapor.MultiSelect = false;
            this.dgvTemelRapor.Name = "dgvTemelRapor";
            this.dgvTemelRapor.ReadOnly = true;
            this.dgvTemelRapor.RowHeadersVisible = false;
            this.dgvTemelRapor.RowTemplate.Height = 20;
            this.dgvTemelRapor.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTemelRapor.Size = new System.Drawing.Size(820, 345);
            this.dgvTemelRapor.TabIndex = 15;
            this.dgvTemelRapor.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTemelRapor_CellMouseClick);
            this.dgvTemelRapor.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTemelRapor_CellMouseUp);
            this.dgvTemelRapor.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTemelRapor_ColumnHeaderMouseClick);
            this.dgvTemelRapor.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvTemelRapor_DataBindingComplete);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            this.ID.DefaultCellStyle = dataGridViewCellStyle2;
            this.ID.HeaderText = Metinler.Metin.Getir("txt184");
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // Reader
            // 
            this.Reader.DataPropertyName = "Reader";
            this.Reader.HeaderText = Metinler.Metin.Getir("txt147");
            this.Reader.Name = "Reader";
            this.Reader.ReadOnly = true;
            // 
            // CardID
            // 
            this.CardID.DataPropertyName = "CardID";
            this.CardID.HeaderText = Metinler.Metin.Getir("txt324");
            this.CardID.Name = "CardID";
            this.CardID.ReadOnly = true;
            // 
            // Tarih
            // 
            this.Tarih.DataPropertyName = "Tarih";
            dataGridViewCellStyle3.Format = "d";
            dataGridViewCellStyle3.NullValue = null;
            this.Tarih.DefaultCellStyle = dataGridViewCellStyle3;
            this.Tarih.HeaderText = Metinler.Metin.Getir("txt261");
            this.Tarih.Name = "Tarih";
            this.Tarih.ReadOnly = true;
            // 
            // Saat
            // 
            this.Saat.DataPropertyName = "Saat";
            dataGridViewCellStyle4.Format = "T";
            dataGridViewCellStyle4.NullValue = null;
            this.Saat.DefaultCellStyle = dataGridViewCellStyle4;
            this.Saat.HeaderText = Metinler.Metin.Getir("txt195");
            this.Saat.Name = "Saat";
            this.Saat.ReadOnly = true;
            // 
            // TypeID
            // 
            this.TypeID.DataPropertyName = "TypeID";
            this.TypeID.HeaderText = Metinler.Metin.Getir("txt55");
            this.TypeID.Name = "TypeID";
            this.TypeID.ReadOnly = true;
            // 
            // Tour
            // 
            this.Tour.DataPropertyName = "Tour";
            this.Tour.HeaderText = Metinler.Metin.Getir("txt260");
            this.Tour.Name = "Tour";
            this.Tour.ReadOnly = true;
            // 
            // Person
            // 
            this.Person.DataPropertyName = "Person";
            this.Person.HeaderText = Metinler.Metin.Getir("txt194");
            this.Person.Name = "Person";
            this.Person.ReadOnly = true;
            // 
            // Point
            // 
            this.Point.DataPropertyName = "Point";
            this.Point.HeaderText = Metinler.Metin.Getir("txt125");
            this.Point.Name = "Point";
            this.Point.ReadOnly = true;
            this.Point.Width = 120;
            // 
            // Event
            // 
            this.Event.DataPropertyName = "Event";
            this.Event.HeaderText = Metinler.Metin.Getir("txt183");
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            // 
            // Aciklama
            // 
            this.Aciklama.DataPropertyName = "Aciklama";
            this.Aciklama.HeaderText = Metinler.Metin.Getir("txt4");
            this.Aciklama.Name = "Aciklama";
            this.Aciklama.ReadOnly = true;
            // 
            // ReaderNo
            // 
            this.ReaderNo.DataPropertyName = "ReaderNo";
            this.ReaderNo.HeaderText = Metinler.Metin.Getir("txt228");
            this.ReaderNo.Name = "ReaderNo";
            this.ReaderNo.ReadOnly = true;
            // 
            // BackColor
            // 
            this.BackColor.DataPropertyName = "BackColor";
            this.BackColor.HeaderText = "BackColor";
            this.BackColor.Name = "BackColor";
            this.BackColor.ReadOnly = true;
            this.BackColor.Visible = false;
            // 
            // cmbReader
            // 
            this.cmbReader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReader.FormattingEnabled = true;
            this.cmbReader.Location = new System.Drawing.Point(70, 85);
            this.cmbReader.Name = "cmbReader";
            this.cmbReader.Size = new System.Drawing.Size(89, 21);
            this.cmbReader.TabIndex = 6;
            this.cmbReader.Tag = Metinler.Metin.Getir("txt147");
            this.cmbReader.SelectedValueChanged += new System.EventHandler(this.cmbOkuyucu_SelectedValueChanged);
            // 
            // cmbPersonelID
            // 
            this.cmbPersonelID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPersonelID.FormattingEnabled = true;
            this.cmbPersonelID.Location = new System.Drawing.Point(379, 85);
            this.cmbPersonelID.Name = "cmbPersonelID";
            this.cmbPersonelID.Size = new System.Drawing.Size(89, 21);
            this.cmbPersonelID.TabIndex = 8;
            this.cmbPersonelID.Tag = Metinler.Metin.Getir("txt194");
            this.cmbPersonelID.SelectedValueChanged += new System.EventHandler(this.cmbPersonel_SelectedValueChanged);
            // 
            // cmbNoktaID
            // 
            this.cmbNoktaID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNoktaID.FormattingEnabled = true;
            this.cmbNoktaID.Location = new System.Drawing.Point(548, 85);
            this.cmbNoktaID.Name = "cmbNoktaID";
            this.cmbNoktaID.Size = new System.Drawing.Size(89, 21);
            this.cmbNoktaID.TabIndex = 9;
            this.cmbNoktaID.Tag = Metinler.Metin.Getir("txt102");
            this.cmbNoktaID.SelectedValueChanged += new System.EventHandler(this.cmbNokta_SelectedValueChanged);
            // 
            // cmbTurID
            // 
            this.cmbTurID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTurID.FormattingEnabled = true;
            this.cmbTurID.Location = new System.Drawing.Point(70, 50);
            this.cmbTurID.Name = "cmbTurID";
            this.cmbTurID.Size = new System.Drawing.Size(89, 21);
            this.cmbTurID.TabIndex = 5;
            this.cmbTurID.Tag = Metinler.Metin.Getir("txt260");
            this.cmbTurID.SelectedValueChanged += new System.EventHandler(this.cmbTur_SelectedValueChanged);
            // 
            // cmbOlayID
            // 
            this.cmbOlayID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOlayID.FormattingEnabled = true;
            this.cmbOlayID.Location = new System.Drawing.Point(693, 85);
            this.cmbOlayID.Name = "cmbOlayID";
            this.cmbOlayID.Size = new System.Drawing.Size(89, 21);
            this.cmbOlayID.TabIndex = 10;
            this.cmbOlayID.Tag = Metinler.Metin.Getir("txt183");
            this.cmbOlayID.SelectedValueChanged += new System.EventHandler(this.cmbOlay_SelectedValueChanged);
            // 
            // cmbTypeID
            // 
            this.cmbTypeID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTypeID.FormattingEnabled = true;
            this.cmbTypeID.Location = new System.Drawing.Point(216, 85);
            this.cmbTypeID.Name = "cmbTypeID";
            this.cmbTypeID.Size = new System.Drawing.Size(89, 21);
            this.cmbTypeID.TabIndex = 7;
            this.cmbTypeID.Tag = Metinler.Metin.Getir("txt55");
            this.cmbTypeID.SelectedValueChanged += new System.EventHandler(this.cmbCesit_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = Metinler.Metin.Getir("txt147");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(483, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = Metinler.Metin.Getir("txt102");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(319, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = Metinler.Metin.Getir("txt194");
            // 
            // lblTur
            // 
            this.lblTur.AutoSize = true;
            this.lblTur.Location = new System.Drawing.Point(35, 53);
            this.lblTur.Name = "lblTur";
            this.lblTur.Size = new System.Drawing.Size(36, 13);
            this.lblTur.TabIndex = 11;
            this.lblTur.Text = Metinler.Metin.Getir("txt260");
            // 
            // lblOlay
            // 
            this.lblOlay.AutoSize = true;
            this.lblOlay.Location = new System.Drawing.Point(653, 88);
            this.lblOlay.Name = "lblOlay";
            this.lblOlay.Size = new System.Drawing.Size(36, 13);
            this.lblOlay.TabIndex = 12;
            this.lblOlay.Text = Metinler.Metin.Getir("txt183");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(174, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = Metinler.Metin.Getir("txt55");
            // 
            // lblIle
            // 
            this.lblIle.AutoSize = true;
            this.lblIle.Location = new System.Drawing.Point(344, 53);
            this.lblIle.Name = "lblIle";
            this.lblIle.Size = new System.Drawing.Size(30, 13);
            this.lblIle.TabIndex = 14;
            this.lblIle.Text = Metinler.Metin.Getir("txt93");
            // 
            // lblArasinda
            // 
            this.lblArasinda.AutoSize = true;
            this.lblArasinda.Location = new System.Drawing.Point(530, 53);
            this.lblArasinda.Name = "lblArasinda";
            this.lblArasinda.Size = new System.Drawing.Size(30, 13);
            this.lblArasinda.TabIndex = 15;
            this.lblArasinda.Text = Metinler.Metin.Getir("txt14");
            // 
            // dtpIlkTarih
            // 
            this.dtpIlkTarih.CustomFormat = "dd.MM.yyyy";
            this.dtpIlkTarih.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpIlkTarih.Location = new System.Drawing.Point(180, 49);
            this.dtpIlkTarih.Name = "dtpIlkTarih";
            this.dtpIlkTarih.Size = new System.Drawing.Size(97, 20);
            this.dtpIlkTarih.TabIndex = 0;
            this.dtpIlkTarih.ValueChanged += new System.EventHandler(this.dtpIlkTarih_ValueChanged);
            // 
            // dtpSonTarih
            // 
            this.dtpSonTarih.CustomFormat = "dd.MM.yyyy";
            this.dtpSonTarih.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSonTarih.Location = new System.Drawing.Point(368, 49);
            this.dtpSonTarih.Name = "dtpSonTarih";
            this.dtpSonTarih.Size = new System.Drawing.Size(95, 20);
            this.dtpSonTarih.TabIndex = 2;
            this.dtpSonTarih.ValueChanged += new System.EventHandler(this.dtpSonTarih_ValueChanged);
            // 
            // dtpIlkZaman
            // 
            this.dtpIlkZaman.CustomFormat = "HH:mm";
            this.dtpIlkZaman.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpIlkZaman.Location = new System.Drawing.Point(283, 49);
            this.dtpIlkZaman.Name = "dtpIlkZaman";
            this.dtpIlkZaman.ShowUpDown = true;
            this.dtpIlkZaman.Size = new System.Drawing.Size(55, 20);
            this.dtpIlkZaman.TabIndex = 1;
            this.dtpIlkZaman.Value = new System.DateTime(2013, 2, 26, 0, 0, 0, 0);
            this.dtpIlkZaman.ValueChanged += new System.EventHandler(this.dtpIlkZaman_ValueChanged);
            // 
            // dtpSonZaman
            // 
            this.dtpSonZaman.CustomFormat = "HH:mm";
            this.dtpSonZaman.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSonZaman.Location = new System.Drawing.Point(469, 49);
            this.dtpSonZaman.Name = "dtpSonZaman";
            this.dtpSonZaman.ShowUpDown = true;
            this.dtpSonZaman.Size = new System.Drawing.Size(55, 20);
            this.dtpSonZaman.TabIndex = 3;
            this.dtpSonZaman.Value = new System.DateTime(2013, 2, 26, 23, 59, 0, 0);
            this.dtpSonZaman.ValueChanged += new System.EventHandler(this.dtpSonZaman_ValueChanged);
            // 
            // btnArastir
            // 
            this.btnArastir.Location = new System.Drawing.Point(704, 48);
            this.btnArastir.Name = "btnArastir";
            this.btnArastir.Size = new System.Drawing.Size(75, 23);
            this.btnArastir.TabIndex = 4;
            this.btnArastir.Text = Metinler.Metin.Getir("txt15");
            this.btnArastir.UseVisualStyleBackColor = true;
            this.btnArastir.Click += new System.EventHandler(this.btnArastir_Click);
            // 
            // cmsTRSagB
            // 
            this.cmsTRSagB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ekleToolStripMenuItem});
            this.cmsTRSagB.Name = "cmsTRSagB";
            this.cmsTRSagB.ShowImageMargin = false;
            this.cmsTRSagB.Size = new System.Drawing.Size(75, 26);
            // 
            // ekleToolStripMenuItem
            // 
            this.ekleToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ekleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsEkleNokta,
            this.cmsEklePersonel});
            this.ekleToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ekleToolStripMenuItem.Name = "ekleToolStripMenuItem";
            this.ekleToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
            this.ekleToolStripMenuItem.Text = Metinler.Metin.Getir("txt66");
            this.ekleToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            // 
            // cmsEkleNokta
            // 
            this.cmsEkleNokta.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmsEkleNokta.Name = "cmsEkleNokta";
            this.cmsEkleNokta.ShowShortcutKeys = false;
            this.cmsEkleNokta.Size = new System.Drawing.Size(98, 22);
            this.cmsEkleNokta.Text = Metinler.Metin.Getir("txt125");
            this.cmsEkleNokta.Click += new System.EventHandler(this.cmsEkleNokta_Click);
            // 
            // cmsEklePersonel
            // 
            this.cmsEklePersonel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmsEklePersonel.Name = "cmsEklePersonel";
            this.cmsEklePersonel.ShowShortcutKeys = false;
            this.cmsEklePersonel.Size = new System.Drawing.Size(98, 22);
            this.cmsEklePersonel.Text = Metinler.Metin.Getir("txt196");
            this.cmsEklePersonel.Click += new System.EventHandler(this.cmsEklePersonel_Click);
            // 
            // btnSutunSec
            // 
            this.btnSutunSec.Location = new System.Drawing.Point(147, 12);
            this.btnSutunSec.Name = "btnSutunSec";
            this.btnSutunSec.Size = new System.Drawing.Size(75, 23);
            this.btnSutunSec.TabIndex = 11;
            this.btnSutunSec.Text = Metinler.Metin.Getir("txt236");
            this.btnSutunSec.UseVisualStyleBackColor = true;
            this.btnSutunSec.Click += new System.EventHandler(this.btnSutunSec_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(365, 12);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(85, 23);
            this.btnExcel.TabIndex = 13;
            this.btnExcel.Text = Metinler.Metin.Getir("txt78");
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnYazdir
            // 
            this.btnYazdir.Location = new System.Drawing.Point(256, 12);
            this.btnYazdir.Name = "btnYazdir";
            this.btnYazdir.Size = new System.Drawing.Size(75, 23);
            this.btnYazdir.TabIndex = 12;
            this.btnYazdir.Text = Metinler.Metin.Getir("txt288");
            this.btnYazdir.UseVisualStyleBackColor = true;
            this.btnYazdir.Click += new System.EventHandler(this.btnYazdir_Click);
            // 
            // btnPDFKaydet
            // 
            this.btnPDFKaydet.Location = new System.Drawing.Point(484, 12);
            this.btnPDFKaydet.Name = "btnPDFKaydet";
            this.btnPDFKaydet.Size = new System.Drawing.Size(85, 23);
            this.btnPDFKaydet.TabIndex = 14;
            this.btnPDFKaydet.Text = Metinler.Metin.Getir("txt193");
            this.btnPDFKaydet.UseVisualStyleBackColor = true;
            this.btnPDFKaydet.Click += new System.EventHandler(this.btnPDFKaydet_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Location = new System.Drawing.Point(603, 12);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(75, 23);
            this.btnEmail.TabIndex = 16;
            this.btnEmail.Text = Metinler.Metin.Getir("txt71");
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnRaporSil
            // 
            this.btnRaporSil.Location = new System.Drawing.Point(29, 12);
            this.btnRaporSil.Name = "btnRaporSil";
            this.btnRaporSil.Size = new System.Drawing.Size(84, 23);
            this.btnRaporSil.TabIndex = 17;
            this.btnRaporSil.Text = Metinler.Metin.Getir("txt44");
            this.btnRaporSil.UseVisualStyleBackColor = true;
            this.btnRaporSil.Click += new System.EventHandler(this.btnRaporSil_Click);
            // 
            // cbDevamEden
            // 
            this.cbDevamEden.AutoSize = true;
            this.cbDevamEden.Location = new System.Drawing.Point(579, 52);
            this.cbDevamEden.Name = "cbDevamEden";
            this.cbDevamEden.Size = new System.Drawing.Size(49, 17);
            this.cbDevamEden.TabIndex = 18;
            this.cbDevamEden.Text = Metinler.Metin.Getir("txt62");
            this.cbDevamEden.UseVisualStyleBackColor = true;
            // 
            // frmTemelRapor
            // 
            this.AcceptButton = this.btnArastir;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 478);
            this.Controls.Add(this.cbDevamEden);
            this.Controls.Add(this.dgvTemelRapor);
            this.Controls.Add(this.btnRaporSil);
            this.Controls.Add(this.btnArastir);
            this.Controls.Add(this.btnEmail);
            this.Controls.Add(this.btnPDFKaydet);
            this.Controls.Add(this.btnYazdir);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.dtpSonZaman);
            this.Controls.Add(this.dtpIlkZaman);
            this.Controls.Add(this.btnSutunSec);
            this.Controls.Add(this.dtpSonTarih);
            this.Controls.Add(this.dtpIlkTarih);
            this.Controls.Add(this.lblArasinda);
            this.Controls.Add(this.lblIle);
            this.Controls.Add(this.lblOlay);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblTur);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbOlayID);
            this.Controls.Add(this.cmbTypeID);
            this.Controls.Add(this.cmbTurID);
            this.Controls.Add(this.cmbReader);
            this.Controls.Add(this.cmbNoktaID);
            this.Controls.Add(this.cmbPersonelID);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmTemelRapor";
            this.ShowInTaskbar = false;
            this.Text = Metinler.Metin.Getir("txt249");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTemelRapor_FormClosing);
            this.Load += new System.EventHandler(this.frmTemelRapor_Load);
            this.Resize += new System.EventHandler(this.frmTemelRapor_Resize);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemelRapor)).EndInit();
            this.cmsTRSagB.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
