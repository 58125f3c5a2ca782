/*
 * Exposes one column of an ADO.NET IDataRecord as a field. Each adapter stores a column index and
 * the record, and every read goes back to the record, so values follow whatever row the underlying
 * reader is on. The integer getters convert decimal columns explicitly and otherwise call the
 * record's typed getter. The remaining members forward class introspection, Free and dispatch to
 * TObjectHelper.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Configuration;
	using System.ComponentModel.Design.Serialization;
	using System.Runtime.InteropServices;
	using global::Elrevia.Eco.Internal.BoldCoreConsts;
	using global::Elrevia.Eco.Internal.BoldBase;
	using global::Elrevia.Eco.Internal.BoldPersistenceHandle;
	using global::Elrevia.Eco.Persistence.Configuration;
	using global::Elrevia.Vcl.Classes;
	using global::Elrevia.Vcl.Forms;
	using global::Elrevia.Vcl.Controls;
	using global::Elrevia.Vcl.Graphics;
	using global::Elrevia.Delphi.System;
	using BoldDBInterfaces = global::Elrevia.Eco.Internal.BoldDBInterfaces;
	using BoldDBConst = global::Elrevia.Eco.Internal.BoldDBConst.Unit;

	public partial class DataRecordAdapter : BoldDBInterfaces.IBoldField
	{
		/// <summary>
		/// Zero-based column ordinal, not checked here, so an out-of-range index fails inside the
		/// record's own getters.
		/// </summary>
		internal int fieldIndex;
		/// <summary>
		/// Held as a reference to the live record, so each read sees the row the record is
		/// positioned on at that moment.
		/// </summary>
		internal IDataRecord dataRecord;
		
		public DataRecordAdapter(int FieldIndex, IDataRecord DataRecord)
		{
			fieldIndex = FieldIndex;
			dataRecord = DataRecord;
		}
	
		public string get_FieldName()
		{
			return DataRecord.GetName(FieldIndex);
		}
		
		/// <summary>
		/// Reads the null flag fresh from the current row on every call.
		/// </summary>
		public bool get_IsNull()
		{
			return DataRecord.IsDBNull(FieldIndex);
		}
		
		public object get_Value()
		{
			return DataRecord.GetValue(FieldIndex);
		}
		
		[BrowsableAttribute(false)]
		public IDataRecord DataRecord
		{
			get {return dataRecord;}
		}
		
		[BrowsableAttribute(false)]
		public int FieldIndex
		{
			get {return fieldIndex;}
		}
		
		/// <summary>
		/// Decimal columns go through decimal.ToInt16, which drops the fraction, so 12.7 gives 12,
		/// and which throws OverflowException outside the Int16 range. Other column types go to
		/// GetInt16 directly.
		/// </summary>
		public short get_AsInt16()
		{
			if (object.Equals(DataRecord.GetFieldType(FieldIndex), typeof(decimal)))
				    return decimal.ToInt16(DataRecord.GetDecimal(FieldIndex));
			return DataRecord.GetInt16(FieldIndex);
		}
		
		/// <summary>
		/// Same decimal handling with Int32 bounds: -3.9 becomes -3.
		/// </summary>
		public int get_AsInt32()
		{
			if (object.Equals(DataRecord.GetFieldType(FieldIndex), typeof(decimal)))
				    return decimal.ToInt32(DataRecord.GetDecimal(FieldIndex));
			return DataRecord.GetInt32(FieldIndex);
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
