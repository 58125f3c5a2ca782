/*
 * Represents one UML tagged value and carries it both ways between XMI 1.1 and the model. On
 * export, the constructor turns a property name into a tag, and writeXMI11Element writes the value
 * in one of two layouts, chosen by XMI11Export.isUnisysExport(). On import, setProperty fills tag,
 * value and reference from XML attributes and registers the object with XMI11Import under its
 * xmi.id. setReference accepts an idref only after allowReference(true). setTaggedValue then runs
 * a fixed chain of handlers and falls back to a "[TV]"-prefixed property. initTables must run
 * before the export constructor or setTaggedValue, because both read the static hashtables it
 * builds.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMITaggedValue : XMIAbstractElement
    {
        public const string TAGGEDVALUE = "TaggedValue";

        public const string TAGGEDVALUE_MODELELEMENT = "TaggedValue.modelElement";

        public const string TAGGEDVALUE_DATAVALUE = "TaggedValue.dataValue";

        public const string TAGGEDVALUE_VALUE = "TaggedValue.value";

        /// <summary>
        /// Parallel to tagNames: entry i here pairs with entry i there, and initTables rejects
        /// arrays of unequal length. With both arrays empty as declared, both tables stay empty and
        /// every lookup falls back to the name it was given.
        /// </summary>
        private static string[] propertyNames = { };

        private static string[] tagNames = { };

        /// <summary>
        /// Maps a property name to its tag, for export; it stays null until initTables runs.
        /// </summary>
        private static Hashtable propertyToTag;

        /// <summary>
        /// Maps a tag back to a property name, for import; it stays null until initTables runs.
        /// </summary>
        private static Hashtable tagToProperty;

        /// <summary>
        /// The tag name as it appears in XMI, read from the "tag" or "name" attribute, or resolved
        /// from a property name on export.
        /// </summary>
        private string tag;

        private string value;

        /// <summary>
        /// The xmi.id of the model element that owns this tagged value; written on export and
        /// filled on import.
        /// </summary>
        private string reference;

        /// <summary>
        /// Gates setReference, so an idref reaches this object only after allowReference(true) has
        /// been called.
        /// </summary>
        private bool referenceAllowed;

        /// <summary>
        /// Import-side constructor: the fields are filled later by setProperty and, once allowed,
        /// by setReference.
        /// </summary>
        public XMITaggedValue()
        {
            referenceAllowed = false;
        }

        /// <summary>
        /// Export-side constructor: idref names the owning element, and property is translated to
        /// an XMI tag.
        /// </summary>
        public XMITaggedValue(XMLWriter writer, string idref, string property, string value)
            : base(writer)
        {
            // The diagram-element ID becomes the xmi.id written in writeXMI11Element.
            myID = XMI11Export.getDiagramElementID(this);
            reference = idref;
            // Throws a NullReferenceException if initTables has not run yet. A property with no
            // entry, for example "author", is used unchanged as the tag.
            tag = (string)propertyToTag.get(property);
            if (tag == null)
            {
                tag = property;
            }
            this.value = value;
        }

        /// <summary>
        /// Writes a UML:TaggedValue element with an opening tag, attributes, one child element and
        /// a closing tag; the two layouts differ in where value and reference go.
        /// </summary>
        public override void writeXMI11Element()
        {
            myWriter.writeStartTag("UML", TAGGEDVALUE);
            myWriter.writeAttribute("xmi.id", myID);
            // Unisys layout: tag and value are attributes, and the owner reference goes into a
            // nested child below.
            if (XMI11Export.isUnisysExport())
            {
                myWriter.writeAttribute("tag", tag, true);
                myWriter.writeAttribute("value", value);
            }
            else
            {
                // Other layout: the owner is an attribute and the value moves into a CDATA child
                // below.
                myWriter.writeAttribute("name", tag, true);
                myWriter.writeAttribute("modelElement", reference, true);
            }
            // Closes the start tag so the child element can follow.
            myWriter.writeCloseBrasket();
            if (XMI11Export.isUnisysExport())
            {
                // Nested reference to the owning element, written as an empty
                // Foundation.Core.ModelElement carrying xmi.idref.
                myWriter.writeStartTag("UML", "TaggedValue.modelElement", true);
                myWriter.writeStartTag("Foundation.Core.ModelElement");
                myWriter.writeAttribute("xmi.idref", reference);
                myWriter.writeCloseBrasket(true);
                myWriter.writeEndTag("UML", "TaggedValue.modelElement");
            }
            else
            {
                myWriter.writeStartTag("UML", "TaggedValue.dataValue", true);
                // CDATA keeps markup characters in the value from being parsed as XML.
                myWriter.writeCDATA(value);
                myWriter.writeEndTag("UML", "TaggedValue.dataValue");
            }
            myWriter.writeEndTag("UML", TAGGEDVALUE);
        }

        /// <summary>
        /// Called once per XML attribute during import; it always returns null. Unknown attribute
        /// names are ignored.
        /// </summary>
        public override Entity setProperty(string name, string value)
        {
            Diagnostic.print("XMITaggedValue, setting Attribute " + name + " = '" + value + "'");
            // A missing or empty name, or a null value, is an error; an empty value is accepted
            // for every attribute except xmi.id.
            if (name == null || StringImpl.length(name) == 0 || value == null)
            {
                throw new XMIException("xmi.import.error.cannot.set.property", name);
            }
            // Registers the object under its ID so later passes can find it. An empty xmi.id is
            // skipped and leaves myID unchanged.
            if (StringImpl.equals("xmi.id", name) && StringImpl.length(value) != 0)
            {
                myID = value;
                Diagnostic.print("Adding tagget Value " + myID);
                XMI11Import.addTaggedValue(myID, this);
            }
            // Both layouts' attribute names set the tag, matching the two forms written by
            // writeXMI11Element.
            if (StringImpl.equals("tag", name) || StringImpl.equals("name", name))
            {
                tag = value;
            }
            else if (StringImpl.equals("value", name))
            {
                this.value = value;
            }
            else if (StringImpl.equals("modelElement", name))
            {
                reference = value;
            }
            return null;
        }

        /// <summary>
        /// Ignored unless allowReference(true) was called first. In pass 1, an AttributeIsProperty
        /// tag hands the idref to XMI11Import.addProperty; setTaggedValue later discards that tag
        /// without setting anything.
        /// </summary>
        public override void setReference(string idref)
        {
            if (referenceAllowed)
            {
                reference = idref;
                if (XMI11Import.getPass() == 1 && StringImpl.equals("AttributeIsProperty", tag))
                {
                    XMI11Import.addProperty(idref);
                }
            }
        }

        public virtual string getReference()
        {
            return reference;
        }

        /// <summary>
        /// Controls whether the next setReference calls store their idref.
        /// </summary>
        public virtual void allowReference(bool allow)
        {
            referenceAllowed = allow;
        }

        public virtual void setTag(string tag)
        {
            this.tag = tag;
        }

        public virtual string getTag()
        {
            return tag;
        }

        public override void setValue(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Translates the tag to a property name through tagToProperty and falls back to the tag
        /// itself when there is no entry, so it returns null only when the tag is null.
        /// </summary>
        private string getPropertyName()
        {
            var text = (string)tagToProperty.get(tag) ?? tag;

            Diagnostic.print("    new name: " + text);
            return text;
        }

        /// <summary>
        /// Matches when the property name itself equals the VERTICAL constant, and then sets
        /// $orientation to that same constant.
        /// </summary>
        private bool setForkJoinOrientation(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals(PropertiesValue.ForkJoinOrientation.VERTICAL, taggedValue))
            {
                ((PropertyMap)rwiElement).setPropertyValue("$orientation", PropertiesValue.ForkJoinOrientation.VERTICAL);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns false, so the chain passes straight on to the next handler.
        /// </summary>
        private bool setUnused(Element rwiElement, string taggedValue)
        {
            return false;
        }

        /// <summary>
        /// The usual handler pattern: when the name matches, set a boolean true if the element
        /// accepts it, and return true either way. A matched name is therefore consumed even when
        /// the element refuses it, and never reaches the "[TV]" fallback.
        /// </summary>
        private bool setReturnArrow(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("ReturnArrow", taggedValue))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("ReturnArrow", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("ReturnArrow", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        private bool setNonatomicDelivery(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("NonatomicDelivery", taggedValue))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("NonatomicDelivery", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("NonatomicDelivery", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the boolean handlers, this copies the tagged value's own value into $type, for
        /// either component_type or node_type.
        /// </summary>
        private bool setComponentType(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("component_type", taggedValue) || StringImpl.equals("node_type", taggedValue))
            {
                Diagnostic.print("isComponent " + taggedValue + ", " + value);
                if (((PropertyMap)rwiElement).canSetPropertyValue("$type", value))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("$type", value);
                    Diagnostic.print("Ok");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Consumes instanceForm without changing the element.
        /// </summary>
        private bool isInstanceForm(Element rwiElement, string taggedValue)
        {
            return StringImpl.equals("instanceForm", taggedValue);
        }

        /// <summary>
        /// created and destroyed are consumed with no change. Destruction and Creation return true
        /// only when the element accepts the property; otherwise they fall through to later
        /// handlers and may end up as "[TV]" properties.
        /// </summary>
        private bool setCreationOrDestruction(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("created", taggedValue) || StringImpl.equals("destroyed", taggedValue))
            {
                return true;
            }
            if (StringImpl.equals("Destruction", taggedValue) && ((PropertyMap)rwiElement).canSetPropertyValue("Destruction", BooleanUtil.toPropertyValue(true)))
            {
                ((PropertyMap)rwiElement).setPropertyValue("Destruction", BooleanUtil.toPropertyValue(true));
                return true;
            }
            if (StringImpl.equals("Creation", taggedValue) && ((PropertyMap)rwiElement).canSetPropertyValue("Creation", BooleanUtil.toPropertyValue(true)))
            {
                ((PropertyMap)rwiElement).setPropertyValue("Creation", BooleanUtil.toPropertyValue(true));
                return true;
            }
            return false;
        }

        private bool setNew(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("New", taggedValue))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("New", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("New", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        private bool setConcurrent(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("$concurrent", taggedValue))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("$concurrent", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("$concurrent", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        private bool setMultipleInstance(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("$multiple_instance", taggedValue))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("$multiple_instance", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("$multiple_instance", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Two spellings set $persistence to true. Name "$persistence" needs the value
        /// "persistent"; name "persistent" needs the value "true". Both are skipped when the
        /// metaclass is Object. For example, "persistent" = "false" on a Class returns false and
        /// ends up as "[TV]persistent".
        /// </summary>
        private bool setPersistence(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("$persistence", taggedValue))
            {
                if (StringImpl.equals("persistent", value) && !StringImpl.equals("Object", rwiElement.getUniqueName().getMetaclass()))
                {
                    if (((PropertyMap)rwiElement).canSetPropertyValue("$persistence", BooleanUtil.toPropertyValue(true)))
                    {
                        ((PropertyMap)rwiElement).setPropertyValue("$persistence", BooleanUtil.toPropertyValue(true));
                    }
                    return true;
                }
            }
            else if (StringImpl.equals("persistent", taggedValue) && StringImpl.equals("true", value) && !StringImpl.equals("Object", rwiElement.getUniqueName().getMetaclass()))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("$persistence", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("$persistence", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        private bool setTextOnly(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("text_only", taggedValue))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("text_only", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("text_only", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        private bool isAttributeIsProperty(Element rwiElement, string taggedValue)
        {
            return StringImpl.equals("AttributeIsProperty", taggedValue);
        }

        private bool isBlocked(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("summary", taggedValue) || StringImpl.equals("text", taggedValue) || StringImpl.equals("sequenceNumber", taggedValue) || StringImpl.equals("processingDuration", taggedValue) || StringImpl.equals("sendingInstant", taggedValue) || StringImpl.equals("operation", taggedValue) || StringImpl.equals("$comment", taggedValue))
            {
                Diagnostic.print("Blocked tagged value");
                return true;
            }
            if (StringImpl.equals("Operation", rwiElement.getUniqueName().getMetaclass()) && (StringImpl.equals("@preconditions", taggedValue) || StringImpl.equals("@postconditions", taggedValue)))
            {
                Diagnostic.print("Blocked tagged value");
                return true;
            }
            return false;
        }

        private bool setAbstract(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("$abstract", taggedValue))
            {
                if (((PropertyMap)rwiElement).canSetPropertyValue("$abstract", BooleanUtil.toPropertyValue(true)))
                {
                    ((PropertyMap)rwiElement).setPropertyValue("$abstract", BooleanUtil.toPropertyValue(true));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the value to a Synchronization code: wait→"3", synchronous→"1", asynchronous→"2",
        /// nowait→"4". Any other value returns false, so for example "controlFlowType" = "polling"
        /// falls through to "[TV]controlFlowType".
        /// </summary>
        private bool setControlFlowType(Element rwiElement, string taggedValue)
        {
            if (StringImpl.equals("controlFlowType", taggedValue))
            {
                var text = "";
                if (StringImpl.equals("wait", value))
                {
                    text = "3";
                }
                else if (StringImpl.equals("synchronous", value))
                {
                    text = "1";
                }
                else if (StringImpl.equals("asynchronous", value))
                {
                    text = "2";
                }
                else if (StringImpl.equals("nowait", value))
                {
                    text = "4";
                }
                if (StringImpl.length(text) != 0)
                {
                    if (((PropertyMap)rwiElement).canSetPropertyValue("Synchronization", text))
                    {
                        ((PropertyMap)rwiElement).setPropertyValue("Synchronization", text);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the imported tagged value to a model element. Handlers run in a fixed order and
        /// the first one that returns true ends the call, so moving one changes which handler
        /// claims a name.
        /// </summary>
        public virtual void setTaggedValue(Element rwiElement)
        {
            var xmiTaggedValue = this;
            Diagnostic.print(string.Concat("Setting tagged value ", tag, " = ", value, " for ", rwiElement));
            if (rwiElement == null)
            {
                return;
            }
            // Handlers compare against the mapped property name, while the fallback below uses the
            // raw tag.
            var xmiElement = xmiTaggedValue.getPropertyName();
            if (xmiElement == null)
            {
                return;
            }
            if (xmiTaggedValue.isBlocked(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.isAttributeIsProperty(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setControlFlowType(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setNew(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setForkJoinOrientation(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setCreationOrDestruction(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setUnused(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setReturnArrow(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setNonatomicDelivery(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setComponentType(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.isInstanceForm(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setTextOnly(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setAbstract(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setPersistence(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setConcurrent(rwiElement, xmiElement))
            {
                return;
            }
            if (xmiTaggedValue.setMultipleInstance(rwiElement, xmiElement))
            {
                return;
            }
            // Anything no handler claimed is stored under the tag prefixed with "[TV]"; for
            // example tag "author" with value "x" sets "[TV]author" = "x". If the element refuses
            // the property, the value is dropped without notice.
            xmiElement = "[TV]" + tag;
            if (((PropertyMap)rwiElement).canSetPropertyValue(xmiElement, value))
            {
                ((PropertyMap)rwiElement).setPropertyValue(xmiElement, value);
                return;
            }
        }

        /// <summary>
        /// Rebuilds both lookup tables from the parallel arrays, replacing any earlier tables. A
        /// duplicate key keeps its last pair.
        /// </summary>
        public static void initTables()
        {
            var xmiElement = XMITaggedValue.propertyNames.Length;
            // Unequal lengths would leave the pairs misaligned, so they raise an XMIException
            // before any table is built.
            if (xmiElement != XMITaggedValue.tagNames.Length)
            {
                throw new XMIException("xmi.error.arrays");
            }
            XMITaggedValue.propertyToTag = new Hashtable();
            XMITaggedValue.tagToProperty = new Hashtable();
            var xmiScope = 0;
            while (xmiScope < xmiElement)
            {
                XMITaggedValue.propertyToTag.put(XMITaggedValue.propertyNames[xmiScope], XMITaggedValue.tagNames[xmiScope]);
                XMITaggedValue.tagToProperty.put(XMITaggedValue.tagNames[xmiScope], XMITaggedValue.propertyNames[xmiScope]);
                xmiScope++;
            }
        }
    }
}
