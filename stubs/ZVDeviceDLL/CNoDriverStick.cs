// Stand-in for the V1000 reader's driver (ZVDeviceDLL), a device that is not here. A reader is a
// text file named by the environment variable CALRAVEL_OKUYUCU, one entry a line:
//   SeriNo=12345
//   Saat=13.12.2026 10:00:00            the reader's clock
//   Kart=0000001A2B 13.12.2026 09:00:00  a card read: card number (hex) and time
//   Darbe=13.12.2026 09:30:00            an impact
// Times are written as dd.MM.yyyy HH:mm:ss. Enumerating finds one reader when that file exists;
// the Get, Set and Clear calls read and change it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ZVDeviceDLL
{
    public enum PROTOCOL { PROTOCOL_V1, PROTOCOL_V2 }

    public enum PROTTYPE { PORTTYPE_USB, PORTTYPE_COM }

    public class CNoDriverStick
    {
        const string Bicim = "dd.MM.yyyy HH:mm:ss";

        public struct StickRecord
        {
            public ulong CardID;
            public DateTime dt;
        }

        static string Dosya { get { return Environment.GetEnvironmentVariable("CALRAVEL_OKUYUCU"); } }

        static List<string[]> Oku(string yol)
        {
            return File.ReadAllLines(yol).Where(s => s.Contains("="))
                .Select(s => new[] { s.Substring(0, s.IndexOf('=')).Trim(), s.Substring(s.IndexOf('=') + 1).Trim() }).ToList();
        }

        static void Yaz(string yol, IEnumerable<string[]> satirlar)
        {
            File.WriteAllLines(yol, satirlar.Select(s => s[0] + "=" + s[1]));
        }

        static DateTime Zaman(string metin)
        {
            return DateTime.ParseExact(metin, Bicim, CultureInfo.InvariantCulture);
        }

        static IEnumerable<string> Degerler(string yol, string ad)
        {
            return Oku(yol).Where(s => s[0].Equals(ad, StringComparison.OrdinalIgnoreCase)).Select(s => s[1]);
        }

        public uint EnumNoDriverStickDevice()
        {
            return Dosya != null && File.Exists(Dosya) ? 1u : 0u;
        }

        /// <summary>There is no serial-port reader here.</summary>
        public uint EnumDeviceByProtocolAndPort(PROTOCOL protocol, PROTTYPE portType)
        {
            return 0;
        }

        public string GetDevicePath(int index)
        {
            return Dosya;
        }

        public uint GetDeviceID(string devPath)
        {
            return uint.Parse(Degerler(devPath, "SeriNo").First(), CultureInfo.InvariantCulture);
        }

        public uint GetRecordCount(string devPath)
        {
            return (uint)Degerler(devPath, "Kart").Count();
        }

        public uint GetCrashRecordCount(string devPath)
        {
            return (uint)Degerler(devPath, "Darbe").Count();
        }

        public bool GetDeviceTime(string devPath, out DateTime zaman)
        {
            zaman = DateTime.MinValue;
            string saat = Degerler(devPath, "Saat").FirstOrDefault();
            return saat != null && DateTime.TryParseExact(saat, Bicim, CultureInfo.InvariantCulture, DateTimeStyles.None, out zaman);
        }

        /// <summary>Sets the reader's clock to this machine's time.</summary>
        public bool SetDeviceTime(string devPath)
        {
            var satirlar = Oku(devPath).Where(s => !s[0].Equals("Saat", StringComparison.OrdinalIgnoreCase)).ToList();
            satirlar.Insert(1, new[] { "Saat", DateTime.Now.ToString(Bicim, CultureInfo.InvariantCulture) });
            Yaz(devPath, satirlar);
            return true;
        }

        /// <summary>Empties the reader of its card reads.</summary>
        public bool ClearRecord(string devPath)
        {
            Yaz(devPath, Oku(devPath).Where(s => !s[0].Equals("Kart", StringComparison.OrdinalIgnoreCase)).ToList());
            return true;
        }

        /// <summary>Up to count card reads from index start; actual is how many came.</summary>
        public StickRecord[] GetStickRecord(string devPath, uint start, uint count, out uint actual)
        {
            StickRecord[] kayitlar = Degerler(devPath, "Kart").Skip((int)start).Take((int)count).Select(s =>
            {
                string[] parca = s.Split(new[] { ' ' }, 2);
                return new StickRecord { CardID = ulong.Parse(parca[0], NumberStyles.HexNumber), dt = Zaman(parca[1].Trim()) };
            }).ToArray();
            actual = (uint)kayitlar.Length;
            return kayitlar;
        }

        public DateTime[] GetCrashRecord(string devPath, uint start, uint count, out uint actual)
        {
            DateTime[] darbeler = Degerler(devPath, "Darbe").Skip((int)start).Take((int)count).Select(Zaman).ToArray();
            actual = (uint)darbeler.Length;
            return darbeler;
        }
    }
}
