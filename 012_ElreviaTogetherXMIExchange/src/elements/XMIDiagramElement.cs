/*
 * Maps one diagram element (a placed view of a model entity) to and from a UML DiagramElement in
 * XMI 1.1. On export, writeXMI11Element reads the diagram Reference for geometry, style and
 * shortcut data, then writes the element with a nested PresentationElement.subject that points
 * back at the model element by idref. On import, setProperty collects the attributes as strings,
 * and the subject attribute (or setReference) calls setDiagram. setDiagram resolves the idref,
 * finds or creates the Reference through createReference and findReference, then applies the
 * stored geometry and style through setViewProperties. Resolution can be deferred: during pass 1
 * an unresolved id is recorded with XMI11Import so that it can be retried later.
 */
using Elrevia.Together.XMIExchange.util;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using java.util;

namespace Elrevia.Together.XMIExchange.elements
{
public class XMIDiagramElement : XMIElementImpl
{

	public const string DIAGRAMELEMENT = "DiagramElement";
    public const string PRESENTATIONELEMENT_SUBJECT = "PresentationElement.subject";
    public const string GEOMETRY = "geometry";
    public const string SHORTCUT = "shortcut";
    public const string SUBJECT = "subject";

    // style
    public const string STYLE="style";
    public const string DLOOK = "dlook";
    // now style is hard-coded
    public const string STYLE_ASSOCIATION="Association:Font.Blue= 0,Font.Green= 0,Font.Red= 0,Font.FaceName=Arial,Font.Size= 10,Font.Bold=0,Font.Italic=0,Font.Strikethrough=0,Font.Underline=0,LineColor.Blue= 51,LineColor.Green= 0,LineColor.Red= 153,";
    public const string STYLE_INHERITANCE="Inheritance";
    public const string STYLE_TRANSITION="Transition";
    /// <summary>
    /// Its tokens come in the same order as the string built by getStyle: fill blue, green and red
    /// at positions 0 to 2, and line blue, green and red at positions 13 to 15. That is the layout
    /// setStyleProperties reads by position.
    /// </summary>
    public const string STYLE_STATE="FillColor.Blue= 204,FillColor.Green= 255,FillColor.Red= 255,FillColor.Transparent=1,Font.Blue= 0,Font.Green= 0,Font.Red= 0,Font.FaceName=Arial,Font.Size= 10,Font.Bold=0,Font.Italic=0,Font.Strikethrough=0,Font.Underline=0,LineColor.Blue= 51,LineColor.Green= 0,LineColor.Red= 153,";
    // class/interface
    public const string STYLE_CLASS="Font.Blue= 0,Font.Green= 0,Font.Red= 0,Font.FaceName=Arial,Font.Size= 10,Font.Bold=0,Font.Italic=0,Font.Strikethrough=0,Font.Underline=0,LineColor.Blue= 51,LineColor.Green= 0,LineColor.Red= 153,FillColor.Blue= 204,FillColor.Green= 255,FillColor.Red= 255,FillColor.Transparent=1,AutomaticResize=1,ShowAllAttributes=1,ShowAllOperations=1,ShowOperationSignature=0,SuppressAttributes=0,SuppressOperations=0,";
    public const string STYLE_ROLE="Role";

    //==========================
    private string idref;
    /// <summary>
    /// Geometry string. On export it is computed by XMIDiagram.convertPositions; on import it is
    /// read from the attribute and replayed by XMIDiagram.restorePositions.
    /// </summary>
    private string geometry;
    /// <summary>
    /// Style string. On export it is built or taken from getStyle once and then reused, because
    /// writeXMI11Element only fills it when it is still null.
    /// </summary>
    private string style;
    /// <summary>
    /// Set to false by both writer constructors; while it is false, writeXMI11Element recomputes
    /// the geometry from the reference.
    /// </summary>
    private bool myShortcut;
    private Entity myDiagram;
    private Reference myReference;
    private string dlook;

