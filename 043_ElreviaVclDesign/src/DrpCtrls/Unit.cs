/*
 * Turns a dataset field into a data-aware control placed by the form designer. ControlEntries
 * pairs field classes with control class names. CreateControlClass resolves a control class from
 * an explicit name, or else from the most specific entry. CreateFieldControl creates the control,
 * and optionally a label, through the designer and sizes it. It then finds or creates a
 * TDataSource with GetDataSource and sets DataSource, DataField and Caption through RTTI helpers
 * that skip missing or mistyped properties. The class constructor fills the registry, and the exit
 * procedure Finalization frees it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using SystemUnit = Elrevia.Delphi.System.Unit;
using ClassesUnit = Elrevia.Vcl.Classes.Unit;
using DbUnit = Elrevia.Vcl.Db.Unit;
using ControlsUnit = Elrevia.Vcl.Controls.Unit;
using FormsUnit = Elrevia.Vcl.Forms.Unit;
using DesignIntfUnit = Elrevia.Vcl.Design.DesignIntf.Unit;
using RTLConstsUnit = Elrevia.Vcl.RTLConsts.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using TypInfoUnit = Elrevia.Vcl.TypInfo.Unit;
using DBCtrlsUnit = Elrevia.Vcl.DBCtrls.Unit;
using DBGridsUnit = Elrevia.Vcl.DBGrids.Unit;
using StdCtrlsUnit = Elrevia.Vcl.StdCtrls.Unit;
using DsnDBCstUnit = Elrevia.Vcl.Design.DsnDBCst.Unit;
using DSDesignUnit = Elrevia.Vcl.Design.DSDesign.Unit;
using GraphicsUnit = Elrevia.Vcl.Graphics.Unit;

namespace Elrevia.Vcl.Design.DrpCtrls
{
	public class Unit
	{
		/// <summary>
		/// Holds TControlEntry objects (field class and control class name) in the order they were
		/// registered. FreeControlEntries frees each entry and then the list.
		/// </summary>
		internal static TList ControlEntries;
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(SystemUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ClassesUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DbUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ControlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(FormsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DesignIntfUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(RTLConstsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtilsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(TypInfoUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBCtrlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBGridsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(StdCtrlsUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DsnDBCstUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DSDesignUnit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(GraphicsUnit).TypeHandle);
			// Finalization is registered before InitializeRegistry builds the list, so the entries
			// it creates are freed at exit.
			SystemUnit.AddExitProc(Finalization);
			InitializeRegistry();
		}
		/// <summary>
		/// Assigns a DBControl class to a Field class.
		/// When a field is dropped from the Data-Module to the Form, the associated DBControl is instantiated.
		/// </summary>
		/// <param name="FieldClass">Field type</param>
		/// <param name="ControlClass">matching DBControl</param>
		public static void RegisterFieldControl([TAliasType(typeof(TFieldClass))] TField.FieldClass FieldClass, [In] string ControlClass)
		{
			// Entries are appended and duplicates are kept. An exact class match replaces the
			// choice each time in CreateControlClass, so the last entry registered for a field
			// class wins.
			ControlEntries.Add(new TControlEntry(FieldClass, @ControlClass));
		}
		/// <summary>
		/// Writes Value only if Instance has a property of this name whose RTTI kind is tkString or
		/// falls within tkLString..tkWString. Otherwise nothing happens, so callers can set
		/// DataField or Caption on any control class without checking first.
		/// </summary>
		internal static void SetStringPropIfEditable(object Instance, [In] string PropName, [In] string Value)
		{
			MemberInfo Info;
			TTypeKind Kind;
			Info = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(SystemUnit.GetClassOf(Instance)), PropName);
			if(Info != null)
			{
				Kind = TypInfoUnit.KindOf(TPropInfoHelper.PropType(Info));
				if(Kind == TTypeKind.tkString || Kind >= TTypeKind.tkLString && Kind <= TTypeKind.tkWString)
					TypInfoUnit.SetStrProp(Instance, Info, Value);
			}
		}
		/// <summary>
		/// Returns the value only when the property exists, is class-typed and its declared class
		/// inherits from ClassType. A null result therefore means the property is absent, of
		/// another type, or unassigned.
		/// </summary>
		internal static object GetObjectPropOfClass(object Instance, [In] string PropName, [TAliasType(typeof(TClass))] ClassRef ClassType)
		{
			MemberInfo Info;
			object Result = null;
			Info = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(SystemUnit.GetClassOf(Instance)), PropName);
			if(Info != null && TypInfoUnit.KindOf(TPropInfoHelper.PropType(Info)) == TTypeKind.tkClass && TObjectHelper.InheritsFrom(TypInfoUnit.GetTypeData(TPropInfoHelper.PropType(Info)).ClassType(), ClassType))
				Result = TypInfoUnit.GetObjectProp(Instance, Info, null);
			return Result;
		}
		
		/// <summary>
		/// Makes the same checks as GetObjectPropOfClass before assigning; a property of an
		/// unrelated class is left as it is.
		/// </summary>
		public static void SetClassProp(object Instance, [In] string PropName, [TAliasType(typeof(TClass))] ClassRef ClassType, object Value)
		{
			MemberInfo Info;
			Info = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(SystemUnit.GetClassOf(Instance)), PropName);
			if(Info != null && TypInfoUnit.KindOf(TPropInfoHelper.PropType(Info)) == TTypeKind.tkClass && TObjectHelper.InheritsFrom(TypInfoUnit.GetTypeData(TPropInfoHelper.PropType(Info)).ClassType(), ClassType))
				TypInfoUnit.SetObjectProp(Instance, Info, Value, true);
		}
		

		/// <summary>
		/// Returns the first TDataSource candidate of the designer whose DataSet is Dataset. If
		/// there is none, it creates a TDataSource through the designer with no parent, at (0,0)
		/// and 1x1 in size, and links it. The candidate list is freed even when creation throws.
		/// </summary>
		public static TDataSource GetDataSource([In] IDesigner Designer, TDataSet Dataset)
		{
			TDataSource Result;
			int i;
			TCandidateList Candidates;
			Candidates = new TCandidateList(Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDataSource).TypeHandle), Designer);
			try
			{
				Result = null;
				for(i = 0; i <= Candidates.Count - 1; ++i)
				{
					Result = Candidates.get_Items(i) as TDataSource;
					if(object.Equals(Result.DataSet, Dataset))
						break;
					// Reset after each miss, so the loop ends with null when nothing matched.
					Result = null;
				}
				if(Result == null)
				{
					Result = ((IDesigner60)Designer).CreateComponent(Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDataSource).TypeHandle), null, 0, 0, 1, 1) as TDataSource;
					Result.DataSet = Dataset;
				}
			}
			finally
			{
				Candidates.Free();
			}
			return Result;
		}
		
		/// <summary>
		/// A lookup field forces "TDBLookupComboBox". A name that GetClass knows is used directly
		/// and the registry is skipped. Otherwise the registry picks a name, "TDBEdit" by default,
		/// and TClassFinder looks it up among TControl descendants. The result must descend from
		/// TControl, or an exception is raised.
		/// </summary>
		public static ClassReference CreateControlClass(TDataSet Dataset, [In] string FieldName, string ControlClassName)
		{
			int i;
			TField.FieldClass FieldClass;
			ClassReference ToControlClass;
			TField Field;
			TField.FieldClass Best;
			TControlEntry Entry;
			Best = TField.FieldClass.Instance;
			Field = Dataset.FindField(FieldName);
			if(Field != null)
			{
				if(Field.FieldKind == TFieldKind.fkLookup)
					ControlClassName = "TDBLookupComboBox";
				FieldClass = Field.ClassType() as TField.FieldClass;
			}
			else
			{
				// With no live TField, the field definitions are refreshed and the class comes
				// from the definition with this name.
				Dataset.FieldDefs.Update();
				FieldClass = Dataset.FieldDefList.Find(FieldName).FieldClass;
			}
			ToControlClass = ClassesUnit.GetClass(ControlClassName) as ClassReference;
			if(ToControlClass == null)
			{
				ControlClassName = "TDBEdit";
				for(i = 0; i <= Unit.ControlEntries.Count - 1; ++i)
				{
					Entry = Unit.ControlEntries.get_Items(i) as TControlEntry;
					// An entry is taken on an exact match, or when the field class inherits from
					// it and the current best does not. A more general ancestor found later
					// therefore never replaces a more specific one.
					if(object.Equals(Entry.FieldClass, FieldClass) || TField.InheritsFrom(FieldClass, Entry.FieldClass) && !TField.InheritsFrom(Best, Entry.FieldClass))
					{
						Best = Entry.FieldClass;
						ControlClassName = Entry.ControlClassName;
					}
				}
				{
					TClassFinder Finder;
					Finder = new TClassFinder(Elrevia.Delphi.System.Unit.GetClassReference(typeof(TControl).TypeHandle), false);
					try
					{
						ToControlClass = Finder.GetClass(ControlClassName) as ClassReference;
					}
					finally
					{
						Finder.Free();
					}
				}
				// A name that cannot be resolved raises EClassNotFound, with the name in the
				// message.
				if(ToControlClass == null)
					throw ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.GetClassReference(typeof(EClassNotFound).TypeHandle), SystemUnit.LoadResString(typeof(RTLConstsUnit), "Elrevia.Vcl.RTLConsts:SClassNotFound"), new object[]{ControlClassName});
			}
			if(!TControl.InheritsFrom(ToControlClass, Elrevia.Delphi.System.Unit.GetClassReference(typeof(TControl).TypeHandle)))
				throw ExceptionHelper.CreateFmt(SystemUnit.GetClassReference(typeof(System.Exception).TypeHandle), SystemUnit.LoadResString(typeof(DsnDBCstUnit), "Elrevia.Vcl.Design.DsnDBCst:SInvalidBaseClass"), new object[]{ControlClassName});
			return ToControlClass;
		}
        
		/// <summary>
		/// Recurses to the topmost parent first, then on the way back sets DataSource on each
		/// control in the chain whose TDataSource-typed DataSource is still null. Controls already
		/// bound, or without that property, are left alone.
		/// </summary>
		internal static void BindDataSourceRecursive(TControl Control, TDataSource DataSource)
		{
			if(Control.Parent != null)
				BindDataSourceRecursive(Control.Parent, DataSource);
			if(GetObjectPropOfClass(Control, "DataSource", Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDataSource).TypeHandle)) == null)
				SetClassProp(Control, "DataSource", Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDataSource).TypeHandle), DataSource);
		}
		

		public static TControl CreateFieldControl([In] IDesigner Designer, TField Field, string ControlClassName, Component Parent, int X, int Y, bool WithLabel)
		{
			ClassReference ControlClass;
			TControl Result;
			int Width;
			int Height;
			TLabel Label;
			ControlClass = CreateControlClass(Field.DataSet, Field.FullName, ControlClassName);
			Width = 1;
			Height = 1;
			Label = null;
			int i;
			// The label is dropped when the control class has a Caption property, because that
			// caption receives the field's display label instead.
			if(!WithLabel || TypInfoUnit.GetPropInfo(TControl.ClassInfo(ControlClass), "Caption") != null) i = 0; else i = 1;
			WithLabel = i != 0;
			if(WithLabel)
			{
				Label = ((IDesigner60)Designer).CreateComponent(Elrevia.Delphi.System.Unit.GetClassReference(typeof(TLabel).TypeHandle), Parent, X, Y, Width, Height) as TLabel;
				// The control is placed one pixel below the label's bottom edge.
				Y = Label.Top + Label.Height + 1;
			}
			Result = ((IDesigner60)Designer).CreateComponent(ControlClass, Parent, X, Y, Width, Height) as TControl;
			// Edits and lookup combos get a width of DisplayWidth times the height of "0" on the
			// root form's canvas (10 if the root is not a TForm), plus 10 for exactly
			// TDBLookupComboBox. Example: DisplayWidth 20 and text height 13 give 260, or 270 for
			// a lookup combo.
			if(TControl.InheritsFrom(ControlClass, Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDBEdit).TypeHandle)) || TControl.InheritsFrom(ControlClass, Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDBLookupComboBox).TypeHandle)))
			{
				int Extra;
				if(object.Equals(ControlClass, Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDBLookupComboBox).TypeHandle))) Extra = 10; else Extra = 0;
				int j;
				if(((IDesigner60)Designer).GetRoot() is TForm) j = (((IDesigner60)Designer).GetRoot() as TForm).Canvas.TextHeight("0"); else j = 10;
				Result.ClientWidth = Field.get_DisplayWidth() * j + Extra;
			}
			// Binds the control, and any parents that have no data source yet, to the dataset's
			// TDataSource, then writes DataField as the field's full name.
			BindDataSourceRecursive(Result, GetDataSource(Designer, Field.DataSet));
			SetStringPropIfEditable(Result, "DataField", Field.FullName);
			SetStringPropIfEditable(Result, "Caption", Field.get_DisplayLabel());
			if(WithLabel)
			{
				// FocusControl is typed TWinControl, so it stays unset for other controls.
				if(Result is TWinControl)
					Label.FocusControl = Result as TWinControl;
				Label.Caption = Field.get_DisplayLabel();
			}
			((IDesigner60)Designer).Modified();
			return Result;
		}
		/// <summary>
		/// Each entry is freed before the list itself, because the list owns its TControlEntry
		/// objects.
		/// </summary>
		internal static void FreeControlEntries()
		{
			int i;
			for(i = 0; i <= Unit.ControlEntries.Count - 1; ++i)
				TObjectHelper.Free(Unit.ControlEntries.get_Items(i));
			Unit.ControlEntries.Free();
		}
		public static void Finalization()
		{
			try
			{
				FreeControlEntries();
			}
			finally
			{
			}
		}
		/// <summary>
		/// Creates the list and the default pairs, with TGraphicField and TBlobField both mapped to
		/// TDBImage. Field classes that match no entry fall back to TDBEdit in CreateControlClass.
		/// </summary>
		public static void InitializeRegistry()
		{
			Unit.ControlEntries = new TList();
			Unit.RegisterFieldControl(TBooleanField.BooleanFieldFactory.FInstance, "TDBCheckbox");
			Unit.RegisterFieldControl(TMemoField.MemoFieldFactory.FInstance, "TDBMemo");
			Unit.RegisterFieldControl(TGraphicField.GraphicFieldFactory.FInstance, "TDBImage");
			Unit.RegisterFieldControl(TBlobField.BlobFieldFactory.oi, "TDBImage");
		}
	}
}
