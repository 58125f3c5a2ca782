// TRemoteDataModule's IAppServer calls, each answered by the exported provider of that name under the module's lock.
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Provider;

namespace Elrevia.Vcl.DataBkr
{
    public partial class TRemoteDataModule
    {
        /// <summary>
        /// Descendants override this virtual method. The explicit IAppServer member below only
        /// forwards to it, so an override also governs calls that arrive through the interface.
        /// </summary>
        protected internal virtual object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            // Lock is taken before the try, so a failure inside Lock itself never reaches Unlock.
            // After that point, every exit releases the lock, whether it is a return or an
            // exception from the provider.
            Lock();
            // ErrorCount and OwnerData are passed straight through, so whatever the provider
            // writes into them is what the caller gets back.
            try { return GetProvider(ProviderName).ApplyUpdates(Delta, MaxErrors, out ErrorCount, ref OwnerData); }
            finally { Unlock(); }
        }
        object Elrevia.Vcl.Midas.IAppServer.AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) =>
            AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

        protected internal virtual TVarArrayData AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            Lock();
            // The provider's variant packet becomes a TVarArrayData (variant type plus byte safe
            // array) inside the try, so the conversion still happens under the lock.
            try { return Elrevia.Vcl.DSIntf.Unit.VarToVarArrayData(GetProvider(ProviderName).GetRecords(Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData)); }
            finally { Unlock(); }
        }
        TVarArrayData Elrevia.Vcl.Midas.IAppServer.AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) =>
            AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData);

        protected internal virtual object AS_DataRequest(string ProviderName, object Data)
        {
            Lock();
            try { return GetProvider(ProviderName).DataRequest(Data); }
            finally { Unlock(); }
        }
        object Elrevia.Vcl.Midas.IAppServer.AS_DataRequest(string ProviderName, object Data) => AS_DataRequest(ProviderName, Data);

        protected internal virtual object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Lock();
            try { return GetProvider(ProviderName).GetParams(ref OwnerData); }
            finally { Unlock(); }
        }
        object Elrevia.Vcl.Midas.IAppServer.AS_GetParams(string ProviderName, ref object OwnerData) => AS_GetParams(ProviderName, ref OwnerData);

        protected internal virtual object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Lock();
            // RequestType goes to the provider as the plain int it arrived as.
            try { return GetProvider(ProviderName).RowRequest(Row, RequestType, ref OwnerData); }
            finally { Unlock(); }
        }
        object Elrevia.Vcl.Midas.IAppServer.AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) =>
            AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);

        protected internal virtual void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Lock();
            // Params is passed by reference, so values the provider sets in it while executing
            // CommandText come back to the caller.
            try { GetProvider(ProviderName).Execute(CommandText, ref Params, ref OwnerData); }
            finally { Unlock(); }
        }
        /// <summary>
        /// Like the other interface members, this one takes no lock itself; the virtual method it
        /// forwards to does.
        /// </summary>
        void Elrevia.Vcl.Midas.IAppServer.AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) =>
            AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
    }
}
