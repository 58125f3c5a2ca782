/*
 * Opens the fields editor for a dataset and builds component names for fields. CreateFieldsEditor
 * reuses the editor of the TDSDesigner already attached to the dataset, or builds a new one owned
 * by the application, and ShowFieldsEditor shows whichever it gets. CreateUniqueName asks
 * BuildFieldName for candidate names, which MakeIdentifierValid cleans, until IsComponentNameFree
 * finds no clash among the components owned by the dataset's owner. The class constructor first
 * runs the class constructors of the units this code depends on, then registers the drag target
 * for dragged fields.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Windows;
using SystemUnit = Elrevia.Delphi.System.Unit;
using WindowsUnit = Elrevia.Vcl.Windows.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using MessagesUnit = Elrevia.Vcl.Messages.Unit;
using ClassesUnit = Elrevia.Vcl.Classes.Unit;
using GraphicsUnit = Elrevia.Vcl.Graphics.Unit;
using ControlsUnit = Elrevia.Vcl.Controls.Unit;
using FormsUnit = Elrevia.Vcl.Forms.Unit;
using StdCtrlsUnit = Elrevia.Vcl.StdCtrls.Unit;
using ExtCtrlsUnit = Elrevia.Vcl.ExtCtrls.Unit;
using DbUnit = Elrevia.Vcl.Db.Unit;
using DBCtrlsUnit = Elrevia.Vcl.DBCtrls.Unit;
using DesignIntfUnit = Elrevia.Vcl.Design.DesignIntf.Unit;
using DesignEditorsUnit = Elrevia.Vcl.Design.DesignEditors.Unit;
using DsnDBCstUnit = Elrevia.Vcl.Design.DsnDBCst.Unit;
using DesignWindowsUnit = Elrevia.Vcl.Design.DesignWindows.Unit;
using MenusUnit = Elrevia.Vcl.Menus.Unit;
using DrpCtrlsUnit = Elrevia.Vcl.Design.DrpCtrls.Unit;
using TypesUnit = Elrevia.Vcl.Types.Unit;
using DialogsUnit = Elrevia.Vcl.Dialogs.Unit;
using TypInfoUnit = Elrevia.Vcl.TypInfo.Unit;
using MathUnit = Elrevia.Vcl.Math.Unit;
using LibHelpUnit = Elrevia.Vcl.Design.LibHelp.Unit;
using DSAddUnit = Elrevia.Vcl.Design.DSAdd.Unit;
using DSDefineUnit = Elrevia.Vcl.Design.DSDefine.Unit;
using DesignConstUnit = Elrevia.Vcl.Design.DesignConst.Unit;

namespace Elrevia.Vcl.Design.DSDesign
{
	/// <summary>
	/// This unit provides the fields component editor that is invoked when the user
	/// double-clicks on a dataset (or selects Fields Editor from the dataset local
	/// menu).  It also declares classes to manage the fields editor state and a
	/// convenience function for showing the fields component editor.
	/// </summary>
	public class Unit
	{
		public static int DesignerCount;
		/// <summary>
		/// The dependent units' class constructors run in this order before this unit's own setup,
		/// so their static state exists before RegisterDragTargets calls into DesignIntf.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(SystemUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(WindowsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtilsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(MessagesUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ClassesUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(GraphicsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ControlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(FormsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(StdCtrlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ExtCtrlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DbUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBCtrlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DesignIntfUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DesignEditorsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DsnDBCstUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DesignWindowsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(MenusUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DrpCtrlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(TypesUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DialogsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(TypInfoUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(MathUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(LibHelpUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DSAddUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DSDefineUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DesignConstUnit).TypeHandle);
			RegisterDragTargets();
		}
		
		/// <summary>
		/// Whether the editor was shared is thrown away here, and Show is skipped when the editor
		/// fetched from an existing designer is null.
		/// </summary>
		public static void ShowFieldsEditor(IDesigner Designer, TDataSet ADataset, [TAliasType(typeof(TDSDesignerClass))] TDSDesigner.DSDesignerRegistration DesignerClass)
		{
			TFieldsEditor Editor;
			bool Shared = default;
			Editor = CreateFieldsEditor(Designer, ADataset, DesignerClass, ref Shared);
			Editor?.Show();
		}
		

		/// <summary>
		/// Shared is true when the result is the editor of a designer already attached to the
		/// dataset, and false when it was built here. An existing editor is returned unchanged, so
		/// DesignerClass and Designer apply only to a new one.
		/// </summary>
		public static TFieldsEditor CreateFieldsEditor(IDesigner Designer, TDataSet ADataset, [TAliasType(typeof(TDSDesignerClass))] TDSDesigner.DSDesignerRegistration DesignerClass, ref bool Shared)
		{
			TFieldsEditor Result;
			Shared = true;
			if(ADataset.Designer != null)
				Result = ((TDSDesigner)ADataset.Designer).editor;
			else
			{
				Result = new TFieldsEditor(Forms.Unit.Application);
				Result.DSDesignerClass = DesignerClass;
				Result.Designer = Designer;
				Result.Dataset = ADataset;
				Shared = false;
			}
			return Result;
		}
		/// <summary>
		/// Removes in place every character that is not an ASCII letter, digit or underscore. The
		/// 1-based index advances only when a character is kept, because Delete shifts the rest of
		/// the string left. Example: "Unit Price$" becomes "UnitPrice". A null name counts as
		/// length zero.
		/// </summary>
		internal static void MakeIdentifierValid([In] ref FieldNameState State)
		{
			int i;
			i = 1;
			while(i <= (State.FieldName?.Length ?? 0))
			{
				char it = State.FieldName[i - 1];
				// Kept ranges are '0'..'9' (':' follows '9'), 'A'..'Z' ('[' follows 'Z'), '_' and
				// 'a'..'z' ('{' follows 'z'). Anything else is dropped, including non-ASCII
				// letters.
				if(it >= '0' && (it < ':' || (it >= 'A' && (it < '[' || it == '_' || it >= 'a' && it < '{'))))
					i++;
				else
					SystemUnit.Delete(ref State.FieldName, i, 1);
			}
		}
		/// <summary>
		/// The name is the dataset name, then the cleaned field name, then Index unless Index is
		/// below 2. Example: dataset "Orders" with field "Unit Price" gives "OrdersUnitPrice" for
		/// Index 1 and "OrdersUnitPrice3" for Index 3.
		/// </summary>
		internal static string BuildFieldName(TDataSet Dataset, string FieldName, [TAliasType(typeof(TFieldClass))] TField.FieldClass FieldClass, int Index)
		{
			FieldNameState Temp;
			string Fmt;
			Temp.FieldName = FieldName;
			MakeIdentifierValid(ref Temp);
			// An empty name, or one that starts with a digit, gets a prefix: the field class name,
			// or "Field" when there is no class. Example: field "1" with no class becomes
			// "Field1".
			if(string.IsNullOrEmpty(Temp.FieldName) || Temp.FieldName[0] >= '0' && Temp.FieldName[0] < ':')
			{
				if(FieldClass != null)
					Temp.FieldName = TField.ClassName(FieldClass) + Temp.FieldName;
				else
					Temp.FieldName = "Field" + Temp.FieldName;
				// A leading 'T' is stripped, and the combined name goes through
				// MakeIdentifierValid again.
				if(Temp.FieldName[0] == 'T')
					SystemUnit.Delete(ref Temp.FieldName, 1, 1);
				MakeIdentifierValid(ref Temp);
			}
			Fmt = @"%s%s%d";
			if(Index < 2)
				Fmt = @"%s%s";
			return SysUtilsUnit.Format(Fmt, new object[]{Dataset.Name, Temp.FieldName, Index});
		}
		/// <summary>
		/// Compares the name case-insensitively with every component owned by the dataset's owner.
		/// State.Component is skipped, so a component does not clash with its own current name.
		/// </summary>
		internal static bool IsComponentNameFree([In] ref DatasetDesignState State, [In] string Name)
		{
			int i;
			Component Root;
			bool Result = true;
			Root = TComponentHelper.get_Owner(State.Dataset);
			for(i = 0; i <= TComponentHelper.get_ComponentCount(Root) - 1; ++i)
			{
				if(!object.Equals(State.Component, TComponentHelper.get_Components(Root, i)) && SysUtilsUnit.CompareText(Name, TComponentHelper.get_Name(TComponentHelper.get_Components(Root, i))) == 0)
				{
					Result = false;
					break;
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Tries indexes 1, 2, 3 and so on until the name is free. Component is the one being named
		/// and is left out of the clash check. Example: if "OrdersUnitPrice" is taken, index 2
		/// gives "OrdersUnitPrice2".
		/// </summary>
		public static string CreateUniqueName(TDataSet Dataset, [In] string FieldName, [TAliasType(typeof(TFieldClass))] TField.FieldClass FieldClass, Component Component)
		{
			DatasetDesignState Data;
			int I;
			string Result;
			Data.Component = Component;
			Data.Dataset = Dataset;
			I = 1;
			do
			{
				Result = BuildFieldName(Data.Dataset, FieldName, FieldClass, I);
				if(IsComponentNameFree(ref Data, Result))
					break;
				++I;
			}
			while(I != int.MinValue);
			return Result;
		}
		public static void RegisterDragTargets()
		{
			// Registers the class name of the TDragFields drag object with DesignIntf against
			// TFieldsTarget.
			DesignIntfUnit.RegisterDragTarget(TDragObject.ClassName(TDragFields.DragFieldsRegistration.ClassValue), TFieldsTarget.FieldsTargetRegistration.ClassValue);
		}
	}
}
