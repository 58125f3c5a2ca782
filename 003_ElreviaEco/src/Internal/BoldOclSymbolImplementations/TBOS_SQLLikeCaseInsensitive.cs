/*
 * Implements the OCL operation sqlLikeCaseInsensitive, which works like sqlLike except that letter
 * case is ignored when matching the text against the LIKE pattern.
 */
using Elrevia.Eco.Internal.BoldOclClasses;


using System.Text.RegularExpressions;


namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    internal class TBOS_SQLLikeCaseInsensitive : TBoldOclSymbol
    {
        protected internal override void Init()
        {
            InternalInit("sqlLikeCaseInsensitive",
                new TOclType[] { Help.StringType, Help.StringType },
                TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 176, false);
        }

        public override void Evaluate(TBoldOclSymbolParameters Params)
        {
            // The same pattern conversion as sqlLike is used, with RegexOptions.IgnoreCase added.
            // Without CultureInvariant, the case comparison follows the current culture.
            Regex reg = new Regex(Unit.LikePatternToRegex(XString(Params.Nodes[1].Element)), RegexOptions.IgnoreCase);
            Help.MakeNewBoolean(Params.Result, reg.IsMatch(XString(Params.Nodes[0].Element)));
        }

        public TBOS_SQLLikeCaseInsensitive(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
