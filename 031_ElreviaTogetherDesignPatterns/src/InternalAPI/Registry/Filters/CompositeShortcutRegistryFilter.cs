/*
 * Combines a shortcut filter with a pattern registry filter. A shortcut passes when the shortcut
 * filter accepts it and, for a PatternTemplet shortcut only, when its target registry item also
 * passes the registry filter. Both filters are created once and exposed so callers can set their
 * conditions.
 */
using System;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters
{
  class CompositeShortcutRegistryFilter : IPatternShortcutRegistryFilter
  {
    private PatternRegistryFilter m_objRegistryFilter;
    private ShortcutRegistryFilter m_objShortcutFilter;


    public CompositeShortcutRegistryFilter()
    {
      m_objRegistryFilter = new PatternRegistryFilter();
      m_objShortcutFilter = new ShortcutRegistryFilter();
    }


    public bool CanPass(IPatternShortcutItem objItem)
    {
      bool bSuccess = false;

      while (true)
      {
        if (!m_objShortcutFilter.CanPass(objItem))
        {
          break;
        }

        // Shortcuts of any other type are not checked against the registry filter.
        if (objItem.Type == PatternShortcutType.PatternTemplet)
        {
          IPatternRegistryItem objTarget = objItem.RegistryItem;
          if (!m_objRegistryFilter.CanPass(objTarget))
          {
            break;
          }
        }

        bSuccess = true;
        break;
      }

      return bSuccess;
    }


    public PatternRegistryFilter RegistryFilter
    {
      get
      {
        return m_objRegistryFilter;
      }
    }


    public ShortcutRegistryFilter ShortcutFilter
    {
      get
      {
        return m_objShortcutFilter;
      }
    }
  }
}
