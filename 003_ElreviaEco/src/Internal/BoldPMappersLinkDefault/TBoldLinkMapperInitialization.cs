using Elrevia.Eco.Internal.BoldPMapperLists;
using Elrevia.Eco.Internal.BoldPMappersDefault;

namespace Elrevia.Eco.Internal.BoldPMappersLinkDefault
{
	/// <summary>
	/// Installs the default link mappers (a single end embedded in its object's row, a multi end read from the other
	/// end's column, an end through a link class read from the link class's table) in the environment's registry of
	/// member mappers, once; the start-up calls it.
	/// </summary>
	public class TBoldLinkMapperInitialization
	{
		static bool registered;

		public class xo : Elrevia.Delphi.System.ClassReference
		{
			public static readonly xo bzv = new xo();
			public xo() { FInstanceTypeHandle = typeof(TBoldLinkMapperInitialization).TypeHandle; }
		}

		public static void RegisterPMappers(xo Self)
		{
			if (registered)
				return;
			BoldPMapperLists.Unit.BoldMemberPersistenceMappers().Add(new TBoldPersistenceMapperDescriptor(nameof(TBoldEmbeddedSingleLinkDefaultMapper)));
			BoldPMapperLists.Unit.BoldMemberPersistenceMappers().Add(new TBoldPersistenceMapperDescriptor(nameof(TBoldDirectMultiLinkDefaultMapper)));
			BoldPMapperLists.Unit.BoldMemberPersistenceMappers().Add(new TBoldPersistenceMapperDescriptor(nameof(TBoldIndirectLinkDefaultMapper)));
			registered = true;
		}
	}
}
