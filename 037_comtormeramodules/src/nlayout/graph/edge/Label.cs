/*
 * An edge label with position, size and bounds, tied to a guide segment of the edge for its
 * rotation. A label is placed in an affixment group with an ordering number and a flag for which
 * side of the edge it sits on, and it can be exported to or loaded from a LabelInfo. Whether
 * rotation is computed is kept apart from whether the label is oriented.
 */
using java.awt;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.info;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface Label
	{
		/// <summary>
		/// Group values for setAffixment; the three values are distinct.
		/// </summary>
		const sbyte START_AFFIXMENT_GROUP = 1;
		const sbyte END_AFFIXMENT_GROUP = 2;
		const sbyte NO_AFFIXMENT_GROUP = 4;
		/// <summary>
		/// Boolean names for the edgeRelativePositioning argument and for the oriented flag.
		/// </summary>
		const bool OVER_EDGE_POSITIONING = true;
		const bool UNDER_EDGE_POSITIONING = false;
		const bool ORIENTED = true;
		const bool NOT_ORIENTED = false;
		/// <summary>
		/// Has the same value as NOT_ORIENTED.
		/// </summary>
		const bool DEFAULT_ORIENTATION = false;
		void setPosition(java.awt.Point position);
		void setPosition(int x, int y);
		int getX();
		int getY();
		void setSize(java.awt.Dimension size);
		void setSize(int width, int height);
		int getWidth();
		int getHeight();
		/// <summary>
		/// Takes the two end points of the guide segment that an oriented label follows.
		/// </summary>
		void calculateRotation(java.awt.Point startPointOfGuideSegment, java.awt.Point endPointOfGuideSegment);
		java.awt.Rectangle getBounds();
		LabelInfo getInfo();
		void scanInfo(LabelInfo info);
		// true if label rotation has to change dependance on guide segment 
		bool isOriented();
		void setOriented(bool orientation);
		Rotation getRotation();
		void setRotation(Rotation rotation);
		void setCalculateRotation(bool calculateRotation);
		bool getCalculateRotation();
		/// <summary>
		/// The three arguments come back through getAffixmentGroup, getEdgeRelativePositioning and
		/// getOrderingNoInGroup.
		/// </summary>
		void setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo);
		sbyte getAffixmentGroup();
		bool getEdgeRelativePositioning();
		int getOrderingNoInGroup();
		void applyParallelTranslation(Point moveVector);
		Label getCopy();
	}
}
