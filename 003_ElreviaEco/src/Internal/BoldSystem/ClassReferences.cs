/*
 * Each nested class reference here sets FInstanceTypeHandle in its constructor to the type handle
 * of the class it is nested in. Most derive straight from __na21253d601aa31a4612b438b, while some
 * form chains (qd to ri; qg to qn to ra to rn; TBoldUnOrderedIndexableList.dt to qh). A derived
 * constructor's body runs after its base's, so its own handle replaces whatever the base stored.
 * Only qn creates an instance of itself, in bsu; ro.btv and rs.btz are static slots that stay null
 * until assigned.
 */
using Elrevia.Eco.ObjectRepresentation;

// The class references (metaclasses) that the object space's helper methods name but whose classes leave out (or
// whose static instance they set without declaring it), and the locals record of
// TBoldAbstractSystemPersistenceHandler.StartUpdateForAll.
namespace Elrevia.Eco.Internal.BoldSystem
{
	public partial class TBoldTimeStampHolder
	{
		public class py : __na21253d601aa31a4612b438b
		{
			public py() { FInstanceTypeHandle = typeof(TBoldTimeStampHolder).TypeHandle; }
		}
	}

	public partial class TBoldSystemExtension
	{
		public class qd : __na21253d601aa31a4612b438b
		{
			public qd() { FInstanceTypeHandle = typeof(TBoldSystemExtension).TypeHandle; }
		}
	}

	public abstract partial class TBoldAbstractController
	{
		public class qg : __na21253d601aa31a4612b438b
		{
			public qg() { FInstanceTypeHandle = typeof(TBoldAbstractController).TypeHandle; }
		}
	}

	public abstract partial class TBoldAbstractUndoHandler
	{
		/// <summary>
		/// Derives from TBoldSystemExtension.qd rather than from the common base; qd's constructor
		/// runs first, so the handle ends as TBoldAbstractUndoHandler's.
		/// </summary>
		public class ri : TBoldSystemExtension.qd
		{
			public ri() { FInstanceTypeHandle = typeof(TBoldAbstractUndoHandler).TypeHandle; }
		}
	}

	public partial class TBoldSystemUtils
	{
		public class TClassRef : __na21253d601aa31a4612b438b
		{
			public TClassRef() { FInstanceTypeHandle = typeof(TBoldSystemUtils).TypeHandle; }
		}
	}

	public partial class TBoldExtentHandler
	{
		public class rf : __na21253d601aa31a4612b438b
		{
			public rf() { FInstanceTypeHandle = typeof(TBoldExtentHandler).TypeHandle; }
		}
	}

	public partial class TBoldSystemLocatorList
	{
		/// <summary>
		/// Its base comes from the indexable-list unit instead of the common base, but it sets its
		/// own handle the same way.
		/// </summary>
		public class qh : Elrevia.Eco.Internal.BoldIndexableList.TBoldUnOrderedIndexableList.dt
		{
			public qh() { FInstanceTypeHandle = typeof(TBoldSystemLocatorList).TypeHandle; }
		}
	}

	public abstract partial class TBoldAbstractObjectListController
	{
		public class qn : TBoldAbstractController.qg
		{
			/// <summary>
			/// Created once, when qn's static fields are initialized; qg's constructor runs and
			/// then qn's, so bsu holds the TBoldAbstractObjectListController handle.
			/// </summary>
			public static qn bsu = new qn();
			public qn() { FInstanceTypeHandle = typeof(TBoldAbstractObjectListController).TypeHandle; }
			/// <summary>A controller of the class for the list; each controller's class reference makes its own.</summary>
			public virtual object __n44d8890f883820620ec58307(TBoldList OwningList) { return null; }
		}
	}

	public partial class TBoldAttribute
	{
		public partial class ro
		{
			public static ro btv;
		}
	}

	public abstract partial class TBoldAbstractSystemPersistenceHandler
	{
		private struct az
		{
			public IObjectList ObjectList;
		}
	}
}

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	public partial class TBoldEnumLitteral
	{
		public class ps : __na21253d601aa31a4612b438b
		{
			public ps() { FInstanceTypeHandle = typeof(TBoldEnumLitteral).TypeHandle; }
		}
	}

	public partial class TBoldEnumerationLiteralList
	{
		public class pr : __na21253d601aa31a4612b438b
		{
			public pr() { FInstanceTypeHandle = typeof(TBoldEnumerationLiteralList).TypeHandle; }
		}
	}
}

namespace Elrevia.Eco.Internal.BoldObjectListControllers
{
	public partial class TBoldObjectListController
	{
		/// <summary>
		/// Third link in the chain qg, qn, ra, so a ra can be passed wherever a qn is expected,
		/// including calls to its virtual factory method.
		/// </summary>
		public class ra : Elrevia.Eco.Internal.BoldSystem.TBoldAbstractObjectListController.qn
		{
			public ra() { FInstanceTypeHandle = typeof(TBoldObjectListController).TypeHandle; }
		}
	}

	public partial class TBoldClassListController
	{
		public class rn : TBoldObjectListController.ra
		{
			public rn() { FInstanceTypeHandle = typeof(TBoldClassListController).TypeHandle; }
		}
	}
}

namespace Elrevia.Eco.Internal.BoldLinks
{
	public partial class TBoldLinkObjectListController
	{
		public partial class rs
		{
			public static rs btz;
		}
	}
}

namespace Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents
{
	public partial class TBoldEcoSpaceExternalEvent
	{
		public class aen : __na21253d601aa31a4612b438b
		{
			public aen() { FInstanceTypeHandle = typeof(TBoldEcoSpaceExternalEvent).TypeHandle; }
		}
	}
}
