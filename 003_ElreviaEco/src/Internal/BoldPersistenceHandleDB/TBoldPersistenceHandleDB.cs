/*
 * Binds a database persistence handle to a database adapter held in bcc, and exposes the adapter's
 * database interface and SQL configuration through the base handle's overridable members. The
 * adapter may be set or cleared at any time. However, activating the handle or asserting its SQL
 * configuration without an adapter raises an EcoException that names the handle's class. While no
 * adapter is set, the database-interface and configuration getters return null.
 */
namespace Elrevia.Eco.Internal.BoldPersistenceHandleDB
{
  using Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB;
  
  public partial class TBoldPersistenceHandleDB : AbstractPersistenceHandleDB
  {
    internal void SetDatabaseAdapter
    (
      [global::System.Runtime.InteropServices.In]  global::Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter.AbstractDatabaseAdapter adapter
    )
    {
      // Assigns only when the new adapter differs by object.Equals. Setting null when none is set,
      // or setting the same adapter again, leaves bcc untouched.
      if ((!object.Equals((object)bcc, (object)adapter)))
        bcc = adapter;
    }
    
    protected internal override global::Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataBase GetDataBaseInterface()
    {
      // Returns null instead of throwing when no adapter is present; callers that need a database
      // must check for null.
      if ((bcc != (object)null))
        return bcc.DatabaseInterface;
      else
        return null;
    }
    
    protected internal override void SetActive
    (
      global::System.Boolean Value
    )
    {
      // Only switching on requires an adapter, and SetActive(false) always reaches the base.
      // Because the check runs before base.SetActive, the base never receives an activation
      // request without an adapter.
      if ((Value && (DatabaseAdapter == (object)null)))
      {
        string className = global::Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle.ClassName(global::Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as TBoldPersistenceHandleDB.aeo);
        // The sCannotActivateWithoutAdapter message is passed with the class name as its single
        // argument and default flags.
        throw new global::Elrevia.Eco.Internal.BoldDefs.EcoException(global::Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(global::Elrevia.Eco.Internal.BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sCannotActivateWithoutAdapter"), new object[] {className}, default(global::Elrevia.Eco.Internal.BoldDefs.afv));
      }
      
      base.SetActive(Value);
    }
    
    protected internal override void AssertSQLDatabaseconfig
    (
      string Context
    )
    {
      // Unlike SetActive, this check does not depend on the active state: it throws whenever no
      // adapter is set and passes the class name and Context as the two message arguments.
      if ((DatabaseAdapter == (object)null))
      {
        string className = global::Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle.ClassName(global::Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as TBoldPersistenceHandleDB.aeo);
        throw new global::Elrevia.Eco.Internal.BoldDefs.EcoException(global::Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(global::Elrevia.Eco.Internal.BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sNoAdapterAvailable"), new object[] {className, Context}, default(global::Elrevia.Eco.Internal.BoldDefs.afv));
      }
    }
    
    public override global::Elrevia.Eco.Persistence.Configuration.SqlDatabaseConfig get_SQLDatabaseConfig()
    {
      if ((bcc != (object)null))
        return bcc.SQLDatabaseConfig;
      else
        return null;
    }
    
    public TBoldPersistenceHandleDB() 
    {
    }
    
    /// <summary>
    /// Browsable(true) keeps the adapter visible in property designers, and every assignment goes
    /// through SetDatabaseAdapter's equality check.
    /// </summary>
    [global::System.ComponentModel.Browsable(true)]
    public global::Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter.AbstractDatabaseAdapter DatabaseAdapter
    {
      get { return bcc; }
      [param: global::System.Runtime.InteropServices.In]  set { SetDatabaseAdapter(value); }
    }
    
    static TBoldPersistenceHandleDB()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Eco.Internal.BoldPersistenceHandleDB.Unit).TypeHandle);
    }
    
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class aeo : AbstractPersistenceHandleDB.yj
    {
      public aeo()
      {
        FInstanceTypeHandle = typeof(TBoldPersistenceHandleDB).TypeHandle;
        // The parent link is the instance held in AbstractPersistenceHandleDB.yj.caq, matching
        // TBoldPersistenceHandleDB's base class.
        FClassParent = AbstractPersistenceHandleDB.yj.caq;
      }
      
      static aeo()
      {
        cgu = new TBoldPersistenceHandleDB.aeo();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldPersistenceHandleDB).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoldPersistenceHandleDB();
      }
    }
  }
}
