using System;
using System.Runtime.Serialization;

namespace Elrevia.Eco.Exceptions
{
  /// <summary>
  /// This is the base exception class for ECO.
  /// </summary>
  [Serializable]
  public class EcoException : System.Exception
  {
    // Auto-generated constructors
    public EcoException (  )
      :base ()
    {}
    /// <summary>
    /// Derived ECO exceptions pass their message and inner exception through these constructors.
    /// </summary>
    public EcoException ( String message)
      :base (message)
    {}
    public EcoException ( String message, System.Exception inner )
      :base (message,inner)
    {}
    /// <summary>
    /// Needed so the exception can be deserialized across remoting or application domain
    /// boundaries.
    /// </summary>
    protected EcoException ( SerializationInfo info, StreamingContext context )
      :base (info, context)
    {}
  }
}
