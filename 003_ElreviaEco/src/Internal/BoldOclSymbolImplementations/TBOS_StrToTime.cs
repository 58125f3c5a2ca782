/*
 * Implements the OCL operation strToTime, which parses a string into a TimeSpan value.
 */
using Elrevia.Eco.Internal.BoldOclClasses;

using System;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_StrToTime : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("strToTime",
				new TOclType[] { Help.StringType },
				TBoldOclDeduceMethod.tbodNo, Help.TimeSpanType, true, 124, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
            // TimeSpan.Parse accepts [-][d.]hh:mm[:ss[.ff]]. For example, "02:30" gives 2 hours 30
            // minutes, and "1.02:30:00" gives 1 day, 2 hours and 30 minutes. Bad text throws
            // FormatException, and out-of-range parts throw OverflowException.
            Help.MakeNewTimeSpan(Params.Result, TimeSpan.Parse(XString(Params.Nodes[0].Element)));
		}

		public TBOS_StrToTime(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
