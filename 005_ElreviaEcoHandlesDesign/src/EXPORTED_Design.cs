/*
 * Provides design-time support for an ECO space and its persistence mappers inside a Windows Forms
 * designer host. EcoSpaceDesigner puts a designer form's panel and a centered hint label in its
 * component tray, in place of the tray's first control. It then listens to the tray: an added
 * control hides the label and, if automatic hookup is on, may be wired into the space's mapper
 * chain, while a removed control can bring the label back and detach the mapper. The persistence
 * handle designers offer verbs that reset a mapper's SQL database configuration for one engine
 * inside a designer transaction. They also clear a mapper's Connection when that connection
 * component is removed.
 */
using System;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Handles.Design;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Persistence.Design;
using Elrevia.Eco.Persistence;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Data.SqlClient;
using System.Data;
using Elrevia.Data.Provider;
using WinForms = System.Windows.Forms;
using Drawing = System.Drawing;
namespace Elrevia.Eco.Handles.Design {
public class EcoSpaceDesigner : WinForms.Design.ComponentDocumentDesigner {
  /// <summary>
  /// Holds the tray's control count as it stands at the end of Initialize; OnControlRemoved reads a
  /// return to this count as "nothing dropped is left" and shows the hint again.
  /// </summary>
  private int initialControlCount = 0;
  /// <summary>
  /// Created by AddEcoLabel during Initialize; the tray handlers use it without a check and are
  /// attached only after it exists.
  /// </summary>
  private EcoLabel ecoLabel;
  /// <summary>
  /// Uses an as-cast, so a designed component of any other type yields null.
  /// </summary>
  private DefaultEcoSpace GetEcoSpace() {
    return Component as DefaultEcoSpace;
  } // GetEcoSpace

  /// <summary>
  /// Treats the root designer's Windows Forms view as the component tray; every caller uses the
  /// result directly.
  /// </summary>
  private ComponentTray GetComponentTray() {
    IRootDesigner rootDesigner = this;
    object view = rootDesigner.GetView(ViewTechnology.WindowsForms);
    return view as ComponentTray;
  } // GetComponentTray

  private class EcoLabel : Label {
    public EcoLabel()
      : base() {
      // Transparent and docked to fill the tray, so the centered message covers the tray area
      // behind the tray items.
      base.RenderTransparent = true;
      FontHeight = FontHeight + 2;
      Text = HandlesDesignResources.GetString("sEcoSpaceDesignerMessage");
      base.Visible = true;
      Dock = DockStyle.Fill;
      Enabled = false;
      base.TextAlign = ContentAlignment.MiddleCenter;
      ForeColor = Color.Black;
    } // EcoLabel
  } // EcoLabel

  /// <summary>
  /// Reads a public property named Component by reflection; a value that is not a Component comes
  /// back as null.
  /// </summary>
  private Component GetControlComponent(Control control) {
    Type controlType = control.GetType();
    PropertyInfo componentProperty = controlType.GetProperty("Component");
    return componentProperty.GetValue(control, null) as Component;
  } // GetControlComponent

  /// <summary>
  /// Tries three links in a fixed order and makes at most one assignment per call, and only into an
  /// empty slot, so an existing mapper or connection is never replaced. For example, a
  /// SqlConnection dropped onto a space with no mapper changes nothing: the mapper is null, so both
  /// as-casts below give null.
  /// </summary>
  private void ConnectComponent(Component component) {
    PersistenceMapper persistenceMapper = GetEcoSpace().PersistenceMapper;
    if (persistenceMapper == null && component is PersistenceMapper) {
      GetEcoSpace().PersistenceMapper = (PersistenceMapper)component;
      return;
    }
    PersistenceMapperRenverel renverelMapper = GetEcoSpace().PersistenceMapper as PersistenceMapperRenverel;
    if (renverelMapper != null && renverelMapper.Connection == null && component is RenverelConnection) {
      ((PersistenceMapperRenverel)GetEcoSpace().PersistenceMapper).Connection = (RenverelConnection)component;
      return;
    }
    PersistenceMapperSqlServer sqlServerMapper = GetEcoSpace().PersistenceMapper as PersistenceMapperSqlServer;
    if (sqlServerMapper != null && sqlServerMapper.Connection == null && component is SqlConnection) {
      ((PersistenceMapperSqlServer)GetEcoSpace().PersistenceMapper).Connection = (SqlConnection)component;
    }
  } // ConnectComponent

