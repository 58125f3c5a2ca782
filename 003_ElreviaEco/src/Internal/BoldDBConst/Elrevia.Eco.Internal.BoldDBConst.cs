/*
 * Declares resource key strings for database messages, each marked with TResourceKeyString and
 * valued as namespace, colon and constant name.
 */
using System;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldDBConst
{
	
	public class Unit
	{
		[TResourceKeyString]
		public const String sNotActiveMessage = "Elrevia.Eco.Internal.BoldDBConst:sNotActiveMessage";
		
		[TResourceKeyString]
		public const String sNoAdapterAvailable = "Elrevia.Eco.Internal.BoldDBConst:sNoAdapterAvailable";
		
		[TResourceKeyString]
		public const String sCannotActivateWithoutAdapter = "Elrevia.Eco.Internal.BoldDBConst:sCannotActivateWithoutAdapter";
		
		[TResourceKeyString]
		public const String sIExecQueryNotImplemented = "Elrevia.Eco.Internal.BoldDBConst:sIExecQueryNotImplemented";
		
		[TResourceKeyString]
		public const String sMoveByNegativeParameter = "Elrevia.Eco.Internal.BoldDBConst:sMoveByNegativeParameter";
		
		[TResourceKeyString]
		public const String sParameterNo = "Elrevia.Eco.Internal.BoldDBConst:sParameterNo";
		
		[TResourceKeyString]
		public const String sErrorStringMain = "Elrevia.Eco.Internal.BoldDBConst:sErrorStringMain";
		
		/// <summary>
		/// Its value differs from the common unit's sNotImplemented because the namespace prefix
		/// differs, so the two keys are distinct strings.
		/// </summary>
		[TResourceKeyString]
		public const String sNotImplemented = "Elrevia.Eco.Internal.BoldDBConst:sNotImplemented";
		
		[TResourceKeyString]
		public const String sObjectDoesNotExistInFile = "Elrevia.Eco.Internal.BoldDBConst:sObjectDoesNotExistInFile";
		
		[TResourceKeyString]
		public const String sSQLNotSpokenHere = "Elrevia.Eco.Internal.BoldDBConst:sSQLNotSpokenHere";
		
		[TResourceKeyString]
		public const String sUnknownConditionType = "Elrevia.Eco.Internal.BoldDBConst:sUnknownConditionType";
		
		/// <summary>
		/// Like every key here, this public const value is compiled into callers.
		/// </summary>
		[TResourceKeyString]
		public const String sPreconditionsNotSupported = "Elrevia.Eco.Internal.BoldDBConst:sPreconditionsNotSupported";
    }
}
