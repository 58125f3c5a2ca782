using System;
using java.lang;
using java.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements {
    /// This class is mapped to the RWI Element StateMachine and all subclasses
    /// This class manages StateVertex and Transition elements owned by a StateMachine
    /// When writing XMI11Output, it cares about outputting these elements in the Collections
    /// StateVertexCollection and TransitionCollection. This is handled according to XMI.DTDS
    /// version 1.0 (see there StateMachine, ActivityGraph, Subvertex, StateVertex, StateMachineTop)
    public class XMIStateMachine : XMIAbstractElement {

        public const System.String STATEMACHINE                              = "StateMachine";
        public const System.String STATEMACHINE_CONTEXT                      = "StateMachine.context";
        public const System.String STATEMACHINE_TOP                          = "StateMachine.top";
        public const System.String STATEMACHINE_TRANSITIONS                  = "StateMachine.transitions";

        public const System.String ACTIVITYGRAPH                             = "ActivityGraph";
        public const System.String ACTIVITYGRAPH_PARTITION                   = "ActivityGraph.partition";

        private java.util.Vector      createdElements;
        private java.util.Vector      temporaryElements;
        private java.util.Vector      xmiStateNameList;
        private System.String         contextID;
        private XMIElementCollector   transitionsCollector;
        private XMIElementCollector   partitionCollector;
        private XMIElementCollector   stateVertexCollector;
        private XMIElementCollector   objectsCollector;
        private XMIElementCollector   flowCollector;

        /// Constructor used when importing an XMI file
        public XMIStateMachine(Entity parent) {
            myParent = parent;
        }

        /// Constructor used when exporting to an XMI file
        public XMIStateMachine(XMLWriter writer, System.String contextID) : base(writer) {
            myName    = STATEMACHINE;
            myID      = XMI11Export.getElementID(this);
            this.contextID = contextID;
            this.transitionsCollector = new XMIElementCollector(true);
            this.partitionCollector = new XMIElementCollector(true);
            this.stateVertexCollector  = new XMIElementCollector(true);
            this.objectsCollector  = new XMIElementCollector(true);
            this.flowCollector     = new XMIElementCollector(true);
            temporaryElements = new java.util.Vector();
            this.createdElements = new java.util.Vector();
            xmiStateNameList = new java.util.Vector();
        }

        /// The following methods are used for storing the diverse kind of child-elements of a StateMachine.
        /// State machines are kind of containers, they can contain transitions, states, or pseudostates.
        /// State machines are based on transitions, so we have to collect them and output them separately.

        /// To store a flow belonging to a State machine
        /// @param xmiFlow    the flow to store
        public virtual void  addFlow(XMIFlow xmiFlow) {

            if (this.alreadyStored(xmiFlow))
                return;  // already in the collection
            this.flowCollector.addXMIElement(xmiFlow);
        }

        /// Writes out an XMI element
        /// Writes out an XMI element in XMI 1.1 format to the file stream
        public override void  writeXMI11Element(){
            // An empty machine writes nothing at all. Flows alone do not count as content, so a
            // machine holding only flows is skipped.
            if (this.isEmpty())
                return;  // dont export empty state machines

            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            System.String stateMachineName = "State/Activity Model";
            myWriter.writeAttribute("name", stateMachineName, true);
            myWriter.writeAttribute("visibility", "public");
            myWriter.writeAttribute("isSpecification", "true");
            myWriter.writeCloseBrasket();

            // Only this export flavour links the machine back to its context element by idref;
            // other flavours omit StateMachine.context.
            if (XMI11Export.isUnisysExport()) {
                myWriter.writeStartTag("UML", STATEMACHINE_CONTEXT, true);
                myWriter.writeStartTag("Foundation.Core.ModelElement");
                    myWriter.writeAttribute("xmi.idref", this.contextID);
                myWriter.writeCloseBrasket(true);
                myWriter.writeEndTag("UML", STATEMACHINE_CONTEXT);
            }

            this.writeXMI11Content();
            myWriter.writeEndTag("UML", myName);
        }

        /// Sets a property value of an element.
        /// Sets a property value of the imported XMIElement. It maps the given property name and value to
        /// the right element properties and sets the values to the imported element.
        public override Entity  setProperty(System.String name, System.String value) {
            if(name == null || name.Length == 0 || value == null)
                throw new XMIException("xmi.import.error.cannot.set.property2", name, value);
            
            // An empty xmi.id is ignored and the element is not registered for lookup.
            if(name == "xmi.id" && value.Length != 0) {
                myID = value;
                XMI11Import.addXMIElement(value, this);
            }
            // No model element is created for a state machine on import, so null is returned for
            // every property.
            return null;
            
        }

        /// To store a transition belonging to a State machine
        /// @param xmiTransition    the transition to store
        public virtual void  addTransition(XMITransition xmiTransition) {
            if (this.alreadyStored(xmiTransition))
                return ;  // already in the collection
            this.transitionsCollector.addXMIElement(xmiTransition);
        }

        /// To store a Partition used in a StateMachine
        /// @param xmiPartition    the partition to store
        public virtual void  addPartition(XMIPartition xmiPartition) {
            if (this.alreadyStored(xmiPartition))
                return;  // already in the collection
            this.partitionCollector.addXMIElement(xmiPartition);
            // Partitions are also kept here so their content can be written inside the top
            // composite state, before the vertices.
            this.temporaryElements.addElement(xmiPartition);
            // Any partition turns this machine into an ActivityGraph; the tag name is switched
            // before writing, so all adds must finish before writeXMI11Element.
            myName = ACTIVITYGRAPH;
        }

        /// To store a State used in a StateMachine
        /// @param xmiState    the state to store
        public virtual void  addState(XMIState xmiState) {
            if (alreadyStored(xmiState))
                return; // already in the collection

            // An ActionState also switches the output to ActivityGraph. The == compares by
            // reference and by the value of getName, not of the state name.
            if (xmiState != null && xmiState.getName() == "ActionState") {
                myName = ACTIVITYGRAPH;
            }

            this.stateVertexCollector.addXMIElement(xmiState);
        }

        /// To store a Classifier (Object) used in a StateMachine
        /// @param xmiObject    the object to store
        public virtual void  addObject(XMIClassifierRole xmiObject) {
            if (alreadyStored(xmiObject))
                return; // already in the collection
            this.objectsCollector.addXMIElement(xmiObject);
        }

        /// After the construction of the element to the Collections this method is used for writing out the contents of this element.
        /// The following structure is constructed:
        ///
        /// <UML:StateMachine.top>
        ///    <UML:CompositeState xmi.id = '...' name = '{top}' >
        ///       <UML:CompositeState.subvertex>
        ///         ***States/Pseudostates are defined here.***
        ///       </UML:CompositeState.subvertex>
        ///    </UML:CompositeState>
        /// </UML:StateMachine.top>
        /// <UML:Namespace.ownedElement>
        ///         ***Classifier Roles are defined here.***
        /// </UML:Namespace.ownedElement>
        /// <UML:ActivityGraph.partition>
        ///   <UML:Partition/>
        /// </UML:ActivityGraph.partition>
        /// <UML:StateMachine.transitions>
        ///         ***Transitions are defined here.***
        /// </UML:StateMachine.transitions>
    public virtual void writeXMI11Content(){
                    // The state machine has a CompositeState that contains all states and pseudostates.
                    // The name "{top}" makes it an absolute composite state, otherwise its not "visible" in Rose!
                    myWriter.writeStartTag("UML", STATEMACHINE_TOP, true);
                        myWriter.writeStartTag("UML", "CompositeState");
                            // The top state takes a diagram element ID, distinct from the
                            // machine's own element ID, so both ids stay unique in the file.
                            myWriter.writeAttribute("xmi.id", XMI11Export.getDiagramElementID(this));
                            myWriter.writeAttribute("name", "{top}", true);
                            myWriter.writeAttribute("visibility", "public");
                            myWriter.writeAttribute("isSpecification", "false");
                            myWriter.writeCloseBrasket();
                            myWriter.writeStartTag("UML", "CompositeState.subvertex", true);
                                // Partition content goes first inside the subvertex, then the
                                // states, following the order laid out above.
                                for (int i = 0; i < this.temporaryElements.size(); i++) {
                                    if (this.temporaryElements.elementAt(i) is XMIPartition) {
                                        ((XMIPartition)(this.temporaryElements.elementAt(i))).writeXMI11Content();
                                    }
                                }
                                if (this.stateVertexCollector != null && !this.stateVertexCollector.isEmpty())
                                    this.stateVertexCollector.write(myWriter);
                        		myWriter.writeEndTag("UML", "CompositeState.subvertex");
                        myWriter.writeEndTag("UML", "CompositeState");
                    myWriter.writeEndTag("UML", STATEMACHINE_TOP);

                    // Write Namespace.ownedElements element with the following subelements:  Objects
                    if(!this.objectsCollector.isEmpty()
                       || !flowCollector.isEmpty()) {

                        myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
                            this.objectsCollector.write(myWriter);
                            flowCollector.write(myWriter);
                        myWriter.writeEndTag("UML", "Namespace.ownedElement");
                    }

                    // Write out the partitions of the ActivityGraph.
                    if(this.partitionCollector != null && !this.partitionCollector.isEmpty()) {
                        myWriter.writeStartTag("UML", ACTIVITYGRAPH_PARTITION, true);
                            this.partitionCollector.write(myWriter);
                        myWriter.writeEndTag("UML", ACTIVITYGRAPH_PARTITION);
                        
                    }

                    // Write out the transitions of the state machine.
                    if(this.transitionsCollector != null && !this.transitionsCollector.isEmpty()) {
                        myWriter.writeStartTag("UML", STATEMACHINE_TRANSITIONS, true);
                            this.transitionsCollector.write(myWriter);
                        myWriter.writeEndTag("UML", STATEMACHINE_TRANSITIONS);
                    } else {
                    	Diagnostic.print("TransitionCollector is Empty!");
                    }
        }

        /// To find out if the element is empty
        /// @param none
        private bool  isEmpty() {
            if (!stateVertexCollector.isEmpty())
                return false;
            if (!objectsCollector.isEmpty())
                return false;
            if (!transitionsCollector.isEmpty())
                return false;
            if (!partitionCollector.isEmpty())
                return false;
            return true;
        }

        /// To find out if the element is already added to the collection
        /// @param element    the element to inspect
        private bool  alreadyStored(XMIElementImpl element) {
            // Duplicates are detected by the underlying model element, not by the wrapper, so two
            // wrappers around the same element are stored once.
            Entity rwiElement = element.getRwiElement();
            if (this.createdElements.contains(rwiElement))
                return true;
            else {
                // Recording happens here as a side effect, so a second call with the same element
                // always reports it as already stored.
                this.createdElements.addElement(rwiElement);
            }

            // States also need unique names within this machine, so a duplicate name gets a
            // numeric suffix before the state is written.
            if (element is XMIState) {
                System.String stateName = ((XMIState) element).getStateName();
                if (!this.xmiStateNameList.contains(stateName)) {
                    this.xmiStateNameList.addElement(stateName);
                } else {
                    StringBuffer j = null;
                    // A null state name is treated as the empty string for suffixing, so it
                    // becomes "0", "1" and so on.
                    j = stateName == null ? new StringBuffer() : new StringBuffer(stateName);
                    // The suffix loop tries the plain name, then name0, name1 and so on up to
                    // name999; a second "Idle" becomes "Idle0", a third "Idle1". If all thousand
                    // are taken the state keeps its clashing name.
                    for (int i = 0; i < 1000; i++) {
                        if (this.xmiStateNameList.contains(j.ToString())){
                            // Rebuild from the original name each round, so suffixes replace each
                            // other instead of piling up as in "Idle01".
                            j = stateName == null ? new StringBuffer() : new StringBuffer(stateName);
                            j.append(i);
                        } else {
                            ((XMIState) element).setStateName(j.ToString());
                            this.xmiStateNameList.addElement(j.ToString());
                            break;
                        }
                    }
                }
            }

            return false;
        }

    }

}
