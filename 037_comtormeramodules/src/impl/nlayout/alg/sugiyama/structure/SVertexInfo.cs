/*
 * Stores per-vertex layout state for the Sugiyama algorithm: a guide point (_x, _y) plus left,
 * top, right and bottom distances from that point to the edges of the vertex box, along with layer
 * number, relative position, weight, force value, dummy flag and owning subset id. The real box is
 * derived, not stored: its top-left is the guide point minus the left and top distances, and its
 * size is the sum of opposite distances. Coordinate reads, writes and moves go through
 * CoordinateManager, and the directional distance getters swap axes when
 * SugiyamaAlgorithm.outHierarchyDirection is false. It also paints itself for debugging.
 */
using System;
using java.awt;
using java.lang;
using com.ms.vjsharp.util;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.alg.sugiyama.debug;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
	public class SVertexInfo : Paintable
	{
		/// <summary>
		/// Initial value of _layerNo and _relativePosition until the setters are called.
		/// </summary>
		public const int BAD_LAYER_NO = - 1;

		public const int UNDEFINED_POSITION = - 1;

		public const float DEFAULT_WIGHT = 0f;

		public const float DEFAULT_FORCE_VALUE = 0f;

		public const int BAD_COORDINATE = System.Int32.MinValue;

		public const int DEFAULT_DISTANCE = 0;

		/// <summary>
		/// Compared against SugiyamaAlgorithm.outVertexAlignment in the constructor; any other
		/// value keeps the guide point centred.
		/// </summary>
		private const int ALIGNMENT_LEFT = 1;
		private const int ALIGNMENT_RIGHT = 4;

		/// <summary>
		/// The only side keys accepted by getDistance, correctDistance and increaseDistance; any
		/// other value returns -1 or does nothing.
		/// </summary>
		private const sbyte SIDE_LEFT = 18;
		private const sbyte SIDE_TOP = 12;
		private const sbyte SIDE_RIGHT = 14;
		private const sbyte SIDE_BOTTOM = 16;

		/// <summary>
		/// Guide point of the vertex, not the box corner.
		/// </summary>
		private int _x;
		private int _y;

		/// <summary>
		/// Distances from the guide point to each box edge; all start at 0 and increaseDistance
		/// keeps them non-negative.
		/// </summary>
		private int _lDistance;
		private int _tDistance;
		private int _rDistance;
		private int _bDistance;

		private bool _isDummy;

		private GraphElementId _ccId;

		private int _layerNo;
		private int _relativePosition;
		private float _weight;
		private float _forceValue;

		public SVertexInfo(int boxWidth, int boxHeight) : this(false, boxWidth, boxHeight)
		{
		}

		public SVertexInfo(bool isDummy, int boxWidth, int boxHeight)
		{
			System.Single lFrac = 0.5f;
			System.Single tFrac = 0.5f;

            _x = 0;
            _y = 0;
            _lDistance = 0;
            _tDistance = 0;
            _rDistance = 0;
            _bDistance = 0;
            _isDummy = false;
            _ccId = null;
            _layerNo = BAD_LAYER_NO;
            _relativePosition = UNDEFINED_POSITION;
            _weight = DEFAULT_WIGHT;
            _forceValue = DEFAULT_FORCE_VALUE;

            _isDummy = isDummy;


            // Left alignment puts the guide point at the top-left corner, right alignment at the
            // bottom-right, otherwise at the centre.
            if (SugiyamaAlgorithm.outVertexAlignment == ALIGNMENT_LEFT)
            {
                lFrac = 0f;
                tFrac = 0f;
            }
            else if (SugiyamaAlgorithm.outVertexAlignment == ALIGNMENT_RIGHT)
            {
                lFrac = 1f;
                tFrac = 1f;
            }

            initBox(boxWidth, boxHeight, lFrac, tFrac);
		}

		private void  initBox(int width, int height, float lFrac, float tFrac)
		{
			// Example: width 10, height 6, centred gives l=5, r=5, t=3, b=3 and guide point (5,3),
			// so the box starts with its top-left at (0,0).
			_lDistance = Utilities.floatToInt(width * lFrac);
			_rDistance = width - _lDistance;

			_tDistance = Utilities.floatToInt(height * tFrac);
			_bDistance = height - _tDistance;

			_x = _lDistance;
			_y = _tDistance;
		}

		public virtual int getLayerNo()
		{
			return _layerNo;
		}

		public virtual void setLayerNo(int layerNo)
		{
			_layerNo = layerNo;
		}

		public virtual void setRelativePosition(int relativePosition)
		{
			_relativePosition = relativePosition;
		}

		public virtual int getRelativePosition()
		{
			return _relativePosition;
		}

		public virtual void setWeight(float weight)
		{
			_weight = weight;
		}

		public virtual float getWeight()
		{
			return _weight;
		}

		public virtual void setForceValue(float forceValue)
		{
			_forceValue = forceValue;
		}

		public virtual float getForceValue()
		{
			return _forceValue;
		}

		public virtual GraphElementId getCCId()
		{
			return _ccId;
		}

		public virtual void setCCId(GraphElementId ccId)
		{
			_ccId = ccId;
		}

		/// <summary>
		/// Rebuilds a Point so CoordinateManager can write one coordinate; the result may change
		/// either stored field.
		/// </summary>
		public virtual void setX(int x)
		{
			Point pt = new Point(_x, _y);
			CoordinateManager.setX(pt, x);
			_x = pt.x;
			_y = pt.y;
		}

		/// <summary>
		/// Returns the coordinate as CoordinateManager maps it, which may differ from the raw _x
		/// that getAbsolutePosition reports.
		/// </summary>
		public virtual int getX()
		{
			return CoordinateManager.getX(_x, _y);
		}

		public virtual void setY(int y)
		{
			Point pt = new Point(_x, _y);
			CoordinateManager.setY(pt, y);
			_x = pt.x;
			_y = pt.y;
		}

		public virtual int getY()
		{
			return CoordinateManager.getY(_x, _y);
		}

		/// <summary>
		/// Top-left of the box; changing the left or top distance moves this edge while the guide
		/// point stays put.
		/// </summary>
		public virtual int getRealX()
		{
			return _x - _lDistance;
		}

		public virtual int getRealY()
		{
			return _y - _tDistance;
		}

		public virtual Point getRealPosition()
		{
			return new Point(getRealX(), getRealY());
		}

		public virtual Point getAbsolutePosition()
		{
			return new Point(_x, _y);
		}

		public virtual int getWidth()
		{
			return _lDistance + _rDistance;
		}

		public virtual int getHeight()
		{
			return _tDistance + _bDistance;
		}

		/// <summary>
		/// The larger half-extent on each axis, useful when spacing must clear either side.
		/// </summary>
		public virtual int getXDistance()
		{
			return java.lang.Math.max(_lDistance, _rDistance);
		}

		public virtual int getYDistance()
		{
			return java.lang.Math.max(_tDistance, _bDistance);
		}

		/// <summary>
		/// When outHierarchyDirection is false, left and top swap, and so do right and bottom,
		/// matching a transposed layout.
		/// </summary>
		public virtual int getLDistance()
		{
			if (SugiyamaAlgorithm.outHierarchyDirection)
			{
				return _lDistance;
			}
			else
			{
				return _tDistance;
			}
		}

		public virtual int getTDistance()
		{
			if (SugiyamaAlgorithm.outHierarchyDirection)
			{
				return _tDistance;
			}
			else
			{
				return _lDistance;
			}
		}

		public virtual int getRDistance()
		{
			if (SugiyamaAlgorithm.outHierarchyDirection)
			{
				return _rDistance;
			}
			else
			{
				return _bDistance;
			}
		}

		public virtual int getBDistance()
		{
			if (SugiyamaAlgorithm.outHierarchyDirection)
			{
				return _bDistance;
			}
			else
			{
				return _rDistance;
			}
		}

		/// <summary>
		/// Reads raw stored distances with no axis swap, unlike getLDistance and its siblings.
		/// </summary>
		public virtual int getDistance(System.SByte side)
		{
			switch (side)
			{
				case SIDE_LEFT: 
					return _lDistance;

				case SIDE_TOP: 
					return _tDistance;

				case SIDE_RIGHT: 
					return _rDistance;

				case SIDE_BOTTOM: 
					return _bDistance;

				default:
					return -1;
			}
		}

		/// <summary>
		/// Only ever enlarges a distance to at least alternativeValue; a smaller value leaves it
		/// unchanged.
		/// </summary>
		public virtual void  correctDistance(System.SByte side, int alternativeValue)
		{
			switch (side)
			{
				case SIDE_LEFT: 
					_lDistance = java.lang.Math.max(_lDistance, alternativeValue);
					break;

				case SIDE_TOP: 
					_tDistance = java.lang.Math.max(_tDistance, alternativeValue);
					break;

				case SIDE_RIGHT: 
					_rDistance = java.lang.Math.max(_rDistance, alternativeValue);
					break;

				case SIDE_BOTTOM: 
					_bDistance = java.lang.Math.max(_bDistance, alternativeValue);
					break;

				default: 
					//do nothing
					break;
			}
		}

		/// <summary>
		/// A negative amount shrinks the distance, but never below 0.
		/// </summary>
		public virtual void  increaseDistance(System.SByte side, int additional)
		{
			switch (side)
			{
				case SIDE_LEFT: 
					_lDistance = java.lang.Math.max(0, _lDistance + additional);
					break;

				case SIDE_TOP: 
					_tDistance = java.lang.Math.max(0, _tDistance + additional);
					break;

				case SIDE_RIGHT: 
					_rDistance = java.lang.Math.max(0, _rDistance + additional);
					break;

				case SIDE_BOTTOM: 
					_bDistance = java.lang.Math.max(0, _bDistance + additional);
					break;

				default: 
					//do nothing
					break;
			}
		}

		public virtual bool isDummy()
		{
			return _isDummy;
		}

		public virtual Rectangle getBounds()
		{
			Point lt = getRealPosition();
			return new Rectangle(lt.x, lt.y, getWidth(), getHeight());
		}

		public virtual void  move(Point moveVector)
		{
			Point xy = new Point(_x, _y);
			CoordinateManager.move(xy, moveVector);
			_x = xy.x;
			_y = xy.y;
		}

		/// <summary>
		/// Grows only the right and bottom distances so the box reaches the far edges of
		/// correction; left and top stay unchanged. Example: real x 0, width 10, correction x 4,
		/// width 12 gives 4+12-10=6 added on the right.
		/// </summary>
		public virtual void  mergeBounds(Point realVertexPosition, Rectangle correction)
		{
			Point corrPos = correction.getLocation();

			increaseDistance(SIDE_RIGHT, System.Math.Max(0, CoordinateManager.getX(corrPos) + correction.width - (CoordinateManager.getX(realVertexPosition) + getWidth())));
			increaseDistance(SIDE_BOTTOM, System.Math.Max(0, CoordinateManager.getY(corrPos) + correction.height - (CoordinateManager.getY(realVertexPosition) + getHeight())));
		}

		public override string ToString()
		{
			java.lang.StringBuffer sb = new java.lang.StringBuffer("SVertexInfo:[dummy=");
			sb.append(_isDummy);
			sb.append(";layerNo=");
			sb.append(_layerNo);
			sb.append(";weight=");
			sb.append(_weight);
			sb.append(";relPos=");
			sb.append(_relativePosition);
			sb.append(";guidePos=(");
			sb.append(_x);
			sb.append(",");
			sb.append(_y);
			sb.append(")");
			sb.append(";dist(l,t,r,b)=(");
			sb.append(_lDistance);
			sb.append(", ");
			sb.append(_tDistance);
			sb.append(", ");
			sb.append(_rDistance);
			sb.append(", ");
			sb.append(_bDistance);
			sb.append(")");
			sb.append("; belongs to ");
			sb.append(_ccId);
			sb.append(" cc.");
			sb.append("]\n");

			return sb.ToString();
		}

		//*** Paintable *******

		public virtual void  paint(Graphics g)
		{
			// The previous colour is restored at the end so other painting is unaffected.
			Color oldColor = g.getColor();

			g.setColor(Const.PURPLE);

			int x = getRealX();
			int y = getRealY();

			int w = getWidth();
			int h = getHeight();

			g.drawRect(x, y, w, h);

			if (!_isDummy)
			{
				g.drawString(" " + _lDistance + "," + _tDistance + "," + _rDistance + "," + _bDistance, x + w * 0, y + h * 3 / 4);

				g.setColor(Const.ORANGE);

				// Marks the guide point with a 4-pixel dot centred on it.
				g.fillOval(_x - 2, _y - 2, 4, 4);
				g.drawString("@", _x - 2, _y - 2);
			}

			g.setColor(oldColor);
		}

		/// <summary>
		/// Right and bottom edges of the real box, matching what paint draws.
		/// </summary>
		public virtual int getPaintableXBound()
		{
			return getRealX() + getWidth();
		}

		public virtual int getPaintableYBound()
		{
			return getRealY() + getHeight();
		}

		//*** End of Paintable ******

		public new virtual object MemberwiseClone()
		{
			// Shallow copy: the clone shares the same _ccId reference.
			return base.MemberwiseClone();
		}
	}
}
