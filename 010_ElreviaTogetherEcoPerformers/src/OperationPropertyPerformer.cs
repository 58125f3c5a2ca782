/*
 * Maps property names to the eco operation behind a model element, for reading, checking and
 * writing. Tagged values are handled before the named properties. Modifier flags are stored as SCI
 * property booleans and pass through PropConverter in both directions. DoCanSetValue and
 * DoSetValue apply the same name and return-type rules, so a value the check accepts can be
 * written. DoAddProperty only appends parameters.
 */
using System;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.SCI;

namespace Elrevia.Together.EcoPerformers
{
	public class OperationPropertyPerformer : SciPropertyPerformer
	{
		public OperationPropertyPerformer()
			: base()
		{
		
		}

		protected override string DoGetValue(Element objElement, string sPropertyName)
		{
			string sPropValue = "";

			// Reads return an empty string when the element has no eco operation behind it.
			EcoOperation ecoOperation = EcoUtil.FindCodeElement(objElement) as EcoOperation;
			if (ecoOperation == null) return sPropValue;

			// check for tagged values
			if (PropIsTaggedValue(sPropertyName, ecoOperation))
				return GetTaggedValue(sPropertyName, ecoOperation);

			switch (sPropertyName)
			{
				case "$name":
				{
					sPropValue = ecoOperation.Name;
					break;
				}
				case "Alias":
				{
					sPropValue = ecoOperation.TaggedValues.GetTaggedValue("Ts.Alias");
					break;
				}
				case "Params":
				{
					sPropValue = ecoOperation.Parameters;
					break;
				}
				case "$abstract":
				{
					// Each modifier flag is read from the operation's SCI element properties and
					// turned into text by PropConverter.
					sPropValue = PropConverter.getInstance().Bool2Str(ecoOperation.GetSciElement().SciProperties[SciProperty.ABSTRACT]);
					break;
				}
				case "Sealed":
				{
					sPropValue = PropConverter.getInstance().Bool2Str(ecoOperation.GetSciElement().SciProperties[SciProperty.FINAL]);
					break;
				}
				case "Override":
				{
					sPropValue = PropConverter.getInstance().Bool2Str(ecoOperation.GetSciElement().SciProperties[SciProperty.OVERRIDE]);
					break;
				}
				case "Static":
				{
					// "Static" is the INSTANCE flag's opposite.
					sPropValue = PropConverter.getInstance().Bool2Str(!ecoOperation.GetSciElement().SciProperties[SciProperty.INSTANCE]);
					break;
				}
				case "Virtual":
				{
					sPropValue = PropConverter.getInstance().Bool2Str(ecoOperation.GetSciElement().SciProperties[SciProperty.VIRTUAL]);
					break;
				}
				case "@stereotype":
				{
					sPropValue = ecoOperation.Stereotype;
					break;
				}
				case "Constructor":
				{
					// Constructor is not a stored flag; it is true only when the SCI element kind
					// is CONSTRUCTOR.
					sPropValue = PropConverter.getInstance().Bool2Str(ecoOperation.GetSciElement().Kind == SciElementKind.CONSTRUCTOR);
					break;
				}
				case "Visibility":
				{
					sPropValue = EcoHelperImpl.VisibilityToAccess(ecoOperation.Visibility);
					break;
				}
				case "ReturnTypeName":
				{
					sPropValue = ecoOperation.ReturnType;
					break;
				}
				// Unknown property names read as an empty string.
				default:
					break;
			}

			return sPropValue;
		}

		protected override bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement)
		{
			bool bCanSet = true;
			// The value is trimmed first, so the checks below see the text without surrounding
			// whitespace.
			string sType = sPropValue.Trim();
			int nLength = sType.Length;
			EcoOperation ecoOperation = EcoUtil.FindCodeElement(objElement) as EcoOperation;

			// check for tagged values
			if (PropIsTaggedValue(sPropertyName, ecoOperation))
				return true;

			switch (sPropertyName)
			{
				case "Visibility":
				case "Static":
				case "Virtual":
				case "$abstract":
				case "Sealed":
				case "Override":
				{
					// Flag and visibility values must be non-empty after trimming, so "   " is
					// refused.
					bCanSet = (nLength > 0);
					break;
				}
				case "Alias":
				case "@stereotype":
				case "Params":
				{
					bCanSet = true;
					break;
				}
				case "$name":
				{
					// Without an eco operation the name is accepted; otherwise the operation
					// decides.
					bCanSet = ecoOperation == null || ecoOperation.CanSetName(sType);
					break;
				}
				case "ReturnTypeName":
				{
					// An empty return type is allowed, as is any valid language-independent
					// identifier.
					bCanSet = (null == sType || "" == sType || EcoElement.IsValidLanguageIndependentIdentifier(sType));
					break;
				}
				// Property names not listed here are accepted.
				default:
					break;
			}

			return bCanSet;
		}

		protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
		{
			bool bSet = false;
			// The trimmed value is what gets stored for every property below.
			string sType = sPropValue.Trim();
			EcoOperation ecoOperation = EcoUtil.FindCodeElement(objElement) as EcoOperation;

			try
			{
				// check for tagged values
				if (PropIsTaggedValue(sPropName, ecoOperation))
				{
					// Tagged values are written through the base helper and always report success.
					HandleTaggedValue(sPropName, sType, ecoOperation);
					return true;
				}

				switch (sPropName)
				{
					case "Visibility":
					{
						ecoOperation.Visibility = EcoHelperImpl.AccessToVisibility(sType);
						bSet = true;
						break;
					}
					case "Static":
					{
						// Static is stored inverted, so "true" sets INSTANCE to false.
						ecoOperation.GetSciElement().SciProperties[SciProperty.INSTANCE] = !PropConverter.getInstance().Str2Bool(sType);
						bSet = true;
						break;
					}
					case "Virtual":
					{
						ecoOperation.GetSciElement().SciProperties[SciProperty.VIRTUAL] = PropConverter.getInstance().Str2Bool(sType);
						bSet = true;
						break;
					}
					case "$abstract":
					{
						ecoOperation.GetSciElement().SciProperties[SciProperty.ABSTRACT] = PropConverter.getInstance().Str2Bool(sType);
						bSet = true;
						break;
					}
					case "Override":
					{
						ecoOperation.GetSciElement().SciProperties[SciProperty.OVERRIDE] = PropConverter.getInstance().Str2Bool(sType);
						bSet = true;
						break;
					}
					case "Sealed":
					{
						ecoOperation.GetSciElement().SciProperties[SciProperty.FINAL] = PropConverter.getInstance().Str2Bool(sType);
						bSet = true;
						break;
					}
					case "@stereotype":
					{
						ecoOperation.Stereotype = sType;
						bSet = true;
						break;
					}
					case "Alias":
					{
						ecoOperation.TaggedValues.SetTaggedValue("Ts.Alias", sType);
						bSet = true;
						break;
					}
					case "$name":
					{
						// A name the operation rejects is left unchanged, and the method returns
						// false.
						if(!ecoOperation.CanSetName(sType))
							break;
						
						ecoOperation.Name = sType;
						bSet = true;
						break;
					}
					case "Params":
					{
						ecoOperation.Parameters = sType;
						bSet = true;
						break;
					}
					case "ReturnTypeName":
					{
						// This is the same return-type rule as in DoCanSetValue; a rejected type
						// leaves the property unchanged.
						if(null != sType && "" != sType && !EcoElement.IsValidLanguageIndependentIdentifier(sType))
							break;
						ecoOperation.ReturnType = sType;
						bSet = true;
						break;
					}
					default:
						break;
				}

			}
			catch (Exception)
			{
			}

			// Any exception raised in the try block is swallowed, so the method returns whatever
			// bSet held at that point, false for a failed assignment.
			return bSet;
		}

		protected override bool DoCanAddProperty(Element element)
		{
			return true;
		}

		protected override Property DoAddProperty(Element objElement, string sName, string sValue)
		{
			EcoOperation ecoOperation = EcoUtil.FindCodeElement(objElement) as EcoOperation;

			// Only Params is handled: the new value is appended with a comma. Existing "int a"
			// plus "string b" gives "int a, string b", and empty existing text is replaced
			// outright.
			if ("Params" == sName)
			{
				string sParams = ecoOperation.Parameters.Trim();
				if (null == sParams || "" == sParams)
				{
					ecoOperation.Parameters = sValue;
				}
				else
				{
					ecoOperation.Parameters = sParams + ", " + sValue;
				}
			}

			// No Property object is returned, even when parameters were added.
			return null;
		}
	}
}
