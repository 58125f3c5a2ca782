/*
 * Holds DefaultFieldClasses, the field class for each field type ordinal, and the class references
 * of TIBStringField and TIBBCDField. Each reference keeps one Instance, built by its static
 * constructor, which then runs the field's own class constructor; CreateField makes a new field
 * owned by the given component.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.IBCustomDataSet
{
    public partial class Unit
    {
        /// <summary>The field class of each field type (by its ordinal) that the Interbase data sets create.</summary>
        public static TField.FieldClass[] DefaultFieldClasses;
    }

    public partial class TIBStringField
    {
        /// <summary>Class reference of TIBStringField.</summary>
        public class IBStringFieldInfo : TStringField.StringFieldFactory
        {
            public static IBStringFieldInfo Instance;
            /// <summary>
            /// The instance type is TIBStringField; FClassParent is taken from
            /// TStringField.StringFieldFactory.nn.
            /// </summary>
            public IBStringFieldInfo() { FInstanceTypeHandle = typeof(TIBStringField).TypeHandle; FClassParent = TStringField.StringFieldFactory.nn; }
            /// <summary>
            /// Instance is set before TIBStringField's class constructor runs.
            /// </summary>
            static IBStringFieldInfo() { Instance = new IBStringFieldInfo(); RuntimeHelpers.RunClassConstructor(typeof(TIBStringField).TypeHandle); }
            /// <summary>
            /// Each call makes a new TIBStringField owned by AOwner.
            /// </summary>
            public override object CreateField(Component AOwner) => new TIBStringField(AOwner);
        }
    }

    public partial class TIBBCDField
    {
        /// <summary>Class reference of TIBBCDField.</summary>
        public class IBBCDFieldInfo : TBCDField.BcdFieldFactory
        {
            public static IBBCDFieldInfo Instance;
            public IBBCDFieldInfo() { FInstanceTypeHandle = typeof(TIBBCDField).TypeHandle; }
            /// <summary>
            /// Instance is set before TIBBCDField's class constructor runs.
            /// </summary>
            static IBBCDFieldInfo() { Instance = new IBBCDFieldInfo(); RuntimeHelpers.RunClassConstructor(typeof(TIBBCDField).TypeHandle); }
            public override object CreateField(Component AOwner) => new TIBBCDField(AOwner);
        }
    }
}
