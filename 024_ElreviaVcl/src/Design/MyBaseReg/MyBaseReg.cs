/*
 * Design-time metaclasses for client dataset editors, each giving one shared Instance that builds
 * its target. Four property-editor metaclasses build from a designer and a property count. The
 * component-editor metaclass builds from a component and a designer, and the designer metaclass
 * builds from a dataset. Unit.Register hands the property-editor and component-editor Instance
 * objects to its registrations, so each of those metaclasses is first touched, and its Instance
 * created, during that registration.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.FldLinks;
using Elrevia.Vcl.Design.FldProp;
using Elrevia.Vcl.Design.DSDesign;

namespace Elrevia.Vcl.Design.MyBaseReg
{
    public partial class TCDSFieldLinkProperty : TFieldLinkProperty
    {
      // { TCDSFieldLinkProperty }
      
      [CLSCompliantAttribute(false)]
      [ComVisibleAttribute(false)]
      public class MetaTCDSFieldLinkProperty : TFieldLinkProperty.__nc8c93008ff64d880f0d706cc
      {
        /// <summary>
        /// Created on first access to this metaclass; the static constructor below then runs the
        /// target class's static setup.
        /// </summary>
        public static MetaTCDSFieldLinkProperty Instance = new MetaTCDSFieldLinkProperty();
        
        static MetaTCDSFieldLinkProperty()
        {
          RuntimeHelpers.RunClassConstructor(typeof(TCDSFieldLinkProperty).TypeHandle);
        }
        
        /// <summary>
        /// Records the property editor's type handle and takes its parent value from the
        /// TFieldLinkProperty metaclass; each metaclass in this file does the same with its own
        /// base.
        /// </summary>
        public MetaTCDSFieldLinkProperty() {FInstanceTypeHandle = typeof(TCDSFieldLinkProperty).TypeHandle; FClassParent = TFieldLinkProperty.__nc8c93008ff64d880f0d706cc.__nb235c1e93c71e7796b98d39c;}
        
        /// <summary>
        /// ADesigner and APropCount are passed unchanged to the editor's constructor; Unit.Register
        /// uses this metaclass for the MasterFields property.
        /// </summary>
        public override System.Object /* TObject */ __n44d8890f883820620ec58307([In] IDesigner ADesigner, System.Int32 APropCount)
        {
          return new TCDSFieldLinkProperty(ADesigner, APropCount);
        }
      }
    }
}


namespace Elrevia.Vcl.Design.MyBaseReg
{
    
    internal partial class TCDSFilenameProperty : TStringProperty
    {
      // { TCDSFilenameProperty }
      
      [ComVisibleAttribute(false)]
      [CLSCompliantAttribute(false)]
      protected internal class MetaTCDSFilenameProperty : TStringProperty.__n6641fd3fad43f804001c9f63
      {
        /// <summary>
        /// Used by Unit.Register as the editor for the FileName property of client datasets.
        /// </summary>
        public static MetaTCDSFilenameProperty Instance = new MetaTCDSFilenameProperty();
        
        static MetaTCDSFilenameProperty()
        {
          RuntimeHelpers.RunClassConstructor(typeof(TCDSFilenameProperty).TypeHandle);
        }
        
        /// <summary>
        /// Shares its base metaclass, and so its parent value, with the provider-name metaclass
        /// below.
        /// </summary>
        public MetaTCDSFilenameProperty() {FInstanceTypeHandle = typeof(TCDSFilenameProperty).TypeHandle; FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c;}
        
        public override System.Object /* TObject */ __n44d8890f883820620ec58307([In] IDesigner ADesigner, System.Int32 APropCount)
        {
          return new TCDSFilenameProperty(ADesigner, APropCount);
        }
      }
    }
}


namespace Elrevia.Vcl.Design.MyBaseReg
{
    internal partial class TProviderNameProperty : TStringProperty
    {
      // { TProviderNameProperty }
      
      [ComVisibleAttribute(false)]
      [CLSCompliantAttribute(false)]
      protected internal class MetaTProviderNameProperty : TStringProperty.__n6641fd3fad43f804001c9f63
      {
        /// <summary>
        /// One Instance serves two registrations in Unit.Register: ProviderName and
        /// OutProviderName.
        /// </summary>
        public static MetaTProviderNameProperty Instance = new MetaTProviderNameProperty();
        
