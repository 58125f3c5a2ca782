/*
 * Declares a design-time data module that holds an action list, an image list and ten dataset
 * actions, plus a registration unit that publishes data-aware controls, editors, actions and
 * property categories to the designer. Each Unit static constructor runs the class constructors of
 * the units it depends on, and each class here runs its own unit's constructor, so that setup is
 * done before any member is used. Register is the entry point and passes Meta.Instance along with
 * the actions. The editors open the grid-columns collection editor, list a column's dataset field
 * names, or copy a bound image.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using bc = Elrevia.Delphi;
using Elrevia.Delphi;
using s = Elrevia.Delphi.System;
using w = Elrevia.Vcl.Windows;
using m = Elrevia.Vcl.Messages;
using sy = Elrevia.Vcl.SysUtils;
using cl = Elrevia.Vcl.Classes;
using gr = Elrevia.Vcl.Graphics;
using co = Elrevia.Vcl.Controls;
using fo = Elrevia.Vcl.Forms;
using d = Elrevia.Vcl.Dialogs;
using im = Elrevia.Vcl.ImgList;
using sa = Elrevia.Vcl.StdActns;
using an = Elrevia.Vcl.ActnList;
using da = Elrevia.Vcl.DBActns;
using DesignIntf = Elrevia.Vcl.Design.DesignIntf;
using dead = Elrevia.Vcl.Design.DbActRes;
using DesignEditors = Elrevia.Vcl.Design.DesignEditors;
using dec = Elrevia.Vcl.Design.DbColnEd;
using fp = Elrevia.Vcl.Design.FldProp;
using dbc = Elrevia.Vcl.DBCtrls;
using dbg = Elrevia.Vcl.DBGrids;
using dbcg = Elrevia.Vcl.DBCGrids;
namespace Elrevia.Vcl.Design.DbActRes
{
    /// <summary>
    /// Data module whose published fields hold an action list, an image list and one instance each
    /// of the ten dataset action classes that Register lists in its action array.
    /// </summary>
    public  class TStandardDatasetActions : cl.TDataModule
    {
        /// <summary>
        /// Action list for the data module; the ten dataset action fields below sit alongside it.
        /// </summary>
        public an.TActionList ActionList1;
        /// <summary>
        /// Image list stored with the data module next to the actions.
        /// </summary>
        public co.TImageList ImageList1;
        public da.TDataSetCancel DataSetCancel1;
        public da.TDataSetDelete DataSetDelete1;
        public da.TDataSetEdit DataSetEdit1;
        public da.TDataSetFirst DataSetFirst1;
        public da.TDataSetInsert DataSetInsert1;
        public da.TDataSetLast DataSetLast1;
        public da.TDataSetNext DataSetNext1;
        public da.TDataSetPost DataSetPost1;
        public da.TDataSetPrior DataSetPrior1;
        public da.TDataSetRefresh DataSetRefresh1;
        /// <summary>
        /// Runs the Unit class constructor for this namespace first, so its dependency units are
        /// set up before any instance exists.
        /// </summary>
        static TStandardDatasetActions()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Owner-only constructor; Meta's single-argument factory method calls this one.
        /// </summary>
        public TStandardDatasetActions(System.ComponentModel.Component AOwner) : base (AOwner)
        {
        }

        /// <summary>
        /// Constructor that forwards the owner, Dummy and m unchanged to the base data module;
        /// Meta's three-argument factory method calls it.
        /// </summary>
        public TStandardDatasetActions(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue((int)0)] int Dummy, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.DefaultParameterValue((cl.__n081bc1d260ec6ec8fd98741a)0)] cl.__n081bc1d260ec6ec8fd98741a m) : base (AOwner, Dummy, m)
        {
        }

        /// <summary>
        /// Class-reference object for TStandardDatasetActions: it records the instance type and
        /// parent, and builds new data modules through the two factory overrides.
        /// </summary>
        [CLSCompliantAttribute(false)]
        [ComVisible(false)]
        public class Meta : Elrevia.Vcl.Classes.TDataModule.__ncd3e8ee23cdc877b289c611b
        {
            /// <summary>
            /// Single shared Meta object, assigned once by the static constructor; Register passes
            /// it to RegisterActions along with the action classes.
            /// </summary>
            public static Meta Instance;

            /// <summary>
            /// Creates Instance before running the outer class's constructor, so Instance is
            /// already set when that constructor and the Unit setup it triggers run.
            /// </summary>
            static Meta()
            {
                Instance = new TStandardDatasetActions.Meta();
                RuntimeHelpers.RunClassConstructor(typeof(TStandardDatasetActions).TypeHandle);
            }

            /// <summary>
            /// Each Meta object describes the same class: its instance type is
            /// TStandardDatasetActions and its parent is the TDataModule class reference.
            /// </summary>
            public Meta()
            {
                // Type handle of the class this Meta instantiates.
                FInstanceTypeHandle = typeof(TStandardDatasetActions).TypeHandle;
                // Links to the base data module's class reference, giving it a parent in the class
                // chain.
                FClassParent = Elrevia.Vcl.Classes.TDataModule.__ncd3e8ee23cdc877b289c611b.__nb235c1e93c71e7796b98d39c;
            }

            /// <summary>
            /// Factory override for the owner-only shape; each call returns a new data module.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TStandardDatasetActions(AOwner);
            }

            /// <summary>
            /// Factory override for the three-argument shape; it passes Dummy and m through
            /// unchanged.
            /// </summary>
            public override object __n031d950c2947446590b0e203(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue((int)0)] int Dummy, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.DefaultParameterValue((cl.__n081bc1d260ec6ec8fd98741a)0)] cl.__n081bc1d260ec6ec8fd98741a m)
            {
                return new TStandardDatasetActions(AOwner, Dummy, m);
            }
        }
    }

    /// <summary>
    /// Unit holder for this namespace; its static constructor sets up each dependency unit.
    /// </summary>
    public  class Unit
    {
        public static TStandardDatasetActions StandardDatasetActions;
        /// <summary>
        /// Runs the dependency units' class constructors in the listed order, from the system unit
        /// through the data-aware actions unit, then calls initializer.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(s.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(w.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(m.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(sy.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(cl.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(gr.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(co.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(d.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(im.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(sa.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(an.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(da.Unit).TypeHandle);
            initializer();
        }

        public static void initializer()
        {
        }
    }
}
namespace Elrevia.Vcl.Design.DbCtrlsReg
{
    /// <summary>
    /// Registration unit for the data-aware controls, editors, actions and categories.
    /// </summary>
    public  class Unit
    {
        /// <summary>
        /// Resource key for the dataset action category; Register passes it with this Unit's type
        /// to get the category name.
        /// </summary>
        [s.TResourceKeyStringAttribute()]
        public const  string sDataset = "Elrevia.Vcl.Design.DbCtrlsReg:sDataset";
        /// <summary>
        /// Sets up every unit that Register and the editors below touch, including the data module
        /// unit above, before initializer runs.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(s.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(w.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(sy.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(cl.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(co.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Mask.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignEditors.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBConsts.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.ColnEdit.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(an.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(dead.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(dec.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fp.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(dbc.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(dbg.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(dbcg.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(da.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.MaskProp.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.MaskText.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FileCtrl.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.FldLinks.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
            initializer();
        }

        /// <summary>
        /// Five independent blocks, one for each kind of registration: components, property
        /// editors, component editors, actions and categories.
        /// </summary>
        public static void Register()
        {
            {
                // The category name comes from the string returned for the DsnDBCst unit type and
                // the srDControls key; the block at 161 repeats this lookup.
                string category = s.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:srDControls");
                // Thirteen data-aware control classes are registered together under that category.
                s.ClassReference[] componentClasses = new s.ClassReference[13] {dbg.TDBGrid.__n41cd478a75ed3a80308c98d9.__nb235c1e93c71e7796b98d39c, dbc.TDBNavigator.__ndc3a037685dae0ff12e253df.__nb235c1e93c71e7796b98d39c, dbc.TDBText.__nc68374dc9ff6222fe48aa2bd.__nb235c1e93c71e7796b98d39c, dbc.TDBEdit.__n87f1e056d8a5142d36044729.__nb235c1e93c71e7796b98d39c, dbc.TDBMemo.__nb4114ed77bcae196ca2e253b.__nb235c1e93c71e7796b98d39c, dbc.TDBImage.__n615650e30e088a6ce55677a3.__nb235c1e93c71e7796b98d39c, dbc.TDBListBox.__n17dfc3d0bcfe919e5461e7f8.__nb235c1e93c71e7796b98d39c, dbc.TDBComboBox.__nac9c5332ae8d6fb917082239.__nb235c1e93c71e7796b98d39c, dbc.TDBCheckBox.__n46f7eeced1fa32cafe4c9078.__nb235c1e93c71e7796b98d39c, dbc.TDBRadioGroup.__ndc8c52b535a2b4b216025d2f.__nb235c1e93c71e7796b98d39c, dbc.TDBLookupListBox.__nb82cba3976e0f1da9ff2acd8.__nb235c1e93c71e7796b98d39c, dbc.TDBLookupComboBox.__nbe42a1a06b7cda000ec0340f.__nb235c1e93c71e7796b98d39c, dbc.TDBRichEdit.__nd0d0e4bd8dab1471bda36f79.__nb235c1e93c71e7796b98d39c};
                cl.Unit.RegisterComponents(category, componentClasses);
            }
            {
                // TDBCtrlGrid goes in a separate call with the same category key, so it lands on
                // the same palette category as the thirteen above.
                string category = s.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:srDControls");
                s.ClassReference[] componentClasses = new s.ClassReference[1] {dbcg.TDBCtrlGrid.__n6886ca57f838f438dbb2fd70.__nb235c1e93c71e7796b98d39c};
                cl.Unit.RegisterComponents(category, componentClasses);
            }
            {
                // Empty property name with the columns type binds the grid-columns editor to every
                // property of that type on TCustomDBGrid and its descendants.
                DesignIntf.Unit.RegisterPropertyEditor(typeof(dbg.TDBGridColumns), dbg.TCustomDBGrid.__n52750580a5ebd5a018771f00.__nb235c1e93c71e7796b98d39c, "", TDBGridColumnsProperty.b.g);
                // TDBText and TDBEdit each get the same DataField editor class.
                DesignIntf.Unit.RegisterPropertyEditor(typeof(System.String), dbc.TDBText.__nc68374dc9ff6222fe48aa2bd.__nb235c1e93c71e7796b98d39c, "DataField", fp.TDataFieldAggProperty.__n6287c43fca1da2754632d599.__nb235c1e93c71e7796b98d39c);
                DesignIntf.Unit.RegisterPropertyEditor(typeof(System.String), dbc.TDBEdit.__n87f1e056d8a5142d36044729.__nb235c1e93c71e7796b98d39c, "DataField", fp.TDataFieldAggProperty.__n6287c43fca1da2754632d599.__nb235c1e93c71e7796b98d39c);
                // KeyField and ListField on lookup controls share one editor class, registered
                // once per property name.
                DesignIntf.Unit.RegisterPropertyEditor(typeof(System.String), dbc.TDBLookupControl.__n19f1aa82261550a0a2ea91c9.__nb235c1e93c71e7796b98d39c, "KeyField", fp.TListFieldProperty.__ne337c8afff9249cc9035c32b.__nb235c1e93c71e7796b98d39c);
                DesignIntf.Unit.RegisterPropertyEditor(typeof(System.String), dbc.TDBLookupControl.__n19f1aa82261550a0a2ea91c9.__nb235c1e93c71e7796b98d39c, "ListField", fp.TListFieldProperty.__ne337c8afff9249cc9035c32b.__nb235c1e93c71e7796b98d39c);
                // Registered against the base TField class reference, so the EditMask editor
                // applies to TField and its subclasses.
                DesignIntf.Unit.RegisterPropertyEditor(typeof(System.String), s.Unit.GetClassReference(typeof(Elrevia.Vcl.Db.TField).TypeHandle), "EditMask", Elrevia.Vcl.Design.MaskProp.TMaskProperty.__nd61b2cc429f35048cdd39bb4.__nb235c1e93c71e7796b98d39c);
                // Binds TColumnDataFieldProperty to FieldName on grid columns; GetValueList below
                // relies on this, since it casts its component to TColumn.
                DesignIntf.Unit.RegisterPropertyEditor(typeof(System.String), s.Unit.GetClassReference(typeof(dbg.TColumn).TypeHandle), "FieldName", TColumnDataFieldProperty.c.h);
            }
            {
                // Component editors: TDBImageEditor for TDBImage, TDBGridEditor for TDBGrid.
                DesignIntf.Unit.RegisterComponentEditor(dbc.TDBImage.__n615650e30e088a6ce55677a3.__nb235c1e93c71e7796b98d39c, TDBImageEditor.d.i);
                DesignIntf.Unit.RegisterComponentEditor(dbg.TDBGrid.__n41cd478a75ed3a80308c98d9.__nb235c1e93c71e7796b98d39c, TDBGridEditor.e.j);
            }
            {
                string category = s.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), sDataset);
                // Ten action classes, listed in the order first, prior, next, last, insert,
                // delete, edit, post, cancel, refresh.
                cl.TBasicAction.__nfdebea2152116c89e6d8a893[] actionClasses = new cl.TBasicAction.__nfdebea2152116c89e6d8a893[10] {da.TDataSetFirst.__nf7e7b2c758a690839da0ef3d.__nb235c1e93c71e7796b98d39c, da.TDataSetPrior.__n68c3b7cfb403ebe9fdc71dc6.__nb235c1e93c71e7796b98d39c, da.TDataSetNext.__n14f0f94e23888acbe5f4bbe5.__nb235c1e93c71e7796b98d39c, da.TDataSetLast.__nb0ac9a83426cd261063229ca.__nb235c1e93c71e7796b98d39c, da.TDataSetInsert.__na575d03f541c79944c65d722.__nb235c1e93c71e7796b98d39c, da.TDataSetDelete.__nb0043db40f88b246c1d63226.__nb235c1e93c71e7796b98d39c, da.TDataSetEdit.__n4f6b355a87b178810c874cf1.__nb235c1e93c71e7796b98d39c, da.TDataSetPost.__n4aaafc40a7be544de3328884.__nb235c1e93c71e7796b98d39c, da.TDataSetCancel.__n892748cfa297de52b30644cb.__nb235c1e93c71e7796b98d39c, da.TDataSetRefresh.__nd4959f8515b9c6935b0370fd.__nb235c1e93c71e7796b98d39c};
                // Meta.Instance goes in as the third argument; reading it runs Meta's static
                // constructor, which in turn sets up the data module class.
                an.Unit.RegisterActions(category, actionClasses, dead.TStandardDatasetActions.Meta.Instance);
            }
            // CategoryRegistration
            {
                // Database category: entries mix wildcard property names such as SQL* and Filter*
                // with types, and every property matching a name or type is grouped there.
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName"), new object[] {"SQL*", "Filter*", "OnFilter*", "RequestLive", typeof(Elrevia.Vcl.Db.TDataSet), typeof(Elrevia.Vcl.Db.TDataSource), typeof(Elrevia.Vcl.Db.TParams), typeof(Elrevia.Vcl.DBGrids.TDBGridColumns), typeof(Elrevia.Vcl.Db.TCheckConstraints)});
                DesignIntf.Unit.RegisterPropertyInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName"), s.Unit.GetClassReference(typeof(dbg.TColumn).TypeHandle), "FieldName");
                // Only LookupField and LookupDisplay on TWinControl and its subclasses go into the
                // database category.
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName"), co.TWinControl.__n5ba6374a88a2a02f3be7817a.__nb235c1e93c71e7796b98d39c, new string[] {"LookupField", "LookupDisplay"});
                // Wildcards take any lookup-control property ending in Field or FieldIndex, for
                // example KeyField, ListField and ListFieldIndex.
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName"), dbc.TDBLookupControl.__n19f1aa82261550a0a2ea91c9.__nb235c1e93c71e7796b98d39c, new string[] {"*Field", "*FieldIndex"});
                // Localizable category: TField display and edit text, plus the constraint error
                // message.
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sLocalizableCategoryName"), s.Unit.GetClassReference(typeof(Elrevia.Vcl.Db.TField).TypeHandle), new string[] {"DisplayFormat", "DisplayLabel", "DisplayValues", "EditFormat", "ConstraintErrorMessage"});
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sLocalizableCategoryName"), dbc.TDBRadioGroup.__ndc8c52b535a2b4b216025d2f.__nb235c1e93c71e7796b98d39c, new string[] {"Columns"});
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sLocalizableCategoryName"), dbc.TDBCheckBox.__n46f7eeced1fa32cafe4c9078.__nb235c1e93c71e7796b98d39c, new string[] {"ValueChecked", "ValueUnchecked"});
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sLocalizableCategoryName"), s.Unit.GetClassReference(typeof(dbg.TColumn).TypeHandle), new string[] {"Picklist"});
                // Whole types are made localizable here, with no property-name filter.
                DesignIntf.Unit.RegisterPropertiesInCategory(s.Unit.__n1ed976cf218efd4876055e6d(typeof(DesignIntf.Unit), "Elrevia.Vcl.Design.DesignIntf:sLocalizableCategoryName"), new object[] {typeof(Elrevia.Vcl.Db.TCheckConstraints), typeof(Elrevia.Vcl.DBGrids.TColumnTitle)});
            }
        }
        public static void initializer()
        {
        }
    }

    internal partial class TDBGridColumnsProperty : DesignEditors.TClassProperty
    {
        /// <summary>
        /// Opens the shared collection editor on the selected grid's columns using the DBGrid
        /// columns editor class, allowing add, delete and move; the property name comes from
        /// GetName.
        /// </summary>
        public override void Edit()
        {
            Elrevia.Vcl.Design.ColnEdit.Unit.ShowCollectionEditorClass(Designer, (Elrevia.Vcl.Design.ColnEdit.TCollectionEditor.__n9fbb0441a8cfade813169120)Elrevia.Vcl.Design.DbColnEd.TDBGridColumnsEditor.__n0b375f306d9446b32a122e9f.__nb235c1e93c71e7796b98d39c, GetComponent(0) as System.ComponentModel.Component, GetObjValue() as dbg.TDBGridColumns, GetName(), Elrevia.Vcl.Design.ColnEdit.TColOptions.coAdd|Elrevia.Vcl.Design.ColnEdit.TColOptions.coDelete|Elrevia.Vcl.Design.ColnEdit.TColOptions.coMove);
        }

        /// <summary>
        /// paDialog gives the property an ellipsis button that calls Edit; paReadOnly keeps its
        /// value from being typed in.
        /// </summary>
        public override DesignIntf.TPropertyAttributes GetAttributes()
        {
            return DesignIntf.TPropertyAttributes.paDialog|DesignIntf.TPropertyAttributes.paReadOnly;
        }

        static TDBGridColumnsProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDBGridColumnsProperty([System.Runtime.InteropServices.In] DesignIntf.IDesigner ADesigner, System.Int32 APropCount) : base (ADesigner, APropCount)
        {
        }
    }

    internal partial class TColumnDataFieldProperty : fp.TDBStringProperty
    {
        /// <summary>
        /// Fills List with the field names of the dataset behind the column's grid.
        /// </summary>
        public override void GetValueList(cl.TStrings List)
        {
            Elrevia.Vcl.Db.TDataSource vDataSource;
            dbg.TCustomDBGrid vGrid;
            // GetComponent(0) is cast straight to TColumn; that holds because this editor is only
            // registered on the TColumn FieldName property.
            vGrid = ((dbg.TColumn)GetComponent(0)).Grid;
            if (vGrid != null)
            {
                // The grid's DataSource is read through its published property by name rather than
                // a typed member, and the result is cast to TDataSource.
                vDataSource = (Elrevia.Vcl.Db.TDataSource)Elrevia.Vcl.TypInfo.Unit.GetObjectProp(vGrid, "DataSource", null);
                // With no grid, no data source or no dataset, List is left as passed in, so the
                // drop-down shows no field names.
                if (vDataSource != null && vDataSource.DataSet != null)
                    vDataSource.DataSet.GetFieldNames(List);
            }
        }

        static TColumnDataFieldProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TColumnDataFieldProperty([System.Runtime.InteropServices.In] DesignIntf.IDesigner ADesigner, System.Int32 APropCount) : base (ADesigner, APropCount)
        {
        }
    }

    internal partial class TDBImageEditor : DesignEditors.TDefaultEditor
    {
        /// <summary>
        /// Uses an "as" cast, so Copy expects the component to be a TDBImage, which its
        /// registration for TDBImage provides.
        /// </summary>
        public override void Copy()
        {
            (Component as dbc.TDBImage).CopyToClipboard();
        }

        static TDBImageEditor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDBImageEditor(System.ComponentModel.Component AComponent, DesignIntf.IDesigner ADesigner) : base (AComponent, ADesigner)
        {
        }
    }

    internal partial class TDBGridEditor : DesignEditors.TComponentEditor
    {
        /// <summary>
        /// Index is not checked: GetVerbCount reports a single verb, so every call opens the
        /// columns collection editor on this grid's Columns with add, delete and move.
        /// </summary>
        public override void ExecuteVerb(System.Int32 Index)
        {
            Elrevia.Vcl.Design.ColnEdit.Unit.ShowCollectionEditorClass(Designer, (Elrevia.Vcl.Design.ColnEdit.TCollectionEditor.__n9fbb0441a8cfade813169120)Elrevia.Vcl.Design.DbColnEd.TDBGridColumnsEditor.__n0b375f306d9446b32a122e9f.__nb235c1e93c71e7796b98d39c, Component, ((dbg.TDBGrid)Component).get_Columns(), "Columns", Elrevia.Vcl.Design.ColnEdit.TColOptions.coAdd|Elrevia.Vcl.Design.ColnEdit.TColOptions.coDelete|Elrevia.Vcl.Design.ColnEdit.TColOptions.coMove);
        }

        /// <summary>
        /// Gives the same caption, from the SDBGridColEditor resource key, whatever Index is
        /// passed.
        /// </summary>
        public override System.String GetVerb(System.Int32 Index)
        {
            return s.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SDBGridColEditor");
        }

        /// <summary>
        /// One verb, so the designer only ever asks for index 0.
        /// </summary>
        public override System.Int32 GetVerbCount()
        {
            return 1;
        }

        static TDBGridEditor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDBGridEditor(System.ComponentModel.Component AComponent, DesignIntf.IDesigner ADesigner) : base (AComponent, ADesigner)
        {
        }
    }
}
