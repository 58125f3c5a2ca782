using System;
using Elrevia.Eco.Internal.BoldId.BoldBuffer;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Resources;
using Elrevia.Eco.Utils;

namespace Elrevia.Eco.Internal.BoldDefaultId
{
  public class TBoldDefaultID : TBoldExternalObjectID
  {
    public TBoldDefaultID(int TopSortedIndex, bool Exact, Int32 DbValue)
        : base(TopSortedIndex, Exact, DbValue)
    {
    }
  }

  public class TBoldTimestampedDefaultId : TBoldDefaultID
  {
    /// <summary>
    /// TimeStamp is accepted but not passed to the base or stored; only the id parts reach the
    /// base.
    /// </summary>
    public TBoldTimestampedDefaultId(int TimeStamp, Int32 TopSortedIndex, Boolean Exact, Int32 DbValue)
        : base(TopSortedIndex, Exact, DbValue)
    {
    }
  }

  internal class TBoldXMLDefaultIdStreamer : TBoldXMLObjectIdStreamer
  {
  }
}
