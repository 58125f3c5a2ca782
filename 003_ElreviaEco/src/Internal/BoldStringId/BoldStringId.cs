/*
 * Gives objects string-valued IDs and lets them be written to and read from XML. TBoldStringID
 * wraps a dbValue string; it compares by exact type plus an ordinal string match, hashes through
 * Unit.a, and keeps its value when cloned under a new class index. The streamer writes the base
 * object-ID data followed by an IdValue sub-node, and reads them back in the same order.
 * RegisterStreamers adds this streamer to the main registry, with Unit.cns making repeated calls
 * register it only once.
 */
using System;
using System.ComponentModel;
using Elrevia.Eco.Internal;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldXMLStreaming;

namespace Elrevia.Eco.Internal.BoldStringId
{
  public class TBoldStringIdXMLStreamersInitialization
  {
    public class yr : Elrevia.Delphi.System.ClassReference
    {
      public static readonly yr cay = new yr();
      public yr() { FInstanceTypeHandle = typeof(TBoldStringIdXMLStreamersInitialization).TypeHandle; }
    }

    public static void RegisterStreamers(yr Self)
    {
      if (!Unit.cns)
      {
        TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldXMLStreamerRegistry.en.bgz).RegisterStreamer(new TBoldXMLStringIdStreamer());
        Unit.cns = true;
      }
    }
  }

  internal class TBoldXMLStringIdStreamer : TBoldXMLObjectIdStreamer
  {
    public override string get_StreamName() => "BoldStringObjectId";

    public override void WriteObject(object Obj, TBoldXMLNode Node)
    {
      base.WriteObject(Obj, Node);
      // A hard cast, so an object that is not a TBoldStringID throws here after the base data has
      // already been written.
      Node.WriteSubNodeString("IdValue", ((TBoldStringID)(Obj)).dbValue);
    }

    public override void ReadObject(object Obj, TBoldXMLNode Node)
    {
      base.ReadObject(Obj, Node);
      // The base data has already been read into Obj before this type check runs.
      if (!(Obj is TBoldStringID)) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
      (Obj as TBoldStringID).dbValue = Node.ReadSubNodeString("IdValue");
    }

    /// <summary>
    /// The blank ID (index 0, not exact, empty value) is a shell that ReadObject then fills from
    /// the IdValue node.
    /// </summary>
    public override object CreateObject() => new TBoldStringID(0, false, "");
  }

  public class TBoldStringID : TBoldExternalObjectID
  {
    public override string get_StreamName() => "BoldStringObjectId";

    public TBoldStringID(int TopSortedIndex, bool Exact, string DbValue)
      : base(TopSortedIndex, Exact)
    {
      dbValue = DbValue;
    }

    public override uint GetHash() => Unit.a(dbValue);

    public override Elrevia.Eco.Internal.BoldId.TBoldObjectId CloneWithClassId(int TopSortedIndex, bool Exact) => new Elrevia.Eco.Internal.BoldStringId.TBoldStringID(TopSortedIndex, Exact, dbValue);

    public override bool GetIsEqual(Elrevia.Eco.Internal.BoldId.TBoldObjectId MatchID)
    {
      // Null and empty values count as equal, case matters ("A" differs from "a"), and a subclass
      // instance never matches because the runtime types must be identical.
      return (MatchID != null) && object.Equals(MatchID.GetType(), typeof(TBoldStringID)) && (0 == string.CompareOrdinal(dbValue ?? "", ((TBoldStringID)(object)MatchID).dbValue ?? ""));
    }

    public override string GetAsString() => dbValue;

    [BrowsableAttribute(false)]
    public string AsString => GetAsString();

    internal string dbValue;
  }
}
