/*
 * Provides path helpers. LocalServerPath joins the running module's directory with a lower-cased
 * file name, and SlashPath ensures that a non-empty path ends in a backslash. The static
 * constructor initialises the dependency units in the listed order before calling an empty init
 * hook.
 */
using System.Runtime.CompilerServices;
using System.Text;
using static Elrevia.Vcl.SysUtils.Unit;
using static Elrevia.Vcl.Windows.Unit;
using static Elrevia.Vcl.WinUtils.Unit;

namespace Elrevia.Vcl.IBDatabaseINI
{
  public enum TIniFilePathOpt : byte
  {
    ipoPathNone,ipoPathToServer,ipoPathRelative
  }
  public class Unit
  {
    /// <summary>
    /// Reads the path of the module that HInstance() identifies into a 256-character buffer. Only
    /// the directory part of that path is kept, and it is joined with the lower-cased file name
    /// taken from sFile. Any directory in sFile is dropped. With the default empty argument, only
    /// the module's directory part remains.
    /// </summary>
    public static string LocalServerPath(string sFile = "")
    {
      StringBuilder lpFilename = new StringBuilder(256);
      GetModuleFileName(HInstance(), lpFilename, (uint)lpFilename.Capacity);
      string Result = lpFilename.ToString();
      return ExtractFilePath(Result) + LowerCase(ExtractFileName(sFile));
    }
    
    /// <summary>
    /// "C:\Data" becomes "C:\Data\". "C:\Data\" comes back unchanged, and null or "" are returned
    /// as given. Only the backslash counts as a separator, so "C:/Data/" gains a trailing
    /// backslash.
    /// </summary>
    public static string SlashPath(string sPath)
    {
      string Result = default;
      Result = sPath;
      if (!string.IsNullOrEmpty(sPath))
        if (sPath[sPath.Length - 1] != PathSeparator)
          Result += PathSeparator;
      return Result;
    }
    public const char PathSeparator = '\\';
    public const string NL = "\r\n";
    public const string SWrapLine = "<br>\r\n";
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IniFiles.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
      InitDatabaseIni();
    }
    
    public static void InitDatabaseIni()
    {
    }
  }
}
