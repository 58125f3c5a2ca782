/*
 * Abstract base for box-shaped edge segments. It stores the box size and two attach permissions,
 * one for incoming and one for outgoing attachment. Subclasses supply all geometry, painting,
 * copying and validity.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	/// <summary> This class represents a stable box,
	/// which is the representation of the edge end points.
	/// </summary>
	/// <version>  1.0
	/// </version>
	/// <seealso cref="EdgeSegmentImpl">
	/// </seealso>

	public abstract class EdgeSegmentBoxImpl : EdgeSegmentImpl, com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox
	{		
		/// <summary>
		/// This is stored as given, so a caller that keeps the same Dimension object shares it with
		/// the box.
		/// </summary>
		protected internal java.awt.Dimension mySize;
				
		/// <summary>
		/// The permission for the incoming side. It is null after the one-argument constructor
		/// until setInAttachPermission is called.
		/// </summary>
		protected internal com.tormera.modules.nlayout.graph.edge.BoxAttachPermission myInAttachPermission;
		
		/// <summary>
		/// The permission for the outgoing side. It is null after the one-argument constructor
		/// until setOutAttachPermission is called.
		/// </summary>
		protected internal com.tormera.modules.nlayout.graph.edge.BoxAttachPermission myOutAttachPermission;

		/// <param name="type">the edge segment type
		/// </param>
		public EdgeSegmentBoxImpl(sbyte type):base(type)
		{
		}
		
		/// <summary>
		/// Only this constructor creates fresh BoxAttachPermissionImpl objects for both sides, and
		/// the one-argument constructor leaves size and permissions null.
		/// </summary>
		public EdgeSegmentBoxImpl(sbyte type, java.awt.Dimension size):base(type)
		{
			myInAttachPermission = new BoxAttachPermissionImpl();
			myOutAttachPermission = new BoxAttachPermissionImpl();
			mySize = size;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox.setSize">
		/// </seealso>
		public virtual void  setSize(java.awt.Dimension size)
		{
			// The value is not checked, so null is accepted.
			mySize = size;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox.getSize">
		/// </seealso>
		public virtual java.awt.Dimension getSize()
		{
			return mySize;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox.setInAttachPermission">
		/// </seealso>
		public virtual void  setInAttachPermission(com.tormera.modules.nlayout.graph.edge.BoxAttachPermission inAttachPermission)
		{
			myInAttachPermission = inAttachPermission;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox.getInAttachPermission()">
		/// </seealso>
		public virtual com.tormera.modules.nlayout.graph.edge.BoxAttachPermission getInAttachPermission()
		{
			return myInAttachPermission;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox.setOutAttachPermission">
		/// </seealso>
		public virtual void  setOutAttachPermission(com.tormera.modules.nlayout.graph.edge.BoxAttachPermission outAttachPermission)
		{
			myOutAttachPermission = outAttachPermission;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox.getOutAttachPermission">
		/// 
		/// </seealso>        
		public virtual com.tormera.modules.nlayout.graph.edge.BoxAttachPermission getOutAttachPermission()
		{
			return myOutAttachPermission;
		}
		
		/// <seealso cref="EdgeSegmentImpl.getBounds"></seealso>
        public abstract override java.awt.Rectangle getBounds();

        /// <summary>
        /// Returns the position of the corner named by the given code, and each subclass decides
        /// how the codes map to its geometry.
        /// </summary>
        public abstract java.awt.Point getCorner(sbyte cornerName);
		
		/// <seealso cref="EdgeSegmentImpl.applyParallelTranslation"></seealso>
        public abstract override void  applyParallelTranslation(java.awt.Point moveVector);
		
		/// <seealso cref="EdgeSegmentImpl.getCopy"></seealso>
		public abstract override com.tormera.modules.nlayout.graph.edge.EdgeSegment getCopy();
		
		/// <seealso cref="EdgeSegmentImpl.getInSegments"></seealso>

        public abstract override com.tormera.modules.nlayout.geometry.PlaneSegment[] getInSegments();
		
		/// <seealso cref="EdgeSegmentImpl.getOutSegments"></seealso>
        public abstract override com.tormera.modules.nlayout.geometry.PlaneSegment[] getOutSegments();
		
		/// <seealso cref="EdgeSegmentImpl.paint"></seealso>
		public abstract override void  paint(java.awt.Graphics g);
		
		/// <seealso cref="EdgeSegmentImpl.getTemplate"></seealso>
		public abstract override com.tormera.modules.nlayout.graph.edge.EdgeSegment getTemplate();

        public abstract override bool intersectsWithRectangle(java.awt.Rectangle rect);
         
        /// <summary>
        /// Subclasses decide what makes a box segment valid.
        /// </summary>
        public abstract override bool isValid();
    }
}
