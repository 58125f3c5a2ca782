using OI  = Elrevia.Together.OpenAPI3;

namespace  Elrevia.Together.XMIExchange.elements
{
    using System;
    /// <summary>
    /// Supertype which defines methods and attributes that are common to most XMI 1.1
    /// and XMI 1.2 elements.
    /// </summary>
    public abstract class XMIAbstractElement : XMIElement
    {   
        /// <summary>
        /// State shared by element subclasses, filled in from XMI attributes or by the
        /// constructors.
        /// </summary>
        public System.String myName;
        public Elrevia.Together.XMIExchange.util.XMLWriter myWriter;
        public XMIDiagram myDiagram;
        public System.String myID;
        public System.String myTextValue;
        public System.String myMultiplicity;
        public System.String myVisibility;
        public OI.Model.Elements.Entity myParent;

        public abstract void writeXMI11Element();

        /// <summary>
        /// Constructores.
        /// </summary>
        public XMIAbstractElement()
        {
        }

        public XMIAbstractElement(Elrevia.Together.XMIExchange.util.XMLWriter writer)
        {
            myWriter = writer;
        }

        public XMIAbstractElement(Elrevia.Together.XMIExchange.util.XMLWriter writer, XMIDiagram diagram)
        {
            myWriter  = writer;
            myDiagram = diagram;
        }

        /// <summary>
        /// Create element of model.
        ///
        ///     By default, methods does not create any element, just return parent element.
        ///
        ///     If method return NULL as result, then exporter just skip
        ///     writing of XMI element.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public virtual OI.Model.Elements.Entity createRwiElement(OI.Model.Elements.Entity parent)
        {
            // Returning the parent makes child elements attach to it; null means the exporter
            // skips this element.
            return parent;
        }

        /// <summary>
        /// Set value of element.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual void setValue(System.String value)
        {
            myTextValue = value;
        }

        /// <summary>
        /// Set property of element.
        ///
        ///     Only ID property is defined by default.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual OI.Model.Elements.Entity setProperty(System.String name, System.String value)
        {
            // Only "xmi.id" is kept; any other attribute name is ignored here.
            if ("xmi.id".Equals(name))
                myID = value;
            // The base class never creates an entity from a property.
            return null;
        }

        /// <summary>
        /// Access to ID property of element.
        /// </summary>
        /// <returns></returns>
        public virtual System.String getId()
        {
            return myID;
        }

        /// <summary>
        /// Access to ID property of element.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual void setId(System.String id)
        {
            myID = id;
        }

        public virtual XMIDiagram getDiagram()
        {
            return myDiagram;
        }

        public override System.String ToString()
        {
            return "XMIElement " + myName;
        }

        /// <summary>
        /// THis is utility method that to be used for workaround for 4.2.0 OAPI.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        public static void setParentProperty(OI.Model.Elements.Entity parent, System.String propertyName, System.String propertyValue)
        {
            // Names other than these two are silently ignored.
            if ("visibility".Equals(propertyName))
            {
                setVisibility(parent, propertyValue);
            }
            else if ("isAbstract".Equals(propertyName))
            {
                setAbstract(parent, propertyValue);
            }
        }

        /// <summary>
        /// THis is utility method that to be used for workaround for 4.2.0 OAPI.
        ///
        /// Set RWI name of element.
        /// Was used for solving of issue about renaming/undo/redo scenario
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <throws>XMIException </throws>
        public static OI.Model.Elements.Entity setRwiName(OI.Model.Elements.Entity element, System.String name)
        {
            // The Renamer result is returned because the renamed entity may differ from the one
            // passed in.
            return (OI.Model.Elements.Entity)Elrevia.Together.XMIExchange.util.Renamer.setName(element, name);
        }

