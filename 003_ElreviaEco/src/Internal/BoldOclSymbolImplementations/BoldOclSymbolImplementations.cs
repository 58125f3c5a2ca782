/*
 * Implements OCL operations that turn values and model types into strings or string lists,
 * enumerate instances, and test or cast types. Each symbol class registers its OCL name, argument
 * types, result type and a number through InternalInit in Init. Evaluate then reads the already
 * evaluated arguments from Params.Nodes and writes into Params.Result. It either sets an owned
 * element built through Help or references an existing element or classifier. Help is the shared
 * source of type handles, the element factory, the OCL service and the extent service, and
 * failures surface as EBoldOclRunTimeError.
 */
using System;
using Elrevia.Eco;
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.Internal.BoldOclError;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal partial class TBOS_asString : TBoldOclSymbol
	{
		public TBOS_asString(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			// The single argument is registered with a null type entry, and the result is always a
			// string.
			InternalInit("asString", new TOclType[] {null}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 163, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The switch has no default, so a ContentType outside the five listed cases leaves
			// temp null, and null is what reaches MakeNewString.
			string temp = null;
			// A type argument prints its classifier name. For example, a type node for a class
			// named Person yields "Person".
			if (Params.Nodes[0].IsTypeNode)
				temp = Params.Nodes[0].ClassifierValue.Name;
			else
			{
				IElement E = Params.Nodes[0].Element;
				// A null element produces an empty string rather than an error.
				if (E == null)
					temp = "";
				else
				{
					switch (E.ContentType)
					{
						case ContentType.Primitive:
						{
							temp = E.AsObject.ToString();
							break;
						}
						case ContentType.Collection:
						{
							// Collections are summarized by type name and element count rather
							// than by their contents. For example, a three-item collection whose
							// UmlType is named X gives "X(3)".
							temp = E.UmlType.Name + "(" + (E as IElementCollection).Count + ")";
							break;
						}
						case ContentType.ObjectList:
						{
							// Object lists use the same "TypeName(count)" summary as collections.
							temp = E.UmlType.Name + "(" + (E as IObjectList).Count + ")";
							break;
						}
						case ContentType.Tuple:
						{
							temp = "No string representation for tuples yet";
							break;
						}
						case ContentType.Object:
						{
							//Use default string repr
							String ASR = (E as IObject).UmlClass.EcoClass.DefaultStringRepresentation;
							// When the class defines a default string representation, that
							// expression is evaluated as OCL against the object. The call's
							// value-change and resubscribe subscribers are passed along with it. A
							// null result becomes "", and a class without such an expression falls
							// back to its type name.
							if (!string.IsNullOrEmpty(ASR))
							{
								object vTemp = Help.OCLService.EvaluateAndSubscribe(E, ASR, Params.SubscriberBlock.ValueChangeSubscriber, Params.SubscriberBlock.ResubscribeSubscriber).AsObject;
								if (vTemp != null)
									temp = vTemp.ToString();
								else
									temp = "";
							}
							else 
								temp = E.UmlType.Name;
							break;
						}
					}
				}
			}
			// Every branch funnels into this single call, which stores temp as a new string
			// element in the result.
			Help.MakeNewString(Params.Result, temp);
		}
	}

	internal partial class TBOS_TaggedValue : TBoldOclSymbol
	{
		public TBOS_TaggedValue(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("taggedValue", new TOclType[] {Help.ObjectType, Help.StringType}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 190, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IObject Element;
			String S, temp;
			// Only object elements are looked up, and any other content type yields an empty
			// string.
			if (Params.Nodes[0].Element.ContentType == ContentType.Object)
			{
				Element = Params.Nodes[0].Element as IObject;
				S = XString(Params.Nodes[1].Element);
				// The tag named by the second argument is read from the object's UML class, not
				// from the object itself. The Value of whatever GetItemByTag returns is used
				// directly.
				temp = Element.UmlClass.TaggedValues.GetItemByTag(S).Value;
			}
			else
				temp = "";
			Help.MakeNewString(Params.Result, temp);
		}
	}

	internal partial class TBOS_TypeName : TBoldOclSymbol
	{
		public TBOS_TypeName(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("typename", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 164, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// XType resolves the type argument, and the operation returns that type's name.
			Help.MakeNewString(Params.Result, XType(Params.Nodes[0]).Name);
		}
	}

	internal partial class TBOS_Attributes : TBoldOclSymbol
	{
		public TBOS_Attributes(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("attributes", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringListType, true, 165, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			int I;
			IElement newElement;
			IClass type;
			IFeature AF;
			// The result collection is created before the classifier check. It is built with the
			// result's own OCL type and then filled in place.
			Params.Result.SetOwnedElement(Help.CreateNewElement(Params.Result.OCLType, null, false));
			// Only classes have structural features here. Any other classifier, such as an
			// enumeration, throws borteNonClassAttribute with the classifier's name.
			if (Params.Nodes[0].ClassifierValue.ClassifierType == ClassifierType.Class)
			{
				type = Params.Nodes[0].ClassifierValue as IClass;
				int Count = type.EcoClass.AllStructuralFeatures.Count;
				for (I = 0; I < Count; I++)
				{
					AF = type.EcoClass.AllStructuralFeatures[I];
					// Names are added in AllStructuralFeatures order, keeping attributes and
					// skipping every other feature type.
					if (AF.FeatureType == FeatureType.Attribute)
					{
						newElement = Help.CreateNewElement(Help.StringType, null, false);
						newElement.AsObject = TBoxedString.Box(TBoxedString.ck.bex, AF.Name);
						((IElementCollection)Params.Result.Element).Add(newElement);
					}
				}
			}
			else
				throw new EBoldOclRunTimeError(BoldOclError.Unit.borteNonClassAttribute, new object[] {(Byte)0, Params.Nodes[0].ClassifierValue.Name}, TerminationState.None);
		}
	}

	internal partial class TBOS_AssociationEnds : TBoldOclSymbol
	{
		public TBOS_AssociationEnds(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("associationEnds", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringListType, true, 166, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			int I;
			IElement newElement;
			IClass type;
			IFeature AF;
			Params.Result.SetOwnedElement(Help.CreateNewElement(Params.Result.OCLType, null, false));
			// Non-class classifiers raise the same borteNonClassAttribute error that attributes
			// uses.
			if (Params.Nodes[0].ClassifierValue.ClassifierType == ClassifierType.Class)
			{
				type = Params.Nodes[0].ClassifierValue as IClass;
				int Count = type.EcoClass.AllStructuralFeatures.Count;
				for (I = 0; I < Count; I++)
				{
					AF = type.EcoClass.AllStructuralFeatures[I];
					// This mirrors attributes, except that only association-end features are kept.
					if (AF.FeatureType == FeatureType.AssociationEnd)
					{
						newElement = Help.CreateNewElement(Help.StringType, null, false);
						newElement.AsObject = TBoxedString.Box(TBoxedString.ck.bex, AF.Name);
						((IElementCollection)Params.Result.Element).Add(newElement);
					}
				}
			}
			else
				throw new EBoldOclRunTimeError(BoldOclError.Unit.borteNonClassAttribute, new object[] {(Byte)0, Params.Nodes[0].ClassifierValue.Name}, TerminationState.None);
		}
	}

	internal partial class TBOS_SuperTypes : TBoldOclSymbol
	{
		public TBOS_SuperTypes(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("superTypes", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringListType, true, 168, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			int I;
			IClassifier cout;
			IElementCollection Result;
			// The list is created and attached to the result first, so a null classifier still
			// yields an empty list.
			Result = Help.CreateNewElement(Help.StringListType, null, false) as IElementCollection;
			Params.Result.SetOwnedElement(Result);
			cout = Params.Nodes[0].ClassifierValue;
			if (cout != null)
			{
				// Only direct supertypes are listed, in the order SuperTypes holds them.
				int Count = cout.SuperTypes.Count;
				for (I = 0; I < Count; I++)
					Result.Add(Help.CreateNewElement(Help.StringType, TBoxedString.Box(TBoxedString.ck.bex, cout.SuperTypes[I].Name), true));
			}
		}
	}

	internal partial class TBOS_AllSuperTypes : TBoldOclSymbol
	{
		public TBOS_AllSuperTypes(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("allSuperTypes", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringListType, true, 169, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection List = Help.CreateNewElement(Help.StringListType, null, false) as IElementCollection;
			Params.Result.SetOwnedElement(List);
			// The list is attached to the result before the recursive fill, so InternalEvaluate
			// appends into the result's own collection.
			InternalEvaluate(List, Params.Nodes[0].ClassifierValue);
		}

		/// <summary>
		/// Depth-first recursion adds each supertype's ancestors before the supertype itself. For C
		/// : B : A, recursion from C reaches A first, adds "A", then adds "B". A shared ancestor is
		/// added once per path, so D with supertypes B and C, both deriving A, gives A, B, A, C.
		/// </summary>
		private void InternalEvaluate(IElementCollection List, IClassifier Classif)
		{
			int I;
			if (Classif != null)
			{
				int Count = Classif.SuperTypes.Count;
				for (I = 0; I < Count; I++)
				{
					InternalEvaluate(List, Classif.SuperTypes[I]);
					List.Add(Help.CreateNewElement(Help.StringType, TBoxedString.Box(TBoxedString.ck.bex, Classif.SuperTypes[I].Name), true));
				}
			}
		}
	}

	internal partial class TBOS_AllSubClasses : TBoldOclSymbol
	{
		public TBOS_AllSubClasses(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("allSubClasses", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.StringListType, true, 169, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection Result;
			Result = Help.CreateNewElement(Help.StringListType, null, false) as IElementCollection;
			Params.Result.SetOwnedElement(Result);
			InternalEvaluate(Result, Params.Nodes[0].ClassifierValue);
		}

		/// <summary>
		/// Subtypes are walked the same way, deepest first. If B derives from A and C derives from
		/// B, allSubClasses of A recurses to C, adds "C", then adds "B".
		/// </summary>
		private void InternalEvaluate(IElementCollection Result, IClassifier Classif)
		{
			int I;
			if (Classif != null)
			{
				int Count = Classif.SubTypes.Count;
				for (I = 0; I < Count; I++)
				{
					InternalEvaluate(Result, Classif.SubTypes[I]);
					Result.Add(Help.CreateNewElement(Help.StringType, TBoxedString.Box(TBoxedString.ck.bex, Classif.SubTypes[I].Name), true));
				}
			}
		}
	}

	internal partial class TBOS_AllInstances : TBoldOclSymbol
	{
		public TBOS_AllInstances(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("allInstances", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.TbodObjectlist, null, true, 170, false
			);
		}

		/// <summary>
		/// This operation is reported as not read-only.
		/// </summary>
		public override bool IsReadOnly(TBoldOclOperation Operation)
		{
			return false;
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// For a class, the result references the list returned by the extent service rather
			// than owning a copy. Without an extent service, boertCantGetAllInstances is thrown.
			if (Params.Nodes[0].ClassifierValue.ClassifierType == ClassifierType.Class)
			{
				IClass ClassifierValue = Params.Nodes[0].ClassifierValue as IClass;
				if (Help.ExtentService != null)
				{
					Params.Result.SetReferenceElement(Help.ExtentService.AllInstances(ClassifierValue));
				}
				else
					throw new EBoldOclRunTimeError(BoldOclError.Unit.boertCantGetAllInstances);
			}
			else if (Params.Nodes[0].ClassifierValue.ClassifierType == ClassifierType.Enumeration)
			{
				IClassifier EnumType = Params.Nodes[0].ClassifierValue;
				IEnumerationLiteralCollection Literals = (Params.Nodes[0].ClassifierValue as IEnumerationType).Literals;
				// For an enumeration, an owned collection of the enum's collection type is built.
				// It holds one element per literal, in literal order, each storing that literal's
				// integer value.
				IElementCollection Elements = Help.CreateNewElement(EnumType.CollectionType as IClassifier, null, false) as IElementCollection;

				int Count = Literals.Count;
				for (int I = 0; I < Count; I++)
					Elements.Add(Help.CreateNewElement(EnumType, TBoxedInteger.Box(TBoxedInteger.cm.bez, Literals[I].EcoEnumerationLiteral.IntegerValue), true));

				Params.Result.SetOwnedElement(Elements);

			}
		}
	}

	internal partial class TBOS_AllLoadedObjects : TBoldOclSymbol
	{
		public TBOS_AllLoadedObjects(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("allLoadedObjects", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.TbodObjectlist, null, true, 170, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
		}
	}

	internal partial class TBOS_EmptyList : TBoldOclSymbol
	{
		public TBOS_EmptyList(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("emptyList", new TOclType[] {Help.TypeType}, 
				TBoldOclDeduceMethod.TbodObjectlist, null, true, 170, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// A fresh element of the result's OCL type is created and owned, so each call returns
			// its own empty list.
			Params.Result.SetOwnedElement(Help.CreateNewElement(Params.Result.OCLType, null, false));
		}
	}


	internal partial class TBOS_oclType : TBoldOclSymbol
	{
		public TBOS_oclType(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("oclType", new TOclType[] {null}, 
				TBoldOclDeduceMethod.tbodNo, Help.TypeType, true, 171, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The result references the element's runtime UmlType. A null element yields a null
			// reference instead of a classifier.
			if (Params.Nodes[0].Element != null)
				Params.Result.SetReferenceClassifier(Params.Nodes[0].Element.UmlType);
			else
				Params.Result.SetReferenceElement(null);
		}
	}

	internal partial class TBOS_oclIsKindOf : TBoldOclSymbol
	{
		public TBOS_oclIsKindOf(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("oclIsKindOf", new TOclType[] {null, Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 172, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The type argument is validated before the first argument is inspected. A non-type
			// argument throws boeArgrtIsNottype naming the operation.
			if (XType(Params.Nodes[1]) == null)
				throw new EBoldOclRunTimeError(BoldOclError.Unit.boeArgrtIsNottype, new object[] { (Byte)0, "->oclIsKindOf" }, TerminationState.None);
			// ConformsTo accepts the exact type and its ancestors, while a null element gives
			// false.
			Help.MakeNewBoolean(Params.Result, Params.Nodes[0].Element != null && Params.Nodes[0].Element.UmlType.EcoClassifier.ConformsTo(XType(Params.Nodes[1])) ? true : false);
		}
	}

	internal partial class TBOS_OclIsTypeOf : TBoldOclSymbol
	{
		public TBOS_OclIsTypeOf(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("oclIsTypeOf", new TOclType[] {null, Help.TypeType}, 
				TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 173, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (XType(Params.Nodes[1]) == null)
				throw new EBoldOclRunTimeError(BoldOclError.Unit.boeArgrtIsNottype, new object[] { (Byte)0, "->oclIsTypeOf" }, TerminationState.None);
			// This is reference equality on the runtime type, so an instance of a subclass gives
			// false here where oclIsKindOf gives true.
			Help.MakeNewBoolean(Params.Result, Params.Nodes[0].Element != null && (object)Params.Nodes[0].Element.UmlType == (object)XType(Params.Nodes[1]) ? true : false);
		}
	}

	internal partial class TBOS_OclAsType : TBoldOclSymbol
	{
		public TBOS_OclAsType(TBoldOclSymbolHelp Help) : base(Help)
		{
		}

		protected internal override void Init()
		{
			InternalInit("oclAsType", new TOclType[] {null, Help.TypeType}, 
				TBoldOclDeduceMethod.tbodTypecast, null, true, 174, false
			);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (XType(Params.Nodes[1]) == null)
				throw new EBoldOclRunTimeError(BoldOclError.Unit.boeArgrtIsNottype, new object[] { (Byte)0, "->oclAsType" }, TerminationState.None);
			// A null element passes through as null. A conforming element is returned as the same
			// element by reference, and anything else throws borteInvalidCast with the actual and
			// target type names.
			if (Params.Nodes[0].Element == null || Params.Nodes[0].Element.UmlType.EcoClassifier.ConformsTo(XType(Params.Nodes[1])))
				Params.Result.SetReferenceElement(Params.Nodes[0].Element);
			else
				throw new EBoldOclRunTimeError(BoldOclError.Unit.borteInvalidCast, new object[] { (Byte)0, Params.Nodes[0].Element.UmlType.Name, Params.Nodes[1].ClassifierValue.Name }, TerminationState.None);
		}
	}
}
