/*
 * Declares one class of public string constants: a long run of resource keys, each marked with
 * TResourceKeyString, followed by three unmarked operation names. Nothing in the class reads these
 * values; they are plain data for other code. The static constructor ties this type's setup to
 * Elrevia.Delphi.System.Unit by making that type's initializer finish first, then calls clu. The
 * two using directives supply RuntimeHelpers for that step and the TResourceKeyString attribute
 * used on the key fields.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BORepresentationConst
{
    /// <summary>
    /// Holds the resource key strings for this layer's error and log messages. Every key has the
    /// same shape: the namespace, a colon, then the field name. For example, sStateError maps to
    /// "Elrevia.Eco.Internal.BORepresentationConst:sStateError". The string is the key, and the
    /// field is only its C# name. Renaming a field leaves the key text as it was, and editing the
    /// text changes the key even if the field keeps its name. All members are const, so other
    /// assemblies compile these values into their own code. A changed value only reaches them once
    /// they are rebuilt.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// The key fields need no particular order, because each is reached by its own name and
        /// holds its own full value. A new key can go anywhere in this list without changing any
        /// other key.
        /// </summary>
        [TResourceKeyString()]
        public const string sAssignValueUnknownSource = "Elrevia.Eco.Internal.BORepresentationConst:sAssignValueUnknownSource";
        /// <summary>
        /// Every key starts with the same 43-character prefix: the namespace plus the colon. The
        /// namespace itself contains no colon, so splitting a key at its first colon gives back the
        /// field name. For this key that is 43 characters plus the 23 of sStringValidationFailed,
        /// giving a 66-character string.
        /// </summary>
        [TResourceKeyString()]
        public const string sStringValidationFailed = "Elrevia.Eco.Internal.BORepresentationConst:sStringValidationFailed";
        /// <summary>
        /// This key is separate from sCommitTransactionNotStarted and
        /// sRollbackTransactionNotStarted further down. None of the three values is a leading part
        /// of another, so each one needs its own resource entry.
        /// </summary>
        [TResourceKeyString()]
        public const string sTransactionNotAllowedToCommit = "Elrevia.Eco.Internal.BORepresentationConst:sTransactionNotAllowedToCommit";
        /// <summary>
        /// This key and the next one differ only in Delete versus Modify. An entry written for one
        /// will never be found under the other.
        /// </summary>
        [TResourceKeyString()]
        public const string sStartDeletePreconditionNotMet = "Elrevia.Eco.Internal.BORepresentationConst:sStartDeletePreconditionNotMet";
        [TResourceKeyString()]
        public const string sStartModifyPreconditionNotMet = "Elrevia.Eco.Internal.BORepresentationConst:sStartModifyPreconditionNotMet";
        [TResourceKeyString()]
        public const string sClassTypeCanNotBeCreated = "Elrevia.Eco.Internal.BORepresentationConst:sClassTypeCanNotBeCreated";
        /// <summary>
        /// sCantCreateNewElement here and sCannotCreateNewElements four fields below are two
        /// different keys. They differ in Cant versus Cannot and in the trailing s, and neither
        /// string is a leading part of the other.
        /// </summary>
        [TResourceKeyString()]
        public const string sCantCreateNewElement = "Elrevia.Eco.Internal.BORepresentationConst:sCantCreateNewElement";
        [TResourceKeyString()]
        public const string sRoleNotQualified = "Elrevia.Eco.Internal.BORepresentationConst:sRoleNotQualified";
        [TResourceKeyString()]
        public const string sCannotCreateNewElements = "Elrevia.Eco.Internal.BORepresentationConst:sCannotCreateNewElements";
        [TResourceKeyString()]
        public const string sInvalidValue = "Elrevia.Eco.Internal.BORepresentationConst:sInvalidValue";
        [TResourceKeyString()]
        public const string sStringTooLong = "Elrevia.Eco.Internal.BORepresentationConst:sStringTooLong";
        /// <summary>
        /// This key is distinct from sGetBoldMembersIndexOutOfRange further down. The shorter name
        /// occurs inside the longer one, but the two key texts differ right after the colon, so
        /// neither matches the other.
        /// </summary>
        [TResourceKeyString()]
        public const string sIndexOutOfRange = "Elrevia.Eco.Internal.BORepresentationConst:sIndexOutOfRange";
        [TResourceKeyString()]
        public const string sUnknownStringValue = "Elrevia.Eco.Internal.BORepresentationConst:sUnknownStringValue";
        [TResourceKeyString()]
        public const string sValuesNotInitialized = "Elrevia.Eco.Internal.BORepresentationConst:sValuesNotInitialized";
        /// <summary>
        /// sNullNotAllowed and sNullValueNotAllowed, further down, are separate keys with separate
        /// values. Choosing one over the other changes which resource text a lookup finds.
        /// </summary>
        [TResourceKeyString()]
        public const string sNullNotAllowed = "Elrevia.Eco.Internal.BORepresentationConst:sNullNotAllowed";
        /// <summary>
        /// The two sIllegalValue keys here and sIllegalInitialValue further down share only part of
        /// their names. No field in this class has sIllegalValue alone as its name part.
        /// </summary>
        [TResourceKeyString()]
        public const string sIllegalValueDBProblem = "Elrevia.Eco.Internal.BORepresentationConst:sIllegalValueDBProblem";
        [TResourceKeyString()]
        public const string sIllegalValueCannotRead = "Elrevia.Eco.Internal.BORepresentationConst:sIllegalValueCannotRead";
        [TResourceKeyString()]
        public const string sInvalidConstraint = "Elrevia.Eco.Internal.BORepresentationConst:sInvalidConstraint";
        [TResourceKeyString()]
        public const string sUnknownConstraintType = "Elrevia.Eco.Internal.BORepresentationConst:sUnknownConstraintType";
        [TResourceKeyString()]
        public const string sConstraintNotBoolean = "Elrevia.Eco.Internal.BORepresentationConst:sConstraintNotBoolean";
        [TResourceKeyString()]
        public const string sCannotFetchLinkFromMultipleSystems = "Elrevia.Eco.Internal.BORepresentationConst:sCannotFetchLinkFromMultipleSystems";
        [TResourceKeyString()]
        public const string sNoCommonSuperClass = "Elrevia.Eco.Internal.BORepresentationConst:sNoCommonSuperClass";
        [TResourceKeyString()]
        public const string sNoSuchRoleInClass = "Elrevia.Eco.Internal.BORepresentationConst:sNoSuchRoleInClass";
        [TResourceKeyString()]
        public const string sNoPersistenceControllerAvailable = "Elrevia.Eco.Internal.BORepresentationConst:sNoPersistenceControllerAvailable";
        [TResourceKeyString()]
        public const string sCannotUpdateInTransaction = "Elrevia.Eco.Internal.BORepresentationConst:sCannotUpdateInTransaction";
        [TResourceKeyString()]
        public const string sCannotUpdateLocksNotHeld = "Elrevia.Eco.Internal.BORepresentationConst:sCannotUpdateLocksNotHeld";
        [TResourceKeyString()]
        public const string sStartUpdateFailed = "Elrevia.Eco.Internal.BORepresentationConst:sStartUpdateFailed";
        /// <summary>
        /// The key text keeps the capital T in sSetSTringRepresentation exactly as written. A
        /// case-sensitive comparison, which is how C# string equality works, will not match it to a
        /// spelling with a lower-case t, such as the one in sSetStringRepresentation near the end
        /// of the class.
        /// </summary>
        [TResourceKeyString()]
        public const string sSetSTringRepresentationWrongMimeType = "Elrevia.Eco.Internal.BORepresentationConst:sSetSTringRepresentationWrongMimeType";
        [TResourceKeyString()]
        public const string sRelatedRoleNotLoaded = "Elrevia.Eco.Internal.BORepresentationConst:sRelatedRoleNotLoaded";
        [TResourceKeyString()]
        public const string sRelatedObjectNotLoaded = "Elrevia.Eco.Internal.BORepresentationConst:sRelatedObjectNotLoaded";
        [TResourceKeyString()]
        public const string sNoClassCalled = "Elrevia.Eco.Internal.BORepresentationConst:sNoClassCalled";
        [TResourceKeyString()]
        public const string sNoAttributeCalled = "Elrevia.Eco.Internal.BORepresentationConst:sNoAttributeCalled";
        [TResourceKeyString()]
        public const string sFollowedClassNotAnInteger = "Elrevia.Eco.Internal.BORepresentationConst:sFollowedClassNotAnInteger";
        [TResourceKeyString()]
        public const string sFollowedClassNotAnAttribute = "Elrevia.Eco.Internal.BORepresentationConst:sFollowedClassNotAnAttribute";
        [TResourceKeyString()]
        public const string sNoValuesInValueSetList = "Elrevia.Eco.Internal.BORepresentationConst:sNoValuesInValueSetList";
        [TResourceKeyString()]
        public const string sUnsupportedMode = "Elrevia.Eco.Internal.BORepresentationConst:sUnsupportedMode";
        [TResourceKeyString()]
        public const string sStateError = "Elrevia.Eco.Internal.BORepresentationConst:sStateError";
        [TResourceKeyString()]
        public const string sStringRepresentationNotSupported = "Elrevia.Eco.Internal.BORepresentationConst:sStringRepresentationNotSupported";
        /// <summary>
        /// This key and the seven after it, up to sMLBootStrapProblem, form a group of eight. Only
        /// seven of them have a name part that starts with sML, because this one starts with sOnly.
        /// A filter on ":sML" therefore finds seven keys, not eight.
        /// </summary>
        [TResourceKeyString()]
        public const string sOnlyMLStringsAllowed = "Elrevia.Eco.Internal.BORepresentationConst:sOnlyMLStringsAllowed";
        [TResourceKeyString()]
        public const string sMLClassRequired = "Elrevia.Eco.Internal.BORepresentationConst:sMLClassRequired";
        [TResourceKeyString()]
        public const string sMLAttributeRequired = "Elrevia.Eco.Internal.BORepresentationConst:sMLAttributeRequired";
        [TResourceKeyString()]
        public const string sMLAttributeWrongType = "Elrevia.Eco.Internal.BORepresentationConst:sMLAttributeWrongType";
        [TResourceKeyString()]
        public const string sMLIntegerMemberMissing = "Elrevia.Eco.Internal.BORepresentationConst:sMLIntegerMemberMissing";
        [TResourceKeyString()]
        public const string sMLIntegerMemberWrongType = "Elrevia.Eco.Internal.BORepresentationConst:sMLIntegerMemberWrongType";
        [TResourceKeyString()]
        public const string sMLIllegalLanguageName = "Elrevia.Eco.Internal.BORepresentationConst:sMLIllegalLanguageName";
        [TResourceKeyString()]
        public const string sMLBootStrapProblem = "Elrevia.Eco.Internal.BORepresentationConst:sMLBootStrapProblem";
        [TResourceKeyString()]
        public const string sSystemHandleMissing = "Elrevia.Eco.Internal.BORepresentationConst:sSystemHandleMissing";
        [TResourceKeyString()]
        public const string sSystemHandleInactive = "Elrevia.Eco.Internal.BORepresentationConst:sSystemHandleInactive";
        [TResourceKeyString()]
        public const string sClassNotFoundInSystem = "Elrevia.Eco.Internal.BORepresentationConst:sClassNotFoundInSystem";
        [TResourceKeyString()]
        public const string sClassIsAbstract = "Elrevia.Eco.Internal.BORepresentationConst:sClassIsAbstract";
        [TResourceKeyString()]
        public const string sClassIsLinkClass = "Elrevia.Eco.Internal.BORepresentationConst:sClassIsLinkClass";
        [TResourceKeyString()]
        public const string sRegionHasWrongRootClass = "Elrevia.Eco.Internal.BORepresentationConst:sRegionHasWrongRootClass";
        /// <summary>
        /// The three sRegionLog keys have the same namespace-colon-name shape as the error keys
        /// around them. Nothing in a key's value marks it as a log message rather than an error
        /// message; only the name part differs.
        /// </summary>
        [TResourceKeyString()]
        public const string sRegionLogAddedRegions = "Elrevia.Eco.Internal.BORepresentationConst:sRegionLogAddedRegions";
        [TResourceKeyString()]
        public const string sRegionLogExpandingParents = "Elrevia.Eco.Internal.BORepresentationConst:sRegionLogExpandingParents";
        [TResourceKeyString()]
        public const string sRegionLogExpandingSubregions = "Elrevia.Eco.Internal.BORepresentationConst:sRegionLogExpandingSubregions";
        /// <summary>
        /// This key opens a run of ten keys whose name part starts with sParse, ending at
        /// sParseUndefinedReference. They sit together here, but since order carries no meaning, a
        /// parse key placed anywhere else would work the same way.
        /// </summary>
        [TResourceKeyString()]
        public const string sParseErrorMessage = "Elrevia.Eco.Internal.BORepresentationConst:sParseErrorMessage";
        [TResourceKeyString()]
        public const string sParseWrongToken = "Elrevia.Eco.Internal.BORepresentationConst:sParseWrongToken";
        /// <summary>
        /// The key text uses the spelling sParseClasNameExpected exactly as written. A resource
        /// entry or a lookup must use the same spelling to match.
        /// </summary>
        [TResourceKeyString()]
        public const string sParseClasNameExpected = "Elrevia.Eco.Internal.BORepresentationConst:sParseClasNameExpected";
        [TResourceKeyString()]
        public const string sParseMemberNameExpected = "Elrevia.Eco.Internal.BORepresentationConst:sParseMemberNameExpected";
        [TResourceKeyString()]
        public const string sParseRegionNameExpected = "Elrevia.Eco.Internal.BORepresentationConst:sParseRegionNameExpected";
        /// <summary>
        /// The key keeps its mixed capitals, Nota and OfY, as they stand. The same holds for
        /// sXisNotaValidY further down, so resource entries must copy this casing exactly.
        /// </summary>
        [TResourceKeyString()]
        public const string sParseXNotaMemberOfY = "Elrevia.Eco.Internal.BORepresentationConst:sParseXNotaMemberOfY";
        [TResourceKeyString()]
        public const string sParseMemberNotARole = "Elrevia.Eco.Internal.BORepresentationConst:sParseMemberNotARole";
        [TResourceKeyString()]
        public const string sParseMultipleDefinitions = "Elrevia.Eco.Internal.BORepresentationConst:sParseMultipleDefinitions";
        [TResourceKeyString()]
        public const string sParseUnknownClassName = "Elrevia.Eco.Internal.BORepresentationConst:sParseUnknownClassName";
        [TResourceKeyString()]
        public const string sParseUndefinedReference = "Elrevia.Eco.Internal.BORepresentationConst:sParseUndefinedReference";
        [TResourceKeyString()]
        public const string sActivateWithoutSystem = "Elrevia.Eco.Internal.BORepresentationConst:sActivateWithoutSystem";
        [TResourceKeyString()]
        public const string sCannotCompareNonSingleRoles = "Elrevia.Eco.Internal.BORepresentationConst:sCannotCompareNonSingleRoles";
        [TResourceKeyString()]
        public const string sLocatorInList = "Elrevia.Eco.Internal.BORepresentationConst:sLocatorInList";
        [TResourceKeyString()]
        public const string sUnexpectedControllerType = "Elrevia.Eco.Internal.BORepresentationConst:sUnexpectedControllerType";
        /// <summary>
        /// This key and the six after it, through sCannotSetLinkObjectReference, make up the seven
        /// keys whose name part mentions LinkObject. Five of them name a list action: Add, Insert,
        /// Move, Remove, and ModifyDirectly. Each has its own value.
        /// </summary>
        [TResourceKeyString()]
        public const string sCannotChangeLinkObject = "Elrevia.Eco.Internal.BORepresentationConst:sCannotChangeLinkObject";
        [TResourceKeyString()]
        public const string sCannotAddToLinkObjectList = "Elrevia.Eco.Internal.BORepresentationConst:sCannotAddToLinkObjectList";
        [TResourceKeyString()]
        public const string sCannotInsertInLinkObjectList = "Elrevia.Eco.Internal.BORepresentationConst:sCannotInsertInLinkObjectList";
        [TResourceKeyString()]
        public const string sCannotMoveInLinkObjectList = "Elrevia.Eco.Internal.BORepresentationConst:sCannotMoveInLinkObjectList";
        [TResourceKeyString()]
        public const string sCannotRemoveFromLinkObjectList = "Elrevia.Eco.Internal.BORepresentationConst:sCannotRemoveFromLinkObjectList";
        [TResourceKeyString()]
        public const string sCannotModifyLinkObjectListDirectly = "Elrevia.Eco.Internal.BORepresentationConst:sCannotModifyLinkObjectListDirectly";
        [TResourceKeyString()]
        public const string sCannotSetLinkObjectReference = "Elrevia.Eco.Internal.BORepresentationConst:sCannotSetLinkObjectReference";
        /// <summary>
        /// sFailureMessage, sErrorString and sInternalError further down each have their own value,
        /// and none is a leading part of another. Picking one of them selects a different resource
        /// entry.
        /// </summary>
        [TResourceKeyString()]
        public const string sFailureMessage = "Elrevia.Eco.Internal.BORepresentationConst:sFailureMessage";
        [TResourceKeyString()]
        public const string sLocatorCannotDestroy = "Elrevia.Eco.Internal.BORepresentationConst:sLocatorCannotDestroy";
        /// <summary>
        /// Four keys end in ClassNotFound: this one, sCreateByTypeClassNotFound,
        /// sGetByExpressionClassNotFound, and sClassInformationNotFound. A fifth,
        /// sGetAllInClassClassNotInSystem, ends differently. All five are separate values.
        /// </summary>
        [TResourceKeyString()]
        public const string sCreateByExpressionClassNotFound = "Elrevia.Eco.Internal.BORepresentationConst:sCreateByExpressionClassNotFound";
        [TResourceKeyString()]
        public const string sCreateByTypeClassNotFound = "Elrevia.Eco.Internal.BORepresentationConst:sCreateByTypeClassNotFound";
        [TResourceKeyString()]
        public const string sCannotCreateApproximate = "Elrevia.Eco.Internal.BORepresentationConst:sCannotCreateApproximate";
        [TResourceKeyString()]
        public const string sGetByExpressionClassNotFound = "Elrevia.Eco.Internal.BORepresentationConst:sGetByExpressionClassNotFound";
        [TResourceKeyString()]
        public const string sGetAllInClassClassNotInSystem = "Elrevia.Eco.Internal.BORepresentationConst:sGetAllInClassClassNotInSystem";
        [TResourceKeyString()]
        public const string sAllowObjectDestructionMatchingCallMissing = "Elrevia.Eco.Internal.BORepresentationConst:sAllowObjectDestructionMatchingCallMissing";
        [TResourceKeyString()]
        public const string sObjectNotDestroyable = "Elrevia.Eco.Internal.BORepresentationConst:sObjectNotDestroyable";
        [TResourceKeyString()]
        public const string sCommitTransactionNotStarted = "Elrevia.Eco.Internal.BORepresentationConst:sCommitTransactionNotStarted";
        [TResourceKeyString()]
        public const string sRollbackTransactionNotStarted = "Elrevia.Eco.Internal.BORepresentationConst:sRollbackTransactionNotStarted";
        /// <summary>
        /// The three sSystemDestroy keys differ only after the sSystemDestroy stem. A lookup must
        /// use the full key, because sSystemDestroy on its own is not a key in this class.
        /// </summary>
        [TResourceKeyString()]
        public const string sSystemDestroyInTransaction = "Elrevia.Eco.Internal.BORepresentationConst:sSystemDestroyInTransaction";
        [TResourceKeyString()]
        public const string sSystemDestroyRollbackExists = "Elrevia.Eco.Internal.BORepresentationConst:sSystemDestroyRollbackExists";
        [TResourceKeyString()]
        public const string sSystemDestroyDirtyObjects = "Elrevia.Eco.Internal.BORepresentationConst:sSystemDestroyDirtyObjects";
        [TResourceKeyString()]
        public const string sCantChangeTransactionMode = "Elrevia.Eco.Internal.BORepresentationConst:sCantChangeTransactionMode";
        [TResourceKeyString()]
        public const string sCantChangeLockHandler = "Elrevia.Eco.Internal.BORepresentationConst:sCantChangeLockHandler";
        [TResourceKeyString()]
        public const string sGetBoldMembersIndexOutOfRange = "Elrevia.Eco.Internal.BORepresentationConst:sGetBoldMembersIndexOutOfRange";
        [TResourceKeyString()]
        public const string sProxyClassNotImplemented = "Elrevia.Eco.Internal.BORepresentationConst:sProxyClassNotImplemented";
        /// <summary>
        /// sCantInstansiateAbstract and sCantInstantiateImported spell their shared stem
        /// differently, as their key texts show. A lookup built by joining one common stem with
        /// Abstract or Imported would match at most one of the two.
        /// </summary>
        [TResourceKeyString()]
        public const string sCantInstansiateAbstract = "Elrevia.Eco.Internal.BORepresentationConst:sCantInstansiateAbstract";
        [TResourceKeyString()]
        public const string sCantInstantiateImported = "Elrevia.Eco.Internal.BORepresentationConst:sCantInstantiateImported";
        [TResourceKeyString()]
        public const string sNoDefaultSystem = "Elrevia.Eco.Internal.BORepresentationConst:sNoDefaultSystem";
        [TResourceKeyString()]
        public const string sCantCreateWithoutGeneratedCode = "Elrevia.Eco.Internal.BORepresentationConst:sCantCreateWithoutGeneratedCode";
        [TResourceKeyString()]
        public const string sClassInformationNotFound = "Elrevia.Eco.Internal.BORepresentationConst:sClassInformationNotFound";
        [TResourceKeyString()]
        public const string sCannotCreateAssociationClass = "Elrevia.Eco.Internal.BORepresentationConst:sCannotCreateAssociationClass";
        [TResourceKeyString()]
        public const string sCannotDestroyDirectly = "Elrevia.Eco.Internal.BORepresentationConst:sCannotDestroyDirectly";
        [TResourceKeyString()]
        public const string sNoPersistentMembers = "Elrevia.Eco.Internal.BORepresentationConst:sNoPersistentMembers";
        [TResourceKeyString()]
        public const string sObjectIsReadOnly = "Elrevia.Eco.Internal.BORepresentationConst:sObjectIsReadOnly";
        [TResourceKeyString()]
        public const string sObjectIsRelated = "Elrevia.Eco.Internal.BORepresentationConst:sObjectIsRelated";
        [TResourceKeyString()]
        public const string sObjectIsDirty = "Elrevia.Eco.Internal.BORepresentationConst:sObjectIsDirty";
        [TResourceKeyString()]
        public const string sNoMemberWithName = "Elrevia.Eco.Internal.BORepresentationConst:sNoMemberWithName";
        [TResourceKeyString()]
        public const string sUnknownCompareType = "Elrevia.Eco.Internal.BORepresentationConst:sUnknownCompareType";
        [TResourceKeyString()]
        public const string sCannotMakePersistent = "Elrevia.Eco.Internal.BORepresentationConst:sCannotMakePersistent";
        [TResourceKeyString()]
        public const string sCannotMakeLinkPersistent = "Elrevia.Eco.Internal.BORepresentationConst:sCannotMakeLinkPersistent";
        /// <summary>
        /// The three ToBeRemoved keys vary by what was touched (Accessed or Modified) and by Member
        /// or Object. This class has no key combining Modified with Object.
        /// </summary>
        [TResourceKeyString()]
        public const string sAccessedMemberToBeRemoved = "Elrevia.Eco.Internal.BORepresentationConst:sAccessedMemberToBeRemoved";
        [TResourceKeyString()]
        public const string sModifiedMemberToBeRemoved = "Elrevia.Eco.Internal.BORepresentationConst:sModifiedMemberToBeRemoved";
        [TResourceKeyString()]
        public const string sAccessedObjectToBeRemoved = "Elrevia.Eco.Internal.BORepresentationConst:sAccessedObjectToBeRemoved";
        /// <summary>
        /// sCannotInvalidateDirty and sCannotInvalidateTransient further down share the
        /// sCannotInvalidate stem. Neither is a leading part of the other, so each one has its own
        /// entry.
        /// </summary>
        [TResourceKeyString()]
        public const string sCannotInvalidateDirty = "Elrevia.Eco.Internal.BORepresentationConst:sCannotInvalidateDirty";
        [TResourceKeyString()]
        public const string sCannotDiscardInTransaction = "Elrevia.Eco.Internal.BORepresentationConst:sCannotDiscardInTransaction";
        /// <summary>
        /// The four sValidate keys run from this one to sValidateTypeMismatch. A filter on
        /// ":sValidate" finds exactly these four; sStringValidationFailed does not match, because
        /// its name part starts with sString.
        /// </summary>
        [TResourceKeyString()]
        public const string sValidateUnableToAccessMember = "Elrevia.Eco.Internal.BORepresentationConst:sValidateUnableToAccessMember";
        [TResourceKeyString()]
        public const string sValidateMemberMissing = "Elrevia.Eco.Internal.BORepresentationConst:sValidateMemberMissing";
        [TResourceKeyString()]
        public const string sValidateIndexesUnsynched = "Elrevia.Eco.Internal.BORepresentationConst:sValidateIndexesUnsynched";
        [TResourceKeyString()]
        public const string sValidateTypeMismatch = "Elrevia.Eco.Internal.BORepresentationConst:sValidateTypeMismatch";
        [TResourceKeyString()]
        public const string sElementIsConstant = "Elrevia.Eco.Internal.BORepresentationConst:sElementIsConstant";
        [TResourceKeyString()]
        public const string sElementIsValue = "Elrevia.Eco.Internal.BORepresentationConst:sElementIsValue";
        [TResourceKeyString()]
        public const string sFailedToDerive = "Elrevia.Eco.Internal.BORepresentationConst:sFailedToDerive";
        [TResourceKeyString()]
        public const string sOCLExpression = "Elrevia.Eco.Internal.BORepresentationConst:sOCLExpression";
        [TResourceKeyString()]
        public const string sErrorString = "Elrevia.Eco.Internal.BORepresentationConst:sErrorString";
        [TResourceKeyString()]
        public const string sProbablyDoesNotConform = "Elrevia.Eco.Internal.BORepresentationConst:sProbablyDoesNotConform";
        [TResourceKeyString()]
        public const string sMemberIsImmutable = "Elrevia.Eco.Internal.BORepresentationConst:sMemberIsImmutable";
        /// <summary>
        /// This key is the leading part of sMemberIsReadOnlyDerived. A StartsWith or prefix match
        /// on this key would also hit the longer one, so lookups have to compare whole keys.
        /// </summary>
        [TResourceKeyString()]
        public const string sMemberIsReadOnly = "Elrevia.Eco.Internal.BORepresentationConst:sMemberIsReadOnly";
        [TResourceKeyString()]
        public const string sMemberIsReadOnlyDerived = "Elrevia.Eco.Internal.BORepresentationConst:sMemberIsReadOnlyDerived";
        [TResourceKeyString()]
        public const string sMemberIsHistorical = "Elrevia.Eco.Internal.BORepresentationConst:sMemberIsHistorical";
        [TResourceKeyString()]
        public const string sCannotInvalidateTransient = "Elrevia.Eco.Internal.BORepresentationConst:sCannotInvalidateTransient";
        [TResourceKeyString()]
        public const string sObjectUnsavedCannotDiscardSingleMember = "Elrevia.Eco.Internal.BORepresentationConst:sObjectUnsavedCannotDiscardSingleMember";
        [TResourceKeyString()]
        public const string sProxyClassNotImplementIBoldValue = "Elrevia.Eco.Internal.BORepresentationConst:sProxyClassNotImplementIBoldValue";
        [TResourceKeyString()]
        public const string sAssignContentValueFromElementUnknownSource = "Elrevia.Eco.Internal.BORepresentationConst:sAssignContentValueFromElementUnknownSource";
        [TResourceKeyString()]
        public const string sInternalError = "Elrevia.Eco.Internal.BORepresentationConst:sInternalError";
        /// <summary>
        /// Key names use both Null and Nil. sAccessToNull, sNullNotAllowed and sNullValueNotAllowed
        /// say Null, while sElementIsNil, sIDIsNil, sInvalidBoldTypeNil, sNilArgument and
        /// sFeatureAccessOnNilObject say Nil. A search for one word misses the other set.
        /// </summary>
        [TResourceKeyString()]
        public const string sAccessToNull = "Elrevia.Eco.Internal.BORepresentationConst:sAccessToNull";
        [TResourceKeyString()]
        public const string sObjectIDIsInternal = "Elrevia.Eco.Internal.BORepresentationConst:sObjectIDIsInternal";
        [TResourceKeyString()]
        public const string sNullValueNotAllowed = "Elrevia.Eco.Internal.BORepresentationConst:sNullValueNotAllowed";
        [TResourceKeyString()]
        public const string sXisNotaValidY = "Elrevia.Eco.Internal.BORepresentationConst:sXisNotaValidY";
        [TResourceKeyString()]
        public const string sIllegalInitialValue = "Elrevia.Eco.Internal.BORepresentationConst:sIllegalInitialValue";
        [TResourceKeyString()]
        public const string sUnknownTypeOfObject = "Elrevia.Eco.Internal.BORepresentationConst:sUnknownTypeOfObject";
        [TResourceKeyString()]
        public const string sBadTypeInRelation = "Elrevia.Eco.Internal.BORepresentationConst:sBadTypeInRelation";
        [TResourceKeyString()]
        public const string sUnknownTypeOfLink = "Elrevia.Eco.Internal.BORepresentationConst:sUnknownTypeOfLink";
        [TResourceKeyString()]
        public const string sObjectNotAssigned = "Elrevia.Eco.Internal.BORepresentationConst:sObjectNotAssigned";
        /// <summary>
        /// sElementIsNotAnObject, sElementNotBoldObject and sElementNotObject further down are
        /// three different keys with near-identical names. Each resolves to its own resource entry.
        /// </summary>
        [TResourceKeyString()]
        public const string sElementIsNotAnObject = "Elrevia.Eco.Internal.BORepresentationConst:sElementIsNotAnObject";
        [TResourceKeyString()]
        public const string sItemNotInList = "Elrevia.Eco.Internal.BORepresentationConst:sItemNotInList";
        [TResourceKeyString()]
        public const string sDuplicateValueInList = "Elrevia.Eco.Internal.BORepresentationConst:sDuplicateValueInList";
        [TResourceKeyString()]
        public const string sElementNotBoldMember = "Elrevia.Eco.Internal.BORepresentationConst:sElementNotBoldMember";
        [TResourceKeyString()]
        public const string sOnlyOnEmptyLists = "Elrevia.Eco.Internal.BORepresentationConst:sOnlyOnEmptyLists";
        [TResourceKeyString()]
        public const string sCannotFindSystem = "Elrevia.Eco.Internal.BORepresentationConst:sCannotFindSystem";
        [TResourceKeyString()]
        public const string sNotABusinessClass = "Elrevia.Eco.Internal.BORepresentationConst:sNotABusinessClass";
        [TResourceKeyString()]
        public const string sCannotFindTypeForMember = "Elrevia.Eco.Internal.BORepresentationConst:sCannotFindTypeForMember";
        [TResourceKeyString()]
        public const string sElementNotBoldObject = "Elrevia.Eco.Internal.BORepresentationConst:sElementNotBoldObject";
        [TResourceKeyString()]
        public const string sElementIsNil = "Elrevia.Eco.Internal.BORepresentationConst:sElementIsNil";
        [TResourceKeyString()]
        public const string sIllegalTypeForList = "Elrevia.Eco.Internal.BORepresentationConst:sIllegalTypeForList";
        [TResourceKeyString()]
        public const string sCannotCreateControllerUnknownType = "Elrevia.Eco.Internal.BORepresentationConst:sCannotCreateControllerUnknownType";
        [TResourceKeyString()]
        public const string sCanOnlyChangeForStandAloneLists = "Elrevia.Eco.Internal.BORepresentationConst:sCanOnlyChangeForStandAloneLists";
        [TResourceKeyString()]
        public const string sAtTimeNotHandled = "Elrevia.Eco.Internal.BORepresentationConst:sAtTimeNotHandled";
        [TResourceKeyString()]
        public const string sIDIsNil = "Elrevia.Eco.Internal.BORepresentationConst:sIDIsNil";
        [TResourceKeyString()]
        public const string sObjectReferenceMustBePartofObject = "Elrevia.Eco.Internal.BORepresentationConst:sObjectReferenceMustBePartofObject";
        /// <summary>
        /// This key is the leading part of sInvalidBoldTypeNil, the next key. As with the other
        /// prefix pairs, a prefix match on this key would also hit the longer one.
        /// </summary>
        [TResourceKeyString()]
        public const string sInvalidBoldType = "Elrevia.Eco.Internal.BORepresentationConst:sInvalidBoldType";
        [TResourceKeyString()]
        public const string sInvalidBoldTypeNil = "Elrevia.Eco.Internal.BORepresentationConst:sInvalidBoldTypeNil";
        [TResourceKeyString()]
        public const string sImplementationClassNotInstalled = "Elrevia.Eco.Internal.BORepresentationConst:sImplementationClassNotInstalled";
        [TResourceKeyString()]
        public const string sNotEnoughMembersInObject = "Elrevia.Eco.Internal.BORepresentationConst:sNotEnoughMembersInObject";
        [TResourceKeyString()]
        public const string sStreamTypeMismatch = "Elrevia.Eco.Internal.BORepresentationConst:sStreamTypeMismatch";
        [TResourceKeyString()]
        public const string sElementNotObject = "Elrevia.Eco.Internal.BORepresentationConst:sElementNotObject";
        [TResourceKeyString()]
        public const string sValueIsNotaValidObject = "Elrevia.Eco.Internal.BORepresentationConst:sValueIsNotaValidObject";
        [TResourceKeyString()]
        public const string sNoSuitableConstructorFound = "Elrevia.Eco.Internal.BORepresentationConst:sNoSuitableConstructorFound";
        /// <summary>
        /// sCannotConvert is the leading part of sCannotConvertTo, and sCannotConvertTo is the
        /// leading part of sCannotConvertToObject. A prefix match on the shortest key hits all
        /// three; only a whole-key comparison tells them apart.
        /// </summary>
        [TResourceKeyString()]
        public const string sCannotConvert = "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvert";
        [TResourceKeyString()]
        public const string sElementIsReadOnly = "Elrevia.Eco.Internal.BORepresentationConst:sElementIsReadOnly";
        [TResourceKeyString()]
        public const string sNilArgument = "Elrevia.Eco.Internal.BORepresentationConst:sNilArgument";
        [TResourceKeyString()]
        public const string sIsNotAFeatureOf = "Elrevia.Eco.Internal.BORepresentationConst:sIsNotAFeatureOf";
        [TResourceKeyString()]
        public const string sFeatureAccessOnNilObject = "Elrevia.Eco.Internal.BORepresentationConst:sFeatureAccessOnNilObject";
        [TResourceKeyString()]
        public const string sNoObjectForFeatureAccess = "Elrevia.Eco.Internal.BORepresentationConst:sNoObjectForFeatureAccess";
        [TResourceKeyString()]
        public const string sPreDeleteFailed = "Elrevia.Eco.Internal.BORepresentationConst:sPreDeleteFailed";
        [TResourceKeyString()]
        public const string sCannotInsertTypesLikeThis = "Elrevia.Eco.Internal.BORepresentationConst:sCannotInsertTypesLikeThis";
        [TResourceKeyString()]
        public const string sCannotAddTypesLikeThis = "Elrevia.Eco.Internal.BORepresentationConst:sCannotAddTypesLikeThis";
        [TResourceKeyString()]
        public const string sCannotAddElement = "Elrevia.Eco.Internal.BORepresentationConst:sCannotAddElement";
        [TResourceKeyString()]
        public const string sCannotSetElements = "Elrevia.Eco.Internal.BORepresentationConst:sCannotSetElements";
        [TResourceKeyString()]
        public const string sCannotConvertTo = "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvertTo";
        /// <summary>
        /// This is the last field marked with TResourceKeyString. The three fields after it have a
        /// different shape and no attribute.
        /// </summary>
        [TResourceKeyString()]
        public const string sCannotConvertToObject = "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvertToObject";
        /// <summary>
        /// Unlike the keys above, these three values have no namespace, no colon and no
        /// TResourceKeyString attribute. Each value is its field name without the leading s; here
        /// that is SetStringRepresentation, with a lower-case t.
        /// </summary>
        public const string sSetStringRepresentation = "SetStringRepresentation";
        /// <summary>
        /// This value pairs with the previous one and differs from it only in Get versus Set.
        /// </summary>
        public const string sGetStringRepresentation = "GetStringRepresentation";
        /// <summary>
        /// Like the two before it, this value contains no colon. Splitting it at a colon, as works
        /// for the keys, returns it unchanged.
        /// </summary>
        public const string sSetDataValue = "SetDataValue";
        /// <summary>
        /// Static constructor. It forces the class constructor of Elrevia.Delphi.System.Unit to
        /// run first, so the language runtime is set up before anything else in this class runs.
        /// RuntimeHelpers.RunClassConstructor runs that constructor at most once per application
        /// domain and returns at once if it has already run, so calling it here again is harmless.
        /// </summary>
        static Unit()
        {
            // Every string member is const, so code that reads them gets compiled-in literals and
            // never starts this constructor. The constructor runs on the first non-const use of
            // the type, such as calling clu or creating an instance. That setup must come before
            // the clu call on the next line.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            clu();
        }

        public static void clu()
        {
        }
    }
}
