using System;
using Elrevia.Eco.Exceptions;

namespace Elrevia.Eco.Exceptions
{
  /// <summary>
  /// Base class for all Ocl evaluation errors or related errors
  /// </summary>
  [Serializable]
  public abstract class EcoOclErrorException : EcoException
  {
    /// <summary>
    /// Position in the expression where the error occured.<br/>
    /// This property will return -1, if the position is not set.
    /// </summary>
    public abstract int Position { get; }
    /// <summary>
    /// Expression that was subject for the evaluation error.<br/>
    /// This property will return null, if the expression isn't available
    /// at the stage the error was reported.
    /// </summary>
    public abstract string Expression { get; }
    /// <summary>
    /// Admits weather the exception is for an internal error or not.<br/>
    /// If <code>true</code> the matter refers to a bug report.
    /// </summary>
    public abstract bool InternalError { get; }

    /// <summary>
    /// Constructor created for Ocl error exceptions.
    /// </summary>
    /// <param name="message">Message for the exception</param>
    protected EcoOclErrorException(string message)
      : base(message)
    { }
  }
}
