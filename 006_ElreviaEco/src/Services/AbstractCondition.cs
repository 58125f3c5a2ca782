namespace Elrevia.Eco.Services
{
  /// <summary>
  /// Abstraction of a dynamic condition. Makes it possible from one class to create conditions
  /// for different databases - the class can then query the object specifying the
  /// condition.
  /// </summary>
  public class AbstractCondition
  {
    /// <summary>
    /// Auto-generated constructor
    /// </summary>
    public AbstractCondition()
    {
    }
  }
}
