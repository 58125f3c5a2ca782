/*
 * Holds the evolutor script an operation belongs to, set in the constructor and exposed read-only,
 * and supplies TObject-style class, reflection, free and dispatch helpers that each forward
 * straight to TObjectHelper with either this instance or an explicit Self.
 */
namespace Elrevia.Eco.Internal.BoldDbEvolutorScript
{
    using System;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System.ComponentModel;
    using System.Reflection;

    public partial class TBoldScriptOperation
    {
        /// <summary>
        /// Assigned by the constructor and read back by the Script property, which has no setter.
        /// </summary>
        internal TBoldDataBaseEvolutorScript script;

        public TBoldScriptOperation(TBoldDataBaseEvolutorScript Script)
        {
            script = Script;
        }

        /// <summary>
        /// Hidden from property browsers; callers can reach the owning script but cannot replace it
        /// through this property.
        /// </summary>
        [BrowsableAttribute(false)]
        public TBoldDataBaseEvolutorScript Script
        {
            get
            {
                return script;
            }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The static helpers take the object as an explicit Self instead of using this, so they
        /// work on whatever instance is passed in.
        /// </summary>
        public static string ClassName(aew Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(aew Self, [In]string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        public static __na21253d601aa31a4612b438b ClassParent(aew Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static Type ClassInfo(aew Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(aew Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static MemberInfo MethodAddress(aew Self, [In]string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(aew Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In]string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        /// <summary>
        /// Message is passed by reference so the dispatch helper can hand a changed message back to
        /// the caller.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
}
