/*
 * Property keys for pattern elements; UPID is the key that getPatternUPID reads from a pattern
 * entity.
 */
namespace Elrevia.Together.DesignPatterns
{
    class PatternProperties
    {
        public const string NAME = "$name";
        public const string STEREOTYPE = "@stereotype";
        public const string DESCRIPTION = "Description";
        public const string UPID = "PatternUPID";
        public const string PARAMETERS = "PatternParameters";
    }
}
