/*
 * Holds the state shared by single edges and edge groups: the two end vertices, a processed flag
 * for the Processible contract, the destination attachment (dstInject, dstOffset) with its side
 * codes, and scratch numbers for vertical placement. The destination injection methods cast
 * vertex2 to a geometry Rectangle and map the side code and offset to a coordinate on it. They
 * mirror the source-side methods in Edge, so changes to the side rules belong in both.
 */
using com.ms.vjsharp.cor;
using System.Drawing;
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/Processible;")]
	public partial class EdgeBase : Processible
	{
		/// <summary>The source and destination vertices.</summary>
		public Vertex vertex1;
		public Vertex vertex2;
		/// <summary>
		/// Set by process and cleared by unprocess. It starts false.
		/// </summary>
		private bool m_processed;

		public int dstOffset;

		/// <summary>
		/// Destination side code, one of the Inject constants below. The default 0 and
		/// InjectUnknown -1 make the destination getters throw.
		/// </summary>
		public int dstInject;

		public const int InjectUnknown = - (1);

		public const int InjectLeft = 1;

		public const int InjectRight = 2;

		public const int InjectUp = 3;

		public const int InjectDown = 4;

		public int aboveSpace;

		public int underSpace;

		public int minY;

		public int maxY;

		public int y;

		public int tempInt;

		public bool tempFlag;

		[JavaFlags(17)]
		public void process()
		{
			m_processed = true;
		}

		[JavaFlags(17)]
		public void unprocess()
		{
			m_processed = false;
		}

		[JavaFlags(17)]
		public bool isProcessed()
		{
			return m_processed;
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getDstInjectionPoint()
		{
			// Example: vertex2 with left 10, top 40 and right 90, dstInject InjectRight 2 and
			// dstOffset 5 gives (90, 45). With InjectUp 3 and dstOffset 5 it gives (15, 40).
			int x, y;

			int side = dstInject;
			if (side.Equals(3) || side.Equals(4))
			{
				// The cast means vertex2 must be a Rectangle at run time, or the call fails with
				// an invalid cast.
				x = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getLeft() + dstOffset;
				y = side.Equals(3) ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getTop() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getBottom();
			}
			else if (side.Equals(1) || side.Equals(2))
			{
				x = side.Equals(1) ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getLeft() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getRight();
				y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getTop() + dstOffset;
			}
			else
			{
				throw new java.lang.RuntimeException("EDGB001");
			}

			return new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y, this);
		}

		[JavaFlags(17)]
		public int getDstInjectionX()
		{
			// Computes only the x of getDstInjectionPoint, with no allocation.
			int side = dstInject;
			if (side.Equals(3) || side.Equals(4))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getLeft() + dstOffset;
			}
			else if (side.Equals(1))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getLeft();
			}
			else if (side.Equals(2))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getRight();
			}
			else
			{
				throw new java.lang.RuntimeException("EDGB002");
			}
		}

		[JavaFlags(17)]
		public int getDstInjectionY()
		{
			// Computes only the y of getDstInjectionPoint.
			int side = dstInject;
			if (side.Equals(3))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getTop();
			}
			else if (side.Equals(4))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getBottom();
			}
			else if (side.Equals(1) || side.Equals(2))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex2).getTop() + dstOffset;
			}
			else
			{
				throw new java.lang.RuntimeException("EDGB003");
			}
		}

		public EdgeBase()
		{
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
