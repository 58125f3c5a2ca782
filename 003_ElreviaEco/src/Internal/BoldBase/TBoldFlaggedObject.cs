/*
 * Packs single-bit flags and multi-bit fields into the one word flags, read and written through
 * masks, and forwards freeing, class lookup and dispatch to TObjectHelper with either the instance
 * or the Self class reference.
 */
using System;
using System.Reflection;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
using TClassRef = Elrevia.Delphi.System.ClassReference;

namespace Elrevia.Eco.Internal.BoldBase
{
	public partial class TBoldFlaggedObject
	{
		internal uint flags;
		
		/// <summary>
		/// Clearing ANDs with the complement, so bits outside Flag keep their values.
		/// </summary>
		protected internal void SetElementFlag(int Flag, bool Value)
		{
			if (Value)
				this.flags |= (uint)Flag;
			else
				this.flags = this.flags & ~(uint)Flag;
		}
		
		/// <summary>
		/// Clears the Mask bits, then ORs in value shifted left; value is not masked, so it must
		/// fit the field. Mask 0x30, shift 4 and value 2 turn flags 0x35 into 0x25.
		/// </summary>
		protected internal void SetInternalState(uint Mask, uint shift, uint value)
		{
			this.flags = this.flags & ~Mask | value << (int)shift;
		}
		
		/// <summary>
		/// Inverse of SetInternalState: flags 0x25 with Mask 0x30 and shift 4 gives 2.
		/// </summary>
		protected internal uint GetInternalState(uint Mask, uint shift)
		{
			return (this.flags & Mask) >> (int)shift;
		}
		
		/// <summary>
		/// True if any bit of Flag is set, not only if all of them are.
		/// </summary>
		protected internal bool GetElementFlag(int Flag)
		{
			return (Flag & (int)this.flags) != 0;
		}
		
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(TClass))]
		public TClassRef ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		public static string ClassName(TBoldFlaggedObject.ci Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		public static bool ClassNameIs(TBoldFlaggedObject.ci Self, string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return: TAliasType(typeof(TClass))]
		public static TClassRef ClassParent(TBoldFlaggedObject.ci Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		public static Type ClassInfo(TBoldFlaggedObject.ci Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		public static bool InheritsFrom(TBoldFlaggedObject.ci Self, TClassRef AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		public static MemberInfo MethodAddress(TBoldFlaggedObject.ci Self, string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		public static string MethodName(TBoldFlaggedObject.ci Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress(string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
