/*
 * Defines the resource keys of the OCL error messages and the exception classes that carry them.
 * EBoldOCLError keeps the message text and its arguments, takes a position from a numeric first
 * argument, and builds Message each time it is read: through Format when the text holds a '%',
 * otherwise by listing the arguments after the text. EBoldOCLAbort, EBoldOCLInternalError and
 * EBoldOclRunTimeError add no state and pass their arguments straight through, so their type alone
 * tells them apart, and InternalError reads that type.
 */
using System;
using System.Runtime.CompilerServices;

namespace Elrevia.Eco.Internal.BoldOclError
{
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOclError.pas: the resource keys of the OCL errors (the texts are
	/// not in the first commit; the runtime's lookup falls back to the key) and the OCL exceptions.
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// Each key's value is this namespace and the constant's own name joined by ':', and the
		/// attribute marks it as a resource key rather than display text.
		/// </summary>
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeArgrtIsNottype = "Elrevia.Eco.Internal.BoldOclError:boeArgrtIsNottype";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeConversionError = "Elrevia.Eco.Internal.BoldOclError:boeConversionError";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeElementnotConformToCollection = "Elrevia.Eco.Internal.BoldOclError:boeElementnotConformToCollection";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeEnvSizeError = "Elrevia.Eco.Internal.BoldOclError:boeEnvSizeError";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeExplicitTypesNotAllowed = "Elrevia.Eco.Internal.BoldOclError:boeExplicitTypesNotAllowed";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeExpressionNeedsContext = "Elrevia.Eco.Internal.BoldOclError:boeExpressionNeedsContext";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeInvalidLoopVariable = "Elrevia.Eco.Internal.BoldOclError:boeInvalidLoopVariable";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeInvalidMemberName = "Elrevia.Eco.Internal.BoldOclError:boeInvalidMemberName";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeInvalidMethodName = "Elrevia.Eco.Internal.BoldOclError:boeInvalidMethodName";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeInvalidQualifier = "Elrevia.Eco.Internal.BoldOclError:boeInvalidQualifier";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeInvalidTimeSpecifier = "Elrevia.Eco.Internal.BoldOclError:boeInvalidTimeSpecifier";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeInvalidTypeNameName = "Elrevia.Eco.Internal.BoldOclError:boeInvalidTypeNameName";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeMemberofAttr = "Elrevia.Eco.Internal.BoldOclError:boeMemberofAttr";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeMemberofType = "Elrevia.Eco.Internal.BoldOclError:boeMemberofType";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeNoCommonSuperClass = "Elrevia.Eco.Internal.BoldOclError:boeNoCommonSuperClass";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeNoConform = "Elrevia.Eco.Internal.BoldOclError:boeNoConform";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeNonListArgumentToCopyArg1Elem = "Elrevia.Eco.Internal.BoldOclError:boeNonListArgumentToCopyArg1Elem";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeOperationWithLoopvar = "Elrevia.Eco.Internal.BoldOclError:boeOperationWithLoopvar";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeOperationWithOutContext = "Elrevia.Eco.Internal.BoldOclError:boeOperationWithOutContext";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boePackageSpecUnImpl = "Elrevia.Eco.Internal.BoldOclError:boePackageSpecUnImpl";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeParameterIsNotTOclType = "Elrevia.Eco.Internal.BoldOclError:boeParameterIsNotTOclType";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeRangeMustBeInt = "Elrevia.Eco.Internal.BoldOclError:boeRangeMustBeInt";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeTimeExpressionsUnIMpl = "Elrevia.Eco.Internal.BoldOclError:boeTimeExpressionsUnIMpl";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeUnKnownIterator = "Elrevia.Eco.Internal.BoldOclError:boeUnKnownIterator";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeUnKnownTypeOfLoopVar = "Elrevia.Eco.Internal.BoldOclError:boeUnKnownTypeOfLoopVar";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeUndefinedOperation = "Elrevia.Eco.Internal.BoldOclError:boeUndefinedOperation";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeUnknownClass = "Elrevia.Eco.Internal.BoldOclError:boeUnknownClass";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeUnknownMember = "Elrevia.Eco.Internal.BoldOclError:boeUnknownMember";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeUnknownVariable = "Elrevia.Eco.Internal.BoldOclError:boeUnknownVariable";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeUserSpecifiedEnumsUnImpl = "Elrevia.Eco.Internal.BoldOclError:boeUserSpecifiedEnumsUnImpl";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeVariableNotAssigned = "Elrevia.Eco.Internal.BoldOclError:boeVariableNotAssigned";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeWrongNumberOfArgs = "Elrevia.Eco.Internal.BoldOclError:boeWrongNumberOfArgs";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boertCantGetAllInstances = "Elrevia.Eco.Internal.BoldOclError:boertCantGetAllInstances";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boertRangeNotAssigned = "Elrevia.Eco.Internal.BoldOclError:boertRangeNotAssigned";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeunknownExprtypeinDeduce = "Elrevia.Eco.Internal.BoldOclError:boeunknownExprtypeinDeduce";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boeunknownType = "Elrevia.Eco.Internal.BoldOclError:boeunknownType";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string borteInvalidCast = "Elrevia.Eco.Internal.BoldOclError:borteInvalidCast";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string borteNonClassAttribute = "Elrevia.Eco.Internal.BoldOclError:borteNonClassAttribute";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string bortePadStringEmpty = "Elrevia.Eco.Internal.BoldOclError:bortePadStringEmpty";

		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string boertAllInstancesAtTimeOnlyOnClasses = "Elrevia.Eco.Internal.BoldOclError:boertAllInstancesAtTimeOnlyOnClasses";

		static Unit()
		{
			// Makes the class constructor of Elrevia.Delphi.System.Unit run before this class is
			// first used; RunClassConstructor runs a class constructor at most once, so repeated
			// triggering costs nothing.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		}
	}

	/// <summary>What kind of OCL error an exception tells of.</summary>
	public enum TBoldOclErrorKind : byte { bekSyntax, bekSemantics, bekRunTime, bekInternal }

	/// <summary>The markers that tell the exceptions' constructors with a marker argument apart.</summary>
	public enum EBoldOCLErrorKind : byte { }
	public enum EBoldOCLErrorLine : byte { }
	public enum EBoldOCLErrorPosition : byte { }
	public enum EBoldOCLErrorArgs : byte { }
	public enum agi : byte { }
	public enum agj : byte { }
	public enum TerminationState : byte { None }

	/// <summary>
	/// An error in an OCL expression. Its message is a format with its arguments, the first argument being the position
	/// in the expression where the error was found; FixError takes that position and the expression in for good.
	/// </summary>
	public class EBoldOCLError : Elrevia.Eco.Exceptions.EcoOclErrorException
	{
		public enum Kind : byte { General, NotAllowedForSQLEvaluation }

		/// <summary>
		/// The message text as passed; Message formats it on every read instead of once here.
		/// </summary>
		readonly string format;
		/// <summary>
		/// Never null: the constructor puts an empty array in place of a null Args.
		/// </summary>
		readonly object[] args;
		/// <summary>
		/// The expression text; nothing in this class sets it, and Expression returns it as it
		/// stands.
		/// </summary>
		public string OCL;
		/// <summary>
		/// -1 means no position is known; the constructor replaces it only when Args[0] is a
		/// number.
		/// </summary>
		public int fPosition = -1;
		/// <summary>
		/// Set only by FixError.
		/// </summary>
		public bool ErrorFixed;

		/// <summary>
		/// Both shorter constructors pass null for Args, so the message has no arguments and the
		/// position stays -1.
		/// </summary>
		public EBoldOCLError(string Msg) : this(Msg, null, null) { }

		public EBoldOCLError(string Msg, object[] Args) : this(Msg, Args, null) { }

		public EBoldOCLError(string Msg, object[] Args, object Marker) : base(Msg)
		{
			format = Msg;
			args = Args ?? new object[0];
			// Strings are left out even though string is IConvertible, so only a numeric first
			// argument becomes the position: Args {12, "self.name"} gives fPosition 12, while Args
			// {"12"} leaves it at -1.
			if (args.Length > 0 && args[0] is IConvertible && !(args[0] is string))
				fPosition = Convert.ToInt32(args[0]);
		}

		/// <summary>The message with its arguments; a message with no place for them (a resource key) lists them after it.</summary>
		public override string Message
		{
			get
			{
				// Any '%' in the text makes it a format, and Format places the arguments in it; a
				// text without one is treated as a plain key.
				if (format != null && format.IndexOf('%') >= 0)
					return Elrevia.Vcl.SysUtils.Unit.Format(format, args);
				// For a key with Args {4, "foo"} the result is the key followed by " (4, foo)"; a
				// null argument prints as an empty string, and with no arguments the text is
				// returned alone.
				return args.Length == 0 ? format : format + " (" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a))) + ")";
			}
		}

		/// <summary>
		/// -1 when the constructor found no numeric first argument.
		/// </summary>
		public override int Position => fPosition;

		public override string Expression => OCL;

		/// <summary>
		/// True for EBoldOCLInternalError and any class derived from it, false for the other error
		/// classes here.
		/// </summary>
		public override bool InternalError => this is EBoldOCLInternalError;

		/// <summary>Takes in the expression (set in OCL) and the position the error was found at.</summary>
		public void FixError()
		{
			// Only the flag changes; OCL and fPosition keep whatever values they already hold.
			ErrorFixed = true;
		}
	}

	/// <summary>An expression that cannot be parsed or analysed: the analysis stops here.</summary>
	public class EBoldOCLAbort : EBoldOCLError
	{
		/// <summary>
		/// Passes straight through, so the position is read from Args exactly as in EBoldOCLError.
		/// </summary>
		public EBoldOCLAbort(string Msg) : base(Msg) { }
		public EBoldOCLAbort(string Msg, object[] Args) : base(Msg, Args) { }
		public EBoldOCLAbort(string Msg, object[] Args, object Marker) : base(Msg, Args, Marker) { }
	}

	/// <summary>A state the OCL units never expect.</summary>
	public class EBoldOCLInternalError : EBoldOCLError
	{
		/// <summary>
		/// Adds no state; InternalError recognises this class by its type alone.
		/// </summary>
		public EBoldOCLInternalError(string Msg) : base(Msg) { }
		public EBoldOCLInternalError(string Msg, object[] Args) : base(Msg, Args) { }
		public EBoldOCLInternalError(string Msg, object[] Args, object Marker) : base(Msg, Args, Marker) { }
	}

	/// <summary>An error while an expression is evaluated; the evaluator sets the position of the operation that failed.</summary>
	public class EBoldOclRunTimeError : EBoldOCLError
	{
		/// <summary>
		/// No state of its own, so a run-time error differs from an abort only by its type.
		/// </summary>
		public EBoldOclRunTimeError(string Msg) : base(Msg) { }
		public EBoldOclRunTimeError(string Msg, object[] Args) : base(Msg, Args) { }
		public EBoldOclRunTimeError(string Msg, object[] Args, object Marker) : base(Msg, Args, Marker) { }
	}
}