        /// <summary>
        /// THis is utility method that to be used for workaround for 4.2.0 OAPI.
        ///
        /// Set visibility of element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        /// <throws>XMIException </throws>
        public static void setVisibility(OI.Model.Elements.Entity element, System.String value)
        {
            // Null element or null value is an error here, unlike setAbstract, which tolerates a
            // null element.
            if (element == null || value == null)
                throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.set.visibility");

            System.String newValue = value;
            // XMI "package" maps to "internal" and "protected" to "protected internal"; other
            // values pass through unchanged.
            if ("package".Equals(value))
                newValue = "internal";
            else if ("protected".Equals(value))
                newValue = "protected internal";

            // Conversion happens before the check, so canSetPropertyValue sees the host form of
            // the value.
            System.String rwiValue = Elrevia.Together.ModelBasics.BasicPerformers.PropConverter.getInstance().Access2Str(newValue);

            if (((OI.Model.Elements.PropertyMap)element).canSetPropertyValue("Visibility", rwiValue))
            {
                ((OI.Model.Elements.PropertyMap)element).setPropertyValue("Visibility", rwiValue);
                return;
            }
            // Reports the original XMI value rather than the mapped one.
            throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.set.property2", "visibility", value);
        }

       /// <summary>
        /// THis is utility method that to be used for workaround for 4.2.0 OAPI.
        ///
        /// Set 'abstract' attributes for an XMI Element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        /// <throws>XMIException </throws>
        public static void setAbstract(OI.Model.Elements.Entity element, System.String value)
        {
            // A null element is ignored except during import pass 2, where it is an error.
            if (element == null)
            {
                if (Elrevia.Together.XMIExchange.util.XMI11Import.getPass() == 2)
                    throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.set.property.null", "$abstract");
                else
                    return;
            }

            // Only "true" changes the model; if the property cannot be set, nothing happens and no
            // error is raised.
            if ("true".Equals(value))
            {
                if (((OI.Model.Elements.PropertyMap)element).canSetPropertyValue("$abstract", BooleanUtil.toPropertyValue(true)))
                    ((OI.Model.Elements.PropertyMap)element).setPropertyValue("$abstract", BooleanUtil.toPropertyValue(true));
            }else if (!"false".Equals(value))
            {
                // Any value other than "true" or "false", including null, raises an error.
                throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.incorrect.attribute.value", "isAbstract", value);
            }
        }

        /// <summary>
        /// THis is utility method that to be used for workaround for 4.2.0 OAPI.
        ///
        /// Sets the element reference; does nothing by default.
        /// </summary>
        /// <throws>XMIException </throws>
        public virtual void setReference(System.String idref)
        {
        }

        /// <summary>
        /// THis is utility method that to be used for workaround for 4.2.0 OAPI.
        ///
        /// Sets the multiplicity bounds; does nothing by default.
        /// </summary>
        /// <throws>XMIException </throws>
        public virtual void setMultiplicity(System.String lower, System.String upper)
        {
        }


        /// <summary>
        /// Only stores the text; the two-argument overload does nothing by default.
        /// </summary>
        public virtual void setMultiplicity(System.String cardinality)
        {
            myMultiplicity = cardinality;
        }

        /// <summary>
        /// THis is utility method that to be used for workaround for 4.2.0 OAPI.
        ///
        /// get/set parent of a given item.  this is used to locate the entity element
        /// after the xmiimport process is done.</summary>
        /// <returns></returns>
        public virtual OI.Model.Elements.Entity getParent()
        {
            return myParent;
        }

        public virtual void setParent(OI.Model.Elements.Entity parent)
        {
            myParent = parent;
        }

        /// <summary>
        /// Write comment to element in XMI 1.1 file
        /// </summary>
        /// <throws>Exception </throws>
        public virtual void writeElementComments(OI.Model.Elements.Entity element1, OI.Model.Elements.Entity element2)
        {
            // Without a writer or either element, nothing is written.
            if (ReferenceEquals(myWriter,null) || element1 == null || element2 == null)
            {
                return ;
            }

            System.String fromMetaclass = ((OI.Model.Elements.Element)element1).getUniqueName().getMetaclass();
            System.String fromName      = ((OI.Model.Elements.PropertyMap)element1).getPropertyValue("$name");
            System.String toMetaclass   = ((OI.Model.Elements.Element)element2).getUniqueName().getMetaclass();
            System.String toName        = ((OI.Model.Elements.PropertyMap)element2).getPropertyValue("$name");

            // Example: "From class A to class B".
            System.String comment = ("From " + fromMetaclass + " " + fromName + " to " + toMetaclass + " " + toName);
            myWriter.writeComments(comment);
        }
    }
}
