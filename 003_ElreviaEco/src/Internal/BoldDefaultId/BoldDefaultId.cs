/*
 * Defines the default object id, its timestamped variant, and the XML streamer that reads and
 * writes them. The streamer first makes a zeroed id and then fills it, reading the base data
 * before the IdValue sub-node.
 */
using System;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldXMLStreaming;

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
    public TBoldTimestampedDefaultId(int TimeStamp, Int32 TopSortedIndex, Boolean Exact, Int32 DbValue)
        : base(TopSortedIndex, Exact, DbValue)
    {
    }
  }

  internal class TBoldXMLDefaultIdStreamer : TBoldXMLObjectIdStreamer
  {
    public override string get_StreamName() => "BoldDefaultObjectId";

    public override void WriteObject(object Obj, TBoldXMLNode Node)
    {
      base.WriteObject(Obj, Node);
      // Written after the base data. ReadObject reads this node back into fDbValue in the same
      // order.
      Node.WriteSubNodeInteger("IdValue", ((TBoldDefaultID)Obj).AsInteger);
    }

    public override void ReadObject(object Obj, TBoldXMLNode Node)
    {
      base.ReadObject(Obj, Node);
      ((TBoldDefaultID)Obj).fDbValue = Node.ReadSubNodeInteger("IdValue");
    }

    /// <summary>
    /// A zeroed shell that ReadObject fills.
    /// </summary>
    public override object CreateObject() => new TBoldDefaultID(0, false, 0);
  }
}
