/*
 * Console debugging helpers for the Sugiyama layout: a flag, a separator constant, a writer to
 * standard error gated by a boolean, and a string repeater.
 */
using System;


using System.Text;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
	public class SugiyamaDebug
	{
		public const bool LOG_ITERATORS = false;
		public const System.String SUPER_SEPARATOR = "____________________________________________";

        public static void  logMe(System.String info, bool toLogOrNotToLogThatIsTheQuestion)
		{
			if (toLogOrNotToLogThatIsTheQuestion == true)
				System.Console.Error.WriteLine(info);
		}
		
		/// <summary>
		/// The builder starts with one copy, so the loop adds amount - 1 more; "-" with 3 gives
		/// "---", and zero or negative gives "".
		/// </summary>
		public static System.String getSeparator(System.String atom, int amount)
		{
			if (amount <= 0)
				return "";
			System.Text.StringBuilder buf = new System.Text.StringBuilder(atom);
			for (int i = 0; i < amount - 1; i++)
				buf.Append(atom);
			return buf.ToString();
		}
	}
}
