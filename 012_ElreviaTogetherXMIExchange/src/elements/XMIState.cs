/*
 * Converts state-diagram entities between the repository and UML 1.1 XMI, in both directions. On
 * export, the three-argument constructor runs collectElements to sort the entity's children into
 * collectors. It then uses the entity's metaclass and those collectors to choose the XMI element
 * name: SimpleState, CompositeState, Pseudostate with a kind, FinalState or plain State.
 * writeXMI11Element writes the start tag and its attributes, delegates nested output to
 * writeXMI11Content, and registers the ID and any vertical-orientation tagged value with
 * XMI11Export. On import, the name-only constructor is used, setProperty records the pseudostate
 * kind during pass 1, and createRwiElement maps the element name and kind back to a repository
 * metaclass and creates it under the given parent.
 */
using System;
using com.ms.vjsharp.cor;
using java.util;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Properties;

namespace Elrevia.Together.XMIExchange.elements {
/**
 * A class representing a State, according to the rules
 * in UML 1.1.
*/
#region XMIState
/// <summary>
/// Summary of XMIState
/// </summary>
public class XMIState : XMIElementImpl {
	/// <summary>
	/// XMI tag names for State and its association ends; writeXMI11Content uses the deferrable
	/// event, internal transition and outgoing names as wrapper tags.
	/// </summary>
	public const String STATE = "State";
	public const String STATE_ENTRY = "State.entry";
	public const String STATE_EXIT = "State.exit";
	public const String STATE_DEFERRABLEEVENT = "State.deferrableEvent";
	public const String STATE_INTERNALTRANSITION = "State.internalTransition";
	public const String STATE_DOACTIVITY = "State.doActivity";
	public const String STATE_STATEMACHINE = "State.stateMachine";
	public const String STATEVERTEX_INCOMING = "StateVertex.incoming";
	public const String STATEVERTEX_OUTGOING = "StateVertex.outgoing";

	// subclasses
	public const String SIMPLESTATE = "SimpleState";
	public const String PSEUDOSTATE = "Pseudostate";
	public const String FINALSTATE = "FinalState";
	public const String COMPOSITESTATE = "CompositeState";
	public const String SUBMACHINESTATE = "SubmachineState";
	public const String SUBACTIVITYSTATE = "SubactivityState";
	public const String OBJECTFLOWSTATE = "ObjectFlowState";
	public const String CALLSTATE = "CallState";
	public const String STUBSTATE = "StubState";
	public const String SYNCHSTATE = "SynchState";
	
	public const String STATEVERTEX = "StateVertex";

	/// <summary>
	/// Wrapper tag that writeXMI11Content emits around the nested vertices and swimlane contents of
	/// a composite state.
	/// </summary>
	public const String COMPOSITESTATE_SUBVERTEX = "CompositeState.subvertex";

	// pseudostate strings
	public const String KIND = "kind";
	/// <summary>
	/// Values of the Pseudostate kind attribute: createRwiElement maps join and fork to
	/// Synchronization Bar, initial to Start State, branch, choice and junction to Decision, and
	/// both history kinds to History.
	/// </summary>
	public const String KIND_INITIAL = "initial";
	public const String KIND_JOIN = "join";
	public const String KIND_FORK = "fork";
	public const String KIND_BRANCH = "branch";
	public const String KIND_CHOICE = "choice";
	public const String KIND_SHALLOWHISTORY = "shallowHistory";
	public const String KIND_DEEPHISTORY = "deepHistory";
	public const String KIND_JUNCTION = "junction";

	// New Transformation
	public const String TYPE_STATE = "State";
   
	/// <summary>
	/// Holds the raw repository Transition entities rather than XMI wrappers, because only their
	/// model IDs are written, as idrefs under StateVertex.outgoing.
	/// </summary>
	private Vector elements;
	private XMIElementCollector internalTransitions; // internalTransitions
	private XMIElementCollector deferredEvents; // deferrableEvent
	/// <summary>
	/// Filled by collectElements; if vertexCollector, flowCollector or partitions is non-empty, a
	/// plain State is exported as a CompositeState.
	/// </summary>
	private XMIElementCollector vertexCollector; // compositeState.subvertex
	private XMIElementCollector flowCollector; /* model, composite no init, not all states */
	private Vector partitions; // contents

