using Elrevia.Eco.Condition;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.ObjectLocator;
using Elrevia.Eco.PCTInterfaces;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.SystemModel;
using Elrevia.Eco.TransmittableException;
using Elrevia.Eco.Persistence.Query;

namespace Elrevia.Eco.Condition.Temporal
{
  /// <summary>
  /// Streams change point conditions; derives from the plain condition streamer because the
  /// condition carries no class.
  /// </summary>
  internal class TBoldXMLChangePointConditionStreamer : TBoldXMLConditionStreamer
  {
  }
  /// <summary>
  /// A condition representing a time point for when we want to query object lists with a temporal domain.
  /// </summary>
  public class TBoldChangePointCondition : TBoldCondition
  {
  }
}
