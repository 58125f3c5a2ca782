/*
 * Implements the OCL operation strToDate, which parses a string into a DateTime value.
 */
using Elrevia.Eco.Internal.BoldOclClasses;

using System;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_StrToDate : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("strToDate",
				new TOclType[] { Help.StringType },
				TBoldOclDeduceMethod.tbodNo, Help.DateTimeType, true, 124, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
            // Convert.ToDateTime parses with the current culture's formats. Text with only a date
            // gives midnight as the time, and unparsable text throws FormatException.
            Help.MakeNewDateTime(Params.Result, Convert.ToDateTime(XString(Params.Nodes[0].Element)));
		}

		public TBOS_StrToDate(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
