using System;
using System.Runtime.CompilerServices;
using com.tormera.modules.impl.nlayout.alg.legacy;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
using com.ms.vjsharp.cor;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	/// <p> A class for Vertex that extends Rectangle with additional attributes.</p>
	/// <p> Vertex contains all extra information about layout nodes, such as:</p>
	/// <ol>
	/// <li> user object that is an instance of a UML or other object against
	/// which a node is drawn;
	/// </li>
	/// <li> an information about being selected;
	/// </li>
	/// <li> some flags that tell an algorithm if this vertex should be
	/// shifted, reshaped etc.;
	/// </li>
	/// <li> border icons.
	/// </li>
	/// </ol>
	/// 
	/// </summary>
	[JavaInterfaces("2;com/tormera/modules/impl/nlayout/alg/legacy/service/layout/LayoutNode;com/tormera/modules/impl/nlayout/alg/legacy/Processible;")]
	public class Vertex : com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle, com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode, Processible
	{
		/// <summary>Working state of the layout passes: level and position in it, extents reserved
		/// around the box for link injections, the links and components the vertex belongs to, and
		/// scratch values of single passes.</summary>
		public int level;
		public int index;
		public int absPos;
		public Bary myBary;
		public int leftExt;
		public int rightExt;
		public int rightMediumExt;
		public int topExt;
		public int bottomExt;
		public Link[] myLinks;
		public int myNumberOfLinks;
		public int myComponent;
		public int myOneSpanComponent;
		public int myVerticalComponent;
		public Edge tempEdge;
		public Vertex tempVertex;
		public int tempInt;
		public bool tempFlag;
		/// <summary>
		/// The node registers itself as the rectangle's object, so lookups from the rectangle lead
		/// back to this vertex.
		/// </summary>
		public Vertex() : base(0, 0, 0, 0, null)
		{
			myLongSideOnly = false;
			mySelected = false;
			myReshaped = false;
			myContainingVertex = null;
			isDummy = false;
			myDebugName = "";
			myShouldBeResized = false;
			base.setObject(this);
		}

		[JavaFlags(17)]
		public virtual void setSelected(bool f)
		{
			mySelected = f;
		}

		[JavaFlags(17)]
		public virtual bool isSelected()
		{
			return mySelected;
		}

		[JavaFlags(17)]
		public virtual void setReshaped(bool f)
		{
			myReshaped = f;
		}

		[JavaFlags(17)]
		public virtual bool isReshaped()
		{
			return myReshaped;
		}

		[JavaFlags(17)]
		public virtual void setContainingNode(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode node)
		{
			// Any node passed here must be a Vertex (or null); another implementation makes the
			// cast throw.
			myContainingVertex = (com.tormera.modules.impl.nlayout.alg.legacy.Vertex) node;
		}

		[JavaFlags(17)]
		public virtual com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode getContainingNode()
		{
			return myContainingVertex;
		}

		public virtual void setUserObject(System.Object obj)
		{
			myUserObject = obj;
		}

		public virtual System.Object getUserObject()
		{
			return myUserObject;
		}

		/// <summary>
		/// Identity equality: two vertices with equal bounds are still distinct nodes.
		/// </summary>
		[JavaFlags(17)]
		public sealed override bool Equals(System.Object obj)
		{
			return ((obj == (System.Object) this)?true:false);
		}

		/// <summary>
		/// Processing flag lets a traversal mark visited nodes; callers must unprocess before a new
		/// pass.
		/// </summary>
		[JavaFlags(17)]
		public virtual void process()
		{
			myProcessed = true;
		}

		[JavaFlags(17)]
		public virtual void unprocess()
		{
			myProcessed = false;
		}

		[JavaFlags(17)]
		public virtual bool isProcessed()
		{
			return myProcessed;
		}
		public override System.String ToString()
		{
			return "vertex " + myDebugName;
		}
		public virtual bool isShouldBeResized()
		{
			return myShouldBeResized;
		}
		public virtual void setShouldBeResized(bool shouldberesized)
		{
			myShouldBeResized = shouldberesized;
		}

		private System.Object myUserObject;
		/// <summary>
		/// Public fields are read and written directly by layout code, bypassing the accessors.
		/// </summary>
		public bool myLongSideOnly;
		private bool mySelected;
		private bool myReshaped;
		public com.tormera.modules.impl.nlayout.alg.legacy.Vertex myContainingVertex;
		public bool isDummy;
		public System.String myDebugName;
		private bool myShouldBeResized;
		private bool myProcessed;
	}
}
