/*
 * Implements the OCL operation constraints, which returns one ConstraintCheckElement for each
 * constraint declared on the object's class and on all of its supertypes. Evaluate gathers these
 * into an ArrayList through recursive calls to AddConstraintsInType. It then wraps that list in
 * ElementCollectionConst, a read-only collection whose contents are fixed when it is built.
 */
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;
using System;
using System.Collections.Generic;

using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;
using System.Collections;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    internal class TBOS_Constraints : TBoldOclSymbol
    {
        protected internal override void Init()
        {
            // The single argument type is null and the result type is given explicitly, so the
            // operation is declared with a fixed constraint-list result.
            InternalInit("constraints", new TOclType[] { null },
                TBoldOclDeduceMethod.tbodNo, Help.ConstraintListType, true, 181, false);
        }

        public override void Evaluate(TBoldOclSymbolParameters Params)
        {
            ArrayList ConstraintList = new ArrayList();
            // When the argument is not an object, no constraints are gathered and the result is an
            // empty collection.
            if (Params.Nodes[0].Element.ContentType == ContentType.ctObject)
                AddConstraintsInType(Params, Params.Nodes[0].Element.UmlType as IClass, ConstraintList, Help.OCLService);

            // The result is an owned element, so this new collection belongs to the result node.
            Params.Result.SetOwnedElement(new ElementCollectionConst(ConstraintList, Help.BooleanType.UMLType.CollectionType, Help.VariableFactory) as IElement);
        }


        public TBOS_Constraints(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }

        /// <summary>
        /// Adds the class's own constraints first, then recurses depth-first into each supertype in
        /// order. Example: class B with two constraints and a supertype A with one gives [B1, B2,
        /// A1]. No visited set is kept, so a supertype reached through two paths contributes its
        /// constraints once per path.
        /// </summary>
        private static void AddConstraintsInType(TBoldOclSymbolParameters Params, IClass Class, ArrayList ConstraintList, IOclService SystemOclService)
        {
            {
                for (int I = 0; I <= Class.Constraints.Count - 1; I++)
                {
                    // Every check element is bound to the evaluated object from Nodes[0],
                    // including those that come from supertypes, so each constraint is checked
                    // against that object.
                    ConstraintList.Add(new ConstraintCheckElement(Params.Nodes[0].Element as IObject, SystemOclService, Class.Constraints[I]));
                }
            }
            // When SuperTypes is empty, i2 is -1 and the loop body never runs. Otherwise i goes
            // from 0 through Count - 1 inclusive.
            int i1 = 0;
            int i2 = Class.SuperTypes.Count - 1;
            if (i2 >= i1)
            {
                int i = i1;
                while (true)
                {
                    AddConstraintsInType(Params, Class.SuperTypes[i] as IClass, ConstraintList, SystemOclService);
                    if (i == i2)
                        break;
                    i++;
                }
            }
        }

    }

    /// <summary>
    /// A read-only element collection over a snapshot of the items given to the constructor. Add,
    /// Insert, Remove, RemoveAt, Clear, Assign and the indexer setter leave the list unchanged,
    /// consistent with Mutable returning false and ReadOnly returning true.
    /// </summary>
    class ElementCollectionConst : IElementCollection
    {
        internal ArrayList FElementList;
        internal ICollectionType FUmlCollectionType;
        internal IVariableFactoryService FVariableFactory;

        public void Add(IElement value)
        {
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Contains and IndexOf use ArrayList's search, which compares items with Equals.
        /// </summary>
        public bool Contains(IElement value)
        {
            return (FElementList.Contains(value as object));
        }

        public int IndexOf(IElement value)
        {
            return (FElementList.IndexOf(value as object));
        }

        public void Insert(int index, IElement value)
        {
        }

        public void Remove(IElement value)
        {
        }

        public void RemoveAt(int index)
        {
        }

        public void EnsureRange(int fromIndex, int toIndex)
        {
            // No need to do anything, everything is already loaded
        }

        /// <summary>
        /// Items that are not IElement are returned as null because of the as cast.
        /// </summary>
        public IElement this[int index]
        {
            get
            {
                return (FElementList[index] as IElement);
            }
            set
            {
            }
        }

        public ICollectionType UmlCollectionType
        {
            get
            {
                return FUmlCollectionType;
            }
        }

        public int Count
        {
            get
            {
                return FElementList.Count;
            }
        }

        /// <summary>
        /// For a read-only clone this same instance is returned. Otherwise a new variable
        /// collection of the same UML collection type is filled with constants built from each
        /// element's type and AsObject value.
        /// </summary>
        public IElement CloneValue(bool readOnly)
        {
            IElement result;
            if (readOnly)
            {
                result = this as IElement;
            }
            else
            {
                IElementCollection tmpResult = FVariableFactory.CreateVariable(FUmlCollectionType) as IElementCollection;
                for (int I = 0; I <= Count - 1; I++)
                {
                    tmpResult.Add(FVariableFactory.CreateConstant(this[I].UmlType, this[I].AsObject));
                }
                result = tmpResult;
            }
            return result;
        }

        /// <summary>
        /// Two collections are equal only when they have the same count and are pairwise equal in
        /// order. Comparison stops at the first mismatch, two empty collections compare equal, and
        /// any non-collection compares unequal.
        /// </summary>
        public bool IsEqual(IElement element)
        {
            bool result;
            if (element is IElementCollection)
            {
                IElementCollection tmpElement = element as IElementCollection;
                if (Count == tmpElement.Count)
                {
                    result = true;
                    for (int i = 0; (result) && (i < Count); i++)
                    {
                        result = this[i].IsEqual(tmpElement[i]);
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public void Assign(IElement element)
        {
        }

        public IElement ConvertTo(IClassifier classifier)
        {
            IElement result = null;
            return result;
        }

        public object ConvertToObject(IClassifier classifier)
        {
            return null;
        }

        public void SubscribeToValue(ISubscriber subscriber)
        {
            // No need to subscribe since it is read-only
        }

        public ContentType ContentType
        {
            get
            {
                return ContentType.ctCollection;
            }
        }

        public IElementCollection GetAsCollection()
        {
            return this as IElementCollection;
        }

        public bool Mutable
        {
            get
            {
                return false;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return true;
            }
        }

        public bool IsProperty
        {
            get
            {
                return false;
            }
        }

        public IClassifier UmlType
        {
            get
            {
                return FUmlCollectionType;
            }
        }

        /// <summary>
        /// Each read builds a new object array with the AsObject value of every element, in list
        /// order. Assignments are ignored.
        /// </summary>
        public object AsObject
        {
            get
            {
                object[] tmpResult = new object[Count];
                for (int I = 0; I <= Count - 1; I++)
                {
                    tmpResult[I] = this[I].AsObject;
                }
                return tmpResult as object;
            }
            set
            {
            }
        }



        /// <summary>
        /// The items are copied one by one into a new ArrayList, so later changes to the source
        /// enumerable do not reach this collection.
        /// </summary>
        public ElementCollectionConst(IEnumerable elements, ICollectionType collectionType, IVariableFactoryService variableFactoryService)
        {
            FUmlCollectionType = collectionType;
            FVariableFactory = variableFactoryService;
            FElementList = new ArrayList();
            {
                IEnumerator enumerator = elements.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    FElementList.Add(enumerator.Current);
                }
            }
        }
    }
}
