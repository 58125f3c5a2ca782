/*
 * Implements the OCL operation timeStampToTime, which converts an integer version number into the
 * DateTime that the version service associates with that version.
 */
using Elrevia.Eco.Internal.BoldOclClasses;

using System;

using Elrevia.Eco.Internal.BoldPortTemp;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	internal class TBOS_TimeStampToTime : TBoldOclSymbol
	{
		protected internal override void Init()
		{
			InternalInit("timeStampToTime",
				new TOclType[] { Help.IntegerType },
				TBoldOclDeduceMethod.tbodNo, Help.DateTimeType, true, 187, false);
		}

		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The integer argument is passed directly to TimeForVersion, and the returned time
			// becomes the result.
			DateTime mt = Help.VersionService.TimeForVersion(XInteger(Params.Nodes[0].Element));

            Help.MakeNewDateTime(Params.Result, mt);
		}

		public TBOS_TimeStampToTime(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
