/*
 * Supports OCL evaluation with element comparison and ordering. CompareElements unwraps two
 * elements to plain objects and compares them through the first object's IComparable.
 * SortIteration pairs each source element with the argument value at the same position, sorts
 * those pairs with one of two wrapper comparers, and appends the source elements in the resulting
 * order to the iteration's result collection. The static constructor starts the units it depends
 * on and then calls cod, whose body is empty.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclEvaluator {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOclEvaluator.pas
	/// </summary>
	public class Unit {
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclClasses.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclTricks.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit).TypeHandle);
			cod();
		}
		/// <summary>
		/// The result has the sign of IComparable.CompareTo: negative, zero or positive. Only the
		/// first value is checked for IComparable, so how the second value's type is handled is
		/// left to CompareTo.
		/// </summary>
		internal static int CompareElements(Elrevia.Eco.ObjectRepresentation.IElement first, Elrevia.Eco.ObjectRepresentation.IElement second) {
			int result = default(int);
			object left = default(object);
			object right = default(object);
			System.IComparable LLeft = default(System.IComparable);
			left = first.AsObject;
			right = second.AsObject;
			LLeft = left as System.IComparable;
			if (LLeft == null)
				throw new Elrevia.Eco.Internal.BoldOclError.EBoldOCLError(Elrevia.Eco.Internal.BoldOclConst.Unit.sIComparableNotImplemented);
			result = LLeft.CompareTo(right);
			return result;
		}
		/// <summary>
		/// argumentNode.Element must be a collection with at least source.Count items, in the same
		/// order as source, because item i of the argument is paired with source[i].
		/// iteration.Element must be a collection to receive the sorted output.
		/// </summary>
		internal static void SortIteration(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclIteration iteration, Elrevia.Eco.ObjectRepresentation.IElementCollection source, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclNode argumentNode, Elrevia.Eco.Internal.BoldOclClasses.TBoldOCLIteratorSpecifier specifier) {
			int i = default(int);
			Elrevia.Eco.Internal.BoldOclEvaluator.TBoldOCLSortClass LCur = default(Elrevia.Eco.Internal.BoldOclEvaluator.TBoldOCLSortClass);
			System.Collections.ArrayList LSorter = default(System.Collections.ArrayList);
			int sortStart = 0;
			int sortEnd = default(int);
			Elrevia.Eco.ObjectRepresentation.IElementCollection LNewList = default(Elrevia.Eco.ObjectRepresentation.IElementCollection);
			int copyStart = 0;
			int copyEnd = default(int);
			// If the argument element is not a collection, the as-cast gives null, and the first
			// LArg0[i] access fails whenever source is not empty.
			Elrevia.Eco.ObjectRepresentation.IElementCollection LArg0 = argumentNode.Element as Elrevia.Eco.ObjectRepresentation.IElementCollection;
			LSorter = new System.Collections.ArrayList();
			sortStart = 0;
			sortEnd = source.Count - 1;
			i = sortStart;
			// When source is empty, sortEnd is -1 and the loop is skipped. When source.Count is 3,
			// i takes the values 0, 1 and 2.
			if (sortEnd >= i) {
				do {
					LCur = new Elrevia.Eco.Internal.BoldOclEvaluator.TBoldOCLSortClass();
					LCur.SortArg = LArg0[i];
					LCur.SortObj = source[i];
					LSorter.Add(LCur);
					i++;
				} while (i != sortEnd + 1);
			}
			// Only OclOrderBy and OclOrderDescending sort the pairs; any other specifier leaves
			// them in source order. ArrayList.Sort is not stable, so items with equal keys may
			// change their relative order.
			switch (specifier) {
				case Elrevia.Eco.Internal.BoldOclClasses.TBoldOCLIteratorSpecifier.OclOrderBy:
					LSorter.Sort(new TBoldInternalSortWrapper());
					break;
				case Elrevia.Eco.Internal.BoldOclClasses.TBoldOCLIteratorSpecifier.OclOrderDescending:
					LSorter.Sort(new TBoldInternalReverseSortWrapper());
					break;
			}
			// Results are appended with Add, so anything already in the target collection stays
			// ahead of them.
			LNewList = iteration.Element as Elrevia.Eco.ObjectRepresentation.IElementCollection;
			copyStart = 0;
			copyEnd = source.Count - 1;
			i = copyStart;
			if (copyEnd >= i) {
				do {
					// Only SortObj is copied out. The key in SortArg is used just for sorting, and
					// each wrapper is freed once its object has been copied.
					LNewList.Add(((Elrevia.Eco.Internal.BoldOclEvaluator.TBoldOCLSortClass)LSorter[i]).SortObj);
					((Elrevia.Eco.Internal.BoldOclEvaluator.TBoldOCLSortClass)LSorter[i]).Free();
					i++;
				} while (i != copyEnd + 1);
			}
			Elrevia.Delphi.System.TObjectHelper.Free(LSorter);
		}
		public static void cod() {
		}
	}
}
