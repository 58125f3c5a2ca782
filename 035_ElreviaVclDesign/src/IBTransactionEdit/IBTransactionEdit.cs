/*
 * Defines a transaction parameter enumeration, a byte-sized flags enumeration whose bits mirror
 * it, and the class reference for TIBTransactionEditForm. The reference links to TForm's reference
 * and builds the form from an owner, or from an owner with Dummy and d.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBTransactionEdit
{
  internal enum TTransactionParam : byte
  {
    concurrency = 0,
    read_committed = 1,
    rec_version = 2,
    nowait = 3,
    consistency = 4,
    read = 5,
    write = 6
  }

  /// <summary>
  /// The attribute ties this flags type to TTransactionParam as its element type.
  /// </summary>
  [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TTransactionParam))]
  [Flags]
  [Serializable]
  internal enum TTransactionParams : byte
  {
    /// <summary>
    /// Each flag equals 2 raised to the ordinal of the same-named TTransactionParam, for example
    /// nowait = 2^3 = 8. So concurrency together with nowait is 1 | 8 = 9, and all seven flags
    /// together make 127, which fits in a byte.
    /// </summary>
    concurrency = 1,
    read_committed = 2,
    rec_version = 4,
    nowait = 8,
    consistency = 16,
    read = 32,
    write = 64
  }

  public partial class TIBTransactionEditForm : TForm
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBTransactionEditFormClass : TForm.__n5b1e0a34e8ae09a62a0eb5a3
    {
      public TIBTransactionEditFormClass()
      {
        FInstanceTypeHandle = typeof(TIBTransactionEditForm).TypeHandle;
        FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
      }

      static TIBTransactionEditFormClass()
      {
        co = new TIBTransactionEditForm.TIBTransactionEditFormClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBTransactionEditForm).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TIBTransactionEditForm(AOwner);
      }

      public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In, DefaultParameterValue(default(__n5282dcb73b7e25acd120ba7d))] __n5282dcb73b7e25acd120ba7d d)
      {
        // Dummy and d pass through unchanged.
        return new TIBTransactionEditForm(AOwner, Dummy, d);
      }
    }
  }
}