        /// <summary>
        /// Import-side shortcut flags filled by setProperty and read by createReference. The second
        /// flag records that the attribute was present, so an explicit "false" overrides the
        /// already-created heuristic.
        /// </summary>
        private bool isShortcut;
        private bool isShortcutAtributeExist;

    /// <summary>
    /// Import constructor: only the target diagram is known, and the id and attributes arrive later
    /// through setProperty.
    /// </summary>
    public XMIDiagramElement(Entity rwiDiagram)
    {
            myDiagram = rwiDiagram;
            isShortcut = false;
            isShortcutAtributeExist = false;
    }

    /// <summary>
    /// Export constructor. The XMI id is derived from this instance by XMI11Export, and myReference
    /// stays null, so writeXMI11Element writes nothing for an element built this way.
    /// </summary>
    public XMIDiagramElement(XMLWriter writer,Entity element,Entity rwiDiagram,string idref) : base(writer,element)
    {
        this.idref = idref;
        this.myDiagram = rwiDiagram;
        this.myName = DIAGRAMELEMENT;
        this.myID = XMI11Export.getDiagramElementID(this);
        this.myShortcut = false;
    }

    /// <summary>
    /// Export constructor that also takes the diagram Reference supplying geometry, style and the
    /// Shortcut property.
    /// </summary>
    public XMIDiagramElement(XMLWriter writer,Entity element,Entity rwiDiagram,string idref,Reference reference) : base(writer,element)
    {
        this.idref = idref;
        this.myDiagram = rwiDiagram;
        this.myName = DIAGRAMELEMENT;
        this.myID = XMI11Export.getDiagramElementID(this);
        this.myShortcut = false;
        this.myReference = reference;
    }

    public virtual Entity getElement()
    {
        return myElement;
    }

    public virtual string getIdref()
    {
        return idref;
    }

    // MakeUp
    public virtual string getStyle()
    {
        return style;
    }

    public virtual string getGeometry()
    {
        return geometry;
    }

    /// <summary>
    /// Writes the opening DiagramElement tag with its attributes, then the subject link, then the
    /// closing tag. The style attribute is derived in three layers: a Message Link gets a
    /// sequence-number style, otherwise getStyle supplies a colour style, and Rose exports then
    /// prefix association and note styles.
    /// </summary>
    public override void writeXMI11Element()
    {
        if(myReference == null) {
            return;
        }
        // Rose-specific exports skip references that XMI11Export reports as not Rose compatible,
        // so no tag is written for them.
        if(XMI11Export.isRoseSpecificExport() && !XMI11Export.isReferenceRoseCompatible(myReference)) return;

        Entity entity = myReference.getEntity();
        string metaclass = entity.getUniqueName().getMetaclass();
        if(!myShortcut && myReference != null) {
            geometry = XMIDiagram.convertPositions(myReference,myDiagram);
        }

        myWriter.writeStartTag("UML",myName);
        myWriter.writeAttribute("xmi.id",myID);
        // Geometry is written only when there is also a model element; passing true as the third
        // argument to writeAttribute is XMLWriter's own option.
        if(geometry != null && myElement != null) {
            myWriter.writeAttribute(GEOMETRY,geometry,true);
        }
        // TCC-specific exports always write the shortcut attribute. It is true only when the
        // reference's Shortcut property equals bool.TrueString, so a null or any other value gives
        // false.
        if(XMI11Export.isTCCSpecificExport()) {
            string shortcutValue = myReference.getPropertyValue("Shortcut");
            Diagnostic.print("Shortcut = " + shortcutValue);
            if (bool.TrueString.Equals(shortcutValue)) {
                myWriter.writeAttribute(SHORTCUT,BooleanUtil.toString(true));
            } else {
                myWriter.writeAttribute(SHORTCUT,BooleanUtil.toString(false));
            }
        }

        // MakeUp
        if(metaclass == "Message Link") {
            // The sequence number comes from the referenced entity and defaults to 1 when missing
            // or empty. For example, 3 yields "Message, SQN= 3,".
            string sqn = entity.getPropertyValue("SequenceNumber");
            if (sqn == null || sqn.Length == 0)
                sqn = "1";
            style = "Message, SQN= " + sqn + ","; // MakeUp !!!
        }

        if(style == null) {
            style = getStyle(myReference);
        }
        if(style != null) {
            if((metaclass == "EcoAssociation Link" ||   metaclass == "Aggregates Link") &&
               XMI11Export.isRoseSpecificExport()) {
                style = "Association:" + style; // MakeUp !!!!!
            } else {
                if(metaclass == "Note" && XMI11Export.isRoseSpecificExport()) {
                    style = "Note:" + style; // MakeUp !!!!!
                }
            }
            myWriter.writeAttribute(STYLE,style);
        }
        // Stereotype output belongs inside the opening tag, so it has to come before
        // writeCloseBrasket.
        base.writeStereotype();
        myWriter.writeCloseBrasket();

        myWriter.writeStartTag("UML",PRESENTATIONELEMENT_SUBJECT,true);
        myWriter.writeStartTag("Foundation.Core.ModelElement");
        myWriter.writeAttribute("xmi.idref",idref);
        myWriter.writeCloseBrasket(true);
        if(myElement != null) {
            string elementName = myElement.getPropertyValue("$name");
            // metaclass is reused here for the model element itself, because the comment describes
            // the subject and not the referenced view entity.
            metaclass = myElement.getUniqueName().getMetaclass();
            myWriter.writeComments(metaclass + " " + elementName,false);
        }
        myWriter.writeEndTag("UML",PRESENTATIONELEMENT_SUBJECT);

        myWriter.writeEndTag("UML",myName);
    } // writeXMI11Element

