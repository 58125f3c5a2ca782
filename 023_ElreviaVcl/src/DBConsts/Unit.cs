/*
 * Holds a flat table of public string constants, each marked with TResourceKeyStringAttribute,
 * whose values are lookup keys and not display text. The wording each key stands for is not kept
 * here. No method in this class reads the constants. The only runtime code is the static
 * constructor, which makes Elrevia.Delphi.System.Unit initialize first and then calls the empty
 * Initialize hook.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.DBConsts
{
    /// <summary>
    /// Every member is const or static, so no instance is needed. The class is not marked static,
    /// though, so the compiler still gives it a public parameterless constructor.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Every key has the form "Elrevia.Vcl.DBConsts:" followed by the constant's own name. New
        /// entries should keep that pattern so all keys stay unique and predictable.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SInvalidFieldSize = "Elrevia.Vcl.DBConsts:SInvalidFieldSize";
        /// <summary>
        /// An attribute applies only to the declaration directly under it, so each new key needs
        /// its own attribute line.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SInvalidFieldKind = "Elrevia.Vcl.DBConsts:SInvalidFieldKind";
        [TResourceKeyStringAttribute]
        public const string SInvalidFieldRegistration = "Elrevia.Vcl.DBConsts:SInvalidFieldRegistration";
        [TResourceKeyStringAttribute]
        public const string SUnknownFieldType = "Elrevia.Vcl.DBConsts:SUnknownFieldType";
        [TResourceKeyStringAttribute]
        public const string SFieldNameMissing = "Elrevia.Vcl.DBConsts:SFieldNameMissing";
        [TResourceKeyStringAttribute]
        public const string SDuplicateFieldName = "Elrevia.Vcl.DBConsts:SDuplicateFieldName";
        /// <summary>
        /// A const string is copied into each caller's compiled code, so changing a value here
        /// leaves already-built assemblies holding the old string until they are rebuilt.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SFieldNotFound = "Elrevia.Vcl.DBConsts:SFieldNotFound";
        [TResourceKeyStringAttribute]
        public const string SFieldAccessError = "Elrevia.Vcl.DBConsts:SFieldAccessError";
        [TResourceKeyStringAttribute]
        public const string SFieldValueError = "Elrevia.Vcl.DBConsts:SFieldValueError";
        [TResourceKeyStringAttribute]
        public const string SFieldRangeError = "Elrevia.Vcl.DBConsts:SFieldRangeError";
        [TResourceKeyStringAttribute]
        public const string SBcdFieldRangeError = "Elrevia.Vcl.DBConsts:SBcdFieldRangeError";
        /// <summary>
        /// Renaming an identifier does not change its string, and editing a string does not rename
        /// the identifier; both must change together to keep the name-equals-suffix pattern.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SInvalidIntegerValue = "Elrevia.Vcl.DBConsts:SInvalidIntegerValue";
        [TResourceKeyStringAttribute]
        public const string SInvalidBoolValue = "Elrevia.Vcl.DBConsts:SInvalidBoolValue";
        [TResourceKeyStringAttribute]
        public const string SInvalidFloatValue = "Elrevia.Vcl.DBConsts:SInvalidFloatValue";
        [TResourceKeyStringAttribute]
        public const string SFieldTypeMismatch = "Elrevia.Vcl.DBConsts:SFieldTypeMismatch";
        [TResourceKeyStringAttribute]
        public const string SFieldSizeMismatch = "Elrevia.Vcl.DBConsts:SFieldSizeMismatch";
        [TResourceKeyStringAttribute]
        public const string SInvalidVarByteArray = "Elrevia.Vcl.DBConsts:SInvalidVarByteArray";
        [TResourceKeyStringAttribute]
        public const string SFieldOutOfRange = "Elrevia.Vcl.DBConsts:SFieldOutOfRange";
        [TResourceKeyStringAttribute]
        public const string SCantAdjustPrecision = "Elrevia.Vcl.DBConsts:SCantAdjustPrecision";
        [TResourceKeyStringAttribute]
        public const string SFieldRequired = "Elrevia.Vcl.DBConsts:SFieldRequired";
        [TResourceKeyStringAttribute]
        public const string SDataSetMissing = "Elrevia.Vcl.DBConsts:SDataSetMissing";
        [TResourceKeyStringAttribute]
        public const string SInvalidCalcType = "Elrevia.Vcl.DBConsts:SInvalidCalcType";
        [TResourceKeyStringAttribute]
        public const string SFieldReadOnly = "Elrevia.Vcl.DBConsts:SFieldReadOnly";
        /// <summary>
        /// The index-related keys begin here; nothing in this file depends on the order in which
        /// the constants are declared.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SFieldIndexError = "Elrevia.Vcl.DBConsts:SFieldIndexError";
        [TResourceKeyStringAttribute]
        public const string SNoFieldIndexes = "Elrevia.Vcl.DBConsts:SNoFieldIndexes";
        [TResourceKeyStringAttribute]
        public const string SNotIndexField = "Elrevia.Vcl.DBConsts:SNotIndexField";
        [TResourceKeyStringAttribute]
        public const string SIndexFieldMissing = "Elrevia.Vcl.DBConsts:SIndexFieldMissing";
        [TResourceKeyStringAttribute]
        public const string SDuplicateIndexName = "Elrevia.Vcl.DBConsts:SDuplicateIndexName";
        [TResourceKeyStringAttribute]
        public const string SNoIndexForFields = "Elrevia.Vcl.DBConsts:SNoIndexForFields";
        [TResourceKeyStringAttribute]
        public const string SIndexNotFound = "Elrevia.Vcl.DBConsts:SIndexNotFound";
        /// <summary>
        /// A key names only the text; it carries no placeholder count or arguments.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SDuplicateName = "Elrevia.Vcl.DBConsts:SDuplicateName";
        [TResourceKeyStringAttribute]
        public const string SCircularDataLink = "Elrevia.Vcl.DBConsts:SCircularDataLink";
        [TResourceKeyStringAttribute]
        public const string SLookupInfoError = "Elrevia.Vcl.DBConsts:SLookupInfoError";
        [TResourceKeyStringAttribute]
        public const string SNewLookupFieldCaption = "Elrevia.Vcl.DBConsts:SNewLookupFieldCaption";
        [TResourceKeyStringAttribute]
        public const string SDataSourceChange = "Elrevia.Vcl.DBConsts:SDataSourceChange";
        [TResourceKeyStringAttribute]
        public const string SNoNestedMasterSource = "Elrevia.Vcl.DBConsts:SNoNestedMasterSource";
        [TResourceKeyStringAttribute]
        public const string SDataSetOpen = "Elrevia.Vcl.DBConsts:SDataSetOpen";
        [TResourceKeyStringAttribute]
        public const string SNotEditing = "Elrevia.Vcl.DBConsts:SNotEditing";
        [TResourceKeyStringAttribute]
        public const string SDataSetClosed = "Elrevia.Vcl.DBConsts:SDataSetClosed";
        [TResourceKeyStringAttribute]
        public const string SDataSetEmpty = "Elrevia.Vcl.DBConsts:SDataSetEmpty";
        [TResourceKeyStringAttribute]
        public const string SDataSetReadOnly = "Elrevia.Vcl.DBConsts:SDataSetReadOnly";
        [TResourceKeyStringAttribute]
        public const string SNestedDataSetClass = "Elrevia.Vcl.DBConsts:SNestedDataSetClass";
        /// <summary>
        /// The keys from here through SExprEmptyInList share the SExpr prefix in both identifier
        /// and value. A search on that prefix finds this run plus SExprNoAggOnCalcs, which sits
        /// further down.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SExprTermination = "Elrevia.Vcl.DBConsts:SExprTermination";
        [TResourceKeyStringAttribute]
        public const string SExprNameError = "Elrevia.Vcl.DBConsts:SExprNameError";
        [TResourceKeyStringAttribute]
        public const string SExprStringError = "Elrevia.Vcl.DBConsts:SExprStringError";
        [TResourceKeyStringAttribute]
        public const string SExprInvalidChar = "Elrevia.Vcl.DBConsts:SExprInvalidChar";
        [TResourceKeyStringAttribute]
        public const string SExprNoLParen = "Elrevia.Vcl.DBConsts:SExprNoLParen";
        [TResourceKeyStringAttribute]
        public const string SExprNoRParen = "Elrevia.Vcl.DBConsts:SExprNoRParen";
        [TResourceKeyStringAttribute]
        public const string SExprNoRParenOrComma = "Elrevia.Vcl.DBConsts:SExprNoRParenOrComma";
        [TResourceKeyStringAttribute]
        public const string SExprExpected = "Elrevia.Vcl.DBConsts:SExprExpected";
        [TResourceKeyStringAttribute]
        public const string SExprBadField = "Elrevia.Vcl.DBConsts:SExprBadField";
        [TResourceKeyStringAttribute]
        public const string SExprBadNullTest = "Elrevia.Vcl.DBConsts:SExprBadNullTest";
        [TResourceKeyStringAttribute]
        public const string SExprRangeError = "Elrevia.Vcl.DBConsts:SExprRangeError";
        [TResourceKeyStringAttribute]
        public const string SExprNotBoolean = "Elrevia.Vcl.DBConsts:SExprNotBoolean";
        [TResourceKeyStringAttribute]
        public const string SExprIncorrect = "Elrevia.Vcl.DBConsts:SExprIncorrect";
        [TResourceKeyStringAttribute]
        public const string SExprNothing = "Elrevia.Vcl.DBConsts:SExprNothing";
        [TResourceKeyStringAttribute]
        public const string SExprTypeMis = "Elrevia.Vcl.DBConsts:SExprTypeMis";
        [TResourceKeyStringAttribute]
        public const string SExprBadScope = "Elrevia.Vcl.DBConsts:SExprBadScope";
        [TResourceKeyStringAttribute]
        public const string SExprNoArith = "Elrevia.Vcl.DBConsts:SExprNoArith";
        [TResourceKeyStringAttribute]
        public const string SExprNotAgg = "Elrevia.Vcl.DBConsts:SExprNotAgg";
        [TResourceKeyStringAttribute]
        public const string SExprBadConst = "Elrevia.Vcl.DBConsts:SExprBadConst";
        [TResourceKeyStringAttribute]
        public const string SExprNoAggFilter = "Elrevia.Vcl.DBConsts:SExprNoAggFilter";
        [TResourceKeyStringAttribute]
        public const string SExprEmptyInList = "Elrevia.Vcl.DBConsts:SExprEmptyInList";
        [TResourceKeyStringAttribute]
        public const string SInvalidKeywordUse = "Elrevia.Vcl.DBConsts:SInvalidKeywordUse";
        /// <summary>
        /// STextFalse and STextTrue are separate keys; the words they resolve to for false and true
        /// are not held in this file.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string STextFalse = "Elrevia.Vcl.DBConsts:STextFalse";
        [TResourceKeyStringAttribute]
        public const string STextTrue = "Elrevia.Vcl.DBConsts:STextTrue";
        [TResourceKeyStringAttribute]
        public const string SParameterNotFound = "Elrevia.Vcl.DBConsts:SParameterNotFound";
        [TResourceKeyStringAttribute]
        public const string SInvalidVersion = "Elrevia.Vcl.DBConsts:SInvalidVersion";
        [TResourceKeyStringAttribute]
        public const string SParamTooBig = "Elrevia.Vcl.DBConsts:SParamTooBig";
        [TResourceKeyStringAttribute]
        public const string SBadFieldType = "Elrevia.Vcl.DBConsts:SBadFieldType";
        [TResourceKeyStringAttribute]
        public const string SAggActive = "Elrevia.Vcl.DBConsts:SAggActive";
        [TResourceKeyStringAttribute]
        public const string SProviderSQLNotSupported = "Elrevia.Vcl.DBConsts:SProviderSQLNotSupported";
        [TResourceKeyStringAttribute]
        public const string SProviderExecuteNotSupported = "Elrevia.Vcl.DBConsts:SProviderExecuteNotSupported";
        [TResourceKeyStringAttribute]
        public const string SExprNoAggOnCalcs = "Elrevia.Vcl.DBConsts:SExprNoAggOnCalcs";
        /// <summary>
        /// Keys are compared as whole strings, so one that differs by a single word, such as
        /// SRecordChanged against SRecordNotFound, never matches the other.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SRecordChanged = "Elrevia.Vcl.DBConsts:SRecordChanged";
        [TResourceKeyStringAttribute]
        public const string SDataSetUnidirectional = "Elrevia.Vcl.DBConsts:SDataSetUnidirectional";
        [TResourceKeyStringAttribute]
        public const string SUnassignedVar = "Elrevia.Vcl.DBConsts:SUnassignedVar";
        [TResourceKeyStringAttribute]
        public const string SRecordNotFound = "Elrevia.Vcl.DBConsts:SRecordNotFound";
        [TResourceKeyStringAttribute]
        public const string SFileNameBlank = "Elrevia.Vcl.DBConsts:SFileNameBlank";
        [TResourceKeyStringAttribute]
        public const string SFieldNameTooLarge = "Elrevia.Vcl.DBConsts:SFieldNameTooLarge";
        [TResourceKeyStringAttribute]
        public const string SBcdOverflow = "Elrevia.Vcl.DBConsts:SBcdOverflow";
        [TResourceKeyStringAttribute]
        public const string SInvalidBcdValue = "Elrevia.Vcl.DBConsts:SInvalidBcdValue";
        [TResourceKeyStringAttribute]
        public const string SInvalidFormatType = "Elrevia.Vcl.DBConsts:SInvalidFormatType";
        /// <summary>
        /// SCouldNotParseTimeStamp and SInvalidSqlTimeStamp belong to the SQL timestamp code in
        /// Elrevia.Vcl.SqlTimSt. Renaming either key means updating both places.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SCouldNotParseTimeStamp = "Elrevia.Vcl.DBConsts:SCouldNotParseTimeStamp";
        [TResourceKeyStringAttribute]
        public const string SInvalidSqlTimeStamp = "Elrevia.Vcl.DBConsts:SInvalidSqlTimeStamp";
        /// <summary>
        /// The single-record and multiple-record delete prompts are separate keys, so their wording
        /// can differ independently.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SDeleteRecordQuestion = "Elrevia.Vcl.DBConsts:SDeleteRecordQuestion";
        [TResourceKeyStringAttribute]
        public const string SDeleteMultipleRecordsQuestion = "Elrevia.Vcl.DBConsts:SDeleteMultipleRecordsQuestion";
        [TResourceKeyStringAttribute]
        public const string STooManyColumns = "Elrevia.Vcl.DBConsts:STooManyColumns";
        /// <summary>
        /// From here to SNew the identifiers are short, common words. Their values still carry the
        /// full prefix, which keeps them distinct from any key outside it.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SSkip = "Elrevia.Vcl.DBConsts:SSkip";
        [TResourceKeyStringAttribute]
        public const string SAbort = "Elrevia.Vcl.DBConsts:SAbort";
        [TResourceKeyStringAttribute]
        public const string SMerge = "Elrevia.Vcl.DBConsts:SMerge";
        [TResourceKeyStringAttribute]
        public const string SCorrect = "Elrevia.Vcl.DBConsts:SCorrect";
        [TResourceKeyStringAttribute]
        public const string SCancel = "Elrevia.Vcl.DBConsts:SCancel";
        [TResourceKeyStringAttribute]
        public const string SRefresh = "Elrevia.Vcl.DBConsts:SRefresh";
        [TResourceKeyStringAttribute]
        public const string SModified = "Elrevia.Vcl.DBConsts:SModified";
        [TResourceKeyStringAttribute]
        public const string SInserted = "Elrevia.Vcl.DBConsts:SInserted";
        [TResourceKeyStringAttribute]
        public const string SDeleted = "Elrevia.Vcl.DBConsts:SDeleted";
        [TResourceKeyStringAttribute]
        public const string SCaption = "Elrevia.Vcl.DBConsts:SCaption";
        [TResourceKeyStringAttribute]
        public const string SUnchanged = "Elrevia.Vcl.DBConsts:SUnchanged";
        [TResourceKeyStringAttribute]
        public const string SBinary = "Elrevia.Vcl.DBConsts:SBinary";
        [TResourceKeyStringAttribute]
        public const string SAdt = "Elrevia.Vcl.DBConsts:SAdt";
        [TResourceKeyStringAttribute]
        public const string SArray = "Elrevia.Vcl.DBConsts:SArray";
        [TResourceKeyStringAttribute]
        public const string SFieldName = "Elrevia.Vcl.DBConsts:SFieldName";
        [TResourceKeyStringAttribute]
        public const string SOriginal = "Elrevia.Vcl.DBConsts:SOriginal";
        [TResourceKeyStringAttribute]
        public const string SConflict = "Elrevia.Vcl.DBConsts:SConflict";
        [TResourceKeyStringAttribute]
        public const string SValue = "Elrevia.Vcl.DBConsts:SValue";
        [TResourceKeyStringAttribute]
        public const string SNoData = "Elrevia.Vcl.DBConsts:SNoData";
        [TResourceKeyStringAttribute]
        public const string SNew = "Elrevia.Vcl.DBConsts:SNew";
        /// <summary>
        /// SBufferNotBCD ends the list; a key added after it should keep the attribute and the
        /// prefix like the others.
        /// </summary>
        [TResourceKeyStringAttribute]
        public const string SBufferNotBCD = "Elrevia.Vcl.DBConsts:SBufferNotBCD";

        /// <summary>
        /// The body is empty, so calling it again does nothing. Calling any static method also
        /// triggers the static constructor, so this public method can force initialization.
        /// </summary>
        public static void Initialize()
        {
        }


        /// <summary>
        /// Runs at most once, on first call to Initialize or first use of a non-const static
        /// member. Reading the constants does not trigger it, because their values are compiled
        /// into the caller.
        /// </summary>
        static Unit()
        {
            // Asks the runtime to run Elrevia.Delphi.System.Unit's static constructor now, before
            // Initialize. If it has already run, the call does nothing.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            // Placed after the dependency call, so anything added to Initialize runs after that
            // type's initialization has been requested.
            Unit.Initialize();
        }
    }
}
