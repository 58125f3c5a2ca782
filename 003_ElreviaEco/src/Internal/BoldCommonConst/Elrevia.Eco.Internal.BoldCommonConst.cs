/*
 * Declares resource key strings for common messages, each marked with TResourceKeyString. Every
 * value is the namespace name, a colon and the constant's own name, so these keys stay distinct
 * from same-named constants in other units.
 */
using System;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldCommonConst
{
	
	public class Unit
	{
		/// <summary>
		/// This one holds "Elrevia.Eco.Internal.BoldCommonConst:sAbstractError". Renaming the
		/// constant leaves the text unchanged, so the string must be edited too to keep the
		/// pattern.
		/// </summary>
		[TResourceKeyString]
		public const String sAbstractError = "Elrevia.Eco.Internal.BoldCommonConst:sAbstractError";
		
		/// <summary>
		/// As public const, each value is copied into calling assemblies at compile time, so
		/// changing a key string requires rebuilding those callers.
		/// </summary>
		[TResourceKeyString]
		public const String sNotImplemented = "Elrevia.Eco.Internal.BoldCommonConst:sNotImplemented";
		
		[TResourceKeyString]
		public const String sFailureUnknown = "Elrevia.Eco.Internal.BoldCommonConst:sFailureUnknown";
		
		[TResourceKeyString]
		public const String sInternalError = "Elrevia.Eco.Internal.BoldCommonConst:sInternalError";
		
		[TResourceKeyString]
		public const String sOperationNotSupported = "Elrevia.Eco.Internal.BoldCommonConst:sOperationNotSupported";
		
		[TResourceKeyString]
		public const String sVariablesMayOnlyBeReferencedOnce = "Elrevia.Eco.Internal.BoldCommonConst:sVariablesMayOnlyBeReferencedOnce";
		
		[TResourceKeyString]
		public const String sParseMethodNotFound = "Elrevia.Eco.Internal.BoldCommonConst:sParseMethodNotFound";
		
		[TResourceKeyString]
		public const String sCannotRemoveLastIndex = "Elrevia.Eco.Internal.BoldCommonConst:sCannotRemoveLastIndex";
		
		[TResourceKeyString]
		public const String sNilPointersNotSupported = "Elrevia.Eco.Internal.BoldCommonConst:sNilPointersNotSupported";
		
		[TResourceKeyString]
		public const String sCannotSetNonEmptyIndex = "Elrevia.Eco.Internal.BoldCommonConst:sCannotSetNonEmptyIndex";
		
		/// <summary>
		/// The attribute marks each constant separately; a new key added without it does not carry
		/// the mark its neighbours have.
		/// </summary>
		[TResourceKeyString]
		public const String sUnknownDeleteAction = "Elrevia.Eco.Internal.BoldCommonConst:sUnknownDeleteAction";
		
		[TResourceKeyString]
		public const String sUnknownFunctionType = "Elrevia.Eco.Internal.BoldCommonConst:sUnknownFunctionType";
		
		[TResourceKeyString]
		public const String sIllegalBooleanString = "Elrevia.Eco.Internal.BoldCommonConst:sIllegalBooleanString";
		
		[TResourceKeyString]
		public const String sUnknownTableMapping = "Elrevia.Eco.Internal.BoldCommonConst:sUnknownTableMapping";
		
		[TResourceKeyString]
		public const String sUnknownOptimisticLockingMode = "Elrevia.Eco.Internal.BoldCommonConst:sUnknownOptimisticLockingMode";
		
		[TResourceKeyString]
		public const String sUnknownEvolutionState = "Elrevia.Eco.Internal.BoldCommonConst:sUnknownEvolutionState";
		
		[TResourceKeyString]
		public const String sUnknownAssociationEndDefaultRegionMode = "Elrevia.Eco.Internal.BoldCommonConst:sUnknownAssociationEndDefaultRegionMode";
		
		/// <summary>
		/// The same value pattern holds for every remaining key, down to sUnrecognizedClassName.
		/// </summary>
		[TResourceKeyString]
		public const String sTryingToAbort = "Elrevia.Eco.Internal.BoldCommonConst:sTryingToAbort";
		
		[TResourceKeyString]
		public const String sProcessStopped = "Elrevia.Eco.Internal.BoldCommonConst:sProcessStopped";
		
		[TResourceKeyString]
		public const String sLogStarting = "Elrevia.Eco.Internal.BoldCommonConst:sLogStarting";
		
		[TResourceKeyString]
		public const String sLogTimeLeft = "Elrevia.Eco.Internal.BoldCommonConst:sLogTimeLeft";
		
		[TResourceKeyString]
		public const String sLogTotalTime = "Elrevia.Eco.Internal.BoldCommonConst:sLogTotalTime";
		
		[TResourceKeyString]
		public const String sLogSmallDone = "Elrevia.Eco.Internal.BoldCommonConst:sLogSmallDone";
		
		[TResourceKeyString]
		public const String sLogSmallWarnings = "Elrevia.Eco.Internal.BoldCommonConst:sLogSmallWarnings";
		
		[TResourceKeyString]
		public const String sLogSmallErrors = "Elrevia.Eco.Internal.BoldCommonConst:sLogSmallErrors";
		
		[TResourceKeyString]
		public const String sStreamerNotFound = "Elrevia.Eco.Internal.BoldCommonConst:sStreamerNotFound";
		
		[TResourceKeyString]
		public const String sStreamerNotConnected = "Elrevia.Eco.Internal.BoldCommonConst:sStreamerNotConnected";
		
		[TResourceKeyString]
		public const String sDocumentHasNoRootNode = "Elrevia.Eco.Internal.BoldCommonConst:sDocumentHasNoRootNode";
		
		[TResourceKeyString]
		public const String sWrongTagName = "Elrevia.Eco.Internal.BoldCommonConst:sWrongTagName";
		
		[TResourceKeyString]
		public const String sDocumentHasRootNode = "Elrevia.Eco.Internal.BoldCommonConst:sDocumentHasRootNode";
		
		[TResourceKeyString]
		public const String sInvalidEvent = "Elrevia.Eco.Internal.BoldCommonConst:sInvalidEvent";
		
		[TResourceKeyString]
		public const String sInvalidID = "Elrevia.Eco.Internal.BoldCommonConst:sInvalidID";
		
		[TResourceKeyString]
		public const String sInvalidIndex = "Elrevia.Eco.Internal.BoldCommonConst:sInvalidIndex";
		
		/// <summary>
		/// A key appended here matches the rest only if its value is
		/// "Elrevia.Eco.Internal.BoldCommonConst:" followed by its own name.
		/// </summary>
		[TResourceKeyString]
		public const String sUnrecognizedClassName = "Elrevia.Eco.Internal.BoldCommonConst:sUnrecognizedClassName";
    }
}
