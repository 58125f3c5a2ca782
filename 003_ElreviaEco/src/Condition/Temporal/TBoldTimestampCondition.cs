using Elrevia.Eco.PCTInterfaces;
using Elrevia.Eco.ObjectLocator;
using Elrevia.Eco.SystemModel;
using Elrevia.Eco.SystemModelAccess;
using Elrevia.Eco.TransmittableException;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Framework;
using Elrevia.Eco.Utils;
using Elrevia.Eco.Utils.events;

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
