using System.Drawing;
using com.tormera.modules.nlayout.geometry;
namespace com.tormera.modules.nlayout.graph.info
{
	/// <summary>
	/// Stored layout data for a label, the rotation kept as cosine and sine.
	/// </summary>
	public interface LabelInfo
	{
		void setPosition(System.Drawing.Point position);
		void setPosition(int x, int y);
		int getX();
		int getY();
		void setSize(System.Drawing.Size size);
		void setSize(int width, int height);
		int getWidth();
		int getHeight();
		void setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo);
		sbyte getAffixmentGroup();
		bool getEdgeRelativePositioning();
		int getOrderingNoInGroup();
		bool isOriented();
		void setOriented(bool orientation);
		double getCos();
		double getSin();
		void setRotation(Rotation rotation);
		void setCalculateRotation(bool calculateRotation);
		bool getCalculateRotation();
	}
}
