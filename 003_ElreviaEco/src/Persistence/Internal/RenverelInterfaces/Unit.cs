/*
 * Declares a class whose static constructor calls an empty Initialize, so first use or any direct
 * call changes no state.
 */
using Elrevia.Vcl;
using Elrevia.Eco;
using Elrevia.Eco.Internal.BoldCommonConst;
using Elrevia.Eco.Internal.BoldPMDefs;
using Elrevia.Eco.Persistence.Internal.ADONETInterfaces;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldLogHandler;

namespace Elrevia.Eco.Persistence.Internal.RenverelInterfaces
{
  public class Unit
  {
    static Unit()
    {
      Initialize();
    }

    public static void Initialize()
    {
    }
  }
}
