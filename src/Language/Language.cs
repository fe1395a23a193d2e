/*
 * Loads the program's interface texts from an XML .lng file, named after the culture stored under
 * System/Language in V1200.ini beside the assembly. When no culture is stored, LangBox lists the
 * lng folder's files whose names are known cultures and lets the user pick one, and a successful
 * load writes that pick back to the ini. Metinler.Metin holds one shared LanguageTexts, built the
 * first time Metinler is used, and its Getir looks texts up by key. iniFiles wraps the Windows
 * ANSI private-profile functions that read and write the ini.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Linq;

namespace Language
{
  internal static class Dizin
  {
    /// <summary>
    /// Folder of the assembly holding LanguageTexts; both the lng folder and the ini file are
    /// resolved against it.
    /// </summary>
    public static string Getir = Path.GetDirectoryName(typeof(LanguageTexts).Assembly.Location);
  }
  /// <summary>
  /// Keys are the element names under the root Texts element and values are their inner text.
  /// </summary>
  public class LanguageTexts : Dictionary<string, string>
  {
    public LanguageTexts()
    {
      if (this == null || this.Count == 0)
      {
        string locPath = Language.Dizin.Getir;
        // An empty result means no language was ever saved, which opens the chooser below.
        string lang = iniFiles.Getir("System", "Language", "");

        string localLang = lang;

        bool localForce = false;
        if (lang == "")
        {
          string returnValue = "";
          if (LangBox.Show("Select Language", "Yazılım dilini seçiniz", ref returnValue) == System.Windows.Forms.DialogResult.OK)
          {
            localLang = returnValue;
            localForce = localLang.ToLower() == "tr-tr";
          }

        }

        // For example, culture en-US gives <assembly folder>\lng\en-US.lng.
        string fn = locPath + "\\lng\\" + localLang + ".lng";
        // A missing file for any culture but tr-TR falls back to tr-TR.lng, and a missing Turkish
        // file ends the process with exit code 1.
        if (!File.Exists(fn))
        {
          if (localForce || localLang.ToLower() == "tr-tr")
          {
            MessageBox.Show("Dil dosyası bulunamadı.");
            Environment.Exit(1);
          }
          else
          {
            fn = locPath + "\\lng\\tr-TR.lng";
          }
          if (!File.Exists(fn))
          {
            MessageBox.Show("Dil dosyası bulunamadı.");
            Environment.Exit(1);
          }
        }
        var doc = new XmlDocument();
        // With no resolver, external resources such as DTDs referenced by the file are not
        // fetched.
        doc.XmlResolver = null;
        try
        {
          using (var sr = new StreamReader(fn, Encoding.UTF8)) doc.Load(sr);
          // The path is relative to the document, so it matches only a root element named Texts.
          var xnList = doc.SelectNodes("Texts");
          foreach (XmlNode xn in xnList)
          {
            foreach (XmlNode cn in xn.ChildNodes)
            {
              // Comments and other nodes between the texts are passed over.
              if (cn.NodeType != XmlNodeType.Element) continue;
              // Add throws on a repeated element name; the catch below then shows the message and
              // keeps the entries added so far.
              this.Add(cn.Name, cn.InnerText);
            }
          }

          // The choice is saved only after the file loaded without an exception, so a failed load
          // asks again on the next start.
          if (lang == "")
          {
            iniFiles.WriteString("System", "Language", localLang);
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message, "Hatalı dil dosyası.");
        }

      }
    }

    /// <summary>
    /// A literal backslash-n in a stored text becomes a line break, e.g. "A\nB" gives two lines; an
    /// unknown key such as "txt999" comes back unchanged as its own text.
    /// </summary>
    public string Getir(string istenen)
    {
      if (this.ContainsKey(istenen))
      {
        istenen = this[istenen].Replace("\\n", Environment.NewLine);
      }
      return istenen;
    }

  }
  public static class Metinler
  {
    /// <summary>
    /// The constructor, which may show the chooser and read from disk, runs when Metinler is first
    /// touched.
    /// </summary>
    public static LanguageTexts Metin = new LanguageTexts();
  }

  static class iniFiles
  {

    [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA")]
    private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);
    [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA")]
    private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
    [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileIntA")]
    private static extern int GetPrivateProfileInt(string lpApplicationName, string lpKeyName, int nDefault, string lpFileName);
    [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA")]
    private static extern int FlushPrivateProfileString(int lpApplicationName, int lpKeyName, int lpString, string lpFileName);

    private static string strFilename = Language.Dizin.Getir + "\\V1200.ini";

    /// <summary>
    /// The API returns the number of characters copied, at most 1023 here, so only that many are
    /// kept; a missing key yields Default and a zero count yields an empty string.
    /// </summary>
    public static string Getir(string Section, string Key, string Default)
    {
      string functionReturnValue = "";
      int intCharCount = 0;
      System.Text.StringBuilder objResult = new System.Text.StringBuilder(1024);
      intCharCount = GetPrivateProfileString(Section, Key, Default, objResult, objResult.Capacity, strFilename);
      if (intCharCount > 0)
      {
        functionReturnValue = objResult.ToString().Substring(0, intCharCount);
      }
      return functionReturnValue;
    }
    public static int GetirSayi(string Section, string Key, int Default)
    {
      // Returns Default when the key is missing.
      return GetPrivateProfileInt(Section, Key, Default, strFilename);
    }

    public static void WriteString(string Section, string Key, string Value)
    {
      WritePrivateProfileString(Section, Key, Value, strFilename);
      Flush();
    }

    public static void WriteInt(string Section, string Key, int Value)
    {
      WriteString(Section, Key, Value.ToString());
      Flush();
    }

    /// <summary>
    /// The stored text goes through Convert.ToBoolean, which accepts True or False in any case; any
    /// other text, or a missing key, leaves Default.
    /// </summary>
    public static bool GetirBool(string Section, string Key, bool Default)
    {
      bool functionReturnValue = Default;
      try
      {

        int intCharCount = 0;
        System.Text.StringBuilder objResult = new System.Text.StringBuilder(1024);
        intCharCount = GetPrivateProfileString(Section, Key, Default.ToString(), objResult, objResult.Capacity, strFilename);
        if (intCharCount > 0)
        {
          functionReturnValue = Convert.ToBoolean(objResult.ToString().Substring(0, intCharCount));
        }
      }
      catch
      {
        functionReturnValue = Default;
      }
      return functionReturnValue;
    }
    public static void WriteBool(string Section, string Key, bool Value)
    {
      WritePrivateProfileString(Section, Key, Value.ToString(), strFilename);
      Flush();
    }

    /// <summary>
    /// Calling WritePrivateProfileString with null section, key and value, passed here as zeros,
    /// makes Windows flush its cached copy of the ini to disk.
    /// </summary>
    static void Flush()
    {
      FlushPrivateProfileString(0, 0, 0, strFilename);
    }
  }

  static class LangBox
  {

    /// <summary>
    /// Case-insensitive match against every culture name .NET knows, so a file such as readme.lng
    /// is not offered.
    /// </summary>
    private static bool CulIsValid(string cultureName)
    {
      return CultureInfo.GetCultures(CultureTypes.AllCultures).Any(culture => String.Equals(culture.Name, cultureName,
        StringComparison.CurrentCultureIgnoreCase));
    }

    /// <summary>
    /// Builds a modal form whose combo box lists the available cultures and, after it closes,
    /// copies the selected culture name into value.
    /// </summary>
    public static DialogResult Show(string title, string promptText, ref string value)
    {
      Form form = new Form();
      Label label = new Label();

      Button buttonOk = new Button();
      Button buttonCancel = new Button();

      form.Load += new EventHandler(Form_Load);

      System.Windows.Forms.ComboBox cbDil = new System.Windows.Forms.ComboBox();
      cbDil.Name = "cbDil";

      DirectoryInfo dInfo = new DirectoryInfo(Dizin.Getir + "\\lng");
      Dictionary<string, string> lngs = new Dictionary<string, string>();
      string lcn = "";

      foreach (FileInfo file in dInfo.GetFiles("*.lng"))
      {
        lcn = Path.GetFileNameWithoutExtension(file.Name);
        if (CulIsValid(lcn))
        {
          CultureInfo ci = CultureInfo.GetCultureInfo(lcn);
          // ci.Name fixes the casing, e.g. a file en-us.lng is listed as en-US.
          lngs.Add(ci.Name, ci.DisplayName);
        }
      }
      if (lngs.Count == 0)
      {
        MessageBox.Show("Dil dosyası bulunamadı.");
        Environment.Exit(1);
      }

      cbDil.DisplayMember = "Value";
      cbDil.ValueMember = "Key";
      // A BindingSource over the dictionary yields KeyValuePair items, hence Value as display text
      // and Key as selected value.
      cbDil.DataSource = new System.Windows.Forms.BindingSource(lngs, null);

      form.Text = title;
      label.Text = promptText;

      buttonOk.Text = "OK";
      buttonCancel.Text = "Cancel";
      buttonOk.DialogResult = DialogResult.OK;
      buttonCancel.DialogResult = DialogResult.Cancel;

      label.SetBounds(9, 20, 372, 13);
      cbDil.SetBounds(12, 36, 372, 20);
      buttonOk.SetBounds(228, 72, 75, 23);
      buttonCancel.SetBounds(309, 72, 75, 23);

      label.AutoSize = true;
      cbDil.Anchor = cbDil.Anchor | AnchorStyles.Right;
      buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;


      form.ClientSize = new Size(396, 107);
      form.Controls.AddRange(new Control[] { label, cbDil, buttonOk, buttonCancel });
      // Widens the form to the label's right edge plus 10, but never below 300 pixels.
      form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
      form.FormBorderStyle = FormBorderStyle.FixedDialog;
      form.StartPosition = FormStartPosition.CenterScreen;
      form.MinimizeBox = false;
      form.MaximizeBox = false;
      form.AcceptButton = buttonOk;
      form.CancelButton = buttonCancel;


      DialogResult dialogResult = form.ShowDialog();
      value = cbDil.SelectedValue.ToString();
      form.Dispose();

      return dialogResult;
    }

    /// <summary>
    /// Setting the combo text to the current culture's display name selects the matching entry when
    /// one is listed.
    /// </summary>
    static void Form_Load(object sender, EventArgs e)
    {
      var ctl = ((Form)sender).Controls.Find("cbDil", true);
      if (ctl != null && ctl.Length > 0)
      {
        ctl[0].Text = CultureInfo.CurrentCulture.DisplayName;
      }
    }
  }

}
