/*
 * Keeps a process-wide list of SQL symbol objects and finds them by name. The static constructor
 * passes Finalization as a finalize handler, then Initialization fills the list in a fixed order.
 * FindSymbolByName scans the list case-insensitively and returns the first match. When nothing
 * matches, it throws an EcoException. Finalization frees the list and writes the result back to
 * the field.
 */
using System.Collections;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldSqlSymbols
{
  public class Unit
  {
    /// <summary>
    /// Filled by Initialization and cleared by Finalization. Lookups read it without any locking.
    /// </summary>
    internal static ArrayList Symbols;
    static Unit()
    {
      Elrevia.Delphi.System.Unit.__na72c6c8fc57917a5275fac75(new Elrevia.Delphi.System._FinalizeHandler(Finalization));
      Initialization();
    }
    public static TBSS_Symbol FindSymbolByName(string Name)
    {
      int firstIndex = 0;
      int i;
      // endIndex starts at Count - 1 and is raised to Count below, so the do-while checks i from 0
      // up to Count - 1. With Count 3 it checks 0, 1 and 2 and stops when i reaches 3. An empty
      // list gives -1, which skips the loop and goes straight to the exception.
      int endIndex = Symbols.Count - 1;
      i = firstIndex;
      AnsiString symbolName, searchName;
      if (endIndex >= i)
      {
        endIndex++;
        do
        {
          // Both the symbol's name and the search name go through the same call into AnsiString
          // data. The search name is recomputed on every pass.
          symbolName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499((Symbols[i] as TBSS_Symbol).get_Name());
          AnsiString currentName = symbolName;
          searchName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(Name);
          // AnsiCompareText returns 0 for text that is equal ignoring case, so "SUM" matches a
          // symbol named "Sum" and the earliest such entry is returned.
          if (BoldUtils.Unit.AnsiCompareText(currentName,searchName) == 0)
            return Symbols[i] as TBSS_Symbol;
          i++;
        }
        while (i != endIndex);
      }
      // The key is resolved against BoldPMConsts, and Name is passed as the message argument.
      string resourceKey = "Elrevia.Eco.Internal.BoldPMConsts:sCannotFindSQLSymbol";
      object[] args = new object[1];
      args[0] = Name;
      throw new BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BoldPMConsts.Unit), resourceKey), args, default(BoldDefs.afv));
    }
    public static void Finalization()
    {
      try
      {
        object symbolsObject = Symbols;
        // FreeAndNil takes an object by ref, so the list goes through a local variable and the
        // outcome is cast back into Symbols.
        BoldUtils.Unit.FreeAndNil(ref symbolsObject);
        Symbols = symbolsObject as ArrayList;
      }
      finally
      {
      }
    }
    public static void Initialization()
    {
      // List order sets which entry wins when names compare equal.
      Symbols = new ArrayList();
      Symbols.Add(new TBSS_Add());
      Symbols.Add(new TBSS_Equal());
      Symbols.Add(new TBSS_NotEqual());
      Symbols.Add(new TBSS_Add());
      Symbols.Add(new TBSS_Subtract());
      Symbols.Add(new TBSS_Multiply());
      Symbols.Add(new TBSS_Divide());
      Symbols.Add(new TBSS_Less());
      Symbols.Add(new TBSS_Greater());
      Symbols.Add(new TBSS_LessEQ());
      Symbols.Add(new TBSS_GreaterEQ());
      Symbols.Add(new TBSS_Div());
      Symbols.Add(new TBSS_Mod());
      Symbols.Add(new TBSS_or());
      Symbols.Add(new TBSS_and());
      Symbols.Add(new TBSS_xor());
      Symbols.Add(new TBSS_implies());
      Symbols.Add(new TBSS_not());
      Symbols.Add(new TBSS_UnaryMinus());
      Symbols.Add(new TBSS_isNull());
      Symbols.Add(new TBSS_Size());
      Symbols.Add(new TBSS_Select());
      Symbols.Add(new TBSS_reject());
      Symbols.Add(new TBSS_orderby());
      Symbols.Add(new TBSS_orderDescending());
      Symbols.Add(new TBSS_AllInstances());
      Symbols.Add(new TBSS_SQLLike());
      Symbols.Add(new TBSS_SQLLikeCaseInsensitive());
      Symbols.Add(new TBSS_includes());
      Symbols.Add(new TBSS_Sum());
      Symbols.Add(new TBSS_Average());
      Symbols.Add(new TBSS_MinValue());
      Symbols.Add(new TBSS_Maxvalue());
      Symbols.Add(new TBSS_Length());
      Symbols.Add(new TBSS_Exists());
      Symbols.Add(new TBSS_ForAll());
      Symbols.Add(new TBSS_NotEmpty());
      Symbols.Add(new TBSS_isEmpty());
      Symbols.Add(new TBSS_ToUpper());
      Symbols.Add(new TBSS_toLower());
      Symbols.Add(new TBSS_union());
      Symbols.Add(new TBSS_Intersection());
      Symbols.Add(new TBSS_Difference());
      Symbols.Add(new TBSS_OclIsTypeOf());
      Symbols.Add(new TBSS_OclIsKindOf());
      Symbols.Add(new TBSS_OclAsType());
      Symbols.Add(new TBSS_FilterOnType());
    }
  }
}
