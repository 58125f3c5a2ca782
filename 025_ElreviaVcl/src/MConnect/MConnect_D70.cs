/*
 * Connection components that reach an application server through COM dispatch. TDispatchConnection
 * keeps the server identity as a GUID and a name, which its setters keep in step. It runs the
 * optional login flow around connecting and counts itself as connected whenever AppServer is set.
 * TCOMConnection resolves a class ID from that identity and creates the local COM object in
 * DoConnect. TDCOMConnection instead creates it on a named computer or, when an object broker is
 * attached, on computers the broker supplies until one connection succeeds.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.MConnect;

public partial class TDispatchConnection : TCustomRemoteServer  { 
  internal System.Guid FServerGUID; 
  internal string FServerName; 
  /// <summary>
  /// Returns an empty string when the GUID's first eight bytes are zero, read as one Int32 at
  /// offset 0 and two Int16 values at offsets 4 and 6; otherwise the GUID is formatted as text.
  /// Example: Guid.Empty gives "".
  /// </summary>
  internal string GetServerGUID() { // get_ServerGUID
    Byte[] bytes = FServerGUID.ToByteArray(); 
    if (BitConverter.ToInt32(bytes, 0 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))) != 0 || BitConverter.ToInt16(bytes, 1 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))) != 0 || BitConverter.ToInt16(bytes, 1 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)) + 1 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))) != 0) 
      return SysUtils.Unit.GUIDToString(FServerGUID); 
    else 
      return "";
  } // ==> end of get_ServerGUID

  /// <summary>
  /// Outside component loading the connection is dropped first, so a live server never stays bound
  /// to an outdated identity. An empty or null value clears the GUID but leaves FServerName as it
  /// is. A non-empty value is parsed, and if a ProgID is registered for it, FServerName is
  /// overwritten with that ProgID and the COM-allocated string is released.
  /// </summary>
  internal void SetServerGUID( [In] string Value ) { // set_ServerGUID
    if (((int)TComponentHelper.get_ComponentState(this) & (int)TComponentState.csLoading) == 0) 
      SetConnected(false); 
    if (String.CompareOrdinal(Value ?? "", "") == 0) 
      FServerGUID = System.Guid.Empty; 
    else {
      FServerGUID = SysUtils.Unit.StringToGUID(Value);
      IntPtr progid; 
      if (Elrevia.Vcl.ActiveX.Unit.ProgIDFromCLSID(FServerGUID, out progid) == 0 /* NO_ERROR */) {
        FServerName = Marshal.PtrToStringUni(progid); 
        Marshal.FreeCoTaskMem(progid); 
      }
    }
  } // ==> end of set_ServerGUID

  /// <summary>
  /// Does nothing when the name is unchanged, with null and empty counted as equal. When not
  /// loading, it disconnects and looks up the ProgID to refresh FServerGUID, falling back to
  /// Guid.Empty on failure. During loading only the name is stored, so a GUID streamed alongside it
  /// is kept.
  /// </summary>
  internal void SetServerName( [In] string Value ) { // set_ServerName
    if (String.CompareOrdinal(Value ?? "", FServerName ?? "") != 0) {
      if (((int)TComponentHelper.get_ComponentState(this) & (int)TComponentState.csLoading) == 0) {
        SetConnected(false); 
        if (Elrevia.Vcl.ActiveX.Unit.CLSIDFromProgID(Marshal.StringToCoTaskMemUni(Value), ref FServerGUID) != 0 /* NO_ERROR */) 
          FServerGUID = System.Guid.Empty; 
      }
      FServerName = Value;
    }
  } // ==> end of set_ServerName

  /// <summary>
  /// Registers for free notification on the new broker so that Notification can clear FObjectBroker
  /// when that broker is destroyed.
  /// </summary>
  internal void SetObjectBroker( TCustomObjectBroker Value ) { // set_ObjectBroker
    if (!Object.Equals(Value, FObjectBroker)) {
      if (Value != null) 
        Value.FreeNotification(this); 
      FObjectBroker = Value;
    }
  } // ==> end of set_ObjectBroker
 
  public TDispatchConnection( Component AOwner ) : base( AOwner ) {
    // Login prompting starts off, matching the DefaultValue on LoginPrompt.
    LoginPrompt = false;
  } // ==> end of Create

  
  protected internal override void DoDisconnect() { // override
    if (AppServer != null) 
      SetAppServer(null);
  } // ==> end of DoDisconnect

  /// <summary>
  /// Connection state depends only on whether an application server is held, so DoDisconnect
  /// clearing AppServer is what makes the component report itself as disconnected.
  /// </summary>
  protected internal override bool GetConnected() { // override
    return AppServer != null;
  } // ==> end of GetConnected

  protected internal override void SetConnected( bool Value ) { // override
    // The login flag is computed before connecting because Connected changes during
    // base.SetConnected. It is true only when prompting is on, a connect is requested, the
    // component is not already connected and it is not in design mode.
    bool wantLogin = LoginPrompt & Value & !Connected & (((int)TComponentHelper.get_ComponentState(this) & (int)TComponentState.csDesigning) == 0);
    String UserName = null, Password = null;
    if (wantLogin) {
      if (OnGetUsername != null) 
        OnGetUsername(this, ref UserName); 
      // If a login dialog procedure is installed and returns false, Abort raises a silent
      // exception before any connect attempt. With no dialog installed, Password stays null and
      // UserName is whatever OnGetUsername set.
      if (Elrevia.Vcl.Db.Unit.RemoteLoginDialogProc != null) {
        if (!Elrevia.Vcl.Db.Unit.RemoteLoginDialogProc(ref UserName, ref Password)) 
          SysUtils.Unit.Abort();
      }
    }
    base.SetConnected(Value);
    // OnLogin fires only after a successful connect that went through the login flow, passing the
    // credentials gathered above.
    if (wantLogin) {
      if (Connected) 
        if (get_OnLogin() != null) 
          get_OnLogin()(this, UserName, Password);
    }
  } // ==> end of SetConnected

  /// <summary>
  /// Resolves the class ID to create: a non-empty FServerGUID wins; otherwise the ProgID in
  /// FServerName is converted. When both are empty it raises SServerNameBlank, formatted with the
  /// component Name.
  /// </summary>
  protected internal System.Guid GetServerCLSID() {
    if (FServerGUID.CompareTo(System.Guid.Empty) == 0) {
      if (String.CompareOrdinal(FServerName ?? "", "") == 0) 
        throw SysUtils.ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.GetMetaFromHandle(typeof(System.Exception).TypeHandle), Elrevia.Delphi.System.Unit.LoadResString(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SServerNameBlank"), new object[] { Name });
      else 
        return Elrevia.Vcl.ComObj.Unit.ProgIDToClassID(FServerName);
    } else 
      return FServerGUID;
  } // ==> end of GetServerCLSID

  /// <summary>
  /// Clears the broker reference when the broker component is removed, which relies on the
  /// FreeNotification registered in SetObjectBroker.
  /// </summary>
  protected internal override void Notification( Component AComponent, TOperation Operation ) { // override
    base.Notification(AComponent, Operation);
    if (Operation == TOperation.opRemove && Object.Equals(AComponent, FObjectBroker)) 
      FObjectBroker = null;
  } // ==> end of Notification

  protected internal TCustomObjectBroker ObjectBroker {
    get { return FObjectBroker;}
    set { SetObjectBroker(value);}
  } // ==> end of _prop ObjectBroker

  /// <summary>
  /// Forces a connection, which may run the login flow, before returning the server interface.
  /// </summary>
  public override IAppServer GetServer() { // override
    Connected = true;
    return AppServer;
  } // ==> end of GetServer

  [return: OleVariant]
  public override object GetServerList() { // override
    TStringList s; 
    int i, stop;
    object result;
    result = (Elrevia.Vcl.Variants.Unit.Null());
    s = new TStringList();
    try {
      Elrevia.Vcl.MConnect.Unit.GetMIDASAppServerList(s, "");
      if (s.Count > 0) {
        result = (Elrevia.Vcl.Variants.Unit.VarArrayCreate(new int[] { 0, s.Count - 1 }, Elrevia.Vcl.Variants.Unit.varOleStr));
        for (i = 0, stop = s.Count - 1; i <= stop ; i ++) {
          Elrevia.Vcl.Variants.OleVariantHelper.set_Items(result, new int[] { i }, (s.get_Strings(i)));
        }
      }
    } finally {
      s.Free();
    }
    return result;
  } // ==> end of GetServerList

  // Connected
  [Browsable(true), DefaultValue((short)0)]
  public new bool Connected { 
    get { return base.Connected;}
    set { base.Connected = value;}
  }

  // LoginPrompt
  [Browsable(true), DefaultValue((short)0)]
  public new bool LoginPrompt { 
    get { return base.LoginPrompt;}
    set { base.LoginPrompt = value;}
  }

  // ServerGUID
  [Browsable(true)]
  public string ServerGUID { 
    get { return GetServerGUID();}
    set { SetServerGUID(value);}
  }

  // ServerName
  [Browsable(true)]
  public string ServerName { 
    get { return FServerName;}
    set { SetServerName(value);}
  }

  /// <summary>
  /// Each accessor is synchronized, so it runs under a lock on this instance. All of them forward
  /// to the inherited event storage except the OnGetUsername pair, which reads and writes that
  /// member directly.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TNotifyEvent get_AfterConnect() { // property access
    return base.get_AfterConnect();
  } // ==> end of get_AfterConnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_AfterConnect(TNotifyEvent Value) { // property access
    base.set_AfterConnect(Value);
  } // ==> end of set_AfterConnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TNotifyEvent get_AfterDisconnect() { // property access
    return base.get_AfterDisconnect();
  } // ==> end of get_AfterDisconnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_AfterDisconnect(TNotifyEvent Value) { // property access
    base.set_AfterDisconnect(Value);
  } // ==> end of set_AfterDisconnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TNotifyEvent get_BeforeConnect() { // property access
    return base.get_BeforeConnect();
  } // ==> end of get_BeforeConnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_BeforeConnect(TNotifyEvent Value) { // property access
    base.set_BeforeConnect(Value);
  } // ==> end of set_BeforeConnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TNotifyEvent get_BeforeDisconnect() { // property access
    return base.get_BeforeDisconnect();
  } // ==> end of get_BeforeDisconnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_BeforeDisconnect(TNotifyEvent Value) { // property access
    base.set_BeforeDisconnect(Value);
  } // ==> end of set_BeforeDisconnect
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TGetUsernameEvent get_OnGetUsername() { // property access
    return OnGetUsername;
  } // ==> end of get_OnGetUsername
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_OnGetUsername(TGetUsernameEvent Value) { // property access
    OnGetUsername = Value;
  } // ==> end of set_OnGetUsername
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TLoginEvent get_OnLogin() { // property access
    return base.get_OnLogin();
  } // ==> end of get_OnLogin
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_OnLogin(TLoginEvent Value) { // property access
    base.set_OnLogin(Value);
  } // ==> end of set_OnLogin


  /// <summary>
  /// Makes the MConnect unit's static initialization run before this class is first used.
  /// </summary>
  static TDispatchConnection() { // initialization
    RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MConnect.Unit).TypeHandle);
  } // end. finalization
}

