/*
 * Sets up static data for the custom IB dataset unit when its class is first touched. The static
 * constructor fills DefaultFieldClasses, sets CreateProviderProc to null and forces the dependency
 * units' class constructors. It then registers Finalization as an exit handler and, as its last
 * step, computes FieldDataSize. Code that reads FieldDataSize depends on that constructor having
 * run, since the field keeps its default of zero until then.
 */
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
        public const UInt16 BufferCacheSize = 1000;  // How many records to buffer at a time
        public const byte UniCache = 2;             // How many Unidirection cached records per blocking fetch
        /// <summary>
        /// Hook for creating a provider resolver. It stays null until something assigns it.
        /// </summary>
        public static ProviderSupportResolver CreateProviderProc = null;
        /// <summary>
        /// Unmanaged byte size of TFieldData. It is written only by InitFieldDataSize.
        /// </summary>
        internal static int FieldDataSize;

        /// <summary>
        /// Package Initialization method
        /// </summary>
        static Unit()
        {
            // Position in this array selects a field-class factory. A null means that position has
            // no default field class. The TBlobField factory fills several positions and the
            // TMemoField factory fills two.
            DefaultFieldClasses = new TField.FieldClass[] {
                null,
                TIBStringField.IBStringFieldInfo.Instance,
                TSmallintField.SmallintFieldFactory.oj,
                TIntegerField.IntegerFieldFactory.ok,
                TWordField.WordFieldFactory.ol,
                TBooleanField.BooleanFieldFactory.FInstance,
                TFloatField.FloatFieldFactory.FInstance,
                TCurrencyField.CurrencyFieldFactory.FInstance,
                TIBBCDField.IBBCDFieldInfo.Instance,
                TDateField.DateFieldFactory.FInstance,
                TTimeField.TimeFieldFactory.FInstance,
                TDateTimeField.DateTimeFieldFactory.FInstance,
                TBytesField.BytesFieldFactory.Instance,
                TVarBytesField.VarBytesFieldFactory.Instance,
                TAutoIncField.AutoIncFieldFactory.FInstance,
                TBlobField.BlobFieldFactory.oi,
                TMemoField.MemoFieldFactory.FInstance,
                TGraphicField.GraphicFieldFactory.FInstance,
                TBlobField.BlobFieldFactory.oi,
                TBlobField.BlobFieldFactory.oi,
                TBlobField.BlobFieldFactory.oi,
                TBlobField.BlobFieldFactory.oi,
                null,
                TStringField.StringFieldFactory.nn,
                null,
                TLargeintField.LargeintFieldFactory.Instance,
                TADTField.ADTFieldFactory.Instance,
                TArrayField.ArrayFieldFactory.Instance,
                TReferenceField.ReferenceFieldFactory.Instance,
                TDataSetField.DataSetFieldMetaclass.nt,
                TBlobField.BlobFieldFactory.oi,
                TMemoField.MemoFieldFactory.FInstance,
                null,
                null,
                null,
                TGuidField.GuidFieldFactory.Instance,
                TSQLTimeStampField.SQLTimeStampFieldFactory.Instance,
                TFMTBCDField.FMTBCDFieldFactory.og
            };
            CreateProviderProc = null;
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
            // Adds Finalization to the exit procedures of the Delphi System unit, so it runs at
            // shutdown.
            Elrevia.Delphi.System.Unit.AddExitProc(new Elrevia.Delphi.System._FinalizeHandler(Finalization));
            // Runs last, after all the dependency units have been initialized.
            InitFieldDataSize();
        }

        /// <summary>
        /// Exit handler registered by the static constructor. Both its try and finally blocks are
        /// empty, so it performs no actions.
        /// </summary>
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
            // Marshal.SizeOf returns the marshaled (unmanaged) layout size, which is the size that
            // matters when records are copied as raw memory.
            FieldDataSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TFieldData));
        }
    } // Unit
} // IBCustomDataSet
