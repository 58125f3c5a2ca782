// The OCL tree's classes that the semantics, the evaluator and the node maker visit and that no file holds: the
// literal, variable reference and type nodes, the environment of variable bindings, a symbol call's parameters,
// the symbol-name index and the symbols' class reference.
using System;
using System.Collections;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Subscription;

namespace Elrevia.Eco.Internal.BoldOclClasses
{
	public class TBoldOclEnumLiteral : TBoldOclLiteral
	{
		public string name;

		public override void AcceptVisitor(TBoldOclVisitor V) => V.VisitTBoldOclEnumLiteral(this);
	}

	public class TBoldOclIntLiteral : TBoldOclLiteral
	{
		public int IntValue;

		public override void AcceptVisitor(TBoldOclVisitor V) => V.VisitTBoldOclIntLiteral(this);
	}

	public class TBoldOCLMomentLiteral : TBoldOclLiteral
	{
		public override void AcceptVisitor(TBoldOclVisitor V) => V.VisitTBoldOclMomentLiteral(this);
	}

	public class TBoldOCLDateLiteral : TBoldOCLMomentLiteral
	{
		public DateTime DateValue;

		public override void AcceptVisitor(TBoldOclVisitor V) => V.VisitTBoldOclDateLiteral(this);
	}

	public class TBoldOCLTimeLiteral : TBoldOCLMomentLiteral
	{
		public TimeSpan TimeValue;

		public override void AcceptVisitor(TBoldOclVisitor V) => V.VisitTBoldOclTimeLiteral(this);
	}

	/// <summary>A use of a variable: its name, and the binding the semantics finds for it.</summary>
	public class TBoldOclVariableReference : TBoldOclNode
	{
		public string VariableName;
		public TBoldOclVariableBinding VariableBinding;

		public override void AcceptVisitor(TBoldOclVisitor V) => V.VisitTBoldOclVariableReference(this);
	}

	/// <summary>A name written alone: a type, a variable or a member of the implicit variable, as the semantics finds.</summary>
	public class TBoldOclTypeNode : TBoldOclNode
	{
		public string typeName;

		public override void AcceptVisitor(TBoldOclVisitor V) => V.VisitTBoldOclTypeNode(this);
	}

	/// <summary>
	/// The variables in scope: bindings pushed in order, looked up from the last, then in the outer environment.
	/// The last binding is the implicit variable (self, or an iterator's loop variable).
	/// </summary>
	public class TBoldOclEnvironment
	{
		readonly TBoldOclEnvironment outer;
		readonly ArrayList bindings = new ArrayList();
		static int genSymCounter;

		public TBoldOclEnvironment(TBoldOclEnvironment Outer) { outer = Outer; }

		public int Count => bindings.Count;

		public void pushBinding(TBoldOclVariableBinding Binding) => bindings.Add(Binding);

		public void popBinding() => bindings.RemoveAt(bindings.Count - 1);

		public TBoldOclVariableBinding Lookup(string Name)
		{
			for (int i = bindings.Count - 1; i >= 0; i--)
				if (string.Equals(((TBoldOclVariableBinding)bindings[i]).VariableName, Name, StringComparison.OrdinalIgnoreCase))
					return (TBoldOclVariableBinding)bindings[i];
			return outer?.Lookup(Name);
		}

		public TBoldOclVariableBinding CurrentImplicitVariable() =>
			bindings.Count > 0 ? (TBoldOclVariableBinding)bindings[bindings.Count - 1] : outer?.CurrentImplicitVariable();

		public string MakeGenSymName() => "_genSym" + ++genSymCounter;

		public void Free() { }
	}

	/// <summary>What an operation's evaluation gets: its argument nodes, the node taking the result, the subscribers.</summary>
	public struct TBoldOclSymbolParameters
	{
		public TBoldOclNode[] Nodes;
		public TBoldOclNode Result;
		public SubscriberPair SubscriberBlock;

		public void __Initialize__() { Nodes = new TBoldOclNode[11]; }
	}

	/// <summary>The symbol table's index by symbol name.</summary>
	public class TSymbolNameIndex : TBoldStringHashIndex
	{
		protected internal override string ItemAsKeyString(object Item) => ((TBoldOclSymbol)Item).SymbolName;
	}

	public abstract partial class TBoldOclSymbol
	{
		/// <summary>The symbols' class reference: the factory method makes a symbol with its help; each built-in symbol's reference sits in one of the static slots.</summary>
		public class yx : Elrevia.Delphi.System.ClassReference
		{
			public static yx cbe = new yx();
			public static yx ccj, cck, ccl, ccm, ccn, cco, ccp, ccq, ccr, ccs, cct, ccu, ccv, ccw, ccx, ccy, ccz,
				cda, cdb, cdc, cdd, cde, cdf, cdg, cdh, cdi, cdj, cdk, cdl, cdm, cdn, cdo, cdp, cdq, cdr, cds, cdt, cdu, cdv, cdw, cdx, cdy, cdz,
				cea, ceb, cec, ced, cee, cef, ceg, ceh, cei, cej, cek, cel, cem, cen, ceo, cep, ceq, cer, ces, cet, ceu, cev, cew, cex;

			public yx() { FInstanceTypeHandle = typeof(TBoldOclSymbol).TypeHandle; }

			public virtual object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help) => null;
		}
	}
}

namespace Elrevia.Eco.Internal.BoldOclClasses
{
	public partial class TBoldOclVisitor
	{
		public void Free() => Elrevia.Delphi.System.TObjectHelper.Free(this);
	}

	public partial class TBoldOclNodeList
	{
		public void Free() => Elrevia.Delphi.System.TObjectHelper.Free(this);
	}
}
