using Elrevia.Delphi.System;

namespace Elrevia.Eco.Initialize
{
	public partial class EcoInitialization
	{
		/// <summary>The start-up's class reference, through which its class methods are called.</summary>
		public class aem : ClassReference
		{
			public static readonly aem cgs = new aem();
			public aem() { FInstanceTypeHandle = typeof(EcoInitialization).TypeHandle; }
		}
	}
}
