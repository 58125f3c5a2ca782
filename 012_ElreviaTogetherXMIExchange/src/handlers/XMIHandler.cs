/*
 * Base for the XMI tag handlers, sharing the current model element, the XMI element being built,
 * the error handler and the name of the current tag. startElement records the tag name and passes
 * control to the child handler from createHandler, or stays with this one. Import runs in two
 * passes. storeElement lets pass 1 record ids and state kinds, and findParent, used by pass 2
 * constructors, redirects a project or package parent to the owner collection registered for the
 * element's id. Errors go to the error handler when one is set.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
    using System;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Exceptions;
    using Elrevia.Together.XMIExchange.elements;
    using Elrevia.Together.XMIExchange.util;
    using Element = Elrevia.Together.OpenAPI3.Model.Elements.Element;

    public partial class XMIHandler : XMLParserHandler
    {
        /// <summary>
        /// The model element that attributes and children attach to. The parent-taking constructor
        /// starts it at the parent, and pass 2 subclasses replace it with the element they create.
        /// </summary>
        public Entity myRwiElement;

        //holds the XMI element
        public XMIElement myXMIElement;
        public XMIErrorHandler myErrorHandler;
        public String myNamespaceUml;
        /// <summary>
        /// Local name of the last tag started under this handler, set by startElement.
        /// </summary>
        public String myCurrentElement;

        public XMIHandler()
        {
            myRwiElement = null;
            myNamespaceUml = XMI11Import.getUMLNamespace();
        }

        public XMIHandler(Entity parent)
        {
            myRwiElement = parent;
            myNamespaceUml = XMI11Import.getUMLNamespace();
        }

        public virtual XMLParserHandler startElement(String uri, String localName, String qName)
        {
            myCurrentElement = localName;
            XMLParserHandler handler = createHandler(localName);
            // Returning this when no child handler fits keeps unknown nested tags on the current
            // handler.
            return handler != null ? handler : this;
        }

        public virtual void endElement(String uri, String localName, String qName)
        {
        }

        public virtual void setValue(String value)
        {
            // Text is trimmed before it reaches the XMI element. A handler without an XMI element
            // drops it.
            if (value != null)
            {
                value = value.Trim();
            }
            if (myXMIElement != null)
            {
                myXMIElement.setValue(value);
            }
        }

        public virtual void setErrorHandler(XMIErrorHandler errorHandler)
        {
            myErrorHandler = errorHandler;
        }

        public virtual XMLParserErrorHandler getErrorHandler()
        {
            return myErrorHandler;
        }

        public virtual void error(XMIException exc)
        {
            // Without an error handler, an error is only logged as a fixed message, and warnings
            // are dropped.
            if (myErrorHandler != null)
            {
                myErrorHandler.error(exc);
            }
            else
            {
                Diagnostic.print("Cannot show Error message: myErrorHandler null");
            }
        }

        public virtual void warning(XMIException exc)
        {
            if (myErrorHandler != null)
                myErrorHandler.warning(exc);
        }

        public virtual XMIElement getXMIElement()
        {
            return myXMIElement;
        }

        public virtual bool storeElement(String localName, String value)
        {
            // In pass 1, for example, xmi.id "a1" on a class sets its id to "a1" and returns true,
            // which tells callers to stop there. Only tagged-value and diagram handlers and
            // package elements return false, so their attributes go on being processed. Pass 2
            // always returns false.
            if (XMI11Import.getPass() == 1)
            {
                if (localName.Equals("xmi.id"))
                {
                    if (myXMIElement != null)
                    {
                        ((XMIAbstractElement)myXMIElement).setId(value);
                    }
                }

                if (localName.Equals("kind"))
                {
                    if ((myXMIElement != null) && (myXMIElement is XMIState))
                    {
                        myXMIElement.setProperty(localName, value);
                    }
                }

                if (this is XMITaggedValueHandler)
                {
                    return false;
                }
                if (this is XMIDiagramHandler)
                {
                    return false;
                }
                if ((myXMIElement != null) && (myXMIElement is XMIPackage))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public virtual Entity findParent(Entity parent)
        {
            Entity interm = parent;

            // parent must be a model Element, since its metaclass is read through this cast.
            String type = ((Element)parent).getUniqueName().getMetaclass();
            if (type.Equals("Project") || type.Equals("EcoPackage"))
            {
                // Project and EcoPackage parents are replaced by the collection registered for
                // this element's id. Subclasses must therefore set myXMIElement before calling
                // findParent.
                interm = getOwnerCollection();
            }

            return interm;
        }

        private ReferenceCollection getOwnerCollection()
        {
            String myid = ((XMIAbstractElement)myXMIElement).getId();
            ReferenceCollection reference =
                    XMI11Import.getReferenceById(myid);

            // The project's default reference collection is used only in pass 2, when the document
            // has no diagrams and no collection is registered for the id. Otherwise the lookup
            // result, possibly null, is returned.
            if ((XMI11Import.getPass() == 2) &&
                    (XMI11Import.isDiagramsAbsent()) &&
                    (reference == null))
            {
                Entity project =
                        InterchangeUtils.getImportData().getProject();
                reference = (ReferenceCollection)
                        XMI11Import.getDefaultReferenceCollection(project);
            }

            return reference;
        }
    }
}
