/*
 * Implements the OCL operation atTime, which returns the object given as the first argument as it
 * was at the integer version given as the second.
 */
using Elrevia.Eco.Internal.BoldOclClasses;


using Elrevia.Eco.Internal.BoldPortTemp;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_AtTime : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("atTime",
				new TOclType[] { Help.ObjectType, Help.IntegerType },
				TBoldOclDeduceMethod.tbodCopyArg1, null, true, 182, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			int pv = TBoxedInteger.UnBox(TBoxedInteger.cm.bez, Params.Nodes[1].Element.AsObject);
			// No type or null check is made here. The element itself is handed to the version
			// service, and the result is stored as a reference.
			Params.Result.SetReferenceElement(Help.VersionService.GetVersion(pv, Params.Nodes[0].Element));
		}

		public TBOS_AtTime(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
