namespace Elrevia.Data.MSSQL
{
	/// <summary>
	/// Transaction commands that MSSConnection hands to the native SQLTransact.
	/// </summary>
	internal class SQLConstants
	{
		public const int SQL_BEGIN = 1;
		public const int SQL_COMMIT = 2;
		public const int SQL_ROLLBACK = 5;
	}
}
