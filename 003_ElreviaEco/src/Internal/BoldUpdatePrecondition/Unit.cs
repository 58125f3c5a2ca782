/*
 * Registers XML streamers for update preconditions as soon as the class is first touched. The
 * static constructor clears Active and then calls Initialization, which passes hm.bjy to
 * TBoldUpdatePreconditionXMLStreamersInitialization.RegisterStreamers.
 */
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefaultStreamNames;
using Elrevia.Eco.Internal.BoldDefaultXMLStreaming;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldStreams;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Eco.Internal.BoldUpdatePrecondition
{
	public class Unit
	{
		internal static bool Active;
		/// <summary>
		/// Initialization is public, so besides the one call the static constructor makes, any
		/// direct call runs RegisterStreamers again.
		/// </summary>
		public static void Initialization() => TBoldUpdatePreconditionXMLStreamersInitialization.RegisterStreamers(TBoldUpdatePreconditionXMLStreamersInitialization.hm.bjy);
		static Unit()
		{
			Unit.Active = false;
			Initialization();
		}
	}
}
