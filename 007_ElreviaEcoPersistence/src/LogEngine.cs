namespace Elrevia.Eco.Logging
{
	/// <summary>Where the persistence components find the framework's log (003's log handler).</summary>
	public static class LogEngine
	{
		public static ILogger Handler()
		{
			return Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog();
		}
	}
}
