/*
 * Reaches behind the public element interfaces to the internal list objects they wrap. Each method
 * casts its argument to IInternalElementAccess, gets the internal element, casts that to a
 * concrete list type and acts on it. GetByIndexAndSubscribe hands the lookup and subscription to
 * TBoldObjectList, and SetAllowDuplicates changes the list's duplicate mode in place. The static
 * constructor starts the units it depends on and then calls cnu, whose body is empty.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using System.Windows.Forms;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldOclTricks {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOclTricks.pas
	/// </summary>
	public class Unit {
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclClasses.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
			cnu();
		}
		/// <summary>
		/// If Role does not implement IInternalElementAccess, the as-cast gives null and the call
		/// throws NullReferenceException. An internal element that is not a TBoldObjectList throws
		/// InvalidCastException.
		/// </summary>
		public static Elrevia.Eco.ObjectRepresentation.IObject GetByIndexAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement Role, Elrevia.Eco.ObjectRepresentation.IElement[] MemberList, Elrevia.Eco.Subscription.SubscriberPair SubscriberBlock) {
			return ((Elrevia.Eco.Internal.BoldSystem.TBoldObjectList)(Role as Elrevia.Eco.Internal.BoldElements.IInternalElementAccess).GetInternalElement()).GetByIndexAndSubscribe(MemberList, SubscriberBlock);
		}
		/// <summary>
		/// Changes the underlying TBoldList itself, so every holder of that collection sees
		/// duplicates allowed afterwards. It has the same cast requirements as
		/// GetByIndexAndSubscribe, with TBoldList in place of TBoldObjectList.
		/// </summary>
		public static void SetAllowDuplicates(Elrevia.Eco.ObjectRepresentation.IElementCollection Collection) {
			((Elrevia.Eco.Internal.BoldSystem.TBoldList)(Collection as Elrevia.Eco.Internal.BoldElements.IInternalElementAccess).GetInternalElement()).DuplicateMode = Elrevia.Eco.Internal.BoldSystem.TBoldListDupMode.bldmAllow;
		}
		public static void cnu() {
		}
	}
}
