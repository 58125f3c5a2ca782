/*
 * Holds the codes for errors found while a template file is loaded, covering the file, parameters,
 * variables, statements and statement properties. Each constant is a string starting with
 * "$error_", and no two values repeat. The struct has no fields or methods and serves only to
 * group the constants.
 */
namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine
{
	/// <summary>
	/// Definition of all possible template loader errors.
	/// </summary>
	internal struct LoaderError
	{
	    public const string BAD_UPID		= "$error_bad_upid";
		public const string BAD_FILE		= "$error_bad_file";
		public const string BAD_FILEFORMAT	= "$error_bad_file_format";
		public const string PARAMETER_NAME	= "$error_parameter_name";
		/// <summary>
		/// The value reads "dubname", not "dupname" as in VARIABLE_DUPNAME; any key or comparison
		/// that uses this code must match it exactly.
		/// </summary>
		public const string PARAMETER_DUPNAME = "$error_parameter_dubname";
		public const string PARAMETER_TYPE	= "$error_parameter_type";
		public const string VARIABLE_NAME	= "$error_variable_name";
		public const string VARIABLE_DUPNAME = "$error_variable_dupname";
		public const string VARIABLE_TYPE	= "$error_variable_type";
		public const string STATEMENT_ACTION	= "$error_statement_action";
		public const string STATEMENT_NUMBER	= "$error_statement_number";
		public const string STATEMENT_DUPNUMBER = "$error_statement_dupnumber";
		public const string STATEMENT_USE_EXISTENT = "$error_statement_use_existent";
		public const string STMTPROP_NAME	= "$error_stmtprop_name";
		public const string STMTPROP_DUPNAME = "$error_stmtprop_dupname";

		// Error from
		public const string SOURCE_OUT		= "$error_detail_out"; 
		/// <summary>
		/// These five share the "$error_detail_" prefix, which sets them apart from the failure
		/// codes above.
		/// </summary>
		public const string SOURCE_IN		= "$error_detail_in";
		public const string SOURCE_OUTPUT	= "$error_detail_output";
		public const string SOURCE_INPUT	= "$error_detail_input";
		public const string SOURCE_LOCAL	= "$error_detail_local";

	} // end of struct LoaderError
} // end of namespace
