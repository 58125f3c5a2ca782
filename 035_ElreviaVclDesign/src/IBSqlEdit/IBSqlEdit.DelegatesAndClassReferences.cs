/*
 * Declares the callback signatures used by the SQL edit code, along with class references for
 * TPopulateThread and TIBSQLEditForm. The thread reference links to TThread's reference and builds
 * a thread from a TExecuteEvent. The form reference links to TForm's reference and builds the form
 * from an owner, optionally with Dummy and d.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBSqlEdit
{
  /// <summary>
  /// Takes no arguments and returns nothing, so any work it does is a side effect.
  /// </summary>
  public delegate void TExecuteEvent();

  /// <summary>
  /// Returns nothing, so results can only come back through the List argument or through side
  /// effects.
  /// </summary>
  public delegate void TGetTableNamesProc(TStrings List, String Schema, Boolean SystemTables);

  /// <summary>
  /// Like TGetTableNamesProc, this has no return value, so its output has to go into List.
  /// </summary>
  public delegate void TGetFieldNamesProc(String TableName, TStrings List);

  /// <summary>
  /// The only callback here with a result: a Boolean computed from Name alone.
  /// </summary>
  public delegate Boolean TRequiresQuoteCharProc(String Name);

  public partial class TPopulateThread : TThread
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TPopulateThreadClass : TThread.__n91075248e8f09c5a3bfe1d5a
    {
      public TPopulateThreadClass()
      {
        FInstanceTypeHandle = typeof(TPopulateThread).TypeHandle;
        FClassParent = TThread.__n91075248e8f09c5a3bfe1d5a.__nb235c1e93c71e7796b98d39c;
      }

      static TPopulateThreadClass()
      {
        cj = new TPopulateThread.TPopulateThreadClass();
        RuntimeHelpers.RunClassConstructor(typeof(TPopulateThread).TypeHandle);
      }

      /// <summary>
      /// Declared virtual rather than override, so it adds a new factory that takes the
      /// ExecuteEvent delegate instead of replacing one from TThread's reference.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307(TExecuteEvent ExecuteEvent)
      {
        return new TPopulateThread(ExecuteEvent);
      }
    }
  }

  public partial class TIBSQLEditForm : TForm
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public partial class TIBSQLEditFormClass : TForm.__n5b1e0a34e8ae09a62a0eb5a3
    {
      public TIBSQLEditFormClass()
      {
        FInstanceTypeHandle = typeof(TIBSQLEditForm).TypeHandle;
        FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
      }

      static TIBSQLEditFormClass()
      {
        ck = new TIBSQLEditForm.TIBSQLEditFormClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBSQLEditForm).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TIBSQLEditForm(AOwner);
      }

      public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In, DefaultParameterValue(default(__n5282dcb73b7e25acd120ba7d))] __n5282dcb73b7e25acd120ba7d d)
      {
        // Forwards AOwner, Dummy and d to the three-argument form constructor.
        return new TIBSQLEditForm(AOwner, Dummy, d);
      }
    }
  }
}
