using System;
using System.Runtime.InteropServices;

namespace CALRAVEL
{
    /// <summary>
    /// V1200.ini reached through kernel32's INI calls, like Language.iniFiles, for the file given.
    /// </summary>
    public class iniFiles
    {
        /// <summary>
        /// This reads one integer key from the file named at construction; a missing key gives back
        /// Default.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA")]
        private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA")]
        private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileIntA")]
        private static extern int GetPrivateProfileInt(string lpApplicationName, string lpKeyName, int nDefault, string lpFileName);
        /// <summary>
        /// This is the same kernel32 entry as the write call, declared with int arguments so that
        /// zeros can be passed where the strings go.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA")]
        private static extern int FlushPrivateProfileString(int lpApplicationName, int lpKeyName, int lpString, string lpFileName);

        private string strFilename;

        public iniFiles(string dosya)
        {
            strFilename = dosya;
        }

        public int GetirSayi(string Section, string Key, int Default)
        {
            return GetPrivateProfileInt(Section, Key, Default, strFilename);
        }

        public void YazSayi(string Section, string Key, int Value)
        {
            WritePrivateProfileString(Section, Key, Value.ToString(), strFilename);
            // Zero section, key and value make the write call flush the cached file, so the number
            // is on disk before this returns.
            FlushPrivateProfileString(0, 0, 0, strFilename);
        }

        public bool GetirBool(string Section, string Key, bool Default)
        {
            bool functionReturnValue = Default;
            try
            {
                System.Text.StringBuilder objResult = new System.Text.StringBuilder(1024);
                // The default goes in as "True" or "False", so a missing key parses back to the
                // caller's Default.
                int intCharCount = GetPrivateProfileString(Section, Key, Default.ToString(), objResult, objResult.Capacity, strFilename);
                if (intCharCount > 0)
                {
                    // Convert.ToBoolean takes only "True" or "False" in any case; any other text
                    // throws, and the catch returns Default.
                    functionReturnValue = Convert.ToBoolean(objResult.ToString().Substring(0, intCharCount));
                }
            }
            catch
            {
                functionReturnValue = Default;
            }
            return functionReturnValue;
        }
    }
}