	/// <summary>
	/// Display name read from $name on export and written as the name attribute; setName and
	/// setStateName both overwrite it.
	/// </summary>
	private String stateName = null;
	/// <summary>
	/// Set from the metaclass on export; on import it is set from the kind property, but only
	/// during pass 1.
	/// </summary>
	private String pseudoKind = null;
	/// <summary>
	/// True only for a State entity that has nested vertices, objects or swimlanes; it controls
	/// whether writeXMI11Content emits the subvertex and namespace blocks.
	/// </summary>
	private bool isCompositeState = false;
	private bool wasAnonymous = false;

	// remember horizontal orientation for forks/joins
	private string sSyncItemValue = null;

	/// <summary>
	/// When false, writeXMI11Element returns right after the base call, so this state's own tag is
	/// skipped.
	/// </summary>
	public bool needWrite = true;
	/**
	 * Constructor to create an XMIState with a Name
	 * to be used by the import code.
	 * @param name The element name for the State.
	 */
	public XMIState( String name ) {
		// Import path: myName holds the XMI element name that createRwiElement later maps to a
		// repository metaclass; no repository element exists yet.
		this.myName = name;
	}

	/**
	 * Constructor to create an XMIState from an existing element in the repository.
	 * To be used by the export code.
	 * @param writer The XMLWriter being used to produce the file.
	 * @param element The element in the Repository to export.
	 */
	public XMIState( XMLWriter writer, Entity element, XMIDiagram diagram ) : base(writer, element, diagram) {

		String metaclass = myElement.getUniqueName().getMetaclass();

		isCompositeState = false; 
		wasAnonymous = false;

		stateName = myElement.getPropertyValue( "$name" );

		// Must run before the composite test below, because collectElements creates and fills the
		// collectors that the test reads.
		collectElements();

		Diagnostic.print("STATE "+ stateName + ": type " + metaclass );

		// A State's children decide its tag; for example, a State whose only children are two
		// transitions leaves all three collections empty and becomes a SimpleState.
		if ( "State".Equals( metaclass ) ) {
			Diagnostic.print("STATE "+ stateName + ": type State " );    
			// A State with inner states, action states, objects or swimlanes becomes a CompositeState;
			// one with only transitions, internal transitions or deferred events stays a
			// SimpleState.
			if ( !( this.vertexCollector.isEmpty() && this.flowCollector.isEmpty() && this.partitions.isEmpty()) ) {
				Diagnostic.print("STATE "+ stateName + ": has inner States of Objects ");      
				this.myName = COMPOSITESTATE;
				isCompositeState = true;
			} else {
				this.myName = SIMPLESTATE;
			}
		} else if ( "Start State".Equals( metaclass ) ) {
			myName = PSEUDOSTATE;
			pseudoKind = KIND_INITIAL;
		} else if ( "Decision".Equals( metaclass ) ) {
			myName = PSEUDOSTATE;
			pseudoKind = KIND_BRANCH;
		} else if ( "History".Equals( metaclass ) ) {
			myName = PSEUDOSTATE;
			// A History whose $deep property is "1" becomes deepHistory; any other value,
			// including a missing one, gives shallowHistory.
			if ( myElement.hasPropertyValue( "$deep", "1" ) ) {
				pseudoKind = KIND_DEEPHISTORY;
			} else {
				pseudoKind = KIND_SHALLOWHISTORY;
			}
		} else if ( "End State".Equals( metaclass ) ) {
			myName = FINALSTATE;
		} else if ( "Synchronization Bar".Equals( metaclass ) ) {
			// Synchronization bars are always exported with the join kind, never fork.
			myName = PSEUDOSTATE;
			pseudoKind = KIND_JOIN;
			// orientation
			String orientation = myElement.getPropertyValue( "$orientation" );
			// A vertical orientation gives Horizontal=0; any other value, or no value at all,
			// gives Horizontal=1.
			if ( ( orientation != null ) && ( orientation.Equals(PropertiesValue.ForkJoinOrientation.VERTICAL) ) ) {
				sSyncItemValue = "SyncItem, Horizontal=0,";							
			} else {
				sSyncItemValue = "SyncItem, Horizontal=1,";							
			}			
		} else {
			// Unrecognized metaclasses keep the generic State tag, which createRwiElement also
			// accepts on import and maps back to State.
			myName = STATE; // Unknown
		}
            
		if ( isCompositeState ) {
			myID = XMI11Export.getModelID( myElement );
		} else {
			myID = XMI11Export.getModelID( myElement );
		}
		writeTaggedValues();
		Diagnostic.print("STATE: name " + myName );
	}

