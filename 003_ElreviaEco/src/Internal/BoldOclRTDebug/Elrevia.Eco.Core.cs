/*
 * Declares an abstract debugger base plus a unit-initialization class. The three abstract members
 * take an OCL string and a TBoldElementTypeInfo context; subclasses supply all of their behaviour.
 * Every object-style member forwards to TObjectHelper, passing either this instance or the
 * MetaClass argument. Before the debugger is first used, its static constructor runs Unit's, which
 * initializes three dependency units in a fixed order.
 */
namespace Elrevia.Eco.Internal.BoldOclRTDebug
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco;
    using Elrevia.Eco.Internal.BoldBase;
    using Elrevia.Eco.Internal.BoldElements;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public abstract partial class TBoldOclRTDebugger
    {
        /// <summary>
        /// Forces this namespace's Unit static constructor to run first, so the dependency units
        /// are initialized before any debugger member runs.
        /// </summary>
        static TBoldOclRTDebugger()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Does no setup; subclasses hold all state.
        /// </summary>
        public TBoldOclRTDebugger()
        {
        }

        public void Free() => 
            TObjectHelper.Free(this);

        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() => 
            TObjectHelper.ClassType(this);

        /// <summary>
        /// Static members take the class as an explicit MetaClass Self instead of using this.
        /// </summary>
        public static string ClassName(MetaClass Self) => 
            TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(MetaClass Self, [In] string Name) => 
            TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(MetaClass Self) => 
            TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(MetaClass Self) => 
            TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(MetaClass Self, __na21253d601aa31a4612b438b AClass) => 
            TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(MetaClass Self, [In] string AName) => 
            TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(MetaClass Self, MemberInfo ACode) => 
            TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => 
            TObjectHelper.FieldAddress(this, AName);

        /// <summary>
        /// Message is passed by ref, so the helper can replace the caller's value.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Nothing in this class calls these three members; subclasses define their matching rules.
        /// </summary>
        public abstract bool HasFixFor([In] string Ocl, TBoldElementTypeInfo Context);
        public abstract string GetFixFor([In] string Ocl, TBoldElementTypeInfo Context);
        public abstract bool AddFixFor([In] string Ocl, TBoldElementTypeInfo Context, [In] string ComponentPath, string Message);
    }

    public class Unit
    {
        /// <summary>
        /// RunClassConstructor runs each static constructor at most once, so repeated triggers do
        /// nothing. The order here is System, BoldBase, then BoldElements.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// Empty hook, called last by the static constructor.
        /// </summary>
        public static void Initialization()
        {
        }
    }
}

