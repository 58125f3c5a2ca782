/*
 * Declares jf, a ClassReference for CoreResources, with one shared instance in blo.
 */
using Elrevia.Delphi.System;

namespace Elrevia.Eco.CoreResMgr
{
	internal abstract partial class CoreResources
	{
		public class jf : ClassReference
		{
			public static readonly jf blo = new jf();
			public jf() { FInstanceTypeHandle = typeof(CoreResources).TypeHandle; }
		}
	}
}