	/// <summary>
	/// Writes this state as one UML element: start tag with attributes, nested content, end tag,
	/// and then any orientation tagged value.
	/// </summary>
	public override void writeXMI11Element() {
		base.writeXMI11Element();
      
		// The base write above runs even when this state is suppressed by needWrite or by the Rose
		// compatibility check.
		if ( !needWrite ) {
			return;
		}
		if ( !isRoseCompatible() ) {
			return;
		}

		// Records the entity and its ID with the exporter before the tag is written.
		XMI11Export.addExportedElement( myElement, myID );
		Diagnostic.print("Writing out XMIState " + myElement.getPropertyValue("$name") );
           
		myWriter.writeStartTag( "UML", myName );
		myWriter.writeAttribute("xmi.id",myID);
		myWriter.writeAttribute("name",stateName,true);
		myWriter.writeAttribute("visibility", visibilityValue());
		myWriter.writeAttribute("isSpecification", isSpecificationValue());
		// The kind attribute is written only for pseudostates; for other states pseudoKind stays
		// null and is not written.
		if ( PSEUDOSTATE.Equals( myName ) ) {
			myWriter.writeAttribute(KIND, pseudoKind );
		}
		writeStereotype();
            
		// Closes the start tag before the nested content, so writeXMI11Content writes child
		// elements inside this state.
		myWriter.writeCloseBrasket();
		writeXMI11Content();

		myWriter.writeEndTag( "UML", myName );

		// After the end tag, a vertical orientation is passed to XMI11Export as a tagged value
		// keyed by this state's ID, not written inline.
		String orientation = myElement.getPropertyValue( "$orientation" );
		if ( ( orientation != null ) && ( orientation.Equals(PropertiesValue.ForkJoinOrientation.VERTICAL) ) ) {
			XMITaggedValue jtxpropValue = new XMITaggedValue(myWriter, myID , PropertiesValue.ForkJoinOrientation.VERTICAL, "");
			XMI11Export.addTaggedValue(jtxpropValue);
		}
		
	}



	/// <summary>
	/// Changes stateName only, not myName, so the XMI element type chosen for the state is
	/// unaffected.
	/// </summary>
	public virtual void setName( String str ) {
		stateName = str;
	}


	/**
	 * Helper to create the corresponding XMIElement in the generator  
	 * @param parent parent element in generator/
	 * @return The newly created element
	 * */
	public override Entity createRwiElement(Entity parent) {

		// Import: turns myName and pseudoKind back into a repository metaclass; a null result at
		// the end means the combination is not supported.
		String metaclassName =  null;
		// The plain State name is accepted too, so states exported under the generic tag can be
		// read back in.
		if ( SIMPLESTATE.Equals( myName ) || COMPOSITESTATE.Equals( myName ) || "State".Equals( myName ) ) {
			metaclassName = "State";
		} else if ( PSEUDOSTATE.Equals( myName ) ) {
			Diagnostic.print("XMIState, createRwi parent: " + parent.getUniqueName().getMetaclass() + " " + parent.getUniqueName().getName());
			Diagnostic.print("XMIState, createRwi kind " + pseudoKind + " Pass=" + XMI11Import.getPass() );
			// Both join and fork become a Synchronization Bar, so the two kinds cannot be told
			// apart after import.
			if ( KIND_JOIN.Equals( pseudoKind ) || KIND_FORK.Equals( pseudoKind ) ) {
				metaclassName = "Synchronization Bar";
			} else if ( KIND_INITIAL.Equals( pseudoKind ) ) {
				metaclassName = "Start State";
			} else if ( KIND_BRANCH.Equals( pseudoKind ) || 
				KIND_CHOICE.Equals( pseudoKind ) || 
				KIND_JUNCTION.Equals( pseudoKind ) ) {
				metaclassName = "Decision";
			} else if ( KIND_SHALLOWHISTORY.Equals( pseudoKind ) ) {
				// Both history kinds create the same metaclass; deep history is marked later, when
				// setProperty sets $deep.
				metaclassName = "History";
			} else if ( KIND_DEEPHISTORY.Equals( pseudoKind ) ) {
				metaclassName = "History";
			}
		} else if ( FINALSTATE.Equals( myName ) ) {
			metaclassName = "End State";
		}

		// An unknown element name, or a Pseudostate whose kind was never set or is not recognized,
		// throws here before anything is created.
		if ( metaclassName == null ) {
			throw new XMIException("xmi.import.error.cannot.create",myName);
		}
		// The parent is cast to Container and must allow this metaclass as a child; otherwise an
		// XMIException is raised and nothing is created.
		if (((Container)parent).canCreateChildEntity(metaclassName, null))
			this.myElement = ((Container)parent).createChildEntity( metaclassName, null);
		else
			throw new XMIException("xmi.import.error.cannot.create",myName);
	           
		if ( this.myElement != null) {
            Diagnostic.print( myElement.getUniqueName().getMetaclass() + " '" + myElement.getPropertyValue("$name") 
                + "' created successfully");
		} else {
			Diagnostic.print("Failed to create RwiElement");
		}
		return this.myElement;
	}
	
