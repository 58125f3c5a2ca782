/*
 * Holds two element references, SortArg and SortObj, and exposes object-style introspection
 * members: class name, parent class, inheritance test, method and field lookup, and message
 * dispatch. Each member forwards directly to TObjectHelper. The static members take the object as
 * an explicit Self argument, while ClassType, FieldAddress and Dispatch act on the current
 * instance.
 */
using Elrevia.Delphi.System;
using Elrevia.Eco.ObjectRepresentation;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.BoldOclEvaluator
{
    internal partial class TBoldOCLSortClass
    {
        public IElement SortArg;
        public IElement SortObj;
        public void  Free()
        {
            TObjectHelper.Free(this);
        }
        public static string ClassName(aec Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        public static bool ClassNameIs(aec Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(aec Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        public static System.Type ClassInfo(aec Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        public static bool InheritsFrom(aec Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        public static System.Reflection.MemberInfo MethodAddress(aec Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        public static string MethodName(aec Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        /// <summary>
        /// Message is passed by reference, so the helper can replace the caller's message value.
        /// </summary>
        public void  Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Runs Unit's class constructor before any member of this class is used, so whatever
        /// static state Unit sets up already exists.
        /// </summary>
        static TBoldOCLSortClass()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
