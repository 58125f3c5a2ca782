/*
 * Hands out connection admin objects and writes name=value string lists into ini sections.
 * WriteSection erases a section, then stores each entry's name with the text that ExtractValue
 * finds after that entry's first '='. The static constructor forces its dependency units' class
 * constructors to run in a fixed order, then calls eo.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Elrevia.Vcl.DBConnAdmin
{
  public class Unit
  {
    public Unit() {}
    static Unit()
    {
      // Runs that unit's static constructor now, at most once, before eo.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IniFiles.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SqlConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SqlExpr.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
      eo();
    }
    public static IConnectionAdmin GetConnectionAdmin()
    {
      return new TConnectionAdmin() as IConnectionAdmin;
    }
    internal static string FormatNameValue([In()] string name, [In()] string value)
    {
      string format = "%s=%s";
      object[] args = new object[2];
      args[0] = name;
      args[1] = value;
      return Elrevia.Vcl.SysUtils.Unit.Format(format, args);
    }
    internal static string ExtractValue([In()] string line)
    {
      int separatorPos = Elrevia.Delphi.System.Unit.Pos("\x3D", line);
      // Pos gives 0 when the line has no '=', so such a line yields an empty value; otherwise
      // reading starts one position past the separator.
      if (separatorPos > 0)
        return Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(line, separatorPos + 1, int.MaxValue);
      else
        return "";
    }
    internal static void WriteSection(Elrevia.Vcl.IniFiles.TIniFile iniFile, [In()] string section, Elrevia.Vcl.Classes.TStrings values)
    {
      iniFile.EraseSection(section);
      int first = 0;
      int index;
      int last = values.Count - 1;
      index = first;
      // With Count 3, last is 2 and is raised to 3, so indices 0 to 2 are written. An empty list
      // writes nothing, but the section has still been erased.
      if (last >= index)
      {
        last ++ ;
        do
        {
          iniFile.WriteString(section, values.get_Names(index), ExtractValue(values.get_Strings(index)));
          index ++ ;
        }
        while (index != last);
      }
    }
    public static void eo()
    {
    }
  }
}
