/*
 * Declares an empty Unit class that imports the BoldMeta namespace.
 */
using Elrevia.Eco.Internal.BoldMeta;

namespace Elrevia.Eco.MoldModelProvider
{
	public class Unit
	{
	}
}
