/*
 * Declares string constants that each name a resource key, plus a type initializer that makes sure
 * the Delphi System unit is initialized first. Every key has the form "<namespace>:<constant
 * name>". BoldSystem passes keys of this same shape, together with a unit's type, when it needs a
 * message string for a failure. Nothing here is computed: the static constructor only orders
 * initialization and then calls cmv, which has no body.
 */
using Elrevia.Delphi.System;
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldOclConst
{
    /// <summary>
    /// Holds only compile-time constants and initialization hooks, so an instance of this class
    /// carries no state.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Each constant carries TResourceKeyStringAttribute, and its value is this namespace, a
        /// colon and the constant's own identifier. Keep the two in step when adding or renaming a
        /// key, because callers such as BoldSystem's failure code pass the string and not the
        /// identifier.
        /// </summary>
        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sMissingOCLType = "Elrevia.Eco.Internal.BoldOclConst:sMissingOCLType";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sIComparableNotImplemented = "Elrevia.Eco.Internal.BoldOclConst:sIComparableNotImplemented";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sUnknownTypeOfMemberOf = "Elrevia.Eco.Internal.BoldOclConst:sUnknownTypeOfMemberOf";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sUnknownTypeOfMember = "Elrevia.Eco.Internal.BoldOclConst:sUnknownTypeOfMember";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sTypesDoNotConform = "Elrevia.Eco.Internal.BoldOclConst:sTypesDoNotConform";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sResultMustBeObjectList = "Elrevia.Eco.Internal.BoldOclConst:sResultMustBeObjectList";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sCannotPerformPSEvalWithoutSystem = "Elrevia.Eco.Internal.BoldOclConst:sCannotPerformPSEvalWithoutSystem";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sCollectionLiteralsNotSupported = "Elrevia.Eco.Internal.BoldOclConst:sCollectionLiteralsNotSupported";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sPersistentMembersRequired = "Elrevia.Eco.Internal.BoldOclConst:sPersistentMembersRequired";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sMethodsNotSuported = "Elrevia.Eco.Internal.BoldOclConst:sMethodsNotSuported";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sBooleanOperatorRequired = "Elrevia.Eco.Internal.BoldOclConst:sBooleanOperatorRequired";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sCannotCompareBooleanToLiteral = "Elrevia.Eco.Internal.BoldOclConst:sCannotCompareBooleanToLiteral";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sEnumNameNotValid = "Elrevia.Eco.Internal.BoldOclConst:sEnumNameNotValid";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sIllegalEnumComparison = "Elrevia.Eco.Internal.BoldOclConst:sIllegalEnumComparison";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sTypeNotSupportedOnOLW = "Elrevia.Eco.Internal.BoldOclConst:sTypeNotSupportedOnOLW";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sIllegalTypeForLoopVar = "Elrevia.Eco.Internal.BoldOclConst:sIllegalTypeForLoopVar";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sOnlyRolesMayBeQualified = "Elrevia.Eco.Internal.BoldOclConst:sOnlyRolesMayBeQualified";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sRoleNotQualified = "Elrevia.Eco.Internal.BoldOclConst:sRoleNotQualified";

        /// <summary>
        /// The keys from here on follow the same pattern, and none depends on another, so their
        /// order in the class has no effect at run time.
        /// </summary>
        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sNoDeduceMethod = "Elrevia.Eco.Internal.BoldOclConst:sNoDeduceMethod";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sSameTypeAsLoopVar = "Elrevia.Eco.Internal.BoldOclConst:sSameTypeAsLoopVar";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sSameTypeAsArg1 = "Elrevia.Eco.Internal.BoldOclConst:sSameTypeAsArg1";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sSameTypeAsListElemOfArg1 = "Elrevia.Eco.Internal.BoldOclConst:sSameTypeAsListElemOfArg1";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sSameTypeAsArg2 = "Elrevia.Eco.Internal.BoldOclConst:sSameTypeAsArg2";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sSameTypeAsArg3 = "Elrevia.Eco.Internal.BoldOclConst:sSameTypeAsArg3";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sLeastCommonSuperTypeArg1Arg2 = "Elrevia.Eco.Internal.BoldOclConst:sLeastCommonSuperTypeArg1Arg2";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sLeastCommonSuperTypeArg2Arg3 = "Elrevia.Eco.Internal.BoldOclConst:sLeastCommonSuperTypeArg2Arg3";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sSameTypeAsListElemOfArg2 = "Elrevia.Eco.Internal.BoldOclConst:sSameTypeAsListElemOfArg2";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sTypeIsObjectList = "Elrevia.Eco.Internal.BoldOclConst:sTypeIsObjectList";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sTypeIsMetaType = "Elrevia.Eco.Internal.BoldOclConst:sTypeIsMetaType";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sTypeIsArg2 = "Elrevia.Eco.Internal.BoldOclConst:sTypeIsArg2";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sArg1AsaList = "Elrevia.Eco.Internal.BoldOclConst:sArg1AsaList";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sListWithTypeOfArg2 = "Elrevia.Eco.Internal.BoldOclConst:sListWithTypeOfArg2";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sNotAllowedForSQLEvaluation = "Elrevia.Eco.Internal.BoldOclConst:sNotAllowedForSQLEvaluation";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sExpressionNotComplete = "Elrevia.Eco.Internal.BoldOclConst:sExpressionNotComplete";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sOclSyntaxError = "Elrevia.Eco.Internal.BoldOclConst:sOclSyntaxError";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sEvaluatorUnfitForEvaluation = "Elrevia.Eco.Internal.BoldOclConst:sEvaluatorUnfitForEvaluation";

        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sVariablelacksType = "Elrevia.Eco.Internal.BoldOclConst:sVariablelacksType";

        /// <summary>
        /// A key added after this one needs the same attribute and the same
        /// "&lt;namespace&gt;:&lt;identifier&gt;" value to match the others.
        /// </summary>
        [Elrevia.Delphi.System.TResourceKeyStringAttribute]
        public const string sArgumentsDoNotConform = "Elrevia.Eco.Internal.BoldOclConst:sArgumentsDoNotConform";

        /// <summary>
        /// Runs once per application domain, when the type is first used. Reading one of the const
        /// fields does not trigger it, because const values are inlined rather than read from the
        /// type.
        /// </summary>
        static Unit()
        {
            // RunClassConstructor runs the Delphi System unit's static constructor if it has not
            // run yet and otherwise does nothing, so that unit's initialization has started before
            // cmv is called.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            // Called last, after the dependency; it has no body, so this order matters only once
            // code is added to it.
            cmv();
        }

        /// <summary>
        /// Public hook called from the static constructor; any setup placed here runs after the
        /// Delphi System unit's initializer has been started.
        /// </summary>
        public static void cmv()
        {
        }
    }
}
