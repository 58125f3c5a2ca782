/*
 * Defines the broker's exception type and a collection of candidate server computers. Each
 * TServerItem carries a computer name, a port, an Enabled flag and a HasFailed flag.
 * TServerCollection picks among the items that are enabled and not failed, either at random or in
 * collection order, and raises EBrokerException with the SNoServers message when none qualify.
 * EBrokerException adds static and instance members that forward to shared helper classes, so it
 * can be created and queried like the library's other exceptions.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.ObjBrkr;

public partial class EBrokerException : System.Exception  { 
  /// <summary>
  /// Each static member takes the class reference as Self and forwards to the SysUtils or TObject
  /// helper, so message formatting, help contexts and class queries behave as for other exception
  /// classes.
  /// </summary>
  public static new System.Exception CreateFmt( EBrokerException.MetaEBrokerException Self, [In] string Msg, [In] params object[] Args ) { // static
    return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Self, Msg, Args);
  } // ==> end of CreateFmt
  public new static System.Exception CreateHelp( EBrokerException.MetaEBrokerException Self, [In] string Msg, int AHelpContext ) { // static
    return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
  } // ==> end of CreateHelp
  public new static System.Exception CreateFmtHelp( EBrokerException.MetaEBrokerException Self, [In] string Msg, [In] object[] Args, int AHelpContext ) { // static
    return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
  } // ==> end of CreateFmtHelp

  /// <summary>
  /// Instance members pass this exception to the same helpers.
  /// </summary>
  public new int HResult() { // object
    return Elrevia.Vcl.SysUtils.ExceptionHelper.HResult(this);
  } // ==> end of HResult

  public new void Free() { // object
    Elrevia.Delphi.System.TObjectHelper.Free(this);
  } // ==> end of Free

  public new Elrevia.Delphi.System.ClassReference ClassType() { // object
    return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
  } // ==> end of ClassType

  public static new string ClassName( EBrokerException.MetaEBrokerException Self ) { // static
    return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
  } // ==> end of ClassName

  public static new bool ClassNameIs( EBrokerException.MetaEBrokerException Self, [In] string Name ) { // static
    return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
  } // ==> end of ClassNameIs

  public static new Elrevia.Delphi.System.ClassReference ClassParent( EBrokerException.MetaEBrokerException Self ) { // static
    return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
  } // ==> end of ClassParent

  public static new System.Type ClassInfo( EBrokerException.MetaEBrokerException Self ) { // static
    return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
  } // ==> end of ClassInfo

  public static new bool InheritsFrom( EBrokerException.MetaEBrokerException Self, Elrevia.Delphi.System.ClassReference AClass ) { // static
    return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
  } // ==> end of InheritsFrom

  public static new System.Reflection.MemberInfo MethodAddress( EBrokerException.MetaEBrokerException Self, [In] string AName ) { // static
    return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
  } // ==> end of MethodAddress

  public static new string MethodName( EBrokerException.MetaEBrokerException Self, System.Reflection.MemberInfo ACode ) { // static
    return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
  } // ==> end of MethodName

  public new object FieldAddress([In] string AName) { // object
    return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
  } // ==> end of FieldAddress

  public new void Dispatch(ref object Message) { // object
    Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
  } // ==> end of Dispatch

  static EBrokerException() { // initialization
    RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ObjBrkr.Unit).TypeHandle);
  } // end. finalization

  public EBrokerException() {
  }

  public EBrokerException(string message) : base(message) {
  }

  public EBrokerException(string message, System.Exception innerException) : base(message, innerException) {
  }
}

public partial class TServerItem : TCollectionItem  { 
  internal bool FEnabled;
  internal string FComputerName;
  internal bool FHasFailed;
  internal int FPort;
  /// <summary>
  /// Shows the computer name in collection editors, falling back to the inherited display name when
  /// the name is null or empty.
  /// </summary>
  protected internal override string GetDisplayName() { // override
    string result = ComputerName;
    if (String.CompareOrdinal(result ?? "", "") == 0) 
      result = base.GetDisplayName();
    return result;
  } // ==> end of GetDisplayName
  
  /// <summary>
  /// New items start enabled and not failed, on port 211, which matches the DefaultValue attribute
  /// on Port.
  /// </summary>
  public TServerItem( TCollection AOwner ) : base( AOwner ) {
    FPort = 211;
    FHasFailed = false;
    FEnabled = true;
  } // ==> end of Create

  // HasFailed
  [Browsable(false)]
  public bool HasFailed { 
    get { return FHasFailed;}
    set { FHasFailed = value;}
  }

  // ComputerName
  [Browsable(true)]
  public string ComputerName { 
    get { return FComputerName;}
    set { FComputerName = value;}
  }

  // Port
  [Browsable(true), DefaultValue(211)]
  public int Port { 
    get { return FPort;}
    set { FPort = value;}
  }

  // Enabled
  [Browsable(true), DefaultValue((short)(-1))]
  public bool Enabled { 
    get { return FEnabled;}
    set { FEnabled = value;}
  }


  static TServerItem() { // initialization
    RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ObjBrkr.Unit).TypeHandle);
  } // end. finalization
}

public partial class TServerCollection : TOwnedCollection  { 
  /// <summary>
  /// Uses an "as" cast, so an entry that is not a TServerItem comes back as null.
  /// </summary>
  internal TServerItem GetServerItem( int Index ) { // get_Items
    return base.GetItem(Index) as TServerItem;
  } // ==> end of get_Items
  internal void SetServerItem( int Index, TServerItem Value ) { // set_Items
    base.SetItem(Index, Value);
  } // ==> end of set_Items
  
  /// <summary>
  /// The collection is owned by the given component and creates TServerItem entries.
  /// </summary>
  public TServerCollection( Component AOwner ) : base( AOwner, TServerItem.MetaTServerItem.ac ) {
  } // ==> end of Create

  /// <summary>
  /// Copies each enabled, non-failed item into the front of a scratch array, then picks one at
  /// random. Example: four items with the second marked failed give n = 3, and Random(3) selects
  /// index 0, 1 or 2. The generator is reseeded on every call, and with no eligible items the
  /// method raises SNoServers.
  /// </summary>
  public string GetBalancedName() {
    int i, stop;
    int n = 0;
    TServerItem[] items = new TServerItem[Count];
    for (i = 0, stop = Count - 1; i <= stop; i ++) {
      if (!this[i].HasFailed && this[i].Enabled) {
        items[n] = this[i];
        n ++;
      }
    }
    if (n == 0) 
      throw new EBrokerException(Elrevia.Delphi.System.Unit.LoadResString(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SNoServers"));
    Elrevia.Delphi.System.Unit.Randomize();
    return items[Elrevia.Delphi.System.Unit.Random(n)].ComputerName;
  } // ==> end of GetBalancedName

  /// <summary>
  /// Returns the first enabled, non-failed item's computer name in collection order. An eligible
  /// item whose name is null or empty is still taken, and the empty-result check then raises
  /// SNoServers, just as when no item qualifies.
  /// </summary>
  public string GetNextName() {
    int i, stop;
    string result = "";
    for (i = 0, stop = Count - 1; i <= stop; i ++) {
      if (!this[i].HasFailed && this[i].Enabled) {
        result = this[i].ComputerName;
        break;
      }
    }
    if (String.CompareOrdinal(result ?? "", "") == 0) 
      throw new EBrokerException(Elrevia.Delphi.System.Unit.LoadResString(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SNoServers"));
    return result;
  } // ==> end of GetNextName

  /// <summary>
  /// Matches names ordinally, so the comparison is case-sensitive, and null and empty are treated
  /// alike. Only the first match is returned when names repeat, and null is returned when nothing
  /// matches.
  /// </summary>
  public TServerItem FindServer([In] string ComputerName) {
    int i, stop;
    TServerItem result = null;
    for (i = 0, stop = Count - 1; i <= stop; i ++) {
      if (String.CompareOrdinal(this[i].ComputerName ?? "", ComputerName ?? "") == 0) {
        result = this[i];
        break;
      }
    }
    return result;
  } // ==> end of FindServer

  // Items (indexer declaration)
  [Browsable(false)]
  [IndexerName("Items")]
  public TServerItem this[int Index] { 
    get { return GetServerItem(Index);}
    set { SetServerItem(Index, value);}
  }


  /// <summary>
  /// Runs the ObjBrkr unit's static initialization before the collection is first used.
  /// </summary>
  static TServerCollection() { // initialization
    RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ObjBrkr.Unit).TypeHandle);
  } // end. finalization
}
