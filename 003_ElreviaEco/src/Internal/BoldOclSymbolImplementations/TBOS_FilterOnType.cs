/*
 * Implements the OCL operation filterOnType, which keeps only the list elements whose classifier
 * conforms to the type given as the second argument, preserving their order. The result list's
 * type is derived from that second argument.
 */
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.ObjectRepresentation;



namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_FilterOnType : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("filterOnType",
				new TOclType[] { Help.ListType, Help.TypeType },
				TBoldOclDeduceMethod.tbodListFromArg2, null, true, 185, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection InputList = XList(Params.Nodes[0].Element);
			// A fresh collection of the result's OCL type is created. Matching elements are added
			// to it and it becomes the owned result.
			IElementCollection ResultList = Help.CreateNewElement(Params.Result.OCLType, null, false) as IElementCollection;
			for (int i = 0; i <= InputList.Count - 1; i++)
			{
				// The elements are tested with ConformsTo, so an element is kept whenever its
				// classifier conforms to the given type, not only when the types are identical.
				if ((InputList[i].UmlType.EcoClassifier.ConformsTo(Params.Nodes[1].ClassifierValue)))
					ResultList.Add(InputList[i]);
			}

			Params.Result.SetOwnedElement(ResultList);

		}

		public TBOS_FilterOnType(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
