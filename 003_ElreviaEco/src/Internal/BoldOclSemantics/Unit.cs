/*
 * Holds a table of names for type-deduction methods and starts the units it depends on, finishing
 * with a call to cog, whose body is empty.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclSemantics {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOclSemantics.pas
	/// </summary>
	public class Unit {
		/// <summary>
		/// Fourteen names, read by position, so inserting or reordering an entry shifts the index
		/// of every later entry. readonly stops the field from being reassigned but not its
		/// elements from being replaced. This initializer runs before the static constructor body,
		/// so it reads BoldOclConst values before the explicit start of that unit below.
		/// </summary>
		internal static readonly string[] deduceMethodNames = {Elrevia.Eco.Internal.BoldOclConst.Unit.sNoDeduceMethod, Elrevia.Eco.Internal.BoldOclConst.Unit.sSameTypeAsLoopVar, Elrevia.Eco.Internal.BoldOclConst.Unit.sSameTypeAsArg1, Elrevia.Eco.Internal.BoldOclConst.Unit.sSameTypeAsListElemOfArg1, Elrevia.Eco.Internal.BoldOclConst.Unit.sSameTypeAsArg2, Elrevia.Eco.Internal.BoldOclConst.Unit.sSameTypeAsArg3, Elrevia.Eco.Internal.BoldOclConst.Unit.sLeastCommonSuperTypeArg1Arg2, Elrevia.Eco.Internal.BoldOclConst.Unit.sLeastCommonSuperTypeArg2Arg3, Elrevia.Eco.Internal.BoldOclConst.Unit.sSameTypeAsListElemOfArg2, Elrevia.Eco.Internal.BoldOclConst.Unit.sTypeIsObjectList, Elrevia.Eco.Internal.BoldOclConst.Unit.sTypeIsMetaType, Elrevia.Eco.Internal.BoldOclConst.Unit.sTypeIsArg2, Elrevia.Eco.Internal.BoldOclConst.Unit.sArg1AsaList, Elrevia.Eco.Internal.BoldOclConst.Unit.sListWithTypeOfArg2};
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclClasses.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOcl.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit).TypeHandle);
			cog();
		}
		public static void cog() {
		}
	}
}