        static MetaTProviderNameProperty()
        {
          RuntimeHelpers.RunClassConstructor(typeof(TProviderNameProperty).TypeHandle);
        }
        
        public MetaTProviderNameProperty() {FInstanceTypeHandle = typeof(TProviderNameProperty).TypeHandle; FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c;}
        
        public override System.Object /* TObject */ __n44d8890f883820620ec58307([In] IDesigner ADesigner, System.Int32 APropCount)
        {
          return new TProviderNameProperty(ADesigner, APropCount);
        }
      }
    }
}


namespace Elrevia.Vcl.Design.MyBaseReg
{
    internal partial class TLookupAggIndexProperty : TDBStringProperty
    {
      // { TLookupAggIndexProperty }
      
      [CLSCompliantAttribute(false)]
      [ComVisibleAttribute(false)]
      protected internal class MetaTLookupAggIndexProperty : TDBStringProperty.__na871c5002a6046fdd953b105
      {
        /// <summary>
        /// Used by Unit.Register for the IndexName property of TAggregateField, not of the client
        /// dataset.
        /// </summary>
        public static MetaTLookupAggIndexProperty Instance = new MetaTLookupAggIndexProperty();
        
        static MetaTLookupAggIndexProperty()
        {
          RuntimeHelpers.RunClassConstructor(typeof(TLookupAggIndexProperty).TypeHandle);
        }
        
        /// <summary>
        /// Its parent value comes from the TDBStringProperty metaclass rather than from the
        /// string-property one used by the two editors above.
        /// </summary>
        public MetaTLookupAggIndexProperty() {FInstanceTypeHandle = typeof(TLookupAggIndexProperty).TypeHandle; FClassParent = TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c;}
        
        public override System.Object /* TObject */ __n44d8890f883820620ec58307([In] IDesigner ADesigner, System.Int32 APropCount)
        {
          return new TLookupAggIndexProperty(ADesigner, APropCount);
        }
      }
    }
}


namespace Elrevia.Vcl.Design.MyBaseReg
{
    internal partial class TClientDataSetEditor : TDataSetEditor
    {
      // { TClientDataSetEditor }
      
      [ComVisibleAttribute(false)]
      [CLSCompliantAttribute(false)]
      protected internal class MetaTClientDataSetEditor : TDataSetEditor.DataSetEditorFactory
      {
        /// <summary>
        /// Registered in Unit.Register as the component editor for TCustomClientDataSet.
        /// </summary>
        public static MetaTClientDataSetEditor Instance = new MetaTClientDataSetEditor();
        
        static MetaTClientDataSetEditor()
        {
          RuntimeHelpers.RunClassConstructor(typeof(TClientDataSetEditor).TypeHandle);
        }
        
        public MetaTClientDataSetEditor() {FInstanceTypeHandle = typeof(TClientDataSetEditor).TypeHandle; FClassParent = TDataSetEditor.DataSetEditorFactory.ClassValue;}
        
        /// <summary>
        /// Builds the editor from the component being edited and then the designer, in that order.
        /// </summary>
        public override System.Object /* TObject */ __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AComponent, IDesigner ADesigner)
        {
          return new TClientDataSetEditor(AComponent, ADesigner);
        }
      }
    }
}


namespace Elrevia.Vcl.Design.MyBaseReg
{
    internal partial class TCDSDesigner : TDSDesigner
    {
      // { TCDSDesigner }
      
      [ComVisibleAttribute(false)]
      [CLSCompliantAttribute(false)]
      protected internal class MetaTCDSDesigner : TDSDesigner.DSDesignerRegistration
      {
        /// <summary>
        /// Its factory takes a dataset instead of an owner or designer, and is named CreateInstance
        /// rather than the __n44d8890f883820620ec58307 used by the other metaclasses here.
        /// </summary>
        public static MetaTCDSDesigner Instance = new MetaTCDSDesigner();
        
        static MetaTCDSDesigner()
        {
          // RunClassConstructor does nothing if TCDSDesigner's static constructor has already run.
          RuntimeHelpers.RunClassConstructor(typeof(TCDSDesigner).TypeHandle);
        }
        
        public MetaTCDSDesigner() {FInstanceTypeHandle = typeof(TCDSDesigner).TypeHandle; FClassParent = TDSDesigner.DSDesignerRegistration.ClassValue;}
        
        public override System.Object /* TObject */ CreateInstance(TDataSet DataSet)
        {
          return new TCDSDesigner(DataSet);
        }
      }
    }
}
