/*
 * Answers a code generator's formatting questions with constants: blank lines between members, the
 * "C" bracing style, a tab indent, ElseOnClosing off and case sensitivity on, each reachable only
 * through the interface.
 */
using Elrevia.Studio.ToolsAPI;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for CodeDomGeneratorOptions.
	/// </summary>
	internal class CodeDomGeneratorOptions : IOTACodeDomGeneratorOptions
	{

		bool IOTACodeDomGeneratorOptions.BlankLinesBetweenMembers { 
			get {
				return true;
			} 
		}

		string IOTACodeDomGeneratorOptions.BracingStyle {
			get {
				return "C";
			}
		}

		bool IOTACodeDomGeneratorOptions.ElseOnClosing {
			get {
				return false;
			}
		}

		string IOTACodeDomGeneratorOptions.IndentString {
			get {
				return "\t";
			}
		}

		bool IOTACodeDomGeneratorOptions.CaseSensitive {
			get {
				return true;
			}
		}
		
	}
}
