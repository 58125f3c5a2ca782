/*
 * Metaclass names for pattern nodes and pattern links.
 */
namespace Elrevia.Together.DesignPatterns
{
    class PatternMetaclass
    {
        public const string PATTERN = "Pattern";
        public const string LINK_PATTERN = "Pattern Link";
    }
}
