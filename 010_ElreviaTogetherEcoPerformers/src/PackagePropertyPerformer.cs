/*
 * Reads and writes the stereotype, alias and name of the eco package behind a model element, after
 * first routing any tagged value through the base helpers. Alias lives in the "Ts.Alias" tagged
 * value. Name changes must pass the package's CanSetName check, both in DoCanSetValue and in
 * DoSetValue. The private helpers locate a design element through the parent's package diagram
 * references and read or write its properties.
 */
using System;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.EcoPerformers
{
	public class PackagePropertyPerformer : SciPropertyPerformer
	{
		public PackagePropertyPerformer()
			: base()
		{
		
		}

		protected override string DoGetValue(Element objElement, string sPropertyName)
		{
			string sPropValue = "";

			EcoPackage ecoPackage = EcoUtil.FindCodeElement(objElement) as EcoPackage;
			// Without an eco package every property reads as empty.
			if (ecoPackage == null) return sPropValue;

			// check for tagged values
			if (PropIsTaggedValue(sPropertyName, ecoPackage))
				return GetTaggedValue(sPropertyName, ecoPackage);

			// Property names other than these three read as an empty string.
			switch (sPropertyName)
			{
			
				case "@stereotype":
				{
					sPropValue = ecoPackage.Stereotype;
					break;
				}
				case "Alias":
				{
					sPropValue = ecoPackage.TaggedValues.GetTaggedValue("Ts.Alias");
					break;
				}
				case "$name":
				{
					sPropValue = ecoPackage.Name;
					break;
				}
				default:
					break;
			}

			return sPropValue;
		}

		protected override bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement)
		{
			// A property name not matched below is accepted, as long as a package exists.
			bool bCanSet = true;
			string sType = sPropValue.Trim();
			int nLength = sType.Length;
			EcoPackage ecoPackage = EcoUtil.FindCodeElement(objElement) as EcoPackage;

			if (ecoPackage == null)
			{
				bCanSet = false;
			}
			else
			{
				// check for tagged values
				if (PropIsTaggedValue(sPropertyName, ecoPackage))
				{
					bCanSet = true;
				}
				else if ("@stereotype".Equals(sPropertyName))
				{
					bCanSet = true;
				}
				else if ("Alias".Equals(sPropertyName))
				{
					bCanSet = true;
				}
				else if ("$name".Equals(sPropertyName))
				{
					// The trimmed name is checked, which is also the form DoSetValue stores.
					bCanSet = ecoPackage.CanSetName(sType);
				}
			}

			return bCanSet;
		}

		protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
		{
			bool bSet = false;
			string sType = sPropValue.Trim();
			EcoPackage ecoPackage = EcoUtil.FindCodeElement(objElement) as EcoPackage;

			// Without an eco package nothing is written and the result is false.
			if (ecoPackage == null) return bSet;

			try
			{
		
				// check for tagged values
				if (PropIsTaggedValue(sPropName, ecoPackage))
				{
					// Tagged values are written by the base helper and always report success.
					HandleTaggedValue(sPropName, sType, ecoPackage);
					return true;
				}

				switch (sPropName)
				{
					case "Alias":
					{
						ecoPackage.TaggedValues.SetTaggedValue("Ts.Alias", sType);
						bSet = true;
						break;
					}
					case "@stereotype":
					{
						if(null != ecoPackage)
						{
							ecoPackage.Stereotype = sType;
							bSet = true;
						}
						break;
					}
					case "$name":
					{
						// A name the package rejects leaves the name unchanged and the result
						// false.
						if(ecoPackage.CanSetName(sType))
						{
						ecoPackage.Name = sType;
						bSet = true;
						}
						break;
					}
					default:
						break;
				}

			}
			catch (Exception)
			{
			}

			// An exception raised while writing is swallowed; the result stays false unless the
			// assignment completed.
			return bSet;
		}

		/// <summary>
		/// Starts from PropertyOwner's parent and uses its first child reference collection whose
		/// metaclass is "Package Diagram". In that collection it picks the reference whose entity
		/// ID equals the owner's ID. The design element comes from that reference, and the result
		/// is null if any step finds nothing.
		/// </summary>
		private IDSElement getDSElement() 
		{
		    IDSElement dsElement = null;
		    Element element = PropertyOwner;
		    if (null != element)
			{
		        Entity parent = element.getParent();
		        if (null != parent)
				{
		            ReferenceCollection refCollection = null;
				    for (ReferenceCollectionEnumeration refCollecEnum = parent.childReferenceCollections(); refCollecEnum.hasMoreElements(); )
					{
		                ReferenceCollection collection = refCollecEnum.next();
		                if ("Package Diagram".Equals(collection.getUniqueName().getMetaclass())) 
						{
		                    refCollection = collection;
		                    break;
		                }
		            }
		            if (null != refCollection)
					{
		                int elementID = element.getUniqueName().getID();
		                Reference foundReference = null;
						// References with no entity are skipped; the first ID match ends the
						// search.
						for (ReferenceEnumeration refEnum = refCollection.references(); refEnum.hasMoreElements(); )
						{
		                    Reference reference = refEnum.next();
		                    Entity e = reference.getEntity ();
		                    if (null != e)
							{
				    		    int id = e.getUniqueName().getID ();
								if (id == elementID)
								{
									foundReference = reference;
									break;
								}
		                    } 
		                }
						if (null != foundReference)
							dsElement = FindDSElement(foundReference);
		            }
		        }
		    }
		    return dsElement;
		}

		/// <summary>
		/// Returns an empty string when no design element is found.
		/// </summary>
		private string getProperty(string key) 
		{
		    string property = "";
		    IDSElement dsElement = getDSElement();
		    if (null != dsElement)
		        property = dsElement.getProperty (key);
		    return property;
		}

		private bool setProperty(string key, string property) 
		{
		    IDSElement dsElement = getDSElement();
		    // The property is written only when a design element was found, yet the method returns
		    // true either way.
		    if (null != dsElement)
		        dsElement.setProperty(key, property);
		    return true;
		}
	}
}
