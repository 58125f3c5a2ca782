/*
 * Declares two plain exception types, each with the three usual constructors, which pass the
 * message and inner exception straight to Exception.
 */
using System;

namespace Elrevia.Eco.Internal.BoldUtils
{
	public partial class EAbort : Exception
	{
		public EAbort()
		{
		}
		
		public EAbort(string message) : base(message)
		{
		}
		
		public EAbort(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
	
	public class EConvertError : Exception
	{
		public EConvertError()
		{
		}
		
		public EConvertError(string message) : base(message)
		{
		}
		
		public EConvertError(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
