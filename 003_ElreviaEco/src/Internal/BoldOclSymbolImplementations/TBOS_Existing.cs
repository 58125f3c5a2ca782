/*
 * Implements the OCL operation existing, which returns true for an object that is not marked
 * Deleted and false for one that is.
 */
using Elrevia.Eco.Internal.BoldOclClasses;

using Elrevia.Eco.ObjectRepresentation;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_Existing : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("existing", new TOclType[] { Help.ObjectType },
				TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 184, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The argument is cast to IObject and the result is the negation of its Deleted flag.
			Help.MakeNewBoolean(Params.Result, !(Params.Nodes[0].Element as IObject).Deleted);
		}

		public TBOS_Existing(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
