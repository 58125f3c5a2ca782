/*
 * Gets, checks and sets the properties of a class by resolving the design element to its EcoClass
 * code element and reading or writing that object directly. In each method, names that
 * PropIsTaggedValue reports as tagged values go to the base class's tagged-value helpers before
 * the named cases are tried. Values are trimmed before checks and writes, and boolean properties
 * pass through PropConverter in both directions.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.SCI;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for ClassPropertyPerformer.
	/// </summary>
	public class ClassPropertyPerformer : SciPropertyPerformer
	{
		public ClassPropertyPerformer()
		{
		}

		protected override string DoGetValue(Element objElement, string sPropertyName)
		{
			string sValue = "";
			EcoClass objEcoClass = EcoUtil.FindCodeElement(objElement) as EcoClass;

			// With no code class behind the element, every property reads as an empty string;
			// unknown property names also return that empty default.
			if (objEcoClass == null)
			{
				return sValue;
			}
			if (PropIsTaggedValue(sPropertyName, objEcoClass))
			{
				return GetTaggedValue(sPropertyName, objEcoClass);
			}
			switch (sPropertyName)
			{
				case "$name":
					sValue = objEcoClass.Name;
					break;

				case "@stereotype":
					sValue = objEcoClass.Stereotype;
					break;

				case "$constraint":
					sValue = objEcoClass.Constraints;
					break;

				case "$abstract":
					// Abstract is kept as a SCI property flag on the underlying element, not as a
					// member of the EcoClass.
					sValue = PropConverter.getInstance().Bool2Str(objEcoClass.GetSciElement().SciProperties[SciProperty.ABSTRACT]);
					break;

				case "Sealed":
					sValue = PropConverter.getInstance().Bool2Str(objEcoClass.Sealed);
					break;
				case "Alias":
					sValue = objEcoClass.TaggedValues.GetTaggedValue("Ts.Alias");
					break;
				case "association_id":
					if(objEcoClass.Association != null)
					{
						// Reads the model id stored in the association's UserData and formats it
						// as decimal text; for example, 42 becomes "42".
						sValue = ((int)objEcoClass.Association.UserData[EcoHelperImpl.KEY_MODELID]).ToString();
					}
					break;
			}
			return sValue;
		}

		protected override bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement)
		{
			bool bRet = true;

			EcoClass objEcoClass = EcoUtil.FindCodeElement(objElement) as EcoClass;
			string sTrimmedValue = sPropValue.Trim();
			int nPValueLen = sTrimmedValue.Length;
			
			if (PropIsTaggedValue(sPropertyName, objEcoClass)) 
			{
				return true;
			}

			switch (sPropertyName)
			{
				case "$abstract":
					// Requires a non-blank value after trimming, so "  " has length 0 and is
					// refused.
					bRet = nPValueLen > 0;
					break;

				case "Sealed":
					bRet = nPValueLen > 0;
					break;

				case "Visibility":
					bRet = nPValueLen > 0;
					break;

				case "@stereotype":
					bRet = true;
					break;

				case "$name":
					if (objEcoClass != null)
					{
						// The class itself decides whether a name is valid; property names with no
						// case here are accepted.
						bRet = objEcoClass.CanSetName(sTrimmedValue);
					}
					break;
			}
			return bRet;
		}

		protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
		{
			bool bRet = false;
			string sTrimmedValue = sPropValue.Trim();

			EcoClass objEcoClass = EcoUtil.FindCodeElement(objElement) as EcoClass;
			if(PropIsTaggedValue(sPropName, objEcoClass))
			{
				HandleTaggedValue(sPropName,  sTrimmedValue, objEcoClass);
				return true;
			}
			// Any exception thrown by a setter is caught, and the method then returns whatever
			// bRet held at that point, usually false.
			try
			{
				switch (sPropName)
				{
					case "Alias": 
						objEcoClass.TaggedValues.SetTaggedValue("Ts.Alias",sTrimmedValue);
						bRet = true;
						break;
					case "$abstract":
						objEcoClass.GetSciElement().SciProperties[SciProperty.ABSTRACT] = PropConverter.getInstance().Str2Bool(sTrimmedValue);
						bRet = true;
						break;

					case "Sealed":
						objEcoClass.Sealed = PropConverter.getInstance().Str2Bool(sTrimmedValue);
						bRet = true;
						break;

					case "@stereotype":
						objEcoClass.Stereotype = sTrimmedValue;
						bRet = true;
						break;

					case "$constraint":
						objEcoClass.Constraints = sTrimmedValue;
						bRet = true;
						break;

					case "$name":
						// The name is checked again here, so an invalid name is refused even if
						// DoCanSetValue was not called.
						if (objEcoClass != null && objEcoClass.CanSetName(sTrimmedValue))
						{
							objEcoClass.Name = sTrimmedValue;
							bRet = true;
						}
						break;
				}
			}
			catch(Exception ex)
			{
				//goto next
			}
			return bRet;
		}
	}
}
