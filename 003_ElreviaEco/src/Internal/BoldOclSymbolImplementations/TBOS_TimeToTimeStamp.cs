/*
 * Implements the OCL operation timeToTimeStamp, which converts a DateTime into the integer version
 * number that the version service reports for that moment.
 */
using Elrevia.Eco.Internal.BoldOclClasses;



namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    internal class TBOS_TimeToTimeStamp : TBoldOclSymbol
    {
        protected internal override void Init()
        {
            InternalInit("timeToTimeStamp", new TOclType[] { Help.DateTimeType }, 
                TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 188, false);
        }

        public override void Evaluate(TBoldOclSymbolParameters Params)
        {
            // This is the opposite direction of timeStampToTime. The date-time argument is passed
            // to VersionAtTime, and the integer it returns becomes the result.
            Help.MakeNewInteger(Params.Result, Help.VersionService.VersionAtTime(XDateTime(Params.Nodes[0].Element)));
        }

        public TBOS_TimeToTimeStamp(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
