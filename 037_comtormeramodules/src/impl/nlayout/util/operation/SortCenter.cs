/*
 * Holds two static ordering helpers: one inserts line segments into a new list ordered by their
 * minimum and drops repeats, the other orders objects by parallel integer keys through a TreeMap
 * of buckets. Neither changes its input list, and both return null on null input.
 */
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Collections;

namespace com.tormera.modules.impl.nlayout.util.operation
{
//public  class for sorting operations
public abstract class SortCenter {
	//the configurations flags
	public const bool INCREASING_DIRECTION = true;
	public const bool DECREASING_DIRECTION = false;

	/// <summary>
	/// Insertion sort by getMin: a segment goes before the first kept one with a larger minimum, so
	/// equal minimums keep input order. A segment whose minimum and maximum both match a kept one
	/// is skipped, signalled by setting the counter to -1.
	/// </summary>
	public static java.util.ArrayList sortSegments(java.util.ArrayList lineSegments){
		if (lineSegments == null) return null;
		java.util.ArrayList retval = new java.util.ArrayList();
		com.tormera.modules.nlayout.geometry.LineSegment lineSegment = null;
		com.tormera.modules.nlayout.geometry.LineSegment otherLineSegment = null;
		float minValue = -1.0F;
		float minOtherValue = -1.0F;
		int otherElementCounter;
		java.util.Iterator it = lineSegments.iterator();
		while (it.hasNext()){
			lineSegment = (com.tormera.modules.nlayout.geometry.LineSegment) it.next();
			minValue = lineSegment.getMin();
			for(otherElementCounter = 0; otherElementCounter < retval.size(); otherElementCounter++){
				otherLineSegment = (com.tormera.modules.nlayout.geometry.LineSegment) retval.get(otherElementCounter);
				minOtherValue = otherLineSegment.getMin();
				if ((minOtherValue == minValue) && (otherLineSegment.getMax() == lineSegment.getMax())) {
					otherElementCounter = -1;
					break;
				}
				if (minOtherValue > minValue) break;
			}
			if (otherElementCounter == -1) continue;
			if (otherElementCounter == retval.size()) {
				retval.add(lineSegment);
			}else{
				retval.add(otherElementCounter,lineSegment);
			}
		}
		return retval;
	}

	//sort the objects with the keys in given direction
	public static java.util.ArrayList sort(java.util.ArrayList objectsToSort, int[] keys, bool direction){
		// A key count that differs from the list size also gives null; fewer than two items return
		// the same list object, not a copy.
		if ((objectsToSort == null) || (keys == null) || (objectsToSort.size() != keys.Length)) return null;
		//there is nothing to sort
		if (objectsToSort.size() < 2) return objectsToSort;

		//prepare the local data
		int elementNumber = keys.Length;
		java.util.TreeMap localMap = new java.util.TreeMap();
		int localCounter;
		java.lang.Integer localKey;
		java.util.ArrayList localList;
		//put the objects with the same keys in common place
		for(localCounter = 0;localCounter < elementNumber;localCounter++){
			localKey = new java.lang.Integer(keys[localCounter]);
			localList = (java.util.ArrayList) localMap.get(localKey);
			if (localList == null){
				localList = new java.util.ArrayList();
				localMap.put(localKey,localList);
			}
			localList.add(objectsToSort.get(localCounter));
		}

		//sort the keys 
		java.util.ArrayList retval = new java.util.ArrayList(elementNumber);
		java.util.Iterator it = localMap.keySet().iterator();
		while(it.hasNext()){
			java.util.ArrayList next = (java.util.ArrayList) localMap.get(it.next());
			if (direction == INCREASING_DIRECTION){
				com.tormera.modules.nlayout.geometry.ListUtil.addAll(retval,next);
			}else{
				com.tormera.modules.nlayout.geometry.ListUtil.addAll(retval,0,next);
			}
		}
		return retval;
	}
}
}
