using Elrevia.Eco.Condition;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Persistence;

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
