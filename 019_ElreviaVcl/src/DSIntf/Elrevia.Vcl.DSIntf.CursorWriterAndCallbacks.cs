/*
 * Binds two native COM interfaces, a cursor over a dataset and a writer that puts fields into a
 * data packet. It also declares related enums and callback delegate types. Both interfaces derive
 * from IUnknown, so each call goes through a vtable slot fixed by member order. PreserveSig hands
 * back the native result unchanged instead of raising an exception. Callback delegates are
 * marshaled as function pointers, which lets native code call back into managed filters and
 * notifications.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Variants;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.DSIntf
{
    /// <summary>
    /// With IUnknown layout, members map to vtable slots in declaration order after the three
    /// IUnknown methods. Adding, removing or reordering a member here shifts every later slot and
    /// sends calls to the wrong native function.
    /// </summary>
    [ComImport, Guid("9E8D2FA4-591C-11D0-BF52-0020AF32BD64"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDSCursor
    {
        /// <summary>
        /// PreserveSig returns the native ushort as is, so a failure comes back only in this value
        /// and never as an exception. Callers must test the result of each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort InitCursor(IDSBase DataSet);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort CloneCursor(IDSCursor Cursor);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetCursorProps(ref DSProps p1);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetIndexDescs(LongBool bCurrentOnly, ref DSIDXDesc IdxDesc);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetFieldDescs(IntPtr p1);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetCurrentRecord(IntPtr pRecBuf);
        /// <summary>
        /// piRecs is by ref, so the native side can write a count back into the caller's variable.
        /// pRecBuf is a raw pointer, so the marshaler copies nothing and checks no size; the memory
        /// behind it must be large enough and stay valid for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetRecordBlock(ref uint piRecs, IntPtr pRecBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetCurrentBookMark(IntPtr pBookMark);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetSequenceNumber(ref uint iSeq);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetRecordAttribute([DSAttr] ref byte Attr);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetRecordCount(ref int iRecs);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort MoveToBOF();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort MoveToEOF();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort MoveRelative(int i);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort MoveToSeqNo(uint i);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort MoveToBookMark(IntPtr pBookMark);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort MoveToKey(DBSearchCond SearchCond, uint iFields, uint iPartLen, IntPtr pRecBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort CompareBookMarks(IntPtr pBookMark1, IntPtr pBookMark2, ref int iCmp);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort ExtractKey(IntPtr pRecBuf, IntPtr pKeyBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetRecordForKey(uint iFields, uint iPartLen, IntPtr pKey, IntPtr pRecBuf);
        /// <summary>
        /// bBlank is passed by ref, so its value after the call comes from the native side,
        /// separately from the bytes at pFldBuf.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetField(IntPtr pRecBuf, uint iFieldNo, IntPtr pFldBuf, ref int bBlank);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort PutField(IntPtr pRecBuf, uint iFieldNo, IntPtr pFldBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetBlobLen(IntPtr pRecBuf, uint iFieldNo, ref uint iLength);
        /// <summary>
        /// iLength is by ref, so the native side can change it during the call. Read it back
        /// afterwards rather than assuming the length that was passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetBlob(IntPtr pRecBuf, uint iFieldNo, uint iOffSet, IntPtr pBuf, ref uint iLength);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort PutBlob(IntPtr pRecBuf, uint iFieldNo, uint iOffSet, IntPtr pBuf, uint iLength);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort InitRecord(IntPtr pRecBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort DeleteRecord();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort ModifyRecord(IntPtr pRecBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort InsertRecord(IntPtr pRecBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort UndoLastChange(LongBool bFollowChange);
        /// <summary>
        /// The handle written back through hFilter has the IntPtr type that DropFilter takes, so
        /// keep it in order to remove the filter later.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort AddFilter(IntPtr pcanExpr, uint iLen, ref IntPtr hFilter);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort DropFilter(IntPtr hFilter);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort SetRange(uint iFields, IntPtr pKey1, LongBool bKey1Incl, IntPtr pKey2, LongBool bKey2Incl);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort DropRange();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort SortOnFields(uint iFields, IntPtr piFields, IntPtr pDescending, IntPtr pCaseInsensitive);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort UseIndexOrder(IntPtr pszName);
        /// <summary>
        /// The delegate is marshaled as a bare function pointer that does not keep it alive. Hold a
        /// managed reference to it for as long as the native side may call it, or the garbage
        /// collector can reclaim it and the callback will fault.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort SetNotifyCallBack(uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfCHANGECallBack pfCallBack);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort AddFilterCallBack(uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSFilter pfFilter, ref IntPtr hFilter);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort VerifyField(uint iFieldNo, IntPtr pFldBuf);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetProp(CURProp eProp, IntPtr piPropValue);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort RevertRecord();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort LocateWithFilter(IntPtr pCanExpr, uint iLen);
        /// <summary>
        /// hAgg is by ref so the native side can return an aggregate handle. It is the same int
        /// that DropAggregate, GetAggregateValue and GetAggregateDesc take.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort AddAggregate(uint iFlds, uint iCanLen, IntPtr pCanExpr, [hDSAggregate] ref int hAgg);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort DropAggregate([hDSAggregate] int hAgg);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetAggregateValue([hDSAggregate] int hAgg, IntPtr pValue, ref LongBool bBlank);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetAggregateDesc([hDSAggregate] int hAgg, ref DSFLDDesc Desc);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort MoveToNextSubGroup(uint iFields);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetSubGroupState(uint iFields, ref GROUPSTATE iSubGroupState);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort LinkCursors(uint iFieldsM, IntPtr piFieldsM, IntPtr piFieldsD, IDSCursor hCurDet);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort ResyncWithMaster();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort SetProp(CURProp eProp, uint iPropValue);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetRecordNumber(ref uint iRecNo);
        /// <summary>
        /// Packet comes back as an out IntPtr, the same raw type that RefreshRecord accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetRowRequestPacket(LongBool bKeysOnly, LongBool bFetchAllBlobs, LongBool bFetchAllDetails, LongBool bInclMetaData, out IntPtr Packet);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort RefreshRecord(IntPtr Packet);
    }

    /// <summary>
    /// The same vtable rule applies as for the cursor: member order is the binding, so new members
    /// may go only at the end.
    /// </summary>
    [ComImport, Guid("9E8D2FA6-591C-11D0-BF52-0020AF32BD64"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDSWriter
    {
        /// <summary>
        /// There are two ways to start a packet. Init_Sequential takes only the version and column
        /// count, while Init also receives a field description by ref. AddColumnDesc takes the same
        /// descriptor type one column at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort Init_Sequential(uint Version, ushort Columns);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort Init(uint Version, ushort Columns, ref TDSDataPacketFldDesc FieldDesc);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort AddAttribute(TPcktAttrArea AttrArea, IntPtr Attr, uint AttrType, uint Len, IntPtr Value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetDataPacket(ref IntPtr SA);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetSize(ref uint DataPacketSize);
        /// <summary>
        /// Len and Src describe the value as a raw length and pointer, so the marshaler does not
        /// check them against each other. FldStatus picks one of the TPcktFldStatus states.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort PutField(TPcktFldStatus FldStatus, uint Len, IntPtr Src);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort AddColumnDesc(ref TDSDataPacketFldDesc FldDes);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort Reset();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetColumnCount(ref uint Count);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetColumnDescs(IntPtr FieldDes);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort GetErrorString(ushort iErrCode, IntPtr pString);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort EndOfNestedRows();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        ushort SetXMLMode(int iMode);
        /// <summary>
        /// This is the only member here that returns uint instead of a ushort result, so its value
        /// is not read the same way as the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint GetXMLMode();
    }

    /// <summary>
    /// Delegate shape for fetching a class factory by class GUID and interface GUID, both passed by
    /// value.
    /// </summary>
    public delegate Elrevia.Vcl.ActiveX.IClassFactory TDllGetClassObject(Guid CLSID, Guid IID);

    /// <summary>
    /// The values are implicit: fldAttrArea is 0 and pcktAttrArea is 1. AddAttribute passes them
    /// across as uint, so reordering the members changes what native code receives.
    /// </summary>
    public enum TPcktAttrArea : uint
    {
        fldAttrArea,
        pcktAttrArea
    }

    /// <summary>
    /// The implicit values 0, 1 and 2 follow declared order and reach PutField as uint, so this
    /// order must be kept.
    /// </summary>
    public enum TPcktFldStatus : uint
    {
        fldIsChanged,
        fldIsNull,
        fldIsUnChanged
    }

    /// <summary>
    /// Shape of the callback given to SetNotifyCallBack. It returns nothing, so the native side
    /// gets no result from it.
    /// </summary>
    public delegate void pfCHANGECallBack(int iClientData);

    public delegate ushort pfDSCalcField(int iClientData, IntPtr pRecBuf);

    /// <summary>
    /// Filter callback passed to AddFilterCallBack; its LongBool result is handed back to native
    /// code on each call.
    /// </summary>
    public delegate LongBool pfDSFilter(int iClientData, IntPtr pRecBuf);

    /// <summary>
    /// The reconcile callback receives the action, error code, message and context, plus raw
    /// pointers to the updated, original and conflicting record buffers. It answers with an int.
    /// </summary>
    public delegate int pfDSReconcile(int iClientData, int iRslt, [DSAttr] byte iAction, int iResponse, int iErrCode, string pErrMessage, string pErrContext, IntPtr pRecUpd, IntPtr pRecOrg, IntPtr pRecConflict);

    /// <summary>
    /// Same as pfDSReconcile, with two more parameters: iLevels and the raw pointer piFieldIDs. Its
    /// response parameter is named iErrResponse.
    /// </summary>
    public delegate int pfDSReconcile_MD(int iClientData, int iRslt, [DSAttr] byte iAction, int iErrResponse, int iErrCode, string pErrMessage, string pErrContext, IntPtr pRecUpd, IntPtr pRecOrg, IntPtr pRecConflict, int iLevels, IntPtr piFieldIDs);

    /// <summary>
    /// Comparison callback that takes two values as raw pointers and returns an int result.
    /// </summary>
    public delegate int pfFLDComp(int iClientData, IntPtr pVal1, IntPtr pVal2);
}
