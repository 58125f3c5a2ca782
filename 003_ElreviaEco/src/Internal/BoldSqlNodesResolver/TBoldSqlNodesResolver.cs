/*
 * Converts a tree of light-weight OCL nodes into SQL nodes by recursion, choosing each case by the
 * node's runtime type. A loop variable is recorded as soon as its iteration is met, so references
 * to it inside the iteration's arguments resolve to the same SQL binding. Anything without a SQL
 * form raises the NotAllowed error, carrying the node's position and a name.
 */
using System.Collections.Generic;
using Elrevia.Eco.Internal.BoldOclError;
using Elrevia.Eco.Internal.BoldOclLightWeightNodes;
using Elrevia.Eco.Internal.BoldSqlNodes;

namespace Elrevia.Eco.Internal.BoldSqlNodesResolver
{
	/// <summary>
	/// Turns the light-weight nodes of an OCL condition into SQL nodes: each operation with the SQL symbol of its
	/// name, each variable reference with its binding. An expression that SQL can't evaluate (a method, an
	/// external variable, an operation no symbol has) is refused with NotAllowedForSQLEvaluation. Written from its
	/// caller, the query generator.
	/// </summary>
	public class TBoldSqlNodesResolver
	{
		/// <summary>
		/// Maps each light-weight loop variable to the SQL binding made for it; entries are only
		/// added, never removed.
		/// </summary>
		readonly Dictionary<TBoldOLWVariableBinding, TBoldSqlVariableBinding> bindings = new Dictionary<TBoldOLWVariableBinding, TBoldSqlVariableBinding>();

		/// <summary>
		/// Builds the error without throwing it; callers throw. The position and the refused text
		/// are the message's two arguments.
		/// </summary>
		internal static EBoldOCLError NotAllowed(int Position, string What) =>
			new EBoldOCLError(Elrevia.Eco.Internal.BoldOclConst.Unit.sNotAllowedForSQLEvaluation, new object[] { Position, What }, EBoldOCLError.Kind.NotAllowedForSQLEvaluation);

		public TBoldSqlNode Resolve(TBoldOLWNode Node)
		{
			switch (Node)
			{
				// TBoldOLWIteration is a TBoldOLWOperation, since it is passed to Symbol, so this
				// case must stay first or iterations would lose their loop variable.
				case TBoldOLWIteration iteration:
				{
					var loopVar = new TBoldSqlVariableBinding(iteration.LoopVar.Position, iteration.LoopVar.VariableName);
					// The binding is recorded before the arguments are resolved because the body
					// refers to it; assigning through the indexer replaces any earlier entry.
					bindings[iteration.LoopVar] = loopVar;
					var result = new TBoldSqlIteration(iteration.Position, iteration.OperationName, Symbol(iteration), loopVar);
					for (int i = 0; i < iteration.Args.Count; i++)
						result.Args.Add(Resolve(iteration.Args[i]));
					return result;
				}
				case TBoldOLWOperation operation:
				{
					var result = new TBoldSqlOperation(operation.Position, operation.OperationName, Symbol(operation));
					for (int i = 0; i < operation.Args.Count; i++)
						result.Args.Add(Resolve(operation.Args[i]));
					return result;
				}
				case TBoldOLWMember member:
					// Any qualifier makes the member refused.
					if (member.Qualifier.Count > 0)
						throw NotAllowed(member.Position, member.MemberName);
					return new TBoldSqlMember(member.Position, Resolve(member.MemberOf), member.MemberIndex, member.MemberName);
				case TBoldOLWVariableReference reference:
					// A reference without a binding, or to a variable no iteration resolved so far
					// has bound, is refused; the null-conditional lets the message carry a null
					// name instead of failing.
					if (reference.VariableBinding == null || !bindings.TryGetValue(reference.VariableBinding, out TBoldSqlVariableBinding binding))
						throw NotAllowed(reference.Position, reference.VariableBinding?.VariableName);
					return new TBoldSqlVariableReference(reference.Position, binding);
				// A list coercion yields no SQL node of its own: its child takes its place.
				case TBoldOLWListCoercion coercion:
					return Resolve(coercion.Child);
				case TBoldOLWTypeNode type:
					return new TBoldSqlTypeNode(type.Position, type.TopSortedIndex);
				// Each literal keeps its value boxed for later use; an enum literal is carried by
				// its integer value.
				case TBoldOLWStrLiteral str:
					return new TBoldSqlLiteral(str.Position, str.StrValue);
				case TBoldOLWIntLiteral integer:
					return new TBoldSqlLiteral(integer.Position, integer.IntValue);
				case TBoldOLWFloatLiteral number:
					return new TBoldSqlLiteral(number.Position, number.FloatValue);
				case TBoldOLWDateLiteral date:
					return new TBoldSqlLiteral(date.Position, date.DateValue);
				case TBoldOLWEnumLiteral literal:
					return new TBoldSqlLiteral(literal.Position, literal.Intvalue);
				default:
					// Any other node type is refused, named by its runtime type name.
					throw NotAllowed(Node.Position, Node.GetType().Name);
			}
		}

		static TBoldSqlSymbol Symbol(TBoldOLWOperation Operation)
		{
			try
			{
				// A failed lookup surfaces as EcoException and is rethrown as the SQL-evaluation
				// error, so an unknown operation is reported like every other refusal, with its
				// position.
				return Elrevia.Eco.Internal.BoldSqlSymbols.Unit.FindSymbolByName(Operation.OperationName);
			}
			catch (Elrevia.Eco.Internal.BoldDefs.EcoException)
			{
				throw NotAllowed(Operation.Position, Operation.OperationName);
			}
		}
	}
}
