using System;

namespace com.tormera.modules.nlayout.geometry
{
	/// <summary> An interface used to accomplish  "Strategy" template  for class <code> LineSegment </code>. </summary>
	/// <see cref="com.tormera.modules.nlayout.geometry.LineSegment"> </see>
	public interface LineSegmentFilter
	{
		/// <summary>
		/// A single yes-or-no test applied to a line segment.
		/// </summary>
		System.Boolean checkCondition(LineSegment segment);
	}
}
