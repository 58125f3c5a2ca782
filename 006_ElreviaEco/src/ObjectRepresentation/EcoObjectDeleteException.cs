using System;
using System.Runtime.Serialization;
using Elrevia.Eco.Exceptions;

namespace Elrevia.Eco.ObjectRepresentation
{
	/// <summary>
	/// Exception thrown if a delete operation has been aborted because of a
  /// validation error.
	/// </summary>
  [Serializable]
  public class EcoObjectDeleteException : EcoException
	{
    // Auto-generated constructors
    public EcoObjectDeleteException (  )
      : base ()
    {}
    public EcoObjectDeleteException ( String message)
      : base (message)
    {}
    public EcoObjectDeleteException ( String message, Exception inner)
      : base(message, inner)
    {}
    /// <summary>
    /// Required by the Serializable attribute so the exception can be deserialized.
    /// </summary>
    protected EcoObjectDeleteException ( SerializationInfo info, StreamingContext context)
      : base(info, context)    
    {}
	}
}
