using System;
using System.Collections;
using System.Text;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
    /// <summary>
    /// Provides various macro replacing and basic string manipulation functionalities.
    /// </summary>
    public class StringUtil
    {
        /// <summary>
        /// Only static members are offered, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private StringUtil()
        {
        }

        /// <summary>
        /// Parses a given text using the given sample. Parameters in the sample are marked by the
        /// digits 0 to 9, e.g., if sample is "Get(0,1)" then the text "Get(a,b)" will return an array
        /// containing "a" and "b".
        /// </summary>
        /// <param name="sample">A sample string which uses the digits 0, 1, ... to indicate parameters</param>
        /// <param name="text">Text to be parsed</param>
        /// <returns>An array containing the parameters parsed or null if the sample doesn't match.</returns>
        public static ArrayList parseSample(String sample, String text)
        {
            // An empty or null text yields an empty list rather than null, so callers testing for
            // null treat it as a match.
            ArrayList result = new ArrayList();
            if (text == null || text.Length == 0)
                return result;
            int iLastTokenEnd = 0;
            int i = 0;
            // Only the digits 0 to 9 are searched, so a sample can carry at most ten parameters.
            for (; i < 10; i ++)
            {
                String id = "" + i;
                int pos = sample.IndexOf(id);
                // A digit at index 0 stops the loop as well as a missing digit, so a sample
                // beginning with a parameter marker matches nothing and yields an empty list.
                if (pos <= 0) //没有找到 或找到的第一个字符 
                    break; // exit the for loop
                // The literal text between the previous marker and this one must prefix the
                // remaining text. For "Get(0,1)" and "Get(a,b)" the first literal is "Get(".
                String s = sample.Substring(iLastTokenEnd, pos - iLastTokenEnd);
                iLastTokenEnd = pos + 1;
                if (!text.StartsWith(s))
                    return null;
                text = text.Substring(s.Length);
                //Get the match substring until the first char of next id, but thre is a trap
                //here!!! Don't save the "&lt;1&gt;" but the stuff that replace it.
                if (sample.Length >= iLastTokenEnd + 1)
                {
                    pos = text.IndexOf(sample.Substring(iLastTokenEnd, 1));
                    // A terminator at position 0 means an empty value, which is treated as a
                    // mismatch just like a missing terminator.
                    if (pos <= 0)
                        return null;
                }
                else
                    pos = text.Length;
                String found = text.Substring(0, pos);
                text = text.Substring(pos);
                result.Add(found);
                // Every matched parameter is written to the console, on each call, including
                // repeated calls from the function token.
                System.Console.WriteLine(id + "=" + found + "");
            }
            return result;
        }

        /// <summary>
        /// Replaces type reference by using a given type table. Primitive type won't be replaced. 
        /// </summary>
        /// <param name="text">The input text</param>
        /// <param name="table">The type table which reflect the relationship between type and its identity.</param>
        /// <returns>A string in which all type references were replaced.</returns>
        public static String replaceTypeReference(String text, ArrayList table)
        {
            if (text == null || text.Length == 0)
                return text;
            // Entries are applied in list order, so a replacement value that matches a later key
            // is replaced again. Each element must be a DictionaryEntry or the cast throws.
            IEnumerator iter = table.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry) iter.Current;
                String oldStr = entry.Key as String;
                String newStr = entry.Value as String;
                text = replaceWholeWord(text, oldStr, newStr);
            }
            return text;
        }

        /// <summary>
        /// Replaces the occurrences of a string which stand as a whole word, case sensitive.
        /// </summary>
        /// <param name="text">Input text</param>
        /// <param name="oldS">Old string</param>
        /// <param name="newS">New string</param>
        /// <returns>A string in which all whole word occurrences were replaced.</returns>
        private static String replaceWholeWord(String text, String oldS, String newS)
        {
            if (text == null || text.Length == 0)
                return text;
            StringBuilder sb = null;
            int pos = 0;
            while (pos < text.Length)
            {
                // A null oldS throws here, since table keys are read with "as String".
                int nextPos = text.IndexOf(oldS, pos);
                if (nextPos < 0)
                {
                    // With no match at all, the original string instance is returned unchanged.
                    if (pos == 0)
                        return text;
                    sb.Append(text.Substring(pos));
                    break;
                }
                if (sb == null)
                    sb = new StringBuilder();
                int endPos = nextPos + oldS.Length;
                // The text start and end count as a space, so a word at either edge can still be
                // whole.
                char before = nextPos == 0 ? ' ' : text[nextPos - 1];
                char after = endPos == text.Length ? ' ' : text[endPos];
                if (isWordBoundary(before, after))
                {
                    sb.Append(text.Substring(pos, nextPos - pos));
                    sb.Append(newS);
                }
                else
                    sb.Append(text.Substring(pos, endPos - pos));
                pos = endPos;
            }
            if (sb == null)
                return "";
            return sb.ToString();
        }

        /// <summary>
        /// Checks whether the chars around a word separate it from the rest of the text.
        /// </summary>
        /// <param name="before">The char in front of the word</param>
        /// <param name="after">The char behind the word</param>
        /// <returns>true if both chars are separators.</returns>
        private static bool isWordBoundary(char before, char after)
        {
            // Both sides accept the same separators, so "A," and ",A" are both replaced.
            bool beforeOk = Char.IsWhiteSpace(before) || ",;:?.=><+-*/|&(){}".IndexOf(before) >= 0;
            bool afterOk = Char.IsWhiteSpace(after) || ",.;:?=><+-*/|&{()}".IndexOf(after) >= 0;
            return beforeOk && afterOk;
        }

        /// <summary>
        /// Replaces a group of macros (actually all variables start with '%') with designate strings
        /// by using a macro table. If one macro appears in several different group then all group
        /// will be applied.
        /// </summary>
        /// <param name="text">The text to be processed</param>
        /// <param name="macro">Macro variables start with %</param>
        /// <param name="value">The value to replace, values will be omitted when text is null or length is 0.</param>
        /// <returns>A string in which all macros were replaced. </returns>
        public static String replaceMacro(String text, String macro, String value)
        {
            if (text == null || text.Length == 0)
                return text;
            // smart case: the case replacing text will be used only when the macro itself is 
            // case insensitive
            if (!macro.Equals(macro.ToLower()))
            {
                text = replace(text, macro.ToLower(), value != null ? value.ToLower() : null, true);
                // A null result means the macro was found but the value was null. It is passed on
                // so the caller sees the failure.
                if (text == null)
                    return null;
            }
            if (!macro.Equals(macro.ToUpper()))
            {
                text = replace(text, macro.ToUpper(), value != null ? value.ToUpper() : null, true);
                if (text == null)
                    return null;
            }
            text = replace(text, macro, value, false);
            if (text == null)
                return null;
            // special char operator
            if (macro.StartsWith("%") || macro.StartsWith(MACRO.ToString()))
            {
                String mc = macro.Substring(0, 1) + "^" + macro.Substring(1);
                // The value is changed in place, so the "~" form starts from the capitalised
                // value, and only its first letter is lowered again.
                if (value != null && value.Length > 0)
                    value = value.Substring(0, 1).ToUpper() + value.Substring(1);
                text = replace(text, mc, value, false);
                mc = macro.Substring(0, 1) + "~" + macro.Substring(1);
                if (value != null && value.Length > 0)
                    value = value.Substring(0, 1).ToLower() + value.Substring(1);
                text = replace(text, mc, value, false);
            }
            return text;
        }
        /// <summary>
        /// Replaces the macro with a certain value, if the value is null, this method will return a null
        /// If the string is null or sequence length is zero, text will be returned. The replacing 
        /// operation is based on char, not the multibyte char. 
        /// </summary>
        /// <param name="text">Input text</param>
        /// <param name="oldS">Old string</param>
        /// <param name="newS">New string, null causes it return a null.</param>
        /// <param name="caseSensitive">Case sensitive or not</param>
        public static String replace(String text, String oldS, String newS, bool caseSensitive)
        {
            if (text == null || text.Length == 0)
                return text;
            // Case-insensitive matching searches lower-cased copies but appends from the original
            // text, so positions rely on ToLower keeping the length.
            String tmp = caseSensitive ? text : text.ToLower();
            String oldtmp = caseSensitive ? oldS : oldS.ToLower();
            StringBuilder sb = null;
            int pos = 0;
            while (pos < text.Length)
            {
                int nextPos = tmp.IndexOf(oldtmp, pos);
                if (nextPos < 0)
                {
                    if (pos == 0)
                        return text;
                    sb.Append(text.Substring(pos));
                    break;
                }
                // some error was found.
                if (newS == null)
                    return null;
                if (sb == null)
                    sb = new StringBuilder();
                sb.Append(text.Substring(pos, nextPos - pos));
                sb.Append(newS);
                // The search continues after the inserted value, so a newS that contains oldS is
                // not replaced again.
                pos = nextPos + oldS.Length;
            }
            if (sb == null)
                return "";
            return sb.ToString();
        }

        /// <summary>
        /// Gets all user defined macros.
        /// </summary>
        /// <param name="text">Text to be parsed</param>
        /// <returns>All user defined macros. E.g., $(abc) etc.</returns>
        public static ArrayList getAllUserDefinedMacros(String text)
        {
            ArrayList result = new ArrayList();
            if (text == null || text.Length == 0)
                return result;
            // A macro spans from one '$' to the next, e.g. "$(abc)$" gives "$(abc)$", and a space
            // before the closing '$' drops the candidate.
            int symbolBeginPosition = text.IndexOf(MACRO, 0);
            if (symbolBeginPosition == -1)
                return result;
            int length = text.Length;
            int currentPosition = symbolBeginPosition + 1;
            int sbBeginPos = currentPosition; //String start index
            bool inMacro = true; //Process macrotable,if true
            while (currentPosition < length)
            {
                if (inMacro) //Process macrotable
                {
                    int nextChar = text[currentPosition];
                    if (nextChar == MACRO) //if found the String end flag
                    {
                        String s = text.Substring(symbolBeginPosition, currentPosition - symbolBeginPosition + 1);
                        if (!result.Contains(s))
                        {
                            // "$^x$" and "$~x$" are stored as "$x$", so case variants collapse
                            // into one entry.
                            if (s.StartsWith(MACRO+"^") || s.StartsWith(MACRO+"~"))
                                s = MACRO+s.Substring(2);
                            if(!result.Contains(s))
                            result.Add(s);
                        }
                        
                        // After a closing '$', the next search starts past it, so that '$' is
                        // never reused as an opening one.
                        symbolBeginPosition = currentPosition + 1;
                        sbBeginPos = symbolBeginPosition;
                        currentPosition = symbolBeginPosition + 1;
                        inMacro = false;
                    }
                    else if (nextChar == ' ') //If has space
                    {
                        symbolBeginPosition = text.IndexOf(MACRO, sbBeginPos);
                        if (symbolBeginPosition == -1)
                            break;
                        currentPosition = symbolBeginPosition + 1;
                        sbBeginPos = currentPosition;
                        inMacro = true;
                    }
                    else
                        currentPosition++;
                }
                else //Process no macrotable
                {
                    symbolBeginPosition = text.IndexOf(MACRO, sbBeginPos);
                    if (symbolBeginPosition == -1)
                        break;
                    currentPosition = symbolBeginPosition + 1;
                    sbBeginPos = currentPosition;
                    inMacro = true;
                }
            }
            return result;
        }

        private static char MACRO = '$';
    }
}
