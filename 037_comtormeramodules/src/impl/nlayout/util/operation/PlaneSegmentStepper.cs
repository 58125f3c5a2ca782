/*
 * Iterates over points spaced a fixed number of pixels along a straight segment, from its start
 * point towards its stop point. next returns the point lying stepCount step lengths along the
 * segment and then advances the count; hasNext continues while that distance is at most the
 * segment length, and restart returns to the start.
 */
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout.util.operation
{
[com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Iterator;")]
 public  class PlaneSegmentStepper : java.util.Iterator
{
	private java.awt.Point segmentStartPoint;
	private java.awt.Point segmentStopPoint;
	private double segmentLength;
	private double stepLengthPercents;
	private double startPercentageOfSegment;
	private double stepPixels;
	private int stepCount;

	public const int DEFAULF_STEP_SIZE = 10;
	public const double START_MOVEMENT = 0;
	public const double STOP_MOVEMENT = 1;

	public PlaneSegmentStepper(java.awt.Point startPoint, java.awt.Point stopPoint,int stepSize){
		startPercentageOfSegment = START_MOVEMENT;

		segmentStartPoint = startPoint;
		segmentStopPoint = stopPoint;
		if (!verifyPoints()) return ;

		segmentLength = 
			com.tormera.modules.nlayout.geometry.PlaneSegment.getSegmentLength(startPoint,stopPoint);
		stepLengthPercents = stepSize / segmentLength;
		stepPixels = stepSize;
	}

	private bool verifyPoints(){
		return segmentStartPoint != null && segmentStopPoint != null;
	}

	//java.util.Iterator methods
	public virtual bool hasNext(){
		return startPercentageOfSegment <= STOP_MOVEMENT;
	}
	//find the next point in increasing order by percentage
	private void forwardPointer(){
		stepCount++;
		// Fraction covered after the next step: with length 100 and step 10 the points fall at 0,
		// 10, … 100, eleven in all, since 1.0 still passes hasNext and 1.1 does not. A zero length
		// with a positive step makes this infinite, so only the start point is given.
		startPercentageOfSegment = (stepCount * stepPixels) / segmentLength;
	}

	public virtual object next(){
		object retval;
		double travelled = stepCount * stepPixels;
		// A zero-length segment has no direction to scale, so it gives its start point.
		double length = segmentLength > 0 ? segmentLength : 1;
		java.awt.Point t = new java.awt.Point(
			Utilities.doubleToInt(
				segmentStartPoint.x + 
				(segmentStopPoint.x - segmentStartPoint.x) * travelled / length),
			Utilities.doubleToInt(
				segmentStartPoint.y + 
				(segmentStopPoint.y - segmentStartPoint.y) * travelled / length));


		//find the next point representing a step for the next call of next method
		forwardPointer();
		retval = t;
		return retval;
	}

	/// <summary>
	/// Skips one point without building it.
	/// </summary>
	public virtual void remove(){
		forwardPointer();
	}
	public virtual void restart(){
		startPercentageOfSegment = START_MOVEMENT;
		stepCount = 0;
	}

	public static void main(string[] agrv){
		PlaneSegmentStepper it = new PlaneSegmentStepper(new java.awt.Point(0,0),new java.awt.Point(100,100),DEFAULF_STEP_SIZE);
		while(it.hasNext()){
			java.lang.System.@out.println(it.next());
		}
	}
}
}
