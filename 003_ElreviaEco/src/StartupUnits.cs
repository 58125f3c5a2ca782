// Unit classes that the start-up order names (typeof(X.Unit)) and that hold nothing else yet.
namespace Elrevia.Eco.Internal.BoldDefaultStreamNames
{
	public class Unit
	{
	}
}

namespace Elrevia.Eco.Internal.BoldUMLTypes
{
	public class Unit
	{
	}
}
