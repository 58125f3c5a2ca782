/*
 * Defines an exception type that carries only a message.
 */
using System;

namespace com.tormera.modules.nlayout
{
	public class MethodCannotBeApplied : java.lang.Exception
	{
		public MethodCannotBeApplied(System.String message) : base(message)
		{
		}
	}
}
