/*
 * Declares the option, state and action enums, the internal holder structs and the event delegate
 * types for the client dataset layer. Each option set comes as two enums, linked by
 * TSetElementType. One is a [Flags] enum in which each member's bit is 1 shifted left by its
 * ordinal. The other is a plain enum that holds those ordinals. For example, doDisableEdits is
 * ordinal 2 in TDataSetOption and bit 4 in TDataSetOptions.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Classes;

using Elrevia.Vcl.Db;

using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Variants;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBClient
{
  public enum TConstraintType : byte
  {
    ctField = 0,
    ctRecord = 1,
    ctDefault = 2
  }


  /// <summary>
  /// Members combine bitwise, so doDisableInserts with doDisableEdits is 1 | 4 = 5.
  /// </summary>
  [Serializable]
  [TSetElementType(typeof(TDataSetOption))]
  [Flags]
  public enum TDataSetOptions : byte
  {
    doDisableInserts = 1,
    doDisableDeletes = 2,
    doDisableEdits = 4,
    doNoResetCall = 8
  }

  public enum TDataSetOption : byte
  {
    doDisableInserts = 0,
    doDisableDeletes = 1,
    doDisableEdits = 2,
    doNoResetCall = 3
  }

  /// <summary>
  /// Each bit is 1 shifted by the matching TFetchOption ordinal, so foDetails is ordinal 2 and bit
  /// 4.
  /// </summary>
  [Serializable]
  [Flags]
  [TSetElementType(typeof(TFetchOption))]
  public enum TFetchOptions : byte
  {
    foRecord = 1,
    foBlobs = 2,
    foDetails = 4
  }

  public enum TFetchOption : byte
  {
    foRecord = 0,
    foBlobs = 1,
    foDetails = 2
  }

  public enum TDataPacketFormat : byte
  {
    dfBinary = 0,
    dfXML = 1,
    dfXMLUTF8 = 2
  }
  public enum TKeyIndex : byte
  {
    kiLookup = 0,
    kiRangeStart = 1,
    kiRangeEnd = 2,
    kiCurRangeStart = 3,
    kiCurRangeEnd = 4,
    kiSave = 5
  }

  /// <summary>
  /// The bits run 1, 2, 4, 8 and 16, so a set of ptInput and ptOutput is stored as 6.
  /// </summary>
  [Serializable]
  [Flags]
  [TSetElementType(typeof(TParamType))]
  public enum ParamFlags : byte
  {
    ptUnknown = 1,
    ptInput = 2,
    ptOutput = 4,
    ptInputOutput = 8,
    ptResult = 16
  }

  [StructLayout(LayoutKind.Auto)]
  internal struct FieldListHolder
  {
    public TObjectList FieldList;
  }

  [StructLayout(LayoutKind.Auto)]
  internal struct FieldStateRecord
  {
    public TField Field;
    public TDataSetState State;
  }

  [StructLayout(LayoutKind.Auto)]
  internal struct FilerHolder
  {
    public TFiler Filer;
  }

  public enum TReconcileAction : byte
  {
    raSkip = 0,
    raAbort = 1,
    raMerge = 2,
    raCorrect = 3,
    raCancel = 4,
    raRefresh = 5
  }


  public delegate void TAggUpdateEvent(TAggregate Agg);

  /// <summary>
  /// Action is passed by reference, so the handler's choice of TReconcileAction is what the caller
  /// sees after the call.
  /// </summary>
  public delegate void TReconcileErrorEvent(TCustomClientDataSet DataSet,
                                                  EReconcileError E,
                                                  TUpdateKind UpdateKind,
                                    ref TReconcileAction Action);

  /// <summary>
  /// OwnerData is passed by reference, so a handler can replace the value the caller holds.
  /// </summary>
  public delegate void TRemoteEvent(object Sender, [OleVariant] ref object OwnerData);

  public delegate void TGetUsernameEvent(object Sender, ref string Username);

}
