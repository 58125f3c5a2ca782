/*
 * Provides helpers for OCL symbol implementations: comparing two node values after making their
 * types agree, and turning a LIKE-style pattern into an anchored regular expression. The static
 * constructor starts its dependencies, registers a symbol factory and then calls cnz, whose body
 * is empty.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOclSymbolImplementations.pas
	/// </summary>
	public class Unit {
		/// <summary>
		/// Starts false; nothing in this class sets it.
		/// </summary>
		internal static bool isInitialized = false;
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclClasses.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclTricks.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			// Registration happens after all dependencies above have been started.
			TBoldOclSymbolFactory.RegisterFactory(TBoldOclSymbolFactory.zy.ccf);
			cnz();
		}
		/// <summary>
		/// Reads only Nodes[0] and Nodes[1]. If both have the same type, their raw values are
		/// compared. If the left type conforms to the right type, the left value is converted to
		/// the right type, and the reverse case works the same way. Otherwise EBoldOCLError reports
		/// both type names.
		/// </summary>
		internal static int CompareNodeValues([System.Runtime.InteropServices.In] Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters parameters) {
			int result = default(int);
			object left = default(object);
			object right = default(object);
			System.IComparable LLeft = default(System.IComparable);
			Elrevia.Eco.UmlRt.IClassifier LContentsType = default(Elrevia.Eco.UmlRt.IClassifier);
			Elrevia.Eco.UmlRt.IClassifier RContentsType = default(Elrevia.Eco.UmlRt.IClassifier);
			LContentsType = parameters.Nodes[0].Element.UmlType;
			RContentsType = parameters.Nodes[1].Element.UmlType;
			// This is reference comparison of the two classifier objects. Two distinct objects
			// describing the same type fall through to the conformance checks.
			if (LContentsType == RContentsType) {
				left = parameters.Nodes[0].Element.AsObject;
				right = parameters.Nodes[1].Element.AsObject;
			}
			else if (LContentsType.EcoClassifier.ConformsTo(RContentsType)) {
				left = parameters.Nodes[0].Element.ConvertToObject(RContentsType);
				right = parameters.Nodes[1].Element.AsObject;
			}
			else if (RContentsType.EcoClassifier.ConformsTo(LContentsType)) {
				left = parameters.Nodes[0].Element.AsObject;
				right = parameters.Nodes[1].Element.ConvertToObject(LContentsType);
			}
			else
				throw new Elrevia.Eco.Internal.BoldOclError.EBoldOCLError(Elrevia.Eco.Internal.BoldOclConst.Unit.sTypesDoNotConform, new object[]{((Elrevia.Eco.UmlRt.IModelElement)LContentsType).Name, ((Elrevia.Eco.UmlRt.IModelElement)RContentsType).Name}, 0);
			// Only the left value must be IComparable, so the right value's type is handled by the
			// left value's CompareTo.
			LLeft = left as System.IComparable;
			if (LLeft == null)
				throw new Elrevia.Eco.Internal.BoldOclError.EBoldOCLError(Elrevia.Eco.Internal.BoldOclConst.Unit.sIComparableNotImplemented);
			result = LLeft.CompareTo(right);
			return result;
		}
		/// <summary>
		/// Escapes the pattern first, so regex characters in it match literally. Because
		/// Regex.Escape leaves % and _ unchanged, they can then be replaced. Example: "a%b_c"
		/// becomes "^a.*b.c$". The anchors make the whole input have to match, and without the
		/// Singleline option '.' does not match a newline.
		/// </summary>
		internal static string LikePatternToRegex(string pattern) {
			string result = default(string);
			result = Elrevia.Eco.Internal.BoldUtils.Unit.StringReplace(Regex.Escape(pattern), "%", ".*", Elrevia.Eco.Internal.BoldUtils.TReplaceFlags.rfReplaceAll);
			result = Elrevia.Eco.Internal.BoldUtils.Unit.StringReplace(result, "_", ".", Elrevia.Eco.Internal.BoldUtils.TReplaceFlags.rfReplaceAll);
			result = "^" + result + "$";
			return result;
		}
		public static void cnz() {
		}
	}
}
