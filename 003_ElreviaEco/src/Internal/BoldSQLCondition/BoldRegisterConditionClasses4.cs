using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Internal.BoldSQLCondition;

// Runtime packages always have to have initialization sections to be loaded.
namespace Elrevia.Eco.Internal.BoldSQLCondition
{
  /// <summary>
  /// like the old initialization section
  /// </summary>
  public class TBoldSqlConditionXMLStreamersInitialization
  {
    /// <summary>
    /// The old runtime initialization section
    /// </summary>
    public TBoldSqlConditionXMLStreamersInitialization()
    {
    }

    /// <summary>Registers the SQL condition's streamer in the main registry (the start-up calls it).</summary>
    public static void RegisterStreamers(ju Self) =>
      Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamerRegistry.MainStreamerRegistry(Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamerRegistry.en.bgz).RegisterStreamer(new TBoldXMLSQLConditionStreamer());

    public class ju : Elrevia.Delphi.System.ClassReference
    {
      public static readonly ju bmd = new ju();
      public ju() { FInstanceTypeHandle = typeof(TBoldSqlConditionXMLStreamersInitialization).TypeHandle; }
    }
  }
  /// <summary>
  /// This is a TBoldConditionXMLStreamer for TBoldSQLCondition. <BR/>
  /// Handles serialization/deserialization of objects of type TBoldSQLCondition to/from XML.<BR/>
  /// <BR/>
  /// This XMLStreamer is automatically created by the TBoldConditionXMLStreamer-type declared in TBoldSQLCondition,
  /// and does not have to be manually created for any reason.
  /// </summary>
  public class TBoldXMLSQLConditionStreamer : TBoldXMLConditionWithClassStreamer
  {
    public override string get_StreamName() => "SQLCondition";
    public override object CreateObject() => new TBoldSQLCondition();
  }

  /// <summary>
  /// A TBoldSQLCondition is an TBoldCondition providing persistence-specific context for persistence-specific Conditions (e.g. TBoldSQLConditions)
  /// </summary>
  public class TBoldSQLCondition : TBoldConditionWithClass
  {
    public override string get_StreamName() => "SQLCondition";
  }

}
