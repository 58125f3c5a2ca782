/*
 * Turns an HTML description into plain text. It keeps the part between <HTML> and </HTML>, turns
 * literal backslash-n sequences into newlines, and moves an <H3> heading's text to the front
 * followed by one newline. Tag matching is case-sensitive, and other tags stay in the text.
 */
using System;

namespace Elrevia.Together.DesignPatterns.Model.Utils
{
	public class HtmlUtil
	{
		public static string convertHtmlText(string html)
		{
			int idx1 = html.IndexOf("<HTML>");
			int idx2 = html.IndexOf("</HTML>");
			if (idx1<0)
				idx1=0;
			else
				idx1+=6;

			if (idx2<0)
				idx2=html.Length;

			html = html.Substring(idx1,idx2-idx1);
			html=html.Replace("\\n","\n");

			idx1 = html.IndexOf("<H3>");
			idx2 = html.IndexOf("</H3>");
			if (idx1>=0 && idx2>idx1)
			{
				string tmpStr1 = html.Substring(idx1+4,idx2-idx1-4);
				string tmpStr2 = html.Substring(idx2+5).Trim();
				if (tmpStr2.StartsWith("\n"))
					return tmpStr1 +tmpStr2;
				return tmpStr1 + "\n" + tmpStr2;
			}
			return html;
		}

	}
}
