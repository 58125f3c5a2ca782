namespace com.tormera.modules.nlayout.@event
{
	
	/// <summary>Request used by the layout manager for predicting body edge location </summary>
	public interface BodyPredictionRequest
	{
		/// <summary>
		/// A moved element number of -1 means no element. getElementEssence uses POINT (true) and
		/// SEGMENT (false) to say which kind of element moved.
		/// </summary>
		const int INVALID_ELEMENT_NO = - 1;
		const bool POINT = true;
		const bool SEGMENT = false;
		java.awt.Point getActionPoint();
		int getMovedElementNo();
		bool getElementEssence();
		com.tormera.modules.nlayout.identification.GraphElementId getEdgeId();
	}
}
