/*
 * Pairs TBoldFlaggedObject with the nested class reference ci. ci records TBoldFlaggedObject's
 * type handle, stores one instance of itself in bev before forcing TBoldFlaggedObject's static
 * initializer, and has a virtual factory that returns a new TBoldFlaggedObject.
 */
namespace Elrevia.Eco.Internal.BoldBase
{
  public partial class TBoldFlaggedObject
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class ci : __na21253d601aa31a4612b438b
    {
      public ci()
      {
        FInstanceTypeHandle = typeof(TBoldFlaggedObject).TypeHandle;
      }
      
      static ci()
      {
        bev = new TBoldFlaggedObject.ci();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldFlaggedObject).TypeHandle);
      }
      
      public virtual object __n44d8890f883820620ec58307()
      {
        return new TBoldFlaggedObject();
      }
    }
  }
}