public partial class TCOMConnection : TDispatchConnection  { 
  
  protected internal override void SetConnected( bool Value ) { // override
    // While the component is being read from a stream the check is skipped, so a stored Connected
    // value cannot fail before the server identity has been read. Otherwise a connect request with
    // no resolvable class ID raises SServerNameBlank before the inherited login and connect run.
    if (((int)TComponentHelper.get_ComponentState(this) & (int)TComponentState.csReading) == 0) 
      if (Value && !Connected)
        if (GetServerCLSID().CompareTo(System.Guid.Empty) == 0) 
          throw SysUtils.ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.GetMetaFromHandle(typeof(System.Exception).TypeHandle), Elrevia.Delphi.System.Unit.LoadResString(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SServerNameBlank"), new object[] { Name });
    base.SetConnected(Value);
  } // ==> end of SetConnected
  

  protected internal override void DoConnect() { // override
    // If the created object does not implement IAppServer, the cast yields null, AppServer stays
    // unset and the component remains disconnected.
    SetAppServer(Elrevia.Vcl.ComObj.Unit.CreateComObject(GetServerCLSID()) as Elrevia.Vcl.Midas.IAppServer);
  } // ==> end of DoConnect

  public TCOMConnection( Component AOwner ) : base( AOwner ) {
  } // ==> end of Create

  static TCOMConnection() { // initialization
    RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MConnect.Unit).TypeHandle);
  } // end. finalization
}

