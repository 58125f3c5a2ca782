/*
 * Timestamped logging for the persistence mapper code, routed through one shared handler.
 * BoldPMLog and BoldPMLogFmt each prefix the trimmed message with a long timestamp and ": " and
 * pass it on. When BoldPMLogHandler is null, they return without output. The static constructor
 * calls Initialize, which is empty.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Eco;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Eco.Internal.BoldDBConst;
using Elrevia.Eco.Internal.BoldDefaultStreamNames;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldLogHandler;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMapperLists;

namespace Elrevia.Eco.Internal.BoldPMappers
{
  public class Unit
  {
    /// <summary>
    /// Shared by both log methods; this class never assigns it, so logging stays off until other
    /// code sets a handler.
    /// </summary>
    public static TBoldLogHandler BoldPMLogHandler;

    /// <summary>
    /// Starts at -1; nothing in this class reads or changes it.
    /// </summary>
    internal static int UnitState = -1;

    static Unit()
    {
      Initialize();
    }
    
    public static void BoldPMLog([In] String s)
    {
      if (Unit.BoldPMLogHandler != null)
        BoldPMLogHandler.Log(Elrevia.Eco.Internal.BoldUtils.Unit.LongLoggableTimeStamp() + ": " + Elrevia.Eco.Internal.BoldUtils.Unit.Trim(s));
    }
    
    /// <summary>
    /// Only the format text is trimmed before the timestamp goes in front; Args go to LogFmt
    /// unchanged, always as Info.
    /// </summary>
    public static void BoldPMLogFmt([In] String s, [In] params Object[] Args)
    {
      if (Unit.BoldPMLogHandler != null)
        BoldPMLogHandler.LogFmt(Elrevia.Eco.Internal.BoldUtils.Unit.LongLoggableTimeStamp() + ": " + 
          Elrevia.Eco.Internal.BoldUtils.Unit.Trim(s), Args, Logging.LogType.Info);
    }

    public static void Initialize()
    {
    }
  }
}
