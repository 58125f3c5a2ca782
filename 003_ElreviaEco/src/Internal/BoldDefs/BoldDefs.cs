/*
 * Defines an exception hierarchy rooted at EcoException. Each class has a parameterless
 * constructor, a message constructor, a message-and-inner constructor, and one taking a format
 * string and arguments. Every subclass passes that format string and its arguments up unchanged,
 * so EcoException formats the message once with Unit.Format before it hands it to the base
 * exception. EBoldFeatureNotImplementedYet and EBoldBadColumnIndex derive from EBoldInternal, so a
 * handler for EBoldInternal also catches them.
 */
using System;

namespace Elrevia.Eco.Internal.BoldDefs
{
	public partial class EcoException : Elrevia.Eco.Exceptions.EcoException
	{
		/// <summary>
		/// msg is formatted with args here, before the base constructor runs, so the stored message
		/// is already complete; dummy is not read.
		/// </summary>
		public EcoException(string msg, object[] args, afv dummy = default(afv)) : base(Elrevia.Vcl.SysUtils.Unit.Format(msg, args)){}
		
		/// <summary>
		/// With no arguments the message is left to the base exception's default.
		/// </summary>
		public EcoException(){}
		
		public EcoException(string message) : base(message){}
		
		public EcoException(string message, Exception inner) : base(message, inner){}
	}
	
	public partial class EcoGenerationAborted : EcoException
	{
		/// <summary>
		/// Hands msg, args and dummy to EcoException unformatted, so formatting happens once at the
		/// root.
		/// </summary>
		public EcoGenerationAborted(string msg, object[] args, afv dummy = default(afv)) : base(msg, args, dummy){}
		
		public EcoGenerationAborted(){}
		
		public EcoGenerationAborted(string message) : base(message){}
		
		public EcoGenerationAborted(string message, Exception inner) : base(message, inner){}
	}
	
	public partial class EBoldAccessNullValue : EcoException
	{
		public EBoldAccessNullValue(string msg, object[] args, afv dummy = default(afv)) : base(msg, args, dummy){}
		
		public EBoldAccessNullValue(){}
		
		public EBoldAccessNullValue(string message) : base(message){}
		
		public EBoldAccessNullValue(string message, Exception inner) : base(message, inner){}
	}
	
	public partial class EBoldBadConvertion : EcoException
	{
		public EBoldBadConvertion(string msg, object[] args, afv dummy = default(afv)) : base(msg, args, dummy){}
		
		public EBoldBadConvertion(){}
		
		public EBoldBadConvertion(string message) : base(message){}
		
		public EBoldBadConvertion(string message, Exception inner) : base(message, inner){}
	}
	
	public partial class EBoldInternal : EcoException
	{
		public EBoldInternal(string msg, object[] args, afv dummy = default(afv)) : base(msg, args, dummy){}
		
		public EBoldInternal(){}
		
		public EBoldInternal(string message) : base(message){}
		
		public EBoldInternal(string message, Exception inner) : base(message, inner){}
	}
	
	public partial class EBoldFeatureNotImplementedYet : EBoldInternal
	{
		public EBoldFeatureNotImplementedYet(string msg, object[] args, afv dummy = default(afv)) : base(msg, args, dummy){}
		
		public EBoldFeatureNotImplementedYet(){}
		
		public EBoldFeatureNotImplementedYet(string message) : base(message){}
		
		public EBoldFeatureNotImplementedYet(string message, Exception inner) : base(message, inner){}
	}
	
	public partial class EBoldBadColumnIndex : EBoldInternal
	{
		public EBoldBadColumnIndex(string msg, object[] args, afv dummy = default(afv)) : base(msg, args, dummy){}
		
		public EBoldBadColumnIndex(){}
		
		public EBoldBadColumnIndex(string message) : base(message){}
		
		public EBoldBadColumnIndex(string message, Exception inner) : base(message, inner){}
	}
}
