/*
 * Static helpers that run SQL through OLE DB against a main database (cards, members, tours,
 * readers, logins) and a report database passed as cnStrTR. Most methods share the static
 * connection cn: each sets its connection string, opens it, runs one or more commands and closes
 * it, so calls must not overlap. kayitlariEkle, NonQuerySqliYazBaglantiAcik and OkuyucuKaydet
 * leave cn open across calls or reuse an open one. Raw reader records go into Temp through
 * KayitlariGir and are marked by TempRecordCheck, and Bol writes given rows into TemelRapor.
 * Deleting a card or tour also resets its links in TemelRapor through cn1, and TumTablolar and
 * TabloyuDegistir read tables into a DataSet and write them back.
 */
using System; 
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Language;
using Records;


public class DataBase
{
    /// <summary>
    /// Shared connection reused by most methods; each sets ConnectionString and opens it, so a
    /// method must not start while another still holds it open, or Open would find it already open.
    /// </summary>
    static OleDbConnection cn = new OleDbConnection();
    /// <summary>
    /// Second shared connection, opened on the report database (cnStrTR) beside cn in kartSil and
    /// TurSil so one call can change both databases.
    /// </summary>
    static OleDbConnection cn1 = new OleDbConnection();
    /// <summary>
    /// Command fields are replaced by a new OleDbCommand in each method, so they carry no state
    /// between calls except in kayitlariEkle, where Yap=1 prepares cm and Yap=2 keeps using it.
    /// </summary>
    static OleDbCommand cm = new OleDbCommand();
    static OleDbCommand cm1 = new OleDbCommand();
    static OleDbCommand cm2 = new OleDbCommand();
    static DataTable dt = new DataTable();
    static OleDbDataAdapter da = new OleDbDataAdapter();
    // Bu fonksiyon belirli bir tablodan verilen alanları seçerek tablo doldurur.
    public static DataTable tabloOlustur(string cnStr, string tblName, string fldNames)
    {
        DataTable tbl = new DataTable();
        // Open is outside the try, so a failure to connect reaches the caller; once open, the
        // finally closes cn even when the select or Fill fails.
        cn.ConnectionString = cnStr;
        cn.Open();
        try
        {
            cm = new OleDbCommand("select " + fldNames + " from " + tblName, cn);
            cm.CommandTimeout = 9999;
            da = new OleDbDataAdapter(cm);
            da.Fill(tbl);
        }
        finally { cn.Close(); }
        return tbl;
    }
    // Bu fonksiyon database üzerinde SQL sorguları yapmak için kullanılır. Açılan connection io fonksiyon tarafından kapatılır.
    public static DataTable tabloOlustur(string cnStr, string sql)
    {
        DataTable tbl = new DataTable();
        // Any failure is swallowed here: the caller gets an empty table, or one that Fill had
        // already partly filled, and cannot tell it apart from a query with no rows.
        try
        {
            cn.ConnectionString = cnStr;
            cn.Open();
            cm = new OleDbCommand(sql, cn);
            cm.CommandTimeout = 9999;
            da = new OleDbDataAdapter(cm);
            da.Fill(tbl);
            cn.Close();
        }
        catch
        {
            if (cn.State != ConnectionState.Closed)
                cn.Close();
        }
        return tbl;
    } 
    // Bu fonksiyon database üzerinde SQL sorguları yapmak için kullanılır. Sorguda kullanılan parametreleri de alır. Açılan connection io fonksiyon tarafından kapatılır.
    public static DataTable tabloOlustur(string cnStr, string sql, params OleDbParameter[] prm)
    {
        DataTable tbl = new DataTable();
        try
        {
            cn.ConnectionString = cnStr;
            cn.Open();
            cm = new OleDbCommand(sql, cn);
            if (prm != null)
            {
                // OLE DB binds parameters by their order, not by name, so prm must be listed in
                // the order its placeholders appear in sql.
                cm.Parameters.AddRange(prm);
            }
            cm.CommandTimeout = 9999;
            da = new OleDbDataAdapter(cm);
            da.Fill(tbl);
            cn.Close();
            // Clearing detaches the caller's parameter objects from this command so the same
            // objects can be added to a later command; this runs only when the fill succeeds.
            cm.Parameters.Clear();
        }
        catch
        {
            if (cn.State != ConnectionState.Closed)
                cn.Close();
        }
        return tbl;
    }
    // Bu fonksiyon aldığı parametreler ile database içinde verilen kart numarasının olup olmadığını ortaya çıkartmaya yarar.
    public static bool kartVarmi(string cnStr, string kartNo)
    {
        bool varmi = true;
        cn.ConnectionString = cnStr;
        cn.Open();
        cm = new OleDbCommand("select * from Kart where CardID=[@CardID]", cn);
        cm.Parameters.AddWithValue("@CardID", kartNo.Trim());
        cm.CommandTimeout = 9999;
        OleDbDataReader rdr;
        rdr = cm.ExecuteReader();
        // True when at least one Kart row has this CardID; the value is trimmed first, so " 123 "
        // matches a stored "123".
        varmi = rdr.Read();
        rdr.Close();

        cn.Close();
        return varmi;
    }
    // Bu fonksiyon aldığı parametreler ile verilen tabloda ismin olup olmadığını ortaya çıkartmaya yarar.
    public static bool isimVarmi(string cnStr, string isim, string tablo)
    {
        bool varmi = true;
        cn.ConnectionString = cnStr;
        cn.Open();
        cm = new OleDbCommand("select * from "+tablo+" where Isim=[@Isim]", cn);
        cm.Parameters.AddWithValue("@Isim", isim.Trim());
        cm.CommandTimeout = 9999;
        OleDbDataReader rdr;
        rdr = cm.ExecuteReader();
        varmi = rdr.Read();
        rdr.Close();
        cn.Close();
        return varmi;
    }
    // Bu fonksiyon aldığı parametreler ile database üzerinde bulunan Kart tablosunda gerekli eklemeleri yaptırır.
    public static void kartEkle(string cnStr, string tabloAdi, string isim, string aciklama, string CardID, int TypeID, int MemberID)
    {
        cn.ConnectionString = cnStr;
        cn.Open();
        // Two inserts on one connection: first the Kart row, then the member row in tabloAdi,
        // whose CardID column receives MemberID. For CardID "A1", TypeID 2 and MemberID 15 this
        // writes Kart(A1, 2, 15) and tabloAdi(15, isim, aciklama).
        string sql = "insert into Kart (CardID, TypeID, MemberID) values ([@CardID]," + TypeID + "," + MemberID + ")";
        cm = new OleDbCommand(sql, cn);
        // A null CardID, isim or aciklama is stored as an empty string, not as NULL.
        cm.Parameters.AddWithValue("@CardID", CardID ?? "");
        cm.CommandTimeout = 9999;
        cm.ExecuteNonQuery();
        sql = "insert into " + tabloAdi + " (CardID, Isim, Aciklama) values (" + MemberID + ",[@Isim],[@Aciklama])";
        cm1 = new OleDbCommand(sql, cn);
        cm1.Parameters.AddWithValue("@Isim", isim ?? "");
        cm1.Parameters.AddWithValue("@Aciklama", aciklama ?? "");
        cm1.CommandTimeout = 9999;
        cm1.ExecuteNonQuery();
        cn.Close();
    }
    // Bu fonksiyon aldığı parametreler ile database üzerinde bulunan kart tablosunda gerekli eklemeleri yaptırır.
    public static void kartEkle(string cnStr, string tabloAdi, string CardID, int TypeID, int MemberID)
    {
        cn.ConnectionString = cnStr;
        cn.Open();
        // Writes only the card row, into the named table, with the same column layout as Kart.
        string sql = "insert into " + tabloAdi + " (CardID, TypeID, MemberID) values ([@CardID]," + TypeID + "," + MemberID + ")";
        cm1 = new OleDbCommand(sql, cn);
        cm1.Parameters.AddWithValue("@CardID", CardID ?? "");
        cm1.CommandTimeout = 9999;
        cm1.ExecuteNonQuery();
        cn.Close();
    }
    // Bu fonksiyon aldığı parametreler ile database üzerinde bulunan kart tablosunda gerekli eklemeleri yaptırır.
    public static void kartEkle(string cnStr, string tabloAdi, string isim, string aciklama, int MemberID)
    {
        cn.ConnectionString = cnStr;
        cn.Open();
        // Writes only the member row, with MemberID in its CardID column, as the second step of
        // the seven-argument kartEkle does.
        string sql = "insert into " + tabloAdi + " (CardID, Isim, Aciklama) values (" + MemberID +",[@Isim],[@Aciklama])";
        cm1 = new OleDbCommand(sql, cn);
        cm1.Parameters.AddWithValue("@Isim", isim ?? "");
        cm1.Parameters.AddWithValue("@Aciklama", aciklama ?? "");
        cm1.CommandTimeout = 9999;
        cm1.ExecuteNonQuery();
        cn.Close();
    }
    // Bu fonksiyon verilen tipteki kart numaralarından en büyük olanını geri verir.
    public static string enBuyukNo(string cnStr, int TypeID)
    {
        string enbuyuk = "0";
        using OleDbConnection cmConnection = new OleDbConnection();
        OleDbCommand cmCommand = new OleDbCommand();
        cmConnection.ConnectionString = cnStr;
        cmCommand.CommandText = "select MAX(MemberID) AS enBuyuk from Kart where TypeID=" + TypeID;
        // TypeID 3 reads the largest CardID from Olay instead of the largest MemberID among Kart
        // rows of that type.
        if (TypeID == 3) cmCommand.CommandText = "select MAX(CardID) AS enBuyuk from Olay";
        cmCommand.CommandType = CommandType.Text;
        cmCommand.Connection = cmConnection;
        cmConnection.Open();
        object obj = cmCommand.ExecuteScalar();
        // MAX over no rows gives DBNull, whose ToString is empty, so "0" is returned; with
        // MemberIDs 4, 7 and 9 the result is "9". The value is returned as text, and the caller
        // must parse it.
        if (obj.ToString().Length > 0)
            enbuyuk = obj.ToString();
        cmConnection.Close();
        return enbuyuk;
    }
    // Verilen parametreler ile nokta,personel,olay tablolarından birinde Isim ve Aciklama alanı güncellemeye yarar.
    public static string kartGuncelle(string cnStr, string tablo, int CardID,string Isim, string Aciklama)
    {
        string ret = "";
        // CardID is written into the SQL as a number, while Isim and Aciklama go in as parameters
        // in the order of their placeholders.
        string sql = "Update " + tablo +" set Isim=[@Isim], Aciklama=[@Aciklama] where CardID=" + CardID;
        cn.ConnectionString = cnStr;
        cn.Open();
        cm = new OleDbCommand(sql, cn);
        cm.Parameters.AddWithValue("@Isim", Isim ?? "");
        cm.Parameters.AddWithValue("@Aciklama", Aciklama ?? "");
        try
        {
            // Only errors from the update are returned as text; a failure to open cn reaches the
            // caller as an exception.
            cm.ExecuteNonQuery();
        }
        catch(Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
        }
        return ret;
    }
    // Verilen parametreler ile nokta,personel,olay tablolarından birindeki kaydı ve kartını siler, raporlardaki bağlantısını sıfırlar.
    public static string kartSil(string cnStr, string cnStrTR, string tablo, int CardID, int TypeID)
    {
        string ret = "";
        // Removes the member row whose CardID is the given value, then its Kart row, where the
        // same value is the MemberID, matched with TypeID.
        string sql = "Delete from " + tablo + " where CardID=" + CardID;
        string sql1 = "Delete from Kart where MemberID=" + CardID + " and TypeID=" + TypeID;
        // Default case, used for any TypeID other than 2 or 3: report rows pointing at this point
        // get NoktaID and OlayID set to 0 and TypeID set to 5.
        string sql2 = "Update TemelRapor set NoktaID=0, TypeID=5, OlayID=0 where NoktaID=" + CardID;
        string sql3 = "";
        if (TypeID == 2)
        {
            // For personnel, rows of type 2 for this person become type 5, then sql3 clears
            // PersonelID on that person's remaining rows of any type.
            sql2 = "Update TemelRapor set PersonelID=0, TypeID=5 where TypeID=2 and PersonelID=" + CardID;
            sql3 = "Update TemelRapor set PersonelID=0 where PersonelID=" + CardID;
        }
        if (TypeID == 3)
            sql2 = "Update TemelRapor set OlayID=0, TypeID=5 where TypeID=3 and OlayID=" + CardID;
        cn.ConnectionString = cnStr;
        cn.Open();
        cn1.ConnectionString = cnStrTR;
        cn1.Open();
        cm = new OleDbCommand(sql, cn);
        cm1 = new OleDbCommand(sql1, cn);
        cm2 = new OleDbCommand(sql2, cn1);
        try
        {
            // The statements run in this order and stop at the first error, whose message is
            // returned; statements already run are not undone.
            cm.ExecuteNonQuery();
            cm1.ExecuteNonQuery();
            cm2.ExecuteNonQuery();
            if (sql3 != "")
            {
                cm = new OleDbCommand(sql3, cn1);
                cm.ExecuteNonQuery();
            }
        }
        catch(Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
            cn1.Close();            
        }
        return ret;
    }
    // Verilen tablodan ID si verilen kaydı siler.
    public static string kartSil(string cnStr, string tablo, int ID)
    {
        string ret = "";
        // Matches on the ID column rather than CardID and touches no other table.
        string sql = "Delete from " + tablo + " where ID=" + ID;
        cn.ConnectionString = cnStr;
        cn.Open();

        cm = new OleDbCommand(sql, cn);
        try
        {
            cm.ExecuteNonQuery();
        }
        catch (Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
        }
        return ret;
    }  
    // Okuyucuların kayıt altına alındığı database in çalışmasını kontrol ederiz
    public static bool OleKontrol(string cnStr)
    {
        bool ret = true;
        try
        {
            // True only if the open succeeds; any exception, for a bad string or an unreachable
            // file, gives false.
            cn.ConnectionString = cnStr;
            cn.Open();
            cn.Close();
        }
        catch
        {
            ret = false;
        }
        
        return ret;
    }
    // Bu fonksiyon reader dan gelen kayıt bilgisini database e taşır. Yap=1 iken bağlantı açılıyor, Yap=2 iken kayıt ekleniyor, diğer değerlerde database bağlantısı kapatılıyor
    public static void kayitlariEkle(string cnStr,string tabloAdi, string Reader, string CardID, DateTime Zaman, int Yap)
    {
        OleDbParameter prmZaman = new OleDbParameter("@Zaman", OleDbType.Date);
        // Calls follow a protocol: Yap=1 once to open cn and prepare cm, Yap=2 once per record,
        // then any other value to close. Between these calls cn stays open, so no other method may
        // use it.
        if (Yap == 1)//yap=1 iken bağlantı açılıyor
        {
            cn.ConnectionString = cnStr;
            cn.Open();
            cm = new OleDbCommand();
            cm.CommandTimeout = 9999;
            cm.Connection = cn;
            return;
        }
        else if (Yap == 2)// yap=2 iken kayıt ekleniyor
        {
            prmZaman.Value = Zaman;
            // The one Zaman value fills both columns: DateValue keeps its date part for Tarih and
            // TimeValue its time part for Saat.
            cm.CommandText = "insert into " + tabloAdi + " (Reader, CardID, Tarih, Saat) values ([@Reader],[@CardID],DateValue([@Zaman]),TimeValue([@Zaman]))";
            cm.Parameters.AddWithValue("@Reader", Reader ?? "");
            cm.Parameters.AddWithValue("@CardID", CardID ?? "");
            cm.Parameters.Add(prmZaman);
            try
            {
                // A failed insert is ignored and the next record is still processed; clearing the
                // parameters afterwards lets the same cm take the next record's values.
                cm.ExecuteNonQuery();
            }
            catch { }
            cm.Parameters.Clear();
        }
        else // diğer değerlerde database bağlantısı kapatılıyor
        {
            try
            {
                cn.Close();
            }
            catch { }
        }
    }  
    // Bu fonksiyon verilen MemberID ye ait olay kartlarının numaralarını geri verir. Geri verilen string değerin sonuna (,) eklenir.
    public static string OlayaAitKartlar(string cnStr, int MemberID)
    {
        string ret = "";
        cn.ConnectionString = cnStr;
        cn.Open();

        cm = new OleDbCommand("select CardID from Kart where MemberID=" + MemberID + " and TypeID=3", cn);
        cm.CommandTimeout = 9999;
        OleDbDataReader rdr;
        rdr = cm.ExecuteReader();
        while (rdr.Read())
        {
            // Each CardID is followed by a comma, so cards A and B give "A,B," and no rows give
            // "".
            ret += rdr[0].ToString() + ",";
        }
        rdr.Close();
        cn.Close();
        return ret;
    }
    // Bu fonksiyon verilen Nokta cardID sine ait mevcut turID leri geri verir. Geri verilen string değerin sonuna (,) eklenir.
    public static string NoktalaraAitTurlar(string cnStr, string CardID)
    {
        string ret = "";
        cn.ConnectionString = cnStr;
        cn.Open();

        // CardID is written into the SQL unquoted, so it must be numeric text.
        cm = new OleDbCommand("select TurID from TurNokta where NoktaID=" + CardID, cn);
        cm.CommandTimeout = 9999;
        OleDbDataReader rdr;
        rdr = cm.ExecuteReader();
        while (rdr.Read())
        {
            ret += rdr[0].ToString() + ",";
        }
        rdr.Close();
        cn.Close();
        return ret;
    }
    // Bu fonksiyon verilen TurID ye atanmış noktaların numaralarını geri verir. Geri verilen string değerin sonuna (|) eklenir.
    public static string TuraAitKartlar(string cnStr, int TurID)
    {
        string ret = "";
        cn.ConnectionString = cnStr;
        cn.Open();

        // Only type 1 cards linked to the tour through TurNokta are returned, by MemberID, each
        // followed by "|"; IDs 3 and 8 give "3|8|".
        cm = new OleDbCommand("select Kart.MemberID from Kart INNER JOIN TurNokta On TurNokta.NoktaID=Kart.MemberID where TurNokta.TurID=" + TurID + " and Kart.TypeID=1", cn);
        cm.CommandTimeout = 9999;
        OleDbDataReader rdr;
        rdr = cm.ExecuteReader();
        while (rdr.Read())
        {
            ret += rdr[0].ToString() + "|";
        }
        rdr.Close();
        cn.Close();
        return ret;
    } 
    // Bu fonksiyon verilen parametreler ile turlar tablosuna yeni bir tur ekler. 
    public static void TurEkle(string cnStr, string TurID,string Isim, string Uzunluk,string Tolerans)
    {
        cn.ConnectionString = cnStr;
        cn.Open();
        // TurID, Uzunluk and Tolerans are written into the SQL as literal text, so they must be
        // numbers written in a form the database accepts; only Isim is a parameter.
        string sql = "insert into Tur (TurID,Isim,Uzunluk,Tolerans) values (" + TurID + ",[@Isim]," + Uzunluk + "," + Tolerans + ")";
        cm1 = new OleDbCommand(sql, cn);
        cm1.Parameters.AddWithValue("@Isim", Isim ?? "");
        cm1.CommandTimeout = 9999;
        cm1.ExecuteNonQuery();
        cn.Close();
    }
    // Bu fonksiyon TurID ye ait değerleri yine verilen parametreler ile yeniden düzenler.
    public static string TuruDegistir(string cnStr, string TurID, string Uzunluk, string Isim, string  BaslangicID, string Tolerans)
    {
        string ret = "";
        try
        {
            cn.ConnectionString = cnStr;
            cn.Open();
            // Uzunluk, BaslangicID, Tolerans and TurID are written into the SQL as text in the
            // same way, and any error is returned as its message.
            cm1 = new OleDbCommand("Update Tur Set Isim=[@Isim], Uzunluk=" + Uzunluk + ", BaslangicID=" + BaslangicID + ", Tolerans=" + Tolerans + " where TurID=" + TurID, cn);
            cm1.Parameters.AddWithValue("@Isim", Isim ?? "");
            cm1.CommandTimeout = 9999;
            cm1.ExecuteNonQuery();
        }
        catch (Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
        }
        return ret;
    }
    // Bu fonksiyon "CardID|TurID" biçimindeki değerlere göre noktaların TurID sini günceller.
    public static string TuraEkle(string cnStr,string TurID, List<string> NoktaID)
    {
        string ret = "";
        try
        {
            cn.ConnectionString = cnStr;
            cn.Open();

            foreach (string nokta in NoktaID)
            {
                // Each entry is split on '|': "12|3" runs Update Nokta Set TurID=3 where
                // CardID=12. An entry without '|' throws, its message is returned, and updates
                // already made stay.
                string[] noktaTur = nokta.Split('|');
                cm = new OleDbCommand("Update Nokta Set TurID=" + noktaTur[1] + " where CardID=" + noktaTur[0], cn);
                cm.CommandTimeout = 9999;
                cm.ExecuteNonQuery();
            }
        }
        catch(Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
        }
        return ret;
    }
    // Bu fonksiyon verilen turu ve programlarını siler, noktalarda ve raporlarda turun bağlantısını sıfırlar.
    public static string TurSil(string cnStr, string cnStrTR, string TurID)
    {
        string ret = "";
        // Run in order: the tour is deleted, its points are reset to TurID 0, report rows on cn1
        // are reset, then its programs are deleted. The first error stops the rest and is
        // returned; earlier steps stay.
        string sql = "Delete from Tur where TurID=" + TurID;
        string sql1 = "Update Nokta set TurID=0 where TurID=" + TurID;
        string sql2 = "Update TemelRapor set TurID=0 where TurID=" + TurID;
        string sql3 = "Delete from Program where TurID=" + TurID;
        cn.ConnectionString = cnStr;
        cn1.ConnectionString = cnStrTR;
        cn.Open();
        cn1.Open();
        cm = new OleDbCommand(sql, cn);
        cm1 = new OleDbCommand(sql1, cn);
        try
        {
            cm.ExecuteNonQuery();
            cm1.ExecuteNonQuery();
            cm = new OleDbCommand(sql2, cn1);
            cm.ExecuteNonQuery();
            cm = new OleDbCommand(sql3, cn);
            cm.ExecuteNonQuery();
        }
        catch(Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
            cn1.Close();
        }
        return ret;
    }
    // Bu fonksiyon okuyucu Okuyucu tablosunda yoksa kaydeder, varsa ismini geri verir.
    public static string OkuyucuKaydet(string cnStr, string Okuyucu, ref string OkuyucuName)
    {
        string ret = "";
        // The serial "0" is treated as not read and gives a fixed message without touching the
        // database.
        if (Okuyucu != "0")
        {
            // An already open cn, for example one left open by NonQuerySqliYazBaglantiAcik, is
            // reused, but it is closed at the end either way.
            if (cn.State!=ConnectionState.Open)
            {
                cn.ConnectionString = cnStr;
                cn.Open();
            }
            cm = new OleDbCommand("select SeriNo, Isim from Okuyucu where SeriNo=" + Okuyucu, cn);
            cm.CommandTimeout = 9999;
            OleDbDataReader rs;
            rs = cm.ExecuteReader();

            if (!rs.Read())
            {
                // A new reader is stored with its serial as its name, and ret is a text from
                // Metinler with %1 replaced by the serial; for a known reader ret stays "" and
                // OkuyucuName gets its stored name.
                cm = new OleDbCommand("Insert Into Okuyucu (SeriNo, Isim) values (" + Okuyucu + ", [@Isim])", cn);
                cm.Parameters.AddWithValue("@Isim", Okuyucu);
                cm.ExecuteNonQuery();
                ret = Metinler.Metin.Getir("txt372").Replace("%1", Okuyucu);
            }
            else
            {
                OkuyucuName = rs["Isim"].ToString();
            }
            rs.Close();
            cn.Close();
        }
        else
        {
            ret = "Okuyucu Seri Numarası alınamadı";
        }
        return ret;
    }
    // Bu fonksiyon verilen SQL komutunu çalıştırır, hata olursa mesajını geri verir.
    public static string NonQuerySqliYaz(string cnStr, string sql)
    {
        string ret = "";
        cn.ConnectionString = cnStr;
        // Open is outside the try, so connection failures are thrown, while errors from the
        // statement are returned as text, with "" meaning success.
        cn.Open();
        cm = new OleDbCommand(sql,cn);
        try { cm.ExecuteNonQuery(); }
        catch (Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
        }
        return ret;
    }    
    // Bu fonksiyon verilen SQL komutunu açık bağlantı üzerinde çalıştırır, istenirse bağlantıyı kapatır.
    static public string NonQuerySqliYazBaglantiAcik(string cnStr, string sql, bool baglantiyikapat=false)
    {
        string ret = "";
        // Lets a batch of statements share one open cn: the connection is opened only if it is not
        // open, and the last call of the batch should pass baglantiyikapat true.
        if (cn.State != ConnectionState.Open)
        {
            cn.ConnectionString = cnStr;
            cn.Open();
        }
        cm = new OleDbCommand(sql, cn);
        try { cm.ExecuteNonQuery(); }
        catch (Exception err)
        {
            ret = err.Message;
            // After an error the connection is closed, so the next call in the batch opens it
            // again.
            cn.Close();
        }

        if (baglantiyikapat)
            cn.Close();
        return ret;
    } 
    // Bu fonksiyon dönen tabloda tarih olduğu durumlarda kullanılır. Sorgu sonucu tipi tarih ise geri Date,
    // eğer boş ise bugünün Dateini alır 
    public static DateTime NonQueryTarihSqliYaz(string cnStr, string sql, params OleDbParameter[] prm)
    {
        // Today's date at midnight is the fallback when the query returns no row or an empty first
        // value; MAX(Tarih) over an empty table gives DBNull and so gives today.
        DateTime ret = DateTime.Now.Date;
        cn.ConnectionString = cnStr;
        cn.Open();
        cm = new OleDbCommand(sql, cn);
        cm.CommandTimeout = 9999;
        if (prm != null)
            cm.Parameters.AddRange(prm);
        OleDbDataReader rdr;
        rdr = cm.ExecuteReader();
        if (rdr.Read())
        {
            if (rdr[0].ToString() != "")
                ret = Convert.ToDateTime(rdr[0]);
        }
        cm.Parameters.Clear();
        rdr.Close();
        cn.Close();
        return ret;
    }
    // Verilen tablodaki iki tarih arasındaki kayıtları siler.
    public static string VeriSil(string cnStrTR, string TabloAdi, DateTime ilkTarih, DateTime sonTarih)
    {
        string ret = "";
        cn.ConnectionString = cnStrTR;
        cn.Open();
        // Only the date parts of both bounds are kept, and between includes both ends, so a range
        // from day 1 at 14:00 to day 3 deletes every row dated day 1, 2 or 3.
        OleDbParameter prmIlkTarih = new OleDbParameter("@IlkTarih", OleDbType.Date) { Value = ilkTarih.Date };
        OleDbParameter prmSonTarih = new OleDbParameter("@SonTarih", OleDbType.Date) { Value = sonTarih.Date };
        cm = new OleDbCommand("Delete From " + TabloAdi + " where DateValue(Tarih) between [@IlkTarih] and [@SonTarih]", cn);
        cm.Parameters.Add(prmIlkTarih);
        cm.Parameters.Add(prmSonTarih);
        cm.CommandTimeout = 9999;
        try
        {
            cm.ExecuteNonQuery();
        }
        catch (Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cm.Parameters.Clear();
            cn.Close();
        }
        return ret;
    }
    // Bu fonksiyon ile ilgili tablodaki kayıtlar silinir
    public static string VeriSil(string cnStrTR, string TabloAdi, List<string> sql)
    {
        string ret = "";

        cn.ConnectionString = cnStrTR;
        cn.Open();
        cm = new OleDbCommand();
        cm.Connection = cn;
        cm.CommandTimeout = 9999;
        try
        {
            foreach (string s in sql)
            {
                // Each string is a complete where condition for one delete; they run in list
                // order, and the first error stops the rest, while earlier deletes stay.
                cm.CommandText = "Delete From " + TabloAdi + " where " + s;
                cm.ExecuteNonQuery();
            }
        }
        catch (Exception err)
        {
            ret = err.Message;
        }
        finally
        {
            cn.Close();
        }
        return ret;
    }
    // Bu fonksiyon kullanıcı adı ve şifre koşuluna uyan kullanıcının yetkisini geri verir, bulunamazsa 0 döner.
    public static int Login(string cnStr, string UserName, string Password)
    {
        int ret = 0;
        cn.ConnectionString = cnStr;
        cn.Open();
        // Password is not a value but condition text appended after "and", so the caller supplies
        // the whole comparison. UserName is a parameter.
        cm = new OleDbCommand("select * from Login where UserName=[@UserName] and " + Password, cn);
        cm.Parameters.AddWithValue("@UserName", UserName ?? "");
        cm.CommandTimeout = 9999;
        try
        {
            using OleDbDataReader rdr = cm.ExecuteReader();
            if (rdr.Read())
            {
                // The Yetki of the first matching row is returned; a Yetki that is not numeric
                // makes Convert throw, and the finally still closes cn.
                ret = Convert.ToInt32(rdr["Yetki"]);
            }
            rdr.Close();
        }
        finally { cn.Close(); }
        return ret;
    }
    // Bu fonksiyon verilen yetkideki kullanıcının şifresini günceller, hata olursa true döner.
    public static bool Sifre(string cnStr, int UserName, string Password)
    {
        bool ret = false;
        cn.ConnectionString = cnStr;
        cn.Open();
        // Password is the whole set clause; a text exactly 7 characters long is replaced by
        // Pass=null. UserName holds the Yetki value that selects the rows to update.
        if (Password.Length == 7)
            Password = "Pass=null";
        cm = new OleDbCommand("Update Login set " + Password + " where Yetki=" + UserName.ToString(), cn);
        cm.CommandTimeout = 9999;
        try
        {
            cm.ExecuteNonQuery();
        }
        catch
        {
            ret = true;
        }
        finally
        {
            cn.Close();
        }
        return ret;
    }
    // Verilen kayıtları TemelRapor tablosuna yerleştiren fonksiyon.
    public static bool Bol(string cnStrTR, DataRow[] veri, ref string hatamesaj)
    {
        bool ret = false;
        cn.ConnectionString = cnStrTR;
        cn.Open();
        cm = new OleDbCommand();
        cm.Connection = cn;
        cm.CommandTimeout = 9999;
        // One date parameter object is reused for every row: it is added, used and cleared each
        // time, and it comes before @CardID, matching the placeholder order in the insert.
        OleDbParameter prmTarih = new OleDbParameter("@Tarih", OleDbType.Date);
        try
        {
            foreach (DataRow col in veri)
            {
                prmTarih.Value = Convert.ToDateTime(col["Tarih"]);
                // Reader, TurID, NoktaID, PersonelID, OlayID and TypeID are written into the SQL
                // as literal text, and Saat as a #HH:mm:ss# time literal; only Tarih and CardID
                // are parameters.
                cm.CommandText = "insert into TemelRapor (Reader, Tarih, Saat, CardID, TurID, NoktaID, PersonelID, OlayID, TypeID) values (" + col["Reader"].ToString()
                    + ", [@Tarih], #" + Convert.ToDateTime(col["Saat"]).ToString("HH:mm:ss")
                    + "#,[@CardID], " + col["TurID"].ToString() + "," + col["NoktaID"].ToString()
                    + "," + col["PersonelID"].ToString() + "," + col["OlayID"].ToString() + "," + col["TypeID"].ToString() + ")";
                cm.Parameters.Add(prmTarih);
                cm.Parameters.AddWithValue("@CardID", col["CardID"].ToString());
                // A record already split (a duplicate in the unique index) is passed over, and the rest go on.
                try { cm.ExecuteNonQuery(); } catch (OleDbException ole) when (ole.ErrorCode == -2147467259) { }
                cm.Parameters.Clear();
            }
        }
        catch (Exception err)
        {
            OleDbException ole = err as OleDbException;
            // An error with the same code skipped per row is also ignored here; any other error
            // stops the loop, sets ret to true and returns its message, and rows inserted before
            // it stay. ret false means success.
            if (ole == null || ole.ErrorCode != -2147467259)
            {
                ret = true;
                hatamesaj = err.Message;
            }
        }
        finally
        {
            cm.Parameters.Clear();
            cn.Close();
        }
        return ret;
    }
    // Bu fonksiyon verilen kayıtları Temp tablosunda işaretler.
    public static string TempRecordCheck(RecordList data, string cnStrTemp)
    {
        string ret = "";
        // Uses its own connection on cnStrTemp, not the shared cn.
        OleDbConnection cnRecord = new OleDbConnection(cnStrTemp);
        OleDbCommand cmRecord = new OleDbCommand();
        cnRecord.Open();
        cmRecord.Connection = cnRecord;
        try
        {
            OleDbParameter prmTarih = new OleDbParameter("@Tarih", OleDbType.Date);
            foreach (var col in data)
            {
                prmTarih.Value = col.Time;
                // @CardID is added before @Tarih because that is the order of their placeholders;
                // Tarih is compared with the row's date and time added together, so a record's
                // full timestamp must match exactly.
                cmRecord.Parameters.AddWithValue("@CardID", col.CardID);
                cmRecord.Parameters.Add(prmTarih);
                cmRecord.CommandText = "Update [Temp] set [check]=true where Reader=" + col.ReaderID + " and CardID=[@CardID] and (DateValue(Tarih)+TimeValue(Saat)) = [@Tarih]";
                cmRecord.ExecuteNonQuery();
                cmRecord.Parameters.Clear();
            }
            // An error stops the loop and returns its message; records marked before it stay
            // marked.
            cnRecord.Close();
        }
        catch (Exception err)
        {
            ret = err.Message;
            cnRecord.Close();
        }
        return ret;
    } 
    // Bu fonksiyon database deki sistem tabloları dışındaki tabloları (verilmişse sadece istenenleri) yedekleme için DataSet olarak geri verir.
    public static DataSet TumTablolar(string cnStr, params string[] prm)
    {
        DataSet ret = new DataSet();
        cn.ConnectionString = cnStr;
        cn.Open();
        DataTable dt;
        try
        {
            // Table names come from the schema; names starting with MSys or f_ are left out, and
            // an empty or null prm keeps every remaining table.
            dt = cn.GetSchema("Tables");
            EnumerableRowCollection<string> query = from dr in dt.AsEnumerable()
                                                    select dr.Field<string>("TABLE_NAME");
            query = query.Where(p => !p.StartsWith("MSys"));
            query = query.Where(p => !p.StartsWith("f_"));
            foreach (string s in query)
            {
                using (OleDbCommand cmd = new OleDbCommand(String.Format("SELECT * FROM [{0}]", s), cn))
                {
                    using (OleDbDataAdapter adap = new OleDbDataAdapter(cmd))
                    {
                        if (prm == null || prm.Length == 0 || prm.Contains(s))
                        {
                            // Each DataTable is named with brackets, for example "[Nokta]", so
                            // TabloyuDegistir can put its TableName straight into SQL.
                            DataTable table = new DataTable("[" + s + "]");
                            adap.Fill(table);
                            ret.Tables.Add(table);
                        }
                    }
                }
            }
        }
        // A backup that misses a table is no backup.
        catch { ret = null; }
        cn.Close();
        return ret;
    } 
    // Bu fonksiyon DataSet içindeki her tablonun database deki içeriğini silip yeniden yazar.
    public static bool TabloyuDegistir(string cnStr, DataSet ds)
    {
        bool ret = false;
        OleDbTransaction tr = null;
        try
        {
            cn.ConnectionString = cnStr;
            cn.Open();
            // The tables are emptied and written again as one: an error puts them all back.
            tr = cn.BeginTransaction();
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = cn;
            cmd.Transaction = tr;
            foreach (DataTable dt in ds.Tables)
            {
                string SQLString = "Delete from " + dt.TableName;
                List<OleDbParameter> prmlist = new List<OleDbParameter>();
                cmd.CommandText = SQLString;
                cmd.ExecuteNonQuery();
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    System.Data.DataColumn dc = dt.Columns[j];
                    // One parameter per column, reused for every row; its value is replaced with
                    // that row's value before each insert.
                    OleDbParameter prm = new OleDbParameter(dc.ColumnName, dc.DataType);
                    prmlist.Add(prm);

                }
                foreach (DataRow dr in dt.Rows)
                {
                    string SQLString1 = "";
                    string SQLString2 = "";
                    foreach (OleDbParameter prm in prmlist)
                    {
                        prm.Value = dr[prm.ParameterName];
                        SQLString2 = SQLString2 + prm.ParameterName + ",";
                        SQLString1 += "?,";
                    }
                    // Columns are listed by name with positional ? placeholders in the same order;
                    // columns A and B give Insert Into [T] (A,B) Values (?,?).
                    cmd.CommandText = "Insert Into " + dt.TableName + " (" + SQLString2.Remove(SQLString2.Length - 1)
                        + ") Values (" + SQLString1.Remove(SQLString1.Length - 1) + ")";
                    cmd.Parameters.AddRange(prmlist.ToArray());
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                }
                // ret becomes true only once a table has been processed, so an empty DataSet
                // commits nothing and returns false.
                ret = true;
            }
            tr.Commit();
        }
        catch (Exception)
        {
            if (tr != null) tr.Rollback();
            ret = false;
        }
        cn.Close();
        return ret;
    }
    // Bu fonksiyon kayıtları database deki Temp tablosuna yazar.
    public static string KayitlariGir(string cnStr, RecordList kayitlar)
    {
        string ret = "";
        OleDbParameter prmReader = new OleDbParameter("@Reader", OleDbType.Integer);
        OleDbParameter prmCardID = new OleDbParameter("@CardID", OleDbType.VarChar);
        OleDbParameter prmTarih = new OleDbParameter("@Tarih", OleDbType.DBDate);
        // Uses its own connection, not the shared cn; if it cannot be opened, a fixed message is
        // returned before any record is written.
        OleDbConnection kcn = new OleDbConnection(cnStr);
        if (kcn.State == ConnectionState.Closed)
        {
            try
            {
                kcn.Open();
            }
            catch
            {
                ret = "DataBase Bağlantı Hatası";
                return ret;
            }
        }
        
        foreach (var col in kayitlar)
        {
            prmReader.Value = col.ReaderID;
            prmCardID.Value = col.CardID;
            // Tarih receives only the date, while the time is written into the SQL as a literal
            // such as #14:05:09#, since '#' is copied as is by the format.
            prmTarih.Value = col.Time.Date;
            OleDbCommand kcm = new OleDbCommand("Insert Into Temp(Reader,CardID,Tarih,Saat) values([@Reader],[@CardID],[@Tarih],"
                    + col.Time.ToString("#HH:mm:ss#") + ")", kcn);
            // The same three parameter objects are added again for each record, in the order of
            // their placeholders, and are detached by the Clear below.
            kcm.Parameters.AddRange(new OleDbParameter[] { prmReader,prmCardID,prmTarih});
            try
            {
                if (kcn.State == ConnectionState.Open)//cihaz sürekli bağlanıp kapanıyordu son çıkan hatadan dolayı
                {
                    kcm.ExecuteNonQuery();
                }
                else
                {
                    ret = "DataBase Hatası";
                }
            }
            catch (OleDbException ole)
            {
                // OLE DB errors with this code are skipped; for any other, its message replaces
                // ret and the loop goes on, so only the last such message is returned. Exceptions
                // of other types are not caught.
                if (ole.ErrorCode != -2147467259)
                    ret = ole.Message;
            }
            kcm.Parameters.Clear();
        }
        if (kcn.State != ConnectionState.Closed)
            kcn.Close();
        return ret;
    }
}
