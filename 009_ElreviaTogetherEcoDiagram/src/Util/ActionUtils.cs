/*
 * Static helpers for diagram actions that walk model links. GetInstantiatedClass follows a
 * dependency link from an entity to the class or interface it depends on.
 * IsShortcutPresentOnDiagram checks whether a diagram already holds a shortcut reference to an
 * element. GetIDs reads the client and supplier IDs of an association. The helpers keep no state
 * between calls and work only on the elements passed in.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model;

namespace Elrevia.Together.EcoDiagram.Util
{
    /// <summary>
    /// Helpers for actions.
    /// </summary>
    public abstract class ActionUtils
    {
        #region Dependency Holdder

        private class DependencyHolder : ActionUtils.IDependencyHolder
        {
            public void AddDependency(Element source, Element destination)
            {}

            public void RemoveDependency(Element source, Element destination)
            {}

            public ElementEnumeration DependentElements(Element source)
            {
                return null;
            }
        }

        /// <summary>
        /// Two-level map from a key element to a set of value elements. Each inner Hashtable stores
        /// a value as both key and value, so adding the same pair again keeps a single entry.
        /// </summary>
        private class Storage : System.Collections.Hashtable
        {
            public void Add(Element key, Element val)
            {
                Hashtable links = GetCollection(key);
                links[val] = val;
                return;
            }
            /// <summary>
            /// The inner set is dropped when its last value is removed, so a key exists only while
            /// it has at least one value; removing an unknown pair does nothing.
            /// </summary>
            public void Remove(Element key, Element val)
            {
                Hashtable links = this[key] as Hashtable;
                if (links != null)
                {
                    links.Remove(val);
                    if (links.Keys.Count == 0)
                    {
                        Remove(key);
                    }
                }
                return;
            }
            /// <summary>
            /// Returns a new list copied from the inner set's keys, or an empty list for an unknown
            /// key; the order follows Hashtable enumeration and is unspecified.
            /// </summary>
            public IList GetValues(Element key)
            {
                ArrayList result = new ArrayList();
                Hashtable links = this[key] as Hashtable;
                if (links != null)
                {
                    result.AddRange(links.Keys);
                }
                return result;
            }

            private Hashtable GetCollection(Element key)
            {
                Hashtable links = this[key] as Hashtable;
                if (links == null)
                {
                    links = new Hashtable();
                    this[key] = links;
                }
                return links;
            }
        }
        private interface IDependencyHolder
        { 
            void AddDependency(Element source, Element destination);
            void RemoveDependency(Element source, Element destination);
            ElementEnumeration DependentElements(Element source);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the entity this one instantiates, or null. It takes the first non-deleted child
        /// that passes IsSatisfiedUMLInstantiationConstraints, then returns that link's first
        /// supplier participant that is an Entity. A null entity, no matching child or no Entity
        /// supplier all give null.
        /// </summary>
        public static Entity GetInstantiatedClass(Entity objEntity)
        {
            Entity objDependencyLinkEntity = null;
            Entity result = null;
            if (objEntity != null)
            {
                //find link 
                EntityEnumeration enumeration = objEntity.children();
                while (enumeration.hasMoreElements()
                    && objDependencyLinkEntity == null)
                {
                    Entity entity = enumeration.next();
                    if (!entity.isDeleted()
                        && IsSatisfiedUMLInstantiationConstraints(entity))
                    {
                        objDependencyLinkEntity = entity;
                        break;
                    }
                }
                //Retrieve class
                if (objDependencyLinkEntity != null)
                {
                    Link objDependencyLink = (Link)objDependencyLinkEntity;
                    // The loop keeps reading while the cast yields null, so supplier participants
                    // that are not entities are skipped.
                    ElementEnumeration objEnum = objDependencyLink.participants("Supplier");
                    while (objEnum.hasMoreElements() && result == null)
                    {
                        result = objEnum.next() as Entity;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True only for a "Dependency Link" that has at least one supplier whose metaclass is
        /// EcoClass or Interface; anything else, including null, gives false.
        /// </summary>
        private static bool IsSatisfiedUMLInstantiationConstraints(Entity objEntity)
        {
            //Verify UML restrictions.
            bool result = false;

            if (objEntity != null)
            {
                if ("Dependency Link".Equals(objEntity.getUniqueName().getMetaclass()))
                {
                    ElementEnumeration enum1 = ((Link)objEntity).participants("Supplier");
                    while (enum1.hasMoreElements())
                    {
                        Element objEntityGeneral = enum1.next();
                        string sMetaclass = objEntityGeneral.getUniqueName().getMetaclass();
                        if ("EcoClass".Equals(sMetaclass)
                            || "Interface".Equals(sMetaclass))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Matches references to the element by ID, not by object identity. A match counts only if
        /// its "Shortcut" property equals Boolean.TrueString ("True") exactly, because
        /// String.Equals is case-sensitive. Null arguments give false.
        /// </summary>
        public static bool IsShortcutPresentOnDiagram(Element objElement, ReferenceCollection diagram)
        {
            bool result = false;

            if (objElement != null && diagram != null)
            {
                Int32 uniqueName = objElement.getUniqueName().getID();
                ReferenceEnumeration refEnum = diagram.references();
                while (refEnum.hasMoreElements())
                {
                    Reference reference = refEnum.next();
                    if (reference.getEntity().getUniqueName().getID() == uniqueName)
                    {
                        if ((Boolean.TrueString).Equals(reference.getPropertyValue("Shortcut")))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the ID of the non-deleted Client participant to clientId and of the non-deleted
        /// Supplier participant to supplierId. A role that is not found leaves the caller's value
        /// unchanged, and when several participants share a role the last one wins. refAssociation
        /// must be a Link, or the cast throws.
        /// </summary>
        internal static void GetIDs(Entity refAssociation, ref int clientId, ref int supplierId)
        {
            ParticipantEnumeration participants = ((Link)refAssociation).getParticipants();
            while (participants.hasMoreElements())
            {
                Participant participant = participants.next();
                Element supplier = participant.getElement();
                if (!supplier.isDeleted())
                {
                    int uniqueName = supplier.getUniqueName().getID();
                    if (participant.getRole() == "Client")
                    {
                        clientId = uniqueName;
                    }
                    else if (participant.getRole() == "Supplier")
                    {
                        supplierId = uniqueName;
                    }
                }
            }
        }
        #endregion
    }
}
