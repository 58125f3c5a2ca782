/*
 * Three states a requirement can be in, numbered from one.
 */
namespace CaliberRMAddin.Util
{
	public enum RequirementState
	{
		Current = 1,
		OutOfDate = 2,
		Missing = 3
	}
}
