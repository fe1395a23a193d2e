using static Language.Metinler;

namespace CALRAVEL
{
    partial class frmTurRaporu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTurRaporu));
            this.btnPDFKaydet = new System.Windows.Forms.Button();
            this.btnYazdir = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbTur = new System.Windows.Forms.ComboBox();
            this.btnArastir = new System.Windows.Forms.Button();
            this.dtpSonZaman = new System.Windows.Forms.DateTimePicker();
            this.dtpIlkZaman = new System.Windows.Forms.DateTimePicker();
            this.dtpSonTarih = new System.Windows.Forms.DateTimePicker();
            this.dtpIlkTarih = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.dgvOzet = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tour = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tarih = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Saat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Toplam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Vaktinde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Gec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Gidilmemis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Uzunluk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Plan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlanZaman = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAyrinti = new System.Windows.Forms.DataGridView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnEmail = new System.Windows.Forms.Button();
            this.btnExcelTumu = new System.Windows.Forms.Button();
            this.btnAyrintiYazdir = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ssToplamTurL = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssToplamTur = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOzet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAyrinti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPDFKaydet
            // 
            this.btnPDFKaydet.Location = new System.Drawing.Point(356, 12);
            this.btnPDFKaydet.Name = "btnPDFKaydet";
            this.btnPDFKaydet.Size = new System.Drawing.Size(90, 23);
            this.btnPDFKaydet.TabIndex = 8;
            this.btnPDFKaydet.Text = Metin.Getir("txt193");
            this.btnPDFKaydet.UseVisualStyleBackColor = true;
            this.btnPDFKaydet.Click += new System.EventHandler(this.btnPDFKaydet_Click);
            // 
            // btnYazdir
            // 
            this.btnYazdir.Location = new System.Drawing.Point(98, 12);
            this.btnYazdir.Name = "btnYazdir";
            this.btnYazdir.Size = new System.Drawing.Size(75, 23);
            this.btnYazdir.TabIndex = 6;
            this.btnYazdir.Text = Metin.Getir("txt288");
            this.btnYazdir.UseVisualStyleBackColor = true;
            this.btnYazdir.Click += new System.EventHandler(this.btnYazdir_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(219, 12);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(90, 23);
            this.btnExcel.TabIndex = 7;
            this.btnExcel.Text = Metin.Getir("txt78");
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 31;
            this.label4.Text = Metin.Getir("txt260");
            // 
            // cmbTur
            // 
            this.cmbTur.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTur.FormattingEnabled = true;
            this.cmbTur.Location = new System.Drawing.Point(48, 51);
            this.cmbTur.Name = "cmbTur";
            this.cmbTur.Size = new System.Drawing.Size(89, 21);
            this.cmbTur.TabIndex = 4;
            this.cmbTur.Tag = Metin.Getir("txt260");
            this.cmbTur.SelectedIndexChanged += new System.EventHandler(this.cmbTur_SelectedIndexChanged);
            // 
            // btnArastir
            // 
            this.btnArastir.Location = new System.Drawing.Point(560, 51);
            this.btnArastir.Name = "btnArastir";
            this.btnArastir.Size = new System.Drawing.Size(75, 23);
            this.btnArastir.TabIndex = 5;
            this.btnArastir.Text = Metin.Getir("txt15");
            this.btnArastir.UseVisualStyleBackColor = true;
            this.btnArastir.Click += new System.EventHandler(this.btnArastir_Click);
            // 
            // dtpSonZaman
            // 
            this.dtpSonZaman.CustomFormat = "HH:mm";
            this.dtpSonZaman.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSonZaman.Location = new System.Drawing.Point(445, 52);
            this.dtpSonZaman.Name = "dtpSonZaman";
            this.dtpSonZaman.ShowUpDown = true;
            this.dtpSonZaman.Size = new System.Drawing.Size(55, 20);
            this.dtpSonZaman.TabIndex = 3;
            this.dtpSonZaman.Value = new System.DateTime(2013, 2, 26, 23, 59, 0, 0);
            this.dtpSonZaman.ValueChanged += new System.EventHandler(this.dtpSonZaman_ValueChanged);
            // 
            // dtpIlkZaman
            // 
            this.dtpIlkZaman.CustomFormat = "HH:mm";
            this.dtpIlkZaman.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpIlkZaman.Location = new System.Drawing.Point(259, 52);
            this.dtpIlkZaman.Name = "dtpIlkZaman";
            this.dtpIlkZaman.ShowUpDown = true;
            this.dtpIlkZaman.Size = new System.Drawing.Size(55, 20);
            this.dtpIlkZaman.TabIndex = 1;
            this.dtpIlkZaman.Value = new System.DateTime(2013, 2, 26, 0, 0, 0, 0);
            this.dtpIlkZaman.ValueChanged += new System.EventHandler(this.dtpIlkZaman_ValueChanged);
            // 
            // dtpSonTarih
            // 
            this.dtpSonTarih.CustomFormat = "dd.MM.yyyy";
            this.dtpSonTarih.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSonTarih.Location = new System.Drawing.Point(344, 52);
            this.dtpSonTarih.Name = "dtpSonTarih";
            this.dtpSonTarih.Size = new System.Drawing.Size(95, 20);
            this.dtpSonTarih.TabIndex = 2;
            this.dtpSonTarih.ValueChanged += new System.EventHandler(this.dtpSonTarih_ValueChanged);
            // 
            // dtpIlkTarih
            // 
            this.dtpIlkTarih.CustomFormat = "dd.MM.yyyy";
            this.dtpIlkTarih.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpIlkTarih.Location = new System.Drawing.Point(158, 52);
            this.dtpIlkTarih.Name = "dtpIlkTarih";
            this.dtpIlkTarih.Size = new System.Drawing.Size(95, 20);
            this.dtpIlkTarih.TabIndex = 0;
            this.dtpIlkTarih.ValueChanged += new System.EventHandler(this.dtpIlkTarih_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(506, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 13);
            this.label8.TabIndex = 24;
            this.label8.Text = Metin.Getir("txt14");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(320, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(18, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = Metin.Getir("txt93");
            // 
            // dgvOzet
            // 
            this.dgvOzet.AllowUserToAddRows = false;
            this.dgvOzet.AllowUserToDeleteRows = false;
            this.dgvOzet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOzet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.Tour,
            this.Tarih,
            this.Saat,
            this.Toplam,
            this.Vaktinde,
            this.Gec,
            this.Gidilmemis,
            this.Uzunluk,
            this.Plan,
            this.PlanZaman});
            this.dgvOzet.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvOzet.Location = new System.Drawing.Point(0, 92);
            this.dgvOzet.Name = "dgvOzet";
            this.dgvOzet.ReadOnly = true;
            this.dgvOzet.RowHeadersVisible = false;
            this.dgvOzet.RowTemplate.Height = 20;
            this.dgvOzet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvOzet.Size = new System.Drawing.Size(820, 160);
            this.dgvOzet.TabIndex = 9;
            this.dgvOzet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvOzet_KeyDown);
            this.dgvOzet.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvOzet_KeyUp);
            this.dgvOzet.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvOzet_MouseClick);
            // 
            // ID
            // 
            this.ID.HeaderText = Metin.Getir("txt184");
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ID.Visible = false;
            // 
            // Tour
            // 
            this.Tour.HeaderText = Metin.Getir("txt260");
            this.Tour.Name = "Tour";
            this.Tour.ReadOnly = true;
            this.Tour.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Tarih
            // 
            this.Tarih.HeaderText = Metin.Getir("txt261");
            this.Tarih.Name = "Tarih";
            this.Tarih.ReadOnly = true;
            this.Tarih.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Tarih.Width = 70;
            // 
            // Saat
            // 
            this.Saat.HeaderText = Metin.Getir("txt195");
            this.Saat.Name = "Saat";
            this.Saat.ReadOnly = true;
            this.Saat.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Saat.Width = 60;
            // 
            // Toplam
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Toplam.DefaultCellStyle = dataGridViewCellStyle1;
            this.Toplam.HeaderText = Metin.Getir("txt314");
            this.Toplam.Name = "Toplam";
            this.Toplam.ReadOnly = true;
            this.Toplam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Toplam.Width = 60;
            // 
            // Vaktinde
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = "0";
            this.Vaktinde.DefaultCellStyle = dataGridViewCellStyle2;
            this.Vaktinde.HeaderText = Metin.Getir("txt334");
            this.Vaktinde.Name = "Vaktinde";
            this.Vaktinde.ReadOnly = true;
            this.Vaktinde.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Vaktinde.Width = 60;
            // 
            // Gec
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = "0";
            this.Gec.DefaultCellStyle = dataGridViewCellStyle3;
            this.Gec.HeaderText = Metin.Getir("txt322");
            this.Gec.Name = "Gec";
            this.Gec.ReadOnly = true;
            this.Gec.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Gec.Width = 60;
            // 
            // Gidilmemis
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = "0";
            this.Gidilmemis.DefaultCellStyle = dataGridViewCellStyle4;
            this.Gidilmemis.HeaderText = Metin.Getir("txt323");
            this.Gidilmemis.Name = "Gidilmemis";
            this.Gidilmemis.ReadOnly = true;
            this.Gidilmemis.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Gidilmemis.Width = 60;
            // 
            // Uzunluk
            // 
            dataGridViewCellStyle5.NullValue = null;
            this.Uzunluk.DefaultCellStyle = dataGridViewCellStyle5;
            this.Uzunluk.HeaderText = Metin.Getir("txt332");
            this.Uzunluk.Name = "Uzunluk";
            this.Uzunluk.ReadOnly = true;
            this.Uzunluk.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Plan
            // 
            this.Plan.HeaderText = Metin.Getir("txt199");
            this.Plan.Name = "Plan";
            this.Plan.ReadOnly = true;
            this.Plan.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Plan.Width = 60;
            // 
            // PlanZaman
            // 
            this.PlanZaman.HeaderText = Metin.Getir("txt326");
            this.PlanZaman.Name = "PlanZaman";
            this.PlanZaman.ReadOnly = true;
            this.PlanZaman.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PlanZaman.Width = 80;
            // 
            // dgvAyrinti
            // 
            this.dgvAyrinti.AllowUserToAddRows = false;
            this.dgvAyrinti.AllowUserToDeleteRows = false;
            this.dgvAyrinti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvAyrinti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAyrinti.Location = new System.Drawing.Point(0, 0);
            this.dgvAyrinti.Name = "dgvAyrinti";
            this.dgvAyrinti.ReadOnly = true;
            this.dgvAyrinti.RowHeadersVisible = false;
            this.dgvAyrinti.RowTemplate.Height = 20;
            this.dgvAyrinti.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAyrinti.Size = new System.Drawing.Size(706, 197);
            this.dgvAyrinti.TabIndex = 10;
            this.dgvAyrinti.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvAyrinti_DataBindingComplete);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnEmail);
            this.splitContainer1.Panel1.Controls.Add(this.btnPDFKaydet);
            this.splitContainer1.Panel1.Controls.Add(this.dgvOzet);
            this.splitContainer1.Panel1.Controls.Add(this.btnExcel);
            this.splitContainer1.Panel1.Controls.Add(this.btnYazdir);
            this.splitContainer1.Panel1.Controls.Add(this.label7);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this.label8);
            this.splitContainer1.Panel1.Controls.Add(this.cmbTur);
            this.splitContainer1.Panel1.Controls.Add(this.dtpIlkTarih);
            this.splitContainer1.Panel1.Controls.Add(this.btnArastir);
            this.splitContainer1.Panel1.Controls.Add(this.dtpSonTarih);
            this.splitContainer1.Panel1.Controls.Add(this.dtpSonZaman);
            this.splitContainer1.Panel1.Controls.Add(this.dtpIlkZaman);
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnExcelTumu);
            this.splitContainer1.Panel2.Controls.Add(this.dgvAyrinti);
            this.splitContainer1.Panel2.Controls.Add(this.btnAyrintiYazdir);
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip1);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(820, 478);
            this.splitContainer1.SplitterDistance = 252;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // btnEmail
            // 
            this.btnEmail.Location = new System.Drawing.Point(492, 12);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(75, 23);
            this.btnEmail.TabIndex = 32;
            this.btnEmail.Text = Metin.Getir("txt71");
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnExcelTumu
            // 
            this.btnExcelTumu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExcelTumu.Location = new System.Drawing.Point(720, 74);
            this.btnExcelTumu.Name = "btnExcelTumu";
            this.btnExcelTumu.Size = new System.Drawing.Size(81, 47);
            this.btnExcelTumu.TabIndex = 12;
            this.btnExcelTumu.Text = Metin.Getir("txt271");
            this.btnExcelTumu.UseVisualStyleBackColor = true;
            this.btnExcelTumu.Visible = false;
            this.btnExcelTumu.Click += new System.EventHandler(this.btnExcelTumu_Click);
            // 
            // btnAyrintiYazdir
            // 
            this.btnAyrintiYazdir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAyrintiYazdir.Location = new System.Drawing.Point(723, 34);
            this.btnAyrintiYazdir.Name = "btnAyrintiYazdir";
            this.btnAyrintiYazdir.Size = new System.Drawing.Size(75, 23);
            this.btnAyrintiYazdir.TabIndex = 11;
            this.btnAyrintiYazdir.Text = Metin.Getir("txt288");
            this.btnAyrintiYazdir.UseVisualStyleBackColor = true;
            this.btnAyrintiYazdir.Click += new System.EventHandler(this.btnAyrintiYazdir_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ssToplamTurL,
            this.ssToplamTur});
            this.statusStrip1.Location = new System.Drawing.Point(0, 200);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(820, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // ssToplamTurL
            // 
            this.ssToplamTurL.Name = "ssToplamTurL";
            this.ssToplamTurL.Size = new System.Drawing.Size(77, 17);
            this.ssToplamTurL.Text = Metin.Getir("txt254") + " : ";
            this.ssToplamTurL.Visible = false;
            // 
            // ssToplamTur
            // 
            this.ssToplamTur.Name = "ssToplamTur";
            this.ssToplamTur.Size = new System.Drawing.Size(0, 17);
            this.ssToplamTur.Visible = false;
            // 
            // frmTurRaporu
            // 
            this.AcceptButton = this.btnArastir;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 478);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmTurRaporu";
            this.ShowInTaskbar = false;
            this.Text = Metin.Getir("txt267");
            this.Load += new System.EventHandler(this.frmTurRaporu_Load);
            this.Resize += new System.EventHandler(this.frmTurRaporu_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOzet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAyrinti)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnArastir;
        private System.Windows.Forms.DateTimePicker dtpSonZaman;
        private System.Windows.Forms.DateTimePicker dtpIlkZaman;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnPDFKaydet;
        private System.Windows.Forms.Button btnYazdir;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbTur;
        private System.Windows.Forms.DataGridView dgvAyrinti;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel ssToplamTurL;
        private System.Windows.Forms.ToolStripStatusLabel ssToplamTur;
        private System.Windows.Forms.Button btnEmail;
        public System.Windows.Forms.DataGridView dgvOzet;
        public System.Windows.Forms.DateTimePicker dtpSonTarih;
        public System.Windows.Forms.DateTimePicker dtpIlkTarih;
        private System.Windows.Forms.Button btnAyrintiYazdir;
        private System.Windows.Forms.Button btnExcelTumu;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tour;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tarih;
        private System.Windows.Forms.DataGridViewTextBoxColumn Saat;
        private System.Windows.Forms.DataGridViewTextBoxColumn Toplam;
        private System.Windows.Forms.DataGridViewTextBoxColumn Vaktinde;
        private System.Windows.Forms.DataGridViewTextBoxColumn Gec;
        private System.Windows.Forms.DataGridViewTextBoxColumn Gidilmemis;
        private System.Windows.Forms.DataGridViewTextBoxColumn Uzunluk;
        private System.Windows.Forms.DataGridViewTextBoxColumn Plan;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlanZaman;
    }
}
