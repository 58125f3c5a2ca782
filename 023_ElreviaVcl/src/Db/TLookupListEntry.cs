/*
 * Class reference for TLookupListEntry, with no parent reference. The static constructor creates
 * Instance and runs TLookupListEntry's static constructor, and CreateInstance pairs a key with a
 * value in a new entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db
{
  public partial class TLookupListEntry
  {
    #region Nested type: LookupEntryMetaType
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class LookupEntryMetaType : Elrevia.Delphi.System.ClassReference
    {
      public static LookupEntryMetaType Instance;
      public LookupEntryMetaType()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TLookupListEntry).TypeHandle;
      }
      // Function Init(AKey: OleVariant; AValue: OleVariant): TLookupListEntry;
      static LookupEntryMetaType()
      {
        Instance = new Elrevia.Vcl.Db.TLookupListEntry.LookupEntryMetaType();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TLookupListEntry).TypeHandle);
      }
      /// <summary>
      /// Key and value are untyped objects carrying the Variant attribute, so any value, null
      /// included, reaches the constructor unchanged.
      /// </summary>
      public virtual object CreateInstance([In][Elrevia.Vcl.Variants.Variant()]object AKey, [In][Elrevia.Vcl.Variants.Variant()]object AValue)
      { return new Elrevia.Vcl.Db.TLookupListEntry(AKey, AValue); }
    }
    #endregion

  }
}
