/*
 * Static helpers for diagram elements and the model elements behind them. The static constructor
 * reads screen DPI once from a temporary control's Graphics, and the getters return those values.
 * Other helpers walk the ContainerHolder chain to find an element's nesting depth or test whether
 * it is top-level, and resolve link participants and references to their entities. Two more scan a
 * ModelDelta for a property change and gather diagram event items into a Hashtable keyed by
 * element id.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;


namespace Elrevia.Together.DiagramBasics.Util
{
    public class DEUtil
    {
        /// <summary>
        /// Set once per process by the static constructor; DpiX and DpiY only return them.
        /// </summary>
        static private float _dpiX, _dpiY;
        static DEUtil()
        {
            // A new Control provides a Graphics bound to the display, so DPI can be read without
            // an existing window.
            Graphics g = new Control().CreateGraphics();
            _dpiX = g.DpiX;
            _dpiY = g.DpiY;
        }

        static public float DpiX
        {
            get
            {
                return _dpiX;
            }
        }

        static public float DpiY
        {
            get
            {
                return _dpiY;
            }
        }

        /// <summary>
        /// True when the element's container has no container of its own; the element's own
        /// ContainerHolder must be non-null or this access throws.
        /// </summary>
        static public bool isTopLevelElement(IDiagramElement diagElem)
        {
            return diagElem.ContainerHolder.ContainerHolder == null;
        }

        /// <summary>
        /// The reference's entity must be a Link or the cast throws; it counts as a link only with
        /// two or more participants.
        /// </summary>
        static public bool isLink(Reference reference)
        {
            return ((Link)reference.getEntity()).getParticipantCount() >= 2;
        }

        /// <summary>
        /// Adds one per container up the chain, so a top-level element gets 1. Example: element E
        /// in node A, A in D, D with no container gives 1 + (1 + 0) = 2.
        /// </summary>
        static public int getElementShapeLevel(IDiagramElement diagElem)
        {
            int level = 0;
            if (diagElem.ContainerHolder != null)
            {
                level++;
                level += getElementShapeLevel(diagElem.ContainerHolder);
            }
            return level;
        }

        /// <summary>
        /// Returns true at the first PropertiesChanged detail whose element id and property name
        /// both match, and false once every detail has been checked with no match.
        /// </summary>
        static public bool CheckForElementPropertyChanged(ModelDelta delta, int changedElementId, string propName)
        {
            bool result = false;
            ElementDeltaDetailEnumeration EDDEnum = delta.getChangedElementsDetail();
            while (EDDEnum.hasMoreElements())
            {
                ElementDeltaDetail EDD = EDDEnum.next();
                if (EDD.ElementId == changedElementId && EDD.DetailType == ElementDeltaDetailType.PropertiesChanged && (EDD.Detail as PropertyChangedDetail).PropertyName == propName)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Stops at the first participant in the role that casts to Entity and resolves it through
        /// GetEntity; if none does, participant ends null and null is returned.
        /// </summary>
        static public Entity GetLinkParticipant(Entity entity, string role)
        {
            Entity participant = null;
            ElementEnumeration teEnum;
            teEnum = ((Link)entity).participants(role);
            while (teEnum.hasMoreElements())
            {
                participant = teEnum.next() as Entity;
                if (participant != null)
                {
                    break;
                }
            }
            return GetEntity(participant);
        }


        /// <summary>
        /// Reference is tested first, so a reference always resolves to the entity it points to;
        /// other elements come back only if they are entities, otherwise null.
        /// </summary>
        static public Entity GetEntity(Element element)
        {
            if (element == null)
            {
                return null;
            }

            if (element is Reference)
                return ((Reference)element).getEntity();

            return element as Entity;
        }

        /// <summary>
        /// A null item array for the category leaves the table unchanged; for a repeated id the
        /// first diagram element stored is kept.
        /// </summary>
        static public void ExtractDiagramElements(IDiagramEventGroup diagEventGroup, int category, Hashtable elements)
        {
            IDiagramEventItem[] ediaEventItems = diagEventGroup.getEventItems(category);

            if (ediaEventItems == null)
            {
                return;
            }

            for (int i = 0; i < ediaEventItems.Length; i++)
            {
                IDiagramEventItem eventItem = ediaEventItems[i];

                // reference might be added in several diagrams inside one group
                // ignore duplicates in this case
                if (!elements.ContainsKey(eventItem.ElementId))
                {
                    elements.Add(eventItem.ElementId, eventItem.DiagramElement);
                }
            }
        }
    }
}
