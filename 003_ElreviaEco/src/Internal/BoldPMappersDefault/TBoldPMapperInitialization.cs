using Elrevia.Eco.Internal.BoldPMapperLists;

namespace Elrevia.Eco.Internal.BoldPMappersDefault
{
	/// <summary>
	/// Installs the default mappers in the environment's registries, once (the start-up calls it): the mapper of a
	/// whole model and of a class, found there by name by the model validator when a model or class names them.
	/// </summary>
	public class TBoldPMapperInitialization
	{
		static bool registered;

		public class yf : Elrevia.Delphi.System.ClassReference
		{
			public static readonly yf cam = new yf();
			public yf() { FInstanceTypeHandle = typeof(TBoldPMapperInitialization).TypeHandle; }
		}

		public static void RegisterPMappers(yf Self)
		{
			if (registered)
				return;
			BoldPMapperLists.Unit.BoldSystemPersistenceMappers().Add(new TBoldPersistenceMapperDescriptor(nameof(TBoldSystemDefaultMapper)));
			BoldPMapperLists.Unit.BoldObjectPersistenceMappers().Add(new TBoldPersistenceMapperDescriptor(nameof(TBoldObjectDefaultMapper)));
			registered = true;
		}
	}
}
