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
    /// <summary>
    /// Unit holding the package's design-time registrations for data access components, field
    /// classes, property editors and categories.
    /// </summary>
    public class Unit {
        /// <summary>
        /// Forces the class constructors of every unit this one depends on to run first, so their
        /// static state exists before InitializeDbRtlReg runs.
        /// </summary>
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
        /// <summary>
        /// Called by the design environment to install the data access components and their
        /// design-time editors.
        /// </summary>
        public static void Register() {
            // The palette page name comes from a resource string, so the page follows the loaded
            // resources rather than a literal.
            string accessPage = Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:srDAccess");
            Classes.Unit.RegisterComponents(accessPage, new Elrevia.Delphi.System.ClassRef[] { TDataSource.DataSourceClassRef.ClassValue });
            // Fields are registered without a palette icon; they are created through the fields
            // editor rather than dropped from the palette.
            Classes.Unit.RegisterNoIcon(new Elrevia.Delphi.System.ClassRef[] { TField.FieldClassRef.ClassValue });
            // Makes each listed field class known to the field registry; a field class left out of
            // this list is not offered at design time.
            Db.Unit.RegisterFields(new TField.FieldClassRef[] { TStringField.StringFieldClassRef.ClassValue, TIntegerField.IntegerFieldClassRef.ClassValue, TSmallintField.SmallintFieldClassRef.ClassValue, TWordField.WordFieldClassRef.ClassValue, TFloatField.FloatFieldClassRef.ClassValue, TCurrencyField.CurrencyFieldClassRef.ClassValue, TBCDField.BCDFieldClassRef.ClassValue, TFMTBCDField.FMTBCDFieldClassRef.ClassValue, TBooleanField.BooleanFieldClassRef.ClassValue, TDateField.DateFieldClassRef.ClassValue, TVarBytesField.VarBytesFieldClassRef.ClassValue, TBytesField.BytesFieldClassRef.ClassValue, TTimeField.TimeFieldClassRef.ClassValue, TDateTimeField.DateTimeFieldClassRef.ClassValue, TSQLTimeStampField.SQLTimeStampFieldClassRef.ClassValue, TBlobField.BlobFieldClassRef.ClassValue, TMemoField.MemoFieldClassRef.ClassValue, TGraphicField.GraphicFieldClassRef.ClassValue, TAutoIncField.AutoIncFieldClassRef.ClassValue, TLargeintField.LargeintFieldClassRef.ClassValue, TADTField.ADTFieldClassRef.ClassValue, TArrayField.ArrayFieldClassRef.ClassValue, TDataSetField.DataSetFieldClassRef.ClassValue, TReferenceField.ReferenceFieldClassRef.ClassValue, TAggregateField.AggregateFieldClassRef.ClassValue, TWideStringField.WideStringFieldClassRef.ClassValue, TGuidField.GuidFieldClassRef.ClassValue });
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSet), TDataSource.DataSourceClassRef.ClassValue, "DataSet", TDataSetProperty.DataSetPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSet), TDataSetField.DataSetFieldClassRef.ClassValue, "NestedDataSet", TNestedDataSetProperty.NestedDataSetPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSource), TDataSet.DataSetClassRef.ClassValue, "MasterSource", TDataSourceProperty.DataSourcePropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(TDataSource), TDataSet.DataSetClassRef.ClassValue, "DataSource", TDataSourceProperty.DataSourcePropertyFactory.ClassValue);
            // KeyFields on a field names fields of its own dataset, so it gets the lookup source
            // editor, while LookupKeyFields and LookupResultField get the destination editor.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TField.FieldClassRef.ClassValue, "KeyFields", TLookupSourceProperty.LookupSourcePropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TField.FieldClassRef.ClassValue, "LookupKeyFields", TLookupDestProperty.LookupDestPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TField.FieldClassRef.ClassValue, "LookupResultField", TLookupDestProperty.LookupDestPropertyFactory.ClassValue);
            // Registered against Component, so any component with a string DataField property gets
            // the field picker.
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Delphi.System.Unit.GetClassRef(typeof(System.ComponentModel.Component).TypeHandle), "DataField", FldProp.TDataFieldProperty.DataFieldPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TWinControl.WinControlClassRef.ClassValue, "LookupField", TLookupIndexProperty.LookupIndexPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TWinControl.WinControlClassRef.ClassValue, "LookupDisplay", TLookupFieldProperty.LookupFieldPropertyFactory.ClassValue);
            DesignIntf.Unit.RegisterComponentEditor(TDataSet.DataSetClassRef.ClassValue, FldProp.TDataSetEditor.DataSetEditorFactory.ClassValue);
            string databaseCategory = Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName");
            // Patterns use a leading or trailing asterisk as a wildcard, so "*Field" matches every
            // property name ending in Field.
            DesignIntf.Unit.RegisterPropertiesInCategory(databaseCategory, TDataSet.DataSetClassRef.ClassValue, new string[] { "*Field", "*Fields", "Index*", "Lookup*", "*Defs", "ObjectView", "Table*", "Param*", "Cache*", "Lock*", "Cursor*" });
            // Loads the same resource string as the dataset category, so field properties appear
            // under the same category name.
            string fieldCategory = Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName");
            DesignIntf.Unit.RegisterPropertiesInCategory(fieldCategory, TField.FieldClassRef.ClassValue, new string[] { "*Field", "*Fields" });
            DesignIntf.Unit.RegisterPropertyInCategory(Elrevia.Delphi.System.Unit.LoadResourceString(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName"), Elrevia.Delphi.System.Unit.GetClassRef(typeof(System.ComponentModel.Component).TypeHandle), "DataField");
        }
        public static void InitializeDbRtlReg() {
        }
    }
}
