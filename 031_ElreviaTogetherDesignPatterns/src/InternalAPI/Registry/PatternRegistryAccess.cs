namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
  /// <summary>
  /// Provides access points to the pattern and shortcut registries.
  /// </summary>
  internal class PatternRegistryAccess
  {

    private static IPatternRegistry m_objRegistry = null;
    private static IPatternShortcutRegistry m_objShortcutRegistry = null;


    public static IPatternRegistry PatternRegistry
    {
      /// <summary>
      /// Gets the instance of the pattern registry.
      /// </summary>
      get
      {
        return m_objRegistry;
      }
    }


    /// <summary>
    /// Only the first non-null registry is kept; later calls have no effect. Until it is set,
    /// PatternRegistry returns null.
    /// </summary>
    public static void SetPatternRegistry(IPatternRegistry objRegistry)
    {
      if (m_objRegistry == null)
      {
        m_objRegistry = objRegistry;
      }
    }



    public static IPatternShortcutRegistry ShortcutRegistry
    {
      /// <summary>
      /// Gets the instance of the shortcut registry.
      /// </summary>
      get
      {
        return m_objShortcutRegistry;
      }
    }


    /// <summary>
    /// Same first-set rule as SetPatternRegistry.
    /// </summary>
    public static void SetShortcutRegistry(IPatternShortcutRegistry objShortcutRegistry)
    {
      if (m_objShortcutRegistry == null)
      {
        m_objShortcutRegistry = objShortcutRegistry;
      }
    }
  }
}