    /// <summary>
    /// Always asks XMI11Export for the id instead of returning myID, which setProperty may replace
    /// during import.
    /// </summary>
    public override string getId()
    {
        return XMI11Export.getDiagramElementID(this);
    }

    /// <summary>
    /// Called once per XMI attribute during import. A null or empty name, or a null value, raises
    /// XMIException. An empty xmi.id is ignored, and names that match no case are silently dropped.
    /// </summary>
    public override Entity setProperty(string name,string value)
    {
        if(name == null || name.Length == 0 || value == null) {
            throw new XMIException("xmi.import.error.cannot.set.property",name);
        }
        if(name == "xmi.id" && value.Length != 0) {
            myID = value;
        } else if (name == GEOMETRY) {
            geometry = value;
        } else if( name == STYLE ) {
            style = value;
        } else if(name == DLOOK) {
            dlook = value;
        } else if(name == SHORTCUT) {
            isShortcutAtributeExist = true;
            if(value == BooleanUtil.toString(true)) {
                isShortcut = true;
            }
        } else if( name == SUBJECT ){
            // The subject attribute resolves immediately as pass 1, so a missing target is queued
            // as an empty reference.
            setDiagram(value,1);
        }
        return myElement;
    }

    /// <summary>
    /// In pass 1 the idref is stored against the diagram for later resolution, which needs a
    /// diagram. In any other pass the reference is built at once through setDiagram.
    /// </summary>
    public override void setReference(string idref)
    {
        if(XMI11Import.getPass() == 1) {
            if(myDiagram == null) return;
            XMI11Import.storeReferenceById((ReferenceCollection)myDiagram,idref);
        } else {
            setDiagram(idref,1);
        }
    }

    /** returns list of parent in reverse order (approximatley while parent != null && !Project) */
    public static List makeListOfParents(Entity element)
    {
        ArrayList list = new ArrayList();

        Entity parent = element.getParent();
        string metaclass = parent != null ? parent.getUniqueName().getMetaclass() : null;
        while(parent != null && metaclass != "Project") {
			if(metaclass != "EcoPackage" && (!(parent is ReferenceCollection))) {
                list.add(parent);
			}
            parent = parent.getParent();
            metaclass = parent != null ? parent.getUniqueName().getMetaclass() : null;
        }

        return list;
    }

