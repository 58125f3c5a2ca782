/*
 * Wraps an Eco source element or package as a unique-name descriptor, so the model layer can
 * identify, rename and compare it. Equality, hashing, naming and the plain UIN all read the
 * wrapped ecoElement. ecoPackage is set only by the package constructor, and it switches which
 * object and qualified name are used.
 */
namespace Elrevia.Together.EcoPerformers.Basics{
    using System;
    using Elrevia.Together.EcoSourceModel;
	using Elrevia.Together.OpenAPI3.Model.Utils.UniqueName;
    using Elrevia.Together.OpenAPI3.Model.Elements;

	public class EcoUinDescriptorAdapter : UniqueNameDescriptorAdapter
	{
		private EcoElement ecoElement = null;
		private EcoPackage ecoPackage = null;

		public EcoUinDescriptorAdapter(string metaclass, string name, string namaesupeisu, string signature, EcoElement ecoElement) 
			: base(metaclass, name, namaesupeisu, signature) 
		{
			this.ecoElement = ecoElement;
		}

		/// <summary>
		/// Chains to the general constructor with the package as its element too, so ecoElement is
		/// set here as well and IsEqual, GetHashCode and getName keep working for packages.
		/// </summary>
		public EcoUinDescriptorAdapter(EcoPackage ecoPackage) 
			: this("EcoPackage", ecoPackage.Name, ecoPackage.QualifiedName, null, ecoPackage) 
		{
			this.ecoPackage = ecoPackage;
		}

		public override object getSourceCodeObject()
		{
            if(ecoPackage == null)
            {
                return ecoElement;
            }
            else
            {
                return ecoPackage;
            }
		}

		public override string getName()
		{
			return ecoElement.Name;
		}

		public override void setName(string newNameValue)
		{
			ecoElement.Name = newNameValue;
		}

		public override bool IsEqual(UniqueNameDescriptor otherDescriptor)
		{
			return otherDescriptor is EcoUinDescriptorAdapter
				&& ((EcoUinDescriptorAdapter)otherDescriptor).ecoElement == ecoElement;
		}

		public override int GetHashCode()
		{
			return ecoElement.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return obj is EcoUinDescriptorAdapter && IsEqual((UniqueNameDescriptor)obj);
		}

		public override string getUin()
		{
			String qualifiedName = null;
			if(ecoPackage == null)
			{
				qualifiedName = ecoElement.QualifiedName;
			}
			else
			{
				qualifiedName = ecoPackage.QualifiedName;
			}

			if(qualifiedName != null)
			{
				// Examples: an association with qualified name A.B gives ecosource:Assoc:A.B, a
				// generalization whose subclass is Circle gives ecosource:A.B:Circle, and any
				// other element gives ecosource:A.B.
				if(ecoElement is EcoAssociation)
				{
					return "ecosource:Assoc:" + qualifiedName;
				}
				else if(ecoElement is EcoGeneralization)
				{
					return "ecosource:" + qualifiedName + ":" + ((EcoGeneralization)ecoElement).SubClass.Name;
				}
				return "ecosource:" + qualifiedName;
			}
			// A null qualified name falls back to the base descriptor's UIN.
			return base.getUin();		
		}

    }
}
