/*
 * Supplies fixed descriptive properties for a "Create stub" pattern: GetProperty maps each known
 * key to a constant and any other key to an empty string, while Load accepts any file name and
 * reads nothing.
 */
using Elrevia.Together.DesignPatterns.Core.Registry.IO;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	internal class StubHeader: Header
	{
		public StubHeader()
		{
		}

		public bool Load(string sFileName)
		{
			return true;
		}
		
		public string GetProperty(string sName)
		{
			string ret = "";
			
			switch(sName)
			{
				case ("upid"):
				case ("name"):
				case ("description"):
					ret = "Create stub";
					break;
				case ("language"):
					ret = "C#";
					break;
				case ("category"):
					ret = "Class";
					break;
				case ("goal"):
					ret = "SourceCode";
					break;
				case ("diagrams"):
					ret = "Class Diagram,Package Diagram";
					break;
				case ("containerMetaclasses"):
					ret = "Class Diagram,Interface,Package,Project";
					break;
				case ("enabled"):
					ret = "n";
					break;
			}
			return ret;
		}
	}
}
