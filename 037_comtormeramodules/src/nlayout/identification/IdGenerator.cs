/*
 * Hands out ids from a white and a gray sequence, with their start values and membership tests,
 * lets the current gray id be set, and supplies a bad id.
 */
namespace com.tormera.modules.nlayout.identification
{
	/// <summary> 
	/// @pattern  FABRIC
	/// </summary>
	public interface IdGenerator
	{
		// (graySeq < graySeq.incremented())
		GraphElementId getWhiteId();
		GraphElementId getGrayId();
		void setGrayId(GraphElementId newGrayId);
		GraphElementId getStartWhiteId();
		GraphElementId getStartGrayId();
		bool isIdWhite(GraphElementId id);
		bool isIdGray(GraphElementId id);
		GraphElementId getBadId();
	}
}
