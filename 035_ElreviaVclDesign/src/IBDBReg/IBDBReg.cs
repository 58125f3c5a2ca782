/*
 * Supplies class-reference objects for a dataset designer, several string property editors and
 * several component editors. Each nested class sets FInstanceTypeHandle to the type it builds and
 * FClassParent to the reference of that type's base, so following FClassParent walks the
 * inheritance chain. For example, TIBTableNameProperty's reference leads to TIBNameProperty's, and
 * from there to TStringProperty's. A static constructor creates the reference, keeps it in a
 * static field and forces the described type's static constructor. The factory override then
 * builds that type from the arguments it receives.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DSDesign;
using Elrevia.Vcl.Design.FldProp;
using Elrevia.Vcl.Design.IBDatabaseEdit;
using Elrevia.Vcl.Design.IBTransactionEdit;
using Elrevia.Vcl.Design.IBUpdateSQLEditor;
using Elrevia.Vcl.Design.IBGeneratorEditor;
using Elrevia.Vcl.Design.IBServiceEditor;
using Elrevia.Vcl.Design.IBRestoreEditor;
using Elrevia.Vcl.Design.IBSecurityEditor;
using Elrevia.Vcl.Design.IBSqlEdit;
using Elrevia.Vcl.Design.IBConnectionBrokerEdit;

namespace Elrevia.Vcl.Design.IBDBReg
{
  // TIBDSDesigner

  public partial class TIBDSDesigner : TDSDesigner
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBDSDesignerClass : TDSDesigner.DSDesignerRegistration
    {
      public TIBDSDesignerClass()
      {
        // The runtime type handle stored here is what marks this reference as standing for
        // TIBDSDesigner and not for its base designer.
        FInstanceTypeHandle = typeof(TIBDSDesigner).TypeHandle;
        // Chains to the registration reference of TDSDesigner, matching TIBDSDesigner's base
        // class, rather than to a TForm-style parent field.
        FClassParent = TDSDesigner.DSDesignerRegistration.ClassValue;
      }

      static TIBDSDesignerClass()
      {
        // The instance is stored before the next line forces TIBDSDesigner's type initializer. Any
        // static setup there that reads this reference therefore finds it set.
        cu = new TIBDSDesigner.TIBDSDesignerClass();
        // RunClassConstructor runs the initializer only if it has not run yet, so repeating it is
        // harmless.
        RuntimeHelpers.RunClassConstructor(typeof(TIBDSDesigner).TypeHandle);
      }

      /// <summary>
      /// Overrides the base factory so that a designer requested for DataSet comes back as a
      /// TIBDSDesigner. The return type is object, so callers must cast the result.
      /// </summary>
      public override object CreateInstance(TDataSet DataSet)
      {
        return new TIBDSDesigner(DataSet);
      }
    }
  }

  // TIBFileNameProperty

  public partial class TIBFileNameProperty : TStringProperty
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBFileNamePropertyClass : TStringProperty.__n6641fd3fad43f804001c9f63
    {
      public TIBFileNamePropertyClass()
      {
        FInstanceTypeHandle = typeof(TIBFileNameProperty).TypeHandle;
        // Editors deriving straight from TStringProperty take its reference as parent, as
        // TIBNamePropertyClass and TDBStringPropertyClass do below.
        FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c;
      }

      static TIBFileNamePropertyClass()
      {
        cv = new TIBFileNameProperty.TIBFileNamePropertyClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBFileNameProperty).TypeHandle);
      }

      /// <summary>
      /// ADesigner and APropCount go to the TIBFileNameProperty constructor unchanged. APropCount
      /// gets no range check at this point.
      /// </summary>
      public override object __n44d8890f883820620ec58307([In] IDesigner ADesigner, Int32 APropCount)
      {
        return new TIBFileNameProperty(ADesigner, APropCount);
      }
    }
  }

  // TIBNameProperty

  public partial class TIBNameProperty : TStringProperty
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBNamePropertyClass : TStringProperty.__n6641fd3fad43f804001c9f63
    {
      public TIBNamePropertyClass()
      {
        FInstanceTypeHandle = typeof(TIBNameProperty).TypeHandle;
        FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c;
      }

      static TIBNamePropertyClass()
      {
        cw = new TIBNameProperty.TIBNamePropertyClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBNameProperty).TypeHandle);
      }

      /// <summary>
      /// TIBStoredProcNamePropertyClass and TIBTableNamePropertyClass inherit from this class and
      /// override this method again, so calls through their references build their own editor types
      /// instead of TIBNameProperty.
      /// </summary>
      public override object __n44d8890f883820620ec58307([In] IDesigner ADesigner, Int32 APropCount)
      {
        return new TIBNameProperty(ADesigner, APropCount);
      }
    }
  }

  // TIBStoredProcNameProperty

  public partial class TIBStoredProcNameProperty : TIBNameProperty
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBStoredProcNamePropertyClass : TIBNameProperty.TIBNamePropertyClass
    {
      public TIBStoredProcNamePropertyClass()
      {
        FInstanceTypeHandle = typeof(TIBStoredProcNameProperty).TypeHandle;
        // The parent is the reference that TIBNamePropertyClass's static constructor stores in cw,
        // mirroring TIBStoredProcNameProperty deriving from TIBNameProperty. If that static
        // constructor had not yet stored it, the link would read as null.
        FClassParent = TIBNameProperty.TIBNamePropertyClass.cw;
      }

      static TIBStoredProcNamePropertyClass()
      {
        cx = new TIBStoredProcNameProperty.TIBStoredProcNamePropertyClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBStoredProcNameProperty).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307([In] IDesigner ADesigner, Int32 APropCount)
      {
        return new TIBStoredProcNameProperty(ADesigner, APropCount);
      }
    }
  }

  // TIBTableNameProperty

  public partial class TIBTableNameProperty : TIBNameProperty
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBTableNamePropertyClass : TIBNameProperty.TIBNamePropertyClass
    {
      public TIBTableNamePropertyClass()
      {
        FInstanceTypeHandle = typeof(TIBTableNameProperty).TypeHandle;
        // This shares cw as parent with TIBStoredProcNamePropertyClass, because both editor types
        // are siblings under TIBNameProperty.
        FClassParent = TIBNameProperty.TIBNamePropertyClass.cw;
      }

      static TIBTableNamePropertyClass()
      {
        cy = new TIBTableNameProperty.TIBTableNamePropertyClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBTableNameProperty).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307([In] IDesigner ADesigner, Int32 APropCount)
      {
        return new TIBTableNameProperty(ADesigner, APropCount);
      }
    }
  }

  // TDBStringProperty

  public partial class TDBStringProperty : TStringProperty
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TDBStringPropertyClass : TStringProperty.__n6641fd3fad43f804001c9f63
    {
      public TDBStringPropertyClass()
      {
        FInstanceTypeHandle = typeof(TDBStringProperty).TypeHandle;
        FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c;
      }

      static TDBStringPropertyClass()
      {
        // Stored here so that TIBIndexFieldNamesPropertyClass and TIBIndexNamePropertyClass can
        // read it as their FClassParent.
        cz = new TDBStringProperty.TDBStringPropertyClass();
        RuntimeHelpers.RunClassConstructor(typeof(TDBStringProperty).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307([In] IDesigner ADesigner, Int32 APropCount)
      {
        return new TDBStringProperty(ADesigner, APropCount);
      }
    }
  }

  // TIBIndexFieldNamesProperty

  public partial class TIBIndexFieldNamesProperty : TDBStringProperty
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBIndexFieldNamesPropertyClass : TDBStringProperty.TDBStringPropertyClass
    {
      public TIBIndexFieldNamesPropertyClass()
      {
        FInstanceTypeHandle = typeof(TIBIndexFieldNamesProperty).TypeHandle;
        // Points to the TDBStringProperty reference kept in cz, the same parent that
        // TIBIndexNamePropertyClass uses.
        FClassParent = TDBStringProperty.TDBStringPropertyClass.cz;
      }

      static TIBIndexFieldNamesPropertyClass()
      {
        da = new TIBIndexFieldNamesProperty.TIBIndexFieldNamesPropertyClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBIndexFieldNamesProperty).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307([In] IDesigner ADesigner, Int32 APropCount)
      {
        return new TIBIndexFieldNamesProperty(ADesigner, APropCount);
      }
    }
  }

  // TIBIndexNameProperty

  public partial class TIBIndexNameProperty : TDBStringProperty
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBIndexNamePropertyClass : TDBStringProperty.TDBStringPropertyClass
    {
      public TIBIndexNamePropertyClass()
      {
        FInstanceTypeHandle = typeof(TIBIndexNameProperty).TypeHandle;
        FClassParent = TDBStringProperty.TDBStringPropertyClass.cz;
      }

      static TIBIndexNamePropertyClass()
      {
        db = new TIBIndexNameProperty.TIBIndexNamePropertyClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBIndexNameProperty).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307([In] IDesigner ADesigner, Int32 APropCount)
      {
        // Without this override, the factory inherited from TDBStringPropertyClass would build a
        // plain TDBStringProperty.
        return new TIBIndexNameProperty(ADesigner, APropCount);
      }
    }
  }

  // TIBDatabaseEditor

  public partial class TIBDatabaseEditor : TComponentEditor
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBDatabaseEditorClass : TComponentEditor.__nfce92e2b12d353066a465689
    {
      public TIBDatabaseEditorClass()
      {
        FInstanceTypeHandle = typeof(TIBDatabaseEditor).TypeHandle;
        // Component editor references take TComponentEditor's reference as parent. Their factories
        // receive the component being edited and the designer.
        FClassParent = TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c;
      }

      static TIBDatabaseEditorClass()
      {
        dc = new TIBDatabaseEditor.TIBDatabaseEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBDatabaseEditor).TypeHandle);
      }

      /// <summary>
      /// AComponent and ADesigner go to the TIBDatabaseEditor constructor exactly as received.
      /// </summary>
      public override object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner)
      {
        return new TIBDatabaseEditor(AComponent, ADesigner);
      }
    }
  }

  // TIBTransactionEditor

  public partial class TIBTransactionEditor : TComponentEditor
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBTransactionEditorClass : TComponentEditor.__nfce92e2b12d353066a465689
    {
      public TIBTransactionEditorClass()
      {
        FInstanceTypeHandle = typeof(TIBTransactionEditor).TypeHandle;
        FClassParent = TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c;
      }

      static TIBTransactionEditorClass()
      {
        dd = new TIBTransactionEditor.TIBTransactionEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBTransactionEditor).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner)
      {
        return new TIBTransactionEditor(AComponent, ADesigner);
      }
    }
  }

  // TIBServiceEditor

  public partial class TIBServiceEditor : TComponentEditor
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBServiceEditorClass : TComponentEditor.__nfce92e2b12d353066a465689
    {
      public TIBServiceEditorClass()
      {
        FInstanceTypeHandle = typeof(TIBServiceEditor).TypeHandle;
        FClassParent = TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c;
      }

      static TIBServiceEditorClass()
      {
        de = new TIBServiceEditor.TIBServiceEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBServiceEditor).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner)
      {
        return new TIBServiceEditor(AComponent, ADesigner);
      }
    }
  }

  // TIBSecurityEditor

  public partial class TIBSecurityEditor : TIBServiceEditor
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBSecurityEditorClass : TIBServiceEditor.TIBServiceEditorClass
    {
      public TIBSecurityEditorClass()
      {
        FInstanceTypeHandle = typeof(TIBSecurityEditor).TypeHandle;
        // TIBSecurityEditor derives from TIBServiceEditor, so its parent is the service editor
        // reference held in de, not TComponentEditor's reference.
        FClassParent = TIBServiceEditor.TIBServiceEditorClass.de;
      }

      static TIBSecurityEditorClass()
      {
        df = new TIBSecurityEditor.TIBSecurityEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBSecurityEditor).TypeHandle);
      }

      /// <summary>
      /// Overrides TIBServiceEditorClass's factory again. Without this override, a call through
      /// this reference would build a TIBServiceEditor instead.
      /// </summary>
      public override object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner)
      {
        return new TIBSecurityEditor(AComponent, ADesigner);
      }
    }
  }

  // TIBDataSetBaseEditor

  public partial class TIBDataSetBaseEditor : TDataSetEditor
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBDataSetBaseEditorClass : TDataSetEditor.DataSetEditorFactory
    {
      public TIBDataSetBaseEditorClass()
      {
        FInstanceTypeHandle = typeof(TIBDataSetBaseEditor).TypeHandle;
        // The dataset editor branch chains to TDataSetEditor's factory through ClassValue,
        // following TIBDataSetBaseEditor's base class.
        FClassParent = TDataSetEditor.DataSetEditorFactory.ClassValue;
      }

      static TIBDataSetBaseEditorClass()
      {
        dg = new TIBDataSetBaseEditor.TIBDataSetBaseEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBDataSetBaseEditor).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner)
      {
        return new TIBDataSetBaseEditor(AComponent, ADesigner);
      }
    }
  }

  // TIBQueryEditor

  public partial class TIBQueryEditor : TIBDataSetBaseEditor
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBQueryEditorClass : TIBDataSetBaseEditor.TIBDataSetBaseEditorClass
    {
      public TIBQueryEditorClass()
      {
        FInstanceTypeHandle = typeof(TIBQueryEditor).TypeHandle;
        // The query and stored procedure editor references both use dg, the base dataset editor
        // reference, as their parent.
        FClassParent = TIBDataSetBaseEditor.TIBDataSetBaseEditorClass.dg;
      }

      static TIBQueryEditorClass()
      {
        dh = new TIBQueryEditor.TIBQueryEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBQueryEditor).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner)
      {
        return new TIBQueryEditor(AComponent, ADesigner);
      }
    }
  }

  // TIBStoredProcEditor

  public partial class TIBStoredProcEditor : TIBDataSetBaseEditor
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBStoredProcEditorClass : TIBDataSetBaseEditor.TIBDataSetBaseEditorClass
    {
      public TIBStoredProcEditorClass()
      {
        FInstanceTypeHandle = typeof(TIBStoredProcEditor).TypeHandle;
        FClassParent = TIBDataSetBaseEditor.TIBDataSetBaseEditorClass.dg;
      }

      static TIBStoredProcEditorClass()
      {
        di = new TIBStoredProcEditor.TIBStoredProcEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TIBStoredProcEditor).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner)
      {
        // Mirrors TIBQueryEditorClass's factory, differing only in the type it constructs.
        return new TIBStoredProcEditor(AComponent, ADesigner);
      }
    }
  }
}
