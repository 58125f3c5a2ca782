/*
 * Holds named filter conditions and passes a subject only if the subclass accepts it under every
 * condition, so an empty condition set passes any subject.
 */
using System.Collections;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters
{
  abstract class AbstractUniversalFilter
  {
    private Hashtable m_htConditions = new Hashtable();


    protected AbstractUniversalFilter()
    {
    }


    public void SetCondition(string sName, object objValue)
    {
      // Setting an existing name replaces its value; removing an absent name does nothing.
      m_htConditions[sName] = objValue;
    }


    public void RemoveCondition(string sName)
    {
      m_htConditions.Remove(sName);
    }


    protected bool Check(object objSubject)
    {
      bool bSuccess = true;

      // Stops at the first failing condition. Hashtable order is unspecified, so the order of
      // CheckCondition calls is not fixed.
      IDictionaryEnumerator enu = m_htConditions.GetEnumerator();
      while (enu.MoveNext())
      {
        string sKey = enu.Key as string;
        object objEntry = enu.Value;

        if (!CheckCondition(objSubject, sKey, objEntry))
        {
          bSuccess = false;
          break;
        }
      }

      return bSuccess;
    }


    protected abstract bool CheckCondition(object objSubject, string sConditionName,
      object objConditionValue);
  }
}
