// Stand-in for the Jet OLE DB provider ("Microsoft.Jet.OLEDB.4.0"), which Mono does not have:
// the System.Data.OleDb classes and members that CALRAVEL calls, compiled into CALRAVEL.exe in
// place of Mono's, handing the work to SQLite through Mono.Data.Sqlite. It keeps the Jet
// behaviour that the code relies on: [@Name] and ? parameters taken by position, #...# date
// literals, DateValue, TimeValue and Format, Jet's value types, and OleDbException for errors.
// Date/Time values are stored as whole seconds since 1899-12-30, Jet's day zero.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType { Integer = 3, Date = 7, DBDate = 133, VarChar = 200 }

    public sealed class OleDbException : DbException
    {
        // Jet's code for a duplicate in a unique index, and for a file that can't be opened.
        internal const int Hata = -2147467259;
        // Jet's code for an error in the SQL.
        internal const int SqlHatasi = -2147217900;
        internal OleDbException(string message, int errorCode) : base(message, errorCode) { }
    }

    public sealed class OleDbParameter
    {
        /// <summary>
        /// OleDbType is only recorded; values reach SQLite converted by their own .NET type, not to
        /// the declared type as in OleDb.
        /// </summary>
        public OleDbParameter(string name, OleDbType dbType) { ParameterName = name; OleDbType = dbType; }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public new OleDbParameter Add(OleDbParameter prm) { base.Add(prm); return prm; }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public void AddRange(OleDbParameter[] prm) { base.AddRange(prm); }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetDateValue));
            SqliteFunction.RegisterFunction(typeof(JetTimeValue));
            SqliteFunction.RegisterFunction(typeof(JetFormat));
        }

        public OleDbConnection() { ConnectionString = ""; }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }
        public ConnectionState State { get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; } }

        /// <summary>
        /// Opens the file named by Data Source; the password is not checked. A database that does
        /// not exist yet is made from db/NAME.sql beside the program, where there is one.
        /// </summary>
        public void Open()
        {
            if (Sqlite != null) throw new InvalidOperationException("The connection is already open.");
            string dosya = null;
            // Only Data Source is read; Provider and the other keys are ignored, where OleDb
            // refuses a connection string with no Provider.
            foreach (string parca in ConnectionString.Split(';'))
            {
                int esit = parca.IndexOf('=');
                if (esit > 0 && parca.Substring(0, esit).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    dosya = parca.Substring(esit + 1).Trim().Replace('\\', '/');
            }
            if (string.IsNullOrEmpty(dosya)) throw new OleDbException("No Data Source in the connection string.", OleDbException.Hata);
            string sema = Path.Combine(Path.GetDirectoryName(typeof(OleDbConnection).Assembly.Location), "db", Path.GetFileNameWithoutExtension(dosya) + ".sql");
            bool yeni = !File.Exists(dosya);
            if (yeni && !File.Exists(sema)) throw new OleDbException("Could not find file '" + dosya + "'.", OleDbException.Hata);
            var baglanti = new SqliteConnection("Data Source=" + dosya);
            try
            {
                baglanti.Open();
                if (yeni)
                    using (var cmd = new SqliteCommand(File.ReadAllText(sema), baglanti)) cmd.ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                baglanti.Dispose();
                if (yeni) File.Delete(dosya);
                throw new OleDbException(e.Message, OleDbException.Hata);
            }
            Sqlite = baglanti;
        }

        public void Close()
        {
            if (Sqlite != null) Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose() { Close(); }

        /// <summary>
        /// On a closed connection this fails with a NullReferenceException; OleDb throws
        /// InvalidOperationException.
        /// </summary>
        public OleDbTransaction BeginTransaction() { return new OleDbTransaction(Sqlite.BeginTransaction()); }

        /// <summary>"Tables" gives the user tables in TABLE_NAME.</summary>
        public DataTable GetSchema(string collectionName)
        {
            // The collection name only names the table: every collection gives this one TABLE_NAME
            // column, where OleDb gives other collections, and more columns for Tables.
            var cmd = new OleDbCommand("select name as TABLE_NAME from sqlite_master where type='table' and name not like 'sqlite_%' order by name", this);
            var tablo = new DataTable(collectionName);
            new OleDbDataAdapter(cmd).Fill(tablo);
            return tablo;
        }
    }

    public sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction Sqlite;
        internal OleDbTransaction(SqliteTransaction transaction) { Sqlite = transaction; }
        public void Commit() { Sqlite.Commit(); }
        public void Rollback() { Sqlite.Rollback(); }
    }

    public sealed class OleDbCommand : IDisposable
    {
        static readonly Regex Parca = new Regex(@"'(?:[^']|'')*'|\[@[^\]]*\]|\?|#[^#]*#");

        public OleDbCommand() { Parameters = new OleDbParameterCollection(); CommandType = CommandType.Text; }
        public OleDbCommand(string sql, OleDbConnection connection) : this() { CommandText = sql; Connection = connection; }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        /// <summary>
        /// CommandTimeout and CommandType are stored only: every command runs as text, and
        /// CommandTimeout is not passed on, where OleDb applies both.
        /// </summary>
        public int CommandTimeout { get; set; }
        public CommandType CommandType { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Turns the Jet SQL into SQLite's: each distinct [@Name], in the order of its first
        /// appearance, and each ? take the command's parameters by position; #...# literals
        /// become seconds since day zero.
        /// </summary>
        SqliteCommand Hazirla()
        {
            if (Connection == null || Connection.Sqlite == null) throw new InvalidOperationException("The connection is not open.");
            var cmd = new SqliteCommand(Connection.Sqlite);
            // A command left without its Transaction runs inside the pending one; OleDb throws
            // InvalidOperationException for it.
            if (Transaction != null) cmd.Transaction = Transaction.Sqlite;
            var adlar = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int sira = 0;
            cmd.CommandText = Parca.Replace(CommandText ?? "", m =>
            {
                string s = m.Value;
                if (s[0] == '\'') return s;
                if (s[0] == '#') return Saniye(JetTarih(s.Trim('#'))).ToString(CultureInfo.InvariantCulture);
                string ad;
                if (s == "?" || !adlar.TryGetValue(s, out ad))
                {
                    if (sira >= Parameters.Count) throw new OleDbException("No value given for one or more required parameters.", OleDbException.SqlHatasi);
                    ad = "@p" + sira;
                    cmd.Parameters.AddWithValue(ad, Deger(Parameters[sira++].Value));
                    if (s != "?") adlar[s] = ad;
                }
                return ad;
            });
            return cmd;
        }

        static DateTime JetTarih(string metin)
        {
            string[] bicimler = { "HH:mm:ss", "H:mm:ss", "HH:mm", "MM/dd/yyyy", "M/d/yyyy", "MM/dd/yyyy HH:mm:ss", "M/d/yyyy H:mm:ss" };
            DateTime zaman;
            if (!DateTime.TryParseExact(metin.Trim(), bicimler, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out zaman))
                throw new OleDbException("Syntax error in date in query expression '#" + metin + "#'.", OleDbException.SqlHatasi);
            return zaman;
        }

        internal static readonly DateTime GunSifir = new DateTime(1899, 12, 30);

        internal static long Saniye(DateTime zaman)
        {
            // A time alone (year 1) is a time on day zero, as Jet keeps it.
            if (zaman.Date == DateTime.MinValue) zaman = GunSifir + zaman.TimeOfDay;
            return (long)Math.Floor((zaman - GunSifir).TotalSeconds);
        }

        static object Deger(object deger)
        {
            if (deger == null || deger is DBNull) return DBNull.Value;
            if (deger is DateTime) return Saniye((DateTime)deger);
            if (deger is bool) return (bool)deger ? 1 : 0;
            return deger;
        }

        T Calistir<T>(Func<SqliteCommand, T> is_)
        {
            try
            {
                using (var cmd = Hazirla()) return is_(cmd);
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e.ErrorCode == SQLiteErrorCode.Constraint ? OleDbException.Hata : OleDbException.SqlHatasi);
            }
        }

        public int ExecuteNonQuery() { return Calistir(c => c.ExecuteNonQuery()); }

        public OleDbDataReader ExecuteReader() { return Calistir(c => new OleDbDataReader(c.ExecuteReader())); }

        public object ExecuteScalar()
        {
            using (var rdr = ExecuteReader())
                return rdr.Read() ? rdr[0] : null;
        }

        public void Dispose() { }
    }

    /// <summary>
    /// Gives the values with Jet's types, by the column types of the schema scripts: LONG as
    /// Int32, YESNO as Boolean, JETDATE (seconds since day zero) as DateTime, TEXT as String.
    /// </summary>
    public sealed class OleDbDataReader : IDisposable
    {
        readonly SqliteDataReader rdr;

        internal OleDbDataReader(SqliteDataReader reader) { rdr = reader; }

        public int FieldCount { get { return rdr.FieldCount; } }
        public bool Read() { return rdr.Read(); }
        public void Close() { rdr.Close(); }
        public void Dispose() { Close(); }
        public string GetName(int i) { return rdr.GetName(i); }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(rdr.GetOrdinal(name)); } }

        string Tur(int i) { return (rdr.GetDataTypeName(i) ?? "").ToUpperInvariant(); }

        public Type GetFieldType(int i)
        {
            switch (Tur(i))
            {
                case "LONG": case "INTEGER": return typeof(int);
                case "YESNO": return typeof(bool);
                case "JETDATE": return typeof(DateTime);
                case "TEXT": return typeof(string);
                default: return typeof(object);
            }
        }

        public object GetValue(int i)
        {
            object deger = rdr.GetValue(i);
            if (deger == null || deger is DBNull) return DBNull.Value;
            Type tur = GetFieldType(i);
            if (tur == typeof(DateTime)) return OleDbCommand.GunSifir.AddSeconds(Convert.ToDouble(deger, CultureInfo.InvariantCulture));
            if (tur == typeof(bool)) return Convert.ToInt64(deger, CultureInfo.InvariantCulture) != 0;
            if (tur == typeof(string)) return Convert.ToString(deger, CultureInfo.InvariantCulture);
            if (deger is long && (long)deger >= int.MinValue && (long)deger <= int.MaxValue) return (int)(long)deger;
            return deger;
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        readonly OleDbCommand komut;

        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { komut = selectCommand; }

        public int Fill(DataTable tablo)
        {
            int sayi = 0;
            // The connection must already be open; DbDataAdapter.Fill opens a closed one and
            // closes it again.
            using (var rdr = komut.ExecuteReader())
            {
                var sutunlar = new DataColumn[rdr.FieldCount];
                for (int i = 0; i < rdr.FieldCount; i++)
                    sutunlar[i] = tablo.Columns.Contains(rdr.GetName(i)) ? tablo.Columns[rdr.GetName(i)] : tablo.Columns.Add(rdr.GetName(i), rdr.GetFieldType(i));
                var degerler = new object[rdr.FieldCount];
                tablo.BeginLoadData();
                while (rdr.Read())
                {
                    DataRow satir = tablo.NewRow();
                    for (int i = 0; i < sutunlar.Length; i++) satir[sutunlar[i]] = rdr.GetValue(i);
                    // Rows are always added as new ones; the real Fill updates a row that has the
                    // same primary key.
                    tablo.Rows.Add(satir);
                    sayi++;
                }
                tablo.EndLoadData();
            }
            return sayi;
        }

        public void Dispose() { }
    }

    // Jet's functions, for SQLite. Date/Time values are seconds since day zero.
    [SqliteFunction(Name = "DateValue", Arguments = 1, FuncType = FunctionType.Scalar)]
    class JetDateValue : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            // Text is not parsed as a date as in Jet; the argument must be seconds since day zero.
            if (args[0] == null || args[0] is DBNull) return null;
            long s = Convert.ToInt64(args[0], CultureInfo.InvariantCulture);
            return s - (((s % 86400) + 86400) % 86400);
        }
    }

    [SqliteFunction(Name = "TimeValue", Arguments = 1, FuncType = FunctionType.Scalar)]
    class JetTimeValue : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull) return null;
            return ((Convert.ToInt64(args[0], CultureInfo.InvariantCulture) % 86400) + 86400) % 86400;
        }
    }

    /// <summary>Format(value, format) as .NET formats the date.</summary>
    [SqliteFunction(Name = "Format", Arguments = 2, FuncType = FunctionType.Scalar)]
    class JetFormat : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull) return null;
            // Any first argument is read as seconds since day zero; Jet's Format also formats
            // numbers and text.
            return OleDbCommand.GunSifir.AddSeconds(Convert.ToDouble(args[0], CultureInfo.InvariantCulture)).ToString(Convert.ToString(args[1]));
        }
    }
}
