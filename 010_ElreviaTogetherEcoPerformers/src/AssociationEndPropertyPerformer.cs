/*
 * Reads and writes the properties of an association end in the Eco source model as strings, on
 * behalf of the model element that represents it. Each of the three overrides first resolves the
 * model element to its code element through EcoUtil.FindCodeElement. Any property that
 * PropIsTaggedValue claims is routed to the tagged-value helpers before the name switch is
 * reached. DoCanSetValue checks a trimmed candidate value, and DoSetValue applies it. Values pass
 * through EcoHelperImpl or PropConverter so that each read and write pair uses inverse
 * conversions.
 */
using System;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
  public class AssociationEndPropertyPerformer : SciPropertyPerformer
  {
    #region Construction and Destruction
    public AssociationEndPropertyPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Returns "" when the element is not an Entity, has no association-end code element, or the
    /// property name matches no case. The tagged-value check runs first, so a name claimed by
    /// PropIsTaggedValue is served from tagged values even if a case below also matches it.
    /// </summary>
    protected override String DoGetValue(Element objElement, String sPropertyName)
    {
      string sValue = "";

      Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity = objElement as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
      EcoAssociationEnd scmAssociationEnd = EcoUtil.FindCodeElement(objElement) as EcoAssociationEnd;

      if ((objEntity == null) || (scmAssociationEnd == null))
        return sValue;

      if (PropIsTaggedValue(sPropertyName, scmAssociationEnd))
      {
        sValue = GetTaggedValue(sPropertyName, scmAssociationEnd);
        return sValue;
      }
      switch (sPropertyName)
      {
        case "$name":
          sValue = scmAssociationEnd.Name;
          break;
        case "Alias":
          // Alias has no field of its own and lives under the tagged value "Ts.Alias", the same
          // key that DoSetValue writes.
          sValue = scmAssociationEnd.TaggedValues.GetTaggedValue("Ts.Alias");
          break;
        case "@stereotype":
          sValue = scmAssociationEnd.Stereotype;
          break;
        case "@clientCardinality":
          sValue = scmAssociationEnd.Multiplicity;
          break;
        case "Visibility":
          // DoSetValue reads this string back with AccessToVisibility, the inverse of this
          // conversion.
          sValue = EcoHelperImpl.VisibilityToAccess(scmAssociationEnd.Visibility);
          break;
        case "Navigable":
          // The boolean goes through the PropConverter singleton, and DoSetValue parses it back
          // with Str2Bool.
          sValue = Elrevia.Together.ModelBasics.BasicPerformers.PropConverter.getInstance().Bool2Str(scmAssociationEnd.Navigable);
          break;
        case "@link":
          sValue = EcoHelperImpl.AggregationKindToLinkType(scmAssociationEnd.Aggregation);
          break;
      }
      return sValue;
    }
    protected override Boolean DoCanSetValue(String sPropertyName, String sPropValue, Element objElement)
    {
      Boolean bCanSetValue = true;
      String sNewValue = sPropValue.Trim();
      int nLength = sNewValue.Length;

      EcoAssociationEnd scmAssociationEnd = EcoUtil.FindCodeElement(objElement) as EcoAssociationEnd;

      if (PropIsTaggedValue(sPropertyName, scmAssociationEnd))
        return true;

      switch (sPropertyName)
      {
        case "$name":
          // When no association end is found, a name change keeps the default of true.
          if (scmAssociationEnd != null)
            bCanSetValue = scmAssociationEnd.CanSetName(sNewValue);
          break;
        case "Visibility":
        case "@clientCardinality":
          bCanSetValue = (nLength > 0);
          break;
        case "@stereotype":
          bCanSetValue = true;
          break;
      }
      return bCanSetValue;
    }
    /// <summary>
    /// Unknown property names return false. Tagged-value properties always report success once they
    /// are handed off.
    /// </summary>
    protected override Boolean DoSetValue(String sPropName, String sPropValue, Element objElement)
    {
      Boolean bSetValueSuccess = false;

      String sNewValue = sPropValue.Trim();

      Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity = objElement as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
      EcoAssociationEnd scmAssociationEnd = EcoUtil.FindCodeElement(objElement) as EcoAssociationEnd;

      if ((objEntity == null) || (scmAssociationEnd == null))
        return bSetValueSuccess;

      if (PropIsTaggedValue(sPropName, scmAssociationEnd))
      {
        // This hand-off receives the untrimmed sPropValue, while the switch cases below use the
        // trimmed sNewValue.
        HandleTaggedValue(sPropName, sPropValue, scmAssociationEnd);
        return true;
      }
      switch (sPropName)
      {
        case "Visibility":
          scmAssociationEnd.Visibility = EcoHelperImpl.AccessToVisibility(sNewValue);
          bSetValueSuccess = true;
          break;
        case "$name":
          scmAssociationEnd.Name = sNewValue;
          bSetValueSuccess = true;
          break;
        case "Alias":
          scmAssociationEnd.TaggedValues.SetTaggedValue("Ts.Alias", sNewValue);
          bSetValueSuccess = true;
          break;
        case "@stereotype":
          scmAssociationEnd.Stereotype = sNewValue;
          bSetValueSuccess = true;
          break;
        case "@clientCardinality":
          scmAssociationEnd.Multiplicity = sNewValue;
          bSetValueSuccess = true;
          break;
        case "Navigable":
          scmAssociationEnd.Navigable = Elrevia.Together.ModelBasics.BasicPerformers.PropConverter.getInstance().Str2Bool(sNewValue);
          bSetValueSuccess = true;
          break;
        case "@link":
          // Turns the link-type string into an aggregation kind, which is the inverse of
          // AggregationKindToLinkType in DoGetValue.
          scmAssociationEnd.Aggregation = EcoHelperImpl.LinkTypeToAggregationKind(sNewValue);
          bSetValueSuccess = true;
          break;
      }
      return bSetValueSuccess;
    }
    #endregion
	}
} 
