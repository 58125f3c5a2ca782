using Elrevia.Eco.Internal.BoldSystemRT;

namespace Elrevia.Eco.AbstractEcoSpace
{
	internal partial class TypeSystemHolder
	{
		/// <summary>The runtime type system, built from the model when it is first asked for.</summary>
		internal TBoldSystemTypeInfo bek;
	}
}