    /** Finds the reference to the element in diagram; if there is none and the element
     *  has no parents to list, the reference is created.
     */
    public virtual Reference createReference(ReferenceCollection diagram,Entity element)
    {
        Diagnostic.print("createReference(" + diagram.getUniqueName().getName() + ", " +
                         element.getUniqueName().getName() + ")");
        Date startTime = new Date();

        List parentsList = makeListOfParents(element);

        Reference reference = findReference(diagram.references(),element);
        Diagnostic.print("findReference1 = " + reference);
        if(reference == null && parentsList.size() == 0) {
            Reference temp = element.getModel().createReferenceTemplate();
            // An explicit shortcut attribute decides on its own. Without one, an element other
            // than a Package Diagram that the importer has already created is marked as a
            // shortcut.
            if(isShortcutAtributeExist) {
                if(isShortcut) {
                    Diagnostic.print("This is shortcut from TWSE");
                    temp.setPropertyValue("Shortcut", bool.TrueString);
                }
            } else if(element.getUniqueName().getMetaclass() != "Package Diagram") {
                if(element is ReferenceCollection) Diagnostic.print("Shortcut to DIAGRAM");
                if(XMI11Import.isElementAlreadyCreated(element)) {
                    Diagnostic.print("This is shortcut!");
                    temp.setPropertyValue("Shortcut", bool.TrueString);
                }
            }
            reference = diagram.addReference(element,temp);
            Diagnostic.print("addReference = " + reference);
        }
        XMI11Import.addReferenceTime(new Date().getTime() - startTime.getTime());

        Diagnostic.print("findReference2 = " + reference);
        return reference;
    }

    /** searches all references which references to element
     */
    public static Reference findReference(ReferenceEnumeration references,Entity element)
    {
        Diagnostic.print("Search for reference to : " + element.getUniqueName().getName());
        Reference reference = null;
        while(references.hasMoreElements() && reference == null) {
            Reference elementReference = references.next();
            Entity referenceEntity = elementReference.getEntity();
            Diagnostic.print("Found reference to : " + referenceEntity.getUniqueName().getName());
            if(referenceEntity == element) {
                reference = elementReference;
            } else {
                reference = findReference(elementReference.references(),element);
            }
        }
        return reference;
    }

    /** Creates the reference to the element with the given id in the diagram.
     *  If pass = 1, an id that cannot be resolved yet is stored as empty reference.
     */
    public virtual Reference setDiagram(string idref,int pass)
    {
        if(myDiagram == null || idref == null) return null;
        Entity element = XMI11Import.getElement(idref);
        if(element == null) {
            XMIElementImpl packagedElement = (XMIElementImpl)XMI11Import.getXMIElement(idref);
            if(packagedElement != null) {
                element = packagedElement.getParent();
            }
        }
        if(element == null && pass == 1) {
            XMI11Import.addEmptyReference(this,idref);
            return null;
        }

        if(element == null)
            return null;

        Reference reference =  null;
            reference = createReference((ReferenceCollection)myDiagram,element);

        if(reference == null && pass == 1) {
            XMI11Import.addEmptyReference(this,idref);
            return null;
        } else if(reference == null) {
            Diagnostic.print("!!! NULL REFERENCE !!!");
            return null;
        }

        // When idref names an imported message, the reference is also registered as a message
        // reference together with the current style string.
        XMIMessage message = XMI11Import.getMessage(idref);
        if(message != null) {
            XMI11Import.addMessageReference(reference,style);
        }

        setViewProperties(reference,geometry,style,dlook);

        // The reference is registered under this element's XMI id, so other elements can look it
        // up by that id.
        XMI11Import.addReference(myID,reference);
        return reference;
    }

    /// <summary>
    /// Empty or null geometry and style are skipped, so a missing attribute leaves the reference's
    /// existing view settings as they are.
    /// </summary>
    public static void setViewProperties(Reference reference,string geometry,string style,string dlook)
    {
        if(reference != null) {

            if(geometry != null && geometry.Length != 0) {
                XMIDiagram.restorePositions(geometry,reference);
            }

            if(style != null && style.Length != 0) {
                setStyleProperties(reference,style);
            }
        }
    }

