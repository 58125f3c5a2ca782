/*
 * Support types for the reconcile-error form. A one-member enum gives the default dismiss choice,
 * and a flags enum holds a set of field types as bits of a 64-bit value. A metaclass's shared
 * Instance builds TReconcileErrorForm either from a dataset, update kind and error, or from an
 * owner. The metaclass records the form's type handle and parent value and runs the form's static
 * constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.DBClient;

namespace Elrevia.Vcl.recerror
{
    
    /// <summary>
    /// Backed by a byte; its only named value, None, is 0, which is also the default for DefDismiss
    /// in the metaclass Create below.
    /// </summary>
    public enum DismissDefault : byte
    {
        None = 0
    }

    /// <summary>
    /// Each member is one bit: 1 shifted left by its place in the list, counting from 0. A set is
    /// therefore the bitwise OR of its members, so ftString | ftInteger is 2 + 8 = 10, and the
    /// empty set is 0.
    /// </summary>
    [FlagsAttribute()]
    [TSetElementTypeAttribute(typeof(Elrevia.Vcl.Db.TFieldType))]
    [SerializableAttribute()]
    internal enum FieldTypeSet : ulong
    {
        ftUnknown = 1UL, /* TFieldType.ftUnknown */
        ftString = 2UL, /* TFieldType.ftString */
        ftSmallint = 4UL, /* TFieldType.ftSmallint */
        ftInteger = 8UL, /* TFieldType.ftInteger */
        ftWord = 16UL, /* TFieldType.ftWord */
        ftBoolean = 32UL, /* TFieldType.ftBoolean */
        ftFloat = 64UL, /* TFieldType.ftFloat */
        ftCurrency = 128UL, /* TFieldType.ftCurrency */
        ftBCD = 256UL, /* TFieldType.ftBCD */
        ftDate = 512UL, /* TFieldType.ftDate */
        ftTime = 1024UL, /* TFieldType.ftTime */
        ftDateTime = 2048UL, /* TFieldType.ftDateTime */
        ftBytes = 4096UL, /* TFieldType.ftBytes */
        ftVarBytes = 8192UL, /* TFieldType.ftVarBytes */
        ftAutoInc = 16384UL, /* TFieldType.ftAutoInc */
        ftBlob = 32768UL, /* TFieldType.ftBlob */
        ftMemo = 65536UL, /* TFieldType.ftMemo */
        ftGraphic = 131072UL, /* TFieldType.ftGraphic */
        ftFmtMemo = 262144UL, /* TFieldType.ftFmtMemo */
        ftParadoxOle = 524288UL, /* TFieldType.ftParadoxOle */
        ftDBaseOle = 1048576UL, /* TFieldType.ftDBaseOle */
        ftTypedBinary = 2097152UL, /* TFieldType.ftTypedBinary */
        ftCursor = 4194304UL, /* TFieldType.ftCursor */
        ftFixedChar = 8388608UL, /* TFieldType.ftFixedChar */
        ftWideString = 16777216UL, /* TFieldType.ftWideString */
        ftLargeint = 33554432UL, /* TFieldType.ftLargeint */
        ftADT = 67108864UL, /* TFieldType.ftADT */
        ftArray = 134217728UL, /* TFieldType.ftArray */
        ftReference = 268435456UL, /* TFieldType.ftReference */
        ftDataSet = 536870912UL, /* TFieldType.ftDataSet */
        ftOraBlob = 1073741824UL, /* TFieldType.ftOraBlob */
        ftOraClob = 2147483648UL, /* TFieldType.ftOraClob */
        /// <summary>
        /// ftVariant is bit 32, 4294967296, the first member beyond the 32-bit range, so the enum
        /// needs its 64-bit ulong base.
        /// </summary>
        ftVariant = 4294967296UL, /* TFieldType.ftVariant */
        ftInterface = 8589934592UL, /* TFieldType.ftInterface */
        ftIDispatch = 17179869184UL, /* TFieldType.ftIDispatch */
        ftGuid = 34359738368UL, /* TFieldType.ftGuid */
        ftTimeStamp = 68719476736UL, /* TFieldType.ftTimeStamp */
        /// <summary>
        /// ftFMTBcd is bit 37 and the last member; 38 bits in use leaves the upper 26 bits of the
        /// ulong free.
        /// </summary>
        ftFMTBcd = 137438953472UL /* TFieldType.ftFMTBcd */
    }

    public partial class TReconcileErrorForm : TForm
    {
      // { TReconcileErrorForm }
      
      #pragma warning disable 1591
      
      [CLSCompliantAttribute(false)]
      [ComVisibleAttribute(false)]
      public class MetaTReconcileErrorForm : TForm.__n5b1e0a34e8ae09a62a0eb5a3
      {
        public static MetaTReconcileErrorForm Instance = new MetaTReconcileErrorForm();
        
        /// <summary>
        /// Declared virtual rather than override. DataSet, UpdateKind and Error go to the form's
        /// four-argument constructor along with DefDismiss, which callers may omit to get None.
        /// </summary>
        public virtual System.Object /* TObject */ Create(Elrevia.Vcl.Db.TDataSet DataSet, Elrevia.Vcl.Db.TUpdateKind UpdateKind, Elrevia.Vcl.DBClient.EReconcileError Error, [In] [DefaultParameterValue(Elrevia.Vcl.recerror.DismissDefault.None)] Elrevia.Vcl.recerror.DismissDefault DefDismiss)
        {
          return new TReconcileErrorForm(DataSet, UpdateKind, Error, DefDismiss);
        }
        
        public override System.Object /* TObject */ __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner)
        {
          return new TReconcileErrorForm(AOwner);
        }
        
        /// <summary>
        /// Dummy defaults to 0 and BorderStyle to its enum's at member; both pass through
        /// unchanged.
        /// </summary>
        public override System.Object /* TObject */ __n031d950c2947446590b0e203(System.ComponentModel.Component /* TComponent */ AOwner, [DefaultParameterValue(0)] System.Int32 Dummy, [In] [DefaultParameterValue(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d.at)] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d BorderStyle)
        {
          return new TReconcileErrorForm(AOwner, Dummy, BorderStyle);
        }
        
        public MetaTReconcileErrorForm() {
          FInstanceTypeHandle = typeof(TReconcileErrorForm).TypeHandle;
          FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
        }
        
        /// <summary>
        /// Runs after Instance above is created, forcing TReconcileErrorForm's static constructor
        /// before any form is built through this metaclass.
        /// </summary>
        static MetaTReconcileErrorForm() {
          RuntimeHelpers.RunClassConstructor(typeof(TReconcileErrorForm).TypeHandle);
        }
      }
    }
}
