/*
 * An in-process connection that acts as its own application server: it implements IAppServer,
 * always reports itself as connected and exposes the provider components that share its owner.
 * Providers are collected from the owner at construction and then kept current through component
 * notifications. Lookups by name and the provider-name list consider only providers marked
 * Exported. GetProviderNames goes back through the IAppServer interface, so both paths return the
 * same filtered, sorted list.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Provider;

namespace Elrevia.Vcl.TConnect;

public partial class TLocalConnection : TCustomRemoteServer, IAppServer, ISupportErrorInfo  { 
  /// <summary>
  /// Set to this instance in the constructor, so AppServer and GetServer return the connection
  /// itself.
  /// </summary>
  internal IAppServer FAppServer; 
  internal TList FProviders; 
  internal int GetProviderCount() { // get_ProviderCount
    return FProviders.Count;
  } // ==> end of get_ProviderCount

  /// <summary>
  /// Scans providers in registration order and compares names case-insensitively as ANSI text. The
  /// first name match decides the outcome: if that provider is not exported, the result becomes
  /// null and the scan stops. A null result raises SProviderNotExported with the requested name.
  /// </summary>
  protected internal virtual Elrevia.Vcl.Provider.TCustomProvider GetProvider([In] string ProviderName) { // virtual
    int i, stop;
    Elrevia.Vcl.Provider.TCustomProvider result = null;
    for (i = 0, stop = FProviders.Count - 1; i <= stop; i ++) {
      Elrevia.Delphi.System.AnsiString itemName = new Elrevia.Delphi.System.AnsiString(), searchName = new Elrevia.Delphi.System.AnsiString();
      itemName.Data = System.Text.Encoding.Default.GetBytes((FProviders.get_Items(i) as Elrevia.Vcl.Provider.TCustomProvider).get_Name() ?? "");
      searchName.Data = System.Text.Encoding.Default.GetBytes(ProviderName ?? "");
      if (SysUtils.Unit.AnsiCompareText(itemName, searchName) == 0) {
        result = FProviders.get_Items(i) as Elrevia.Vcl.Provider.TCustomProvider;
        if (!result.Exported) 
          result = null;
        break;
      }
    }
    if (result == null) 
      throw SysUtils.ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.GetMetaFromHandle(typeof(System.Exception).TypeHandle), Elrevia.Delphi.System.Unit.LoadResString(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SProviderNotExported"), new object[] { ProviderName });
    return result;
  } // ==> end of GetProvider

  [return: OleVariant]
  protected internal virtual object AS_GetProviderNames() { // virtual
    TStringList s; 
    int i, stop;
    object result;
    s = new TStringList();
    try {
      for (i = 0, stop = FProviders.Count - 1; i <= stop ; i ++) {
        if ((FProviders.get_Items(i) as Elrevia.Vcl.Provider.TCustomProvider).Exported) {
          s.Add((FProviders.get_Items(i) as Elrevia.Vcl.Provider.TCustomProvider).get_Name());
        }
      }
      s.Sort();
      result = (Elrevia.Vcl.Provider.Unit.VarArrayFromStrings(s));
    } finally {
      s.Free();
    }
    return result;
  } // ==> end of AS_GetProviderNames

  object Elrevia.Vcl.Midas.IAppServer.AS_GetProviderNames() {
    return this.AS_GetProviderNames();
  } // ==> end of AS_GetProviderNames

  [return: Elrevia.Vcl.Windows.HRESULT]
  protected internal int InterfaceSupportsErrorInfo( System.Guid iid ) {
    if (SysUtils.Unit.IsEqualGUID(SysUtils.Unit.StringToGUID("{1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D}"), iid)) 
      return Elrevia.Vcl.Windows.Unit.S_OK; 
    else 
      return Elrevia.Vcl.Windows.Unit.S_FALSE;
  } // ==> end of InterfaceSupportsErrorInfo

  int Elrevia.Vcl.ActiveX.ISupportErrorInfo.InterfaceSupportsErrorInfo(System.Guid iid) {
    return this.InterfaceSupportsErrorInfo(iid);
  } // ==> end of InterfaceSupportsErrorInfo

  /// <summary>
  /// Always true, since the server is this object and needs no connect step.
  /// </summary>
  protected internal override bool GetConnected() { // override
    return true;
  } // ==> end of GetConnected

  /// <summary>
  /// Any notification for a provider other than an insert, such as a removal, unregisters it.
  /// </summary>
  protected internal override void Notification( Component AComponent, TOperation Operation ) { // override
    base.Notification(AComponent, Operation);
    if (AComponent is Elrevia.Vcl.Provider.TCustomProvider) 
      if (Operation == TOperation.opInsert) 
        RegisterProvider(AComponent as Elrevia.Vcl.Provider.TCustomProvider); 
      else 
        UnRegisterProvider(AComponent as Elrevia.Vcl.Provider.TCustomProvider);
  } // ==> end of Notification

  protected internal void RegisterProvider( Elrevia.Vcl.Provider.TCustomProvider Prov ) {
    FProviders.Add(Prov);
  } // ==> end of RegisterProvider

  protected internal void UnRegisterProvider( Elrevia.Vcl.Provider.TCustomProvider Prov ) {
    FProviders.Remove(Prov);
  } // ==> end of UnRegisterProvider

  /// <summary>
  /// Registers the providers the owner already holds; providers added later arrive through
  /// Notification.
  /// </summary>
  public TLocalConnection( Component AOwner ) : base( AOwner ) {
    int i, stop;
    FProviders = new TList();
    FAppServer = this as IAppServer;
    for (i = 0, stop = TComponentHelper.get_ComponentCount(AOwner) - 1; i <= stop; i ++) {
      if (TComponentHelper.get_Components(AOwner, i) is Elrevia.Vcl.Provider.TCustomProvider) 
        RegisterProvider(TComponentHelper.get_Components(AOwner, i) as Elrevia.Vcl.Provider.TCustomProvider);
    }
  } // ==> end of Create

  /// <summary>
  /// The Disposed_ guard makes repeated Dispose calls do nothing. The provider list is freed and
  /// the self-reference dropped before the base class is disposed.
  /// </summary>
  public override void Dispose() { // override
    if (!Disposed_) {
      object providers = FProviders as object;
      SysUtils.Unit.FreeAndNil(ref providers);
      FProviders = providers as TList;
      FAppServer = null;
      base.Dispose();
      Disposed_ = true;
    }
  } // ==> end of Destroy

  [Browsable(false)]
  public IAppServer AppServer { // read-only 
    get { return FAppServer;}
  }

  public override IAppServer GetServer() { // override
    return FAppServer;
  } // ==> end of GetServer

  /// <summary>
  /// Connects first, then asks the IAppServer interface for names. Any exception is swallowed and
  /// leaves the value null, so nothing is reported. Only a one-dimensional array is enumerated,
  /// from its low to its high bound, passing each element to Proc as a string.
  /// </summary>
  public override void GetProviderNames( TGetStrProc Proc ) { // override
    object variantStr; 
    int i, stop;
    Connected = true;
    variantStr = null;
    try {
      variantStr = (AppServer.AS_GetProviderNames());
    } catch (System.Exception E) {
    }
    if (Elrevia.Vcl.Variants.Unit.VarIsArray(variantStr) && Elrevia.Vcl.Variants.Unit.VarArrayDimCount(variantStr) == 1) {
      for (i = Elrevia.Vcl.Variants.Unit.VarArrayLowBound(variantStr, 1), stop = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(variantStr, 1); i <= stop ; i ++) {
        Proc(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Elrevia.Vcl.Variants.VariantHelper.get_Items(variantStr, new int[] { i })));
      }
    }
  } // ==> end of GetProviderNames

  // ProviderCount
  [Browsable(false)]
  public int ProviderCount { // read-only 
    get { return GetProviderCount();}
  }

  // Providers (indexer declaration)
  [Browsable(false)]
  [IndexerName("Providers")]
  public Elrevia.Vcl.Provider.TCustomProvider this[[In] string ProviderName] { // read-only 
    get { return GetProvider(ProviderName);}
  }


  /// <summary>
  /// Runs the TConnect unit's static initialization before this class is first used.
  /// </summary>
  static TLocalConnection() { // initialization
    RuntimeHelpers.RunClassConstructor(typeof(TConnect.Unit).TypeHandle);
  } // end. finalization
}
