/*
 * Abstract base for batch handlers that stores a file name and two TIBXSQLDA references, one for
 * columns and one for parameters, behind plain get/set properties. Subclasses supply ReadyFile,
 * and the input and output subclasses add ReadParameters and WriteColumns. The other members
 * forward to TObjectHelper, with this instance or with a class reference passed as Self.
 */
namespace Elrevia.Vcl.IBSQL
{
    using Elrevia.Delphi.System;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public abstract partial class TIBBatch
    {
        /// <summary>
        /// The Filename setter stores any value as given, null or empty included.
        /// </summary>
        protected internal string FFilename;
        /// <summary>
        /// Nothing here creates it, so it is null until a caller or subclass assigns it.
        /// </summary>
        protected internal TIBXSQLDA FColumns;
        protected internal TIBXSQLDA FParams;
        /// <summary>
        /// Browsable(false) keeps the property out of design-time property lists.
        /// </summary>
        [Browsable(false)]
        public TIBXSQLDA Columns
        {
            get => 
                this.FColumns;
            set => 
                this.FColumns = value;
        }

        [Browsable(false)]
        public string Filename
        {
            get => 
                this.FFilename;
            set => 
                this.FFilename = value;
        }

        [Browsable(false)]
        public TIBXSQLDA Params
        {
            get => 
                this.FParams;
            set => 
                this.FParams = value;
        }

        /// <summary>
        /// Subclasses must implement this; no member of this class calls it.
        /// </summary>
        public abstract void ReadyFile();
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public Elrevia.Delphi.System.ClassReference ClassType() => 
            TObjectHelper.ClassType(this);

        /// <summary>
        /// Each static helper takes the class as an explicit Self and forwards it, with any name or
        /// member argument, to the TObjectHelper method of the same name.
        /// </summary>
        public static string ClassName(ClassReference Self) => 
            TObjectHelper.ClassName((Elrevia.Delphi.System.ClassReference) Self);

        public static bool ClassNameIs(ClassReference Self, [In] string Name) => 
            TObjectHelper.ClassNameIs((Elrevia.Delphi.System.ClassReference) Self, Name);

        [return: TAliasType(typeof(TClass))]
        public static Elrevia.Delphi.System.ClassReference ClassParent(ClassReference Self) => 
            TObjectHelper.ClassParent((Elrevia.Delphi.System.ClassReference) Self);

        public static Type ClassInfo(ClassReference Self) => 
            TObjectHelper.ClassInfo((Elrevia.Delphi.System.ClassReference) Self);

        public static bool InheritsFrom(ClassReference Self, Elrevia.Delphi.System.ClassReference AClass) => 
            TObjectHelper.InheritsFrom((Elrevia.Delphi.System.ClassReference) Self, AClass);

        /// <summary>
        /// Returns a reflection MemberInfo rather than a raw address; MethodName accepts such a
        /// MemberInfo.
        /// </summary>
        public static MemberInfo MethodAddress(ClassReference Self, [In] string AName) => 
            TObjectHelper.MethodAddress((Elrevia.Delphi.System.ClassReference) Self, AName);

        public static string MethodName(ClassReference Self, MemberInfo ACode) => 
            TObjectHelper.MethodName((Elrevia.Delphi.System.ClassReference) Self, ACode);

        public object FieldAddress([In] string AName) => 
            TObjectHelper.FieldAddress(this, AName);

        /// <summary>
        /// Message is passed by ref, so any change the helper makes to it is visible to the caller.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        static TIBBatch()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
