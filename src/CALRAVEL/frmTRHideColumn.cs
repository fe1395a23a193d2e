/*
 * Lets the user choose which columns of the open frmTemelRapor grid stay visible. On load, it adds
 * one checkbox per grid column, skipping ID and BackColor, and skipping Event or Tour when their
 * "Hid" ini flag is false. Each box starts checked from its "BasicReportHid" ini value. On
 * closing, each box's state is written back to the ini and applied to the matching column's
 * Visible property.
 */
using System.Windows.Forms;
using static CALRAVEL.Data;
using static Language.Metinler;
using System;
using System.Drawing; 

namespace CALRAVEL
{
    public class frmTRHideColumn : Form
    {
        /// <summary>
        /// Looked up by name when this form is constructed, so frmTemelRapor must already be open;
        /// both handlers use its dgvTemelRapor grid.
        /// </summary>
        frmTemelRapor frmtr = (frmTemelRapor)Application.OpenForms["frmTemelRapor"];
        System.ComponentModel.IContainer components = null;

        public frmTRHideColumn()
        {
            InitializeComponent();
        }

        private void frmTRHideColumn_Load(object sender, EventArgs e)
        {
            CheckBox cBox;
            bool isCheck;
            int konumY = 10;
            string Event = "";
            string Tour = "";
            // Only a false flag puts the name into Event, which excludes that column; otherwise
            // the empty string leaves the Event column listed.
            if (!inifile.GetirBool("Hid", "Event", false)) {Event = "Event"; }
            if (!inifile.GetirBool("Hid", "Tour", false)) { Tour = "Tour"; }

            int i = 0;

            foreach (DataGridViewColumn column in frmtr.dgvTemelRapor.Columns)
            {
                cBox = new CheckBox();
                if (column.Name != "ID" && column.Name != "BackColor" && column.Name != Tour && column.Name != Event)
                {
                    // Default 1 makes a column with no stored value start checked, that is,
                    // visible.
                    if (inifile.GetirSayi("BasicReportHid", column.Name, 1) == 0)
                        isCheck = false;
                    else
                        isCheck = true;
                    
                    cBox.Name = column.Name;
                    cBox.Text = column.HeaderText;
                    cBox.Checked = isCheck;
                    cBox.Location = new Point(10, konumY);
                    Controls.Add(cBox);
                    cBox.TabIndex = i;
                    // Boxes stack 25 pixels apart at y = 10, 35, 60 and so on; AutoSize grows the
                    // form up to MaximumSize.
                    konumY = konumY + 25;
                    i = i + 1;
                }
            }
        }

        private void frmTRHideColumn_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes 1 or 0 to the same keys Load reads, so the choice persists to the next
            // opening.
            foreach (CheckBox checkBox in Controls)
            {
                if (checkBox.Checked)
                {
                    inifile.YazSayi("BasicReportHid", checkBox.Name, 1);
                    frmtr.dgvTemelRapor.Columns[checkBox.Name].Visible = true;
                }
                else
                {
                    inifile.YazSayi("BasicReportHid", checkBox.Name, 0);
                    frmtr.dgvTemelRapor.Columns[checkBox.Name].Visible = false;
                }
            }
        }

        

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
            this.SuspendLayout();
            // 
            // frmTRHideColumn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(177, 320);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(193, 359);
            this.MinimizeBox = false;
            this.Name = "frmTRHideColumn";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Metin.Getir("txt212");
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTRHideColumn_FormClosing);
            this.Load += new System.EventHandler(this.frmTRHideColumn_Load);
            this.ResumeLayout(false);

        }
    }
}
