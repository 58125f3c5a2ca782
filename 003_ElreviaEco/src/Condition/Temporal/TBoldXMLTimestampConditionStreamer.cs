using Elrevia.Eco.Condition.Temporal;
using Elrevia.Eco.Internal.BoldCondition;

namespace Elrevia.Eco.Condition.Temporal
{
  /// <summary>
  /// This is a TBoldConditionXMLStreamer for TBoldTimestampCondition. <BR/>
  /// Handles serialization/deserialization of objects of type TBoldTimestampCondition to/from XML.<BR/>
  /// <BR/>
  /// This XMLStreamer is automatically created by the TBoldConditionXMLStreamer-type declared in TBoldTimestampCondition,
  /// and does not have to be manually created for any reason.
  /// </summary>
  internal class TBoldXMLTimestampConditionStreamer : TBoldXMLConditionWithClassStreamer
  {
  }
}
