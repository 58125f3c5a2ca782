// The members of the object broker and connection classes that their other halves call and no file holds: the class
// references' shared instances, the broker's questions (which computer, which port, how a connection went), the
// dispatch connection's broker and login events, and the local connection's IAppServer calls, each answered by the
// exported provider of that name.
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DSIntf;

namespace Elrevia.Vcl.MConnect
{
    public partial class TCustomObjectBroker
    {
        /// <summary>
        /// Protected internal, so derived brokers and friend assemblies can read and set it; none
        /// of the members here touch it.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// The base broker does nothing with a connection's outcome, so a broker that keeps no
        /// per-computer state needs no override.
        /// </summary>
        public virtual void SetConnectStatus(string ComputerName, bool Success) { }
        /// <summary>
        /// The base broker answers an empty computer name for every GUID, and for every ProgID
        /// below, whatever the argument.
        /// </summary>
        public virtual string GetComputerForGUID(Guid GUID) => "";
        public virtual string GetComputerForProgID(object ProgID) => "";
        /// <summary>
        /// The base broker gives 0 for every computer name, so a caller gets a real port only from
        /// a derived broker.
        /// </summary>
        public virtual int GetPortForComputer(string ComputerName) => 0;
    }

    public partial class TDispatchConnection
    {
        /// <summary>
        /// Internal, so friend assemblies can set and read the dispatch connection's broker
        /// directly.
        /// </summary>
        internal TCustomObjectBroker FObjectBroker;
        /// <summary>
        /// Internal delegate field holding the login event handler, reachable from friend
        /// assemblies.
        /// </summary>
        internal TGetUsernameEvent OnGetUsername;

        public partial class MetaTDispatchConnection { public static MetaTDispatchConnection x; }
    }

    public partial class TCOMConnection
    {
        public partial class MetaTCOMConnection { public static MetaTCOMConnection y; }
    }

    public partial class TDCOMConnection
    {
        public partial class MetaTDCOMConnection { public static MetaTDCOMConnection z; }
    }
}

namespace Elrevia.Vcl.ObjBrkr
{
    public partial class EBrokerException
    {
        public partial class MetaEBrokerException { public static MetaEBrokerException ab; }
    }

    public partial class TServerItem
    {
        public partial class MetaTServerItem { public static MetaTServerItem ac; }
    }

    public partial class TServerCollection
    {
        public partial class MetaTServerCollection { public static MetaTServerCollection ad; }
    }

    public partial class TSimpleObjectBroker
    {
        public partial class MetaTSimpleObjectBroker { public static MetaTSimpleObjectBroker ae; }
    }
}

namespace Elrevia.Vcl.TConnect
{
    public partial class TLocalConnection
    {
        public partial class MetaTLocalConnection { public static MetaTLocalConnection aa; }

        /// <summary>
        /// Each IAppServer call looks up the provider by name through GetProvider and forwards its
        /// arguments unchanged, with out and ref values flowing back to the caller. The protected
        /// internal virtual method is the override point.
        /// </summary>
        protected internal virtual object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) =>
            GetProvider(ProviderName).ApplyUpdates(Delta, MaxErrors, out ErrorCount, ref OwnerData);
        /// <summary>
        /// Explicit implementation, reachable only through an IAppServer reference; it goes through
        /// the virtual method, so an override also changes what interface callers receive.
        /// </summary>
        object Elrevia.Vcl.Midas.IAppServer.AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) =>
            AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

        /// <summary>
        /// Unlike the other calls, the provider's records come back as an object and are converted
        /// to TVarArrayData by VarToVarArrayData before being returned; RecsOut, Params and
        /// OwnerData are still passed straight through.
        /// </summary>
        protected internal virtual TVarArrayData AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) =>
            Elrevia.Vcl.DSIntf.Unit.VarToVarArrayData(GetProvider(ProviderName).GetRecords(Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData));
        /// <summary>
        /// Routes the interface call through the virtual so overrides apply.
        /// </summary>
        TVarArrayData Elrevia.Vcl.Midas.IAppServer.AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) =>
            AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData);

        /// <summary>
        /// DataRequest carries no OwnerData, only the request data and the provider's answer.
        /// </summary>
        protected internal virtual object AS_DataRequest(string ProviderName, object Data) => GetProvider(ProviderName).DataRequest(Data);
        /// <summary>
        /// Interface entry point; delegates to the virtual above.
        /// </summary>
        object Elrevia.Vcl.Midas.IAppServer.AS_DataRequest(string ProviderName, object Data) => AS_DataRequest(ProviderName, Data);

        /// <summary>
        /// Forwards only OwnerData; the provider's parameters are the return value.
        /// </summary>
        protected internal virtual object AS_GetParams(string ProviderName, ref object OwnerData) => GetProvider(ProviderName).GetParams(ref OwnerData);
        /// <summary>
        /// Interface entry point; delegates to the virtual above.
        /// </summary>
        object Elrevia.Vcl.Midas.IAppServer.AS_GetParams(string ProviderName, ref object OwnerData) => AS_GetParams(ProviderName, ref OwnerData);

        /// <summary>
        /// RequestType is passed through as a plain int for the provider to interpret.
        /// </summary>
        protected internal virtual object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) =>
            GetProvider(ProviderName).RowRequest(Row, RequestType, ref OwnerData);
        /// <summary>
        /// Interface entry point; delegates to the virtual above.
        /// </summary>
        object Elrevia.Vcl.Midas.IAppServer.AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) =>
            AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);

        /// <summary>
        /// Returns nothing; results come back only through the ref Params and OwnerData.
        /// </summary>
        protected internal virtual void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) =>
            GetProvider(ProviderName).Execute(CommandText, ref Params, ref OwnerData);
        /// <summary>
        /// Interface entry point; delegates to the virtual above.
        /// </summary>
        void Elrevia.Vcl.Midas.IAppServer.AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) =>
            AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
    }
}
