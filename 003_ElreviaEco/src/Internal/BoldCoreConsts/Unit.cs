/*
 * Defines string constants that act as keys, all on one class and all tagged with
 * TResourceKeyStringAttribute. Every value is built the same way: the namespace name, a colon,
 * then the field's own name, so sModelNameEmpty holds
 * "Elrevia.Eco.Internal.BoldCoreConsts:sModelNameEmpty". The strings carry no wording of their
 * own; they are keys, not text. There is no code or changing state here, and callers only read the
 * values.
 */
namespace Elrevia.Eco.Internal.BoldCoreConsts
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System.Windows.Forms;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;


    /// <summary>
    /// Has no instance members, only constants. Other namespaces in this program also declare a
    /// class named Unit, so code using these keys needs this namespace imported or written out to
    /// pick the right one.
    /// </summary>
    public class Unit
    {
        
        /// <summary>
        /// These are const fields, so C# copies each value into every assembly that uses it when
        /// that assembly is compiled. A changed key string reaches other assemblies only after they
        /// are rebuilt, while renaming just the field breaks them at compile time. The attribute
        /// applies only to the field directly after it, so each new key needs its own attribute
        /// line.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sModelNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sModelNameEmpty";
        /// <summary>
        /// The part after the colon always repeats the field name character for character, capitals
        /// included. Nothing here enforces that, so the field and its string have to be edited
        /// together.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sModelUnknownMapper  = "Elrevia.Eco.Internal.BoldCoreConsts:sModelUnknownMapper";
        /// <summary>
        /// The class block pairs the Empty and Exists suffixes on the name with an IdExists key and
        /// an UnknownMapper key. The UnknownMapper suffix also appears on the model key above and
        /// on the attribute and role keys below.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sClassNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sClassNameEmpty";
        [TResourceKeyStringAttribute()]
        public const   string  sClassNameExists  = "Elrevia.Eco.Internal.BoldCoreConsts:sClassNameExists";
        [TResourceKeyStringAttribute()]
        public const   string  sClassIdExists  = "Elrevia.Eco.Internal.BoldCoreConsts:sClassIdExists";
        [TResourceKeyStringAttribute()]
        public const   string  sClassUnknownMapper  = "Elrevia.Eco.Internal.BoldCoreConsts:sClassUnknownMapper";
        /// <summary>
        /// Database names get the Empty, Invalid and SQLReserved suffixes but, unlike the table and
        /// column blocks further down, no Exists key.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sDatabaseNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sDatabaseNameEmpty";
        [TResourceKeyStringAttribute()]
        public const   string  sDatabaseNameInvalid  = "Elrevia.Eco.Internal.BoldCoreConsts:sDatabaseNameInvalid";
        [TResourceKeyStringAttribute()]
        public const   string  sDatabaseNameSQLReserved  = "Elrevia.Eco.Internal.BoldCoreConsts:sDatabaseNameSQLReserved";
        /// <summary>
        /// The expression block uses OCLReserved where the database block uses SQLReserved, and it
        /// adds Exists, giving four keys. Code that builds a key from a suffix must not assume
        /// every name block has the same set.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sExpressionNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sExpressionNameEmpty";
        [TResourceKeyStringAttribute()]
        public const   string  sExpressionNameInvalid  = "Elrevia.Eco.Internal.BoldCoreConsts:sExpressionNameInvalid";
        [TResourceKeyStringAttribute()]
        public const   string  sExpressionNameOCLReserved  = "Elrevia.Eco.Internal.BoldCoreConsts:sExpressionNameOCLReserved";
        [TResourceKeyStringAttribute()]
        public const   string  sExpressionNameExists  = "Elrevia.Eco.Internal.BoldCoreConsts:sExpressionNameExists";
        /// <summary>
        /// Table and column names share one suffix set (Empty, Invalid, SQLReserved and Exists), so
        /// these two blocks line up one to one.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sTableNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sTableNameEmpty";
        [TResourceKeyStringAttribute()]
        public const   string  sTableNameInvalid  = "Elrevia.Eco.Internal.BoldCoreConsts:sTableNameInvalid";
        [TResourceKeyStringAttribute()]
        public const   string  sTableNameSQLReserved  = "Elrevia.Eco.Internal.BoldCoreConsts:sTableNameSQLReserved";
        [TResourceKeyStringAttribute()]
        public const   string  sTableNameExists  = "Elrevia.Eco.Internal.BoldCoreConsts:sTableNameExists";
        [TResourceKeyStringAttribute()]
        public const   string  sColumnNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sColumnNameEmpty";
        [TResourceKeyStringAttribute()]
        public const   string  sColumnNameInvalid  = "Elrevia.Eco.Internal.BoldCoreConsts:sColumnNameInvalid";
        [TResourceKeyStringAttribute()]
        public const   string  sColumnNameSQLReserved  = "Elrevia.Eco.Internal.BoldCoreConsts:sColumnNameSQLReserved";
        [TResourceKeyStringAttribute()]
        public const   string  sColumnNameExists  = "Elrevia.Eco.Internal.BoldCoreConsts:sColumnNameExists";
        /// <summary>
        /// Member names have both Empty and Exists keys, while methods have only an Empty key.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sMemberNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sMemberNameEmpty";
        [TResourceKeyStringAttribute()]
        public const   string  sMemberNameExists  = "Elrevia.Eco.Internal.BoldCoreConsts:sMemberNameExists";
        [TResourceKeyStringAttribute()]
        public const   string  sMethodNameEmpty  = "Elrevia.Eco.Internal.BoldCoreConsts:sMethodNameEmpty";
        /// <summary>
        /// Attributes and roles each have an UnknownMapper key and a CantStore key. Attributes add
        /// two type keys, while roles add an UnknownClass key.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sAttributeUnknownType  = "Elrevia.Eco.Internal.BoldCoreConsts:sAttributeUnknownType";
        [TResourceKeyStringAttribute()]
        public const   string  sAttributeTypeHasNoMapping  = "Elrevia.Eco.Internal.BoldCoreConsts:sAttributeTypeHasNoMapping";
        [TResourceKeyStringAttribute()]
        public const   string  sAttributeUnknownMapper  = "Elrevia.Eco.Internal.BoldCoreConsts:sAttributeUnknownMapper";
        [TResourceKeyStringAttribute()]
        public const   string  sAttributeCantStore  = "Elrevia.Eco.Internal.BoldCoreConsts:sAttributeCantStore";
        [TResourceKeyStringAttribute()]
        public const   string  sRoleUnknownClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sRoleUnknownClass";
        [TResourceKeyStringAttribute()]
        public const   string  sRoleUnknownMapper  = "Elrevia.Eco.Internal.BoldCoreConsts:sRoleUnknownMapper";
        [TResourceKeyStringAttribute()]
        public const   string  sRoleCantStore  = "Elrevia.Eco.Internal.BoldCoreConsts:sRoleCantStore";
        [TResourceKeyStringAttribute()]
        public const   string  sInvalidRoleOrderedandSingle  = "Elrevia.Eco.Internal.BoldCoreConsts:sInvalidRoleOrderedandSingle";
        /// <summary>
        /// Five keys in a row share the sAssociation prefix, running from sAssociationNeedsTwoRoles
        /// to sAssociationClassCannotBePart. A prefix search finds exactly these five in this
        /// class.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sAssociationNeedsTwoRoles  = "Elrevia.Eco.Internal.BoldCoreConsts:sAssociationNeedsTwoRoles";
        [TResourceKeyStringAttribute()]
        public const   string  sAssociationM2MNeedsClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sAssociationM2MNeedsClass";
        [TResourceKeyStringAttribute()]
        public const   string  sAssociationRolesNeedClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sAssociationRolesNeedClass";
        [TResourceKeyStringAttribute()]
        public const   string  sAssociationOnlyM2MNeedsClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sAssociationOnlyM2MNeedsClass";
        [TResourceKeyStringAttribute()]
        public const   string  sAssociationClassCannotBePart  = "Elrevia.Eco.Internal.BoldCoreConsts:sAssociationClassCannotBePart";
        /// <summary>
        /// The keys from sPersistentSubClass through sParentMappedWithNotNullAttribute share no
        /// common prefix and are grouped only by where they sit, so a search by prefix will not
        /// collect them.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sPersistentSubClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sPersistentSubClass";
        [TResourceKeyStringAttribute()]
        public const   string  sParentMappedClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sParentMappedClass";
        [TResourceKeyStringAttribute()]
        public const   string  sChildrenMappedClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sChildrenMappedClass";
        [TResourceKeyStringAttribute()]
        public const   string  sImportedMappedClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sImportedMappedClass";
        [TResourceKeyStringAttribute()]
        public const   string  sTopClassChildMapped  = "Elrevia.Eco.Internal.BoldCoreConsts:sTopClassChildMapped";
        [TResourceKeyStringAttribute()]
        public const   string  sRecursiveMapping  = "Elrevia.Eco.Internal.BoldCoreConsts:sRecursiveMapping";
        [TResourceKeyStringAttribute()]
        public const   string  sParentMappedWithNotNullAttribute  = "Elrevia.Eco.Internal.BoldCoreConsts:sParentMappedWithNotNullAttribute";
        [TResourceKeyStringAttribute()]
        public const   string  sMemberInfoClassUnknown  = "Elrevia.Eco.Internal.BoldCoreConsts:sMemberInfoClassUnknown";
        [TResourceKeyStringAttribute()]
        public const   string  sDerivedAndPersistent  = "Elrevia.Eco.Internal.BoldCoreConsts:sDerivedAndPersistent";
        /// <summary>
        /// sTimestampRequiresXFiles and the key after it share the RequiresXFiles suffix and differ
        /// only in their leading word.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sTimestampRequiresXFiles  = "Elrevia.Eco.Internal.BoldCoreConsts:sTimestampRequiresXFiles";
        [TResourceKeyStringAttribute()]
        public const   string  sGlobalIdRequiresXFiles  = "Elrevia.Eco.Internal.BoldCoreConsts:sGlobalIdRequiresXFiles";
        [TResourceKeyStringAttribute()]
        public const   string  sInternalError  = "Elrevia.Eco.Internal.BoldCoreConsts:sInternalError";
        [TResourceKeyStringAttribute()]
        public const   string  sVirtualMethodCalled  = "Elrevia.Eco.Internal.BoldCoreConsts:sVirtualMethodCalled";
        /// <summary>
        /// The three sIllegal...Call keys that start here differ only in the middle word:
        /// Constructor, ClassConstructor and Destructor.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sIllegalConstructorCall  = "Elrevia.Eco.Internal.BoldCoreConsts:sIllegalConstructorCall";
        [TResourceKeyStringAttribute()]
        public const   string  sIllegalClassConstructorCall  = "Elrevia.Eco.Internal.BoldCoreConsts:sIllegalClassConstructorCall";
        [TResourceKeyStringAttribute()]
        public const   string  sIllegalDestructorCall  = "Elrevia.Eco.Internal.BoldCoreConsts:sIllegalDestructorCall";
        [TResourceKeyStringAttribute()]
        public const   string  sDeletingWithDirtyObjects  = "Elrevia.Eco.Internal.BoldCoreConsts:sDeletingWithDirtyObjects";
        [TResourceKeyStringAttribute()]
        public const   string  sNoDefaultBold  = "Elrevia.Eco.Internal.BoldCoreConsts:sNoDefaultBold";
        [TResourceKeyStringAttribute()]
        public const   string  sNoClassNamed  = "Elrevia.Eco.Internal.BoldCoreConsts:sNoClassNamed";
        [TResourceKeyStringAttribute()]
        public const   string  sExpressionSyntaxError  = "Elrevia.Eco.Internal.BoldCoreConsts:sExpressionSyntaxError";
        /// <summary>
        /// Five keys share the sCreate prefix and run together up to sCreateBadOwner.
        /// sCantCreateNew further down does not start with sCreate, so a prefix search leaves it
        /// out.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sCreateWithoutClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sCreateWithoutClass";
        [TResourceKeyStringAttribute()]
        public const   string  sCreateAbstractClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sCreateAbstractClass";
        [TResourceKeyStringAttribute()]
        public const   string  sCreateImportedClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sCreateImportedClass";
        [TResourceKeyStringAttribute()]
        public const   string  sCreateTransientClass  = "Elrevia.Eco.Internal.BoldCoreConsts:sCreateTransientClass";
        [TResourceKeyStringAttribute()]
        public const   string  sCreateBadOwner  = "Elrevia.Eco.Internal.BoldCoreConsts:sCreateBadOwner";
        /// <summary>
        /// sNotInFetchState, sUnknownState and sUndoStateError all contain State, but in different
        /// positions, so no single prefix or suffix picks out all three.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sNotInFetchState  = "Elrevia.Eco.Internal.BoldCoreConsts:sNotInFetchState";
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownState  = "Elrevia.Eco.Internal.BoldCoreConsts:sUnknownState";
        [TResourceKeyStringAttribute()]
        public const   string  sUndoStateError  = "Elrevia.Eco.Internal.BoldCoreConsts:sUndoStateError";
        [TResourceKeyStringAttribute()]
        public const   string  sDeleteWithLinks  = "Elrevia.Eco.Internal.BoldCoreConsts:sDeleteWithLinks";
        [TResourceKeyStringAttribute()]
        public const   string  sNoMemberNamed  = "Elrevia.Eco.Internal.BoldCoreConsts:sNoMemberNamed";
        [TResourceKeyStringAttribute()]
        public const   string  sIsEqualUnknownType  = "Elrevia.Eco.Internal.BoldCoreConsts:sIsEqualUnknownType";
        [TResourceKeyStringAttribute()]
        public const   string  sMemberNotPartofSystem  = "Elrevia.Eco.Internal.BoldCoreConsts:sMemberNotPartofSystem";
        /// <summary>
        /// Three keys starting with sNull sit together: sNullValueNotAllowed, sNullValueAccess and
        /// sNullEqualError.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sNullValueNotAllowed  = "Elrevia.Eco.Internal.BoldCoreConsts:sNullValueNotAllowed";
        [TResourceKeyStringAttribute()]
        public const   string  sNullValueAccess  = "Elrevia.Eco.Internal.BoldCoreConsts:sNullValueAccess";
        [TResourceKeyStringAttribute()]
        public const   string  sNullEqualError  = "Elrevia.Eco.Internal.BoldCoreConsts:sNullEqualError";
        /// <summary>
        /// This key and sRelinkInternalError below share the sRelink prefix but are not next to
        /// each other.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sRelinkBadCall  = "Elrevia.Eco.Internal.BoldCoreConsts:sRelinkBadCall";
        [TResourceKeyStringAttribute()]
        public const   string  sItemNotInList  = "Elrevia.Eco.Internal.BoldCoreConsts:sItemNotInList";
        [TResourceKeyStringAttribute()]
        public const   string  sCantCreateNew  = "Elrevia.Eco.Internal.BoldCoreConsts:sCantCreateNew";
        [TResourceKeyStringAttribute()]
        public const   string  sElementNota  = "Elrevia.Eco.Internal.BoldCoreConsts:sElementNota";
        [TResourceKeyStringAttribute()]
        public const   string  sRelinkInternalError  = "Elrevia.Eco.Internal.BoldCoreConsts:sRelinkInternalError";
        [TResourceKeyStringAttribute()]
        public const   string  sDuplicateValue  = "Elrevia.Eco.Internal.BoldCoreConsts:sDuplicateValue";
        [TResourceKeyStringAttribute()]
        public const   string  sUnknownDuplicationMode  = "Elrevia.Eco.Internal.BoldCoreConsts:sUnknownDuplicationMode";
        [TResourceKeyStringAttribute()]
        public const   string  sNotaLinkRole  = "Elrevia.Eco.Internal.BoldCoreConsts:sNotaLinkRole";
        [TResourceKeyStringAttribute()]
        public const   string  sTypeError  = "Elrevia.Eco.Internal.BoldCoreConsts:sTypeError";
        [TResourceKeyStringAttribute()]
        public const   string  sObjectNotInMultiLink  = "Elrevia.Eco.Internal.BoldCoreConsts:sObjectNotInMultiLink";
        [TResourceKeyStringAttribute()]
        public const   string  sCallToAbstractMethodOnCustomMapper  = "Elrevia.Eco.Internal.BoldCoreConsts:sCallToAbstractMethodOnCustomMapper";
        [TResourceKeyStringAttribute()]
        public const   string  sInvalidValue  = "Elrevia.Eco.Internal.BoldCoreConsts:sInvalidValue";
        [TResourceKeyStringAttribute()]
        public const   string  sRangeError  = "Elrevia.Eco.Internal.BoldCoreConsts:sRangeError";
        [TResourceKeyStringAttribute()]
        public const   string  sValuesNotInitialized  = "Elrevia.Eco.Internal.BoldCoreConsts:sValuesNotInitialized";
        [TResourceKeyStringAttribute()]
        public const   string  sCantGetEvaluatorWithoutType  = "Elrevia.Eco.Internal.BoldCoreConsts:sCantGetEvaluatorWithoutType";
        /// <summary>
        /// Seven keys in this class end in NotSupported, from this one down to
        /// sSetAsObjectNotSupported at the end. The Get and Set string representation pair differs
        /// only in its first word, and so does the sCompare pair below it.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sGetStringRepresentationNotSupported  = "Elrevia.Eco.Internal.BoldCoreConsts:sGetStringRepresentationNotSupported";
        [TResourceKeyStringAttribute()]
        public const   string  sSetStringRepresentationNotSupported  = "Elrevia.Eco.Internal.BoldCoreConsts:sSetStringRepresentationNotSupported";
        [TResourceKeyStringAttribute()]
        public const   string  sMemberAlreadyUnderModification  = "Elrevia.Eco.Internal.BoldCoreConsts:sMemberAlreadyUnderModification";
        [TResourceKeyStringAttribute()]
        public const   string  sCompareNotSupported  = "Elrevia.Eco.Internal.BoldCoreConsts:sCompareNotSupported";
        [TResourceKeyStringAttribute()]
        public const   string  sCompareToNilNotSupported  = "Elrevia.Eco.Internal.BoldCoreConsts:sCompareToNilNotSupported";
        [TResourceKeyStringAttribute()]
        public const   string  sAssignNotSupported  = "Elrevia.Eco.Internal.BoldCoreConsts:sAssignNotSupported";
        [TResourceKeyStringAttribute()]
        public const   string  sImmutableError  = "Elrevia.Eco.Internal.BoldCoreConsts:sImmutableError";
        [TResourceKeyStringAttribute()]
        public const   string  sEnsureValidStringFailed  = "Elrevia.Eco.Internal.BoldCoreConsts:sEnsureValidStringFailed";
        [TResourceKeyStringAttribute()]
        public const   string  sCannotDefaultSubscribeOnMutableMetaElements  = "Elrevia.Eco.Internal.BoldCoreConsts:sCannotDefaultSubscribeOnMutableMetaElements";
        [TResourceKeyStringAttribute()]
        public const   string  sGetAsListNotImplemented  = "Elrevia.Eco.Internal.BoldCoreConsts:sGetAsListNotImplemented";
        [TResourceKeyStringAttribute()]
        public const   string  sSetReferenceValueNewValueAlreadyOwned  = "Elrevia.Eco.Internal.BoldCoreConsts:sSetReferenceValueNewValueAlreadyOwned";
        /// <summary>
        /// sOCLError and sExpressionNameOCLReserved are the only two keys in this class that
        /// contain OCL.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sOCLError  = "Elrevia.Eco.Internal.BoldCoreConsts:sOCLError";
        [TResourceKeyStringAttribute()]
        public const   string  sIElementNotSupported  = "Elrevia.Eco.Internal.BoldCoreConsts:sIElementNotSupported";
        [TResourceKeyStringAttribute()]
        public const   string  sNoElementTypeInfoListFactoryInstalled  = "Elrevia.Eco.Internal.BoldCoreConsts:sNoElementTypeInfoListFactoryInstalled";
        [TResourceKeyStringAttribute()]
        public const   string  sCannotValidateRunningSystem  = "Elrevia.Eco.Internal.BoldCoreConsts:sCannotValidateRunningSystem";
        [TResourceKeyStringAttribute()]
        public const   string  sCannotConvert  = "Elrevia.Eco.Internal.BoldCoreConsts:sCannotConvert";
        [TResourceKeyStringAttribute()]
        public const   string  sDoesNotReferToObject  = "Elrevia.Eco.Internal.BoldCoreConsts:sDoesNotReferToObject";
        /// <summary>
        /// A new key follows the same pattern as every entry above: an attribute line, then a const
        /// whose string is this namespace, a colon and the new field name.
        /// </summary>
        [TResourceKeyStringAttribute()]
        public const   string  sSetAsObjectNotSupported  = "Elrevia.Eco.Internal.BoldCoreConsts:sSetAsObjectNotSupported";
    }
}
