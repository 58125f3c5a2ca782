/*
 * Reads, validates and writes the properties of association links against the mapped Eco
 * association. SciPropertyPerformer supplies shared helpers: property names beginning with "[TV]"
 * address tagged values, and names beginning with "[TV][Client]" or "[TV][Supplier]" address
 * tagged values on an association end. It also offers lookups of a link's first participant in a
 * role. AssociationLinkPropertyPerformer overrides get, can-set and set. Each of these first maps
 * the element to an EcoAssociation, routes tagged-value names to the helpers, then switches on the
 * property name to reach the association or one of its ends. The file also holds the factory for
 * association-end property performers.
 */
using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;

using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;

namespace Elrevia.Together.EcoPerformers.Basics
{
    /// <summary>
    /// Base Performer implementation for Source Code Interchange (SCI)
    /// </summary>
    public abstract class SciPropertyPerformer : BasicPropertyPerformer
    {
        #region Public Methods

        public SciPropertyPerformer()
        {

        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// The base returns null for every property; subclasses override this to read real values.
        /// </summary>
        protected override string DoGetValue(OpenAPI3.Model.Elements.Element objElement, string sPropertyName)
        {
            string value = null;
            return value;
        }

        /// <summary>
        /// Only the name prefix decides; the element is not examined. For example, "[TV]author" is
        /// a tagged value and "$name" is not.
        /// </summary>
        protected bool PropIsTaggedValue(String sPropName, EcoElement element)
        {
            return sPropName.StartsWith("[TV]");
        }

        protected void HandleTaggedValue(String sPropName, String sPropValue, EcoElement element)
        {
            if (PropIsTaggedValue(sPropName, element))
            {
                // Substring(4) drops the four-character "[TV]" prefix, so "[TV]author" sets the
                // tagged value "author".
                element.TaggedValues.SetTaggedValue(
                    sPropName.Substring(4), sPropValue);
            }
        }
        protected String GetTaggedValue(String sPropName, EcoElement element)
        {
            if (PropIsTaggedValue(sPropName, element))
            {
                return element.TaggedValues.GetTaggedValue(
                    sPropName.Substring(4));

            }
            // Names without the prefix read as an empty string rather than null.
            return "";
        }

        protected bool PropIsSubTaggedValue(String sPropName, string subname, EcoElement element)
        {
            // For subname "Client" this matches names starting with "[TV][Client]". Such names
            // also pass PropIsTaggedValue, so callers must test the sub form first.
            return sPropName.StartsWith("[TV][" + subname + "]");
        }

        protected String GetSubTaggedValue(String sPropName, string subname, EcoElement element)
        {
            if (PropIsSubTaggedValue(sPropName, subname, element))
            {
                // Skips "[TV]", the subname and its two brackets. For "[TV][Client]note" with
                // subname "Client", 4 + 6 + 2 = 12 characters are dropped, leaving "note".
                return element.TaggedValues.GetTaggedValue(
                                    sPropName.Substring(4 + subname.Length + 2));
            }
            return "";
        }

        protected void HandleSubTaggedValue(String sPropName, String sPropValue, string subname, EcoElement element)
        {
            if (PropIsSubTaggedValue(sPropName, subname, element))
            {
                // Uses the same offset as GetSubTaggedValue, so a value written here reads back
                // under the same key.
                element.TaggedValues.SetTaggedValue(
                    sPropName.Substring(4 + subname.Length + 2), sPropValue);
            }
        }

        /// <summary>
        /// Property changed
        /// </summary>
        /// <param name="sPropName"></param>
        /// <param name="sPropValue"></param>
        /// <param name="objElement"></param>
        /// <returns></returns>
        protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
        {
            // The base accepts no property change; subclasses override this to apply values.
            bool bResult = false;
            return bResult;
        }

        /// <summary>
        /// Is adding allowed?
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override bool DoCanAddProperty(Element element)
        {
            // Adding properties is never allowed: the result is false whatever the lookup finds.
            bool bAdd = false;
            EcoUtil.FindCodeElement(element);
            try
            {
                bAdd = false;
            }
            catch (Exception) { }
            return bAdd;
        }

        /// <summary>
        /// Get the properties for the specific element from the property name.
        /// </summary>
        /// <param name="objElement">element to get the properties for</param>
        /// <param name="sPropertyName">property name</param>
        /// <returns></returns>
        protected override PropertyEnumeration DoProperties(Element objElement, string sPropertyName)
        {
            // A null or empty name falls back to the base enumeration. Any other name yields an
            // empty enumeration, since no entries are added to alProperties.
            if (sPropertyName == null || String.Empty.Equals(sPropertyName))
            {
                return base.DoProperties(objElement, sPropertyName);
            }

            ArrayList alProperties = new ArrayList();
            PropertyEnumeration enumeration = null;

            EcoUtil.FindCodeElement(objElement);
            enumeration = EnumerationConverter.CreatePropertyEnumeration(alProperties);

            return enumeration;
        }

        protected bool IsReadOnly(Element objElement)
        {
            return false;
        }

        /// <summary>
        /// Unlike FindLinkParticipant, this takes the first participant whenever the role has any,
        /// even if several exist, and returns its Eco element or null.
        /// </summary>
        protected EcoElement FindCodeParticipant(Element objLink, String sRole)
        {
            EcoElement objParticipant = null;
            Entity lnk = objLink as Entity;
            if (lnk != null)
            {
                ElementEnumeration oParticipants = lnk.participants(sRole);
                if (oParticipants.hasMoreElements())
                {
                    Element oParticipant = oParticipants.next();
                    objParticipant = EcoUtil.FindCodeElement(oParticipant);
                }
            }
            return objParticipant;
        }

        /// <summary>
        /// Returns the first model participant in sRole without mapping it to Eco. The result is
        /// null when the element is not an Entity or the role is empty.
        /// </summary>
        protected Element GetLinkParticipant(Element objLink, String sRole)
        {
            Element objParticipant = null;

            Entity lnk = objLink as Entity;
            if (lnk != null)
            {
                ElementEnumeration objParticipants = lnk.participants(sRole);
                if (objParticipants.hasMoreElements())
                {
                    objParticipant = (Element)objParticipants.next();
                }
            }
            return objParticipant;
        }


        #endregion Protected Methods

    }

}

namespace Elrevia.Together.EcoPerformers
{
    using Elrevia.Together.ModelBasics.BasicPerformers;
    using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Utils.Enums;
    using Elrevia.Together.OpenAPI3.Model.Enums;
    using System.Collections;
    using Elrevia.Together.EcoPerformers.Basics;

