/*
 * Holds one entry of a chain. Each entry wraps one item, fixed at construction and readable
 * through Item, plus a public Next link that callers set to join entries together. The remaining
 * members forward class introspection, Free and message dispatch to TObjectHelper.
 */
namespace Elrevia.Eco.Internal.BoldIndex
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Runtime.InteropServices;
	using global::Elrevia.Eco.Internal.BoldCoreConsts;
	using global::Elrevia.Eco.Internal.BoldBase;
	using global::Elrevia.Eco.Internal.BoldDefs;
	using global::Elrevia.Vcl.Classes;
	using global::Elrevia.Delphi.System;
	
	public partial class TBoldHashIndexItemEntry
	{
		/// <summary>
		/// Assigned only in the constructor. Item has no setter, so outside this assembly an
		/// entry's item cannot be changed after creation.
		/// </summary>
		internal object item;
		/// <summary>
		/// Starts as null and nothing in this class sets it, so linking entries is left to the code
		/// that holds them.
		/// </summary>
		public TBoldHashIndexItemEntry Next;
		public TBoldHashIndexItemEntry(object Item)
		{
			this.item = Item;
		}
	
		[BrowsableAttribute(false)]
		public object Item
		{
			get {return item;}
		}
		
		/// <summary>
		/// Forwards to TObjectHelper, as do the introspection and dispatch members below.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasTypeAttribute(typeof(TClass))]
		public TypeObject ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		public static string ClassName(MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		public static bool ClassNameIs(MetaClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TypeObject ClassParent(MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		public static Type ClassInfo(MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		public static bool InheritsFrom(MetaClass Self, TypeObject AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		public static System.Reflection.MemberInfo MethodAddress(MetaClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		public static string MethodName(MetaClass Self, System.Reflection.MemberInfo ACode)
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
}