  /// <summary>
  /// Any drop hides the hint; hookup runs only when the IDE option allows it.
  /// </summary>
  public void OnControlAdded(object sender, ControlEventArgs e) {
    ecoLabel.Visible = false;
    if (ECOIDEOptions.AutomaticHookup()) {
      ConnectComponent(GetControlComponent(e.Control));
    }
  } // OnControlAdded

  public void OnControlRemoved(object sender, ControlEventArgs e) {
    ComponentTray tray = GetComponentTray();
    // ControlRemoved is raised after the control has left the collection. So with a baseline of 1,
    // removing the only dropped control drops the count from 2 to 1 and the label shows again.
    if (tray.Controls.Count == initialControlCount) {
      ecoLabel.Visible = true;
    }
    Component component = GetControlComponent(e.Control);
    // Reference comparison: only removing the component that is the space's current mapper clears
    // it; connections are cleared by the persistence handle designers instead.
    if (component == ((DefaultEcoSpace)Component).PersistenceMapper) {
      ((DefaultEcoSpace)Component).PersistenceMapper = null;
    }
  } // OnControlRemoved

  /// <summary>
  /// Must run while index 0 still holds the tray's original first control, whose parent the label
  /// borrows before it is brought to front and added to the tray.
  /// </summary>
  private void AddEcoLabel() {
    ComponentTray tray = GetComponentTray();
    ecoLabel = new EcoLabel();
    ecoLabel.Parent = tray.Controls[0].Parent;
    ecoLabel.BringToFront();
    tray.Controls.Add(ecoLabel);
  } // AddEcoLabel

  /// <summary>
  /// Order matters here. Add appends, so the panel and label go after the original first control,
  /// and RemoveAt(0) then takes that control out. The baseline is recorded after all this, and the
  /// handlers are attached last, so these setup changes never reach OnControlAdded or
  /// OnControlRemoved.
  /// </summary>
  public override void Initialize(IComponent component) {
    base.Initialize(component);
    ComponentTray tray = GetComponentTray();
    ITypeResolutionService typeResolutionService = (ITypeResolutionService)GetService(typeof(ITypeResolutionService));
    // Only the form's MainPanel is placed in the tray; the form receives the space, this designer
    // and the type resolution service.
    EcoSpaceDesignerForm form = new EcoSpaceDesignerForm(component as DefaultEcoSpace, this, typeResolutionService);
    tray.Controls.Add(form.MainPanel());
    AddEcoLabel();
    tray.Controls.RemoveAt(0);
    initialControlCount = tray.Controls.Count;
    tray.ControlAdded += new ControlEventHandler(OnControlAdded);
    tray.ControlRemoved += new ControlEventHandler(OnControlRemoved);
  } // Initialize
} // EcoSpaceDesigner
} // Elrevia.Eco.Handles.Design


