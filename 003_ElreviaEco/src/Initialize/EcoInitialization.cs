/*
 * Runs the one-time start-up registration for the Eco framework. On its first call, Initialize
 * installs the WinForms environment and sets an OCL evaluator factory if none is set yet. It then
 * registers the OCL symbol factory, the link and default persistence mappers, and a series of XML
 * streamers for ids, OCL nodes, update preconditions and conditions. A flag on Unit records that
 * this has happened, so later calls skip the work. The remaining members are thin pass-throughs to
 * TObjectHelper.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Initialize
{
    public partial class EcoInitialization
    {
        /// <summary>
        /// Forces Unit's static constructor to run before any member of this class is used, so
        /// Unit's static initialization has finished before Initialize reads its flag.
        /// </summary>
        static EcoInitialization() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public static void Initialize(Elrevia.Eco.Initialize.EcoInitialization.aem Self)
        {
            // Checking the flag first makes Initialize idempotent: the second and later calls go
            // straight to the assignment after this block without registering anything again.
            if (!Unit.initialized)
            {
                Elrevia.Eco.Internal.BoldEnvironmentWinForms.TBoldWinFormsEnvironmentInstaller.InstallWinFormsEnvironment(Elrevia.Eco.Internal.BoldEnvironmentWinForms.TBoldWinFormsEnvironmentInstaller.jb.blk);
                // An evaluator factory that is already assigned is kept, so this OCL factory is
                // only a fallback for an empty slot.
                if (Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory == null)
                    Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory = new Elrevia.Eco.Internal.BoldOcl.TBoldOclEvaluatorFactory() as Elrevia.Eco.Internal.BoldElements.IEvaluatorFactory;
                Elrevia.Eco.Internal.BoldOclSymbolImplementations.TBoldOclSymbolFactory.RegisterFactory(Elrevia.Eco.Internal.BoldOclSymbolImplementations.TBoldOclSymbolFactory.zy.ccf);
                Elrevia.Eco.Internal.BoldPMappersLinkDefault.TBoldLinkMapperInitialization.RegisterPMappers(Elrevia.Eco.Internal.BoldPMappersLinkDefault.TBoldLinkMapperInitialization.xo.bzv);
                Elrevia.Eco.Internal.BoldPMappersDefault.TBoldPMapperInitialization.RegisterPMappers(Elrevia.Eco.Internal.BoldPMappersDefault.TBoldPMapperInitialization.yf.cam);
                Elrevia.Eco.Internal.BoldId.TBoldIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldId.TBoldIdXMLStreamersInitialization.ex.bhj);
                Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclLightWeightNodesXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclLightWeightNodesXMLStreamersInitialization.ms.bpb);
                Elrevia.Eco.Internal.BoldUpdatePrecondition.TBoldUpdatePreconditionXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldUpdatePrecondition.TBoldUpdatePreconditionXMLStreamersInitialization.hm.bjy);
                Elrevia.Eco.Internal.BoldCondition.TBoldConditionXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldCondition.TBoldConditionXMLStreamersInitialization.hv.bkh);
                Elrevia.Eco.Internal.BoldSQLCondition.TBoldSqlConditionXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldSQLCondition.TBoldSqlConditionXMLStreamersInitialization.ju.bmd);
                Elrevia.Eco.Internal.BoldGlobalId.TBoldGlobalIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldGlobalId.TBoldGlobalIdXMLStreamersInitialization.me.bon);
                Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultIdXMLStreamersInitialization.kb.bmk);
                Elrevia.Eco.Internal.BoldStringId.TBoldStringIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldStringId.TBoldStringIdXMLStreamersInitialization.yr.cay);
            }
            // The flag is set outside the if block and only after the block finishes. If any
            // registration throws, this line is never reached, the flag stays false, and the next
            // call repeats every step, including those that already succeeded.
            Unit.initialized = true;
        }

        /// <summary>
        /// Free and every member after it hand this instance, or the Self argument for the static
        /// ones, to the TObjectHelper member of the same name and return its result unchanged.
        /// </summary>
        public void Free() => TObjectHelper.Free(this);

        [return: TAliasTypeAttribute(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() => TObjectHelper.ClassType(this);

        public static string ClassName(aem Self) => TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(aem Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasTypeAttribute(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(aem Self) => TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(aem Self) => TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(aem Self, __na21253d601aa31a4612b438b AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(aem Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(aem Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

    }
}
