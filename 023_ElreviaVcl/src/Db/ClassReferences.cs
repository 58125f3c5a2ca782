/*
 * Gives TClientEntry and TDBBufferList each a class-reference object holding the outer type's
 * runtime handle. Each nested class's static constructor builds its shared Instance and then runs
 * the outer type's static constructor if it has not run yet.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db
{
  public partial class TClientEntry
  {
    /// <summary>
    /// Class reference for TClientEntry.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ClientEntryClassRef : ClassReference
    {
      public static ClientEntryClassRef Instance;
      public ClientEntryClassRef()
      {
        FInstanceTypeHandle = typeof(TClientEntry).TypeHandle;
      }
      static ClientEntryClassRef()
      {
        Instance = new ClientEntryClassRef();
        // Forcing the type initializer here means TDBBufferList is set up before any code reaches
        // it through this reference.
        RuntimeHelpers.RunClassConstructor(typeof(TClientEntry).TypeHandle);
      }
    }
  }

  public partial class TDBBufferList
  {
    /// <summary>
    /// Class reference for TDBBufferList.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class BufferListClassRef : ClassReference
    {
      public static BufferListClassRef Instance;
      public BufferListClassRef()
      {
        FInstanceTypeHandle = typeof(TDBBufferList).TypeHandle;
      }
      static BufferListClassRef()
      {
        Instance = new BufferListClassRef();
        RuntimeHelpers.RunClassConstructor(typeof(TDBBufferList).TypeHandle);
      }
    }
  }
}
