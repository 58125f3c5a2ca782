namespace Elrevia.Eco.IDEUtils
{
  ///<summary>
  ///Registrations methods for use by installers of the IDE
  ///</summary>
  public class Register
  {
    ///<summary>
    ///Sets the product edition used by the IDE integration.
    ///</summary>
    ///@end_user
    public static void IDERegister()
    {
        // Always selects the Cap edition; callers cannot choose another edition through this entry
        // point.
        EcoOptions.SetSku(EcoOptions.SKU.Cap);
    }
  }
}