	/// <summary>
	/// Runs the base handling first and then adds handling for the pseudostate kind property.
	/// </summary>
	public override Entity setProperty( String name, String value ) {
		base.setProperty( name, value );
		
		if ( KIND.Equals( name ) ) {
			Diagnostic.print("XMIState, setting kind " + value + " Pass=" + XMI11Import.getPass() );
			// The kind is captured only in pass 1; later passes leave pseudoKind unchanged, which
			// createRwiElement then reads.
			if ( XMI11Import.getPass() == 1 ) {
				// keep track of the pseudoKind
				pseudoKind = value;
			}
			// Repository updates need an existing element: join and fork get the default
			// horizontal orientation, deep history gets $deep set to 1, and the other kinds are
			// only logged.
			if ( this.myElement != null ) {
				Diagnostic.print("XMIState, setting kind, " + value + " element!=null" );
				if ( PSEUDOSTATE.Equals( myName ) ) {
					if ( KIND_JOIN.Equals( value ) || KIND_FORK.Equals( value ) ) {
						Diagnostic.print("XMIState, setting shapeType " + "Synchronization Bar" );
						// set this to default "horizontal"
						((PropertyMap)myElement).setPropertyValue("$orientation", "horizontal");
						Diagnostic.print("New shapeType = " + myElement.getUniqueName().getMetaclass() );
					} else if ( KIND_INITIAL.Equals( value ) ) {
						Diagnostic.print("XMIState, setting shapeType " + "Start State" );
						Diagnostic.print("New shapeType = " + myElement.getUniqueName().getMetaclass() );
					} else if ( KIND_BRANCH.Equals( value ) || KIND_CHOICE.Equals( value ) || 
						KIND_JUNCTION.Equals( value ) ) {
						Diagnostic.print("XMIState, setting shapeType " + "Decision" );
						Diagnostic.print("New shapeType = " + myElement.getUniqueName().getMetaclass() );
					} else if ( KIND_SHALLOWHISTORY.Equals( value ) ) {
						Diagnostic.print("XMIState, setting shapeType " + "History" );
						Diagnostic.print("New shapeType = " + myElement.getUniqueName().getMetaclass() );
					} else if ( KIND_DEEPHISTORY.Equals( value ) ) {
						Diagnostic.print("XMIState, setting shapeType " + "History" );
						((PropertyMap)myElement).setPropertyValue( "$deep", "1" );
						Diagnostic.print("New shapeType = " + myElement.getUniqueName().getMetaclass() );
					}
				}
			}
		}
		
		// Returns myElement, which is still null if no element has been created or assigned yet.
		return myElement;
	}

	public virtual String getStateName() {
		return stateName;
	}

	public virtual void setStateName( String name ) {
		stateName = name;
	}
    

