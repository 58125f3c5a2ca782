/*
 * Maps the string keywords used in templet files to enum and bool values and back. It uses three
 * static lookup tables that the static constructor fills once. The Is-methods test membership, the
 * Str2-methods convert a keyword, and the reverse methods scan a table for a value. Lookups use
 * Hashtable's default string comparison, so keywords are case-sensitive: create is accepted,
 * Create is not.
 */
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;


namespace Elrevia.Together.DesignPatterns.Core.Templet.IO
{
  internal class TempletDataConverter
  {
    private static Hashtable m_htVariableTypes;
    private static Hashtable m_htActions;
    private static Hashtable m_htUseExistent;

    static TempletDataConverter()
    {
      m_htVariableTypes = new Hashtable();
      m_htActions = new Hashtable();
      m_htUseExistent = new Hashtable();

      // Only these two variable types are known; any other type string fails IsValidVariableType.
      m_htVariableTypes.Add("element", TempletVariableType.TVT_ModelElement);
      m_htVariableTypes.Add("string", TempletVariableType.TVT_String);

      m_htActions.Add("call", TempletStatementAction.Call);
      m_htActions.Add("create", TempletStatementAction.Create);
      m_htActions.Add("modify", TempletStatementAction.Modify);
      m_htActions.Add("createdeepsource", TempletStatementAction.CreateDeepSource);
      m_htActions.Add("let", TempletStatementAction.Let);
      m_htActions.Add("foreach", TempletStatementAction.Foreach);
      m_htActions.Add("endforeach", TempletStatementAction.Endforeach);
      m_htActions.Add("ifdef", TempletStatementAction.Ifdef);
      m_htActions.Add("endifdef", TempletStatementAction.Endifdef);

      m_htUseExistent.Add("true", true);
      m_htUseExistent.Add("false", false);
    }


    public static bool IsValidVariableType(string sValue)
    {
      return m_htVariableTypes.ContainsKey(sValue);
    }

    /// <summary>
    /// Callers check IsValidVariableType first. For an unknown key the Hashtable yields null, and
    /// unboxing null to the enum throws NullReferenceException.
    /// </summary>
    public static TempletVariableType Str2VariableType(string sValue)
    {
      return (TempletVariableType)m_htVariableTypes[sValue];
    }

    /// <summary>
    /// Reverse lookup by a linear scan of the table. It returns the first key whose value equals
    /// enValue, or an empty string when no value matches.
    /// </summary>
    public static string VariableType2Str(TempletVariableType enValue)
    {
      string sValue = "";
      
      IDictionaryEnumerator enu=m_htVariableTypes.GetEnumerator();
      while(enu.MoveNext())
      {
        TempletVariableType enItem=(TempletVariableType)enu.Value;
        if (enItem==enValue)
        {
          sValue=enu.Key as string;
          break;
        }
      }

      return sValue;
    }




    public static bool IsValidAction(string sValue)
    {
      return m_htActions.ContainsKey(sValue);
    }

    public static TempletStatementAction Str2Action(string sValue)
    {
      return (TempletStatementAction)m_htActions[sValue];
    }

    public static string Action2Str(TempletStatementAction enValue)
    {
      string sValue = "";

      IDictionaryEnumerator enu = m_htActions.GetEnumerator();
      while (enu.MoveNext())
      {
        TempletStatementAction enItem = (TempletStatementAction)enu.Value;
        if (enItem == enValue)
        {
          sValue = enu.Key as string;
          break;
        }
      }

      return sValue;
    }


    public static bool IsValidUseExistent(string sValue)
    {
      return m_htUseExistent.ContainsKey(sValue);
    }

    /// <summary>
    /// Same precondition as the other Str2 methods: call only after IsValidUseExistent returns
    /// true.
    /// </summary>
    public static bool UseExistent2bool(string sValue)
    {
      return (bool)m_htUseExistent[sValue];
    }
  }
}
