using System;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>Marks the overloads of the failure reason and the failure that format their message.</summary>
	public enum afy { }

	public enum afz { }

	/// <summary>
	/// Why an operation on the object space was refused (a read-only member, a null value not allowed, a wrong type
	/// in a link), recorded before the refusal is raised as an EBoldFailure.
	/// </summary>
	public class TBoldFailureReason
	{
		internal string fReason;
		internal string fMessageFormatStr;
		internal TBoldDomainElement fOriginator;

		public TBoldFailureReason(string Reason, TBoldDomainElement Originator)
		{
			fReason = Reason;
			fOriginator = Originator;
		}

		public TBoldFailureReason(string ReasonFormat, object[] Args, TBoldDomainElement Originator, afy dummy = default(afy))
			: this(Elrevia.Vcl.SysUtils.Unit.Format(ReasonFormat, Args), Originator)
		{
		}

		public string Reason { get { return fReason; } }
		public string MessageFormatStr { get { return fMessageFormatStr; } set { fMessageFormatStr = value; } }
		public TBoldDomainElement Originator { get { return fOriginator; } }

		public virtual EBoldFailure GetException(string Message)
		{
			return new EBoldFailure(Message);
		}

		public void Free()
		{
		}
	}

	/// <summary>A refused operation; holds the reason that was recorded for it.</summary>
	public class EBoldFailure : EcoException
	{
		public TBoldFailureReason ReasonObject;

		public EBoldFailure(string message) : base(message) { }

		public EBoldFailure(string msg, object[] args, afz dummy = default(afz)) : base(msg, args) { }
	}
}