    /// <summary>
    /// Writes nested content in a fixed order, each part only when it is non-empty: subvertices and
    /// swimlanes, then a namespace for objects (composite states only), then outgoing transitions,
    /// deferrable events and internal transitions.
    /// </summary>
    public virtual void writeXMI11Content() {
        // if it is a composite state
        // SubVertex
            //  5.5 3.79 at ch000003.html#vertex
            //  5.6 3.80 at ch000003.html#simplestate
            //  5.9 3.83 at ch000003.html#compositestate
            //  5.13 3.87 at ch000003.html#pseudostate        
            //      now the UML spec says these three states are actually subclasses of subvertex
            //      but we write out the whole thing, since that's how rose handles it, at any rate.

            //
            // Get the children, write out all if it only has transitions
            // if there are state or object flows, write out inners, else
            // just write transitions
            // CompositeState.subvertex EXISTS ONLY IN 1.1 version of core UML
        
        if ( isCompositeState ) {
            Diagnostic.print("STATE: is Composite State, name = " + this.myName );
            myWriter.writeStartTag( "UML", COMPOSITESTATE_SUBVERTEX, true);
            vertexCollector.write(myWriter);

            // Swimlane contents go inside the same subvertex block, after the nested vertices.
            for ( int i =0; i < partitions.size(); i++ ) {
                if ( partitions.elementAt(i) is XMIPartition ) {
                    ((XMIPartition)partitions.elementAt(i)).writeXMI11Content();
                }
            }
            
            myWriter.writeEndTag( "UML", COMPOSITESTATE_SUBVERTEX );

            // Objects are wrapped in an unnamed Namespace whose ID comes from the flowCollector
            // through getDiagramElementID.
            if ( !this.flowCollector.isEmpty() ) {
                myWriter.writeStartTag( "UML", "ModelElement.namespace", true);
                myWriter.writeStartTag( "UML", "Namespace");
                myWriter.writeAttribute( "xmi.id", XMI11Export.getDiagramElementID( flowCollector ) );
                myWriter.writeAttribute( "name", "");
                myWriter.writeCloseBrasket();
                myWriter.writeStartTag( "UML", "Namespace.ownedElement", true);
                flowCollector.write(myWriter);
                myWriter.writeEndTag( "UML", "Namespace.ownedElement" );
                myWriter.writeEndTag( "UML", "Namespace");
                myWriter.writeEndTag( "UML", "ModelElement.namespace");
            }
            
        } else {
            Diagnostic.print("STATE: is NOT Composite State, name = " + this.myName );
        }
        
        if ( !elements.isEmpty() ) {
            myWriter.writeStartTag("UML", STATEVERTEX_OUTGOING, true);
            
            for ( int i=0; i<elements.size();i++) {
                // The Unisys variant writes a fully qualified Transition tag without the UML
                // prefix; both variants write only an idref.
                if ( XMI11Export.isUnisysExport() ) {
                    myWriter.writeStartTag( "Behavioral_Elements.State_Machines.Transition");
                    myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(elements.elementAt(i)));
                    myWriter.writeCloseBrasket(true);
                } else {
                    myWriter.writeStartTag( "UML", "Transition");
                    myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(elements.elementAt(i)));
                    myWriter.writeCloseBrasket(true);
                }
            }
            myWriter.writeEndTag("UML", STATEVERTEX_OUTGOING);
        }

        if ( !this.deferredEvents.isEmpty() ) {
            myWriter.writeStartTag("UML", STATE_DEFERRABLEEVENT, true);
            deferredEvents.write(myWriter);
            myWriter.writeEndTag("UML", STATE_DEFERRABLEEVENT);
        }
        
