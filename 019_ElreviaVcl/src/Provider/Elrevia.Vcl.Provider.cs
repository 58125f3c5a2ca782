/*
 * Provides static helpers for providers: reflection-based property reads, conversion of a TStrings
 * list to an OLE string variant array, and quoting of dotted identifiers. It also holds option bit
 * constants and tables for provider code. The static constructor runs the dependent units' static
 * constructors first and then calls Initialize, which is empty.
 */
using System;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi.System;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Provider
{
	public class Unit
	{
    public static bool InformixLob;
    /// <summary>
    /// The four options are distinct bits (1, 2, 4, 8), so they combine with OR. MetaDataOption
    /// with ResetOption gives 3.
    /// </summary>
    public static readonly int ResetOption = 2;
    public static readonly int MetaDataOption = 1;
    public static readonly int XMLOption = 4;
    public static readonly int XMLUTF8Option = 8;
    internal static readonly int[] PropertyKinds = new int[] {0, 9, 1, 1, 1, 3, 4, 4, 5, 6, 7, 8, 11, 11, 1, 11, 11, 11, 11, 11, 11, 11, 0, 9, 10, 1, 12, 13, 14, 14, 11, 11, 0, 0, 0, 9, 17, 18};
    internal static readonly string[] PropertyNames = new string[] {"Alignment", "DisplayLabel", "DisplayWidth", "Visible", "EditMask", "DisplayFormat", "EditFormat", "MinValue", "MaxValue", "currency", "DisplayValues"};
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SqlTimSt.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClient.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DSIntf.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Midas.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Contnrs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBCommon.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FMTBcd.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBConsts.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StrUtils.Unit).TypeHandle);
      Initialize();
    }

    /// <summary>
    /// Looks the property up by name through the TypInfo unit and returns null instead of throwing
    /// when no such property exists.
    /// </summary>
    public static object GetObjectProperty(MarshalByRefObject Instance, [In] string PropName)
    {
      MemberInfo PropInfo = Elrevia.Vcl.TypInfo.Unit.GetPropInfo(Instance, PropName);
      if (PropInfo == null)
        return null; // to signal property not found

      return Elrevia.Vcl.TypInfo.Unit.GetObjectProp(Instance, PropInfo);
    }


    /// <summary>
    /// A property that cannot be found yields an empty string rather than an exception.
    /// </summary>
    public static string GetStringProperty(MarshalByRefObject Instance, [In] string PropName)
    {
      MemberInfo PropInfo = Elrevia.Vcl.TypInfo.Unit.GetPropInfo(Instance, PropName);
      if (PropInfo == null)
        return "";

      return Elrevia.Vcl.TypInfo.Unit.GetStrProp(Instance, PropInfo);
    }


    /// <summary>
    /// An empty list gives a Null variant, not an empty array. Otherwise the result is a zero-based
    /// varOleStr array, so 3 strings give bounds 0..2, filled in list order.
    /// </summary>
    [return: Variant]
    public static object VarArrayFromStrings(TStrings Strings)
    {
      object Result = Elrevia.Vcl.Variants.Unit.Null();
      if (Strings.Count > 0)
      {
        Result = Elrevia.Vcl.Variants.Unit.VarArrayCreate(new int[] {0, Strings.Count - 1}, Elrevia.Vcl.Variants.Unit.varOleStr);
        for (int I = 0; I < Strings.Count; I++)
          VariantHelper.set_Items(Result, new int[] {I}, VariantHelper.op_Implicit(Strings[I]));
      }
      return Result;
    }

    /// <summary>
    /// Wraps the name in Quote and also quotes each dot-separated part. With Quote " the name
    /// dbo.Orders becomes "dbo"."Orders". When the name has more than one character and its first
    /// character has code 0 or 1, that character is dropped first. A null or empty name yields two
    /// quote strings and nothing between them.
    /// </summary>
    internal static string QuoteIdentifier([In] string Name, [In] string Quote)
    {
      int i;
      StringBuilder Result;

      int Len = String.IsNullOrEmpty(Name) ? 0 : Name.Length;
      int Start = (Len > 1 && Name[0] < 2) ? 1 : 0;
      // The capacity of twice the length plus two is only a starting size, and the builder grows
      // if the quotes need more room.
      Result = new StringBuilder(Name, Start, Len - Start, (Len + 1) << 1);
      Result.Insert(0, Quote);
      Result.Append(Quote);
      // The loop walks backwards so that quotes inserted after index i are never rescanned, and
      // dots still to come keep their indices.
      for (i = Result.Length - 1; i >= 0; --i)
      {
        if (Result[i] == '.')
        {
          Result.Insert(i + 1, Quote);
          Result.Insert(i, Quote);
        }
      }
      return Result.ToString();
    }

    /// <summary>
    /// This method is empty and only runs at the end of the static constructor.
    /// </summary>
    public static void Initialize()
    {
    }

	}
}
