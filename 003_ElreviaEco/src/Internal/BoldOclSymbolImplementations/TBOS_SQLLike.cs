/*
 * Implements the OCL operation sqlLike, which tests whether the first string matches a LIKE
 * pattern given as the second string, comparing case-sensitively.
 */
using Elrevia.Eco.Internal.BoldOclClasses;


using System.Text.RegularExpressions;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    internal class TBOS_SQLLike : TBoldOclSymbol
    {
        protected internal override void Init()
        {
            InternalInit("sqlLike", new TOclType[] { Help.StringType, Help.StringType }, 
                TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 175, false);
        }

        public override void Evaluate(TBoldOclSymbolParameters Params)
        {
            // The pattern is the second argument and is converted to a regular expression. A new
            // Regex is built on every evaluation, because the pattern can differ each time.
            Regex reg = new Regex(Unit.LikePatternToRegex(XString(Params.Nodes[1].Element)));
            // The first argument is the text being tested against the pattern.
            Help.MakeNewBoolean(Params.Result, reg.IsMatch(XString(Params.Nodes[0].Element)));
        }

        public TBOS_SQLLike(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
