/*
 * Converts between a label's position and a polar description of it measured from the midpoint of
 * a link: a length and an angle relative to the link's own direction. Both constructors compute
 * the midpoint and the link angle. calcParamsByPosition then derives angle and length from a given
 * position, and calcPositionByParam derives the position from them. Y is flipped in every vector,
 * so angles grow counterclockwise on a y-down screen.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{

	public class LabelPosCalculator
	{
		private java.awt.Point start;
		private java.awt.Point end;
		private java.awt.Point labelPos;
		private java.awt.Point center;
		private double angle;
		private double length;
		private double linkAngle;

		public static LabelPosCalculator calcParamsByPosition(java.awt.Point linkStart, java.awt.Point linkEnd, java.awt.Point lblPos)
		{
			LabelPosCalculator labelPosCalculator = new LabelPosCalculator(linkStart, linkEnd, lblPos);
			labelPosCalculator.calcParams();
			return labelPosCalculator;
		}

		public static LabelPosCalculator calcPositionByParam(java.awt.Point linkStart, java.awt.Point linkEnd, double vectAngle, double vectLength)
		{
			LabelPosCalculator labelPosCalculator = new LabelPosCalculator(linkStart, linkEnd, vectAngle, vectLength);
			labelPosCalculator.calcPosition();
			return labelPosCalculator;
		}

		/// <summary>
		/// Returns the direction of p in radians within [0, 2π), using asin for the magnitude and
		/// the signs of sin and cos for the quadrant. Example: (-1, 1) gives asin 0.785, and the
		/// second-quadrant branch returns π − 0.785 = 2.356.
		/// </summary>
		public static double calcAngleForVector(java.awt.Point p)
		{
			double vectorLength = Math.Sqrt((double)(p.x * p.x + p.y * p.y));
			double sin = (double)p.y / vectorLength;
			double cos = (double)p.x / vectorLength;
			double result = Math.Abs(Math.Asin(sin));
			if (sin >= 0.0 && cos < 0.0)
			{
				result = 3.1415926535897931 - result;
			}
			else if (sin < 0.0 && cos < 0.0)
			{
				result = 3.1415926535897931 + result;
			}
			else if (sin < 0.0 && cos >= 0.0)
			{
				result = 6.2831853071795862 - result;
			}
			return result;
		}

		public LabelPosCalculator(java.awt.Point linkStart, java.awt.Point linkEnd, double vectAngle, double vectLength)
		{
			this.start = new java.awt.Point(0, 0);
			this.end = new java.awt.Point(0, 0);
			this.labelPos = new java.awt.Point(0, 0);
			this.center = new java.awt.Point(0, 0);
			this.angle = 0.0;
			this.length = 0.0;
			this.linkAngle = 0.0;
			this.start.setLocation(linkStart);
			this.end.setLocation(linkEnd);
			this.angle = vectAngle;
			this.length = vectLength;
			this.calcLinkCenter();
			this.calcLinkAngle();
		}

		public LabelPosCalculator(java.awt.Point linkStart, java.awt.Point linkEnd, java.awt.Point lblPos)
		{
			this.start = new java.awt.Point(0, 0);
			this.end = new java.awt.Point(0, 0);
			this.labelPos = new java.awt.Point(0, 0);
			this.center = new java.awt.Point(0, 0);
			this.angle = 0.0;
			this.length = 0.0;
			this.linkAngle = 0.0;
			this.start.setLocation(linkStart);
			this.end.setLocation(linkEnd);
			this.labelPos.setLocation(lblPos);
			this.calcLinkCenter();
			this.calcLinkAngle();
		}

		public virtual double getAngle()
		{
			return this.angle;
		}

		public virtual double getLength()
		{
			return this.length;
		}

		/// <summary>
		/// Returns the internal point itself, so changes made by the caller alter this object.
		/// </summary>
		public virtual java.awt.Point getLabelPos()
		{
			return this.labelPos;
		}

		private void calcPosition()
		{
			// The stored angle is relative to the link, so the link's direction is added back; y
			// is subtracted because vectors here point y upward.
			double totalAngle = this.linkAngle + this.getAngle();
			this.labelPos.x = this.center.x + com.ms.vjsharp.util.Utilities.doubleToInt(this.length * Math.Cos(totalAngle));
			this.labelPos.y = this.center.y - com.ms.vjsharp.util.Utilities.doubleToInt(this.length * Math.Sin(totalAngle));
		}

		private void calcParams()
		{
			this.length = Math.Sqrt(Math.Pow((double)(this.labelPos.x - this.center.x), 2.0) + Math.Pow((double)(this.center.y - this.labelPos.y), 2.0));
			double labelAngle = LabelPosCalculator.calcAngleForVector(new java.awt.Point(this.labelPos.x - this.center.x, this.center.y - this.labelPos.y));
			// Not normalised, so the result can be negative; calcPosition still works since sine
			// and cosine are periodic.
			this.angle = labelAngle - this.linkAngle;
		}

		private void calcLinkAngle()
		{
			this.linkAngle = LabelPosCalculator.calcAngleForVector(new java.awt.Point(this.end.x - this.start.x, this.start.y - this.end.y));
		}

		private void calcLinkCenter()
		{
			// Integer midpoint; odd differences are halved with truncation.
			this.center.setLocation(this.start.x + (this.end.x - this.start.x) / 2, this.start.y - (this.start.y - this.end.y) / 2);
		}
	}
}
