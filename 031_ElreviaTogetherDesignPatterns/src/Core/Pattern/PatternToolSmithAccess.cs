/*
 * Keeps a lazily built, process-wide table of built-in patterns keyed by UPID, holding one
 * CreateProxy and one CreateStub instance. Every accessor calls Initialise first, and
 * getToolSmith(string) yields null for an unknown UPID.
 */
using System.Collections;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	public class PatternToolSmithAccess
	{
		private static Hashtable tools;

		private PatternToolSmithAccess()
		{
		}

		public static bool isToolSmith(string sUPID)
		{
			Initialise();

			return PatternToolSmithAccess.tools.ContainsKey(sUPID);
		}

		public static PatternImpl getToolSmith(string sUPID)
		{
			Initialise();

			return PatternToolSmithAccess.tools[sUPID] as PatternImpl;
		}

		public static Hashtable getToolSmith()
		{
			Initialise();

			return PatternToolSmithAccess.tools;
		}

		private static void Initialise()
		{
			if (tools == null)
			{
				tools = new Hashtable();
				PatternImpl ptr = new CreateProxy();
				tools.Add(ptr.UPID, ptr);

				// stub creator
				ptr = new CreateStub();
				tools.Add(ptr.UPID, ptr);
			}
		}
	}
}
