/*
 * Supplies the OCL evaluator that EcoInitialization installs as the default evaluator factory when
 * none is set. Each CreateEvaluator call builds a new TBoldOcl from the type system and three
 * services, so evaluators are not shared between callers. The other members delegate to
 * TObjectHelper.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldOcl
{
    public partial class TBoldOclEvaluatorFactory : Elrevia.Eco.Internal.BoldElements.IEvaluatorFactory
    {
        /// <summary>
        /// Makes sure Unit's static constructor has run before this class is used.
        /// </summary>
        static TBoldOclEvaluatorFactory() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public Elrevia.Eco.Services.IOclService CreateEvaluator(Elrevia.Eco.UmlRt.IEcoTypeSystem Model, Elrevia.Eco.Services.IVariableFactoryService VariableFactory, Elrevia.Eco.Services.IExtentService ExtentService, Elrevia.Eco.Services.IVersionService VersionService)
        {
            // The as cast yields null rather than throwing if the created object does not
            // implement IOclService.
            return new TBoldOcl(Model, VariableFactory, ExtentService, VersionService) as Elrevia.Eco.Services.IOclService;
        }

        public void Free() => TObjectHelper.Free(this);

        [return: TAliasTypeAttribute(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() => TObjectHelper.ClassType(this);

        public static string ClassName(ael Self) => TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(ael Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasTypeAttribute(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(ael Self) => TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(ael Self) => TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(ael Self, __na21253d601aa31a4612b438b AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(ael Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(ael Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

    }
}
