/*
 * Class reference for TLookupList, chained under the TObjectList factory. Both CreateInstance
 * overrides replace the object-list versions, so code creating lists through this reference gets a
 * TLookupList: the parameterless one uses TLookupList's default constructor and the other forwards
 * AOwnsObjects. The static constructor publishes Instance and runs TLookupList's static
 * constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Contnrs;

namespace Elrevia.Vcl.Db
{
  public partial class TLookupList : Elrevia.Vcl.Contnrs.TObjectList
  {
    #region Nested type: LookupListFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class LookupListFactory : Elrevia.Vcl.Contnrs.TObjectList.ObjectListFactory
    {
      public static LookupListFactory Instance;
      public LookupListFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TLookupList).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Contnrs.TObjectList.ObjectListFactory.__nb235c1e93c71e7796b98d39c;
      }
      // Function Init: TLookupList;
      static LookupListFactory()
      {
        Instance = new Elrevia.Vcl.Db.TLookupList.LookupListFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TLookupList).TypeHandle);
      }
      public override object CreateInstance()
      { return new Elrevia.Vcl.Db.TLookupList(); }
      // Function Init(AOwnsObjects: Boolean): TLookupList;
      public override object CreateInstance(bool AOwnsObjects)
      { return new Elrevia.Vcl.Db.TLookupList(AOwnsObjects); }
    }
    #endregion

  }
}
