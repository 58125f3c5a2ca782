/*
 * Pairs EAbort, a System.Exception subclass, with the class reference db. db records EAbort's
 * handle, stores one instance in bfo before forcing EAbort's static initializer, and offers
 * virtual factories matching the three constructors.
 */
namespace Elrevia.Eco.Internal.BoldUtils
{
  public partial class EAbort : System.Exception
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class db : __na21253d601aa31a4612b438b
    {
      public db()
      {
        // No FClassParent is assigned, so db is the root of its own chain.
        FInstanceTypeHandle = typeof(EAbort).TypeHandle;
      }
      
      static db()
      {
        bfo = new EAbort.db();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EAbort).TypeHandle);
      }
      
      public virtual object __n44d8890f883820620ec58307()
      {
        return new EAbort();
      }
      
      public virtual object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EAbort(message);
      }
      
      public virtual object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception innerException
      )
      {
        // Passes message and innerException unchanged to EAbort's two-argument constructor.
        return new EAbort(message, innerException);
      }
    }
  }
}
