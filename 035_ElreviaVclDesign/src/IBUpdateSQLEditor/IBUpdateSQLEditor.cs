/*
 * Declares a wait callback, a byte-sized token enumeration, and class references for
 * TIBUpdateSQLEditForm and TSQLParser, plus three internal field-grouping structs. The form
 * reference chains to TForm's reference. The parser reference derives directly from ClassReference
 * and builds a parser from a string.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBUpdateSQLEditor
{
  public delegate void TWaitMethod();

  /// <summary>
  /// The ordinals run from 0 to 8 with stEnd last, so all nine values fit in a byte.
  /// </summary>
  public enum TSQLToken : byte
  {
    stSymbol = 0,
    stAlias = 1,
    stNumber = 2,
    stComma = 3,
    stEQ = 4,
    stOther = 5,
    stLParen = 6,
    stRParen = 7,
    stEnd = 8
  }

  public partial class TIBUpdateSQLEditForm : TForm
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBUpdateSQLEditFormClass : TForm.__n5b1e0a34e8ae09a62a0eb5a3
    {
      public TIBUpdateSQLEditFormClass()
      {
        FInstanceTypeHandle = typeof(TIBUpdateSQLEditForm).TypeHandle;
        FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
      }

      static TIBUpdateSQLEditFormClass()
      {
        cl = new TIBUpdateSQLEditForm.TIBUpdateSQLEditFormClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBUpdateSQLEditForm).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TIBUpdateSQLEditForm(AOwner);
      }

      public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In, DefaultParameterValue(default(__n5282dcb73b7e25acd120ba7d))] __n5282dcb73b7e25acd120ba7d s)
      {
        return new TIBUpdateSQLEditForm(AOwner, Dummy, s);
      }
    }
  }

  public partial class TSQLParser
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public partial class TSQLParserClass : Elrevia.Delphi.System.ClassReference
    {
      /// <summary>
      /// There is no parent reference to set, since this class derives from ClassReference itself.
      /// FClassParent is left as whatever the base provides.
      /// </summary>
      public TSQLParserClass()
      {
        FInstanceTypeHandle = typeof(TSQLParser).TypeHandle;
      }

      static TSQLParserClass()
      {
        cm = new TSQLParser.TSQLParserClass();
        RuntimeHelpers.RunClassConstructor(typeof(TSQLParser).TypeHandle);
      }

      /// <summary>
      /// Declared virtual, not override, so this introduces a new factory that passes Text straight
      /// to the TSQLParser constructor.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307([In] String Text)
      {
        return new TSQLParser(Text);
      }
    }
  }

  /// <summary>
  /// LayoutKind.Auto lets the runtime order the fields as it chooses, so this struct cannot be
  /// marshalled to unmanaged code.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  internal struct UpdateSQLLocals
  {
    public TStrings UpdateFields;
    public TStrings SQL;
  }

  /// <summary>
  /// Keeps two lists and two strings together under the same automatic layout, accessible only
  /// within this assembly.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  internal struct RefreshSQLLocals
  {
    public TStrings RefreshSQL;
    public TStrings KeyFields;
    public String TableRef;
    public String QuoteChar;
  }

  /// <summary>
  /// Holds a single string field under the same automatic layout.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  internal struct TableNameLocals
  {
    public String UpdTabName;
  }
}