namespace Elrevia.Eco.Persistence.Design {
/// <summary>
/// Base for mapper designers: it handles the component-removed subscription and the engine verbs,
/// and each subclass decides what OnComponentRemoved clears.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class PersistenceHandleDesigner : ComponentDesigner {
#region Variables
  /// <summary>
  /// Kept so Dispose can unsubscribe the same delegate instance from the same service.
  /// </summary>
  private ComponentEventHandler componentRemovedHandler;
  private IComponentChangeService componentChangeService;
  internal abstract void OnComponentRemoved(object sender, ComponentEventArgs e);
#endregion
#region Construction
  public PersistenceHandleDesigner() {
    
  } // PersistenceHandleDesigner
#endregion
#region Methods
  /// <summary>
  /// Brackets the reset with OnComponentChanging and OnComponentChanged inside one named
  /// transaction, so the host records a single change. The designed component must be a
  /// PersistenceMapperDb for the cast. If the settings call throws, the using block disposes the
  /// uncommitted transaction, which cancels it.
  /// </summary>
  public void InitializeComponent(DataBaseEngine engine) {
    IDesignerHost designerHost = (IDesignerHost)this.GetService(typeof(IDesignerHost));
    IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
    DesignerTransaction designerTransaction = designerHost.CreateTransaction(PersistenceResources.GetString("sSQLConfigDesignerTransactionName"));
    using (designerTransaction) {
      changeService.OnComponentChanging(Component, null);
      DatabaseEngineInitializer.InitializeDbEngineSettings(engine, ((PersistenceMapperDb)Component).SqlDatabaseConfig);
      changeService.OnComponentChanged(Component, null, null, null);
      designerTransaction.Commit();
    }
  } // InitializeComponent

  /// <summary>
  /// Each OnConfigure handler only chooses an engine value; the subclasses' Verbs properties decide
  /// which of them appear.
  /// </summary>
  protected void OnConfigureSqlServer(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeSQLServer);
  } // OnConfigureSqlServer

  protected void OnConfigureSqlServerMBCS(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeSQLServerMBCS);
  } // OnConfigureSqlServerMBCS

  protected void OnConfigureOracle(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeOracle);
  } // OnConfigureOracle

  protected void OnConfigureOracleMBCS(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeOracleMBCS);
  } // OnConfigureOracleMBCS

  protected void OnConfigureInterbaseSqlDialect3(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeInterbaseSQLDialect3);
  } // OnConfigureInterbaseSqlDialect3

  protected void OnConfigureInterbaseSqlDialect3MBCS(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeInterbaseSQLDialect3MBCS);
  } // OnConfigureInterbaseSqlDialect3MBCS

  protected void OnConfigureANSI92(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeGenericANSISQL92);
  } // OnConfigureANSI92

  protected void OnConfigureDB2(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeDB2);
  } // OnConfigureDB2

  protected void OnConfigureDB2MBCS(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeDB2MBCS);
  } // OnConfigureDB2MBCS

  protected void OnConfigureInformix(object sender, EventArgs e) {
    InitializeComponent(DataBaseEngine.dbeInformix);
  } // OnConfigureInformix

  /// <summary>
  /// Removals are tracked only when the host supplies an IComponentChangeService.
  /// </summary>
  public override void Initialize(IComponent component) {
    base.Initialize(component);
    componentChangeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
    if (componentChangeService != null) {
      componentRemovedHandler = new ComponentEventHandler(OnComponentRemoved);
      componentChangeService.ComponentRemoved += componentRemovedHandler;
    }
  } // Initialize

  protected override void Dispose(bool disposing) {
    // Unsubscribes only when disposing with both fields set; nulling the handler makes a repeated
    // Dispose skip this step.
    if (disposing && (componentRemovedHandler != null) && (componentChangeService != null)) {
      componentChangeService.ComponentRemoved -= componentRemovedHandler;
      componentRemovedHandler = null;
    }
    base.Dispose(disposing);
  } // Dispose
#endregion
} // PersistenceHandleDesigner

