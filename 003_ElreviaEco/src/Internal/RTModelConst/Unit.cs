/*
 * Declares another set of key strings, in the same form as the core keys. Each value is this
 * namespace, a colon and the field's own name, and each field carries TResourceKeyStringAttribute.
 * The fields fall into an sInitError group, an sUnknown group and a few single keys. Nothing here
 * runs; callers only read the values.
 */
namespace Elrevia.Eco.Internal.RTModelConst
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System.Windows.Forms;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;


    /// <summary>
    /// Every key here begins with the RTModelConst namespace, so even a field name already used
    /// among the core constants would produce a different string.
    /// </summary>
    public class Unit
    {
        
        /// <summary>
        /// As const fields, these values are compiled into every caller, so a changed string
        /// reaches other assemblies only after they are rebuilt.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sCRCDiffers  = "Elrevia.Eco.Internal.RTModelConst:sCRCDiffers";
        [TResourceKeyStringAttribute()]
        public const   string  sGeneratedCodeNotRegistered  = "Elrevia.Eco.Internal.RTModelConst:sGeneratedCodeNotRegistered";
        [TResourceKeyStringAttribute()]
        public const   string  sInvalidAssociation  = "Elrevia.Eco.Internal.RTModelConst:sInvalidAssociation";
        /// <summary>
        /// Five keys share the sInitError prefix, from sInitErrorMappingNotFound to
        /// sInitErrorSuperClassNotRegistered, and a prefix search finds exactly these five.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sInitErrorMappingNotFound  = "Elrevia.Eco.Internal.RTModelConst:sInitErrorMappingNotFound";
        [TResourceKeyStringAttribute()]
        public const   string  sInitErrorTypeNotFound  = "Elrevia.Eco.Internal.RTModelConst:sInitErrorTypeNotFound";
        [TResourceKeyStringAttribute()]
        public const   string  sInitErrorImplementationTypeNotFound  = "Elrevia.Eco.Internal.RTModelConst:sInitErrorImplementationTypeNotFound";
        [TResourceKeyStringAttribute()]
        public const   string  sInitErrorAlreadyMapped  = "Elrevia.Eco.Internal.RTModelConst:sInitErrorAlreadyMapped";
        [TResourceKeyStringAttribute()]
        public const   string  sInitErrorSuperClassNotRegistered  = "Elrevia.Eco.Internal.RTModelConst:sInitErrorSuperClassNotRegistered";
        /// <summary>
        /// sAutoMultiplicityConstraintModelName and sAutoMultiplicityConstraintDesc form a pair
        /// that differs only in the last word, and sAtMost and sAtLeast below do the same.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sAutoMultiplicityConstraintModelName  = "Elrevia.Eco.Internal.RTModelConst:sAutoMultiplicityConstraintModelName";
        [TResourceKeyStringAttribute()]
        public const   string  sAutoMultiplicityConstraintDesc  = "Elrevia.Eco.Internal.RTModelConst:sAutoMultiplicityConstraintDesc";
        [TResourceKeyStringAttribute()]
        public const   string  sAtMost  = "Elrevia.Eco.Internal.RTModelConst:sAtMost";
        [TResourceKeyStringAttribute()]
        public const   string  sAtLeast  = "Elrevia.Eco.Internal.RTModelConst:sAtLeast";
        /// <summary>
        /// Five sUnknown keys run in a row, ending with sUnknownElementType. sUnknownClass further
        /// down shares the prefix but is separated from them.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownVisibilityKind  = "Elrevia.Eco.Internal.RTModelConst:sUnknownVisibilityKind";
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownAggregationKind  = "Elrevia.Eco.Internal.RTModelConst:sUnknownAggregationKind";
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownRoleType  = "Elrevia.Eco.Internal.RTModelConst:sUnknownRoleType";
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownQualifierType  = "Elrevia.Eco.Internal.RTModelConst:sUnknownQualifierType";
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownElementType  = "Elrevia.Eco.Internal.RTModelConst:sUnknownElementType";
        [TResourceKeyStringAttribute()]
        public const   string  sEvaluatorFactoryMissing  = "Elrevia.Eco.Internal.RTModelConst:sEvaluatorFactoryMissing";
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownClass  = "Elrevia.Eco.Internal.RTModelConst:sUnknownClass";
        [TResourceKeyStringAttribute()]
        public const   string  sUnableToFindClrType  = "Elrevia.Eco.Internal.RTModelConst:sUnableToFindClrType";
        /// <summary>
        /// As with every key here, the string repeats this field name character for character,
        /// capitals included, so the two have to change together.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sConflictingLoopBackINdexes  = "Elrevia.Eco.Internal.RTModelConst:sConflictingLoopBackINdexes";
        [TResourceKeyStringAttribute()]
        public const   string  sTypesDoNotConform  = "Elrevia.Eco.Internal.RTModelConst:sTypesDoNotConform";
        [TResourceKeyStringAttribute()]
        public const   string  sNotImplemented  = "Elrevia.Eco.Internal.RTModelConst:sNotImplemented";
        /// <summary>
        /// sTypeNotFound differs from sInitErrorTypeNotFound above only by the sInitError prefix,
        /// so the two are separate keys.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sTypeNotFound  = "Elrevia.Eco.Internal.RTModelConst:sTypeNotFound";
    }
}
