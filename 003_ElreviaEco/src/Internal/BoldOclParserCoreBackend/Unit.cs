/*
 * Starts seven units through their static constructors, in the order listed, and then calls coh,
 * whose body is empty.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclParserCoreBackend {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOclParserCoreBackend.pas
	/// </summary>
	public class Unit {
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclClasses.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			coh();
		}
		/// <summary>
		/// Empty. It is called only after the seven dependencies have been started.
		/// </summary>
		public static void coh() {
		}
	}
}
