/*
 * Registers data-access design-time support: a palette page for TDataSource, the field classes,
 * property editors, a data set component editor and property categories. The static constructor
 * only initializes dependency units and calls an empty hook. The registrations run when Register
 * is called, and each call goes to the shared registries in Classes, Db and DesignIntf.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.FldProp;
namespace Elrevia.Vcl.Design.DbRtlReg {
    public class Unit {
        static Unit() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignEditors.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(TypInfo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DsnDBCst.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FldProp.Unit).TypeHandle);
            InitializeDbRtlReg();
        }
        public static void Register() {
            // Resource strings are looked up by unit type and qualified key, so page and category
            // names come from the loaded resources rather than from literals.
            string accessPage = Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:srDAccess");
            Classes.Unit.RegisterComponents(accessPage, new Elrevia.Delphi.System.ClassReference[] { Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDataSource).TypeHandle) });
            // The TField base class is registered without a palette icon.
            Classes.Unit.RegisterNoIcon(new Elrevia.Delphi.System.ClassReference[] { TField.FieldClass.Instance });
            // Passes one class reference per concrete field type, from string fields through GUID
            // fields; this list is the set of field classes made known to the framework.
            Db.Unit.RegisterFields(new TField.FieldClass[] { TStringField.StringFieldFactory.nn, TIntegerField.IntegerFieldFactory.ok, TSmallintField.SmallintFieldFactory.oj, TWordField.WordFieldFactory.ol, TFloatField.FloatFieldFactory.FInstance, TCurrencyField.CurrencyFieldFactory.FInstance, TBCDField.BcdFieldFactory.Instance, TFMTBCDField.FMTBCDFieldFactory.og, TBooleanField.BooleanFieldFactory.FInstance, TDateField.DateFieldFactory.FInstance, TVarBytesField.VarBytesFieldFactory.Instance, TBytesField.BytesFieldFactory.Instance, TTimeField.TimeFieldFactory.FInstance, TDateTimeField.DateTimeFieldFactory.FInstance, TSQLTimeStampField.SQLTimeStampFieldFactory.Instance, TBlobField.BlobFieldFactory.oi, TMemoField.MemoFieldFactory.FInstance, TGraphicField.GraphicFieldFactory.FInstance, TAutoIncField.AutoIncFieldFactory.FInstance, TLargeintField.LargeintFieldFactory.Instance, TADTField.ADTFieldFactory.Instance, TArrayField.ArrayFieldFactory.Instance, TDataSetField.DataSetFieldMetaclass.nt, TReferenceField.ReferenceFieldFactory.Instance, TAggregateField.AggregateFieldFactory.Instance, TWideStringField.WideStringFieldFactory.FInstance, TGuidField.GuidFieldFactory.Instance });
            // Each property editor is keyed by property type, owning component class and property
            // name; here the DataSet property of a TDataSource gets the data set property editor.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSet), Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDataSource).TypeHandle), "DataSet", TDataSetProperty.DataSetPropertyFactory.ClassValue);
            // The NestedDataSet property of TDataSetField gets its own editor class.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSet), TDataSetField.DataSetFieldMetaclass.nt, "NestedDataSet", TNestedDataSetProperty.NestedDataSetPropertyFactory.ClassValue);
            // MasterSource and DataSource on data sets share one TDataSource editor class.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSource), TDataSet.DataSetClass.DefaultInstance, "MasterSource", TDataSourceProperty.DataSourcePropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSource), TDataSet.DataSetClass.DefaultInstance, "DataSource", TDataSourceProperty.DataSourcePropertyFactory.ClassValue);
            // These are string properties of fields that name key, lookup key and lookup result
            // fields; the last two share the lookup-destination editor.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TField.FieldClass.Instance, "KeyFields", TLookupSourceProperty.LookupSourcePropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TField.FieldClass.Instance, "LookupKeyFields", TLookupDestProperty.LookupDestPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TField.FieldClass.Instance, "LookupResultField", TLookupDestProperty.LookupDestPropertyFactory.ClassValue);
            // DataField is keyed to Component, the broadest class used in these registrations,
            // rather than to a specific control class.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Delphi.System.Unit.GetClassReference(typeof(System.ComponentModel.Component).TypeHandle), "DataField", FldProp.TDataFieldProperty.DataFieldPropertyFactory.ClassValue);
            // LookupField and LookupDisplay are keyed to TWinControl.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Delphi.System.Unit.GetClassReference(typeof(TWinControl).TypeHandle), "LookupField", TLookupIndexProperty.LookupIndexPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Delphi.System.Unit.GetClassReference(typeof(TWinControl).TypeHandle), "LookupDisplay", TLookupFieldProperty.LookupFieldPropertyFactory.ClassValue);
            // Keys the TDataSetEditor component editor to the TDataSet class reference.
            DesignIntf.Unit.RegisterComponentEditor(TDataSet.DataSetClass.DefaultInstance, FldProp.TDataSetEditor.DataSetEditorFactory.ClassValue);
            string databaseCategory = Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName");
            // Groups data set properties that match these name patterns into the database
            // category.
            DesignIntf.Unit.RegisterPropertiesInCategory(databaseCategory, TDataSet.DataSetClass.DefaultInstance, new string[] { "*Field", "*Fields", "Index*", "Lookup*", "*Defs", "ObjectView", "Table*", "Param*", "Cache*", "Lock*", "Cursor*" });
            // Loads the same resource key as databaseCategory, so field properties matching *Field
            // and *Fields join that same category.
            string fieldCategory = Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName");
            DesignIntf.Unit.RegisterPropertiesInCategory(fieldCategory, TField.FieldClass.Instance, new string[] { "*Field", "*Fields" });
            // Puts DataField on Component into the same database category, so it also covers
            // components that are not data sets or fields.
            DesignIntf.Unit.RegisterPropertyInCategory(Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName"), Elrevia.Delphi.System.Unit.GetClassReference(typeof(System.ComponentModel.Component).TypeHandle), "DataField");
        }
        /// <summary>
        /// Empty, so the static constructor's final call has no effect.
        /// </summary>
        public static void InitializeDbRtlReg() {
        }
    }
}
