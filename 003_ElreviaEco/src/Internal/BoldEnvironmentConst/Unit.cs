using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldEnvironmentConst
{
	/// <summary>
	/// Resource keys of the environment units' messages.
	/// </summary>
	public class Unit
	{
		[TResourceKeyString]
		public const string sUnknownDisplayMode = "Elrevia.Eco.Internal.BoldEnvironmentConst:sUnknownDisplayMode";
	}
}
