using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldDefaultId;

namespace Elrevia.Eco.Internal.BoldDefaultId
{
  // Runtime packages always have to have initialization sections to be loaded.
  /// <summary>
  /// Enables this package to be referenced in a deployment project
  /// </summary>
  public class TBoldDefaultIdXMLStreamersInitialization
  {
    /// <summary>
    /// Constructor. Empty because .NET needs this value.
    /// </summary>
    public TBoldDefaultIdXMLStreamersInitialization(){}     

    public static void RegisterStreamers(kb Self) =>
      Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamerRegistry.MainStreamerRegistry(Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamerRegistry.en.bgz).RegisterStreamer(new TBoldXMLDefaultIdStreamer());

    public class kb : Elrevia.Delphi.System.ClassReference
    {
      public static readonly kb bmk = new kb();
      public kb() { FInstanceTypeHandle = typeof(TBoldDefaultIdXMLStreamersInitialization).TypeHandle; }
    }
  }
}
