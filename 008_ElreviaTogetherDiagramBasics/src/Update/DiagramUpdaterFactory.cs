/*
 * Supplies a new DiagramUpdater on every createUpdater call, as the diagram's IUpdaterFactory.
 */
using Elrevia.Together.OpenAPI3.Diagram;


namespace Elrevia.Together.DiagramBasics.Update
{
  public class DiagramUpdaterFactory : IUpdaterFactory
  {
    public DiagramUpdaterFactory()
    {
    }

    public IElementUpdater createUpdater()
    {
      return new DiagramUpdater();
    }
  }
}
