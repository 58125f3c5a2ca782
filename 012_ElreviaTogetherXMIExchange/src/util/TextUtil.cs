/*
 * Performs literal substring replacement and %%NAME%% macro expansion. replaceMacro wraps a name
 * in %% and defers to replace. expandString walks the %% delimiters itself and looks names up in a
 * Properties table, expanding macro values recursively. It tracks the names being expanded on a
 * stack so that self-referencing definitions are rejected. getPrefix returns the part of a string
 * before a separator.
 */
namespace Elrevia.Together.XMIExchange.util
{
    using com.ms.vjsharp.lang;
    
    public class TextUtil
    {
        /// <summary>
        /// Used on both sides of the name by replaceMacro only; expandStringAux hard-codes the same
        /// "%%" delimiter.
        /// </summary>
        private static string LEFT_STR_MACRO = "%%";
        
        /// <summary>
        /// Replaces non-overlapping matches left to right: "a-b-c" with "-"→"+" gives "a", "+",
        /// "b", "+" and then the tail "c". When nothing matches, pos stays 0 and source itself is
        /// returned without building a buffer.
        /// </summary>
        public static string replace(string source, string searchFor, string replaceWith)
        {
            if ((source == null))
            {
                throw new java.lang.IllegalArgumentException(XMIInterchangeMessages.getString("Source_string_is_null_1"));
            }
            if (((searchFor == null)
                        || (StringImpl.length(searchFor) == 0)))
            {
                throw new java.lang.IllegalArgumentException(XMIInterchangeMessages.getString("Pattern_to_find_is_null_2"));
            }
            int pos = 0;
            java.lang.StringBuffer buf = null;
            int index = StringImpl.indexOf(source, searchFor, pos);
            while ((index >= 0))
            {
                if (((java.lang.StringBuffer)buf) == null)
                {
                    buf = new java.lang.StringBuffer();
                }
                buf.append(StringImpl.substring(source, pos, index));
                buf.append(replaceWith);
                pos = (index + StringImpl.length(searchFor));
                index = StringImpl.indexOf(source, searchFor, pos);
            }
            // pos is only above zero once a match was found, which is also the only case where buf
            // was created.
            if ((pos > 0))
            {
                buf.append(StringImpl.substring(source, pos));
                return buf.ToString();
            }
            else
            {
                return source;
            }
        }
        
        public static string replaceMacro(string source, string macroName, string macroValue)
        {
            if (((macroName == null) 
                        || (StringImpl.length(macroName) == 0)))
            {
                throw new java.lang.IllegalArgumentException(XMIInterchangeMessages.getString("macroName_is_null_3"));
            }
            string realMacroName = ((LEFT_STR_MACRO + macroName) 
                        + LEFT_STR_MACRO);
            return replace(source, realMacroName, macroValue);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
        public static string expandString(string stringWithMacros, java.util.Properties macros)
        {
            string expanded = "";
            expanded = expandStringAux(stringWithMacros, macros, new java.util.Stack());
            return expanded;
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
        private static string expandStringAux(string stringWithMacros, java.util.Properties macros, java.util.Stack stack)
        {
            java.lang.StringBuffer buf = new java.lang.StringBuffer();
            int index = 0;
            int pos = StringImpl.indexOf(stringWithMacros, "%%", index);
            int macroCount = 0;
            index = 0;
            while ((pos >= 0))
            {
                macroCount = (macroCount + 1);
                if (((macroCount % 2) == 0))
                {
                    string name = StringImpl.substring(stringWithMacros, index, pos);
                    // A name already on the stack is being expanded further up, so A defined as
                    // "%%A%%" would loop forever without this check.
                    if ((stack.search(name) < 0))
                    {
                        // successful end of macro substitution
                        string expandedValue = substituteMacro(name, macros, stack);
                        if (expandedValue != null)
                        {
                            buf.append(expandedValue);
                            // A substituted macro advances past its closing delimiter here and
                            // skips the shared advance at the end of the loop.
                            index = (pos + 2);
                            pos = StringImpl.indexOf(stringWithMacros, "%%", index);
                            continue;
                        }
                    }
                    else
                    {
                        // recursive expansion detected
                        throw new java.lang.IllegalArgumentException(XMIInterchangeMessages.getFormattedString("Recursion_of_definition_of_property____7", name));
                    }
                    // delimited macro name isn't a macro -> copy it
                    buf.append(StringImpl.substring(stringWithMacros, (index - 2), (pos + 2)));
                }
                else
                {
                    // not dynamic text
                    buf.append(StringImpl.substring(stringWithMacros, index, pos));
                }
                index = (pos + 2);
                pos = StringImpl.indexOf(stringWithMacros, "%%", index);
            }
            // An odd count means the last %% has no partner; stepping back two keeps it in the
            // copied tail, so "a%%b" is returned unchanged.
            if (((macroCount % 2) != 0))
            {
                index = (index - 2);
            }
            // no more macro was detected
            buf.append(StringImpl.substring(stringWithMacros, index));
            return buf.ToString();
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
        private static string substituteMacro(string macroName, java.util.Properties macroValues, java.util.Stack stack)
        {
            string macroValue = macroValues.getProperty(macroName);
            if (macroValue != null)
            {
                stack.push(macroName);
                macroValue = expandStringAux(macroValue, macroValues, stack);
                stack.pop();
            }
            return macroValue;
        }
        
        /// <summary>
        /// Splits at the first separator only: getPrefix("a.b.c", '.') returns "a". When the
        /// separator is absent, the whole string is returned.
        /// </summary>
        public static string getPrefix(string str, char separator)
        {
            int separatorPos = StringImpl.indexOf(str, separator);
            if ((separatorPos != -1))
            {
                return StringImpl.substring(str, 0, separatorPos);
            }
            return str;
        }
    }
}
