/*
 * Writes a project or package out as an XMI 1.1 document with UML 1.3 content, and acts as the
 * shared registry that other writers call back into while it runs. export hands the job to a batch
 * process, and write rebuilds every static collector, ID manager, table and stack before writing
 * the header and the root model. After the root, write flushes the associations, dependencies,
 * events, signals, dummy classes, stereotypes, data types and tagged values that callers queued
 * while the root was written. During writing, callers register exported elements and diagrams, ask
 * for IDs and references, and push state machines and collaborations onto stacks. States,
 * transitions, messages and roles then go to the innermost open one. All state is static, so two
 * exports must not overlap.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;

namespace Elrevia.Together.XMIExchange.util
{
    /// <summary>
    /// All members are static and write rebuilds them at the start of each run, so the class holds
    /// one export at a time. Its getters and add methods only make sense while write is running.
    /// </summary>
    public class XMI11Export
    {
        public const string EXPORTER_NAME = "Together Edition for Visual Studio .NET";
        public const string EXPORTER_VERSION = "1.0";
        /// <summary>
        /// Written as the exporter version in the header in place of EXPORTER_VERSION when the
        /// export is Rose-specific.
        /// </summary>
        public const string EXPORTER_VERSION_FOR_ROSE = "1.0.01";
        public const string XMI_VERSION = "1.2";

        public const string EXPORTER_NAME_TWSE = "Together";
        public const string EXPORTER_VERSION_TWSE = "6.1";
        public const string EXPORTER_VERSION_FOR_ROSE_TWSE = "6.1.01";

        //Static members
        private static ReferenceCollection currentDiagram;

        private static bool _isUnisysExport;
        private static bool _isRoseSpecific;
        private static bool _isTCCSpecific;
        private static bool isSubprocesses;

        /// <summary>
        /// The three managers keep separate ID spaces for elements, model elements and diagram
        /// elements; write creates them with the prefixes "S", "M" and "D".
        /// </summary>
        private static IDManager elementIDManager;
        private static IDManager modelElementIDManager;
        private static IDManager diagramElementIDManager;

        //Collectors of xmi elements
        private static XMIElementCollector associationCollector;
        private static XMIElementCollector dependencyCollector;
        private static java.util.Vector diagrams;

        /// <summary>
        /// Maps each generated dummy-class element ID to its generated name; addDummyClass fills it
        /// and writeDummyClasses writes it out.
        /// </summary>
        private static java.util.Hashtable dummyClassHashtable;

        private static XMIElementCollector stereotypeCollector;

        private static XMLWriter xmlWriter;

        private static Entity modelCollection;
        private static Entity diagramCollection;
        private static DataTypeCollector dataTypeCollector;

        private static XMIElementCollector eventCollector;
        private static XMIElementCollector signalCollector;
        private static XMIElementCollector useCaseCollector;
        private static XMIElementCollector taggedValueCollector;

        /// <summary>
        /// Maps an element's UniqueName to the XMI ID it was written under. isExported and getIdref
        /// read it, so an element must be registered with addExportedElement before others can
        /// resolve a reference to it.
        /// </summary>
        private static java.util.Hashtable exportedElements;
        /// <summary>
        /// Maps an XMI ID to an element outside the project; every entry is written in the separate
        /// __NotInProject__ model.
        /// </summary>
        private static java.util.Hashtable outOfScopeClasses;

        //Main model information
        private static string mainModelID;
        /// <summary>
        /// write leaves this null, and isExportedType treats null as no filter at all.
        /// </summary>
        private static java.util.Vector diagramTypes;
        /// <summary>
        /// Holds the $uniqueName strings of diagrams registered by addExportedDiagram; lookups
        /// compare strings, not entities.
        /// </summary>
        private static java.util.Vector diagramsDispatcher;
        /// <summary>
        /// Maps an element that cannot be represented to the parent it was found in, or to itself.
        /// showIncompatibleElementsList reports the entries at the end of write.
        /// </summary>
        private static java.util.Hashtable incompatibleElementsRWI;

        /// <summary>
        /// Stacks, not single fields, so nested state machines and collaborations each collect
        /// their own content; the add methods always route to the one on top.
        /// </summary>
        private static java.util.Stack stateMachineStack;
        private static java.util.Stack collaborationStack;

        /// <summary>
        /// write sets this to false and setWarningGenerated raises it; nothing in this class clears
        /// it during a run.
        /// </summary>
        private static bool warningGenerated;

        /// <summary>
        /// The processor gets the same arguments and runs as a batch process. Any exception it
        /// stored is rethrown here, so the failure reaches the caller instead of staying inside the
        /// batch.
        /// </summary>
        public static void export(string output, bool extensions, bool roseSpecific, bool tccSpecific, string logFile)
        {
            XMIExportProcessor processor = new XMIExportProcessor(output, extensions, roseSpecific, tccSpecific, logFile);
            ModelAccess.getInstance().getTransactionHelper().ExecuteBatchProcess(processor);
            if (processor.getException() != null)
                throw processor.getException();
        }

        /// <summary>
        /// The export's run (see XMIExportProcessor): the state of an earlier export is dropped,
        /// then the document is written in the chosen encoding: the header naming the exporter, and
        /// as content the model of the exported project or package (the root) with its links,
        /// stereotypes, data types and tagged values, the use case model and the elements outside
        /// the project. A Rose-specific export names the exporter by its Rose version.
        /// </summary>
        public static void write(string output, bool extensions, bool roseSpecific, bool tccSpecific, string logFile)
        {
            // Every collector, table and stack is rebuilt before anything is written, so nothing
            // from an earlier export leaks into this document.
            Diagnostic.init(logFile);
            XMITaggedValue.initTables();
            _isRoseSpecific = roseSpecific;
            _isTCCSpecific = tccSpecific;
            _isUnisysExport = false;
            isSubprocesses = false;
            warningGenerated = false;
            elementIDManager = new IDManager("S");
            modelElementIDManager = new IDManager("M");
            diagramElementIDManager = new IDManager("D");
            associationCollector = new XMIElementCollector();
            dependencyCollector = new XMIElementCollector();
            stereotypeCollector = new XMIElementCollector(false);
            eventCollector = new XMIElementCollector();
            signalCollector = new XMIElementCollector();
            useCaseCollector = new XMIElementCollector();
            taggedValueCollector = new XMIElementCollector(false);
            dataTypeCollector = new DataTypeCollector();
            diagrams = new java.util.Vector();
            dummyClassHashtable = new java.util.Hashtable();
            exportedElements = new java.util.Hashtable();
            outOfScopeClasses = new java.util.Hashtable();
            diagramTypes = null;
            diagramsDispatcher = new java.util.Vector();
            incompatibleElementsRWI = new java.util.Hashtable();
            stateMachineStack = new java.util.Stack();
            collaborationStack = new java.util.Stack();

            // The root is the first thing given a model ID. That ID is what the UML:Model element
            // below carries and what getMainModelID returns for the whole run.
            Entity root = getRoot();
            mainModelID = getModelID(root);
            // The elements are written for the root's own diagram (ElementWriter asks for it).
            ReferenceCollectionEnumeration rootDiagrams = root.childReferenceCollections();
            currentDiagram = rootDiagrams.hasMoreElements() ? rootDiagrams.next() : null;
            // The declared encoding and the writer's encoding both come from the export settings,
            // so the XML declaration names the encoding the writer is given.
            string encoding = InterchangeUtils.getExportData().getEncoding();
            xmlWriter = new XMLWriter(output, InterchangeUtils.getExportData().getEncodingForJava());
            // The finally block closes the writer and ends the diagnostic log even when writing
            // throws.
            try
            {
                xmlWriter.write("<?xml version = '1.0' encoding = '" + encoding + "' ?>");
                xmlWriter.writeStartTag(XMINames.XMI);
                // The document declares XMI 1.1 and the UML 1.3 namespace, and the elements that
                // follow use that UML prefix.
                xmlWriter.writeAttribute("xmi.version", "1.1");
                xmlWriter.writeAttribute("xmlns:UML", "href://org.omg/UML/1.3");
                xmlWriter.writeCloseBrasket();
                xmlWriter.writeStartTag(XMINames.XMI_HEADER, true);
                xmlWriter.writeStartTag(XMINames.XMI_DOCUMENTATION, true);
                // The exporter's name and version are written as they are, with no space around
                // them, as the import compares them (XMI11Import.isRoseCompatible).
                xmlWriter.write("\n<" + XMINames.XMI_EXPORTER + ">" + EXPORTER_NAME + "</" + XMINames.XMI_EXPORTER + ">");
                xmlWriter.write("\n<" + XMINames.XMI_EXPORTERVERSION + ">" + (roseSpecific ? EXPORTER_VERSION_FOR_ROSE : EXPORTER_VERSION) + "</" + XMINames.XMI_EXPORTERVERSION + ">");
                xmlWriter.writeEndTag(XMINames.XMI_DOCUMENTATION);
                xmlWriter.writeEndTag(XMINames.XMI_HEADER);
                xmlWriter.writeStartTag(XMINames.XMI_CONTENT, true);

                xmlWriter.writeStartTag("UML", XMINames.MODEL);
                xmlWriter.writeAttribute("xmi.id", mainModelID);
                xmlWriter.writeAttribute("name", root.getPropertyValue("$name"), true);
                xmlWriter.writeAttribute("visibility", "public");
                xmlWriter.writeAttribute("isSpecification", "false");
                xmlWriter.writeAttribute("isAbstract", "false");
                xmlWriter.writeCloseBrasket();
                xmlWriter.writeStartTag("UML", XMINames.NAMESPACE_OWNEDELEMENT, true);
                // A whole project is written through XMIModel. Any other root, such as a package,
                // goes through ElementWriter with no parent.
                if ("Project".Equals(root.getUniqueName().getMetaclass()))
                    new XMIModel(xmlWriter, root).writeXMI11Element();
                else
                    ElementWriter.writeElement(xmlWriter, root, null);
                // The collectors are flushed only after the root, because writing the root is what
                // fills them. Their output goes inside the same Namespace.ownedElement as the
                // root's content.
                associationCollector.write(xmlWriter);
                dependencyCollector.write(xmlWriter);
                eventCollector.write(xmlWriter);
                signalCollector.write(xmlWriter);
                writeDummyClasses();
                stereotypeCollector.write(xmlWriter);
                dataTypeCollector.write(xmlWriter);
                xmlWriter.writeEndTag("UML", XMINames.NAMESPACE_OWNEDELEMENT);
                xmlWriter.writeEndTag("UML", XMINames.MODEL);

                // These are written after the main model closes, as siblings inside XMI.content.
                // Tagged values come last, after all the models.
                writeUseCaseModel();
                writeOutOfScopeElements();
                writeShowXMI11Diagram();
                taggedValueCollector.write(xmlWriter);
                xmlWriter.writeEndTag(XMINames.XMI_CONTENT);
                xmlWriter.writeEndTag(XMINames.XMI);
                // Incompatible elements are reported only once the document is complete, because
                // checks made during writing keep adding to the list.
                showIncompatibleElementsList();
            }
            finally
            {
                xmlWriter.close();
                Diagnostic.finish();
            }
        }

        /// <summary>
        /// The exported project or package.
        /// </summary>
        public static Entity getRoot()
        {
            return InterchangeUtils.getExportData().getProject();
        }

        //Public methods

        public static ReferenceCollection getCurrentDiagram()
        {
            // The first child reference collection of the root, as set by write, or null if the
            // root has none.
            return currentDiagram;
        }

        public static void addStereotype(XMIStereotype xmiStereotype)
        {
            stereotypeCollector.addXMIElement(xmiStereotype);
        }

        /// <summary>
        /// write asks this manager first, for the root, and that ID becomes mainModelID.
        /// </summary>
        public static string getModelID(object @object)
        {
            return modelElementIDManager.getID(@object);
        }

        /// <summary>
        /// This and the next two checks look the element's UniqueName up in their manager; a null
        /// element reports false.
        /// </summary>
        public static bool hasModelID(Entity @object)
        {
            if (@object == null)
                return false;

            return modelElementIDManager.containsKey(@object.getUniqueName());
        }

        public static bool hasElementID(Entity @object)
        {
            if (@object == null)
                return false;

            return elementIDManager.containsKey(@object.getUniqueName());
        }

        public static bool hasDiagramElementID(Entity @object)
        {
            if (@object == null)
                return false;

            return diagramElementIDManager.containsKey(@object.getUniqueName());
        }

        public static string getElementID(object @object)
        {
            return elementIDManager.getID(@object);
        }

        public static string getDiagramElementID(object @object)
        {
            return diagramElementIDManager.getID(@object);
        }

        public static void addSignal(XMISignal xmiSignal)
        {
            signalCollector.addXMIElement(xmiSignal);
        }

        /// <summary>
        /// The name is first resolved to an element of the exported model. A name that matches
        /// nothing, or an element that is not an Entity, reports false.
        /// </summary>
        public static bool isExported(string uniqueName)
        {
            if (uniqueName == null)
                return false;

            if (isExported(InterchangeUtils.getExportData().getModel().findElement(uniqueName) as Entity))
                return true;

            return false;
        }

        public static bool isExported(Entity rwiElement)
        {
            if (rwiElement == null)
                return false;

            UniqueName uname = rwiElement.getUniqueName();

            if (uname == null)
                return false;

            if (exportedElements.containsKey(uname))
                return true;

            return false;
        }

        /// <summary>
        /// Entries are keyed by UniqueName, so registering the same element again replaces its ID;
        /// a null element or name is ignored.
        /// </summary>
        public static void addExportedElement(Entity rwiElement, string id)
        {
            if (rwiElement == null)
                return;

            UniqueName uname = rwiElement.getUniqueName();

            if (uname == null)
                return;

            exportedElements.put(uname, id);
        }

        /// <summary>
        /// A diagram counts as exported only if its $uniqueName property was registered by
        /// addExportedDiagram. A diagram without that property never does.
        /// </summary>
        public static bool isExportedDiagram(Entity rwiDiagram)
        {
            if (rwiDiagram == null)
                return false;

            string uniqueName = rwiDiagram.getPropertyValue("$uniqueName");

            if (uniqueName == null)
                return false;

            if (diagramsDispatcher.contains(uniqueName))
                return true;

            return false;
        }

        public static string addDataType(Entity dataType)
        {
            return dataTypeCollector.addDataType(dataType);
        }

        public static string addDataType(string dataTypeName)
        {
            return dataTypeCollector.addDataType(dataTypeName);
        }

        public static void addTaggedValue(XMITaggedValue tagValue)
        {
            if (tagValue != null)
                taggedValueCollector.addXMIElement(tagValue);
        }

        public static void addTaggedValue(Element element, XMLWriter writer, string idref, string property)
        {
            addTaggedValue(element, writer, idref, property, false);
        }

        /// <summary>
        /// Only the named property's single value is used. If it is missing or empty, no tagged
        /// value is made; otherwise one is queued with the property name as its tag and idref as
        /// its owner.
        /// </summary>
        public static void addTaggedValue(Element element, XMLWriter writer, string idref, string property, bool needMapping)
        {
            PropertyEnumeration properties = element.properties(property);
            Property prop = null;
            prop = element.getProperty(property);
            if (prop != null)
                handle(prop, element, writer, idref, property, false);
        }

        private static void handle(Property prop, Element element, XMLWriter writer,
            string idref, string property, bool needMapping)
        {
            string value = prop.getValue();
            if (value != null && value.Length != 0)
            {
                string tagName = property;

                XMITaggedValue tagValue = new XMITaggedValue(writer, idref, tagName, value);
                taggedValueCollector.addXMIElement(tagValue);
            }
        }

        /// <summary>
        /// The element is also registered as exported under the same ID. getIdref and isExported
        /// then resolve references to it, while its definition is written later in
        /// __NotInProject__.
        /// </summary>
        public static void addOutOfScopeElement(Entity rwiElement, string id)
        {
            outOfScopeClasses.put(id, rwiElement);
            addExportedElement(rwiElement, id);
        }

        /// <summary>
        /// The name is numbered by how many dummy classes exist so far: the first call makes
        /// "_DummyClass0_", the second "_DummyClass1_". Callers use the returned element ID as the
        /// reference, and writeDummyClasses writes a class for each ID.
        /// </summary>
        public static string addDummyClass()
        {
            int size = dummyClassHashtable.size();

            string name = "_DummyClass" + size + "_";

            string xmiID = getElementID(name);
            dummyClassHashtable.put(xmiID, name);

            return xmiID;
        }

        // Activity diagrams and collaborations

        public static void addAction(XMIAction xmiAction)
        {
            // java.util.Stack.peek throws on an empty stack. So this and the other stack-based
            // methods must only be called between a create call and its matching write call; the
            // null test only covers a null on top.
            XMICollaboration collab = (XMICollaboration) collaborationStack.peek();
            if (collab != null)
                collab.addAction(xmiAction);
        }

        public static void addFlow(XMIFlow xmiFlow)
        {
            // Flows go to the innermost open state machine, the one pushed by the latest
            // createStateMachine not yet written.
            XMIStateMachine sm = (XMIStateMachine) stateMachineStack.peek();
            if (sm != null)
                sm.addFlow(xmiFlow);
        }

        public static void addEvent(XMIEvent xmiEvent)
        {
            eventCollector.addXMIElement(xmiEvent);
        }

        public static void addAssociation(XMIAssociation associationLink)
        {
            associationCollector.addXMIElement(associationLink);
        }

        public static void addDependency(XMIDependency dependencyLink)
        {
            dependencyCollector.addXMIElement(dependencyLink);
        }

        // State objects

        public static void addState(XMIState xmiState)
        {
            XMIStateMachine sm = (XMIStateMachine) stateMachineStack.peek();
            if (sm != null)
                sm.addState(xmiState);
        }

        public static void addTransition(XMITransition xmiTransition)
        {
            XMIStateMachine sm = (XMIStateMachine) stateMachineStack.peek();
            if (sm != null)
                sm.addTransition(xmiTransition);
        }

        public static void addPartition(XMIPartition xmiPartition)
        {
            XMIStateMachine sm = (XMIStateMachine) stateMachineStack.peek();
            if (sm != null)
                sm.addPartition(xmiPartition);
        }

        public static void addStateObject(XMIClassifierRole xmiObject)
        {
            XMIStateMachine sm = (XMIStateMachine) stateMachineStack.peek();
            if (sm != null)
                sm.addObject(xmiObject);
        }

        // Collaboration objects

        public static void addClassifierRole(XMIClassifierRole xmiClassifierRole)
        {
            XMICollaboration collab = (XMICollaboration) collaborationStack.peek();
            if (collab != null)
                collab.addClassifierRole(xmiClassifierRole);
        }

        public static void addMessage(XMIMessage xmiMessage)
        {
            XMICollaboration collab = (XMICollaboration) collaborationStack.peek();
            if (collab != null)
                collab.addMessage(xmiMessage);
        }

        /// <summary>
        /// Returns the open collaboration on top; with none open, peek throws instead of returning
        /// null.
        /// </summary>
        public static XMICollaboration getCurrentCollaboration()
        {
            XMICollaboration collab = (XMICollaboration) collaborationStack.peek();
            if (collab != null)
                return collab;

            return null;
        }

        public static void addDiagram(XMIDiagram diagram)
        {
            // Diagrams collected here are written only by writeShowXMI11Diagram.
            diagrams.addElement(diagram);
        }

        public static void addExportedDiagram(Entity rwiDiagram)
        {
            if (rwiDiagram == null)
                return;

            string uniqueName = rwiDiagram.getPropertyValue("$uniqueName");

            if (uniqueName == null)
                return;

            diagramsDispatcher.addElement(uniqueName);
        }

        /// <summary>
        /// Only diagrams whose type is exactly "Use Case Diagram" are kept; other types and null
        /// are ignored.
        /// </summary>
        public static void addUseCaseDiagram(XMIDiagram diagram)
        {
            if ((diagram != null) && "Use Case Diagram".Equals(diagram.getDiagramType()))
            {
                useCaseCollector.addXMIElement(diagram);
            }
        }

        /// <summary>
        /// Writes a second UML:Model named "Use Case View" holding the collected use case diagrams.
        /// It does so only for a Rose-specific export with at least one such diagram, then queues a
        /// useCaseModel stereotype for that model's ID.
        /// </summary>
        public static void writeUseCaseModel()
        {
            if (!isRoseSpecificExport())
                return;

            if (useCaseCollector.isEmpty())
                return;

            xmlWriter.writeStartTag("UML", "Model");
            xmlWriter.writeAttribute("xmi.id", getUseCaseModelID());
            xmlWriter.writeAttribute("name", "Use Case View");
            xmlWriter.writeAttribute("visibility", "public");
            xmlWriter.writeAttribute("isSpecification", "false");
            xmlWriter.writeAttribute("isAbstract", "false");
            xmlWriter.writeCloseBrasket();

            xmlWriter.writeStartTag("UML", "Namespace.ownedElement", true);
            useCaseCollector.write(xmlWriter);
            xmlWriter.writeEndTag("UML", "Namespace.ownedElement");

            xmlWriter.writeEndTag("UML", "Model");
            addStereotype(new XMIStereotype(xmlWriter, "useCaseModel", "Model", getUseCaseModelID()));
        }

        /// <summary>
        /// Both the model and its stereotype call this, so both refer to the use case model by the
        /// ID the element manager gives this fixed key.
        /// </summary>
        public static string getUseCaseModelID()
        {
            return getElementID("UseCaseModel");
        }

        // Public static methods

        public static string getIdref(string uniqueName)
        {
            if (uniqueName == null)
                return null;

            return getIdref(InterchangeUtils.getExportData().getModel().findElement(uniqueName) as Entity);
        }

        /// <summary>
        /// Returns the ID stored by addExportedElement or addOutOfScopeElement. It returns null
        /// when the element has not been registered yet, so a reference made before its target is
        /// registered gets null.
        /// </summary>
        public static string getIdref(Entity rwiElement)
        {
            if (rwiElement == null)
                return null;

            UniqueName uniqueName = rwiElement.getUniqueName();

            if (uniqueName == null)
                return null;

            return (string) exportedElements.get(uniqueName);
        }

        public static bool isUnisysExport()
        {
            return _isUnisysExport;
        }

        public static string getMainModelID()
        {
            return mainModelID;
        }

        public static bool isRoseSpecificExport()
        {
            return _isRoseSpecific;
        }

        public static bool isTCCSpecificExport()
        {
            return _isTCCSpecific;
        }

        /// <summary>
        /// With no parent, the element is recorded as its own parent, which
        /// showIncompatibleElementsList reads as having no enclosing element. A null element is
        /// ignored, and entries are keyed by element, so each element is listed at most once.
        /// </summary>
        public static void addIncompatibleElement(Entity rwiElement, Entity parent)
        {
            if (parent == null)
                parent = rwiElement;
            if (rwiElement != null)
                incompatibleElementsRWI.put(rwiElement, parent);
        }

        // Returns false if element defined in other project
        public static bool isInProject(Entity rwiElement)
        {
            // An element counts as in the project unless its $referenced property is "true"; a
            // null element does not.
            bool result = false;
            if (rwiElement != null)
                if (!rwiElement.hasPropertyValue("$referenced", "true"))
                    result = true;
            return result;
        }

        /// <summary>
        /// When diagramTypes is null, as write leaves it, every non-null diagram passes. Otherwise
        /// only diagrams whose metaclass is in the list pass.
        /// </summary>
        public static bool isExportedType(Entity rwiDiagram)
        {
            if (rwiDiagram == null)
                return false;

            string type = rwiDiagram.getUniqueName().getMetaclass();

            if (diagramTypes != null)
            {
                if (!diagramTypes.contains(type))
                    return false;
            }

            return true;
        }

        private static void writeShowXMI11Diagram()
        {
            if (!isUnisysExport())
                return;

            if (diagrams != null)
            {
                for (int i = 0; i < diagrams.size(); i++)
                {
                    if (diagrams.elementAt(i) is XMIDiagram)
                    {
                        XMIDiagram diag = (XMIDiagram) diagrams.elementAt(i);
                        diag.writeXMI11Diagram();
                    }
                }
            }
        }

        public static bool isSubpackageProcessing()
        {
            return isSubprocesses;
        }

        public static void writeOutOfScopeElements()
        {
            if (outOfScopeClasses == null || outOfScopeClasses.isEmpty())
                return;

            // Elements are written in the hashtable's enumeration order, which need not be the
            // order they were added.
            java.util.Enumeration enums = outOfScopeClasses.elements();

            //Start the model
            xmlWriter.writeStartTag("UML", "Model");
            // The model's ID comes from the element manager for a fixed key, and unlike the main
            // model it carries only xmi.id and name.
            xmlWriter.writeAttribute("xmi.id", getElementID("outOfProjectElements"));
            xmlWriter.writeAttribute("name", "__NotInProject__");
            xmlWriter.writeCloseBrasket();

            xmlWriter.writeStartTag("UML", "Namespace.ownedElement", true);
            while (enums.hasMoreElements())
            {
                Entity rwiElement = (Entity) enums.nextElement();
                XMINotInProjectElement xmiElement = new XMINotInProjectElement(xmlWriter, rwiElement);
                xmiElement.writeXMI11Element();
            }
            xmlWriter.writeEndTag("UML", "Namespace.ownedElement");

            //Stop the model
            xmlWriter.writeEndTag("UML", "Model");
        }

        // Activity diagrams XMI methods

        public static void createStateMachine(string ownerID)
        {
            // The new state machine is pushed, so addState, addTransition, addFlow, addPartition
            // and addStateObject reach it until writeCurrentStateMachine pops it.
            XMIStateMachine stateMachine = new XMIStateMachine(xmlWriter, ownerID);
            stateMachineStack.push(stateMachine);
        }

        /// <summary>
        /// Writes the top state machine with everything collected into it, then pops it so the
        /// enclosing one becomes current again. Calls must pair one-to-one with createStateMachine.
        /// </summary>
        public static void writeCurrentStateMachine()
        {
            XMIStateMachine stateMachine = (XMIStateMachine) stateMachineStack.peek();
            if (stateMachine != null)
                stateMachine.writeXMI11Element();

            stateMachineStack.pop();
        }

        /// <summary>
        /// peek throws when no state machine is open, so this returns null only when a null is on
        /// top.
        /// </summary>
        public static string getStateMachineID()
        {
            XMIStateMachine stateMachine = (XMIStateMachine) stateMachineStack.peek();
            if (stateMachine != null)
                return stateMachine.getId();

            return null;
        }

        // Collaborations XMI methods

        public static void createCollaboration()
        {
            Diagnostic.print("createCollaboration");
            XMICollaboration collab = new XMICollaboration(xmlWriter);
            collaborationStack.push(collab);
        }

        /// <summary>
        /// Interactions are created on the innermost open collaboration. Unlike the add methods,
        /// there is no null check here, so a null on top fails at the call.
        /// </summary>
        public static string createInteraction(XMLWriter writer, XMIDiagram diagram)
        {
            XMICollaboration collab = (XMICollaboration) collaborationStack.peek();
            return collab.createInteraction(writer, diagram);
        }

        public static string createInteraction(XMLWriter writer)
        {
            XMICollaboration collab = (XMICollaboration) collaborationStack.peek();
            return collab.createInteraction(writer);
        }

        public static void writeCurrentCollaboration()
        {
            Diagnostic.print("writeCurrentCollaboration");
            // As with state machines, the top collaboration is written and then popped, so each
            // call must match one createCollaboration.
            XMICollaboration collab = (XMICollaboration) collaborationStack.peek();
            if (collab != null)
                collab.writeXMI11Element();

            collaborationStack.pop();
        }

        /// <summary>
        /// Each dummy class is written as an empty, self-closing public UML:Class named by its
        /// generated name, in hashtable order.
        /// </summary>
        public static void writeDummyClasses()
        {
            java.util.Enumeration keys = dummyClassHashtable.keys();
            while (keys.hasMoreElements())
            {
                string id = (string) keys.nextElement();
                string value = (string) dummyClassHashtable.get(id);

                xmlWriter.writeStartTag("UML", "Class");
                xmlWriter.writeAttribute("xmi.id", id);
                xmlWriter.writeAttribute("name", value);
                xmlWriter.writeAttribute("visibility", "public");
                xmlWriter.writeCloseBrasket(true);
            }
        }

        public static void showIncompatibleElementsList()
        {
            // Nothing is reported for a TCC-specific export unless it is also Rose-specific.
            if (!_isRoseSpecific && _isTCCSpecific)
                return;

            if (!incompatibleElementsRWI.isEmpty())
            {
                java.util.Enumeration enumer = incompatibleElementsRWI.keys();
                Entity currentElement = null;
                Entity parent = null;

                while (enumer.hasMoreElements())
                {
                    currentElement = (Entity) enumer.nextElement();
                    if (currentElement == null)
                        continue;
                    parent = (Entity) incompatibleElementsRWI.get(currentElement);
                    string metaclass = currentElement.getUniqueName().getMetaclass();
                    string name = currentElement.getPropertyValue("$name");

                    // An element recorded with a different parent gets the "unsupported in"
                    // message naming that parent. One recorded as its own parent gets the plain
                    // message. Both pass the parent's model and the element's UniqueName to the
                    // log.
                    if (parent != currentElement)
                    {
                        string parentName = parent.getPropertyValue("$name");
                        string parentMetaclass = parent.getUniqueName().getMetaclass();
                        Diagnostic.printError(XMIInterchangeMessages.getFormattedString(
                                    "xmi.export.warning.element.unsupported.in", metaclass,
                                    name, parentMetaclass, parentName), parent.getModel().getUniqueName(), currentElement.getUniqueName());
                    }
                    else if (parent != null)
                    {
                        string parentName = parent.getPropertyValue("$name");
                        string parentMetaclass = parent.getUniqueName().getMetaclass();
                        Diagnostic.printError(XMIInterchangeMessages.getFormattedString(
                                    "xmi.export.warning.element.unsupported", metaclass,
                                    name), parent.getModel().getUniqueName(), currentElement.getUniqueName());
                    }
                    else
                    {
                        Diagnostic.printError(XMIInterchangeMessages.getFormattedString(
                                    "xmi.export.warning.element.unsupported", metaclass,
                                    name), null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Each rule is checked on its own, and any failing rule makes the result false. Example:
        /// an "Object" reference on a diagram whose metaclass is "Class Diagram" fails the Object
        /// rule, so it returns false and the object is recorded with that diagram as its parent.
        /// </summary>
        public static bool isReferenceRoseCompatible(Reference reference)
        {
            if (reference == null)
                return false;

            Entity entity = reference.getEntity();
            ReferenceCollection parentDiagram = InterchangeUtils.findParentDiagram(reference);
            // With no parent diagram the type is the empty string, so Object and Component
            // references fail. The first rule stops at its second test before it reads
            // parentDiagram.
            string parentDiagramType = (parentDiagram != null) ? parentDiagram.getUniqueName().getMetaclass() : "";

            if (entity == null)
                return false;

            string type = entity.getUniqueName().getMetaclass();
            bool result = true;

            // Association links fail only on interaction diagrams whose ViewType is
            // "Collaboration".
            if ("EcoAssociation Link".Equals(type) &&
                "Interaction Diagram".Equals(parentDiagramType) &&
                "Collaboration".Equals(parentDiagram.getPropertyValue("ViewType")))
            {
                result = false;
            }

            if ("Object".Equals(type) &&
                !parentDiagramType.Equals("Interaction Diagram"))
            {
                result = false;
            }

            if ("Dependency Link".Equals(type) &&
                parentDiagramType.Equals("Deployment Diagram"))
            {
                result = false;
            }

            if ("Component".Equals(type) &&
                !parentDiagramType.Equals("Component Diagram"))
            {
                result = false;
            }

            if ("System Boundary".Equals(type))
            {
                result = false;
            }

            // A failing element is recorded with its parent diagram; with no diagram,
            // addIncompatibleElement records it as its own parent.
            if (!result && !incompatibleElementsRWI.contains(entity))
                addIncompatibleElement(entity, parentDiagram);
            return result;
        }

        /// <summary>
        /// Any non-null element passes here; the per-diagram rules live in
        /// isReferenceRoseCompatible.
        /// </summary>
        public static bool isRoseCompatible(Entity rwiElement)
        {
            if (rwiElement == null)
                return false;

            return true;
        }

        public static bool isWarningGenerated()
        {
            return warningGenerated;
        }

        public static void setWarningGenerated()
        {
            warningGenerated = true;
        }
    }
}
