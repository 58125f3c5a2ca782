using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.geometry;

namespace com.tormera.modules.impl.nlayout.util.operation
{
//A RectangleStepper is an iterator for going through the box border. 
// The initial position is one of the box corners, and each step moves a given number of pixels along the border. 
//The box border is set counterclock- or clock-wise direction, and the first step could be also traversing 
//of a corner.
[com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Iterator;")]
public  class RectangleStepper : java.util.Iterator
{
	// traversed rectangle
	private java.awt.Rectangle traversedRectangle;

	// clock wise or counterclock wise direction of traversing 
	private bool turnCounter;

	//the start corner from which begin the traversing
	private sbyte startPoint;
	//the stop corner in which stop the traversing
	private sbyte stopPoint;
	//the step size, in pixels
	private int stepSize;

	//the current position, in pixels
	private int curPosition;
	//the step posistion
	private java.awt.Point curPoint;
	//the end corner in traversing path
	private java.awt.Point stopCorner;
	//the current side of box
	private sbyte curSide;
	//flag if the current position increases when stepping
	bool upperTraversingFlag;
	//flag if already all points are iterated. 
	private bool stopedTraversing;

	public const int DEFAULT_STEP_SIZE = 10;

	//value returned when no corner follows the current side
	private const sbyte NO_CORNER = 77;

	//create a box stepper from given box. The box corners is listed in conventional way:
	/*
	 * 
	 *   2 --------------3
	 *   |               |
	 *   |               |
	 *   |			   |
	 *   |               |
	 *   0---------------1
	 * 
	 * */
	//Tne traversing is counterclock-wise from 2-th corner back to 2-th corner
	//the initial position is 2-th corner
	public RectangleStepper(java.awt.Rectangle traversedRectangle){
		// Fields get defaults first; the caller's values then replace them below.
		this.traversedRectangle = null;
		turnCounter = true;

		startPoint = BoxInfo.UPPER_LEFT_CORNER;
		stopPoint = BoxInfo.UPPER_LEFT_CORNER;
		stepSize = DEFAULT_STEP_SIZE;


		this.stopedTraversing = false;
		this.traversedRectangle = traversedRectangle;
		if (this.traversedRectangle != null){
			setToCurSideAndCorner(startPoint);
			stopCorner = BoxInfo.getCorner(traversedRectangle,stopPoint);
			// Takes a 1-pixel step off the start corner, so the first point returned sits just
			// past it and the start corner itself is never yielded.
			moveToNextPosition(1);
		}
	}
	//create a box stepper from given box starting from specified corner
	//and traversing up to and stoped on specified corner
	public RectangleStepper(java.awt.Rectangle traversedRectangle,int stepSize,sbyte startCorner,sbyte stopCorner,bool traversalOrder){
		this.traversedRectangle = null;
		turnCounter = true;

		startPoint = BoxInfo.UPPER_LEFT_CORNER;
		stopPoint = BoxInfo.UPPER_LEFT_CORNER;
		this.stepSize = DEFAULT_STEP_SIZE;
		this.stopedTraversing = false;

		this.traversedRectangle = traversedRectangle;
		this.stepSize = stepSize;
		this.startPoint = startCorner;
		this.stopPoint = stopCorner;
		this.turnCounter = traversalOrder;

		if (this.traversedRectangle != null){
			setToCurSideAndCorner(startPoint);
			this.stopCorner = BoxInfo.getCorner(traversedRectangle,stopPoint);
			moveToNextPosition(1);
		}
	}


	//next method is useful for determining of the next positon point
	public virtual object next() {
		object retval;
		// Copies the point before stepping, so the returned point is not changed by the next step.
		java.awt.Point nextPoint = new java.awt.Point(curPoint);
		//find the next point representing the next stepping
		moveToNextPosition(stepSize);
		retval = nextPoint;
		return (retval);
	}
	//determine if the end of iteration (stepping) around box border is arrived or not
	public virtual bool hasNext() {
		if (traversedRectangle == null) return false;
		return ! stopedTraversing;
	}

	//this method is another stepping implementation
	public virtual void remove() {
		moveToNextPosition(stepSize);
	}
	//the internal stepping to next position
	private void moveToNextPosition(int step){
		// Once the stop corner is reached, position and point no longer change.
		if (stopedTraversing) return;
		if (upperTraversingFlag) curPosition += step;
		else curPosition -= step;
		// Overshooting a side is not carried onto the next side; the position restarts at the next
		// corner, so that step is shortened.
		if (isTimeToChangeSide()) {
			// If getNextCorner returns NO_CORNER, no case in setToCurSideAndCorner matches and the
			// side stays unchanged.
			setToCurSideAndCorner(getNextCorner());
		}
		curPoint = BoxInfo.getPointOnSide(traversedRectangle,curSide,curPosition);
		// Ends only when a point lands exactly on the stop corner.
		stopedTraversing = ! (curPoint.x != stopCorner.x || curPoint.y != stopCorner.y);
	}

	//check if it is time to go to the next side when traversing around
	//traversed rectangle
	private bool isTimeToChangeSide(){
		// On a vertical side the position is a y coordinate, on a horizontal side an x coordinate.
		if (BoxInfo.sideIsVertical(curSide)){
			return (curPosition <= traversedRectangle.y) || 
				(curPosition >= traversedRectangle.y + traversedRectangle.height);
		}else{
			return (curPosition <= traversedRectangle.x) ||
				(curPosition >= traversedRectangle.x + traversedRectangle.width);
		}
	}

	//returns the corner at which the current side is left
	private sbyte getNextCorner(){
		switch(curSide){
			case BoxInfo.UPPER_SIDE:
				// The corner is chosen from the side and from whether the position is rising or
				// falling.
				if (upperTraversingFlag && (curPosition >= traversedRectangle.x + traversedRectangle.width)) return BoxInfo.UPPER_RIGHT_CORNER;
				if (!upperTraversingFlag && (curPosition <= traversedRectangle.x)) return BoxInfo.UPPER_LEFT_CORNER;
				break;
			case BoxInfo.RIGHT_SIDE:
				if (upperTraversingFlag && (curPosition >= traversedRectangle.y + traversedRectangle.height)) return BoxInfo.LOWER_RIGHT_CORNER;
				if (!upperTraversingFlag && (curPosition <= traversedRectangle.y)) return BoxInfo.UPPER_RIGHT_CORNER;
				break;
			case BoxInfo.DOWN_SIDE:
				if (upperTraversingFlag && (curPosition >= traversedRectangle.x + traversedRectangle.width)) return BoxInfo.LOWER_RIGHT_CORNER;
				if (!upperTraversingFlag && (curPosition <= traversedRectangle.x)) return BoxInfo.LOWER_LEFT_CORNER;
				break;
			case BoxInfo.LEFT_SIDE:
				if (upperTraversingFlag && (curPosition >= traversedRectangle.y + traversedRectangle.height)) return BoxInfo.LOWER_LEFT_CORNER;
				if (!upperTraversingFlag && (curPosition <= traversedRectangle.y)) return BoxInfo.UPPER_LEFT_CORNER;
				break;
		}
		return NO_CORNER;
	}
	//find the current side and initial position values
	//the corner it is important, because for different corners the initial
	//position different
	private void setToCurSideAndCorner(sbyte corner){
		// Each corner sets the side to leave along, the starting coordinate on it, and whether
		// that coordinate rises; turnCounter picks which of the two sides meeting at the corner.
		switch(corner){
			case BoxInfo.UPPER_LEFT_CORNER:
				curPosition = traversedRectangle.y;
				if (turnCounter){
					curSide = BoxInfo.UPPER_SIDE;
					curPosition = traversedRectangle.x;
					upperTraversingFlag = true;
				}else{
					curSide = BoxInfo.LEFT_SIDE;
					curPosition = traversedRectangle.y;
					upperTraversingFlag = true;
				}
				break;
			case BoxInfo.UPPER_RIGHT_CORNER:
				if (turnCounter){
					curSide = BoxInfo.RIGHT_SIDE;
					curPosition = traversedRectangle.y;
					upperTraversingFlag = true;
				}else{
					curSide = BoxInfo.UPPER_SIDE;
					curPosition = traversedRectangle.x + traversedRectangle.width;
					upperTraversingFlag = false;
				}
				break;
			case BoxInfo.LOWER_RIGHT_CORNER:
				if (turnCounter){
					curSide = BoxInfo.DOWN_SIDE;
					curPosition = traversedRectangle.x + traversedRectangle.width;
					upperTraversingFlag = false;
				}else{
					curSide = BoxInfo.RIGHT_SIDE;
					curPosition = traversedRectangle.y + traversedRectangle.height;
					upperTraversingFlag = false;
				}
				break;
			case BoxInfo.LOWER_LEFT_CORNER:
				if (turnCounter){
					curSide = BoxInfo.LEFT_SIDE;
					curPosition = traversedRectangle.y + traversedRectangle.height;
					upperTraversingFlag = false;
				}else{
					curSide = BoxInfo.DOWN_SIDE;
					curPosition = traversedRectangle.x;
					upperTraversingFlag = true;
				}
				break;
		}
	}
	//determine the current side
	public virtual sbyte getCurSide(){
		return curSide;
	}

	/// <summary>
	/// Moves forward past the obstacle along the current side. A second pass runs if a guide box of
	/// guideBounds placed at the new point still hits the obstacle, which can happen after a corner
	/// change.
	/// </summary>
	public virtual void avoidObstacle(java.awt.Dimension guideBounds, java.awt.Rectangle obstacle){
		if (obstacle == null) return;
		if (guideBounds == null) guideBounds = new java.awt.Dimension(0,0);
		avoidObstacle(obstacle);
		if (BoxInfo.boxesIntersect(new java.awt.Rectangle(BoxInfo.getPointOnSide(traversedRectangle,curSide,curPosition),guideBounds),obstacle)) avoidObstacle(obstacle);
	}

	private void avoidObstacle(java.awt.Rectangle obstacle){

		if (BoxInfo.sideIsVertical(curSide)){
			// Only moves forward: when rising, jump to the obstacle's far edge, and when falling,
			// to its near edge.
			if (upperTraversingFlag) curPosition = System.Math.Max(curPosition,obstacle.y + obstacle.height);
			else curPosition = System.Math.Min(curPosition,obstacle.y);
		}else{
			if (upperTraversingFlag) curPosition = System.Math.Max(curPosition,obstacle.x + obstacle.width);
			else curPosition = System.Math.Min(curPosition,obstacle.x);
		}
		// A zero step applies the side change and the stop test to the new position.
		moveToNextPosition(0);
	}


}
}
