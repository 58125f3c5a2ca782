/*
 * Design-time registration for client datasets and providers. Touching Unit runs its static
 * constructor, which forces the static setup of each listed unit in a fixed order and then calls
 * the empty Initialize. Register then adds TClientDataSet and TDataSetProvider to a component
 * category. It also hooks property editors to string properties of TCustomClientDataSet and
 * TAggregateField, registers three client dataset actions under Dataset, and attaches
 * TClientDataSetEditor as the component editor for TCustomClientDataSet.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.DBClientActns;
using Elrevia.Vcl.DBClientActnRes;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.FldProp;

namespace Elrevia.Vcl.Design.MyBaseReg
{
    public class Unit
    {
      /// <summary>
      /// Because Unit has an explicit static constructor, it runs before Register's body does, so
      /// the units listed here are set up before any registration call.
      /// </summary>
      static Unit()
      {
        // Each call runs that type's static constructor at most once, so a unit already set up
        // elsewhere is skipped.
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClient.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Provider.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.FldLinks.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.FldProp.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.CDSEdit.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DSDesign.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignIntf.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignEditors.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidConst.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClientActns.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActnList.Unit).TypeHandle);
        // DBClientActnRes is set up last; it holds TClientDatasetActions, whose metaclass Register
        // passes to the action registration.
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClientActnRes.Unit).TypeHandle);

        // Initialize has an empty body, so this call adds no setup of its own.
        Initialize();
      }
      
      public static void Register()
      {
      // The category string comes from the DsnDBCst unit under the key srDAccess and is passed as
      // the first argument of RegisterComponents below.
      string category = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:srDAccess");
      
      // TClientDataSet's class reference is read from a static member of its metaclass, while
      // TDataSetProvider's is looked up from its type handle with GetClassReference.
      Elrevia.Vcl.Classes.Unit.RegisterComponents(category, new Elrevia.Delphi.System.ClassReference[] {TClientDataSet.__n8cd2ae813dc21f9c4b5fc607.__nb235c1e93c71e7796b98d39c, Elrevia.Delphi.System.Unit.GetClassReference(typeof(TDataSetProvider).TypeHandle)} );
      
      /* property editors */
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c, "ProviderName", (TBasePropertyEditor.TPropertyEditorClass)TProviderNameProperty.MetaTProviderNameProperty.Instance);
      
      // OutProviderName reuses the provider-name editor registered for ProviderName just above.
      // The next call files the apply, revert and undo actions under the Dataset category, with
      // the TClientDatasetActions metaclass as its third argument.
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c, "OutProviderName", (TBasePropertyEditor.TPropertyEditorClass)TProviderNameProperty.MetaTProviderNameProperty.Instance);
      
      /* action list registration */
      Elrevia.Vcl.ActnList.Unit.RegisterActions("Dataset", new Elrevia.Vcl.Classes.TBasicAction.__nfdebea2152116c89e6d8a893 [] {TClientDataSetApply.MetaTClientDataSetApply.Instance, TClientDataSetRevert.MetaTClientDataSetRevert.Instance, TClientDataSetUndo.MetaTClientDataSetUndo.Instance}, (Elrevia.Delphi.System.ClassReference)TClientDatasetActions.MetaTClientDatasetActions.Instance);
      
      // These two index editors are read from static members of TIndexNameProperty and
      // TIndexFieldNamesProperty rather than from a metaclass Instance.
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c, "IndexName", (TBasePropertyEditor.TPropertyEditorClass)TIndexNameProperty.__n19d08590bd0a9dd8f247098f.__nb235c1e93c71e7796b98d39c);
      
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c, "IndexFieldNames", (TBasePropertyEditor.TPropertyEditorClass)TIndexFieldNamesProperty.__n73d84f20d76440dedcf08f3a.__nb235c1e93c71e7796b98d39c);
      
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c, "MasterFields", (TBasePropertyEditor.TPropertyEditorClass)TCDSFieldLinkProperty.MetaTCDSFieldLinkProperty.Instance);
      
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c, "FileName", (TBasePropertyEditor.TPropertyEditorClass)TCDSFilenameProperty.MetaTCDSFilenameProperty.Instance);
      
      // IndexName is registered a second time, now for TAggregateField and with
      // TLookupAggIndexProperty instead of the index-name editor used for client datasets.
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Delphi.System.Unit.GetClassReference(typeof(TAggregateField).TypeHandle), "IndexName", (TBasePropertyEditor.TPropertyEditorClass)TLookupAggIndexProperty.MetaTLookupAggIndexProperty.Instance);
      
      Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c, (TBaseComponentEditor.TComponentEditorClass)TClientDataSetEditor.MetaTClientDataSetEditor.Instance);
      }
      
      /// <summary>
      /// Left empty; the static constructor still calls it after the dependency setup.
      /// </summary>
      public static void Initialize()
      {
      }
    }
}
