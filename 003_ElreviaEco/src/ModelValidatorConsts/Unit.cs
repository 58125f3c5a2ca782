/*
 * Holds string constants that serve as resource keys, each marked with TResourceKeyString, plus a
 * static constructor. Every key is the namespace, a colon and the constant's own name:
 * sUMVClassNameEmpty holds Elrevia.Eco.ModelValidatorConsts:sUMVClassNameEmpty. The streamer
 * registry shows how a key of this kind is used: it passes its unit's type and the key
 * sStreamerNotFound to a Delphi System routine, then hands the result to EcoException along with
 * the stream name. Reading a key never runs the static constructor, which only sets up the System
 * unit and calls an empty Initialization.
 */
namespace Elrevia.Eco.ModelValidatorConsts
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Every member except the static constructor and Initialization is a public const string, so
    /// the compiler copies each value into every place that reads it. A changed key text therefore
    /// reaches another assembly only when that assembly is rebuilt. Renaming a constant leaves its
    /// text as it was, so the identifier and the text it holds no longer match.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// The first four keys carry no sUMV prefix. From sUMVModelNameEmpty down to
        /// sUMVAssociationAndClassNotEquallyPersistent every key carries it, followed by the item
        /// the key names, such as Model, Class, Member or AssociationEnd.
        /// </summary>
        [TResourceKeyString]
        public const string sLogValidatingModel = "Elrevia.Eco.ModelValidatorConsts:sLogValidatingModel";
        [TResourceKeyString]
        public const string sErrorTypeNameDictionaryNotAvailable = "Elrevia.Eco.ModelValidatorConsts:sErrorTypeNameDictionaryNotAvailable";
        [TResourceKeyString]
        public const string sErrorUnknownLanguage = "Elrevia.Eco.ModelValidatorConsts:sErrorUnknownLanguage";
        [TResourceKeyString]
        public const string sHintDefaultMapperUsed = "Elrevia.Eco.ModelValidatorConsts:sHintDefaultMapperUsed";
        [TResourceKeyString]
        public const string sUMVModelNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVModelNameEmpty";
        [TResourceKeyString]
        public const string sUMVModelUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVModelUnknownMapper";
        [TResourceKeyString]
        public const string sUMVClassNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVClassNameEmpty";
        [TResourceKeyString]
        public const string sUMVClassNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVClassNameExists";
        [TResourceKeyString]
        public const string sUMVClassUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVClassUnknownMapper";
        /// <summary>
        /// The name keys come in parallel sets. Delphi, Cpp and CSharp each have Empty, Invalid,
        /// Reserved, Exists and Exists2. The Expression set further down has the same five, with
        /// OCLReserved in place of Reserved. A key added to one set needs its own constant in each
        /// of the others to keep them parallel.
        /// </summary>
        [TResourceKeyString]
        public const string sUMVDelphiNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameEmpty";
        [TResourceKeyString]
        public const string sUMVDelphiNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameInvalid";
        [TResourceKeyString]
        public const string sUMVDelphiNameReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameReserved";
        [TResourceKeyString]
        public const string sUMVDelphiNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameExists";
        /// <summary>
        /// Exists and Exists2 are two distinct keys, and each value ends in its own constant's
        /// name, so the trailing digit is part of the key text as well.
        /// </summary>
        [TResourceKeyString]
        public const string sUMVDelphiNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameExists2";
        [TResourceKeyString]
        public const string sUMVCppNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameEmpty";
        [TResourceKeyString]
        public const string sUMVCppNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameInvalid";
        [TResourceKeyString]
        public const string sUMVCppNameReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameReserved";
        [TResourceKeyString]
        public const string sUMVCppNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameExists";
        [TResourceKeyString]
        public const string sUMVCppNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameExists2";
        [TResourceKeyString]
        public const string sUMVCSharpNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameEmpty";
        [TResourceKeyString]
        public const string sUMVCSharpNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameInvalid";
        [TResourceKeyString]
        public const string sUMVCSharpNameReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameReserved";
        [TResourceKeyString]
        public const string sUMVCSharpNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameExists";
        [TResourceKeyString]
        public const string sUMVCSharpNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameExists2";
        /// <summary>
        /// sUMVUnitNameEmpty stands alone: unlike the language sets around it, no Invalid, Reserved
        /// or Exists key is declared for units.
        /// </summary>
        [TResourceKeyString]
        public const string sUMVUnitNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVUnitNameEmpty";
        [TResourceKeyString]
        public const string sUMVExpressionNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameEmpty";
        [TResourceKeyString]
        public const string sUMVExpressionNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameInvalid";
        [TResourceKeyString]
        public const string sUMVExpressionNameOCLReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameOCLReserved";
        [TResourceKeyString]
        public const string sUMVExpressionNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameExists";
        [TResourceKeyString]
        public const string sUMVExpressionNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameExists2";
        /// <summary>
        /// The SQL keys are spelled unevenly. The Empty keys are sUMVSQLTableNameEmpty and
        /// sUMVSQLColumnNameEmpty, while the Invalid, SQLReserved and Exists keys drop the SQL
        /// prefix and begin sUMVTableName or sUMVColumnName. A reference must use the exact
        /// spelling.
        /// </summary>
        [TResourceKeyString]
        public const string sUMVSQLTableNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVSQLTableNameEmpty";
        [TResourceKeyString]
        public const string sUMVSQLColumnNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVSQLColumnNameEmpty";
        [TResourceKeyString]
        public const string sUMVTableNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVTableNameInvalid";
        [TResourceKeyString]
        public const string sUMVTableNameSQLReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVTableNameSQLReserved";
        [TResourceKeyString]
        public const string sUMVTableNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVTableNameExists";
        [TResourceKeyString]
        public const string sUMVColumnNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVColumnNameInvalid";
        [TResourceKeyString]
        public const string sUMVColumnNameSQLReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVColumnNameSQLReserved";
        [TResourceKeyString]
        public const string sUMVColumnNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVColumnNameExists";
        /// <summary>
        /// Member names have only Empty and Exists keys. The attribute keys that follow are
        /// UnknownType, UnknownMapper and CantStore.
        /// </summary>
        [TResourceKeyString]
        public const string sUMVMemberNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVMemberNameEmpty";
        [TResourceKeyString]
        public const string sUMVMemberNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVMemberNameExists";
        [TResourceKeyString]
        public const string sUMVAttributeUnknownType = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeUnknownType";
        [TResourceKeyString]
        public const string sUMVAttributeUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeUnknownMapper";
        [TResourceKeyString]
        public const string sUMVAttributeCantStore = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeCantStore";
        /// <summary>
        /// The association keys from here on follow no fixed pattern. Each value still repeats its
        /// identifier letter for letter, including the capitals in names such as
        /// sUMVInvalidAssociationEndOrderedandSingle.
        /// </summary>
        [TResourceKeyString]
        public const string sUMVAssociationEndIsMultiWithOtherEndComposite = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndIsMultiWithOtherEndComposite";
        [TResourceKeyString]
        public const string sUMVAssociationEndUnknownClass = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndUnknownClass";
        [TResourceKeyString]
        public const string sUMVAssociationEndUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndUnknownMapper";
        [TResourceKeyString]
        public const string sUMVAssociationEndCantStore = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndCantStore";
        [TResourceKeyString]
        public const string sUMVInvalidAssociationEndIndirectAndEmbed = "Elrevia.Eco.ModelValidatorConsts:sUMVInvalidAssociationEndIndirectAndEmbed";
        [TResourceKeyString]
        public const string sUMVInvalidAssociationEndMultiAndEmbed = "Elrevia.Eco.ModelValidatorConsts:sUMVInvalidAssociationEndMultiAndEmbed";
        [TResourceKeyString]
        public const string sUMVInvalidAssociationEndOrderedandSingle = "Elrevia.Eco.ModelValidatorConsts:sUMVInvalidAssociationEndOrderedandSingle";
        [TResourceKeyString]
        public const string sUMVSingleAssociationEndsEmbeddedInBothEnds = "Elrevia.Eco.ModelValidatorConsts:sUMVSingleAssociationEndsEmbeddedInBothEnds";
        [TResourceKeyString]
        public const string sUMVAssociationNeedsTwoRoles = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationNeedsTwoRoles";
        [TResourceKeyString]
        public const string sUMVAssociationEndNeedsType = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndNeedsType";
        [TResourceKeyString]
        public const string sUMVDerivedAssociationCanNotHaveClass = "Elrevia.Eco.ModelValidatorConsts:sUMVDerivedAssociationCanNotHaveClass";
        [TResourceKeyString]
        public const string sUMVAssociationM2MNeedsClass = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationM2MNeedsClass";
        [TResourceKeyString]
        public const string sUMVAssociationRolesNeedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationRolesNeedClass";
        [TResourceKeyString]
        public const string sUMVAssociationClassCannotBePart = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationClassCannotBePart";
        [TResourceKeyString]
        public const string sUMVPersistenceSubClass = "Elrevia.Eco.ModelValidatorConsts:sUMVPersistenceSubClass";
        [TResourceKeyString]
        public const string sUMVParentMappedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVParentMappedClass";
        [TResourceKeyString]
        public const string sUMVChildrenMappedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVChildrenMappedClass";
        [TResourceKeyString]
        public const string sUMVImportedMappedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVImportedMappedClass";
        [TResourceKeyString]
        public const string sUMVRecursiveMapping = "Elrevia.Eco.ModelValidatorConsts:sUMVRecursiveMapping";
        [TResourceKeyString]
        public const string sUMVParentMappedWithNotNullAttribute = "Elrevia.Eco.ModelValidatorConsts:sUMVParentMappedWithNotNullAttribute";
        [TResourceKeyString]
        public const string sUMVAttributeDerivedAndPersistent = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeDerivedAndPersistent";
        [TResourceKeyString]
        public const string sUMVAssociationDerivedAndPersistent = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationDerivedAndPersistent";
        [TResourceKeyString]
        public const string sUMVAssociationWithTwoAggregatedEnds = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationWithTwoAggregatedEnds";
        /// <summary>
        /// sUMVBoldTableReservedWord and sUMVBoldColumnReservedWord are separate keys from the
        /// sUMVTableNameSQLReserved and sUMVColumnNameSQLReserved keys declared above, and each has
        /// its own key text.
        /// </summary>
        [TResourceKeyString]
        public const string sUMVBoldTableReservedWord = "Elrevia.Eco.ModelValidatorConsts:sUMVBoldTableReservedWord";
        [TResourceKeyString]
        public const string sUMVBoldColumnReservedWord = "Elrevia.Eco.ModelValidatorConsts:sUMVBoldColumnReservedWord";
        [TResourceKeyString]
        public const string sUMVDuplicateAssociationEndName = "Elrevia.Eco.ModelValidatorConsts:sUMVDuplicateAssociationEndName";
        [TResourceKeyString]
        public const string sUMVVersionedClassWithNonVersionedSuperClass = "Elrevia.Eco.ModelValidatorConsts:sUMVVersionedClassWithNonVersionedSuperClass";
        [TResourceKeyString]
        public const string sUMVAssociationEndIsSingleAndNotNAvigable = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndIsSingleAndNotNAvigable";
        [TResourceKeyString]
        public const string sUMVAssociationEndIllegalQualifier = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndIllegalQualifier";
        [TResourceKeyString]
        public const string sUMVAssociationEndQualifiedAndMulti = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndQualifiedAndMulti";
        [TResourceKeyString]
        public const string sUMVRootClassMissing = "Elrevia.Eco.ModelValidatorConsts:sUMVRootClassMissing";
        [TResourceKeyString]
        public const string sUMVRootClassMustHaveName = "Elrevia.Eco.ModelValidatorConsts:sUMVRootClassMustHaveName";
        [TResourceKeyString]
        public const string sUMVLinkClassWithSuperClassAsEnd = "Elrevia.Eco.ModelValidatorConsts:sUMVLinkClassWithSuperClassAsEnd";
        [TResourceKeyString]
        public const string sUMVAssociationAndClassNotEquallyPersistent = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationAndClassNotEquallyPersistent";
        /// <summary>
        /// From here the keys drop the sUMV prefix again. The sExpressionFor keys come as a pair,
        /// one for associations and one for attributes.
        /// </summary>
        [TResourceKeyString]
        public const string sExpressionForNonDerivedAssoc = "Elrevia.Eco.ModelValidatorConsts:sExpressionForNonDerivedAssoc";
        [TResourceKeyString]
        public const string sExpressionForNonDerivedAttrib = "Elrevia.Eco.ModelValidatorConsts:sExpressionForNonDerivedAttrib";
        /// <summary>
        /// sErrorHeader, sViolationMessage and sViolationMessageWithDesc are three distinct keys;
        /// the form with a description has a key of its own rather than sharing one.
        /// </summary>
        [TResourceKeyString]
        public const string sErrorHeader = "Elrevia.Eco.ModelValidatorConsts:sErrorHeader";
        [TResourceKeyString]
        public const string sViolationMessage = "Elrevia.Eco.ModelValidatorConsts:sViolationMessage";
        [TResourceKeyString]
        public const string sViolationMessageWithDesc = "Elrevia.Eco.ModelValidatorConsts:sViolationMessageWithDesc";
        [TResourceKeyString]
        public const string sUnsupportedContextType = "Elrevia.Eco.ModelValidatorConsts:sUnsupportedContextType";
        /// <summary>
        /// sMsgInternalError, sMsgError and sMsgException share the sMsg prefix but hold three
        /// separate key texts.
        /// </summary>
        [TResourceKeyString]
        public const string sMsgInternalError = "Elrevia.Eco.ModelValidatorConsts:sMsgInternalError";
        [TResourceKeyString]
        public const string sMsgError = "Elrevia.Eco.ModelValidatorConsts:sMsgError";
        [TResourceKeyString]
        public const string sMsgException = "Elrevia.Eco.ModelValidatorConsts:sMsgException";
        [TResourceKeyString]
        public const string sTypeMismatch = "Elrevia.Eco.ModelValidatorConsts:sTypeMismatch";
        [TResourceKeyString]
        public const string sLogValidatingOCL = "Elrevia.Eco.ModelValidatorConsts:sLogValidatingOCL";
        /// <summary>
        /// The four Respecified keys cross two kinds, attribute and association, with two cases
        /// each, NonDerived and CodeDerived.
        /// </summary>
        [TResourceKeyString]
        public const string sExpressionRespecifiedForNonDerivedAttrib = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForNonDerivedAttrib";
        [TResourceKeyString]
        public const string sExpressionRespecifiedForCodeDerivedAttrib = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForCodeDerivedAttrib";
        [TResourceKeyString]
        public const string sExpressionRespecifiedForNonDerivedAssoc = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForNonDerivedAssoc";
        [TResourceKeyString]
        public const string sExpressionRespecifiedForCodeDerivedAssoc = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForCodeDerivedAssoc";
        /// <summary>
        /// The last four keys share the sValidation prefix: Message, Error, Warning and Hint. Like
        /// the rest, they are plain text constants and carry no severity value in code.
        /// </summary>
        [TResourceKeyString]
        public const string sValidationMessage = "Elrevia.Eco.ModelValidatorConsts:sValidationMessage";
        [TResourceKeyString]
        public const string sValidationError = "Elrevia.Eco.ModelValidatorConsts:sValidationError";
        [TResourceKeyString]
        public const string sValidationWarning = "Elrevia.Eco.ModelValidatorConsts:sValidationWarning";
        [TResourceKeyString]
        public const string sValidationHint = "Elrevia.Eco.ModelValidatorConsts:sValidationHint";

        /// <summary>
        /// C# runs this constructor at most once, before the first call to Initialization. Reading
        /// a key does not run it, because const values are copied into the reader at compile time.
        /// </summary>
        static Unit()
        {
            // RunClassConstructor runs the System unit's constructor at most once, so repeating
            // this elsewhere is harmless. Because it comes first, the System unit is ready before
            // Initialization runs.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// An outside call to Initialization first triggers the static constructor, which calls
        /// Initialization itself, so on that first call the body runs twice. Anything added here
        /// has to give the same result when repeated.
        /// </summary>
        public static void Initialization()
        {
        }
    }
}