public class RenverelPersistenceHandleDesigner : Elrevia.Eco.Persistence.Design.PersistenceHandleDesigner {
#region Construction
  public RenverelPersistenceHandleDesigner() : base() {
  } // RenverelPersistenceHandleDesigner
#endregion

#region Properties
  /// <summary>
  /// Builds a fresh collection with resource-based labels on each read, offering nine engine setups
  /// for this mapper.
  /// </summary>
  public override DesignerVerbCollection Verbs  {
    get {
      DesignerVerb[] verbs = new DesignerVerb[] {
        new DesignerVerb(PersistenceResources.GetString("sANSI92Setup"), OnConfigureANSI92),
        new DesignerVerb(PersistenceResources.GetString("sInterbase3Setup"), OnConfigureInterbaseSqlDialect3),
        new DesignerVerb(PersistenceResources.GetString("sOracleSetup"), OnConfigureOracle),
        new DesignerVerb(PersistenceResources.GetString("sOracleMBCSSetup"), OnConfigureOracleMBCS),
        new DesignerVerb(PersistenceResources.GetString("sSqlServerSetup"), OnConfigureSqlServer),
        new DesignerVerb(PersistenceResources.GetString("sSqlServerMBCSSetup"), OnConfigureSqlServerMBCS),
        new DesignerVerb(PersistenceResources.GetString("sDB2Setup"), OnConfigureDB2),
        new DesignerVerb(PersistenceResources.GetString("sDB2MBCSSetup"), OnConfigureDB2MBCS),
        new DesignerVerb(PersistenceResources.GetString("sInformixSetup"), OnConfigureInformix)
        };
      return new DesignerVerbCollection(verbs);
    }
  } // Verbs
#endregion

#region Methods
  /// <summary>
  /// Receives every removal on the design surface; only a RenverelConnection that is the mapper's
  /// current Connection is cleared, by property name through DesignUtils.SetPropertyValue.
  /// </summary>
  internal override void OnComponentRemoved(object sender, ComponentEventArgs e) {
    RenverelConnection component;
    PersistenceMapperRenverel persistenceMapperRenverel;
    // Assumes the designed component is a PersistenceMapperRenverel; otherwise the as-cast gives null
    // and the comparison below throws on the first removed RenverelConnection.
    if (this.Component != null && (e.Component != null) && (e.Component is RenverelConnection)) {
      component = (RenverelConnection)e.Component;
      persistenceMapperRenverel = this.Component as PersistenceMapperRenverel;
      if (persistenceMapperRenverel.Connection == component) {
        DesignUtils.SetPropertyValue(persistenceMapperRenverel, "Connection", null);
      }
    }
  } // OnComponentRemoved
#endregion
} // RenverelPersistenceHandleDesigner

public class SqlServerPersistenceHandleDesigner : Elrevia.Eco.Persistence.Design.PersistenceHandleDesigner {
#region Construction
  public SqlServerPersistenceHandleDesigner() : base() {
  } // SqlServerPersistenceHandleDesigner
#endregion

#region Methods
  /// <summary>
  /// Called when a new mapper is placed on the surface, so its configuration starts out set for
  /// plain SQL Server.
  /// </summary>
  public override void OnSetComponentDefaults() {
    InitializeComponent(DataBaseEngine.dbeSQLServer);
  } // OnSetComponentDefaults
#endregion

#region Properties
  /// <summary>
  /// Offers only the two SQL Server setups, plain and MBCS.
  /// </summary>
  public override DesignerVerbCollection Verbs  {
    get {
      DesignerVerb[] verbs = new DesignerVerb[] {
        new DesignerVerb(PersistenceResources.GetString("sSqlServerSetup"), OnConfigureSqlServer),
        new DesignerVerb(PersistenceResources.GetString("sSqlServerMBCSSetup"), OnConfigureSqlServerMBCS)
        };
      return new DesignerVerbCollection(verbs);
    }
  } // Verbs
#endregion

#region Methods
  internal override void OnComponentRemoved(object sender, ComponentEventArgs e) {
    SqlConnection component;
    PersistenceMapperSqlServer persistenceMapperSqlServer;
    // Removals of anything other than a SqlConnection are ignored.
    if (this.Component != null && (e.Component != null) && (e.Component is SqlConnection)) {
      component = (SqlConnection)e.Component;
      // Same rule as the Renverel designer: the link is cleared only when the removed connection is the
      // one this mapper holds.
      persistenceMapperSqlServer = this.Component as PersistenceMapperSqlServer;
      if (persistenceMapperSqlServer.Connection == component) {
        DesignUtils.SetPropertyValue(persistenceMapperSqlServer, "Connection", null);
      }
    }
  } // OnComponentRemoved
#endregion
} // SqlServerPersistenceHandleDesigner
} // Elrevia.Eco.Persistence.Design
