/*
 * Runs the static set-up of many other units' Unit classes in a fixed order, then calls an empty
 * initialization hook. Each RunClassConstructor call makes the runtime execute that type's static
 * constructor if it has not run yet, so the sequence of calls sets the order in which those units
 * initialize. The class holds no state, and that ordering is all it does.
 */
namespace Elrevia.Eco.AbstractEcoSpace {
  using System.Runtime.CompilerServices;
  using Elrevia.Delphi;
  using Elrevia.Eco.Internal.BoldPersistenceHandle;
  using Elrevia.Vcl.Classes;
  using Elrevia.Eco.Internal.BoldBase;
  using Elrevia.Eco.Internal.BoldUtils;
  using Elrevia.Eco.Internal.BoldMeta;
  using Elrevia.Eco.Internal.BoldRegionDefinitions;
  using Elrevia.Eco.Internal.BoldSystem;
  using Elrevia.Eco.Internal.BoldRegionDefinitionParser;
  using Elrevia.Eco.Internal.BoldHandlesConst;
  using Elrevia.Eco.Internal.BoldDefs;
  using Initialize = Elrevia.Eco.Initialize;
  using Elrevia.Eco.ModelValidator;
  using Elrevia.Eco.ModelValidatorOcl;
  using Elrevia.Eco.Internal.BoldSystemRT;
  using Elrevia.Eco.Internal.BoldLockRegions;
  using Elrevia.Eco.MoldModelProvider;
  using Elrevia.Eco.ReflectionReader;
  using Elrevia.Eco.Internal.BoldDefaultTaggedValues;
  using Elrevia.Eco.Internal.BoldPersistenceController;
  using Elrevia.Eco.Internal.BoldElements;
  public class Unit {
    /// <summary>
    /// The runtime invokes this once, on first use of the class, so every unit listed below is
    /// initialized before any static member here is reached.
    /// </summary>
    static Unit() {
      // A type whose class constructor has already run is skipped, so a unit that also appears in
      // another unit's list, such as the system unit, initializes only once.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceHandle.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldRegionDefinitions.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldRegionDefinitionParser.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHandlesConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Initialize.Unit).TypeHandle);
      // AbstractModelValidator is forced just before ModelValidator, so the later request for it
      // from ModelValidator's own constructor finds it already done.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.AbstractModelValidator.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.ModelValidator.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.ModelValidatorOcl.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLockRegions.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.MoldModelProvider.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.ReflectionReader.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceController.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
      // Called last, once the listed class constructors have been run.
      _InitializationCode();
    }

    public static void _InitializationCode() {
    }
  }
}
