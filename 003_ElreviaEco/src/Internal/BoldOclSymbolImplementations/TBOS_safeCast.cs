/*
 * Implements the OCL operation safeCast, which returns the first argument unchanged when it
 * conforms to the type given as the second argument, and null otherwise, instead of raising an
 * error.
 */
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.Internal.BoldOclError;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_safeCast : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("safeCast", new TOclType[] { null, Help.TypeType },
				TBoldOclDeduceMethod.tbodTypecast, null, true, 174, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The type argument is validated before the element is examined, so a missing type
			// always raises a runtime error, even for a null element.
			if (XType(Params.Nodes[1]) == null)
			{
				throw new EBoldOclRunTimeError(Elrevia.Eco.Internal.BoldOclError.Unit.boeArgrtIsNottype, new object[] { 0, ".safeCast" });
			}

			// A null element passes through as null. A non-null element is kept only when its
			// classifier conforms to the requested type.
			if ((Params.Nodes[0].Element == null) || (Params.Nodes[0].Element.UmlType.EcoClassifier.ConformsTo(XType(Params.Nodes[1]))))
			{
				Params.Result.SetReferenceElement(Params.Nodes[0].Element);
			}
			else
			{
				// A non-conforming element yields a null reference rather than a runtime error.
				Params.Result.SetReferenceElement(null);
			}
		}

		public TBOS_safeCast(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
