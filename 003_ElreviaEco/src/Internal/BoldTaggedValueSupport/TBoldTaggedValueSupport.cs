using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldTaggedValueSupport
{
	/// <summary>
	/// Reads tagged values as the types they stand for.
	/// </summary>
	public class TBoldTaggedValueSupport
	{
		public static bool StringToBoolean(el Self, string Value) => Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsTrue(Value);

		public class el : ClassReference
		{
			public static readonly el bgx = new el();

			public el()
			{
				FInstanceTypeHandle = typeof(TBoldTaggedValueSupport).TypeHandle;
			}
		}
	}

	public class Unit
	{
	}
}
