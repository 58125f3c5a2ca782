/*
 * Implements the OCL operation objectTimeStamp, which returns as an integer the version number the
 * version service reports for the given object.
 */
using Elrevia.Eco.Internal.BoldOclClasses;



namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    internal class TBOS_ObjectTimeStamp : TBoldOclSymbol
    {
        protected internal override void Init()
        {
            InternalInit("objectTimeStamp", new TOclType[] { Help.ObjectType },
                TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 182, false);
        }

        public override void Evaluate(TBoldOclSymbolParameters Params)
        {
            // The element is passed to ElementVersion without any null or deletion check.
            Help.MakeNewInteger(Params.Result, Help.VersionService.ElementVersion(Params.Nodes[0].Element));
        }

        public TBOS_ObjectTimeStamp(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
