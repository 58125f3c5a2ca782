/*
 * Binds one application-server COM interface in two forms that share a GUID. IAppServer serves
 * early-bound calls, and IAppServerDisp adds fixed dispatch IDs for late-bound callers. The two
 * declare the same seven operations with identical parameters, so a change to one must be mirrored
 * in the other.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Variants;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Midas
{
    [ComImport, Guid("1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAppServer
    {
        /// <summary>
        /// OwnerData is by ref here and on AS_GetRecords, AS_GetParams, AS_RowRequest and
        /// AS_Execute, so a value the server writes comes back to the caller. ErrorCount is out, so
        /// the caller reads it only after the call.
        /// </summary>
        [return: OleVariant()]
        Object AS_ApplyUpdates([In] String ProviderName, [OleVariant()] Object Delta, Int32 MaxErrors, out Int32 ErrorCount, [OleVariant()] ref Object OwnerData);
        TVarArrayData AS_GetRecords([In] String ProviderName, Int32 Count, out Int32 RecsOut, Int32 Options, [In] String CommandText, [OleVariant()] ref Object Params, [OleVariant()] ref Object OwnerData);
        [return: OleVariant()]
        Object AS_DataRequest([In] String ProviderName, [OleVariant()] Object Data);
        [return: OleVariant()]
        Object AS_GetProviderNames();
        [return: OleVariant()]
        Object AS_GetParams([In] String ProviderName, [OleVariant()] ref Object OwnerData);
        [return: OleVariant()]
        Object AS_RowRequest([In] String ProviderName, [OleVariant()] Object Row, Int32 RequestType, [OleVariant()] ref Object OwnerData);
        void AS_Execute([In] String ProviderName, [In] String CommandText, [OleVariant()] ref Object Params, [OleVariant()] ref Object OwnerData);
    }

    [ComImport, Guid("1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAppServerDisp
    {
        /// <summary>
        /// Dispatch IDs run from 20000000 to 20000006 in declaration order. Late-bound callers find
        /// members by these numbers, so each must stay unique and unchanged.
        /// </summary>
        [return: OleVariant()]
        [DispId(20000000)]
        Object AS_ApplyUpdates([In] String ProviderName, [OleVariant()] Object Delta, Int32 MaxErrors, out Int32 ErrorCount, [OleVariant()] ref Object OwnerData);
        [DispId(20000001)]
        TVarArrayData AS_GetRecords([In] String ProviderName, Int32 Count, out Int32 RecsOut, Int32 Options, [In] String CommandText, [OleVariant()] ref Object Params, [OleVariant()] ref Object OwnerData);
        [return: OleVariant()]
        [DispId(20000002)]
        Object AS_DataRequest([In] String ProviderName, [OleVariant()] Object Data);
        [return: OleVariant()]
        [DispId(20000003)]
        Object AS_GetProviderNames();
        [return: OleVariant()]
        [DispId(20000004)]
        Object AS_GetParams([In] String ProviderName, [OleVariant()] ref Object OwnerData);
        [return: OleVariant()]
        [DispId(20000005)]
        Object AS_RowRequest([In] String ProviderName, [OleVariant()] Object Row, Int32 RequestType, [OleVariant()] ref Object OwnerData);
        [DispId(20000006)]
        void AS_Execute([In] String ProviderName, [In] String CommandText, [OleVariant()] ref Object Params, [OleVariant()] ref Object OwnerData);
    }
}
