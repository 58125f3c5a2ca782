/*
 * Declares one resource key for a free-standing type error, whose value is this namespace, a colon
 * and the field name.
 */
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldFreeStandingValuesConst
{
	public class Unit
	{
		[TResourceKeyString]
		public const string sFreestandingTypeError = "Elrevia.Eco.Internal.BoldFreeStandingValuesConst:sFreestandingTypeError";
	}
}
