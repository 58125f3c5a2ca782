using System;
using Elrevia.Vcl.Db;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
namespace Elrevia.Vcl.IBCustomDataSet
{
    /// <summary>
    /// Class containing Unit-level members from IBCustomDataSet
    /// </summary>
    public partial class Unit
    {
        /// <summary>
        /// Number of records buffered per fetch.
        /// </summary>
        public const UInt16 BufferCacheSize = 1000;  // How many records to buffer at a time
        /// <summary>
        /// Records cached per blocking fetch in unidirectional mode.
        /// </summary>
        public const byte UniCache = 2;             // How many Unidirection cached records per blocking fetch
        public static ProviderSupportResolver CreateProviderProc = null;
        internal static int FieldDataSize;

        /// <summary>
        /// Package Initialization method
        /// </summary>
        static Unit()
        {
            // The array is indexed by field type ordinal, so entry positions must match that
            // enumeration; a null entry means the type has no default field class here.
            DefaultFieldClasses = new TField.FieldInfo[] {
                null,
                TIBStringField.IBStringFieldInfo.Instance,
                TSmallintField.SmallintFieldInfo.Instance,
                TIntegerField.IntegerFieldInfo.Instance,
                TWordField.WordFieldInfo.Instance,
                TBooleanField.BooleanFieldInfo.Instance,
                TFloatField.FloatFieldInfo.Instance,
                TCurrencyField.CurrencyFieldInfo.Instance,
                TIBBCDField.IBBCDFieldInfo.Instance,
                TDateField.DateFieldInfo.Instance,
                TTimeField.TimeFieldInfo.Instance,
                TDateTimeField.DateTimeFieldInfo.Instance,
                TBytesField.BytesFieldInfo.Instance,
                TVarBytesField.VarBytesFieldInfo.Instance,
                TAutoIncField.AutoIncFieldInfo.Instance,
                TBlobField.BlobFieldInfo.Instance,
                TMemoField.MemoFieldInfo.Instance,
                TGraphicField.GraphicFieldInfo.Instance,
                TBlobField.BlobFieldInfo.Instance,
                TBlobField.BlobFieldInfo.Instance,
                TBlobField.BlobFieldInfo.Instance,
                TBlobField.BlobFieldInfo.Instance,
                null,
                TStringField.StringFieldInfo.Instance,
                null,
                TLargeintField.LargeintFieldInfo.Instance,
                TADTField.AdtFieldInfo.Instance,
                TArrayField.ArrayFieldInfo.Instance,
                TReferenceField.ReferenceFieldInfo.Instance,
                TDataSetField.DataSetFieldInfo.Instance,
                TBlobField.BlobFieldInfo.Instance,
                TMemoField.MemoFieldInfo.Instance,
                null,
                null,
                null,
                TGuidField.GuidFieldInfo.Instance,
                TSQLTimeStampField.SqlTimeStampFieldInfo.Instance,
                TFMTBCDField.FmtBcdFieldInfo.Instance
            };
            CreateProviderProc = null;
            // Forcing each dependency's static constructor first guarantees their unit-level state
            // exists before this unit uses it; the order follows the unit's dependency list.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Variants.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBExternals.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IB.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBHeader.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBDatabase.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBSQL.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBBlob.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FMTBcd.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DBCommon.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DBConsts.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Contnrs.Unit).TypeHandle);
            // Registers Finalization to run at shutdown through the runtime's exit-procedure list.
            Elrevia.Delphi.System.Unit.AddExitProc(new Elrevia.Delphi.System._FinalizeHandler(Finalization));
            // Runs after the dependencies above so TFieldData's layout types are loaded before it
            // is measured.
            InitFieldDataSize();
        }

        public static void Finalization()
        {
            try
            {
            }
            finally
            {
            }
        }

        public static void InitFieldDataSize()
        {
            // Caches the unmanaged size of TFieldData once, so record buffer arithmetic does not
            // call SizeOf repeatedly.
            FieldDataSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TFieldData));
        }
    } // Unit
} // IBCustomDataSet
