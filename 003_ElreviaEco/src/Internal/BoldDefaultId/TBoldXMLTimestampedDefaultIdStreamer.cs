using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldXMLStreamers;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Utils;

namespace Elrevia.Eco.Internal.BoldDefaultId
{
  /// <summary>
  /// Reuses the default id streamer for timestamped ids.
  /// </summary>
  internal class TBoldXMLTimestampedDefaultIdStreamer : TBoldXMLDefaultIdStreamer
  {
  }
}
