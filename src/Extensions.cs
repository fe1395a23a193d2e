/*
 * Extension helpers that turn strings into numbers, dates and booleans with a fallback value
 * instead of an exception, and test strings for digits or dates. They also check write permission
 * on a folder and append a reader record to a DataTable.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.AccessControl;
using System.Data;
using Records;

public static class Extensions
{
    [DllImport("User32.dll")]
    public static extern bool SetForegroundWindow(IntPtr handle);

    public static Int32 ToInt32(this string s)
    {
        int temp = 0;
        // Null, empty or unparsable text gives 0, so a stored 0 cannot be told apart from a failed
        // parse.
        if (s != null && s != "")
        {
            if (!Int32.TryParse(s, out temp))
            {
                temp = 0;
            }
        }
        return temp;
    }

    public static DateTime ToDateTime(this string s)
    {
        DateTime temp;
        try
        {
            temp = Convert.ToDateTime(s);
        }
        catch
        {
            // MinValue stands for text that could not be converted.
            temp = DateTime.MinValue;
        }

        return temp;
    }

    public static bool ToBoolean(this string s)
    {
        bool temp = false;

        try
        {
            if (s == null || s == "")
            {
                return false;
            }
            else
            {
                // Every 0 and 1 in the string is replaced, so "0" and "1" convert. "10" becomes
                // "truefalse", which fails and yields false.
                s = s.Replace("0", "false").Replace("1", "true");
                temp = Convert.ToBoolean(s);
            }
        }
        catch
        {
            temp = false;
        }

        return temp;
    }

    public static double ToDouble(this string s)
    {
        double temp = 0;
        if (s != null && s != "")
        {
            if (!double.TryParse(s, out temp))
            {
                temp = 0;
            }
        }
        return temp;
    }

    public static bool IsNumeric(this string numberString)
    {
        if (numberString == null || numberString == "")
        {
            return false;
        }

        char[] characters = numberString.ToCharArray();

        for (int i = 0; i < characters.Length; i++)
        {

            // Char.IsNumber accepts any Unicode number character, not only 0-9. A sign or a
            // decimal point makes the result false.
            if (!Char.IsNumber(characters[i]))

                return false;

        }

        return true;
    }

    public static bool IsDate(this string inputDate)
    {
        DateTime dt;

        bool isDate = false;

        try
        {
            isDate = DateTime.TryParse(inputDate, out dt);

            // TryParse leaves dt at MinValue when it fails. This check rejects that value, along
            // with anything parsed onto the same first day.
            if (dt < new DateTime(1, 1, 2))
            {
                isDate = false;
            }
        }
        catch (Exception)
        {
            isDate = false;
        }

        return isDate;
    }

    public static bool YazimYetkisi(string path)
    {
        bool allow = false;
        bool deny = false;

        //  Get the collection of authorization rules that apply to  
        //        the directory.	

        DirectorySecurity acl = Directory.GetAccessControl(path);
        if (acl == null) return false;

        AuthorizationRuleCollection arc = acl.GetAccessRules(
            true, true, typeof(System.Security.Principal.SecurityIdentifier));
        if (arc == null) return false;
        
        System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
        foreach (FileSystemAccessRule rule in arc)
        {
            // Only rules that cover all Write rights count. Rules for the current user or any of
            // its groups are combined, inherited ones included, and a single Deny overrides any
            // Allow.
            if ((FileSystemRights.Write & rule.FileSystemRights) != FileSystemRights.Write) continue; 
            // Only rules for the current user or one of its groups apply to it.
            if (!identity.User.Equals(rule.IdentityReference) && !identity.Groups.Contains(rule.IdentityReference)) continue;
            if (rule.AccessControlType == AccessControlType.Allow) allow = true;
            else if (rule.AccessControlType == AccessControlType.Deny) deny = true;
        }

        return allow && !deny;
    }

    public static void Ekle(this DataTable tablo, Record rec)
    {
        // The columns must be in the order reader, card, date, time. The time is 24-hour with
        // seconds, and the date uses the current culture's short form.
        tablo.Rows.Add(rec.ReaderID, rec.CardID, rec.Time.ToShortDateString(), rec.Time.ToString("HH:mm:ss"));
    }
}
