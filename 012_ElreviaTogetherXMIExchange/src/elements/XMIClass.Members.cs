using System;
using java.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements {

    /// <summary>
    /// The rest of XMIClass: the export constructor's start (the XMI name of the classifier's
    /// metaclass, its id and its tagged values) and the classifier made on import.
    /// </summary>
    public partial class XMIClass {

        private void initialize() {
            String metaclass = myElement.getUniqueName().getMetaclass();
            if ("EcoInterface".Equals(metaclass)) {
                myName = INTERFACE;
            } else if (ACTOR.Equals(metaclass)) {
                myName = ACTOR;
            } else if ("Use Case".Equals(metaclass)) {
                myName = USECASE;
            } else {
                myName = CLASS;
            }
            myID = XMI11Export.getElementID(myElement);
            dependencies = new Vector();
            writeDocumentation();
            writePersistence();
            writeAlias();
            writeTaggedValues();
            writeInvariants();
        }

        /// <summary>
        /// Makes the classifier the XMI element names (Class, Interface, Actor, UseCase) under the
        /// parent.
        /// </summary>
        public virtual Entity createRwiElement(String name, Entity parent) {
            if (parent == null) {
                throw new XMIException("xmi.import.error.cannot.create", name);
            }
            String metaclass = "EcoClass";
            if (INTERFACE.Equals(name)) {
                metaclass = "EcoInterface";
            } else if (ACTOR.Equals(name)) {
                metaclass = ACTOR;
            } else if (USECASE.Equals(name)) {
                metaclass = "Use Case";
            }
            if (!parent.canCreateChildEntity(metaclass, null)) {
                throw new XMIException("xmi.import.error.cannot.create.in", name, parent.getUniqueName().getMetaclass(), parent.getPropertyValue("$name"));
            }
            parentEntity = parent;
            dependencies = new Vector();
            myElement = parent.createChildEntity(metaclass, null);
            Diagnostic.print(metaclass + " '" + myElement.getPropertyValue("$name") + "' created successfully");
            return myElement;
        }
    }
}
