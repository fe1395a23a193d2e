/*
 * Wraps a card-reader device behind a WinForms user control. It finds the device, reads its
 * settings, sends it commands, and pages stored card records and impact timestamps out of it.
 * Baglan puts the first device found into the shared DeviceList, keyed by SeriN. Every later
 * device call looks the path up under SeriN, so Baglan must succeed first, either directly or
 * through a port argument. Failures are integer codes, returned or left in hata, which DonusMesaj
 * turns into text. KayitlariGetir also mirrors records into the calling form's controls and a Temp
 * table when that form is the record-taking screen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZVDeviceDLL;
using Records;
using Language;
using System.Data.OleDb;
using static Language.Metinler;

namespace V1000DLL
{
    public partial class V1000 : UserControl
    {
        public int SeriNo=0;
        CNoDriverStick mDevice = new CNoDriverStick();
        /// <summary>
        /// Static, so every V1000 instance shares it; Baglan clears it and adds at most one entry,
        /// so it holds only the most recently found device.
        /// </summary>
        static Dictionary<UInt32, string> DeviceList = new Dictionary<UInt32, string>();
        /// <summary>
        /// Key of the current device in DeviceList, set by Baglan; SeriNo is separate, re-read from
        /// the device only when ParametreGetir runs with deviceid true.
        /// </summary>
        UInt32 SeriN = 0;
        public int KayitSayisi = 0;
        public int DarbeKayitSayisi = 0;
        /// <summary>
        /// Checked before each record in KayitlariGetir; setting it true while records are read
        /// stops the loop with code 7. Nothing here resets it, so it stays set for later calls.
        /// </summary>
        public bool Durdur = false;
        /// <summary>
        /// Code left by KayitlariGetir and also consulted by DonusMesaj; DarbeleriGetir uses its
        /// own ref parameter of the same name and leaves this field alone.
        /// </summary>
        public int hata = 0;
        public DateTime OkuyucuZamani = new DateTime();
        public RecordList dtRecords;
        /// <summary>
        /// Bound in KayitlariGetir either to controls of the calling form or to fresh unattached
        /// controls, so the read loop can write to them either way.
        /// </summary>
        Button btnIptal; TextBox txtKayitlar; TextBox txtKayitSayisi; Label lblBilgi;

        Form gelenForm;
        /// <summary>
        /// Fixed at construction; true only when the host form's Name is frmKayitlariAl, and it
        /// decides whether records are shown and written to the Temp table.
        /// </summary>
        bool KayitlariAlFormGeldimi;
        /// <summary>
        /// Connection string handed to every DataBase.kayitlariEkle call.
        /// </summary>
        string ConTempSTR;

        public V1000(Form gelen, string con = "")
        {
            InitializeComponent();
            SeriNo = 0;
            dtRecords = new RecordList();
            ConTempSTR = con;
            gelenForm = gelen;
            // gelen must be non-null: its Name is read here, and it is later used for Invoke and
            // for finding controls.
            KayitlariAlFormGeldimi = gelenForm.Name == "frmKayitlariAl";
        }

        public bool Baglan() //Bulunacak cihaz
        {
            // Clearing first means a failed search leaves no entry, so a later lookup under SeriN
            // throws KeyNotFoundException, which the callers' catch blocks turn into 98.
            DeviceList.Clear();
            try
            {
                UInt32 count;
                // The non-driver enumeration runs first; only when it finds nothing is a COM-port
                // search with PROTOCOL_V2 tried. Either way only index 0 is used, so any further
                // devices are ignored.
                count = mDevice.EnumNoDriverStickDevice();  //Cihaz Arama
                if (count == 0)
                    count = mDevice.EnumDeviceByProtocolAndPort(PROTOCOL.PROTOCOL_V2, PROTTYPE.PORTTYPE_COM);
                if (count > 0)
                {
                    string devPath = mDevice.GetDevicePath(0);
                    SeriN = mDevice.GetDeviceID(devPath);
                    DeviceList.Add(SeriN, devPath);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
        public int ParametreGetir(int hangisi, bool port, bool deviceid)    //hangisi: 0 hepsi, 2 kayıt sayısı, 5 zaman, 7 darbe kayıt sayısı; port=true ise önce cihaza bağlanır, deviceid=true ise seri no okunur
        {
            int mesaj = 0;
            try
            {
                if (port)
                {
                    if (!Baglan())
                        return 99;
                }
                // With deviceid set, the ID is read again and must be positive, else code 1;
                // hangisi is non-negative for every call made within this class.
                if (hangisi >= 0 && deviceid)
                {
                    SeriNo = (int)mDevice.GetDeviceID(DeviceList[SeriN]);
                    if (!(SeriNo > 0))
                        return 1;
                }



                // hangisi 0 runs every read below in order; any other value runs only the matching
                // one, and a value such as 1 runs none, leaving only the connect and ID steps.
                if (hangisi == 2 || hangisi == 0)                                   //Kayıt adedi
                    KayitSayisi = (int)mDevice.GetRecordCount(DeviceList[SeriN]);



                if (hangisi == 5 || hangisi == 0)
                {                                //Kartın Zamanı
                    // A false return exits with 8 at once, so for hangisi 0 the impact count is
                    // then not read.
                    if (!mDevice.GetDeviceTime(DeviceList[SeriN], out OkuyucuZamani)) return 8;
                }
                if (hangisi == 7 || hangisi == 0)                               //Darbe kayıt sayısı
                    DarbeKayitSayisi = (int)mDevice.GetCrashRecordCount(DeviceList[SeriN]);
            }
            catch { mesaj = 98; }
            return mesaj;
        }

        /// <summary>
        /// Connects and checks the device through ParametreGetir(1, ...), which reads no counts,
        /// then 5 sets the device time, 6 clears its records, and 0 does both in that order. A
        /// failed time set returns 5 and skips the clear; otherwise the result is ParametreGetir's
        /// code, 6 on a failed clear, or 98 on an exception.
        /// </summary>
        public int KomutGonder(int hangisi, bool port, bool deviceid)
        {
            int mesaj = 0;
            try
            {
                if (hangisi >= 0)
                {
                    mesaj = ParametreGetir(1, port, deviceid);
                    if (mesaj > 0) return mesaj;
                }

                if (hangisi == 0 || hangisi == 5)                               //Zaman gönder
                {
                    if (!mDevice.SetDeviceTime(DeviceList[SeriN])) return 5;
                }

                if (hangisi == 0 || hangisi == 6)                               //Kayıtları sil
                    if (!mDevice.ClearRecord(DeviceList[SeriN])) return 6;
            }
            catch
            {
                mesaj = 98;
            }
            return mesaj;
        }
        /// <summary>
        /// The outcome is in hata, not in the returned list, which may be partial after an error or
        /// a cancel.
        /// </summary>
        public RecordList KayitlariGetir(bool isSettime, bool isdelete, bool port = true)
        {
            string txt117 = Metin.Getir("txt117");
            dtRecords = new RecordList();
            hata = 0;

            // Invoke blocks until the nested call on the UI thread finishes; that call replaces
            // and fills the dtRecords field and sets hata, so the return below hands back its
            // list.
            if (gelenForm.InvokeRequired)
            {
                gelenForm.Invoke((MethodInvoker)delegate () { KayitlariGetir(isSettime, isdelete, port); });
            }
            else
            {
                #region Kayıt alma ekranındaki
                // Controls.Find(...)[0] requires each named control to exist on the form; a
                // missing one throws here, before the try block.
                if (KayitlariAlFormGeldimi)
                {
                    btnIptal = gelenForm.Controls.Find("btnIptal", true)[0] as Button;
                    txtKayitlar = gelenForm.Controls.Find("txtKayitlar", true)[0] as TextBox;
                    txtKayitSayisi = gelenForm.Controls.Find("txtKayitSayisi", true)[0] as TextBox;
                    lblBilgi = gelenForm.Controls.Find("lblBilgi", true)[0] as Label;
                }
                else//Sadece kart işlemleri için
                {
                    // Placeholders so the same loop code runs without a screen; what is written to
                    // them is never displayed.
                    btnIptal = new Button();
                    txtKayitlar = new TextBox();
                    txtKayitSayisi = new TextBox();
                    lblBilgi = new Label();
                }
                #endregion
                try
                {
                    // With port false, the caller must already have run Baglan, since every device
                    // call below looks up DeviceList[SeriN].
                    if (port && !Baglan())
                    {
                        hata = 99;
                        return dtRecords;
                    }
                    // Reads only the record count and does no ID check, so SeriNo keeps whatever
                    // earlier calls left (0 after construction), and that value is stamped on
                    // every record.
                    hata = ParametreGetir(2, false, false);
                    if (hata > 0) return dtRecords;
                    if (KayitSayisi == 0)
                    {
                        hata = 4;
                        return dtRecords;
                    }

                    uint Act = 0;
                    // retrieveNum is the offset of the next page; i is the 1-based count shown in
                    // txtKayitSayisi.
                    int retrieveNum = 0, i = 1;
                    if (KayitlariAlFormGeldimi)
                    {
                        DataBase.kayitlariEkle(ConTempSTR, "Temp", "", "", DateTime.Now, 1);
                        lblBilgi.Text = txt117;
                        lblBilgi.Refresh();
                    }
                    // Each read asks for 30 records from retrieveNum. With 70 stored and Act
                    // coming back as 30, 30 and 10, retrieveNum goes 30, 60, 70 and the loop ends.
                    // Act, not the requested size, advances the offset.
                    do
                    {
                        CNoDriverStick.StickRecord[] records = mDevice.GetStickRecord(DeviceList[SeriN], (UInt32)retrieveNum, 30, out Act);
                        // A read that brings nothing would never reach the count: it ends as an
                        // error, and the reader is neither set nor cleared.
                        if (records == null || Act == 0)
                        {
                            hata = 98;
                            DataBase.kayitlariEkle(ConTempSTR, "Temp", "", "", DateTime.Now, 3);
                            return dtRecords;
                        }
                        if (records != null)
                        {
                            foreach (CNoDriverStick.StickRecord r in records)
                            {
                                // A cancel keeps the records already added to dtRecords and
                                // returns them with code 7.
                                if (Durdur)
                                {
                                    hata = 7;
                                    DataBase.kayitlariEkle(ConTempSTR, "Temp", "", "", DateTime.Now, 3);
                                    return dtRecords;
                                }
                                if (KayitlariAlFormGeldimi)
                                {
                                    // The card ID is written as 10 uppercase hexadecimal digits,
                                    // zero-padded, the same form stored in each Record.
                                    DataBase.kayitlariEkle(ConTempSTR, "Temp", SeriNo.ToString(), r.CardID.ToString("X10"), r.dt, 2);
                                    txtKayitlar.AppendText(SeriNo + "\t" + r.CardID.ToString("X10") + "\t" + r.dt.ToString("dd.MM.yyyy HH:mm:ss") + "\r\n");
                                    txtKayitSayisi.Clear();
                                    txtKayitSayisi.AppendText(i.ToString());
                                    i++;
                                }

                                dtRecords.Add(new Record { CardID = r.CardID.ToString("X10"), ReaderID = SeriNo, Time = r.dt });
                                // Lets the form repaint and run its input handlers, which may set
                                // Durdur, between records.
                                Application.DoEvents();
                            }
                            retrieveNum += (int)Act;
                        }
                    } while (KayitSayisi > retrieveNum);
                    // kayitlariEkle is called with 1 before the loop, 2 for each record and 3 at
                    // the end; the error and cancel exits also pass 3, even when the form is not
                    // the record screen.
                    if (KayitlariAlFormGeldimi) { DataBase.kayitlariEkle(ConTempSTR, "Temp", "", "", DateTime.Now, 3); }
                    // Runs only after every record was read; if both steps fail, the 6 from the
                    // clear overwrites the 5.
                    if (isSettime && !mDevice.SetDeviceTime(DeviceList[SeriN])) hata = 5;
                    if (isdelete && !mDevice.ClearRecord(DeviceList[SeriN])) hata = 6;
                }
                catch { hata = 98; }
            }
            return dtRecords;
        }
        /// <summary>
        /// Unlike KayitlariGetir, this always connects first, and code 7 here means no impact
        /// records were stored.
        /// </summary>
        public List<DateTime> DarbeleriGetir(ref int hata, int adet = 0)
        {
            List<DateTime> darbeler = new List<DateTime>();
            hata = 0;
            if (!Baglan())
            {
                hata = 99;
                return darbeler;
            }
            try
            {
                hata = ParametreGetir(7, false, false);
                if (hata > 0) return darbeler;
                if (DarbeKayitSayisi == 0)
                {
                    hata = 7;
                    return darbeler;
                }
                uint Act = 0;
                // Reads only the last adet impact records. For example, with 100 stored and adet
                // 20, reading starts at offset 80. If adet is 0 or at least the count, reading
                // starts at 0.
                int retrieveNum = adet > 0 && DarbeKayitSayisi > adet ? DarbeKayitSayisi - adet : 0;

                do
                {
                    // Only the first Act entries of each page are copied, so the list length
                    // follows what the device reports.
                    DateTime[] records = mDevice.GetCrashRecord(DeviceList[SeriN], (UInt32)retrieveNum, 30, out Act);
                    if (records == null || Act == 0)
                    {
                        hata = 98;
                        return darbeler;
                    }

                    if (records != null)
                    {
                        for (int i = 0; i < Act; i++)
                        {
                            darbeler.Add(records[i]);
                        }
                        retrieveNum += (int)Act;
                    }
                } while (DarbeKayitSayisi > retrieveNum);
            }
            catch
            { hata = 98; }
            return darbeler;
        }
        /// <summary>
        /// Codes are tested in this order, and the argument and the field count equally. 7 matches
        /// only the field. Any other code yields an empty string.
        /// </summary>
        public string DonusMesaj(int mesaj = 0)
        {
            // With mesaj left at its default 0, only the hata field decides the message.
            string donusMesaj = "";
            if (mesaj == 99 || hata == 99)
                donusMesaj = Metin.Getir("txt26"); // Okuyucu kartı takılı değil.
            else if (mesaj == 98 || hata == 98)
                donusMesaj = Metin.Getir("txt163"); // İşlem gerçekleştirilemedi.
            else if (mesaj == 1 || hata == 1)
                donusMesaj = Metin.Getir("txt165"); // Cihaz seri numarasına erişemedi.
            else if (mesaj == 4 || hata == 4)
                donusMesaj = Metin.Getir("txt157"); // Cihazda kayıt yok.
            else if (mesaj == 5 || hata == 5)
                donusMesaj = Metin.Getir("txt217"); // Karta zaman göndermede hata oluştu.
            else if (mesaj == 6 || hata == 6)
                donusMesaj = Metin.Getir("txt170"); // Kayıt silmede hata oluştu.
            else if (hata == 7)
                donusMesaj = Metin.Getir("txt101"); // İşlem iptal edildi.
            else if (mesaj == 8 || hata == 8)
                donusMesaj = Metin.Getir("txt174"); // Okuyucu zamanı alınamadı.
            return donusMesaj;
        }
    }
}
