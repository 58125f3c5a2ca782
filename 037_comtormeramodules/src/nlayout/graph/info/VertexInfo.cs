/*
 * Plain record of a vertex's position, size and child number, with validity checks for position
 * and size.
 */
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph.info
{
	public interface VertexInfo : GraphElementInfo
	{
		/// <summary>
		/// Sentinel coordinate value, int.MinValue (-2147483648).
		/// </summary>
		const int INVALID_POSITION = int.MinValue;
		// invalid x and invalid y
		int getX();
		int getY();
		void setPosition(int x, int y);
		void setX(int x);
		void setY(int y);
		bool positionIsInvalid();
		int getWidth();
		int getHeight();
		void setSize(int width, int height);
		void setWidth(int width);
		void setHeight(int height);
		bool sizeIsInvalid();
		int getChildNo();
		void setChildNo(int childNo);
	}
}
