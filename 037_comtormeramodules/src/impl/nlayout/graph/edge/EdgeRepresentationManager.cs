using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	/// <summary> This class contains empty implementations of the
	/// EdgeRepresentation methods and can
	/// be used as a superclass when implementing different
	/// edge representation utilities.
	/// </summary>
	/// <seealso cref="SimpleEdge">
	/// </seealso>
	/// <seealso cref="EdgeRepresentation">
	/// </seealso>
	
	public abstract class EdgeRepresentationManager
	{
		/// <summary>
		/// Instances are created lazily and never shared between threads with locking, so the first
		/// calls should be made from one thread.
		/// </summary>
		private static OrthogonalEdgeRepresentationUtil orthogonalEdgeUtil = null;
		private static LinearEdgeRepresentationUtil lineEdgeUtil = null;
		
		/// <summary> Gets singleton instance of OrthogonalEdgeRepresentationUtil.</summary>
		public static OrthogonalEdgeRepresentationUtil getOrthogonalEdgeRepresentationUtil()
		{
			if (orthogonalEdgeUtil == null)
			{
				orthogonalEdgeUtil = new OrthogonalEdgeRepresentationUtil();
			}
			return orthogonalEdgeUtil; 
		}
		
		/// <summary> Gets singleton instance of LinearEdgeRepresentationUtil.</summary>
		public static LinearEdgeRepresentationUtil getLinearEdgeRepresentationUtil()
		{
			if (lineEdgeUtil == null)
			{
				lineEdgeUtil = new LinearEdgeRepresentationUtil();
			}
			return lineEdgeUtil; 
		}
		
		/// <summary> Gets representation utility for the specified edge representation.</summary>
		/// <param name="representation">The edge representation code.
		/// 
		/// </param>
		public static EdgeRepresentation getEdgeRepresentationUtil(sbyte representation)
		{
            // Code 1 gives linear routing and 2 gives orthogonal routing. Any other code falls
            // back to linear.
            if (representation == com.tormera.modules.nlayout.graph.info.EdgeInfo.EDGE_REPRESENTATION_LINEAR)
            {
                return EdgeRepresentationManager.getLinearEdgeRepresentationUtil();
            }
            else if (representation == com.tormera.modules.nlayout.graph.info.EdgeInfo.EDGE_REPRESENTATION_RECTANGULAR)
            {
                return EdgeRepresentationManager.getOrthogonalEdgeRepresentationUtil();
            }

			return EdgeRepresentationManager.getLinearEdgeRepresentationUtil();
		}
		
		// ***************************************************
		// some service functions and static parameters 
		// Distance between parallel edges is now 0 
		public const double DEFAUT_PARALLEL_EDGES_DISTANCE = 0.0;

        /// <summary>
        /// This is a fraction of a side length, not an absolute distance. See
        /// getParallelEdgesDistanceValue.
        /// </summary>
        private static double parallelEdgesDistance = DEFAUT_PARALLEL_EDGES_DISTANCE;

		// Since version 4.0 the inner parallel distance depends on the attached vertex cell's size 
        /// <summary> Gets parallel edges distance between edges.</summary>
        public static double getParallelEdgesDistance()
        {
            return parallelEdgesDistance;
        }

        public static void setParallelEdgesDistance(double parallelEdgesDistance)
        {
            EdgeRepresentationManager.parallelEdgesDistance = parallelEdgesDistance;
        }

		/// <summary>
		/// The distance is scaled by the side length, e.g. 40 * 0.25 gives 10. With the default of
		/// 0 it is always 0.
		/// </summary>
		public static float getParallelEdgesDistanceValue(float sideLength)
		{
			return (float) (sideLength * getParallelEdgesDistance());
		}

		public const int DEFAUT_POINT_PROXIMITY = 3;

        private static int pointProximity = DEFAUT_POINT_PROXIMITY;

        public static void setPointProximity(int pointProximity)
        {
            // Stored as an absolute value, so -5 becomes 5. The result is never negative.
            EdgeRepresentationManager.pointProximity = java.lang.Math.abs(pointProximity);
        }

        /// <summary> Gets the point proximity. pointProximity is a default absolute
        /// value of the distance between the graph element point and the box side.
        /// If the distance is less than specified side of the box is understood
        /// as a clicked.
        /// 
        /// </summary>
        /// <returns> int
        /// </returns>
        public static int getPointProximity()
        {
            return pointProximity;
        }
	}
}
