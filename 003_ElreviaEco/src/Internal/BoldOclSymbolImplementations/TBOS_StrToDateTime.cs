/*
 * Implements the OCL operation strToDateTime, which parses a string that may hold both a date and
 * a time into a DateTime value.
 */
using Elrevia.Eco.Internal.BoldOclClasses;

using System;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_StrToDateTime : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("strToDateTime",
				new TOclType[] { Help.StringType },
				TBoldOclDeduceMethod.tbodNo, Help.DateTimeType, true, 124, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
            // Parsing follows the current culture through Convert.ToDateTime. Any time part in the
            // text is kept, and invalid text throws FormatException.
            Help.MakeNewDateTime(Params.Result, Convert.ToDateTime(XString(Params.Nodes[0].Element)));
		}

		public TBOS_StrToDateTime(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
