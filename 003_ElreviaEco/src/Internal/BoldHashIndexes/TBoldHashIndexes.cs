/*
 * Provides hash indexes keyed by strings (case-insensitive or case-sensitive), arbitrary objects,
 * classes, GUIDs and unsigned integers, all built on TBoldHashIndex. Each variant supplies three
 * hooks that must agree. HashItem extracts an item's key and hashes it, Hash hashes a search key,
 * and Match tests a search key against a stored item. A key and its item therefore reach the same
 * bucket, and Match settles collisions there. The Find wrappers box the key into the boxed type
 * that Hash and Match later unbox; the object index passes its key as is.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldUtils;

namespace Elrevia.Eco.Internal.BoldHashIndexes
{
	public partial class TBoldStringKey
	{
		/// <summary>
		/// Null or empty input is hashed as "". In the case-independent mode the string is
		/// upper-cased with the current culture first, so "abc" and "AbC" both hash "ABC" and get
		/// equal values. The signed hash code is made non-negative with Math.Abs before the cast to
		/// uint.
		/// </summary>
		public static uint HashString(dv Self, string KeyString, TBoldStringCompareMode CompareMode)
		{
			if (KeyString == null || KeyString.Length == 0)
				KeyString = "";

			string a = null;
			switch (CompareMode)
			{
				case TBoldStringCompareMode.bscCaseDependent:
					a = KeyString;
					break;
				case TBoldStringCompareMode.bscLocaleCaseIndependent:
					a = KeyString.ToUpper();
					break;
			}

			return (uint)Math.Abs(a.GetHashCode());
		}


		/// <summary>
		/// Free and the class-information members forward to TObjectHelper; the static ones take
		/// the dv Self value instead of this.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public __na21253d601aa31a4612b438b ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(dv Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(dv Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static __na21253d601aa31a4612b438b ClassParent(dv Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static System.Type ClassInfo(dv Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(dv Self, __na21253d601aa31a4612b438b AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(dv Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(dv Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}


		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}


	/// <summary>
	/// HashItem and Hash both hash case-independently. A search for "name" therefore reaches the
	/// bucket of an item whose key string is "NAME", and Match accepts it there.
	/// </summary>
	public abstract class TBoldStringHashIndex : TBoldHashIndex
		// An Index based on strings. Case insensitive.
		// Abstract method ItemAsKeyString must be defined in final descendant.

	{
		protected internal abstract string ItemAsKeyString(object Item);

		protected internal override uint HashItem(object Item) =>
			TBoldStringKey.HashString(TBoldStringKey.dv.bgh, ItemAsKeyString(Item),
				TBoldStringCompareMode.bscLocaleCaseIndependent);

		protected internal override bool Match(object Key, object Item)
		{
			string itemKey = ItemAsKeyString(Item);
			string keyString = TBoxedString.UnBox(TBoxedString.ck.bex, Key);
			// Lengths are compared first, with null counting as length 0, so "abc" against "abcd"
			// is rejected without converting either string. Otherwise both are converted to
			// AnsiString and match only when AnsiCompareText returns 0.
			if ((itemKey?.Length ?? 0) != (keyString?.Length ?? 0))
				return false;
			else
			{
				AnsiString itemAnsi;
				itemAnsi.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(itemKey);
				AnsiString keyAnsi;
				keyAnsi.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(keyString);
				return BoldUtils.Unit.AnsiCompareText(itemAnsi, keyAnsi) == 0;
			}
		}

		protected internal override uint Hash(object Key) =>
			TBoldStringKey.HashString(TBoldStringKey.dv.bgh, TBoxedString.UnBox(TBoxedString.ck.bex, Key),
				TBoldStringCompareMode.bscLocaleCaseIndependent);

		/// <summary>
		/// The string is boxed with the same TBoxedString kind that Hash and Match unbox with; a
		/// key boxed any other way would not unbox as a string there.
		/// </summary>
		public object FindByString([In] string KeyString) =>
			Find(TBoxedString.Box(TBoxedString.ck.bex, KeyString));

		public void FindAllByString([In] string KeyString, ArrayList List)
		{
			FindAll(TBoxedString.Box(TBoxedString.ck.bex, KeyString), List);
		}
	}

	/// <summary>
	/// Both hashes use the case-dependent mode, so "abc" and "ABC" normally land in different
	/// buckets. Match counts a hit only when its comparison of item key and search key returns 0.
	/// </summary>
	public abstract class TBoldCaseSensitiveStringHashIndex : TBoldHashIndex
		// An Index based on strings.
		// Case Sensitive.
		// Abstract method ItemAsKeyString must be defined in final descendant.
	{
		protected internal abstract string ItemAsKeyString(object Item);

		protected internal override uint HashItem(object Item) =>
			TBoldStringKey.HashString(TBoldStringKey.dv.bgh, ItemAsKeyString(Item),
				TBoldStringCompareMode.bscCaseDependent);

		protected internal override bool Match(object Key, object Item) =>
			Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(ItemAsKeyString(Item),
				TBoxedString.UnBox(TBoxedString.ck.bex, Key)) == 0;

		protected internal override uint Hash(object Key) =>
			TBoldStringKey.HashString(TBoldStringKey.dv.bgh, TBoxedString.UnBox(TBoxedString.ck.bex, Key),
				TBoldStringCompareMode.bscCaseDependent);

		public object FindByString([In] string KeyString) =>
			Find(TBoxedString.Box(TBoxedString.ck.bex, KeyString));
	}

	public abstract partial class TBoldObjectHashIndex : TBoldHashIndex
		// An Index based with arbitrary objects.
		// Abstract method ItemAsKeyObject must be defined in final descendant to return Key for supplied item.
		// Per default, match and hash methods use Equals and GetHashCode to compare and hash
		// key-objects. Descendants can override these functions for better performance.
		// to find item use method findByObject
	{
		protected internal abstract object ItemAsKeyObject(object Item);

		protected internal override uint HashItem(object Item) =>
			HashObject(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as dy, ItemAsKeyObject(Item));

		protected internal override bool Match(object Key, object Item) => Equals(Key, ItemAsKeyObject(Item));

		/// <summary>
		/// A null key hashes to 0, the same value HashObject gives an item whose key object is
		/// null. Match then uses static Equals, which treats two nulls as equal, so such an item
		/// can be found with a null key.
		/// </summary>
		protected internal override uint Hash(object Key)
		{
			if (Key != null)
				return (uint)Math.Abs(Key.GetHashCode());
			return (uint)0;
		}

		protected internal static uint HashObject(dy Self, object KeyObject)
		{
			if (KeyObject != null)
				return (uint)Math.Abs(KeyObject.GetHashCode());

			return (uint)0;
		}

		/// <summary>
		/// The key object goes to Find unboxed, unlike the string, class, GUID and cardinal
		/// variants.
		/// </summary>
		protected internal object FindByObject(object KeyObject) => Find(KeyObject);

		protected internal void FindAllByObject([In] object KeyObject, ArrayList List)
		{
			FindAll(KeyObject, List);
		}
	}

	public abstract partial class TBoldClassHashIndex : TBoldHashIndex
		// uses the class as key
	{
		protected internal override uint HashItem(object Item) =>
			HashClass(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as dz, ItemAsKeyClass(Item));

		/// <summary>
		/// The key arrives boxed as TBoxedClass and is unboxed with the same kind used by
		/// FindByClass before it is compared or hashed.
		/// </summary>
		protected internal override bool Match(object Key, object Item) =>
			Equals(
				TBoxedClass.UnBox(TBoxedClass.cr.bfe, Key), ItemAsKeyClass(Item));

		protected internal override uint Hash(object Key) => HashClass(
			Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as dz,
			TBoxedClass.UnBox(TBoxedClass.cr.bfe, Key));

		protected internal static uint HashClass(dz Self,
			[TAliasType(typeof(TClass))] __na21253d601aa31a4612b438b KeyClass) =>
			(uint)Math.Abs(KeyClass.GetHashCode());

		protected internal object FindByClass([TAliasType(typeof(TClass))] __na21253d601aa31a4612b438b KeyClass) =>
			Find(TBoxedClass.Box(TBoxedClass.cr.bfe, KeyClass));
	}


	public abstract class TBoldGUIDHashIndex : TBoldHashIndex
		// uses a GUID as key
	{
		protected internal abstract System.Guid ItemASKeyGUID(object O);

		/// <summary>
		/// Compares the two GUID values, not references; HashGUID below hashes the same value, so
		/// equal GUIDs share a bucket.
		/// </summary>
		internal bool GuidsEqual([In] System.Guid First, [In] System.Guid Second) => First.Equals(Second);

		protected internal override uint HashItem(object Item) =>
			HashGUID(ItemASKeyGUID(Item));

		protected internal override bool Match(object Key, object Item) =>
			GuidsEqual(TBoxedGUID.UnBox(TBoxedGUID.cq.bfd, Key), ItemASKeyGUID(Item));

		protected internal override uint Hash(object Key) =>
			HashGUID(TBoxedGUID.UnBox(TBoxedGUID.cq.bfd, Key));

		protected internal uint HashGUID([In] System.Guid KeyGUID) =>
			(uint)Math.Abs(KeyGUID.GetHashCode());

		protected internal object FindByGUID([In] System.Guid KeyGUID) =>
			Find(TBoxedGUID.Box(TBoxedGUID.cq.bfd, KeyGUID));
	}

	public abstract class TBoldCardinalHashIndex : TBoldHashIndex
	{
		protected internal abstract uint ItemAsKeyCardinal(object Item);

		/// <summary>
		/// The key is its own hash. An item with key 42 hashes to 42; FindByCardinal(42) boxes 42,
		/// Hash unboxes it to 42, and Match compares the two numbers.
		/// </summary>
		protected internal override uint HashItem(object Item) =>
			ItemAsKeyCardinal(Item);

		protected internal override bool Match(object Key, object Item) =>
			TBoxedCardinal.UnBox(TBoxedCardinal.cl.bey, Key) == ItemAsKeyCardinal(Item);

		protected internal override uint Hash(object Key) =>
			TBoxedCardinal.UnBox(TBoxedCardinal.cl.bey, Key);

		protected internal object FindByCardinal([In] uint KeyCardinal) =>
			Find(TBoxedCardinal.Box(TBoxedCardinal.cl.bey, KeyCardinal));
	}
}
