/*
 * Refreshes a dataset's index definitions for use at design time. The class constructor runs the
 * class constructors of the units this code depends on, then InitializeUnit, which does nothing.
 * GetIndexDefs reads the IndexDefs property by name through RTTI.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DSDesign;
using Elrevia.Vcl.Design.DsnDBCst;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using SystemUnit = Elrevia.Delphi.System.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using ClassesUnit = Elrevia.Vcl.Classes.Unit;
using DesignIntfUnit = Elrevia.Vcl.Design.DesignIntf.Unit;
using DesignEditorsUnit = Elrevia.Vcl.Design.DesignEditors.Unit;
using DSDesignUnit = Elrevia.Vcl.Design.DSDesign.Unit;
using DsnDBCstUnit = Elrevia.Vcl.Design.DsnDBCst.Unit;
using DbUnit = Elrevia.Vcl.Db.Unit;
using TypInfoUnit = Elrevia.Vcl.TypInfo.Unit;

namespace Elrevia.Vcl.Design.FldProp
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(SystemUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtilsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ClassesUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DesignIntfUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DesignEditorsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DSDesignUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DsnDBCstUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DbUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(TypInfoUnit).TypeHandle);
			InitializeUnit();
		}
		/// <summary>
		/// Source must be a TDataSet, or the cast throws InvalidCastException. When IndexDefs is
		/// not null, Updated is cleared before Update runs, so the list is refreshed while marked
		/// as not current. A null value is returned without a refresh.
		/// </summary>
		internal static TIndexDefs GetIndexDefs(MarshalByRefObject Source)
		{
			TIndexDefs Result;
			TDataSet Dataset;
			Dataset = (TDataSet)Source;
			Result = (TIndexDefs)TypInfoUnit.GetObjectProp(Dataset, "IndexDefs", null);
			if(Result != null)
			{
				Result.Updated = false;
				Result.Update();
			}
			return Result;
		}
		public static void InitializeUnit()
		{
		}
	}
}
