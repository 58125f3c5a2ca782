using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// An object of the object space: its class, its locator, its members. Written from its callers.
	/// </summary>
	public partial class TBoldObject : TBoldDomainElement
	{
		static TBoldObject()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
