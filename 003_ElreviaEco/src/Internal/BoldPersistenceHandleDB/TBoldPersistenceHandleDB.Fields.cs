namespace Elrevia.Eco.Internal.BoldPersistenceHandleDB
{
  // The handle's database adapter and its class reference's shared instance, which its methods name.
  public partial class TBoldPersistenceHandleDB
  {
    internal global::Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter.AbstractDatabaseAdapter bcc;

    public partial class aeo
    {
      public static aeo cgu;
    }
  }
}
