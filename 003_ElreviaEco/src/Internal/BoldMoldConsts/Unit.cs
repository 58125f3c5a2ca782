/*
 * Declares resource keys for mold model messages: assignment and mapping errors, name collisions
 * and validation, the sUMV-prefixed model checks, expression respecification, and message framing
 * and severity entries. Each field is a public const string marked TResourceKeyString. Its value
 * is the namespace, a colon and the field's own name, so the value serves as a lookup key, and the
 * message text is not held in this class. No member here reads or changes these fields.
 */
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldMoldConsts
{
	public class Unit
	{
		/// <summary>
		/// Because these are const, C# copies each literal into every assembly that uses it, so a
		/// changed key reaches those assemblies only after they are rebuilt. The block without the
		/// sUMV prefix runs down to sHintDefaultMapperUsed.
		/// </summary>
		[TResourceKeyString]
		public const string sRecursiveAssignment = "Elrevia.Eco.Internal.BoldMoldConsts:sRecursiveAssignment";
		[TResourceKeyString]
		public const string sClassIsRelation = "Elrevia.Eco.Internal.BoldMoldConsts:sClassIsRelation";
		[TResourceKeyString]
		public const string sIllegalTableMappingForMember = "Elrevia.Eco.Internal.BoldMoldConsts:sIllegalTableMappingForMember";
		[TResourceKeyString]
		public const string sUnknownRoleType = "Elrevia.Eco.Internal.BoldMoldConsts:sUnknownRoleType";
		[TResourceKeyString]
		public const string sCannotTrimNow = "Elrevia.Eco.Internal.BoldMoldConsts:sCannotTrimNow";
		[TResourceKeyString]
		public const string sMemberHasNoDispID = "Elrevia.Eco.Internal.BoldMoldConsts:sMemberHasNoDispID";
		[TResourceKeyString]
		public const string sAssociationEndNotAssociation = "Elrevia.Eco.Internal.BoldMoldConsts:sAssociationEndNotAssociation";
		/// <summary>
		/// sSameIndex and sIndexCollision are separate keys with separate suffixes. A caller picks
		/// one or the other, and neither key stands in for the other.
		/// </summary>
		[TResourceKeyString]
		public const string sSameIndex = "Elrevia.Eco.Internal.BoldMoldConsts:sSameIndex";
		[TResourceKeyString]
		public const string sNot2Ends = "Elrevia.Eco.Internal.BoldMoldConsts:sNot2Ends";
		[TResourceKeyString]
		public const string sLinkInherits = "Elrevia.Eco.Internal.BoldMoldConsts:sLinkInherits";
		[TResourceKeyString]
		public const string sMemberNameCollision = "Elrevia.Eco.Internal.BoldMoldConsts:sMemberNameCollision";
		[TResourceKeyString]
		public const string sIndexCollision = "Elrevia.Eco.Internal.BoldMoldConsts:sIndexCollision";
		/// <summary>
		/// The two name validation keys hold no character set and no length limit. Callers supply
		/// those details and check names against them.
		/// </summary>
		[TResourceKeyString]
		public const string sValidationErrorInvalidChars = "Elrevia.Eco.Internal.BoldMoldConsts:sValidationErrorInvalidChars";
		[TResourceKeyString]
		public const string sValidationErrorNameTooLong = "Elrevia.Eco.Internal.BoldMoldConsts:sValidationErrorNameTooLong";
		/// <summary>
		/// This is a logging key rather than an error key. It pairs with sLogValidatingOCL further
		/// down.
		/// </summary>
		[TResourceKeyString]
		public const string sLogValidatingModel = "Elrevia.Eco.Internal.BoldMoldConsts:sLogValidatingModel";
		[TResourceKeyString]
		public const string sHintDefaultMapperUsed = "Elrevia.Eco.Internal.BoldMoldConsts:sHintDefaultMapperUsed";
		/// <summary>
		/// From here through sUMVUseTimeStampRequired every field has the sUMV prefix. The fields
		/// run in groups for model, class, expression, SQL name, member, association end,
		/// association, mapping, persistence and timestamp checks.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVModelNameEmpty = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVModelNameEmpty";
		[TResourceKeyString]
		public const string sUMVModelUnknownMapper = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVModelUnknownMapper";
		[TResourceKeyString]
		public const string sUMVClassNameEmpty = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVClassNameEmpty";
		[TResourceKeyString]
		public const string sUMVClassNameExists = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVClassNameExists";
		[TResourceKeyString]
		public const string sUMVClassUnknownMapper = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVClassUnknownMapper";
		[TResourceKeyString]
		public const string sUMVExpressionNameEmpty = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameEmpty";
		[TResourceKeyString]
		public const string sUMVExpressionNameOCLReserved = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameOCLReserved";
		/// <summary>
		/// sUMVExpressionNameExists and sUMVExpressionNameExists2 share a stem but have distinct
		/// keys. Each needs its own entry wherever keys are resolved.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVExpressionNameExists = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameExists";
		[TResourceKeyString]
		public const string sUMVExpressionNameExists2 = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameExists2";
		/// <summary>
		/// The table and column keys from here to sUMVColumnNameExists split each name check into
		/// empty, invalid, SQL reserved and already exists. The Bold reserved word keys come later
		/// as separate entries.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVSQLTableNameEmpty = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVSQLTableNameEmpty";
		[TResourceKeyString]
		public const string sUMVSQLColumnNameEmpty = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVSQLColumnNameEmpty";
		[TResourceKeyString]
		public const string sUMVTableNameInvalid = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVTableNameInvalid";
		[TResourceKeyString]
		public const string sUMVTableNameSQLReserved = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVTableNameSQLReserved";
		[TResourceKeyString]
		public const string sUMVTableNameExists = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVTableNameExists";
		[TResourceKeyString]
		public const string sUMVColumnNameInvalid = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameInvalid";
		[TResourceKeyString]
		public const string sUMVColumnNameSQLReserved = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameSQLReserved";
		[TResourceKeyString]
		public const string sUMVColumnNameExists = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameExists";
		[TResourceKeyString]
		public const string sUMVMemberNameEmpty = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVMemberNameEmpty";
		[TResourceKeyString]
		public const string sUMVMemberNameExists = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVMemberNameExists";
		[TResourceKeyString]
		public const string sUMVAttributeUnknownMapper = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAttributeUnknownMapper";
		/// <summary>
		/// The association end keys from here through sUMVAssociationEndNeedsType cover
		/// multiplicity with a composite opposite end, unknown class or mapper, storage, the embed
		/// and indirect combinations, ordered single ends, and missing roles or types.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVAssociationEndIsMultiWithOtherEndComposite = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndIsMultiWithOtherEndComposite";
		[TResourceKeyString]
		public const string sUMVAssociationEndUnknownClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndUnknownClass";
		[TResourceKeyString]
		public const string sUMVAssociationEndUnknownMapper = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndUnknownMapper";
		[TResourceKeyString]
		public const string sUMVAssociationEndCantStore = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndCantStore";
		[TResourceKeyString]
		public const string sUMVInvalidAssociationEndIndirectAndEmbed = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidAssociationEndIndirectAndEmbed";
		[TResourceKeyString]
		public const string sUMVInvalidAssociationEndMultiAndEmbed = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidAssociationEndMultiAndEmbed";
		[TResourceKeyString]
		public const string sUMVInvalidAssociationEndOrderedandSingle = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidAssociationEndOrderedandSingle";
		[TResourceKeyString]
		public const string sUMVSingleAssociationEndsEmbeddedInBothEnds = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVSingleAssociationEndsEmbeddedInBothEnds";
		[TResourceKeyString]
		public const string sUMVAssociationNeedsTwoRoles = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationNeedsTwoRoles";
		[TResourceKeyString]
		public const string sUMVAssociationEndNeedsType = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndNeedsType";
		[TResourceKeyString]
		public const string sUMVDerivedAssociationCanNotHaveClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVDerivedAssociationCanNotHaveClass";
		[TResourceKeyString]
		public const string sUMVAssociationM2MNeedsClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationM2MNeedsClass";
		[TResourceKeyString]
		public const string sUMVAssociationRolesNeedClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationRolesNeedClass";
		[TResourceKeyString]
		public const string sUMVAssociationClassCannotBePart = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationClassCannotBePart";
		/// <summary>
		/// The mapping keys from here to sUMVParentMappedWithNotNullAttribute concern persistence
		/// subclasses, parent and children mapping, and recursive mapping.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVPersistenceSubClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVPersistenceSubClass";
		[TResourceKeyString]
		public const string sUMVParentMappedClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVParentMappedClass";
		[TResourceKeyString]
		public const string sUMVChildrenMappedClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVChildrenMappedClass";
		[TResourceKeyString]
		public const string sUMVRecursiveMapping = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVRecursiveMapping";
		[TResourceKeyString]
		public const string sUMVParentMappedWithNotNullAttribute = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVParentMappedWithNotNullAttribute";
		[TResourceKeyString]
		public const string sUMVAttributeDerivedAndPersistent = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAttributeDerivedAndPersistent";
		[TResourceKeyString]
		public const string sUMVAssociationDerivedAndPersistent = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationDerivedAndPersistent";
		[TResourceKeyString]
		public const string sUMVAssociationWithTwoAggregatedEnds = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationWithTwoAggregatedEnds";
		/// <summary>
		/// Bold reserved word keys for tables and columns sit apart from the SQL reserved word keys
		/// above. This way a caller can report which of the two word lists a name hits.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVBoldTableReservedWord = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVBoldTableReservedWord";
		[TResourceKeyString]
		public const string sUMVBoldColumnReservedWord = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVBoldColumnReservedWord";
		[TResourceKeyString]
		public const string sUMVDuplicateAssociationEndName = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVDuplicateAssociationEndName";
		[TResourceKeyString]
		public const string sUMVVersionedClassWithNonVersionedSuperClass = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVVersionedClassWithNonVersionedSuperClass";
		/// <summary>
		/// The key keeps the NAvigable spelling of the field name. If the field or the key changes
		/// alone, the rule that the suffix equals the field name breaks.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVAssociationEndIsSingleAndNotNAvigable = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndIsSingleAndNotNAvigable";
		[TResourceKeyString]
		public const string sUMVAssociationEndIllegalQualifier = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndIllegalQualifier";
		[TResourceKeyString]
		public const string sUMVAssociationEndQualifiedAndMulti = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndQualifiedAndMulti";
		[TResourceKeyString]
		public const string sUMVRootClassMissing = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVRootClassMissing";
		[TResourceKeyString]
		public const string sUMVLinkClassWithSuperClassAsEnd = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVLinkClassWithSuperClassAsEnd";
		[TResourceKeyString]
		public const string sUMVAssociationAndClassNotEquallyPersistent = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationAndClassNotEquallyPersistent";
		/// <summary>
		/// The timestamp keys close the sUMV group.
		/// </summary>
		[TResourceKeyString]
		public const string sUMVInvalidMappingModeTimeStamp = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidMappingModeTimeStamp";
		[TResourceKeyString]
		public const string sUMVUseTimeStampRequired = "Elrevia.Eco.Internal.BoldMoldConsts:sUMVUseTimeStampRequired";
		/// <summary>
		/// These two keys, for assoc and attrib, sit outside the sUMV group. The respecified keys
		/// below split the same topic further by non-derived and code-derived.
		/// </summary>
		[TResourceKeyString]
		public const string sExpressionForNonDerivedAssoc = "Elrevia.Eco.Internal.BoldMoldConsts:sExpressionForNonDerivedAssoc";
		[TResourceKeyString]
		public const string sExpressionForNonDerivedAttrib = "Elrevia.Eco.Internal.BoldMoldConsts:sExpressionForNonDerivedAttrib";
		/// <summary>
		/// The header and the two violation keys frame the messages. The WithDesc variant is a
		/// separate key, so the choice between them falls to the caller.
		/// </summary>
		[TResourceKeyString]
		public const string sErrorHeader = "Elrevia.Eco.Internal.BoldMoldConsts:sErrorHeader";
		[TResourceKeyString]
		public const string sViolationMessage = "Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessage";
		[TResourceKeyString]
		public const string sViolationMessageWithDesc = "Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessageWithDesc";
		[TResourceKeyString]
		public const string sUnsupportedContextType = "Elrevia.Eco.Internal.BoldMoldConsts:sUnsupportedContextType";
		/// <summary>
		/// These three general keys cover an internal error, an error and an exception.
		/// </summary>
		[TResourceKeyString]
		public const string sMsgInternalError = "Elrevia.Eco.Internal.BoldMoldConsts:sMsgInternalError";
		[TResourceKeyString]
		public const string sMsgError = "Elrevia.Eco.Internal.BoldMoldConsts:sMsgError";
		[TResourceKeyString]
		public const string sMsgException = "Elrevia.Eco.Internal.BoldMoldConsts:sMsgException";
		[TResourceKeyString]
		public const string sTypeMismatch = "Elrevia.Eco.Internal.BoldMoldConsts:sTypeMismatch";
		[TResourceKeyString]
		public const string sLogValidatingOCL = "Elrevia.Eco.Internal.BoldMoldConsts:sLogValidatingOCL";
		/// <summary>
		/// The four respecified keys cover the two-by-two cases, non-derived or code-derived
		/// crossed with attrib or assoc. A new case needs its own field and key.
		/// </summary>
		[TResourceKeyString]
		public const string sExpressionRespecifiedForNonDerivedAttrib = "Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForNonDerivedAttrib";
		[TResourceKeyString]
		public const string sExpressionRespecifiedForCodeDerivedAttrib = "Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForCodeDerivedAttrib";
		[TResourceKeyString]
		public const string sExpressionRespecifiedForNonDerivedAssoc = "Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForNonDerivedAssoc";
		[TResourceKeyString]
		public const string sExpressionRespecifiedForCodeDerivedAssoc = "Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForCodeDerivedAssoc";
		/// <summary>
		/// sValidationMessage comes first, then one key for each severity: error, warning and hint.
		/// </summary>
		[TResourceKeyString]
		public const string sValidationMessage = "Elrevia.Eco.Internal.BoldMoldConsts:sValidationMessage";
		[TResourceKeyString]
		public const string sValidationError = "Elrevia.Eco.Internal.BoldMoldConsts:sValidationError";
		[TResourceKeyString]
		public const string sValidationWarning = "Elrevia.Eco.Internal.BoldMoldConsts:sValidationWarning";
		[TResourceKeyString]
		public const string sValidationHint = "Elrevia.Eco.Internal.BoldMoldConsts:sValidationHint";
	}
}