public partial class TDCOMConnection : TCOMConnection  { 
  internal string FComputerName; 
  /// <summary>
  /// Any change of computer disconnects first, even during loading, unlike the GUID and name
  /// setters.
  /// </summary>
  internal void SetComputerName( [In] string Value ) { // set_ComputerName
    if (String.CompareOrdinal(Value ?? "", FComputerName ?? "") != 0) {
      SetConnected(false); 
      FComputerName = Value;
    }
  } // ==> end of set_ComputerName

  /// <summary>
  /// The computer name is persisted only when no broker is attached and the name is non-empty,
  /// since with a broker the name is chosen at connect time.
  /// </summary>
  internal bool IsComputerNameStored() { // stored_ComputerName
    return (FObjectBroker == null && String.CompareOrdinal(ComputerName ?? "", "") != 0);
  } // ==> end of stored_ComputerName
  
  /// <summary>
  /// With a broker, each pass asks the broker for a computer when none is set, tries to create the
  /// remote object there and reports the outcome to the broker. A failure clears FComputerName so
  /// that the next pass asks the broker again. The loop ends only once Connected is true or an
  /// exception escapes from a call outside the try, such as GetComputerForGUID.
  /// </summary>
  protected internal override void DoConnect() { // override
    if (FObjectBroker != null) {
      do {
        if (String.CompareOrdinal(FComputerName ?? "", "") == 0) 
          FComputerName = FObjectBroker.GetComputerForGUID(GetServerCLSID());
        try {
          SetAppServer(Elrevia.Vcl.ComObj.Unit.CreateRemoteComObject(ComputerName, GetServerCLSID()) as Elrevia.Vcl.Midas.IAppServer);
          FObjectBroker.SetConnectStatus(ComputerName, Connected); 
          if (!Connected) 
            FComputerName = "";
        } catch (System.Exception E) {
          FObjectBroker.SetConnectStatus(ComputerName, false); 
          FComputerName = "";
        }
      } while (!Connected);
    } else {
      // Without a broker, a non-empty computer name gives a remote creation on that computer; an
      // empty one falls back to TCOMConnection's local creation.
      if (String.CompareOrdinal(ComputerName ?? "", "") != 0)
        SetAppServer(Elrevia.Vcl.ComObj.Unit.CreateRemoteComObject(ComputerName, GetServerCLSID()) as Elrevia.Vcl.Midas.IAppServer);
      else 
        base.DoConnect();
    }
  } // ==> end of DoConnect

  public TDCOMConnection( Component AOwner ) : base( AOwner ) {
  } // ==> end of Create

  // ComputerName
  public string ComputerName { 
    get { return FComputerName;}
    set { SetComputerName(value);}
  }
  public bool stored_ComputerName() { // property access
    return IsComputerNameStored();
  } // ==> end of stored_ComputerName

  // ObjectBroker
  [Browsable(true)]
  public new TCustomObjectBroker ObjectBroker { 
    get { return base.ObjectBroker;}
    set { base.ObjectBroker = value;}
  }


  static TDCOMConnection() { // initialization
    RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MConnect.Unit).TypeHandle);
  } // end. finalization
}
