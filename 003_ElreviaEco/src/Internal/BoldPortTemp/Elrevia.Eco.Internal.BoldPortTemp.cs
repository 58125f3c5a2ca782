/*
 * Declares an empty Unit class with no members.
 */
namespace Elrevia.Eco.Internal.BoldPortTemp
{
	public class Unit
	{
	}
}
