/*
 * Holds a ushort timer identifier and passes object-level operations on to TObjectHelper. TimerID
 * reads and writes TimerIdStore directly and is hidden from property browsers. Instance methods
 * pass this to the helper, and static methods pass the ObjectHandle they receive.
 */
namespace Elrevia.Vcl.DBTables
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi.System;

    internal partial class TTimerWrapper
    {

        internal ushort TimerIdStore;
        [Browsable(false)]
        public ushort TimerID { get { return TimerIdStore; } set { TimerIdStore = value; } }

        /// <summary>
        /// Delegates release to TObjectHelper.Free with this instance.
        /// </summary>
        public void Free() { TObjectHelper.Free(this); }
        [return: TAliasType(typeof(TClass))]
        public ClassReference ClassType() { return TObjectHelper.ClassType(this); }
        /// <summary>
        /// The static forms take the target explicitly as Self instead of using this.
        /// </summary>
        public static string ClassName(ObjectHandle Self) { return TObjectHelper.ClassName(Self); }
        public static bool ClassNameIs(ObjectHandle Self, [In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
        [return: TAliasType(typeof(TClass))]
        public static ClassReference ClassParent(ObjectHandle Self) { return TObjectHelper.ClassParent(Self); }
        public static System.Type ClassInfo(ObjectHandle Self) { return TObjectHelper.ClassInfo(Self); }
        public static bool InheritsFrom(ObjectHandle Self, ClassReference AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
        public static MemberInfo MethodAddress(ObjectHandle Self, [In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }
        public static string MethodName(ObjectHandle Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
        /// <summary>
        /// Looks up a field by name through TObjectHelper on this instance.
        /// </summary>
        public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
        /// <summary>
        /// Message is passed by reference, so the helper can replace the caller's object.
        /// </summary>
        public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }

        /// <summary>
        /// Runs Unit's class constructor before this class's statics are first used.
        /// </summary>
        static TTimerWrapper() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }

}
