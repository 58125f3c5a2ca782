/*
 * Light-weight node classes that describe an analysed OCL expression by names, member indexes,
 * type indexes and literal values, each node keeping the position it was made for. Constructors
 * set the state and the properties only read it; the exceptions are an enum literal's integer
 * value and an external variable's value, which are filled in afterwards. Two constructors change
 * the node they are given: an iteration marks its loop variable binding as a loop variable, and a
 * variable reference adds one to its binding's FRefCount. Bindings therefore have to exist before
 * the iterations and references that use them.
 */
using System;
using System.Collections;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclLightWeightNodes
{
	/// <summary>
	/// The light-weight nodes: an analysed OCL tree cut down to what a retrieve condition carries to the persistence
	/// layer (names, member indexes, literals, variable bindings), streamable as XML by the streamers of this unit.
	/// </summary>
	public class TBoldOLWNode : Elrevia.Eco.Internal.BoldStreams.IBoldNamedStreamable
	{
		internal int FPosition;

		public TBoldOLWNode(int Position) { FPosition = Position; }

		public int Position => FPosition;

		/// <summary>The name of the node's streamer: its class's name without the "TBold" prefix ("OLWMember"...).</summary>
		public string StreamName => GetType().Name.Substring(5);
	}

	/// <summary>
	/// An untyped list: Add accepts any object, but the indexer casts each item to TBoldOLWNode
	/// when it is read.
	/// </summary>
	public class TBoldOLWNodeList : Elrevia.Eco.Internal.BoldStreams.IBoldNamedStreamable
	{
		public string StreamName => "OLWNodeList";

		readonly ArrayList items = new ArrayList();

		/// <summary>
		/// Returns the new item's index, so the first Add on a list returns 0.
		/// </summary>
		public int Add(object Node) => items.Add(Node);

		public int Count => items.Count;

		public TBoldOLWNode this[int Index] => (TBoldOLWNode)items[Index];

		/// <summary>
		/// Returns -1 when the node is absent; the lookup compares with Equals, which for these
		/// node classes is reference identity.
		/// </summary>
		public int get_IndexOf(object Node) => items.IndexOf(Node);
	}

	public class TBoldOLWListCoercion : TBoldOLWNode
	{
		internal TBoldOLWNode FChild;

		public TBoldOLWListCoercion(int Position, TBoldOLWNode Child) : base(Position) { FChild = Child; }

		public TBoldOLWNode Child => FChild;
	}

	public class TBoldOLWOperation : TBoldOLWNode
	{
		/// <summary>
		/// Each operation starts with an empty argument list, and callers add the arguments in
		/// order.
		/// </summary>
		internal TBoldOLWNodeList FArgs = new TBoldOLWNodeList();
		internal string FOperationName;

		public TBoldOLWOperation(int Position, string OperationName) : base(Position) { FOperationName = OperationName; }

		public TBoldOLWNodeList Args => FArgs;

		public string OperationName => FOperationName;
	}

	public class TBoldOLWIteration : TBoldOLWOperation
	{
		internal TBoldOLWVariableBinding FLoopVar;

		public TBoldOLWIteration(int Position, string OperationName, TBoldOLWVariableBinding LoopVar) : base(Position, OperationName)
		{
			FLoopVar = LoopVar;
			// A null loop variable is allowed and left alone; a binding passed in reports
			// IsLoopVar true from then on.
			if (LoopVar != null) LoopVar.FIsLoopVar = true;
		}

		public TBoldOLWVariableBinding LoopVar => FLoopVar;
	}

	public class TBoldOLWMember : TBoldOLWNode
	{
		internal string FMemberName;
		/// <summary>
		/// Stays -1 when the constructor gets no MemberMeta.
		/// </summary>
		internal int FMemberIndex = -1;
		internal TBoldOLWNode FMemberOf;
		/// <summary>
		/// Starts empty; qualifier nodes are added to it after construction.
		/// </summary>
		internal TBoldOLWNodeList FQualifier = new TBoldOLWNodeList();
		internal bool FIsBoolean;

		/// <summary>The member's index in its class, from its runtime description.</summary>
		public TBoldOLWMember(int Position, string MemberName, IStructuralFeature MemberMeta, TBoldOLWNode MemberOf, bool IsBoolean) : base(Position)
		{
			FMemberName = MemberName;
			// The index comes from the member's EcoStructuralFeature, counted over all structural
			// features of its class.
			if (MemberMeta != null) FMemberIndex = MemberMeta.EcoStructuralFeature.IndexInAllStructuralFeatures;
			FMemberOf = MemberOf;
			FIsBoolean = IsBoolean;
		}

		public string MemberName => FMemberName;
		public int MemberIndex => FMemberIndex;
		public TBoldOLWNode MemberOf => FMemberOf;
		public TBoldOLWNodeList Qualifier => FQualifier;
		public bool IsBoolean => FIsBoolean;
	}

	public class TBoldOLWVariableBinding : TBoldOLWNode
	{
		internal string FVariableName;
		internal int FTopSortedIndex;
		internal bool FIsLoopVar;
		/// <summary>
		/// Counts the TBoldOLWVariableReference nodes built on this binding: two references give 2;
		/// nothing here ever decreases it.
		/// </summary>
		internal int FRefCount;
		/// <summary>An external variable's value as the node maker hands it on: an object's id as a string, or a primitive value.</summary>
		public object ExternalVarvalue;

		public TBoldOLWVariableBinding(int Position, string VariableName, int TopSortedIndex) : base(Position)
		{
			FVariableName = VariableName;
			FTopSortedIndex = TopSortedIndex;
		}

		public string VariableName => FVariableName;
		public int TopSortedIndex => FTopSortedIndex;
		public bool IsLoopVar => FIsLoopVar;
	}

	public class TBoldOLWVariableReference : TBoldOLWNode
	{
		internal TBoldOLWVariableBinding FVariableBinding;

		public TBoldOLWVariableReference(int Position, TBoldOLWVariableBinding VariableBinding) : base(Position)
		{
			FVariableBinding = VariableBinding;
			// A null binding is allowed and nothing is counted.
			if (VariableBinding != null) VariableBinding.FRefCount++;
		}

		public TBoldOLWVariableBinding VariableBinding => FVariableBinding;
	}

	public class TBoldOLWTypeNode : TBoldOLWNode
	{
		internal string FTypeName;
		internal int FTopSortedIndex;

		public TBoldOLWTypeNode(int Position, string TypeName, int TopSortedIndex) : base(Position)
		{
			FTypeName = TypeName;
			FTopSortedIndex = TopSortedIndex;
		}

		public string TypeName => FTypeName;
		public int TopSortedIndex => FTopSortedIndex;
	}

	public class TBoldOLWStrLiteral : TBoldOLWNode
	{
		internal string FStrValue;

		public TBoldOLWStrLiteral(int Position, string StrValue) : base(Position) { FStrValue = StrValue; }

		public string StrValue => FStrValue;
	}

	public class TBoldOLWFloatLiteral : TBoldOLWNode
	{
		internal double FFloatValue;

		public TBoldOLWFloatLiteral(int Position, double FloatValue) : base(Position) { FFloatValue = FloatValue; }

		public double FloatValue => FFloatValue;
	}

	public class TBoldOLWIntLiteral : TBoldOLWNode
	{
		internal int FIntValue;

		public TBoldOLWIntLiteral(int Position, int IntValue) : base(Position) { FIntValue = IntValue; }

		public int IntValue => FIntValue;
	}

	/// <summary>An enumeration literal by name; its integer value is found when it is compared with a member of the enumeration.</summary>
	public class TBoldOLWEnumLiteral : TBoldOLWNode
	{
		internal string FName;
		/// <summary>
		/// Stays 0 until it is set through Intvalue.
		/// </summary>
		internal int FIntValue;

		public TBoldOLWEnumLiteral(int Position, string Name) : base(Position) { FName = Name; }

		public string Name => FName;
		public int Intvalue { get => FIntValue; set => FIntValue = value; }
	}

	public class TBoldOLWDateLiteral : TBoldOLWNode
	{
		public DateTime DateValue;

		public TBoldOLWDateLiteral(int Position, DateTime DateValue) : base(Position) { this.DateValue = DateValue; }
	}

	public class TBoldOLWTimeLiteral : TBoldOLWNode
	{
		public TimeSpan TimeValue;

		public TBoldOLWTimeLiteral(int Position, TimeSpan TimeValue) : base(Position) { this.TimeValue = TimeValue; }
	}
}
