/*
 * Declares the enums and the COM interface used to drive a native dataset engine through its
 * vtable. IDSBase derives from IUnknown, and each method is marked PreserveSig. A ushort status
 * code is therefore returned directly instead of turning into an exception, and every call site
 * must check it. Most buffers, packets and names cross the boundary as raw IntPtr values.
 * Calculation and reconcile callbacks are passed as managed delegates marshaled to function
 * pointers. DSProp ordinals select the property read or written by GetProp and SetProp.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Classes;

using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.DSIntf
{
  public enum GROUPSTATE : uint
  {
    grSTATEMIDDLE = 0,
    /// <summary>
    /// The values act as bits: grSTATEFIRSTLAST is 3, which is grSTATEFIRST | grSTATELAST.
    /// </summary>
    grSTATEFIRST = 1,
    grSTATELAST = 2,
    grSTATEFIRSTLAST = 3
  }

  public enum DBSearchCond : uint
  {
    keySEARCHEQ = 0,
    keySEARCHGT = 1,
    keySEARCHGEQ = 2
  }

  /// <summary>
  /// The HRESULT attribute marks the Int32 return as a status code, not as a count or a value.
  /// </summary>
  [return: HRESULT]
  internal delegate Int32 DSStatusCallback();

  public enum AGGSTATE : uint
  {
    aggSTATEUNDEF = 0,
    aggSTATEOK = 1,
    aggSTATEBLANK = 2,
    aggSTATEERROR = 3
  }

  public enum CURProp : uint
  {
    curpropCONSTRAINT_ERROR_MESSAGE = 0,
    curpropDSBASE = 1,
    curpropSETCRACK = 2,
    curpropGETORG_RECBUF = 3
  }

  /// <summary>
  /// These ordinals are the numbers passed to GetProp and SetProp, so changing one changes which
  /// engine property is addressed.
  /// </summary>
  public enum DSProp : uint
  {
    dspropLOGCHANGES = 0,
    dspropREADONLY = 1,
    dspropNOOFCHANGES = 2,
    dspropCONSTRAINTS_DISABLED = 3,
    dspropDSISPARTIAL = 4,
    dspropRECORDSINDS = 5,
    dspropAUTOINC_DISABLED = 6,
    dspropISDELTA = 7,
    dspropDONTINCLMETADATA = 8,
    dspropINCLBLOBSINDELTA = 9,
    dspropGETSAVEPOINT = 10,
    dspropCOMPRESSARRAYS = 11,
    dspropMD_SEMANTICS = 12,
    dspropFIELD_FULLNAME = 13,
    dspropFIELDID_FORNAME = 14,
    dspropFIELDID_FORPARENT = 15,
    dspropCHANGEINDEX_VIEW = 16,
    dspropGETUNIQUEINDEX = 17,
    dspropREMOTE_UPDATEMODE = 18,
    dspropXML_STREAMMODE = 19,
    dspropDISABLEDELETES = 20,
    dspropDISABLEINSERTS = 21,
    dspropDISABLEEDITS = 22,
    dspropDISABLESTRINGTRIM = 23,
    dspropDATAHASCHANGED = 24
  }

  /// <summary>
  /// For a ComImport interface the declaration order fixes the vtable slot of each method.
  /// Reordering, inserting or removing any member, the Reserved ones included, makes later calls
  /// land on the wrong native method.
  /// </summary>
  [ComImport]
  [Guid("9E8D2FA2-591C-11D0-BF52-0020AF32BD64")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDSBase
  {
  /// <summary>
  /// With PreserveSig the status code is returned as is, and a nonzero value does not raise an
  /// exception.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Create(UInt32 iFields, IntPtr pFldDes, string pszName);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort AddField(IntPtr pFldDes);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort AppendData(IntPtr Packet, LongBool bEof);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetOptParameter(UInt32 iNo, UInt32 iFldNo, ref IntPtr ppName,
                   ref UInt32 piType, ref UInt32 piLen, ref IntPtr ppValue);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort AddOptParameter(UInt32 iFldNo, IntPtr pszAttr, UInt32 iType,
                   UInt32 iLen, IntPtr pValue);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetProps(ref DSProps Prop);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetFieldDescs(IntPtr Fields);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetIndexDescs(IntPtr p1);
  /// <summary>
  /// On success the engine hands back a second dataset interface through the out parameter.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetDelta(out IDSBase DsDelta);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort StreamDS(out IntPtr Packet);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort AcceptChanges();
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort PutBlank(IntPtr pRecBuf, UInt32 iRecNo, UInt32 iFldNo, UInt32 iBlankValue);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort CreateIndex(ref DSIDXDesc IdxDesc);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort RemoveIndex(IntPtr pszName);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetErrorString(UInt16 iErrCode, IntPtr pString);
  /// <summary>
  /// Unlike its neighbours, this method returns an Int32 rather than a ushort status.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] Int32 FldCmp(UInt32 iFldType, IntPtr pFld1, IntPtr pFld2, UInt32 iUnits1,
                   UInt32 iUnits2);
  /// <summary>
  /// The value comes back by being written through piPropValue, so that pointer must point at
  /// writable memory of the right size for the property.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetProp(DSProp eProp, IntPtr piPropValue);
  /// <summary>
  /// The new value is passed by value as a UInt32, whatever the property's meaning.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort SetProp(DSProp eProp, UInt32 iPropValue);
  /// <summary>
  /// The delegate is marshaled to a native function pointer, so it must stay referenced for as long
  /// as the engine may call it.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort SetFieldCalculation(UInt32 iClientData, [MarshalAs(
                   UnmanagedType.FunctionPtr)] pfDSCalcField pfCalc);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Reconcile(IntPtr DeltaPacket, IntPtr ErrorPacket, UInt32 iClientData,
                   [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile pfReconcile);
  /// <summary>
  /// These placeholders only keep the vtable slots between Reconcile and Refresh in place.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Reserved1(IntPtr Input);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Reserved2(IntPtr Input);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Reserved3(IntPtr Input);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Refresh(IntPtr NewPacket, UInt32 iClientData,
                   [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile pfReconcile);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Reset();
  /// <summary>
  /// The save point is a signed Int32 tagged with the SAVEPOINT attribute.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort RollBack([SAVEPOINT] Int32 iSavePoint);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort GetEmbeddedDS(UInt32 iFieldID, out IDSBase DsDet);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort MakeEmbedded(IDSBase DsDet, UInt32 iFieldsLink, IntPtr piFieldsM,
                   IntPtr piFieldsD, string pMasterFieldName,
                   string pDetailFieldName);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort RefreshRecords(IntPtr NewDataPacket, UInt32 iRecNo, UInt32 iClientData,
                   [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile pfReconcile);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort ReleaseBlobs(UInt32 iBlobId);
  /// <summary>
  /// DataSet is passed by reference and receives the cloned interface.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Clone(UInt32 iPType, LongBool bRecurse, LongBool bCloneOptParams,
                   ref IDSBase DataSet);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort Reconcile_MD(IDSBase pDsRec, IntPtr pDeltaPacket,
                   IntPtr pErrorPacket, UInt32 iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile_MD pfReconcile_MD);
  [MethodImpl(MethodImplOptions.PreserveSig)] ushort DropOptParameter(UInt32 iFldNo, IntPtr pName);

  }
}
