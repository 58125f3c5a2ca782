/*
 * Two ways a comment can be written, numbered from one.
 */
namespace CaliberRMAddin.Util
{
	public enum CommentType
	{
		LineCommenting = 1,
		BlockCommenting = 2
	}
}
