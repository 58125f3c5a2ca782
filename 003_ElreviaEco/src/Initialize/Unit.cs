/*
 * Makes sure a fixed set of runtime units have their static state set up as soon as this class is
 * first used. The static constructor runs each listed unit's static constructor in the order given
 * and then calls coo, whose body is empty. RunClassConstructor runs a type's static constructor at
 * most once, so a unit already started by an earlier entry, or by something else, is not run a
 * second time.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Eco.Internal;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Data.Common;

namespace Elrevia.Eco.Initialize {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Initialize.pas
	/// </summary>
	public class Unit {
		/// <summary>
		/// Starts false; nothing in this class assigns it.
		/// </summary>
		internal static bool initialized = false;
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappersDefault.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappersLinkDefault.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultXMLStreaming.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultId.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldGlobalId.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldStringId.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUpdatePrecondition.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCondition.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSQLCondition.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldEnvironmentWinForms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclSymbolImplementations.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOcl.Unit).TypeHandle);
			// Called only after every unit above has been started.
			coo();
		}
		public static void coo() {
		}
	}
}
