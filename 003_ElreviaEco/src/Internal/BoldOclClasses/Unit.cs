/*
 * Declares bit-flag constants and static slots for the OCL node classes, starts the units they
 * depend on, and provides BoldClearOclSymbolParameters to reset a symbol parameter record. The
 * static constructor ends by calling cnx, whose body is empty.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclClasses {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOclClasses.pas
	/// </summary>
	public class Unit {
		/// <summary>
		/// Each flag is a distinct power of two from 2 to 32, so flags combine with OR and are
		/// tested with AND. For example, befIsConstant | befOwnsValue is 36. No constant here uses
		/// the value 1.
		/// </summary>
		public const byte befNeedsListCoercion = 2;
		public const byte befIsConstant = 4;
		public const byte befResubscribe = 8;
		public const byte befHastemporaryDummyValue = 16;
		public const byte befOwnsValue = 32;
		/// <summary>
		/// symbolIndex starts at -1, and the factory manager and the six type slots start null;
		/// none of them are assigned in this class.
		/// </summary>
		internal static int symbolIndex = -1;
		internal static TBoldOclSymbolFactoryManager symbolFactoryManager = null;
		internal static TOclType oclType1 = null;
		internal static TOclType oclType2 = null;
		internal static TOclType oclType3 = null;
		internal static TOclType oclType4 = null;
		internal static TOclType oclType5 = null;
		internal static TOclType oclType6 = null;
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclTricks.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCoreConsts.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit).TypeHandle);
			cnx();
		}
		/// <summary>
		/// Resets a parameter record by clearing its node slots, its Result and its
		/// SubscriberBlock. Because p is passed by ref, the caller's own variable is the one that
		/// is changed.
		/// </summary>
		public static void BoldClearOclSymbolParameters(ref Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters p) {
			{
				int nodeIndex = 0;
				// The loop writes indexes 0 to 10, which is 11 slots, so Nodes must hold at least
				// 11 entries or the indexing throws. Since it is a do-while, slot 0 is always
				// written.
				do {
					p.Nodes[nodeIndex] = null;
					nodeIndex++;
				} while (nodeIndex != 11);
			}
			p.Result = null;
			p.SubscriberBlock = null;
		}
		public static void cnx() {
		}
	}
}
