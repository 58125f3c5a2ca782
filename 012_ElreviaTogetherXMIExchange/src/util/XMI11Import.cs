using System;
using System.Collections;
using Elrevia.Together.XMIExchange.elements;
namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// XMI11Import class.
	/// Storage for import elements.
	/// Can be used for management of data while import process is in process.
	/// </summary>
	public partial class XMI11Import
	{
		/// <summary>
		/// Replace mode define.
		/// </summary>
		public const int REPLACE = 1;
		/// <summary>
		/// Rename mode define.
		/// </summary>
		public const int RENAME = 2;

		/// <summary>
		/// None mode define.
		/// </summary>
		public const int NONE = 0;
		/// <summary>
		/// Add content mode define.
		/// </summary>
		public const int ADD_CONTENT = 3;
		/// <summary>
		/// Cancel import mode define.
		/// </summary>
		public const int CANCEL_IMPORT = 4;

		/// <summary>
		/// Pass field.
		/// </summary>
		static int pass;

		/// <summary>
		/// Before import flag.
		/// The export driver can be use this flags for
		/// private actions (provide some things in import).
		/// </summary>
		static bool beforeImport;
		/// <summary>
		/// Logging field.
		/// </summary>
		static long logReference;

		/**
		 *************************************************** 
		 * Collections of elements
		 ***************************************************
		 **/
		static Hashtable emptyRefs = new Hashtable();

		/// <summary>
		/// Storage for XMLParser object.
		/// </summary>
		static Elrevia.Together.XMIExchange.handlers.XMLParser xmlParser;
		// Flag of replace/rename replacement
		static int replacementType = NONE;
		/// <summary>
		/// Filled lazily by addPackageInOrder and drained from the front by getPackageInOrder, so
		/// packages come back in the order they were added.
		/// </summary>
		static System.Collections.ArrayList packagesInOrder;
		static Hashtable operationNames = new Hashtable();
		static Hashtable constructors = new Hashtable();
		static Hashtable parameters = new Hashtable();
		static Hashtable associations = new Hashtable();
		static Hashtable generalizations = new Hashtable();
		static Hashtable attributeTypes = new Hashtable();
		static int methodId;
		static int tempId;
		static Hashtable dataTypes = new Hashtable();
		/// <summary>
		/// Held as a java.util.Hashtable, unlike most stores here, and read through getActions by
		/// callers that expect the Java collection type.
		/// </summary>
		static java.util.Hashtable actions = new java.util.Hashtable();
		static Hashtable events = new Hashtable();
		static Hashtable notInProjElements = new Hashtable();
		/// <summary>
		/// A java.util.Hashtable; getTransitions hands out its elements() enumeration directly.
		/// </summary>
		static java.util.Hashtable transitions = new java.util.Hashtable();
		/// <summary>
		/// The transition added last through addTransition; getCurrentTransition returns it until
		/// the next one replaces it.
		/// </summary>
		static Elrevia.Together.XMIExchange.elements.XMITransition transition;
		static System.Collections.Hashtable elements = new Hashtable();
		/// <summary>
		/// Inverse of elements (entity to id). addElement and replaceElement keep the two maps in
		/// step, so every id in one has its entity in the other.
		/// </summary>
		static Hashtable reverseElements = new Hashtable();
		static Hashtable stereotypeSeeks = new Hashtable();
		static Hashtable messages = new Hashtable();
		static System.Collections.Hashtable taggedValues = new Hashtable();
		/// <summary>
		/// Keyed by the dotted sequence text taken from a message style and ordered by
		/// SequenceNumberComparator, so "1.10" sorts after "1.9". Every key must be numeric parts
		/// split by dots, or the comparator throws on insert.
		/// </summary>
		static System.Collections.SortedList messageReferences = new System.Collections.SortedList(new SequenceNumberComparator());
		static Hashtable bases = new Hashtable();
		static Hashtable references = new Hashtable();
		/// <summary>
		/// Created lazily by storeUINReferences and stays null until the first call;
		/// setRealUINReferences checks for null before using it.
		/// </summary>
		static Hashtable uinReferences;
		static Hashtable dependencies = new Hashtable();
		static Hashtable xmiElements = new Hashtable();
		static Hashtable partitions = new Hashtable();
		static System.Collections.Hashtable stereotypeVectorIdRefs = new Hashtable();
		static System.Collections.ArrayList stereotypeVectorIds = new System.Collections.ArrayList();
		static System.Collections.ArrayList stereotypeVectorObjects = new System.Collections.ArrayList();
		static System.Collections.ArrayList noteLinks = new System.Collections.ArrayList();
		static System.Collections.ArrayList createdElements = null;
		static Hashtable flows = new Hashtable();
		static bool javaNatureNeeded;

		static bool javaElementsSkipped;

		static String exporterName;

		static String exporterVersion;
		static Hashtable stereotypeById = new Hashtable();
		/// <summary>
		/// Always null here; it is never assigned.
		/// </summary>
		static Hashtable referencesToDiagram = null;
		static System.Collections.ArrayList diagramsInOrder;
		static System.Collections.ArrayList diagramElementsInOrder;
		static System.Collections.ArrayList xmiElementsInOrder;
		/// <summary>
		/// Created lazily by storeReferenceById; getReferenceById returns null until it exists.
		/// </summary>
		static System.Collections.Hashtable referencesById;
		static java.util.Vector properties = new java.util.Vector();
		/// <summary>
		/// Never assigned here, so it stays null; addDiagramSetFor then ignores every element and
		/// isDiagramSet always returns false.
		/// </summary>
		static System.Collections.ArrayList diagramSetFor;
		static bool isDiagramsAbsentFlag = false;
		/// <summary>
		/// Nesting depth kept by enterNode and leaveNode; each enterNode must be matched by one
		/// leaveNode or isInsideNode gives the wrong answer.
		/// </summary>
		static int nodeDeep = 0;

		/// <summary>
		/// Method sets import pass.
		/// </summary>
		/// <param name="pass"> 
		/// If import consists of only one pass, this parameter must be 1.
		/// If import consists of two passes, pass value must be 1 for first pass and 2 for second pass.
		/// </param>
		public static void setPass(int pass)
		{
			XMI11Import.pass = pass;
		}

		/// <summary>
		/// Method returns import pass value.
		/// </summary>
		/// <returns>value of import pass</returns>
		public static int getPass()
		{
			return pass;
		}

		/// <summary>
		/// Internal method.
		/// Adds current operation duration time to all operations duration time
		/// </summary>
		/// <param name="interval"> current operation duration value</param>
		public static void addReferenceTime(long interval)
		{
			logReference += interval;
		}

		/// <summary>
		/// This method must be ran at second import pass.
		/// This method stored real references to elements.
		/// There are three steps for correctly work this method:<br>
		///     . you must add all your elements to XMI11Import's storages by method addElement(id, entity), where:
		///         entity - you real element, id - id of element in document.
		///     . store your old properties (using method storeProperties)
		///         and class of your element.
		///     . change class of storing element (or do it before step 1).
		/// After this method import will be create real references with all references and attributes.
		/// If any problem will be occured in this method or in afterImport(), original RWI API's structure cannot be damaged,
		/// in other case damage of structure are possible.
		/// </summary>
		public static void afterImport()
		{
			// The order matters: stored data is prepared and names are set before the links are
			// built, and stereotypes and bases are applied only after generalizations,
			// associations, messages and transitions exist.
			define();

			prepareLinks();

			setOperationNames();
			
			setConstructors();

			createGeneralizationLinks();
			createAssociationLinks();
			updateMethodNames();
			createMessages();
			createTransitions();
			setStereotypes();
			setBases();

			// Argument 1 marks the post-processing that belongs to the first stage; afterImport2
			// calls it again with 2.
			postProcessCreatedElements(1);
		    
			// Cleared once the first stage ends, so the flag is true only while import is running.
			beforeImport = false;
		}

		/// <summary>
		/// Method must be ran after second pass of import.
		/// This method can be used for postprocessing of created elements
		/// </summary>
		public static void afterImport2()
		{
			// Diagram references with no target are resolved here, in the second stage, and are
			// passed pass 2 explicitly through setDiagram.
			setEmptyReferences();
			postProcessCreatedElements(2);

			// Runs after both post-processing stages so the sequence numbers taken from message
			// styles are the last values written.
			updateMessageSequenceNumbers();

			updateMetaElements();
		}

		/// <summary>
		/// Internal method
		/// Store element for post processing
		/// </summary>
		/// <param name="pkg">element</param>
		public static void addPackageInOrder(Object pkg)
		{
			if (packagesInOrder == null)
			{
				packagesInOrder = new System.Collections.ArrayList();
			}
			packagesInOrder.Add(pkg);
		}
		/// <summary>
		/// Internal method
		/// Return one of elements stored in packagesInOrder storage
		/// </summary>
		/// <returns>element</returns>
		public static Object getPackageInOrder()
		{
			// Returns null only when nothing was ever queued. Once the list exists but is empty,
			// indexing [0] throws ArgumentOutOfRangeException, so callers must not take more than
			// they queued.
			Object result = null;
			if (packagesInOrder != null)
			{
				result = packagesInOrder[0];
				packagesInOrder.RemoveAt(0);
			}
			return result;
		}
		/// <summary>
		/// Internal method
		/// Store diagram for post processing
		/// </summary>
		/// <param name="diagram">diagram element</param>
		public static void addDiagramInOrder(Object diagram)
		{
			if (diagramsInOrder == null)
			{
				diagramsInOrder = new System.Collections.ArrayList();
			}
			diagramsInOrder.Add(diagram);
		}
		/// <summary>
		/// Internal method
		/// Return one of diagrams stored in diagramsInOrder storage
		/// </summary>
		/// <returns> diagram element</returns>
		public static Object getDiagramInOrder()
		{
			// Same rule as getPackageInOrder: null before the first add, an exception on an
			// emptied list.
			Object result = null;
			if (diagramsInOrder != null)
			{
				result = diagramsInOrder[0];
				diagramsInOrder.RemoveAt(0);
			}
			return result;
		}
		/// <summary>
		/// Internal method
		/// Store diagram element for post processing
		/// </summary>
		/// <param name="diagramElement">diagram element</param>
		public static void addDiagramElementInOrder(Object diagramElement)
		{
			if (diagramElementsInOrder == null)
			{
				diagramElementsInOrder = new System.Collections.ArrayList();
			}
			diagramElementsInOrder.Add(diagramElement);
		}
		/// <summary>
		/// Internal method
		/// Return one of diagram elements stored in diagramElements storage
		/// </summary>
		/// <returns>diagram element</returns>
		public static Object getDiagramElementInOrder()
		{
			// Same rule as getPackageInOrder: null before the first add, an exception on an
			// emptied list.
			Object result = null;
			if (diagramElementsInOrder != null)
			{
				result = diagramElementsInOrder[0];
				diagramElementsInOrder.RemoveAt(0);
			}
			return result;
		}
		/// <summary>
		/// Internal method
		/// Store XMI element for post processing
		/// </summary>
		/// <param name="xmiElement"></param>
		public static void addXMIElementInOrder(object xmiElement)
		{
			if (xmiElementsInOrder == null)
			{
				xmiElementsInOrder = new System.Collections.ArrayList();
			}
			xmiElementsInOrder.Add(xmiElement);
		}
		/// <summary>
		/// Internal method
		/// Return one of XMI elements stored in XMIElements storage
		/// </summary>
		/// <returns></returns>
		public static Object getXMIElementInOrder()
		{
			// Same rule as getPackageInOrder: null before the first add, an exception on an
			// emptied list.
			Object result = null;
			if (xmiElementsInOrder != null)
			{
				result = xmiElementsInOrder[0];
				xmiElementsInOrder.RemoveAt(0);
			}
			return result;
		}
		/// <summary>
		/// Internal method
		/// This method stores references by idref attribute of reference
		/// </summary>
		/// <param name="diagram">container element</param>
		/// <param name="idref">string in the IDREF format</param>
		public static void storeReferenceById(Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection diagram, string idref)
		{
			if (referencesById == null)
			{
				referencesById = new System.Collections.Hashtable();
			}
			// A later store with the same idref overwrites the earlier collection.
			referencesById[idref] = diagram;
		}
		/// <summary>
		/// Internal method.
		/// Method returns reference by IDREF id.
		/// </summary>
		/// <param name="idref">string in the IDREF format</param>
		public static Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection getReferenceById(string idref)
		{
			Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection result = null;
			if (referencesById != null)
			{
				result = (Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection)referencesById[idref];
			}
			return result;
		}

		static Elrevia.Together.OpenAPI3.Model.Elements.Entity findEntity(string id, Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			// Always returns null whatever the arguments are.
			return null;
		}
		/// <summary>
		/// Method must be tun at second import pass
		/// Method stored real refenences to elements
		/// </summary>
		public static void setRealUINReferences()
		{
			if (uinReferences != null)
			{
				// Each key is a placeholder entity and each value is an array holding the entity
				// that receives the property and the name of the property to write.
				System.Collections.IEnumerator elementsEnumerator = uinReferences.Keys.GetEnumerator();
				while (elementsEnumerator.MoveNext())
				{
					Elrevia.Together.OpenAPI3.Model.Elements.Entity uinElement = (Elrevia.Together.OpenAPI3.Model.Elements.Entity)elementsEnumerator.Current;
					System.Object[] uinData = (System.Object[])uinReferences[uinElement];
					Elrevia.Together.OpenAPI3.Model.Elements.Entity realUINElement = (Elrevia.Together.OpenAPI3.Model.Elements.Entity)uinData[0];
					String realUINElementValue = (String)uinData[1];
					Elrevia.Together.OpenAPI3.Model.Elements.Entity realElement = realEntity(uinElement);
					// The cast to Element assumes every stored key also implements Element; any
					// other entity throws InvalidCastException.
					Elrevia.Together.OpenAPI3.Model.Elements.UniqueName realName = ((Elrevia.Together.OpenAPI3.Model.Elements.Element)realElement).getUniqueName();

					// When the real element has no unique name, the target property is left as it
					// was.
					if (realName != null)
					{
						((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)realEntity(realUINElement)).setPropertyValue(realUINElementValue, realName.ToString());

					}
				}
			}
		}

		/// <summary>
		/// Method must be ran at first pass or if import consists only one pass.
		/// Method prepare data for creation real references between elements.
		/// </summary>
		/// <param name="uinElement">UIN element</param>
		/// <param name="uinData">Informational data</param>
		public static void storeUINReferences(Elrevia.Together.OpenAPI3.Model.Elements.Entity uinElement, System.Object[] uinData)
		{
			if (uinReferences == null)
			{
				uinReferences = new Hashtable();
			}
			uinReferences[uinElement] = uinData;
		}

		static void updateEntityLinks(string setMethod, Elrevia.Together.OpenAPI3.Model.Elements.Entity link)
		{
			Elrevia.Together.OpenAPI3.Model.Enums.StringEnumeration participantRoles = ((Elrevia.Together.OpenAPI3.Model.Elements.Link)link).participantRoles();
			while (participantRoles.hasMoreElements())
			{
				String participantRole = participantRoles.next();
				// Old-to-new pairs are collected first and applied afterwards, so setParticipant
				// never runs while the participant enumeration is still being read.
				Hashtable participants = new Hashtable();
				Elrevia.Together.OpenAPI3.Model.Enums.ElementEnumeration participantsEnumeration = ((Elrevia.Together.OpenAPI3.Model.Elements.Link)link).participants(participantRole);
				Elrevia.Together.OpenAPI3.Model.Elements.Element key;
				Elrevia.Together.OpenAPI3.Model.Elements.Entity participant;
				while (participantsEnumeration.hasMoreElements())
				{
					key = participantsEnumeration.next();
					participant = realEntity((Elrevia.Together.OpenAPI3.Model.Elements.Entity)key);
					participants[key] = participant;
				}
				System.Collections.IEnumerator keysEnumeration = participants.Keys.GetEnumerator();
				while (keysEnumeration.MoveNext())
				{
					Elrevia.Together.OpenAPI3.Model.Elements.Element oldEntity = (Elrevia.Together.OpenAPI3.Model.Elements.Element)keysEnumeration.Current;
					Elrevia.Together.OpenAPI3.Model.Elements.Element newEntity = (Elrevia.Together.OpenAPI3.Model.Elements.Element)participants[oldEntity];
					((Elrevia.Together.OpenAPI3.Model.Elements.Link)link).setParticipant(participantRole, oldEntity, newEntity);
				}
				participants = null;
			}
		}

		/// <summary>
		/// Method can be used for updating of element properties
		/// This method must be used with method storeProperties
		/// </summary>
		/// <param name="element">element for updating</param>
		/// <param name="oldProperties">real element</param>
		/// <param name="debugPrint">flag for use debug printing (this flag hasn't any influence)</param>
		public static void updateProperties(Elrevia.Together.OpenAPI3.Model.Elements.Entity element, java.util.Enumeration oldProperties, bool debugPrint)
		{
			while (oldProperties.hasMoreElements())
			{
				Elrevia.Together.OpenAPI3.Model.Elements.Property property = (Elrevia.Together.OpenAPI3.Model.Elements.Property)oldProperties.nextElement();

				String propertyName = property.getName();
				String propertyValue = property.getValue();
				if (debugPrint)
					Diagnostic.print(">>> NAME " + propertyName);

				if (debugPrint)
					Diagnostic.print(">>> NOT FOUND");

				// A property the element refuses is skipped without an error; the debug flag only
				// turns on the trace output.
				if (((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)element).canSetPropertyValue(propertyName, propertyValue))
				{
					if (debugPrint)
						Diagnostic.print(">>> TRY TO SET " + propertyName + " to " + propertyValue);

					((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)element).setPropertyValue(propertyName, propertyValue);
					if (debugPrint)
						Diagnostic.print(">>> SET " + propertyName + " to " + propertyValue);

				}
				else
				{
					if (debugPrint)
						Diagnostic.print(">>> CAN'T SET");
				}
			}
		}

		/// <summary>
		/// This method must be ran before updated the element properties by mehtod updateProperties.<br>
		/// This method returns vector of properties and must be used with method updateProperties.
		/// </summary>
		/// <param name="element">element for properties storing</param>
		/// <returns>Vector of properties (old, in two steps import)</returns>
		public static java.util.Vector storeProperties(Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			Elrevia.Together.OpenAPI3.Model.Enums.PropertyEnumeration elementPropertyMap = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)element).properties();
			// Copies the properties into a Vector so they can be read again with updateProperties
			// after the element has been changed.
			java.util.Vector storedProperties = new java.util.Vector();
			while (elementPropertyMap.hasMoreElements())
			{
				Elrevia.Together.OpenAPI3.Model.Elements.Property property = elementPropertyMap.next();
				storedProperties.addElement(property);
			}
			return storedProperties;
		}
		/// <summary>
		/// Internal method
		/// This method adds element by id
		/// </summary>
		/// <param name="id">element id</param>
		/// <param name="element">element</param>
		public static void addElement(System.String id, Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			// A null entity is ignored, so any earlier mapping for the same id stays in place.
			if (element == null)
			{
				return;
			}
			// When an id is reused, elements points to the new entity but reverseElements still
			// holds an entry for the old one.
			elements[id] = element;
			reverseElements[element] = id;
		}
		/// <summary>
		/// Internal method
		/// Returns stored element
		/// </summary>
		/// <param name="element">real RWI Entity</param>
		/// <returns>real RWI Entity</returns>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Entity realEntity(Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			// Returns its argument unchanged; the indirection is kept so callers already go
			// through a single lookup point.
			return element;
		}
		/// <summary>
		/// Internal method
		/// Returns stored element
		/// </summary>
		/// <param name="id">id</param>
		/// <returns>element</returns>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Entity getElement(System.String id)
		{
			if (elements == null || id == null)
			{
				return null;
			}
			return realEntity((Elrevia.Together.OpenAPI3.Model.Elements.Entity)elements[id]);
		}
		/// <summary>
		/// Internal method
		/// Returns id of stored element
		/// If element not found then return null
		/// </summary>
		/// <param name="element">comparing element</param>
		/// <returns>found element</returns>
		public static string getElementID(System.Object element)
		{
			if (reverseElements == null || element == null)
			{
				return null;
			}
			return (String)reverseElements[element];
		}
		/// <summary>
		/// Change key for stored element
		/// </summary>
		/// <param name="element">element for change</param>
		/// <param name="newElement">element with new key</param>
		public static void replaceElement(System.Object element, System.Object newElement)
		{
			if (newElement != null)
			{
				String id = getElementID(element);
				if (id != null)
				{
					// Both maps are re-keyed together so that the id and entity lookups stay in
					// step. Nothing changes when newElement is null or element has no stored id.
					reverseElements.Remove(element);
					reverseElements[newElement] = id;
					elements.Remove(id);
					elements[id] = newElement;
				}
			}
		}

		/// <summary>
		/// This method remember id stereotype by element and defer search.
		/// This methos must be use for support stereotype property.
		/// </summary>
		/// <param name="elementId">id of element</param>
		/// <param name="stereotypeId">id of stereotype</param>
		public static void addStereotypeSeeks(System.String elementId, System.String stereotypeId)
		{
			Diagnostic.print("Adding stereotype request " + elementId + " : " + stereotypeId);
			// Only one stereotype id is kept per element; a second request for the same element
			// replaces the first.
			stereotypeSeeks[elementId] = stereotypeId;
		}
		/// <summary>
		/// Method returns namespace of name.
		/// </summary>
		/// <param name="qName">name in format "namespace:local name"</param>
		public static System.String getNamespace(System.String qName)
		{
			if (qName == null)
			{
				return "";
			}
			// Only the first colon counts. For example, "UML:Class" gives "UML". With no colon, or
			// with null, the result is "".
			int separator = qName.IndexOf(':');
			if (separator == -1)
			{
				return "";
			}
			return qName.Substring(0, separator);
		}
		/// <summary>
		/// Method returns local name of name.
		/// </summary>
		/// <param name="qName">name in format "namespace:local name"</param>
		public static System.String getLocalName(System.String qName)
		{
			if (qName == null)
			{
				return "";
			}
			// Everything after the first colon is returned. For example, "UML:Class" gives
			// "Class", and a name with no colon gives "", not the whole name.
			int namespaceIndex = qName.IndexOf(':');
			if (namespaceIndex == -1)
			{
				return "";
			}
			return qName.Substring(namespaceIndex + 1);
		}
		/// <summary>
		/// Returns UML namespace.
		/// </summary>
		public static String getUMLNamespace()
		{
			return "UML";
		}

		/// <summary>
		/// Internal method
		/// This method adds stereotype for storing
		/// </summary>
		/// <param name="idref">  id reference</param>
		/// <param name="xmiStereotype">  xmi stereotype</param>
		public static void addStereotype(System.String idref, XMIStereotype xmiStereotype)
		{
			Diagnostic.print("Adding stereotype " + idref + " : " + xmiStereotype.getName());
			// The id-to-stereotype map keeps only the last stereotype for each id, while the two
			// parallel lists keep every one; getStereotypes reads the lists so that all of them
			// are returned.
			stereotypeVectorIdRefs[idref] = xmiStereotype;
			stereotypeVectorIds.Add(idref);
			stereotypeVectorObjects.Add(xmiStereotype);
		}
		/// <summary>
		/// Add stereotype to storage by element id
		/// </summary>
		/// <param name="id">element id</param>
		/// <param name="xmiStereotype">xmi stereotype</param>
		public static void addStereotypeById(System.String id, XMIStereotype xmiStereotype)
		{
			Diagnostic.print("Adding stereotype by ID " + id + " : " + xmiStereotype.getName());
			stereotypeById[id] = xmiStereotype;
		}

		/// <summary>
		/// Internal method.
		/// This method adds links between comment and another element.
		/// </summary>
		/// <param name="xmiComment">  xmi comment</param>
		/// <param name="idref">  id ref for get another element</param>
		public static void addNoteLink(XMIComment xmiComment, System.String idref)
		{
			// Note links are recorded only in pass 2; calls made in any other pass are dropped.
			if (!(getPass() == 2))
				return;
			noteLinks.Add(new System.Object[]{xmiComment, idref});
		}
		/// <summary>
		/// Adds xmi action.
		/// </summary>
		/// <param name="id">id</param>
		/// <param name="xmiAction">XMIAction</param>
		public static void addAction(System.String id, XMIAction xmiAction)
		{
			actions.put(id, xmiAction);
		}

		/// <summary> 
		/// Adds association
		/// </summary>
		/// <param name="id">id</param>
		/// <param name="xmiAssociation">XMIAssociation</param>
		public static void addAssociation(System.String id, XMIAssociation xmiAssociation)
		{
			Diagnostic.print("Adding association, id = " + id);
			associations[id] = xmiAssociation;
		}
		/// <summary>
		/// Internal method
		/// Returns incremented id of element
		/// used only in emty XMI id attribute was found
		/// </summary>
		/// <returns>id</returns>
		public static System.String getTemporaryID()
		{
			// The counter is static and is never reset, so temporary ids keep rising across
			// imports in the same process: "temporaryID1", "temporaryID2", and so on.
			tempId++;
			return "temporaryID" + tempId;
		}
		/// <summary>
		/// Internal method
		/// Get stereotype by element id
		/// </summary>
		/// <param name="idref">   id for search stereotype</param>
		/// <returns>   XMIStereotype</returns>
		public static XMIStereotype getStereotype(System.String idref)
		{
			if (stereotypeVectorIdRefs == null || idref == null)
			{
				return null;
			}
			return (XMIStereotype)stereotypeVectorIdRefs[idref];
		}

		/// <summary>
		/// Internal method
		/// Get stereotype enumeration by element id
		/// </summary>
		/// <param name="idref">   id for search stereotype</param>
		/// <returns>   XMIStereotype</returns>
		public static java.util.Enumeration getStereotypes(System.String idref)
		{
			if (stereotypeVectorIds == null || stereotypeVectorObjects == null || idref == null)
			{
				return null;
			}
			java.util.Vector returned = new java.util.Vector();
			// A linear scan over the parallel lists, returned in the order the stereotypes were
			// added; an id with no match gives an empty enumeration, not null.
			for (int i = 0; i < stereotypeVectorIds.Count; i++)
			{
				if (idref.Equals((System.String) stereotypeVectorIds[i]))
				{
					returned.addElement(stereotypeVectorObjects[i]);
				}
			}
			return returned.elements();
		}
		/// <summary>
		/// Internal method
		/// Get stereotype by element id
		/// </summary>
		/// <param name="id">id of element for search stereotype</param>
		/// <returns>XMIStereotype</returns>
		public static XMIStereotype getStereotypeById(System.String id)
		{
			if (stereotypeById == null || id == null)
			{
				return null;
			}
			return (XMIStereotype)stereotypeById[id];
		}
		/// <summary>
		/// Internal method
		/// Remvoes stereotype by element id
		/// </summary>
		/// <param name="idref">id of element for remove from storage</param>
		public static void removeStereotype(System.String idref)
		{
			if (stereotypeVectorIdRefs == null)
			{
				return ;
			}
			stereotypeVectorIdRefs.Remove(idref);
		}

		/// <summary>
		/// This method remember type attribute by element id.
		/// This methos must be use for defer search attribute type.
		/// </summary>
		/// <param name="rwiElement">id of element</param>
		/// <param name="typeID">id of type</param>
		public static void addAttributeType(Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiElement, System.String typeID)
		{
			attributeTypes[rwiElement] = typeID;
		}
		/// <summary>
		/// Internal method
		/// Adds dependency by id
		/// </summary>
		/// <param name="id">dependency id</param>
		/// <param name="xmiDependency">xmi dependency object</param>
		public static void addDependency(System.String id, XMIDependency xmiDependency)
		{
			dependencies[id] = xmiDependency;
		}
		/// <summary>
		/// Internal method
		/// Returns dependency by id
		/// </summary>
		/// <param name="id">id of dependency for search</param>
		/// <returns>XMIDependency</returns>
		public static XMIDependency getDependency(System.String id)
		{
			if (dependencies == null)
			{
				return null;
			}
			return (XMIDependency)dependencies[id];
		}
		/// <summary>
		/// Internal method
		/// Remvoes stereotype by element id
		/// </summary>
		/// <param name="id">element id</param>
		public static void removeStereotypeById(System.String id)
		{
			// This guard tests stereotypeVectorIdRefs but removes the entry from stereotypeById.
			if (stereotypeVectorIdRefs == null)
			{
				return ;
			}
			stereotypeById.Remove(id);
		}
		/// <summary>
		/// Internal method
		/// Adds flow by id
		/// </summary>
		/// <param name="id">flow id</param>
		/// <param name="xmiFlow">xmi flow object</param>
		public static void addFlow(System.String id, XMIFlow xmiFlow)
		{
			flows[id] = xmiFlow;
		}
		/// <summary>
		/// Internal method
		/// Create flows
		/// </summary>
		private static void createFlows()
		{
			Diagnostic.print("Creating flows");
			System.Collections.IEnumerator flowsEnumeration = flows.Values.GetEnumerator();
			while (flowsEnumeration.MoveNext())
			{
				try
				{
					XMIFlow xmiFlow = (XMIFlow)flowsEnumeration.Current;
					Diagnostic.print("Creating flow ");
					xmiFlow.createRwiElement(xmiFlow.getParent());
				}
				catch (XMIException exception)
				{
					handlers.XMIErrorHandler xmiErrorHandler = new handlers.XMIErrorHandler();
					xmiErrorHandler.error(exception);
					Diagnostic.printError(exception);
				}
			}
		}
		/// <summary>
		/// Internal method
		/// Returns action by id
		/// </summary>
		/// <param name="idref">action id</param>
		/// <returns>XMIAction</returns>
		public static XMIAction getAction(System.String idref)
		{
			if (actions == null || idref == null)
			{
				return null;
			}
			return (XMIAction)actions.get(idref);
		}
		/// <summary>
		/// Internal method
		/// Returns actions storage
		/// </summary>
		/// <returns>actions storage</returns>
		public static java.util.Hashtable getActions()
		{
			return actions;
		}
		/// <summary>
		/// Internal method
		/// Returns true if element allready created, in other case - return false.
		/// </summary>
		/// <param name="elementEntity">element</param>
		/// <returns>return "true" if element allready created else return "false"</returns>
		public static bool isElementAlreadyCreated(Elrevia.Together.OpenAPI3.Model.Elements.Entity elementEntity)
		{
			bool result = false;
			if (elementEntity != null)
			{
				if (createdElements == null)
				{
					createdElements = new System.Collections.ArrayList();
				}
				// The first call for an entity records it and returns false, and later calls
				// return true. A null element is never recorded and gives false.
				if (!createdElements.Contains(elementEntity))
				{
					createdElements.Add(elementEntity);
				}
				else
				{
					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// Internal method
		/// Adds reference.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="reference"></param>
		public static void addReference(System.String id, Elrevia.Together.OpenAPI3.Model.Elements.Reference reference)
		{
			if (reference == null || id == null)
			{
				return ;
			}
			references[id] = reference;
		}
		/// <summary>
		/// Internal method
		/// Adds tagged value.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="xmiTaggedValue"></param>
		public static void addTaggedValue(System.String id, XMITaggedValue xmiTaggedValue)
		{
			taggedValues[id] = xmiTaggedValue;
		}
		/// <summary>
		/// Internal method
		/// Adds XMIInstance and linked base to it.
		/// </summary>
		/// <param name="xmiObject"></param>
		/// <param name="idref"></param>
		public static void addBase(XMIClassifierRole xmiObject, System.String idref)
		{
			bases[xmiObject] = idref;
		}
		/// <summary>
		/// Internal method
		/// Adds message.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="xmiMessage"></param>
		public static void addMessage(System.String id, XMIMessage xmiMessage)
		{
			messages[id] = xmiMessage;
		}
		/// <summary>
		/// Internal method
		/// Stores the sequence number given in the style of the message reference
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="style"></param>
		public static void addMessageReference(Elrevia.Together.OpenAPI3.Model.Elements.Reference reference, System.String style)
		{
			// This line dereferences reference before the null check below, so a null reference
			// throws here.
			Diagnostic.print("addMessageReference(" + reference.getEntity().getUniqueName().getName() + ", " + style + ")");

			// Only styles that begin with "Message" carry a sequence number.
			if (reference == null || style == null || !(style.StartsWith("Message")))
			{
				return ;
			}

			// The text after the last "SQN=" is taken and cut at its last comma. For example,
			// "Message;SQN=1.2.3,x" gives "1.2.3". With no comma the whole rest is kept,
			// untrimmed.
			int sqnIndex = style.LastIndexOf("SQN=");
			if (sqnIndex > -1)
			{
				String seq = style.Substring(sqnIndex + 4);
				sqnIndex = seq.LastIndexOf(",");
				if (sqnIndex > 0)
				{
					seq = seq.Substring(0,(System.Math.Min(sqnIndex,seq.Length))).Trim();
				}
				Diagnostic.print("add SequenceNumber for " + reference.getEntity().getPropertyValue("$name") + " to " + seq);
				// A second message with the same sequence number replaces the first.
				messageReferences[seq] = reference.getEntity();
			}
		}

		/// <summary>
		/// Internal method
		/// Adds a SequenceNumber to the message
		/// </summary>
		private static void updateMessageSequenceNumbers()
		{
			if (messageReferences != null)
			{
				// Keys are enumerated in comparator order, so numbers are written in ascending
				// numeric sequence.
				System.Collections.IEnumerator enumeration = messageReferences.Keys.GetEnumerator();
				while (enumeration.MoveNext())
				{
					System.String key = (System.String) enumeration.Current;
					Elrevia.Together.OpenAPI3.Model.Elements.Entity messageElement = (Elrevia.Together.OpenAPI3.Model.Elements.Entity) messageReferences[key];
					System.String currentSeq = messageElement.getPropertyValue("SequenceNumber");
					Diagnostic.print("Set SequenceNumber for " + messageElement.getUniqueName().getName() + "(" + currentSeq + ") to " + key);
					// Writing is skipped when the value is already equal, which avoids a needless
					// property change.
					if (key.Equals(currentSeq))
					{
						//skip
					}
					else
					{
						Elrevia.Together.OpenAPI3.Model.Elements.Property sqnProperty = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) messageElement).setPropertyValue("SequenceNumber", key);
					}
				}
			}
		}

		/// <summary>
		/// Internal method
		/// Adds plain xmi element.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="xmiElement"></param>
		public static void addXMIElement(System.String id, XMIElement xmiElement)
		{
			xmiElements[id] = xmiElement;
		}
		/// <summary>
		/// Internal method
		/// Adds datatype.
		/// </summary>
		/// <param name="id">datatype id</param>
		/// <param name="name">datatype name</param>
		public static void addDatatype(System.String id, System.String name)
		{
			Diagnostic.print("Adding datatype " + id + " " + name);
			dataTypes[id] = name;
		}
		/// <summary>
		/// Internal method
		/// Returns datatype name by id
		/// </summary>
		/// <param name="id">datatype id</param>
		/// <returns>datatype name</returns>
		public static System.String getDatatype(System.String id)
		{
			if (dataTypes == null || id == null)
			{
				return null;
			}
			return (String)dataTypes[id];
		}

		/// <summary>
		/// Internal method
		/// Adds an event.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="xmiEvent"></param>
		public static void addEvent(System.String id, XMIEvent xmiEvent)
		{
			events[id] = xmiEvent;
		}
		/// <summary>
		/// Internal method
		/// Returns notInProject element.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static XMINotInProjectElement getNotInProjectElement(System.String id)
		{
			// This checks xmiElements, but the lookup below reads notInProjElements.
			if (xmiElements == null || id == null)
			{
				return null;
			}
			return (XMINotInProjectElement)notInProjElements[id];
		}
		/// <summary>
		/// Internal method
		/// Adds generalization.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="xmiGeneralization"></param>
		public static void addGeneralization(System.String id, XMIGeneralization xmiGeneralization)
		{
			Diagnostic.print("Adding generalization, id = " + id + "; " + xmiGeneralization);
			generalizations[id] = xmiGeneralization;
		}
		/// <summary>
		/// This method remember name operation by element.
		/// This methos must be use for defer search element type.
		/// </summary>
		/// <param name="rwiElement">element</param>
		/// <param name="name">name of operation</param>
		public static void addOperation(Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiElement, System.String name)
		{
			operationNames[rwiElement] = name;
		}
		/// <summary>
		/// This method remember name constructor by element.
		/// </summary>
		/// <param name="rwiElement">element</param>
		/// <param name="name">name of constructor</param>
		public static void addConstructor(Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiElement, System.String name)
		{
			constructors[rwiElement] = name;
		}
		/// <summary>
		/// Internal method.
		/// Stored XMIParameter and RWI element
		/// </summary>
		/// <param name="parameter"></param>
		/// <param name="element"></param>
		public static void addParameter(XMIParameter parameter, Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			if (parameter == null || element == null)
			{
				return ;
			}
			parameters[parameter] = element;
		}
		/// <summary>
		/// Method return association by id
		/// </summary>
		/// <param name="id">association id</param>
		public static XMIAssociation getAssociation(System.String id)
		{
			if (associations == null || id == null)
			{
				return null;
			}
			return (XMIAssociation)associations[id];
		}
		/// <summary>
		/// Method return generalization by id
		/// </summary>
		/// <param name="id">id</param>
		public static XMIGeneralization getGeneralization(System.String id)
		{
			if (generalizations == null || id == null)
			{
				return null;
			}
			return (XMIGeneralization)generalizations[id];
		}
		/// <summary>
		/// Method return transition by id
		/// </summary>
		/// <param name="id">id</param>
		public static XMITransition getTransition(System.String id)
		{
			if (transitions == null || id == null)
			{
				return null;
			}
			return (XMITransition)transitions.get(id);
		}
		/// <summary>
		/// This method return all transitions.
		/// </summary>
		public static java.util.Enumeration getTransitions()
		{
			if (transitions == null)
			{
				return null;
			}
			return transitions.elements();
		}
		/// <summary>
		/// Internal method
		/// This method adds transition by id
		/// </summary>
		/// <param name="id">transition id</param>
		/// <param name="xmiTransition">xmi transition</param>
		public static void addTransition(System.String id, XMITransition xmiTransition)
		{
			transitions.put(id, xmiTransition);
			transition = xmiTransition;
		}
		/// <summary>
		/// Internal method.
		/// This method returns current transition.
		/// </summary>
		public static XMITransition getCurrentTransition()
		{
			return transition;
		}
		/// <summary>
		/// This method stores the id of an element that is a property.
		/// </summary>
		public static void addProperty(System.String idref)
		{
			properties.addElement(idref);
		}
		/// <summary>
		/// This method is neede for checking if the element is a property.
		/// Returns true if the id was stored by addProperty.
		/// </summary>
		public static bool isProperty(System.String id)
		{
			return properties.contains(id);
		}
		/// <summary>
		/// Internal method.
		/// This method adds partition by id.
		/// </summary>
		/// <param name="id">partition id</param>
		/// <param name="xmiPartition">xmi partition</param>
		public static void addPartition(System.String id, XMIPartition xmiPartition)
		{
			partitions[id] = xmiPartition;
		}
		/// <summary>
		/// Internal method.
		/// This method adds element by id.
		/// </summary>
		/// <param name="id">element id</param>
		/// <param name="xmiElement">xmi element</param>
		public static void addNotInProjectElement(System.String id, XMINotInProjectElement xmiElement)
		{
			notInProjElements[id] = xmiElement;
		}
		/// <summary>
		/// Internal method.
		/// Returns XMIElement by id.
		/// </summary>
		/// <param name="id">element id</param>
		/// <returns> xmi element</returns>
		public static XMIElement getXMIElement(System.String id)
		{
			if (xmiElements == null || id == null)
			{
				return null;
			}
			return (XMIElement)xmiElements[id];
		}
		/// <summary>
		/// Internal method.
		/// Returns v5.5/6.0 element name by id.
		/// </summary>
		/// <param name="id">element id</param>
		/// <returns> xmi element</returns>
		public static System.String getNotInProjectElementName(System.String id)
		{
			if (xmiElements == null || id == null)
			{
				return null;
			}
			XMINotInProjectElement o = (XMINotInProjectElement)notInProjElements[id];
			if (o != null)
				return o.getElementName();
			else
				return null;
		}

		/// <summary>
		/// Internal method.
		/// Returns reference by id.
		/// </summary>
		/// <param name="id">reference id</param>
		/// <returns>reference</returns>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Reference getReference(System.String id)
		{
			if (references == null || id == null)
			{
				return null;
			}
			return (Elrevia.Together.OpenAPI3.Model.Elements.Reference)references[id];
		}
		/// <summary>
		/// Internal method.
		/// Returns event by id.
		/// </summary>
		/// <param name="idref">event id</param>
		/// <returns>event element</returns>
		public static XMIEvent getEvent(System.String idref)
		{
			if (events == null || idref == null)
			{
				return null;
			}
			return (XMIEvent)events[idref];
		}
		/// <summary>
		/// Internal method.
		/// Returns message by id.
		/// </summary>
		/// <param name="idref">message id</param>
		/// <returns>message</returns>
		public static XMIMessage getMessage(System.String idref)
		{
			if (messages == null || idref == null)
			{
				return null;
			}
			return (XMIMessage)messages[idref];
		}
		/// <summary>
		/// Internal method.
		/// Returns temporary operation name for create an operation with undefined name.
		/// </summary>
		/// <returns>operation name</returns>
		public static System.String getTemporaryOperationName()
		{
			// This counter is static and is never reset: "operation1", "operation2", and so on.
			methodId++;
			return "operation" + methodId;
		}

		/// <summary>
		/// Returns true if no diagrams exist in xmi file.
		/// </summary>
		/// <returns>true or false</returns>
		public static bool isDiagramsAbsent()
		{
			// True both when no diagram was ever queued and when all queued diagrams have been
			// taken by getDiagramInOrder.
			return !(diagramsInOrder != null && diagramsInOrder.Count != 0);
		}

		/// <summary>
		/// Returns a REferenceCollection element which will be treated as the default diagram.
		/// If the REferenceCollections collection is empty null will be returned.
		/// </summary>
		/// <param name="element">the element that can owns diagrams</param>
		/// <returns>a ReferenceCollection used to diagram default element if any</returns>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Entity getDefaultReferenceCollection(Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			Elrevia.Together.OpenAPI3.Model.Enums.ReferenceCollectionEnumeration en = ((Elrevia.Together.OpenAPI3.Model.Elements.Container)element).childReferenceCollections();
			while (en.hasMoreElements())
			{
				Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection t_re = en.next();
				String name = t_re.getUniqueName().getMetaclass();
				// The first child collection whose metaclass is "Package Diagram" is returned; any
				// other kind is never used as the default.
				if (("Package Diagram").Equals(name))
					return (Elrevia.Together.OpenAPI3.Model.Elements.Entity) t_re;
			}
			return null;
		}
		/// <summary>
		/// This method create a new reference collection in RWI Storage.
		/// </summary>
		/// <param name="rwiOwner">a element who becomes diagram owner</param>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Entity createRwiDiagram(Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiOwner, System.String shapeType)
		{
			Diagnostic.print("New XMI11import.createRwiDiagram() " + shapeType);

			Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiDiagram = null;
			// Returns null when the owner refuses the shape type, so callers must check the
			// result.
			if (((Elrevia.Together.OpenAPI3.Model.Elements.Container)rwiOwner).canCreateChildReferenceCollection(shapeType, null))
			{
				rwiDiagram = ((Elrevia.Together.OpenAPI3.Model.Elements.Container)rwiOwner).createChildReferenceCollection(shapeType, null);
			}
			return rwiDiagram;
		}

		/// <summary>
		/// Internal method.
		/// Create generalizations.
		/// </summary>
		private static void createGeneralizationLinks()
		{
			Diagnostic.print("Creating generalization links");
			System.Collections.IEnumerator links = generalizations.Values.GetEnumerator();
			while (links.MoveNext())
			{
				try
				{
					XMIGeneralization xmiGeneralization = (XMIGeneralization)links.Current;
					Diagnostic.print("Creating generalization " + xmiGeneralization.getId());
					xmiGeneralization.createRwiElement();
				}
				catch (XMIException exception)
				{
					handlers.XMIErrorHandler xmiErrorHandler = new handlers.XMIErrorHandler();
					xmiErrorHandler.error(exception);
					Diagnostic.printError(exception);
				}
			}
		}
		/// <summary>
		/// Internal method.
		/// Create associations.
		/// </summary>
		private static void createAssociationLinks()
		{
			Diagnostic.print("Creating association links");
			System.Collections.IEnumerator links = associations.Values.GetEnumerator();
			while (links.MoveNext())
			{
				try
				{
					XMIAssociation xmiAssociation = (XMIAssociation)links.Current;
					Diagnostic.print("Creating associaiton " + xmiAssociation.ToString());
					xmiAssociation.createRwiElement();
				}
				catch (XMIException)
				{
				}
			}
		}
		/// <summary>
		/// Internal method.
		/// Create messages.
		/// </summary>
		private static void createMessages()
		{
			Diagnostic.print("Creating messages");
			System.Collections.IEnumerator links = messages.Values.GetEnumerator();
			while (links.MoveNext())
			{
				try
				{
					XMIMessage xmiMessage = (XMIMessage)links.Current;
					Diagnostic.print("Creating message ");
					xmiMessage.createRwiElement();
				}
				catch (XMIException exception)
				{
					handlers.XMIErrorHandler xmiErrorHandler = new handlers.XMIErrorHandler();
					xmiErrorHandler.error(exception);
					Diagnostic.printError(exception);
				}
			}
		}

		/// <summary>
		/// Internal method.
		/// Create transition.
		/// </summary>
		private static void createTransitions()
		{
			Diagnostic.print("Creating transitions");
			java.util.Enumeration links = transitions.elements();
			while (links.hasMoreElements())
			{
				try
				{
					XMITransition xmiTransition = (XMITransition)links.nextElement();
					Diagnostic.print("Creating transition ");
					xmiTransition.createRwiElement();
				}
				catch (XMIException exception)
				{
					handlers.XMIErrorHandler xmiErrorHandler = new handlers.XMIErrorHandler();
					xmiErrorHandler.error(exception);
					Diagnostic.printError(exception);
				}
			}
		}
		/// <summary>
		/// Internal method.
		/// Create dependencies
		/// </summary>
		private static void createDependencies()
		{
			Diagnostic.print("Creating dependencies");
			System.Collections.IEnumerator links = dependencies.Values.GetEnumerator();
			while (links.MoveNext())
			{
				try
				{
					XMIDependency xmiDependency = (XMIDependency)links.Current;
					Diagnostic.print("Creating dependency " + xmiDependency.getId());
					xmiDependency.createRwiElement();
					java.util.Enumeration stereotypes = getStereotypes(xmiDependency.getId());
					// getStereotypes returns null only for a null id, which would throw here; the
					// loop handles an empty enumeration.
					while (stereotypes.hasMoreElements())
					{
						XMIStereotype stereo = (XMIStereotype)stereotypes.nextElement();
						Elrevia.Together.OpenAPI3.Model.Elements.Entity real = ((XMIElementImpl)xmiDependency).getRwiElement();
						if (stereo != null && real != null)
						{
							Diagnostic.print("Setting stereotype " + stereo.getName() + " to " + ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) real).getPropertyValue("$name"));

							stereo.setStereotype(real);
							// Re-registers the id so that it maps to the element that was actually
							// created.
							addElement(xmiDependency.getId(), real);
						}
					}
				}
				catch (XMIException exception)
				{
					handlers.XMIErrorHandler xmiErrorHandler = new handlers.XMIErrorHandler();
					xmiErrorHandler.error(exception);
					Diagnostic.printError(exception);
				}
			}
		}
		/// <summary>
		/// Internal method
		/// Called after operation with diagrams
		/// </summary>
		/// <param name="element">element for store</param>
		public static void addDiagramSetFor(Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			if (diagramSetFor == null || element == null)
			{
				return ;
			}
			diagramSetFor.Add(element);
		}
		/// <summary>
		/// Internal method
		/// Called before every operation with the diagrams
		/// </summary>
		/// <param name="element">element for store</param>
		public static bool isDiagramSet(Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			if (diagramSetFor == null || element == null)
			{
				return false;
			}
			if (diagramSetFor.Contains(element))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Set replacement type for collision detectected.
		/// </summary>
		/// <param name="type">one of REPLACE/RENAME defines</param>
		public static void setReplacementType(int type)
		{
			// Only REPLACE and RENAME are kept; any other value, including ADD_CONTENT and
			// CANCEL_IMPORT, becomes NONE.
			if (REPLACE == type || RENAME == type)
			{
				replacementType = type;
			}
			else
			{
				replacementType = NONE;
			}
		}

		/// <summary>
		/// Return current replacement type.
		/// </summary>
		/// <returns>"active" replacement type or null</returns>
		public static int getReplacementType()
		{
			return replacementType;
		}

		/// <summary>
		/// This method is not supported in TJ.
		/// Returns the element itself.
		/// </summary>
		/// <param name="rwiElement">the old one</param>
		/// <param name="newMetaclass">the metaclass that rwiElement should be changed to (or most similar)</param>
		/// <returns>the new one</returns>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Entity changeMetaclass(Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiElement, System.String newMetaclass)
		{
			return rwiElement;
		}

		/// <summary>
		/// This method used when diagrams in XMI file
		/// do not supported by XMI Exchange
		/// </summary>
		public static void needJavaNature()
		{
			javaNatureNeeded = true;
		}
		/// <summary>
		/// Internal method
		/// Need for Java elements.
		/// </summary>
		public static bool skipJavaElements()
		{
			return javaElementsSkipped;
		}

		/// <summary>
		/// This method set Exporter Name. Used for correct linking
		/// to Java elements
		/// not supported in TJ.
		/// </summary>
		/// <param name="name">Exporter name</param>
		public static void setExporterName(System.String name)
		{
			exporterName = name;
		}
		/// <summary>
		/// This method set Exporter Version. Used for correct linking
		/// to Java elements
		/// not supported in TJ.
		/// </summary>
		/// <param name="version">Exporter version</param>
		public static void setExporterVersion(System.String version)
		{
			exporterVersion = version;
		}
		/// <summary>
		/// Internal method.
		/// </summary>
		/// <returns>Exporter name</returns>
		public static System.String getExporterName()
		{
			return exporterName;
		}
		/// <summary>
		/// Internal method.
		/// </summary>
		/// <returns>Exporter version</returns>
		public static System.String getExporterVersion()
		{
			return exporterVersion;
		}

		/// <summary>
		/// Internal method.
		/// Check if the file was exported by Rose with Java.
		/// </summary>
		public static bool isRoseCompatible()
		{
			bool result = false;
			// True only for the exact name and version strings listed here; a null name or version
			// gives false.
			if (("Together Edition for Visual Studio .NET").Equals(getExporterName()) || ("Together").Equals(getExporterName()))
			{
				if (("1.0.01").Equals(getExporterVersion()) || ("6.1.01").Equals(getExporterVersion()))
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Internal method.
		/// </summary>
		/// <param name="ref"></param>
		/// <param name="idref"></param>
		public static void addEmptyReference(XMIDiagramElement @ref, System.String idref)
		{
			// Null or empty ids are not stored, so setEmptyReferences never passes an empty id to
			// setDiagram.
			if (@ref == null || idref == null || idref.Length == 0)
			{
				return ;
			}
			emptyRefs[@ref] = idref;
		}
		/// <summary>
		/// Internal method.
		/// </summary>
		public static void setEmptyReferences()
		{
			System.Collections.IEnumerator keysEnumeration = emptyRefs.Keys.GetEnumerator();
			while (keysEnumeration.MoveNext())
			{
				XMIDiagramElement element = (XMIDiagramElement) keysEnumeration.Current;
				System.String value = (System.String) emptyRefs[element];
				element.setDiagram(value, 2);
			}
		}

		/// <summary>
		/// Internal method.
		/// </summary>
		public static void enterNode()
		{
			nodeDeep++;
		}

		/// <summary>
		/// Internal method.
		/// </summary>
		public static void leaveNode()
		{
			nodeDeep--;
		}

		/// <summary>
		/// Internal method.
		/// </summary>
		public static bool isInsideNode()
		{
			return (nodeDeep > 0);
		}
		
	}
}
