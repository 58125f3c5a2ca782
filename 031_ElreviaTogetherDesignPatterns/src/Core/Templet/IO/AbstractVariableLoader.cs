/*
 * Base for loaders that read one XML section of variable definitions into a templet. Load takes
 * the first child with the section tag. For each item child it fills Values with the configured
 * attributes, asks the subclass to validate them, and then asks it to add the item. Values is one
 * shared table cleared per item, so subclasses read it only inside DoValidate and DoAddItem.
 * Loading stops at the first item that fails validation; items before it stay added.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.Core.Templet.IO
{
  internal abstract class AbstractVariableLoader
  {
    /// <summary>
    /// Attribute names copied from each item, in the order given to the constructor.
    /// </summary>
    private ArrayList m_arrAttributes = new ArrayList();
    private StringDictionary m_htValues = new StringDictionary();
    private TempletContext m_objContext;
    private TempletImpl m_objTemplet;
    private string m_sSectionTag;
    private string m_sItemTag;


    protected AbstractVariableLoader(TempletContext objContext,
      TempletImpl objTemplet,
      string sSectionTag,
      string sItemTag,
      String[] arrAttributes)
    {
      m_objContext = objContext;
      m_objTemplet = objTemplet;
      m_sSectionTag = sSectionTag;
      m_sItemTag = sItemTag;

      for (int i = 0; i < arrAttributes.Length; i++)
      {
        string sAttribute = arrAttributes[i];
        m_arrAttributes.Add(sAttribute);
      }
    }


    public bool Load(XDocNode xmlParent)
    {
      bool bSuccess = true;

      XDocNodes col = xmlParent.GetChilds(m_sSectionTag);
      // A missing section is not an error: Load returns true with nothing added. Only the first
      // matching section is read.
      if (col.Count > 0)
      {
        XDocNode nodeSection = col[0];

        col = nodeSection.GetChilds(m_sItemTag);
        for (int i = 0; i < col.Count; i++)
        {
          XDocNode nodeItem = col[i];

          LoadValues(nodeItem);
          if (!DoValidate())
          {
            bSuccess = false;
            break;
          }
          DoAddItem();
        }
      }

      return bSuccess;
    }


    private void LoadValues(XDocNode nodeItem)
    {
      // Cleared so that no value of the previous item survives. An absent attribute is stored as
      // an empty string rather than left out.
      m_htValues.Clear();

      for (int i = 0; i < m_arrAttributes.Count; i++)
      {
        string sAttribute = (string)m_arrAttributes[i];
        string sValue = nodeItem.GetAttribute(sAttribute, "");
        m_htValues[sAttribute] = sValue;
      }
    }


    protected abstract bool DoValidate();

    protected abstract void DoAddItem();


    protected TempletImpl TempletRef
    {
      get
      {
        return m_objTemplet;
      }
    }


    protected StringDictionary Values
    {
      get
      {
        return m_htValues;
      }
    }


    protected TempletContext ContextRef
    {
      get
      {
        return m_objContext;
      }
    }
  }
}
