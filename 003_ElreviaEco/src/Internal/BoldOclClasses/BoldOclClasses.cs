/*
 * Gathers OCL symbol factories in one shared manager, created lazily by Instance() and kept in
 * Unit.symbolFactoryManager. Factories are appended by RegisterSymbolFactory, and
 * InitializeSymbolTable asks each one in registration order to install its symbols into the given
 * dictionary, so a factory must be registered before that call to contribute.
 */
using System.Collections;

namespace Elrevia.Eco.Internal.BoldOclClasses
{
  public class TBoldOclSymbolFactoryManager
  {
    public TBoldOclSymbolFactoryManager() => factories = new ArrayList();

    public void RegisterSymbolFactory(TBoldAbstractOclSymbolFactory factory) => factories.Add(factory);

    public void InitializeSymbolTable(TBoldSymbolDictionary SymTab)
    {
      // The upper bound b is read once, so factories registered while the loop runs are not
      // visited in this pass.
      for (int i = 0, b = factories.Count - 1; i <= b; i++)
        (factories[i] as TBoldAbstractOclSymbolFactory).InstallSymbols(SymTab);
    }

    public static TBoldOclSymbolFactoryManager Instance()
    {
      if (Unit.symbolFactoryManager == null) Unit.symbolFactoryManager = new TBoldOclSymbolFactoryManager();
      return Unit.symbolFactoryManager;
    }

    internal ArrayList factories;
  }

  public abstract class TBoldAbstractOclSymbolFactory
  {
    public TBoldAbstractOclSymbolFactory()
    {
    }

    public abstract void InstallSymbols(TBoldSymbolDictionary SymTab);
  }
}
