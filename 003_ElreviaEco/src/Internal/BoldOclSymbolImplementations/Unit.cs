/*
 * Implements OCL operations as symbol classes: string padding, boolean operators, a conditional,
 * and collection queries and aggregates. Each class's Init registers it through InternalInit with
 * its name, the types of its arguments and its result type, plus a deduce method. The order of the
 * argument types fixes which Params.Nodes index Evaluate reads. Evaluate turns node elements into
 * plain values with the X helpers and usually writes its result into Params.Result through
 * Help.MakeNew* calls. The exists and forAll symbols instead fold one node's boolean into the
 * value already in Result.
 */
using System;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal partial class TBOS_Pad : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_Pad(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		/// <summary>
		/// The argument type array sets the positions Evaluate reads from Params.Nodes: index 0 is
		/// the string to pad, 1 is the target length and 2 is the fill string.
		/// </summary>
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "pad";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[3];
			TempOclTypes[0] = Help.StringType;
			TempOclTypes[1] = Help.IntegerType;
			TempOclTypes[2] = Help.StringType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 123, false);
		}
		
		/// <summary>
		/// Left-pads the source string with whole copies of the fill string until it reaches the
		/// target length, then keeps only the rightmost characters. Example: "ab", 5, "xy" grows to
		/// "xyab" and then "xyxyab" (6 characters), and the trim gives "yxyab".
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			System.Int32 i;
			System.String TempString;
			System.String TempStr2;
			TempStr2 = XString(Params.Nodes[0].Element);
			i = XInteger(Params.Nodes[1].Element);
			// For this comparison a null source counts as length zero. If the source is already at
			// least i long, or i is zero or negative, the string is passed on unchanged and is
			// never truncated.
			if ((TempStr2 == null ? 0 : TempStr2.Length) < i)
			{
				TempString = XString(Params.Nodes[2].Element);
				// An empty fill string would never lengthen the result, so the loop below would
				// not end, and a run-time error is raised instead. The fill is read only when
				// padding is needed, so an empty fill does not raise an error when the source is
				// already long enough.
				if (String.IsNullOrEmpty(TempString))
					throw new Elrevia.Eco.Internal.BoldOclError.EBoldOclRunTimeError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:bortePadStringEmpty"), new System.Object[]{(byte) 0}, Elrevia.Eco.Internal.BoldOclError.TBoldOclErrorKind.bekRunTime);

				// Whole copies are prepended, so the length can overshoot i when the fill is
				// longer than one character.
				while (TempStr2.Length < i)
				{
					TempStr2 = TempString + TempStr2;
				}
				
				// The start index works out to Length - i, which drops the surplus from the left
				// and keeps the original text at the right end.
				if (TempStr2.Length != i)
					TempStr2 = TempStr2.Substring(TempStr2.Length - i + 1 - 1, i);
			}
			
			Help.MakeNewString(Params.Result, TempStr2);
		}
	}
	
	
	
	
	
	internal partial class TBOS_PostPad : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_PostPad(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "postPad";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[3];
			TempOclTypes[0] = Help.StringType;
			TempOclTypes[1] = Help.IntegerType;
			TempOclTypes[2] = Help.StringType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 124, false);
		}
		
		/// <summary>
		/// Same checks as pad, but copies of the fill are appended and the surplus is cut from the
		/// right. Example: "ab", 5, "xy" grows to "abxy" and then "abxyxy", and the trim keeps
		/// "abxyx".
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			System.Int32 i;
			System.String TempString;
			System.String TempStr2;
			TempStr2 = XString(Params.Nodes[0].Element);
			i = XInteger(Params.Nodes[1].Element);
			if ((TempStr2 == null ? 0 : TempStr2.Length) < i)
			{
				TempString = XString(Params.Nodes[2].Element);
				if (String.IsNullOrEmpty(TempString))
					throw new Elrevia.Eco.Internal.BoldOclError.EBoldOclRunTimeError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:bortePadStringEmpty"), new System.Object[]{(byte) 0}, Elrevia.Eco.Internal.BoldOclError.TBoldOclErrorKind.bekRunTime);

				while (TempStr2.Length < i)
				{
					TempStr2 = TempStr2 + TempString;
				}
				
				// Substring from index 0 keeps the leftmost i characters, so the original text
				// always stays at the start.
				if (TempStr2.Length != i)
					TempStr2 = TempStr2.Substring(1 - 1, i);
			}
			
			Help.MakeNewString(Params.Result, TempStr2);
		}
	}
	
	
	
	
	
	internal partial class TBOS_or : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_or(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "or";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.BooleanType;
			TempOclTypes[1] = Help.BooleanType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 125, false);
		}
		
		/// <summary>
		/// The C# || operator skips converting the second argument when the first is already true.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Help.MakeNewBoolean(Params.Result, XBoolean(Params.Nodes[0].Element) || XBoolean(Params.Nodes[1].Element));
		}
	}
	
	internal partial class TBOS_and : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_and(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "and";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.BooleanType;
			TempOclTypes[1] = Help.BooleanType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 126, false);
		}
		
		/// <summary>
		/// The C# &amp;&amp; operator skips converting the second argument when the first is
		/// already false.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Help.MakeNewBoolean(Params.Result, XBoolean(Params.Nodes[0].Element) && XBoolean(Params.Nodes[1].Element));
		}
	}
	
	internal partial class TBOS_not : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_not(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "not";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.BooleanType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 129, false);
		}
		
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Help.MakeNewBoolean(Params.Result, !XBoolean(Params.Nodes[0].Element));
		}
	}
	
	internal partial class TBOS_xor : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_xor(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "xor";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.BooleanType;
			TempOclTypes[1] = Help.BooleanType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 127, false);
		}
		
		/// <summary>
		/// ^ on two bools evaluates both sides. It gives true only when they differ: true xor false
		/// is true, and true xor true is false.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Help.MakeNewBoolean(Params.Result, XBoolean(Params.Nodes[0].Element) ^ XBoolean(Params.Nodes[1].Element));
		}
	}
	
	internal partial class TBOS_implies : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_implies(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "implies";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.BooleanType;
			TempOclTypes[1] = Help.BooleanType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 128, false);
		}
		
		/// <summary>
		/// Written as (not a) or b, so the result is false only when the first argument is true and
		/// the second is false. A false premise gives true whatever the second value is.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Help.MakeNewBoolean(Params.Result, (!XBoolean(Params.Nodes[0].Element)) || XBoolean(Params.Nodes[1].Element));
		}
	}
	
	internal partial class TBOS_if : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_if(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		/// <summary>
		/// Only the condition is typed. Both branch types and the result type are null, so the
		/// result type comes from the tbodLCC23 deduce method and not from a fixed type.
		/// </summary>
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "if";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[3];
			TempOclTypes[0] = Help.BooleanType;
			TempOclTypes[1] = null;
			TempOclTypes[2] = null;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodLCC23, null, true, 130, false);
		}
		
		/// <summary>
		/// The conditional counts as writable only when it has at least three arguments and neither
		/// branch is read-only. If either branch is read-only, or an argument is missing, the whole
		/// expression reports read-only.
		/// </summary>
		public override bool IsReadOnly(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclOperation Operation)
		{
			return !(Operation.Args.Count() >= 3 && !Operation.Args[1].IsReadOnly && !Operation.Args[2].IsReadOnly);
		}
		
		/// <summary>
		/// Only the chosen branch's value is moved into Result with TransferValue. The other branch
		/// node is left untouched.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			if (XBoolean(Params.Nodes[0].Element))
				Params.Nodes[1].TransferValue(Params.Result);
			else
				Params.Nodes[2].TransferValue(Params.Result);
		}
	}
	
	internal partial class TBOS_Size : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_Size(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "size";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.ListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 131, false);
		}
		
		/// <summary>
		/// A null collection reports size 0, the same as an empty one.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			
			List = XList(Params.Nodes[0].Element);
			if (List == null)
				Help.MakeNewInteger(Params.Result, 0);
			else
				Help.MakeNewInteger(Params.Result, List.Count);
		}
	}
	
	internal partial class TBOS_includes : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_includes(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "includes";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.ListType;
			TempOclTypes[1] = null;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 132, true);
		}
		
		/// <summary>
		/// Each element is compared with IsEqual against the second argument. The || stops further
		/// IsEqual calls after the first match, but the loop still runs to the end. A null
		/// collection gives false.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			System.Boolean Temp;
			System.Int32 i;
			Temp = false;
			List = XList(Params.Nodes[0].Element);
			if (List != null)
			{
				for (i = 0; i <= List.Count - 1; i++)
					Temp = Temp || List[i].IsEqual(Params.Nodes[1].Element);
			}
			
			Help.MakeNewBoolean(Params.Result, Temp);
		}
	}
	
	
	internal partial class TBOS_Count : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_Count(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "count";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.ListType;
			TempOclTypes[1] = null;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 133, true);
		}
		
		/// <summary>
		/// The element to look for is fetched once before the loop, and each IsEqual match adds
		/// one. For example, counting a in {a, b, a} gives 2. A null collection gives 0.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			Elrevia.Eco.ObjectRepresentation.IElement El;
			
			System.Int32 i;
			
			System.Int32 Temp = 0;
			List = XList(Params.Nodes[0].Element);
			if (List == null)
				Help.MakeNewInteger(Params.Result, 0);
			else
			{
				El = Params.Nodes[1].Element;
				for (i = 0; i <= List.Count - 1; i++)
					if (List[i].IsEqual(El))
						Temp = Temp + 1;
				
				Help.MakeNewInteger(Params.Result, Temp);
			}
		}
	}
	
	
	internal partial class TBOS_IncludesAll : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_IncludesAll(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "includesAll";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.ListType;
			TempOclTypes[1] = Help.ListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 134, true);
		}
		
		/// <summary>
		/// Membership is tested with List1.Contains and not with IsEqual. Each element of the
		/// second collection is checked on its own, so duplicates are not counted: {a} includesAll
		/// {a, a} is true.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			System.Int32 i;
			System.Boolean XBoolean_local;
			Elrevia.Eco.ObjectRepresentation.IElementCollection List1;
			Elrevia.Eco.ObjectRepresentation.IElementCollection List2;

			i = 0;
			List1 = XList(Params.Nodes[0].Element);
			List2 = XList(Params.Nodes[1].Element);
			
			// This test comes before the null check on the first collection. So a null or empty
			// second collection gives true even when the first collection is null. A non-empty
			// second collection against a null first collection gives false.
			if ((List2 == null) || (List2.Count == 0))
				Help.MakeNewBoolean(Params.Result, true);
			else
			if (List1 == null)
				Help.MakeNewBoolean(Params.Result, false);
			else
			{
				XBoolean_local = true;
				while ((i < List2.Count) && XBoolean_local)
				{
					// The loop looks up each element of the second collection in the first one. It
					// stops at the first element that is not found there.
					if (XBoolean_local && List1.Contains(List2[i]))
						XBoolean_local = true;
					else
						XBoolean_local = false;
					i++;
				}
				
				Help.MakeNewBoolean(Params.Result, XBoolean_local);
			}
		}
	}
	
	internal partial class TBOS_isEmpty : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_isEmpty(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "isEmpty";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.ListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 135, false);
		}
		
		/// <summary>
		/// A null collection counts as empty and gives true.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			
			List = XList(Params.Nodes[0].Element);
			if (List == null)
				Help.MakeNewBoolean(Params.Result, true);
			else
				Help.MakeNewBoolean(Params.Result, List.Count == 0);
		}
	}
	
	internal partial class TBOS_isNull : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_isNull(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "isNull";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = null;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 180, false);
		}
		
		/// <summary>
		/// The argument type is null, so any type is accepted. The result is true only when the
		/// element's underlying object is DBNull.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Help.MakeNewBoolean(Params.Result,
				(Params.Nodes[0].Element.AsObject is DBNull));
		}
	}
	
	internal partial class TBOS_NotEmpty : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_NotEmpty(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "notEmpty";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.ListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 136, false);
		}
		
		/// <summary>
		/// The exact negation of isEmpty: a null collection gives false.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			
			List = XList(Params.Nodes[0].Element);
			if (List == null)
				Help.MakeNewBoolean(Params.Result, false);
			else
				Help.MakeNewBoolean(Params.Result, List.Count != 0);
		}
	}
	
	internal partial class TBOS_Sum : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_Sum(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		/// <summary>
		/// The result type is null here and comes from the tbodCopyArg1Elem deduce method. Evaluate
		/// reads Result.OCLType to decide whether it writes an integer or a real.
		/// </summary>
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "sum";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.NumericListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodCopyArg1Elem, null, true, 137, false);
		}
		
		/// <summary>
		/// Every element is added into a double whatever the element type, and a null collection
		/// sums to 0. Example: {1, 2, 4} gives 7.0, which is written as integer 7 when the result
		/// type conforms to Integer.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			System.Double d;
			System.Int32 i;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType o;
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			
			d = 0.0;
			List = XList(Params.Nodes[0].Element);
			o = Params.Result.OCLType;
			if (List == null)
				d = 0.0;
			else
			{
				for (i = 0; i <= List.Count - 1; i++)
				{
					d += XNumeric(List[i]);
				}
				
			}
			
			// Math.Round with no mode rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
			// The checked conversion to long throws OverflowException for NaN or for values
			// outside the long range.
			if (o.ConformsTo(Help.IntegerType))
				Help.MakeNewInteger(Params.Result, (System.Int32) checked((long) System.Math.Round(d)));
			else
				Help.MakeNewNumeric(Params.Result, d);
		}
	}
	
	internal partial class TBOS_Maxvalue : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_Maxvalue(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "maxValue";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.NumericListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodCopyArg1Elem, null, true, 139, false);
		}
		
		/// <summary>
		/// A null or empty collection yields 0 and not an error. Otherwise the first element seeds
		/// the running maximum, and each later element replaces it only when it is strictly larger.
		/// Example: {3, 7, 5} gives 7.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			System.Double d;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType o;
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			
			System.Int32 i;
			
			List = XList(Params.Nodes[0].Element);
			o = Params.Result.OCLType;
			if ((List == null) || (List.Count == 0))
				d = 0.0;
			else
			{
				d = XNumeric(List[0]);
				// The loop starts at index 1 because element 0 already seeded d. XNumeric is
				// called a second time on each element that replaces the maximum.
				for (i = 1; i <= List.Count - 1; i++)
					if (d < XNumeric(List[i]))
						d = XNumeric(List[i]);
				
			}
			
			// The same integer or real choice and half-to-even rounding as sum, based on the
			// deduced result type.
			if (o.ConformsTo(Help.IntegerType))
				Help.MakeNewInteger(Params.Result, (System.Int32) checked((long) System.Math.Round(d)));
			else
				Help.MakeNewNumeric(Params.Result, d);
		}
	}
	
	internal partial class TBOS_MinValue : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_MinValue(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "minValue";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.NumericListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodCopyArg1Elem, null, true, 138, false);
		}
		
		/// <summary>
		/// Mirrors maxValue with the comparison reversed, and a null or empty collection also gives
		/// 0. Example: {3, 7, 5} gives 3.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			System.Double d;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType o;
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			
			System.Int32 i;
			
			List = XList(Params.Nodes[0].Element);
			o = Params.Result.OCLType;
			if ((List == null) || (List.Count == 0))
				d = 0.0;
			else
			{
				d = XNumeric(List[0]);
				for (i = 1; i <= List.Count - 1; i++)
				{
					if (d > XNumeric(List[i]))
						d = XNumeric(List[i]);
				}
				
			}
			
			if (o.ConformsTo(Help.IntegerType))
				Help.MakeNewInteger(Params.Result, (System.Int32) checked((long) System.Math.Round(d)));
			else
				Help.MakeNewNumeric(Params.Result, d);
		}
	}
	
	internal partial class TBOS_Average : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_Average(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "average";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
			TempOclTypes[0] = Help.NumericListType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.RealType, true, 140, false);
		}
		
		/// <summary>
		/// The result type is fixed to Real, so the quotient is never rounded. A null or empty
		/// collection yields 0.0.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			System.Double d;
			System.Int32 i;
			Elrevia.Eco.ObjectRepresentation.IElementCollection List;
			
			d = 0.0;
			List = XList(Params.Nodes[0].Element);
			// Returning before the loop avoids dividing by a zero count.
			if ((List == null) || (List.Count == 0))
				Help.MakeNewNumeric(Params.Result, 0.0);
			else
			{
				for (i = 0; i <= List.Count - 1; i++)
				{
					d += XNumeric(List[i]);
				}
				
				// Example: {1, 2, 4} gives 7.0 / 3, about 2.333.
				Help.MakeNewNumeric(Params.Result, d / List.Count);
			}
		}
    }

    internal partial class TBOS_Exists : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_Exists(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "exists";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.ListType;
			TempOclTypes[1] = Help.BooleanType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 141, false);
		}
		
		/// <summary>
		/// Reads only node 0 and the value already in Result. It ORs them and boxes the outcome
		/// back into Result.Element directly, without Help.MakeNewBoolean. So Result must already
		/// hold a boolean element on each call. Once the value is true it stays true, so a true
		/// starting value would make every result true.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Params.Result.Element.AsObject = Elrevia.Eco.Internal.BoldPortTemp.TBoxedBoolean.Box(
				Elrevia.Eco.Internal.BoldPortTemp.TBoxedBoolean.cn.bfa, XBoolean(Params.Result.Element) || XBoolean(Params.Nodes[0].Element));
		}
	}
	
	internal partial class TBOS_ForAll : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol
	{
		public TBOS_ForAll(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help)
		{
		}
		
		protected internal override void Init() 
		{
			System.String TempString;
			Elrevia.Eco.Internal.BoldOclClasses.TOclType [] TempOclTypes;
			
			TempString = "forAll";
			TempOclTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
			TempOclTypes[0] = Help.ListType;
			TempOclTypes[1] = Help.BooleanType;
			InternalInit(TempString, TempOclTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 142, false);
		}
		
		/// <summary>
		/// The AND counterpart of exists: the boolean already in Result is combined with node 0 and
		/// written back into the same element. Once any call sees false, the value stays false, so
		/// a false starting value would make every result false.
		/// </summary>
		public override void  Evaluate(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params)
		{
			Params.Result.Element.AsObject = Elrevia.Eco.Internal.BoldPortTemp.TBoxedBoolean.Box(
				Elrevia.Eco.Internal.BoldPortTemp.TBoxedBoolean.cn.bfa, XBoolean(Params.Result.Element) && XBoolean(Params.Nodes[0].Element));
		}
	}
}
