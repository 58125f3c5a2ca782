/*
 * Splits text into member declarations. Outside braces a ';' ends a member, while a '{' starts
 * brace counting that ends the member at the matching '}'. Leading whitespace of each member is
 * dropped, and trailing text without a terminator becomes a last member. For "int a;\n void F() {
 * if(x){y();} }" the result is "int a;" and "void F() { if(x){y();} }".
 */
using System.Text;
using System.Collections;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	//
	// MembersParser class.
	//
	public class MembersParser
	{
		private string m_sText;

		public MembersParser(string text)
		{
			m_sText = text;
		}

		/// <summary>
		/// Parses afresh on each access and returns a new array.
		/// </summary>
		public string[] Members
		{
			get
			{
				return _extract();
			}
		}

		private string[] _extract()
		{
			ArrayList lstMembers = new ArrayList();

			StringBuilder sbMember = new StringBuilder();
			int nMode = 0;
			int nCounter = 0;
			for(int i=0; i<m_sText.Length; i++)
			{
				char ch = m_sText[i];
				switch (nMode)
				{
					case 0:
						if (ch == '{')
						{
							nMode = 1;
							nCounter = 1;
						}
						else if (ch == ';')
						{
							sbMember.Append(ch);
							lstMembers.Add(sbMember.ToString());
							sbMember.Length = 0;
							continue;
						}
						break;

					// Inside braces semicolons don't end a member; only the closing '}' at depth
					// zero does.
					case 1:
						if (ch == '{')
						{
							nCounter ++;
						}
						else if (ch == '}')
						{
							nCounter --;
							if (nCounter == 0)
							{
								nMode = 0;
								sbMember.Append(ch);
								lstMembers.Add(sbMember.ToString());
								sbMember.Length = 0;
								continue;
							}
						}
						break;
				}

				if (sbMember.Length == 0)
				{
					if ((ch != ' ') && (ch != '\t') && (ch != '\n') && (ch != '\r'))
					{
						sbMember.Append(ch);
					}
				}
				else
				{
					sbMember.Append(ch);
				}
			}
			if (sbMember.Length > 0)
			{
				lstMembers.Add(sbMember.ToString());
			}
			string[] result = new string[lstMembers.Count];
			for(int i=0; i<lstMembers.Count;i++)
			{
				result[i] = lstMembers[i] as string;
			}
			return result;
		}
	}
}
