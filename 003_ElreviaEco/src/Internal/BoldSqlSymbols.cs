using System;
using System.Runtime.InteropServices;
using Elrevia.Eco;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldSqlSymbols;
using Elrevia.Eco.Internal.BoldSqlNodes;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldOcl;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Ocl;
using Elrevia.Data.Provider;
using Elrevia.Delphi;
using Elrevia.Vcl;

namespace Elrevia.Eco.Internal
{
	namespace BoldSqlSymbols
	{

		/// <summary> Base class of the standard SQL symbols</summary>
        public class TBSS_Symbol : Elrevia.Eco.Internal.BoldSqlNodes.TBoldSqlSymbol
		{
			/// <summary>
			/// Class reference for the base SQL symbol, parented to the class reference of
			/// TBoldSqlSymbol.
			/// </summary>
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			public class tr : Elrevia.Eco.Internal.BoldSqlNodes.TBoldSqlSymbol.ts
			{
				public tr()
				{
					FInstanceTypeHandle = typeof(TBSS_Symbol).TypeHandle;
					FClassParent = Elrevia.Eco.Internal.BoldSqlNodes.TBoldSqlSymbol.ts.bvz;
				}
				internal static tr bvy;
				static tr()
				{
					bvy = new tr();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBSS_Symbol).TypeHandle);
				}
				public override Object __n44d8890f883820620ec58307() /* virtual*/
				{
					return new TBSS_Symbol();
				}
			}

			/// <summary> Return the name of the symbol, that is the class name without its "TBSS_" prefix</summary>
			public override System.String get_Name()
			{
				// Takes the class name from position 6 onward, dropping the five-character "TBSS_"
				// prefix; for example "TBSS_Foo" becomes "Foo". Subclasses that override get_Name
				// do not rely on this.
				return Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as TBSS_Symbol.tr), 6, System.Int32.MaxValue);
			}
			
			static TBSS_Symbol()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
		}

		/// <summary> Represents the standard binary symbols such as plus, minus etc / </summary>
        public class TBSS_BinarySymbol : TBSS_Symbol
		{
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			public class tq : TBSS_Symbol.tr
			{
				public tq()
				{
					FInstanceTypeHandle = typeof(TBSS_BinarySymbol).TypeHandle;
					FClassParent = TBSS_Symbol.tr.bvy;
				}
				internal static tq bvx;
				static tq()
				{
					bvx = new tq();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBSS_BinarySymbol).TypeHandle);
				}
				public override Object __n44d8890f883820620ec58307() /* virtual*/
				{
					return new TBSS_BinarySymbol();
				}
			}

			protected internal void  ConvertQueryToWCF(Elrevia.Eco.Internal.BoldSqlNodes.TBoldSqlNode SourceNode, Elrevia.Eco.Internal.BoldSqlNodes.TBoldSqlNode DestNode)
			{
				// The source node gives up its query, which then also takes over the destination's
				// current condition, so that condition is not lost when it is replaced.
				Elrevia.Eco.Internal.BoldSQLQuery.TBoldSQLQuery Query = SourceNode.RelinquishQuery();
				Query.AddWCF(DestNode.RelinquishWCF());
				// The exists condition correlates on the query's main table when one is set,
				// otherwise on the table the source node names in that query.
				if (Query.MainTable != null)
					DestNode.WCF = new Elrevia.Eco.Internal.BoldSQLQuery.TBoldSQLWCFExists(Query, Query.MainTable);
				else
					DestNode.WCF = new Elrevia.Eco.Internal.BoldSQLQuery.TBoldSQLWCFExists(Query, SourceNode.MainTableRef(Query));
			}

			/// <summary> Ensure that all arguments to the binary symbol resulting in WCF's are correct</summary>
			protected internal void  CollectArgWCFs(Elrevia.Eco.Internal.BoldSqlNodes.TBoldSqlOperation OpNode)
			{
				// The second argument is folded in before the first; each fold wraps the node's
				// condition built so far into an exists subquery.
				if (OpNode.Args[((System.Int32) 1)].HasQuery)
					ConvertQueryToWCF(OpNode.Args[((System.Int32) 1)], OpNode);
				
				if (OpNode.Args[((System.Int32) 0)].HasQuery)
					ConvertQueryToWCF(OpNode.Args[((System.Int32) 0)], OpNode);
				
			}
			
			/// <summary> Creates the WCF or alternatively the query for this symbol
			///  <p>
			///  All binary symbols builds a WCF binary infix expression with the kind of infix operator set to the name of the
			///  binary symbol. </p> </summary>
			public override void  BuildWCFOrQuery(Elrevia.Eco.Internal.BoldSqlNodes.TBoldSqlOperation OperationNode, Elrevia.Eco.Internal.BoldSQLQuery.TBoldSQLNameSpace NameSpace)
			{
				// Both argument conditions are relinquished into the infix expression first, so
				// CollectArgWCFs only sees the arguments that still carry queries.
				OperationNode.WCF = new Elrevia.Eco.Internal.BoldSQLQuery.TBoldSQLWCFBinaryInfix(OperationNode.Args[((System.Int32) 0)].RelinquishWCF(), OperationNode.Args[((System.Int32) 1)].RelinquishWCF(), SQLName);
				CollectArgWCFs(OperationNode);
			}
			
			static TBSS_BinarySymbol()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
		}

		/// <summary> Represents the standard addition operator</summary>
        public class TBSS_Add : TBSS_BinarySymbol
		{
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			public class tp : TBSS_BinarySymbol.tq
			{
				public tp()
				{
					FInstanceTypeHandle = typeof(TBSS_Add).TypeHandle;
					FClassParent = TBSS_BinarySymbol.tq.bvx;
				}
				static tp bvw;
				static tp()
				{
					bvw = new tp();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBSS_Add).TypeHandle);
				}
				public override Object __n44d8890f883820620ec58307() /* virtual*/
				{
					return new TBSS_Add();
				}
			}

			/// <summary> Return the name of the symbol, that is "+"</summary>
			public override System.String get_Name()
			{
				// Overrides the class-name-derived name with the operator text.
				return "+";
			}
			
			static TBSS_Add()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
		}
	}
}
