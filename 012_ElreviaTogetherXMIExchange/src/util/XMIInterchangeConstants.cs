using System;

namespace Elrevia.Together.XMIExchange.util
{
    /// <summary>
    /// Constants of the interchange: the Java language's reserved words, which an imported
    /// attribute may not be named (see Renamer.checkJavaIdentifier).
    /// </summary>
    public class XMIInterchangeConstants
    {
        public static readonly string[] PROTECTED_NAMES = {
            "abstract", "assert", "boolean", "break", "byte", "case", "catch", "char", "class", "const",
            "continue", "default", "do", "double", "else", "extends", "false", "final", "finally", "float",
            "for", "goto", "if", "implements", "import", "instanceof", "int", "interface", "long", "native",
            "new", "null", "package", "private", "protected", "public", "return", "short", "static", "strictfp",
            "super", "switch", "synchronized", "this", "throw", "throws", "transient", "true", "try", "void",
            "volatile", "while" };
    }
}
