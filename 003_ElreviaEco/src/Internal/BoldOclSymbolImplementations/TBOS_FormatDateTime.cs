/*
 * Implements the OCL operation formatDateTime, which formats the first argument, a date-time,
 * using the second argument as a .NET DateTime format string.
 */
using Elrevia.Eco.Internal.BoldOclClasses;

using System;

using Elrevia.Eco.Internal.BoldPortTemp;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    internal class TBOS_FormatDateTime : TBoldOclSymbol
    {
        protected internal override void Init()
        {
            InternalInit("formatDateTime",
                new TOclType[] { Help.DateTimeType, Help.StringType },
                TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 124, false);
        }

        public override void Evaluate(TBoldOclSymbolParameters Params)
        {
            DateTime d = TBoxedDateTime.UnBox(TBoxedDateTime.co.bfb, Params.Nodes[0].Element.AsObject);
            // DateTime.ToString applies standard or custom .NET format specifiers and uses the
            // current culture. A malformed format string throws FormatException.
            String res = d.ToString(XString(Params.Nodes[1].Element));
            Help.MakeNewString(Params.Result, res);
        }

        public TBOS_FormatDateTime(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
