/*
 * Declares a class with no fields and no members beyond an empty Initialize. The static
 * constructor runs Initialize once, on first use of the class, so both the constructor and a
 * direct call leave nothing changed.
 */
using Elrevia.Vcl;
using Elrevia.Eco;
using Elrevia.Eco.Internal;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;
using Elrevia.Eco.Internal.BoldDBConst;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldPMConsts;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldPSDescriptions;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldPersistenceController;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldPMapperLists;

namespace Elrevia.Eco.Internal.BoldPersistenceControllerDefault
{
  public class Unit
  {
    /// <summary>
    /// The runtime runs this once, before any static member of this class is first used.
    /// </summary>
    static Unit()
    {
      Initialize();
    }

    /// <summary>
    /// Has no body, so calling it any number of times or in any order is harmless.
    /// </summary>
    public static void Initialize()
    {
    }
  }
}