    /// <summary>
    /// Reads colours by token position, not by key: the value is the trimmed text after the last
    /// '=', or the whole token when there is no '='. For example, "FillColor.Blue= 204" at position
    /// 0 gives fillBlue "204". The method returns early unless all six positions were present.
    /// </summary>
    private static void setStyleProperties(Reference reference,string style)
    {
        // parse style string
        string fillBlue = null;
        string fillGreen = null;
        string fillRed = null;
        string lineBlue = null;
        string lineGreen = null;
        string lineRed = null;
        StringTokenizer tokenizer = new StringTokenizer(style,",");
        int counter = 0;
        while(tokenizer.hasMoreElements()) {
            string token = tokenizer.nextToken();
            if(token != null) {
                int lastIndex = token.LastIndexOf('=');
                string value = (token.Substring(lastIndex + 1)).Trim();
                switch(counter) {
                    case 0 :
                        fillBlue = value;
                        break;
                    case 1 :
                        fillGreen = value;
                        break;
                    case 2 :
                        fillRed = value;
                        break;
                    case 13:
                        lineBlue = value;
                        break;
                    case 14:
                        lineGreen = value;
                        break;
                    case 15:
                        lineRed = value;
                        break;
                    default:
                        break;
                }
                counter++;
            }
        }

        if(fillBlue == null || fillGreen == null || fillRed == null || // no style information exists
           lineBlue == null || lineGreen == null || lineRed == null) return;

        // Colours are joined red, green, blue; for example, blue 204, green 255 and red 255 give
        // "255,255,204".
        string fillColor = fillRed + "," + fillGreen + "," + fillBlue;
        string lineColor = lineRed + "," + lineGreen + "," + lineBlue;
    }

    /// <summary>
    /// Builds the full style string from fill and line colours, which default to white fill and
    /// black line. Colour strings are read as "red,green,blue", and tokens after the third are
    /// ignored.
    /// </summary>
    private static string getStyle(Reference e) // MakeUp    ( Considering all parents)
    {
        string fillRed = "255";
        string fillGreen = "255";
        string fillBlue = "255";
        string lineRed = "0";
        string lineGreen = "0";
        string lineBlue = "0";
        string fillColor = null;
        string lineColor = null;
        int colorIndex = 0;

        if(fillColor != null) {
            StringTokenizer fillTokenizer = new StringTokenizer(fillColor,",");
            while(fillTokenizer.hasMoreElements()) {
                string token = fillTokenizer.nextToken();
                switch(colorIndex) {
                    case 0 :
                        fillRed = token;
                        break;
                    case 1 :
                        fillGreen = token;
                        break;
                    case 2 :
                        fillBlue = token;
                        break;
                    default:
                        break;
                }
                colorIndex++;
            }
        }

        colorIndex = 0;
        if(lineColor != null) {
            StringTokenizer lineTokenizer = new StringTokenizer(lineColor,",");
            while(lineTokenizer.hasMoreElements()) {
                string token = lineTokenizer.nextToken();
                switch(colorIndex) {
                    case 0 :
                        lineRed = token;
                        break;
                    case 1 :
                        lineGreen = token;
                        break;
                    case 2 :
                        lineBlue = token;
                        break;
                    default:
                        break;
                }
                colorIndex++;
            }
        }

        string style = null;
        // Writes the colour components in blue, green, red order; this matches the positions that
        // setStyleProperties reads.
        style = "FillColor.Blue= " + fillBlue + ",FillColor.Green= " + fillGreen + ",FillColor.Red= " + fillRed + ",FillColor.Transparent=1" + ",Font.Blue= 0" + ",Font.Green= 0" + ",Font.Red= 0" + ",Font.FaceName=Arial" + ",Font.Size= 10" + ",Font.Bold=0" + ",Font.Italic=0" + ",Font.Strikethrough=0" + ",Font.Underline=0" + ",LineColor.Blue= " + lineBlue + ",LineColor.Green= " + lineGreen + ",LineColor.Red= " + lineRed + ",";
        return style;
    }
}
}
