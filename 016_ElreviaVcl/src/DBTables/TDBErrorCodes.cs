/*
 * Pairs an engine error code with a native error number so that the pair can travel as the object
 * attached to a message string. EDBEngineError.AddErrorMessage fills both fields and adds the
 * record to a message list. Apart from the two fields, its members forward class and object
 * queries to TObjectHelper, and the static constructor forces Unit's class constructor to run
 * first.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
    internal partial class TDBErrorCodes
    {
        /// <summary>
        /// This is the engine error code passed to AddErrorMessage. When it is zero and the text is
        /// empty or already listed, that method does not add the record.
        /// </summary>
        public ushort FErrorCode;

        /// <summary>
        /// The native error number is carried next to the code and is not interpreted here.
        /// </summary>
        public int FNativeErr;

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasTypeAttribute(typeof(TClass))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(DBErrorCodesRef Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(DBErrorCodesRef Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: TAliasTypeAttribute(typeof(TClass))]
        public static ClassReference ClassParent(DBErrorCodesRef Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(DBErrorCodesRef Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(DBErrorCodesRef Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(DBErrorCodesRef Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(DBErrorCodesRef Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        static TDBErrorCodes()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
        }
    }
}
