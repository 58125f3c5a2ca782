/*
 * Declares control characters, a delimiter, a default name literal and timestamp limits;
 * BOLDMAXTIMESTAMP is 0x7FFFFFFF, the Int32 maximum 2147483647.
 */
using System;

namespace Elrevia.Eco.Internal.BoldDefs
{
	
	public class Unit
	{
		public const Char BOLDESC = '\u001B';
		
		public const Char BOLDNULL = '\0';
		
		public const String BOLDCRLF = "\r\n";
		
		public const Char BOLDCR = '\r';
		
		public const Char BOLDLF = '\n';
		
		public const Char PROPAGATOR_PARAMETER_DELIMITER_CHAR = '|';
		
		public const String DEFAULTNAMELITERAL = "<Default>";
		
		/// <summary>
		/// As static readonly, DEFAULTNAME is read at run time rather than copied into callers like
		/// the const.
		/// </summary>
		public static readonly String DEFAULTNAME = DEFAULTNAMELITERAL;
		
		// timestamp stuff
		public const Int32 BOLDMAXTIMESTAMP = 0x7FFFFFFF;
		
		public const SByte BOLDINVALIDTIMESTAMP = -1;
    }
}
