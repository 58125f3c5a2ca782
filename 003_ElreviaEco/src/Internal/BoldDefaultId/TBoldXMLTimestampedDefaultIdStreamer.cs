/*
 * Streams timestamped default ids, taking every behaviour from the default-id streamer.
 */
using Elrevia.Eco.Internal.BoldId;

namespace Elrevia.Eco.Internal.BoldDefaultId
{
  internal class TBoldXMLTimestampedDefaultIdStreamer : TBoldXMLDefaultIdStreamer
  {
  }
}
