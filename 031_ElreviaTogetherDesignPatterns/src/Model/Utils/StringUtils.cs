/*
 * Strips every leading underscore and returns an empty string for null. For example, "__role"
 * becomes "role" and "___" becomes "".
 */
namespace Elrevia.Together.DesignPatterns.Model.Utils
{
	public class StringUtils
	{
		public static string removeLeadingUnderscore(string text)
		{
			if (text == null)
				return "";
			int offset = 0;
			while (offset < text.Length && text[offset]=='_')
				offset++;
			if (offset<=0)
				return text;
			return text.Remove(0,offset);
		}
	}
}
