namespace com.tormera.modules.impl.nlayout.graph.edge
{
	/// <summary> Every instance of this class represents a stepping element, which could be used
	/// for creating of edge representation structure. The class contains implementations
	/// of frequent methods and declares some abstract methods, which should be
	/// implemented in subclasses, if classes are not abstract or contain the empty plug.
	/// </summary>
	/// <seealso cref="EdgeSegmentLineImpl">
	/// </seealso>
	/// <seealso cref="EdgeSegmentBoxImpl">
	/// </seealso>
	/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment">
	/// </seealso>

	public abstract class EdgeSegmentImpl : com.tormera.modules.nlayout.graph.edge.EdgeSegment
	{		
		/// <summary> Constant for the line segment type.</summary>
		public const sbyte LINE = 5;
		/// <summary> Constant for the box segment type.</summary>
        public const sbyte STABLE_BOX = 3;        

		/// <summary> Constant for the rotated box segment type.</summary>
		public const sbyte ROTATED_BOX = 17;
        
		/// <summary> Constant for the arc segment type.</summary>
		public const sbyte ARC = 42;        
		
		/// <summary> This field contains the type of this edge segment.
		/// The type should be
		/// one of the types specified in this class.
		/// 
		/// </summary>
		/// <seealso cref="EdgeSegmentImpl.LINE">
		/// </seealso>
		/// <seealso cref="EdgeSegmentImpl.STABLE_BOX">
		/// </seealso>
		/// <seealso cref="EdgeSegmentImpl.ROTATED_BOX">
		/// </seealso>
		/// <seealso cref="EdgeSegmentImpl.ARC">
		/// </seealso>
		protected internal sbyte myType = (sbyte) LINE;
		
		// checks whether the type is one of the edge segment types
		protected internal virtual bool typeIsValid(sbyte type)
		{
			// Only these four codes are accepted. The constructor does not call this check, so any
			// code can still be stored.
			if (type == (sbyte) LINE || type == (sbyte) STABLE_BOX || type == (sbyte) ROTATED_BOX || type == (sbyte) ARC)
			{
				return true;
			}
			
			return false;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getType">
		/// </seealso>
		public virtual sbyte getType()
		{
			return myType;
		}
		
		/// <summary>
		/// The type is stored unchecked, and subclasses pass their own constant.
		/// </summary>
		public EdgeSegmentImpl(sbyte type)
		{
			myType = type;
		}
		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getBounds()">
		/// </seealso>
        public abstract java.awt.Rectangle getBounds();

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getTemplate()">
		/// </seealso>
        public abstract com.tormera.modules.nlayout.graph.edge.EdgeSegment getTemplate();

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getInSegments()">
		/// </seealso>
        public abstract com.tormera.modules.nlayout.geometry.PlaneSegment[] getInSegments();

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getOutSegments()">
		/// </seealso>
        public abstract com.tormera.modules.nlayout.geometry.PlaneSegment[] getOutSegments();

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.applyParallelTranslation">
		/// </seealso>
        public abstract void applyParallelTranslation(java.awt.Point moveVector);

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.intersectsWithRectangle">
		/// </seealso>
        public abstract bool intersectsWithRectangle(java.awt.Rectangle rect);

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getCopy">
		/// </seealso>
        public abstract com.tormera.modules.nlayout.graph.edge.EdgeSegment getCopy();

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.isValid()">
		/// </seealso>
		// a valid segment is a segment, which could not be changed.        
        public abstract bool isValid();

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.paint">
		/// </seealso>
        public abstract void paint(java.awt.Graphics g);
	}
}
