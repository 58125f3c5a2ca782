using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
    internal partial class TDBErrorCodes
    {
        /// <summary>
        /// Holds the engine code paired with each message line in AddErrorMessage. The value 0 is
        /// never stored for an empty message.
        /// </summary>
        public ushort FErrorCode;

        /// <summary>
        /// The driver-native error number that goes with FErrorCode. It is stored as given, with no
        /// range check.
        /// </summary>
        public int FNativeErr;

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasTypeAttribute(typeof(TClass))]
        public ClassReference ClassType()
        {
            object Result = TObjectHelper.ClassType(this);
            return (ClassReference)Result;
        }

        public static string ClassName(DBErrorCodesRef Self)
        {
            string Result = TObjectHelper.ClassName(Self);
            return Result;
        }

        public static bool ClassNameIs(DBErrorCodesRef Self, [In] string Name)
        {
            bool Result = TObjectHelper.ClassNameIs(Self, Name);
            return Result;
        }

        [return: TAliasTypeAttribute(typeof(TClass))]
        public static ClassReference ClassParent(DBErrorCodesRef Self)
        {
            object Result = TObjectHelper.ClassParent(Self);
            return (ClassReference)Result;
        }

        public static System.Type ClassInfo(DBErrorCodesRef Self)
        {
            System.Type Result = TObjectHelper.ClassInfo(Self);
            return Result;
        }

        public static bool InheritsFrom(DBErrorCodesRef Self, ClassReference AClass)
        {
            bool Result = TObjectHelper.InheritsFrom(Self, AClass);
            return Result;
        }

        public static System.Reflection.MemberInfo MethodAddress(DBErrorCodesRef Self, [In] string AName)
        {
            System.Reflection.MemberInfo Result = TObjectHelper.MethodAddress(Self, AName);
            return Result;
        }

        public static string MethodName(DBErrorCodesRef Self, System.Reflection.MemberInfo ACode)
        {
            string Result = TObjectHelper.MethodName(Self, ACode);
            return Result;
        }

        public object FieldAddress([In] string AName)
        {
            object Result = TObjectHelper.FieldAddress(this, AName);
            return Result;
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Runs the Unit class constructor first, so the unit's static state is ready before this
        /// type is used.
        /// </summary>
        static TDBErrorCodes()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
        }
    }
}
