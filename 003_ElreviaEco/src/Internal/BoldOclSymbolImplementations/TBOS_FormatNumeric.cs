/*
 * Implements the OCL operation formatNumeric, which formats a real number using the second
 * argument as the format string.
 */
using Elrevia.Eco.Internal.BoldOclClasses;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_FormatNumeric : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("formatNumeric", new TOclType[] { Help.RealType, Help.StringType },
				TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 124, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The format string comes from Nodes[1], and the numeric value from Nodes[0] is passed
			// as the only element of the argument array.
			Help.MakeNewString(Params.Result, Elrevia.Vcl.SysUtils.Unit.Format(XString(Params.Nodes[1].Element), new object[]{ XNumeric(Params.Nodes[0].Element)}));
		}

		public TBOS_FormatNumeric(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
