/*
 * Holds the provider layer's shared type declarations: four internal structs that group state
 * passed around together, public event delegate types, and option and response enums. Each Flags
 * enum mirrors an element enum, with every flag equal to 1 shifted left by the element's ordinal.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Variants;
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Provider
{
    /// <summary>
    /// LayoutKind.Auto lets the runtime order fields as it likes, so these structs cannot be
    /// marshaled to native code and are for managed use by field name only.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct FieldPutState
    {
        public TObjectList FieldList;
        public TObjectList CaseList;
        public TObjectList DescList;
        public TDataSet DataSet;
        public TPutFieldInfo[] Info;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct GeneratedUpdateInfo
    {
        public TUpdateTree Tree;
        public Elrevia.Vcl.Db.TUpdateMode GenUpdateMode;
        public String Alias;
        public Elrevia.Vcl.Db.TParams Params;
        public Elrevia.Vcl.Classes.TStrings SQL;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct UpdateTreeParams
    {
        public TUpdateTree Tree;
        public Elrevia.Vcl.Db.TParams Params;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct UpdateStatementInfo
    {
        public TUpdateTree Tree;
        public Elrevia.Vcl.Classes.TStrings SQL;
        public Elrevia.Vcl.Db.TParams Params;
        public String Alias;
    }

    public delegate void TAfterUpdateRecordEvent(Object Sender, TDataSet SourceDS, TCustomClientDataSet DeltaDS, TUpdateKind UpdateKind);

    /// <summary>
    /// Applied is by ref, so a value the handler assigns is what the code raising the event reads
    /// after the call.
    /// </summary>
    public delegate void TBeforeUpdateRecordEvent(Object Sender, TDataSet SourceDS, TCustomClientDataSet DeltaDS, TUpdateKind UpdateKind, ref Boolean Applied);

    [return: OleVariant]
    public delegate Object TDataRequestEvent(Object Sender, [OleVariant] Object Input);

    /// <summary>
    /// Properties is out, so a C# handler must assign it on every path before returning.
    /// </summary>
    public delegate void TGetDSProps(Object Sender, TDataSet DataSet, [OleVariant] out Object Properties);

    public delegate void TGetParamsEvent(TDataSet DataSet, TList Params);

    public enum TGetRecordOption : byte
    {
        grMetaData,
        grReset,
        grXML,
        grXMLUTF8
    }

    /// <summary>
    /// Each flag is 1 shifted left by the ordinal of the same-named TGetRecordOption. For example,
    /// grXML has ordinal 2, giving 4, and the set of grMetaData and grXML is 1 | 4 = 5.
    /// </summary>
    [Flags]
    [Serializable]
    [TSetElementType(typeof(TGetRecordOption))]
    public enum TGetRecordOptions : byte
    {
        grMetaData = 1,
        grReset = 2,
        grXML = 4,
        grXMLUTF8 = 8
    }

    public delegate void TGetTableNameEvent(Object Sender, TDataSet DataSet, ref String TableName);

    public delegate void TProviderDataEvent(Object Sender, TCustomClientDataSet DataSet);

    public enum TProviderOption : byte
    {
        poFetchBlobsOnDemand,
        poFetchDetailsOnDemand,
        poIncFieldProps,
        poCascadeDeletes,
        poCascadeUpdates,
        poReadOnly,
        poAllowMultiRecordUpdates,
        poDisableInserts,
        poDisableEdits,
        poDisableDeletes,
        poNoReset,
        poAutoRefresh,
        poPropogateChanges,
        poAllowCommandText,
        poRetainServerOrder,
        poUseQuoteChar
    }

    /// <summary>
    /// Sixteen options with ordinals 0 to 15 map to the values 1 through 32768. poUseQuoteChar, at
    /// 1 &lt;&lt; 15, fills the last bit of the ushort, so one more option would not fit without
    /// widening the type.
    /// </summary>
    [Flags]
    [Serializable]
    [TSetElementType(typeof(TProviderOption))]
    public enum TProviderOptions : ushort
    {
        poFetchBlobsOnDemand = 1,
        poFetchDetailsOnDemand = 2,
        poIncFieldProps = 4,
        poCascadeDeletes = 8,
        poCascadeUpdates = 16,
        poReadOnly = 32,
        poAllowMultiRecordUpdates = 64,
        poDisableInserts = 128,
        poDisableEdits = 256,
        poDisableDeletes = 512,
        poNoReset = 1024,
        poAutoRefresh = 2048,
        poPropogateChanges = 4096,
        poAllowCommandText = 8192,
        poRetainServerOrder = 16384,
        poUseQuoteChar = 32768
    }

    /// <summary>
    /// Response is by ref, so the handler's choice from TResolverResponse is what the raiser reads
    /// back.
    /// </summary>
    public delegate void TResolverErrorEvent(Object Sender, TCustomClientDataSet DataSet, EUpdateError E, TUpdateKind UpdateKind, ref TResolverResponse Response);

    /// <summary>
    /// The implicit values 0 to 4 follow declaration order: rrSkip is 0 and rrIgnore is 4.
    /// </summary>
    public enum TResolverResponse : byte
    {
        rrSkip,
        rrAbort,
        rrMerge,
        rrApply,
        rrIgnore
    }
}
