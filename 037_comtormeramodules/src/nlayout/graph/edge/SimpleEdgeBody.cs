/*
 * An ordered, index-addressed list of edge segments making up a simple edge's drawn path, in which
 * a subset is treated as core segments. It offers editing by index or segment, bounds and hit
 * tests, attach segments at both ends, translation, copying and painting. A template list can be
 * taken and later fed back through completeBody.
 */
using java.awt;
using java.util;
using com.tormera.modules.nlayout.geometry;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface SimpleEdgeBody
	{
		Iterator segments();
		Iterator coreSegments();
		bool isEmpty();
		bool isValid();
		int getCoreSegmentsAmount();
		int getSegmentsAmount();
		void clear();
		void addSegment(int index, EdgeSegment segment);
		void addSegment(EdgeSegment segment);
		EdgeSegment getSegmentWithNo(int segmentNo);
		void removeSegments(LineSegment removeNos);
		void removeSegment(int index);
		void removeSegment(EdgeSegment segment);
		void separateSceleton();
		/// <summary>
		/// Returns an ArrayList of the same type completeBody accepts.
		/// </summary>
		ArrayList getTemplate();
		void completeBody(ArrayList template);
		bool intersectsWithRectangle(Rectangle rect);
		bool dealsWithPoint(Point guide);
		Rectangle getBounds();
		PlaneSegment[] getStartAttachSegment();
		PlaneSegment[] getEndAttachSegment();
		EdgeSegment getFirstCoreSegment();
		EdgeSegment getLastCoreSegment();
		EdgeSegmentLine getLongestLineSegment();
		void applyParallelTranslation(Point moveVector);
		SimpleEdgeBody getCopy();
		ArrayList getStructureCopy();
		/// <summary>
		/// Runs the given actor over the body's segments; the actor supplies the condition, the
		/// action and the result.
		/// </summary>
		void processSegments(EdgeSegmentActor segmentActor);
		void paint(Graphics g);
	}
}
