/*
 * Bridges model elements and Eco source elements. It resolves the code element for a template
 * property that holds a model element id, maps between model and code elements through
 * EcoHelperImpl, and builds a unique-name descriptor for each supported kind of Eco object. Every
 * member is static, so callers never need an instance.
 */
namespace Elrevia.Together.EcoPerformers.Basics{
    using System;
    using Elrevia.Together.EcoSourceModel;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    public class EcoUtil {

        public static EcoElement FindCMElementByTemplateID(string sId, PropertyMap template) 
        {
            EcoElement result = null;
            System.Int32 iID = -1;

            // Any exception from the property read or the integer parse is swallowed, which leaves
            // iID at -1, so the method returns null. An empty property value skips the parse the
            // same way.
            try
            {
                if(template != null)
                {
                    String sIndex = template.getPropertyValue(sId);
                    if(sIndex != "")
                    {
                        iID = System.Int32.Parse(sIndex);
                    }
                }
            }
            catch
            {
            }

            // A stored id of -1 cannot be told apart from a missing one, so it also yields null.
            if(iID != -1)
            {
                result = EcoUtil.FindCodeElement(ModelAccess.getInstance().findElement(iID));
            }

            return result;
        }
        
        public EcoUtil()
        {
        }

        public static EcoElement FindCodeElement(Element objElement)
        {
            return EcoHelperImpl.FindEcoElement(objElement);
        }

        public static Element FindModelElement(EcoElement objCMElement)
        {
            return EcoHelperImpl.FindModelElement(objCMElement);
        }

        public static UniqueNameDescriptor CreateUNDescriptor(EcoObject ecoObject) 
        {
			UniqueNameDescriptor objUN = null;

			// The first type test that matches wins and decides the metaclass label passed to the
			// descriptor; any other kind of object returns null.
			if (ecoObject is EcoPackage) 
            {
				EcoPackage package = ecoObject as EcoPackage;
				objUN = new EcoUinDescriptorAdapter(package);
			} 
            else if (ecoObject is EcoClass) 
            {
				EcoClass ecoClass = ecoObject as EcoClass;
				objUN = new EcoUinDescriptorAdapter("EcoClass", ecoClass.Name, ecoClass.Namespace, null, ecoClass);
			} 
            else if (ecoObject is EcoAttribute) 
            {
				EcoAttribute attribute = ecoObject as EcoAttribute;
				objUN = new EcoUinDescriptorAdapter("EcoAttribute", attribute.Name, null, null, attribute);
			} 
            else if (ecoObject is EcoGeneralization) 
            {
				EcoGeneralization generalization = (ecoObject as EcoGeneralization);
				// The name joins the superclass and subclass names, so Shape and Circle give
				// Shape_Circle.
				objUN = new EcoUinDescriptorAdapter("EcoGeneralization Link", generalization.SuperClass.Name + "_" + generalization.SubClass.Name, null, null, generalization);
			} 
            else if (ecoObject is EcoAssociationEnd) 
            {
				EcoAssociationEnd associationEnd = ecoObject as EcoAssociationEnd;
				objUN = new EcoUinDescriptorAdapter("EcoAssociationEnd", associationEnd.Name, null, null, associationEnd);
			} 
            else if (ecoObject is EcoAssociation) 
            {
				EcoAssociation association = ecoObject as EcoAssociation;
				objUN = new EcoUinDescriptorAdapter("EcoAssociation Link", association.Name, null, null, association);
			} 
            else if (ecoObject is EcoOperation) 
            {
				EcoOperation operation = ecoObject as EcoOperation;
				// The signature argument is operation.Parameters combined with
				// operation.ReturnType by +, so the descriptor carries a signature as well as the
				// name.
				objUN = new EcoUinDescriptorAdapter("EcoOperation", operation.Name, null, operation.Parameters + operation.ReturnType, operation);
			}

			return objUN;
		}

    }
}
