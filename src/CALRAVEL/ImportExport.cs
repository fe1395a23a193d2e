/*
 * Moves access records and definition data between the program and files picked through Windows
 * file dialogs. Records are written as reader, card and time triples joined by pipes,
 * DES-encrypted with a key from the ini settings, and read back by reversing those steps.
 * Definitions are a DataSet saved as XML with its embedded schema. Import and export pairs share
 * the key and the Turkish time format, so a file only reads back when both sides match. Errors
 * while parsing or writing become a false return, the same result a cancelled dialog gives.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml;
using System.Linq;
using System.Globalization;
using Records;
using Mesaj;

namespace CALRAVEL
{
    public static class ImportExport
    {
        // The .ttd key comes from V1200.ini's [Backup] Key (8 characters), so that each site can
        // set its own; without it the built-in one is used.
        private static string key { get { return Language.iniFiles.Getir("Backup", "Key", "CHANGEME"); } }
        // Times in a .ttd file are written and read in Turkish form, whatever the machine's culture.
        private static readonly CultureInfo kultur = CultureInfo.GetCultureInfo("tr-TR");
        /// <summary>
        /// Backup dosyasını içeri alır
        /// </summary>
        public static bool RaporuIceAktar(out RecordList donus, Form frm, string Filter = null, string InitialDirectory = null)
        {
            bool Return = false;
            IEMesaj frmIEMesaj = new IEMesaj(frm, null, 276, 52);
            frmIEMesaj.MesajGoster(Language.Metinler.Metin.Getir("txt309"), System.Drawing.Color.Red, false);
            // The out list is set before the try, so the caller gets a list even on cancel or
            // failure; after a failure it holds the records parsed up to that point.
            donus = new RecordList();
            try
            {
                OpenFileDialog opf = new OpenFileDialog();
                opf.DefaultExt = "ttd";
                opf.Filter = Filter ?? "CALRAVEL Data|*.ttd";
                opf.InitialDirectory = InitialDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // Cancelling leaves Return false, so the caller cannot tell a cancel from a failed
                // read.
                if (opf.ShowDialog() == DialogResult.OK)
                {
                    frmIEMesaj.MesajGoster(Language.Metinler.Metin.Getir("txt310"), System.Drawing.Color.Red, false);
                    using FileStream fsOut = new FileStream(opf.FileName, System.IO.FileMode.Open, FileAccess.Read);
                    DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                    // The key must give exactly 8 ASCII bytes for DES; any other length throws
                    // here and the import returns false. The same bytes are used as key and IV,
                    // matching the export, which is what lets its files decrypt.
                    DES.Key = System.Text.Encoding.ASCII.GetBytes(key);
                    DES.IV = System.Text.Encoding.ASCII.GetBytes(key);
                    CryptoStream cs = new CryptoStream(fsOut, DES.CreateDecryptor(), CryptoStreamMode.Read);
                    using StreamReader sr = new StreamReader(cs);
                    frmIEMesaj.MesajGoster(Language.Metinler.Metin.Getir("txt117"), System.Drawing.Color.Red, false);
                    // The export joins records with '|' and fields with ','; an empty file yields
                    // a single empty item, which the length check below skips, giving an empty
                    // list.
                    string[] Data = sr.ReadToEnd().Split('|');
                    foreach (var item in Data)
                    {
                        string[] itemDizi = item.Split(',');

                        // Items without exactly three fields are dropped silently. A non-numeric
                        // reader ID or an unreadable time throws instead and fails the whole
                        // import. For example, "7,A12,<time>" becomes ReaderID 7 and CardID "A12".
                        if (itemDizi.Length == 3)
                            donus.Add(new Record()
                            {
                                ReaderID = Convert.ToInt32(itemDizi[0]),
                                CardID = itemDizi[1],
                                Time = Convert.ToDateTime(itemDizi[2], kultur)
                            });
                    }
                    sr.Close();
                    fsOut.Close();
                    Return = true;
                }
            }
            catch (Exception)
            {
                Return = false;
            }

            // Hides the progress message on every path after the try, whether the dialog was
            // cancelled, the read failed or it succeeded.
            frmIEMesaj.MesajGoster(false);
            return Return;
        }

        /// <summary>
        /// Backup Dosyasını Dışarı Aktarır
        /// </summary>
        public static bool RaporuDisaAktar(this RecordList dt, string InitialDirectory = null, string FileName = null, string Filter = null)
        {
            bool Return = false;
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.InitialDirectory = InitialDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sfd.FileName = FileName ?? "LanvaToDataBase.ttd";
                sfd.Filter = Filter ?? "CALRAVEL Data|*.ttd";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    FileStream fsOut = new FileStream(sfd.FileName, System.IO.FileMode.Create, FileAccess.Write);
                    DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                    DES.Key = System.Text.Encoding.ASCII.GetBytes(key);
                    DES.IV = System.Text.Encoding.ASCII.GetBytes(key);
                    CryptoStream cs = new CryptoStream(fsOut, DES.CreateEncryptor(), CryptoStreamMode.Write);

                    // Time uses the tr-TR general format, which the import parses with the same
                    // culture; fractional seconds are not written, so they are lost on the round
                    // trip.
                    string All = string.Join("|", dt.Select(r => r.ReaderID.ToString() + "," + r.CardID + "," + r.Time.ToString(kultur)));

                    // ASCII turns any non-ASCII character in a card ID into '?', so such IDs do
                    // not come back unchanged.
                    byte[] bt = System.Text.Encoding.ASCII.GetBytes(All);
                    cs.Write(bt, 0, bt.Length);
                    // Closing the CryptoStream writes the final padded block; it must come before
                    // the file is closed or the last block is lost and the import cannot decrypt.
                    cs.Close();
                    fsOut.Close();
                    Return = true;
                }
            }
            catch (Exception)
            {
                Return = false;
            }
            return Return;
        }

        /// <summary>
        /// Tanım dışarıya çıkartılır
        /// </summary>
        /// <param name="ds">Tanım parametresi gönderin</param>
        public static bool TanimiDisaAktar(this DataSet ds, string InitialDirectory = null, string FileName = null, string Filter = null)
        {
            bool Return = false;
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.InitialDirectory = InitialDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sfd.FileName = FileName ?? "LanvaToDataBase.ttt";
                sfd.Filter = Filter ?? "CALRAVEL Tanım|*.ttt";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    FileStream fs = new FileStream(sfd.FileName, System.IO.FileMode.Create, FileAccess.Write);
                    // WriteSchema embeds the table and column definitions, which the import's
                    // ReadSchema mode uses to rebuild the same structure and types.
                    ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                    fs.Close();
                    Return = true;
                }
            }
            catch
            {
                Return = false;
            }

            return Return;
        }



        /// <summary>
        /// Tanım içeri alınır
        /// </summary>
        public static bool TanimiIceAktar(out DataSet ds, Form frm, string Filter = null, string InitialDirectory = null)
        {
            bool Return = false;
            ds = new DataSet();
            IEMesaj frmIEMesaj = new IEMesaj(frm, null, 276, 52);
            frmIEMesaj.MesajGoster(Language.Metinler.Metin.Getir("txt309"), System.Drawing.Color.Red, false);
            OpenFileDialog opf = new OpenFileDialog();
            opf.DefaultExt = "ttt";
            opf.Filter = Filter ?? "CALRAVEL Tanım|*.ttt";
            opf.InitialDirectory = InitialDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (opf.ShowDialog() == DialogResult.OK)
            {
                frmIEMesaj.MesajGoster(Language.Metinler.Metin.Getir("txt310"), System.Drawing.Color.Red, false);
                FileStream fsOut = new FileStream(opf.FileName, FileMode.Open, FileAccess.Read);
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // A file that contains a DTD makes ReadXml throw, so the import returns false.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    DataSet okunan = new DataSet();
                    using (XmlReader xr = XmlReader.Create(fsOut, settings))
                    {
                        okunan.ReadXml(xr, XmlReadMode.ReadSchema);
                    }
                    // The caller's DataSet is replaced only after a full read, so a failed read
                    // leaves it as the empty one created above.
                    ds = okunan;
                    Return = true;
                }
                catch (Exception)
                {
                    Return = false;

                }
                fsOut.Close();
            }
            frmIEMesaj.MesajGoster(false);
            return Return;
        }
    }
}