    using Elrevia.Together.EcoSourceModel;

    /// <summary>
    /// Summary description for AssociationLinkPropertyPerformer.
    /// </summary>
    public class AssociationLinkPropertyPerformer : SciPropertyPerformer
    {
        #region Constructors

        public AssociationLinkPropertyPerformer()
            : base()
        {
        }

        #endregion Constructors
        #region Protected Methods

        protected override string DoGetValue(Element objElement, string sPropertyName)
        {

            string sValue = "";
            Entity objLink = objElement as Entity;
            // The lookup casts with as, so elements mapped to other Eco kinds give null here.
            EcoAssociation ecoLink = EcoUtil.FindCodeElement(objElement) as EcoAssociation;
            // Either a non-Entity element or one without a mapped EcoAssociation reads as an empty
            // string for every property.
            if ((objLink == null) || (ecoLink == null))
            {
                return sValue;
            }

            // Tagged-value names are answered before the switch and return immediately, so a name
            // like "[TV]$name" never reaches the "$name" case.
            if (PropIsTaggedValue(sPropertyName, ecoLink))
            {
                // The end-specific prefixes are tested before the plain one because
                // "[TV][Client]x" also starts with "[TV]". Read through the plain path, it would
                // look up the key "[Client]x" on the association itself.
                if (PropIsSubTaggedValue(sPropertyName, "Client", ecoLink))
                {
                    // The sub-prefix is matched against the association, but the value is read
                    // from the ClientEnd's tagged values.
                    sValue = GetSubTaggedValue(sPropertyName, "Client", ecoLink.ClientEnd);
                }
                else if (PropIsSubTaggedValue(sPropertyName, "Supplier", ecoLink))
                {
                    sValue = GetSubTaggedValue(sPropertyName, "Supplier", ecoLink.SupplierEnd);
                }
                else
                {
                    sValue = GetTaggedValue(sPropertyName, ecoLink);
                }
                return sValue;
            }

            // Several property names are aliases. "@clientRole" and "Client" both give the client
            // end's name, "@link" and "SupplierLinkType" both give the supplier end's aggregation
            // kind, and "$name" and "@label" both give the association name.
            switch (sPropertyName)
            {
                case "$name":
                    sValue = ecoLink.Name;
                    break;
                case "@clientRole":
                case "Client":
                    if (ecoLink != null)
                    {
                        sValue = ecoLink.ClientEnd.Name;
                    }
                    break;
                // Navigability is converted to text by PropConverter; these two cases return
                // directly.
                case "SupplierNavigable":
                    return PropConverter.getInstance().Bool2Str(ecoLink.SupplierEnd.Navigable);
                case "ClientNavigable":
                    return PropConverter.getInstance().Bool2Str(ecoLink.ClientEnd.Navigable);
                case "@supplierRole":
                case "Supplier":
                    if (ecoLink != null)
                    {
                        sValue = ecoLink.SupplierEnd.Name;
                    }
                    break;
                // An association without a link class reads as an empty string.
                case "@associationAsClass":
                    if (ecoLink.LinkClass != null)
                    {
                        sValue = ecoLink.LinkClass.Name;
                    }
                    break;
                case "@label":
                    sValue = ecoLink.Name;
                    break;
                // Cardinality is the end's Multiplicity string, returned unchanged.
                case "@clientCardinality":
                    if (ecoLink != null)
                    {
                        sValue = ecoLink.ClientEnd.Multiplicity;
                    }
                    break;
                case "@clientStereotype":
                    if (ecoLink != null)
                    {
                        sValue = ecoLink.ClientEnd.Stereotype;
                    }
                    break;
                // Visibility and aggregation are translated to their text forms through
                // EcoHelperImpl.
                case "@clientVisibility":
                    if (ecoLink != null)
                    {
                        sValue = EcoHelperImpl.VisibilityToAccess(ecoLink.ClientEnd.Visibility);
                    }
                    break;
                case "ClientLinkType":
                    if (ecoLink != null)
                    {
                        sValue = EcoHelperImpl.AggregationKindToLinkType(ecoLink.ClientEnd.Aggregation);
                    }
                    break;
                case "@supplierCardinality":
                    if (ecoLink != null)
                    {
                        sValue = ecoLink.SupplierEnd.Multiplicity;
                    }
                    break;
                case "@supplierStereotype":
                    if (ecoLink != null)
                    {
                        sValue = ecoLink.SupplierEnd.Stereotype;
                    }
                    break;
                case "@supplierVisibility":
                    if (ecoLink != null)
                    {
                        sValue = EcoHelperImpl.VisibilityToAccess(ecoLink.SupplierEnd.Visibility);
                    }
                    break;
                case "@link":
                case "SupplierLinkType":
                    if (ecoLink != null)
                    {
                        sValue = EcoHelperImpl.AggregationKindToLinkType(ecoLink.SupplierEnd.Aggregation);
                    }
                    break;
                case "@stereotype":
                    if (ecoLink != null)
                    {
                        sValue = ecoLink.Stereotype;
                    }
                    break;
            }

            // Unknown property names fall through the switch and return an empty string.
            return sValue;
        }

