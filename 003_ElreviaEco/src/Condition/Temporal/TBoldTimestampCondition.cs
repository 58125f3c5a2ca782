using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal.BoldCondition;

namespace Elrevia.Eco.Condition.Temporal
{
  /// <summary>
  /// A TBoldTimestampCondition is an TBoldCondition to use in combination with persistence mappers that supports temporal queries
  /// using timestamped default ids. <BR/>
  /// @see TBoldObjectsTemporal, TBoldCondition
  /// </summary>
  public class TBoldTimestampCondition : TBoldConditionWithClass
  {
  }
}
