/*
 * Exposes the properties of an attribute in the Eco source model as strings and applies edits back
 * to it. The factory hands out a new AttributePropertyPerformer on each call. Each override
 * resolves the code element with EcoUtil.FindCodeElement and sends tagged-value properties to the
 * base helpers before switching on the name. DoCanSetValue holds the keyword and emptiness checks
 * for type names. DoSetValue repeats only the identifier and name checks, and it turns any
 * exception into a false result.
 */
using System;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
  public class AttributePropertyPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public AttributePropertyPerformerFactory()
    {
    }
    #endregion

    /// <summary>
    /// Each call builds a fresh performer, so no state is shared between uses.
    /// </summary>
    public Performer createPerformer()
    {
      return new AttributePropertyPerformer();
    }
  }

  public class AttributePropertyPerformer : SciPropertyPerformer
  {
    #region Construction and Destruction
    public AttributePropertyPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Only an attribute code element is needed here; there is no Entity type test. Missing
    /// attributes and unknown names both give "".
    /// </summary>
    protected override String DoGetValue(Element objElement, String sPropertyName)
    {
      String sValue = "";

      EcoAttribute scmAttribute = EcoUtil.FindCodeElement(objElement) as EcoAttribute;

      if (scmAttribute == null)
        return "";

      if (PropIsTaggedValue(sPropertyName, scmAttribute))
        return GetTaggedValue(sPropertyName, scmAttribute);

      switch (sPropertyName)
      {
        case "$name":
          sValue = scmAttribute.Name;
          break;
        case "TypeName":
          sValue = scmAttribute.Type;
          break;
        case "InitialValue":
          sValue = scmAttribute.InitialValue;
          break;
        case "Visibility":
          sValue = EcoHelperImpl.VisibilityToAccess(scmAttribute.Visibility);
          break;
        case "Alias":
          sValue = scmAttribute.TaggedValues.GetTaggedValue("Ts.Alias");
          break;
        case "@stereotype":
          sValue = scmAttribute.Stereotype;
          break;
      }
      return sValue;
    }
    /// <summary>
    /// Trimming happens before any check, so "  x  " is judged as "x". Names without a case keep
    /// the default of true.
    /// </summary>
    protected override Boolean DoCanSetValue(String sPropertyName, String sPropValue, Element objElement)
    {
      Boolean bCanSetValue = true;
      String sNewValue = sPropValue.Trim();
      int nLength = sNewValue.Length;

      EcoAttribute scmAttribute = EcoUtil.FindCodeElement(objElement) as EcoAttribute;

      if (PropIsTaggedValue(sPropertyName, scmAttribute))
        return true;

      switch (sPropertyName)
      {
        case "InitialValue":
        case "@stereotype":
        case "Alias":
          bCanSetValue = true;
          break;
        // These properties are accepted only when something remains after trimming; "   " has
        // length 0 and is refused.
        case "Visibility":
        case "Static":
        case "Const":
          bCanSetValue = (nLength > 0);
          break;
        // The keywords class, struct and interface and the empty string are refused before the
        // identifier test. For example, " struct " trims to "struct" and fails, while " int "
        // trims to "int" and IsValidIdentifier decides.
        case "TypeName":
          {
            //Check if it is valid identifier
            if ((sNewValue == "class") || (sNewValue == "struct") || (sNewValue == "interface") || (sNewValue == ""))
            {
              bCanSetValue = false;
              // This break leaves the switch directly from inside the block.
              break;
            }
            else
              bCanSetValue = scmAttribute.IsValidIdentifier(sNewValue);
          }
          break;
        // "struct" is refused outright. Other names go to CanSetName, and if no attribute is found
        // the result stays true.
        case "$name":
          {
            if (sNewValue == "struct")
              bCanSetValue = false;
            else if (scmAttribute != null)
              bCanSetValue = scmAttribute.CanSetName(sNewValue);
          }
          break;
      }
      return bCanSetValue;
    }
    protected override Boolean DoSetValue(String sPropName, String sPropValue, Element objElement)
    {
      Boolean bSetValueSuccess = false;

      String sNewValue = sPropValue.Trim();

      EcoAttribute scmAttribute = EcoUtil.FindCodeElement(objElement) as EcoAttribute;

      // Any exception from a setter or converter is caught here. Because each success flag is set
      // only after its assignment, a case that throws reports false.
      try
      {
        if (PropIsTaggedValue(sPropName, scmAttribute))
        {
          // Unlike the association-end performer, the trimmed value is passed here.
          HandleTaggedValue(sPropName, sNewValue, scmAttribute);
          return true;
        }

        switch (sPropName)
        {
          case "Visibility":
            scmAttribute.Visibility = EcoHelperImpl.AccessToVisibility(sNewValue);
            bSetValueSuccess = true;
            break;
          case "Alias":
            scmAttribute.TaggedValues.SetTaggedValue("Ts.Alias", sNewValue);
            bSetValueSuccess = true;
            break;
          case "@stereotype":
            scmAttribute.Stereotype = sNewValue;
            bSetValueSuccess = true;
            break;
          case "InitialValue":
            scmAttribute.InitialValue = sNewValue;
            bSetValueSuccess = true;
            break;
          case "TypeName":
            {
              // The keyword and empty-string checks live only in DoCanSetValue. Here a
              // non-identifier simply leaves the type unchanged and returns false.
              if (!scmAttribute.IsValidIdentifier(sNewValue))
                break;

              scmAttribute.Type = sNewValue;
              bSetValueSuccess = true;
              break;
            }
          case "$name":
            {
              // A name that CanSetName rejects leaves the attribute untouched and the call returns
              // false.
              if (scmAttribute.CanSetName(sNewValue))
              {
                scmAttribute.Name = sNewValue;
                bSetValueSuccess = true;
              }
              break;
            }
        }


      }
      catch (Exception)
      {
      }

      return bSetValueSuccess;
    }
    #endregion
	}
} 