        /// <summary>
        /// Can the association property be changed?
        /// </summary>
        /// <param name="sPropertyName"></param>
        /// <param name="sPropValue"></param>
        /// <param name="objElement"></param>
        /// <returns></returns>
        protected override bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement)
        {
            // Names not listed in the switch are accepted, since bValid starts true.
            bool bValid = true;
            // Trimming before the length check makes whitespace-only input count as empty; calling
            // Trim requires sPropValue to be non-null.
            String value = sPropValue.Trim();
            int nLength = value.Length;
            // Cases guarded by a null check keep bValid true when no EcoAssociation is found.
            EcoAssociation ecoLink = EcoUtil.FindCodeElement(objElement) as EcoAssociation;
            // User is allowed to add ({value}) tags via the dialogue or the inplace editing
            if ((PropIsTaggedValue(sPropertyName, ecoLink)))
            {
                // The value is not checked for tagged-value names, even when it is empty.
                return true;
            }
            switch (sPropertyName)
            {
                case "@link":
                case "@clientCardinality":
                case "@supplierCardinality":
                case "@clientVisibility":
                case "@supplierVisibility":
                case "@clientStereotype":
                case "@supplierStereotype":
                    // These properties require a non-blank value; for example, "  " trims to
                    // length 0 and is refused.
                    bValid = nLength > 0;
                    break;

                // Name checks are delegated to CanSetName on the association or on the relevant
                // end.
                case "$name":
                    if (ecoLink != null)
                    {
                        bValid = ecoLink.CanSetName(value);
                    }
                    break;

                case "@stereotype":
                    bValid = true;
                    break;
                case "@clientRole":
                case "Client":
                    if (ecoLink != null)
                    {
                        bValid = ecoLink.ClientEnd.CanSetName(value);
                    }
                    break;
                case "@supplierRole":
                case "Supplier":
                    if (ecoLink != null)
                    {
                        bValid = ecoLink.SupplierEnd.CanSetName(value);
                    }
                    break;

                case "@associationAsClass":
                    {
                        // An empty value means clearing the link class and is always valid.
                        // Otherwise the name must resolve, with the association's Owner as
                        // context, to a class whose Association is still null.
                        if (nLength == 0)
                        {
                            bValid = true;
                        }
                        else
                        {
                            EcoClass ecoLinkClass = ecoLink.Model.FindClassByName(value, ecoLink.Owner);
                            bValid = ecoLinkClass != null && ecoLinkClass.Association == null;
                        }
                    }
                    break;
            }
            return bValid;
        }

        protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
        {
            bool bResult = false;
            // The value is trimmed before storing, so names and tagged values never keep
            // surrounding spaces.
            String value = sPropValue.Trim();

            Entity lnk = objElement as Entity;
            EcoAssociation ecoLink = EcoUtil.FindCodeElement(objElement) as EcoAssociation;
            if ((lnk == null) || (ecoLink == null))
            {
                return bResult;
            }
            // Tagged-value names always report success once routed, using the same end-first order
            // as DoGetValue.
            if (PropIsTaggedValue(sPropName, ecoLink))
            {
                if (PropIsSubTaggedValue(sPropName, "Client", ecoLink))
                {
                    HandleSubTaggedValue(sPropName, value, "Client", ecoLink.ClientEnd);
                }
                else if (PropIsSubTaggedValue(sPropName, "Supplier", ecoLink))
                {
                    HandleSubTaggedValue(sPropName, value, "Supplier", ecoLink.SupplierEnd);
                }
                else
                {
                    HandleTaggedValue(sPropName, value, ecoLink);
                }
                return true;
            }
            switch (sPropName)
            {
                case "$name":
                    // "$name" and "@label" both write the association name.
                    ecoLink.Name = value;
                    bResult = true;
                    break;
                case "@clientRole":
                case "Client":
                    if (ecoLink != null)
                    {
                        // Role names are written without further checks here; DoCanSetValue's
                        // CanSetName test is what guards them.
                        ecoLink.ClientEnd.Name = value;
                    }
                    bResult = true;
                    break;
                case "SupplierNavigable":
                    // Text is converted to bool through PropConverter, the inverse of Bool2Str in
                    // DoGetValue.
                    ecoLink.SupplierEnd.Navigable = PropConverter.getInstance().Str2Bool(value);
                    bResult = true;
                    break;
                case "ClientNavigable":
                    ecoLink.ClientEnd.Navigable = PropConverter.getInstance().Str2Bool(value);
                    bResult = true;
                    break;
                case "@supplierRole":
                case "Supplier":
                    if (ecoLink != null)
                    {
                        ecoLink.SupplierEnd.Name = value;
                    }
                    bResult = true;
                    break;
                case "@associationAsClass":
                    {
                        // An empty value detaches the link class. A non-empty value is applied
                        // only when it resolves to a class whose Association is null, mirroring
                        // DoCanSetValue.
                        if ((value == null) || (value == ""))
                        {
                            ecoLink.LinkClass = null;
                        }
                        else
                        {
                            EcoClass ecoLinkClass = ecoLink.Model.FindClassByName(value, ecoLink.Owner);
                            if ((ecoLinkClass != null) && (ecoLinkClass.Association == null))
                            {
                                ecoLink.LinkClass = ecoLinkClass;
                                bResult = true;
                            }
                        }
                    }
                    break;
                case "@label":
                    ecoLink.Name = value;
                    bResult = true;
                    break;
                case "@clientCardinality":
                    if (ecoLink != null)
                    {
                        // Multiplicity text is stored as given, after trimming.
                        ecoLink.ClientEnd.Multiplicity = value;
                    }
                    bResult = true;
                    break;
                case "@supplierCardinality":
                    if (ecoLink != null)
                    {
                        ecoLink.SupplierEnd.Multiplicity = value;
                    }
                    bResult = true;
                    break;
                case "@clientStereotype":
                    if (ecoLink != null)
                    {
                        ecoLink.ClientEnd.Stereotype = value;
                    }
                    bResult = true;
                    break;
                case "@supplierStereotype":
                    if (ecoLink != null)
                    {
                        ecoLink.SupplierEnd.Stereotype = value;
                    }
                    bResult = true;
                    break;
                case "@clientVisibility":
                    if (ecoLink != null)
                    {
                        // Visibility and aggregation texts are converted back through
                        // EcoHelperImpl, the inverses of the conversions used in DoGetValue.
                        ecoLink.ClientEnd.Visibility = EcoHelperImpl.AccessToVisibility(value);
                    }
                    bResult = true;
                    break;
                case "@supplierVisibility":
                    if (ecoLink != null)
                    {
                        ecoLink.SupplierEnd.Visibility = EcoHelperImpl.AccessToVisibility(value);
                    }
                    bResult = true;
                    break;
                case "ClientLinkType":
                    if (ecoLink != null)
                    {
                        ecoLink.ClientEnd.Aggregation = EcoHelperImpl.LinkTypeToAggregationKind(value);
                    }
                    bResult = true;
                    break;
                // As in DoGetValue, "@link" is an alias for the supplier end's aggregation kind.
                case "@link":
                case "SupplierLinkType":
                    if (ecoLink != null)
                    {
                        ecoLink.SupplierEnd.Aggregation = EcoHelperImpl.LinkTypeToAggregationKind(value);
                    }
                    bResult = true;
                    break;
                case "@stereotype":
                    // The association's stereotype accepts any text, including empty, matching the
                    // unconditional true in DoCanSetValue.
                    ecoLink.Stereotype = value;
                    bResult = true;
                    break;
            }

            // Unknown names leave bResult false, telling the caller nothing was set.
            return bResult;
        }

        #endregion Protected Methods


    }

    /// <summary>
    /// Summary description for AssociationEndPropertyPerformerFactory.
    /// </summary>
    public class AssociationEndPropertyPerformerFactory : Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerFactory
    {
        /// <summary>
        /// Returns a new AssociationEndPropertyPerformer on each call.
        /// </summary>
        public Performer createPerformer()
        {
            return new AssociationEndPropertyPerformer();
        }
    }
}
