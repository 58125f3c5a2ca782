/*
 * Base for database adapters. Subclasses supply the database interface and release it, while the
 * base owns one SqlDatabaseConfig created at construction and passes incoming configurations into
 * it. The DatabaseInterface property asks the subclass on every read. The remaining members
 * forward class introspection, Free and message dispatch to TObjectHelper.
 */
namespace Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter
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
	using global::Elrevia.Eco.Internal.BoldDBInterfaces;
	using BoldPMDefs = global::Elrevia.Eco.Internal.BoldPMDefs;
	using BoldDBInterfaces = global::Elrevia.Eco.Internal.BoldDBInterfaces;
	
	public abstract partial class AbstractDatabaseAdapter
	{
		/// <summary>
		/// Created in the constructor and never reassigned in the code here, so the
		/// SQLDatabaseConfig getter keeps returning that same instance.
		/// </summary>
		internal SqlDatabaseConfig sqlDatabaseConfig;
		/// <summary>
		/// Subclasses implement releasing the database object that GetDataBaseInterface hands out.
		/// </summary>
		protected internal abstract void ReleaseBoldDatabase();
		
		/// <summary>
		/// Called on every read of DatabaseInterface, so any caching of the interface is left to
		/// the subclass.
		/// </summary>
		protected internal abstract IBoldDataBase GetDataBaseInterface();
		
		/// <summary>
		/// Empty here; calling it has no effect in this class.
		/// </summary>
		protected internal void Changed()
		{
			
		}
		public AbstractDatabaseAdapter()
		{
			sqlDatabaseConfig = new SqlDatabaseConfig();
		}
	
		[BrowsableAttribute(false)]
		public IBoldDataBase DatabaseInterface
		{
			get {return GetDataBaseInterface();}
		}
		
		[BrowsableAttribute(true)]
		public SqlDatabaseConfig SQLDatabaseConfig
		{
			get {return sqlDatabaseConfig;}
			// A null value is ignored and the current settings stay. Otherwise the value is handed
			// to AssignConfig on the existing instance rather than replacing the reference, so the
			// field keeps pointing at the object made in the constructor.
			set {
				if (value != null)
					sqlDatabaseConfig.AssignConfig(value);
			}
		}
		
		/// <summary>
		/// Free and the introspection and dispatch members below call TObjectHelper with this
		/// instance or the given MetaClass and return its result unchanged.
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
