using System;

namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary>
	/// Summary description for PatternImageIndx.
	/// </summary>
	internal enum PatternImageIndx
	{
		/// <summary>
		/// Each value is a position in the tree's image list, so the image order must match.
		/// </summary>
		ClosedFolder = 0,
		OpenFolder = 1,
		Document = 2,
		Object = 3,
		Pattern = 4
	}
}