        if ( !this.internalTransitions.isEmpty() ) {
            myWriter.writeStartTag("UML", STATE_INTERNALTRANSITION, true);
            internalTransitions.write(myWriter);
            myWriter.writeEndTag("UML", STATE_INTERNALTRANSITION);
        }
    }

    /// <summary>
    /// Creates new, empty collectors on every call, so calling it a second time discards what was
    /// gathered before.
    /// </summary>
    public virtual void collectElements() {
            Diagnostic.print("STATE " + stateName +": collecting Elements");
            elements = new Vector();
            internalTransitions = new XMIElementCollector(true);
            deferredEvents = new XMIElementCollector(true);
            vertexCollector = new XMIElementCollector(true);
            flowCollector = new XMIElementCollector(true);
            partitions = new Vector();
            
            EntityEnumeration children = ((Container)myElement).childEntities();
            
            while ( children.hasMoreElements() ) {
                String metaclass;
                Entity child, tempEnt = (Entity)children.nextElement();
                // References are resolved to their target entity, so the metaclass checks below
                // apply to the referenced element.
                if ( tempEnt is Reference ) {
                    child = ( ( Reference ) tempEnt ).getEntity();
                } else {
                    child = tempEnt;
                }
                metaclass = child.getUniqueName().getMetaclass();
                Diagnostic.print("STATE " + stateName + ": collecting Elements, next Entity " + metaclass);

                // for now all anonymous states are treated as
                // unnamed state objects and will be written
                // They should still be displayed.  THIS DEALS
                // WITH A FORK MARK, and a JOIN MARK ONLY
                if (("State".Equals(metaclass)) ||
                    ("Start State".Equals(metaclass)) ||
                    ("End State".Equals(metaclass)) ||
                    ("Decision".Equals(metaclass)) ||
                    ("Synchronization Bar".Equals(metaclass)) ||
                    ("History".Equals(metaclass)) ) {

                    Diagnostic.print("STATE " + stateName + ": collecting Elements, inner State found " +
                        child.getPropertyValue("$name"));

                    // Each nested state gets its own XMIState, whose constructor collects its own
                    // children in turn, so nested states are handled recursively.
                    vertexCollector.addXMIElement(new XMIState(myWriter, child, myDiagram));

                } else if ("Activity".Equals(metaclass)) {

                    Diagnostic.print("STATE " + stateName + ": collecting Elements, inner Action State found " +
                        child.getPropertyValue("$name"));

                    vertexCollector.addXMIElement(new XMIActionState(myWriter, child, myDiagram));

                } else if ("Signal Receipt".Equals(metaclass) ||
                            "Signal Sending".Equals(metaclass)) {
                    
                    // Signal elements are exported only for the TCC-specific format; otherwise
                    // they are reported to the exporter as incompatible with this state.
                    if ( !XMI11Export.isTCCSpecificExport() ) {
                        XMI11Export.addIncompatibleElement(child, myElement);
                    } else {
                        Diagnostic.print("STATE " + stateName + ": collecting Elements, inner Action State found " +
						    child.getPropertyValue("$name"));

                        vertexCollector.addXMIElement(new XMIActionState(myWriter, child, myDiagram));
                    }
                } else if ( "Swimlane".Equals( metaclass ) ) {
                    // partition is a swimlane, the state can have contents
                    partitions.addElement(new XMIPartition(myWriter, child, myDiagram));
                } else if ( "Object".Equals( metaclass ) ) {

                    Diagnostic.print("STATE " + stateName + ": collecting Elements, inner Object found " +
                        child.getPropertyValue("$name"));

                    flowCollector.addXMIElement(new XMIClassifierRole(myWriter, child, myDiagram));
                
                } else if ("Transition".Equals(metaclass)) {

                    Diagnostic.print("STATE " + stateName + ": collecting Elements, Transition found " +
                        child.getPropertyValue("$name"));

                    // A transition is both registered with the exporter for output elsewhere and
                    // kept as an entity, so this state can reference it as outgoing.
                    XMI11Export.addTransition(new XMITransition(myWriter, child, myDiagram));
                    elements.addElement(child);

                } else if ("Object Flow".Equals(metaclass)) {
                    
                    // Object flows follow the same rule as signals: they are reported as
                    // incompatible unless the export is TCC-specific.
                    if ( !XMI11Export.isTCCSpecificExport() ) {
                        XMI11Export.addIncompatibleElement( child, myElement );
                    } else {
                        XMI11Export.addFlow(new XMIFlow(myWriter, child, myDiagram));
                    }
                } else if ("Internal Transition".Equals(metaclass)) {

                    Diagnostic.print("STATE " + stateName + ": collecting Elements, internal transition found " +
                        child.getPropertyValue("$name"));
                    internalTransitions.addXMIElement(new XMITransition(myWriter, child, myDiagram));
                    
                } else if ("Deferred Event".Equals(metaclass)) {

                    Diagnostic.print("STATE " + stateName + ": collecting Elements, deferred event found " +
                        child.getPropertyValue("$name"));
                    // Deferred events are wrapped as XMITransition objects and written under
                    // State.deferrableEvent.
                    deferredEvents.addXMIElement(new XMITransition(myWriter, child, myDiagram));
               } else {
	                // unknown internal element
                    Diagnostic.print("STATE " + stateName + ": collecting Elements, UNKNOWN found " +
                        child.getPropertyValue("$name"));
				}
            }
    }
}
#endregion

} // end package
