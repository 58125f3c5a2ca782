using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// This class is used to handle the position reposition of the element
	/// </summary>
	internal class Positions
	{
		private CTWDataStatementProperty property;

		private int left;
		private int top;
		private string size;

		internal Positions (CTWDataStatementProperty property, int left, int top, string size)
		{
			this.property = property;
			this.left = left;
			this.top = top;
			this.size = size;
		}

		internal CTWDataStatementProperty getProperty () { return property;	}
		internal int getLeft ()	{ return left; }
		internal int getTop () { return top; }

		/// <summary>
		/// update the left/top (position) and with/height (size)
		/// </summary>
		internal void setPositions (int left, int top) {
			// The arguments are the minimum left and top, so the stored value becomes an offset
			// from them, with the size suffix kept as it was.
			left = (this.left - left);
			top = (this.top - top);

			property.Value = "" 
				+ left
				+ "," 
				+ top 
				+ this.size;
		}

	}
}
