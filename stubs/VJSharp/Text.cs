// Stand-in for the J# runtime's java.text classes (vjslib): MessageFormat's patterns, as Java reads
// them.
using System;
using System.Text;

namespace java.text
{
    public class MessageFormat
    {
        /// <summary>The pattern with each {n} (or {n,type,style}) replaced by the n-th argument's
        /// text; a quote starts and ends literal text, two quotes stand for one; a placeholder
        /// with no argument stays as it is written.</summary>
        public static string format(string pattern, object[] arguments)
        {
            StringBuilder result = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
                    {
                        result.Append('\'');
                        i++;
                    }
                    else
                        quoted = !quoted;
                }
                else if (c == '{' && !quoted)
                {
                    int end = pattern.IndexOf('}', i);
                    if (end < 0)
                        throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
                    string placeholder = pattern.Substring(i + 1, end - i - 1);
                    int comma = placeholder.IndexOf(',');
                    int index;
                    if (!int.TryParse(comma < 0 ? placeholder : placeholder.Substring(0, comma), out index))
                        throw new java.lang.IllegalArgumentException("can't parse argument number " + placeholder);
                    if (arguments != null && index < arguments.Length)
                        result.Append(com.ms.vjsharp.lang.ObjectImpl.jloToString(arguments[index]));
                    else
                        result.Append('{').Append(placeholder).Append('}');
                    i = end;
                }
                else
                    result.Append(c);
            }
            return result.ToString();
        }
    }
}
