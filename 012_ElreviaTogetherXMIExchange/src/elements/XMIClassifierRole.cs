/*
 * Converts a Together "Object" entity to and from an XMI 1.1 UML ClassifierRole. On export, the
 * writer constructor captures the ID and the current diagram. writeXMI11Element then writes the
 * role's header, multiplicity and base classifier reference, and writeXMI11Content walks the child
 * entities, handing associations, flows and messages to the exporter and collecting dependencies
 * that are written after the role closes. On import, createRwiElement creates the Object,
 * setProperty routes the parsed attributes, and the base and multiplicity are applied through
 * setBase and setMultiplicity. getInstClass must run before writeXMI11Content, so that in
 * Rose-specific exports the dependency link already used as the base is skipped.
 */
namespace Elrevia.Together.XMIExchange.elements 
{

using System;
using com.ms.vjsharp.lang;
using java.util;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Features;
using Elrevia.Together.OpenAPI3.Model.Enums;

/**
 * Class XMIClassifierRole.
 */
public class XMIClassifierRole : XMIElementImpl 
{
	/// <summary>
	/// XMI tag names written with the UML prefix; the dotted forms name the nested multiplicity,
	/// base and message sections of the role.
	/// </summary>
	public const string CLASSIFIERROLE = "ClassifierRole";
	public const string CLASSIFIERROLE_MULTIPLICITY = "ClassifierRole.multiplicity";
	public const string CLASSIFIERROLE_BASE = "ClassifierRole.base";
	public const string CLASSIFIERROLE_MESSAGE = "ClassifierRole.message";

	/// <summary>
	/// Message IDs gathered during import, added only while _bAllowMessage is set and handed out by
	/// getMessages.
	/// </summary>
	private java.util.Vector     _vecMessageIDs;
	/// <summary>
	/// Holds whatever setReference received while references were allowed, even an empty string or
	/// a value given while myElement is null.
	/// </summary>
	private string              _strBaseElementID = null;
	/// <summary>
	/// Gate for setReference; setProperty switches it on only around the "base" attribute.
	/// </summary>
	private bool                _bAllowReference = false;
	private bool                _bAllowMessage = false;
	private bool                _bAllow = true;
	/// <summary>
	/// Dependency links that getInstClass identified as the base-class link; writeXMI11Content
	/// skips them in Rose-specific exports.
	/// </summary>
	private java.util.ArrayList _assocs;
	/// <summary>
	/// XMIDependency objects built in writeXMI11Content and written after the ClassifierRole end
	/// tag, as siblings of the role.
	/// </summary>
	private Vector              _dependencies;
	/// <summary>
	/// Diagram current when the role was constructed; writeXMI11Content uses it to detect
	/// deployment diagrams.
	/// </summary>
	private ReferenceCollection _currentDiagram;

	/**
	 * XMIClassifierRole constructor comment.
	 */
	public XMIClassifierRole() 
	{
		// Import-side constructor: it prepares the message list only; the export collections are
		// created by the writer constructor alone.
		_bAllow = true;
		_vecMessageIDs = new java.util.Vector();
		_bAllowReference = false;
		_bAllowMessage = false;
	}

	public XMIClassifierRole(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
	{
		_bAllow = true;
	
		Diagnostic.print("XMIClassifierRole " + diagram);
		myName = CLASSIFIERROLE;
		myID = XMI11Export.getModelID(myElement);
		// Captured here, at construction time, rather than read again later while writing.
		_currentDiagram = XMI11Export.getCurrentDiagram();
		_assocs = new java.util.ArrayList();
		_dependencies = new java.util.Vector();
		// Persistence data and tagged values are written during construction, before
		// writeXMI11Element is ever called.
		writePersistence();
		writeTaggedValues();
	}
	
	/** 
	 * implementation of the XMIElement interface.
	 * 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;java/lang/Exception;
	 */
	public override void writeXMI11Element()
	{
		XMIClassifierRole instance = this;
		base.writeXMI11Element();
		// When isRoseCompatible is false, nothing of the role itself is written; only the
		// base-class output above is produced.
		if (isRoseCompatible() == false){
			return;
		}
		if (XMI11Export.isExported(myElement)) {
			return;
		} 
		// Registering the element before writing it means any later call for the same element
		// stops at the check above.
		XMI11Export.addExportedElement(myElement, myID);			
		string strName = myElement.getPropertyValue("$name");
		Diagnostic.print("Writing out " + myName + ", name = " + strName + ", id = " + myID);		

		myWriter.writeStartTag("UML", myName);
		myWriter.writeAttribute("xmi.id", myID);
		myWriter.writeAttribute("name", strName, true);
		myWriter.writeAttribute("visibility", visibilityValue());
		myWriter.writeAttribute("isSpecification", isSpecificationValue());
		myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
		myWriter.writeAttribute("isActive", isActiveValue());
		writeStereotype();
		// Closes the start tag so that the nested multiplicity, base and content elements follow
		// inside it.
		myWriter.writeCloseBrasket();

		myWriter.writeStartTag("UML", CLASSIFIERROLE_MULTIPLICITY, true);
		XMIMultiplicity multi = null;
		// "1..*" is written only for a Rose-specific export whose $multiple_instance equals the
		// true property value; every other case writes "1", even for a multiple-instance object.
		if(XMI11Export.isRoseSpecificExport()
		   && StringImpl.equals(BooleanUtil.toPropertyValue(true), myElement.getPropertyValue("$multiple_instance"))){
			multi = new XMIMultiplicity(myWriter, "1..*");
		}
		else{
			multi = new XMIMultiplicity(myWriter, "1");
		}
		multi.writeXMI11Element();
		myWriter.writeEndTag("UML", CLASSIFIERROLE_MULTIPLICITY);		
 
		// Besides finding the base class, this fills _assocs, which writeXMI11Content reads
		// further down.
		Entity ent = instance.getInstClass();
		Diagnostic.print("Instantiated Class " + ent);
		string strEntId = null;
		if (ent != null){
			// A class outside the project is registered as out of scope under its element ID, so
			// the idref written below still has a registered target.
			if (!XMI11Export.isInProject(ent)){
				XMI11Export.addOutOfScopeElement(ent, XMI11Export.getElementID(ent));
			}
	    	strEntId = XMI11Export.getElementID(ent);
		} else {
			// With no instantiated class, Rose exports reference the ID returned by addDummyClass;
			// other exports leave strEntId null and pass that to xmi.idref.
			if (XMI11Export.isRoseSpecificExport()) {
				strEntId = XMI11Export.addDummyClass();
			}	
		}

		myWriter.writeStartTag("UML", CLASSIFIERROLE_BASE, true);
		// Unisys exports use the qualified Foundation.Core.Classifier tag with no UML prefix; all
		// others use UML:Classifier.
		if(XMI11Export.isUnisysExport()){
			myWriter.writeStartTag("Foundation.Core.Classifier");
			myWriter.writeAttribute("xmi.idref", strEntId);
			myWriter.writeCloseBrasket(true);
		}
		else{
			myWriter.writeStartTag("UML", "Classifier");
			myWriter.writeAttribute("xmi.idref", strEntId);
			myWriter.writeCloseBrasket(true);
		}
		myWriter.writeEndTag("UML", CLASSIFIERROLE_BASE);
		// Content goes inside the role element, so any Unisys message references from
		// writeMessages land within it.
		writeXMI11Content();
		myWriter.writeEndTag("UML", myName);

		// Dependencies gathered by writeXMI11Content are written only after the role's end tag.
		for (int i=0; i < _dependencies.size(); i++){
			 ((XMIDependency)_dependencies.elementAt(i)).writeXMI11Element();
		}
   	} 

	/// <summary>
	/// Scans the direct children for a Dependency Link whose first Supplier participant is an
	/// EcoClass or Interface, returns the first such supplier and records its link in _assocs;
	/// returns null when no link qualifies.
	/// </summary>
	private Entity getInstClass()
	{
		Entity instClass = null;
		EntityEnumeration enum__0 = ((Container)myElement).childEntities();
		while (enum__0.hasMoreElements()) {
			Entity ent = (Entity)enum__0.next();

			string MClassName = ent.getUniqueName().getMetaclass();

			if (StringImpl.equals("Dependency Link", MClassName)){
				ElementEnumeration enum2 = ((Link)ent).participants("Supplier");
				if (enum2.hasMoreElements()){
				    instClass = (Entity)enum2.next();
					// Only the first supplier of each link is examined; a non-class supplier is
					// cleared so the scan moves on to the next link.
					if (StringImpl.equals("EcoClass", instClass.getUniqueName().getMetaclass()) ||
						StringImpl.equals("Interface", instClass.getUniqueName().getMetaclass())){
						_assocs.add(ent);
						Diagnostic.print("Found baseClass: " + instClass.getPropertyValue("$name"));
						break;
					}
					else{
						Diagnostic.print("NOT Found baseClass");
						instClass = null;
					}
				}
			}
		}
		return instClass;
	}

	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;Elrevia/Together/XMIExchange/util/XMIException;
	 */
	public override Entity createRwiElement(Entity parent)
	{
		// myElement is cleared first, so a null parent returns null and also leaves myElement
		// null.
		Diagnostic.print("Creating object ");
		myElement = null;
		if(parent != null){   
			Diagnostic.print("Parent " + parent.getUniqueName().getMetaclass() + " " + parent.getPropertyValue("$name"));
		}else{
			Diagnostic.print("Parent null, cannot create Object");
			return null;
		}
		// Throws instead of returning null when the parent refuses an "Object" child.
		if(((Container)parent).canCreateChildEntity("Object", null)){
			myElement = ((Container)parent).createChildEntity("Object", null);
		} else {
			throw new XMIException("xmi.import.error.cannot.create", "Object");
		}
	
		if(myElement != null){
			Diagnostic.print(((Element)myElement).getUniqueName().getMetaclass() + " '" + myElement.getPropertyValue("$name") + "' created successfully");
		}else {
			Diagnostic.print("Failed to create RwiElement");
		}
		return myElement;
	}
	
	/** Sets a specified property. */
	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;Elrevia/Together/XMIExchange/util/XMIException;
	 */
	public override Entity setProperty(string name,
	                        string value)
	{
		// Name must be non-empty and value non-null; an empty value is accepted and only ignored
		// by the xmi.id branch.
		if(name == null || StringImpl.length(name) == 0 || value == null) {
			throw new XMIException("xmi.import.error.cannot.set.property", name);
		}

		if(StringImpl.equals("xmi.id", name) && StringImpl.length(value) != 0){
			myID = value;
			XMI11Import.addElement(value, myElement);

		/* The properties below are only for this class and its descendants */
		} else if(StringImpl.equals("name", name)){
			// setRwiName may hand back a different entity, so the old-to-new swap is reported to
			// XMI11Import.
			Entity old = myElement;
			myElement = XMIAbstractElement.setRwiName(myElement, value);
			XMI11Import.replaceElement(old, myElement);

		} else if(StringImpl.equals("isActive", name) 
				  && StringImpl.equals("true", value)){
			( (PropertyMap) myElement).setPropertyValue("$active", BooleanUtil.toPropertyValue(true) );

		} else if(StringImpl.equals("base",name)){
			// Reference reading is enabled just for this call, so that setReference records the
			// base, and disabled again afterwards.
			allowReference(true);
			setReference(value);
			allowReference(false);

		} else if(StringImpl.equals("stereotype", name) && myID != null) {
			XMI11Import.addStereotypeSeeks(myID, value);
		}

		return myElement;
   	} 

	/** 
	 * Set flag for parser if references to other element should be read from xmi.
	 * 
	 * @param allow boolean
	 */
	public virtual void allowReference(bool allow){
		_bAllowReference = allow;
	}

	/** 
	 * Set the attribute reference, throws exception in derived classes.
	 * 
	 * @param reference java.lang.String
	 * @exception Elrevia.Together.XMIExchange.util.XMIException The exception description.
	 */
	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;Elrevia/Together/XMIExchange/util/XMIException;
	 */
	public override void setReference(string reference)
	{
		// While references are disallowed the call returns with no effect and no exception.
		if (_bAllowReference){
			_strBaseElementID = reference;
			if(reference != null && StringImpl.length(reference) != 0 && myElement != null){
				// Only registers this role and the referenced ID with XMI11Import.addBase; no link
				// is created here.
				XMI11Import.addBase(this, reference);
			}
		}
	}

	/** 
	 * Set flag for parser if messages should be read from xmi.
	 * 
	 * @param allow boolean
	 */
	public virtual void allowMessage(bool allow){
		_bAllowMessage = allow;
	}

	/** 
	 * Add a message to the list references, throws exception in superclasses if messages are not allowed.
	 * 
	 * @param reference java.lang.String
	 * @exception Elrevia.Together.XMIExchange.util.XMIException The exception description.
	 */
	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;Elrevia/Together/XMIExchange/util/XMIException;
	 */
	public virtual void addMessage(string messageID) 
	{
		// Messages given while messages are disallowed are silently dropped.
		if (_bAllowMessage){
			_vecMessageIDs.addElement(messageID);
		}

	}

	/** 
	 * Return a vector of all message references. 
	 * 
	 * @return java.util.Vector
	 */
	public virtual Vector getMessages() 
	{
		// Returns the same vector instance, so changes made by the caller show up in this role.
		return _vecMessageIDs;
	}

	/** 
	 * Set base of a classifier role.
	 * 
	 * @param rwiClass Elrevia.Together.OpenAPI3.Model.Elments.Entity
	 * @exception Elrevia.Together.XMIExchange.util.XMIException The exception description.
	 */
	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;Elrevia/Together/XMIExchange/util/XMIException;
	 */
	public virtual void setBase(Entity rwiBase){ 
		Diagnostic.print("Set base to " + rwiBase);

		// A null base is ignored without error.
		if(rwiBase == null){
			return;
		}

		// myElement is reloaded from the import registry by myID; if nothing is registered under
		// that ID, this throws.
		myElement = XMI11Import.getElement(myID);
		if (myElement == null) {
			throw new XMIException("xmi.import.error.cannot.set.base.for", "", "Object", myID);
		}
		Entity template = ((Element)myElement).getModel().createEntityTemplate();
		string idClient;
		string idSupplier;

		// Client and Supplier are the numeric unique-name IDs as decimal strings, e.g. an ID of 42
		// becomes "42"; the resulting Dependency Link is the same shape that getInstClass reads on
		// export.
		idClient = new java.lang.Integer(((Element)myElement).getUniqueName().getID()).ToString();
		idSupplier = new java.lang.Integer(((Element)rwiBase).getUniqueName().getID()).ToString();

		template.setPropertyValue("Client", idClient);
		template.setPropertyValue("Supplier", idSupplier);
			
		if(((Container)myElement).canCreateChildEntity("Dependency Link",template)){
			Entity rwiDepLink = ((Container)myElement).createChildEntity("Dependency Link",template);
			Diagnostic.print("Set base completed");
		} else {
			throw new XMIException("xmi.import.error.cannot.set.property2", "Supplier", ((PropertyMap)rwiBase).getPropertyValue("$name"));
		}
	}

	/** 
	 * Set the cardinality of a classifier role, e.g. multi instance
	 * 
	 * @param cardinality java.lang.String
	 * @exception Elrevia.Together.XMIExchange.util.XMIException The exception description.
	 */
	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;Elrevia/Together/XMIExchange/util/XMIException;
	 */
	public override void setMultiplicity(string cardinality){
		// Only "1..*" and "0..*" set $multiple_instance; "1", "0..1" and any other value leave it
		// unchanged. Export writes "1..*" back for such objects.
		if(StringImpl.equals("1..*", cardinality) || StringImpl.equals("0..*", cardinality)){
			if(myElement.canSetPropertyValue("$multiple_instance", BooleanUtil.toPropertyValue(true))){
				myElement.setPropertyValue("$multiple_instance", BooleanUtil.toPropertyValue(true));
			} else {
				throw new XMIException("xmi.import.error.cannot.set.property", "$multiple_instance");
			}
		}
	}

	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;java/lang/Exception;
	 */
	private void writeMessages(Entity modelElement)
	{
		XMIClassifierRole instance = this;
		Diagnostic.print("writeMessages");
		// A new association role is built for each activation, nested ones included, and the
		// messages found under it refer to its ID.
		XMIAssociationRole assocRole = new XMIAssociationRole(myWriter, modelElement, null);
		string assocRoleID = assocRole.getId();
		EntityEnumeration enum__0 = ((Container)modelElement).childEntities();

		while (enum__0.hasMoreElements()) {
			Entity ent = (Entity)enum__0.next();
			string MClassName = ent.getUniqueName().getMetaclass();
			Diagnostic.print("writeMessages " + MClassName);
			if (StringImpl.equals("Message Link", MClassName)){
				Diagnostic.print("writeMessages Found Message");
				XMIMessage message = new XMIMessage(myWriter, ent, myDiagram, assocRoleID);				
				// Messages go to the role's diagram when there is one, otherwise to the exporter's
				// global list.
				if (myDiagram != null){
					myDiagram.addMessage(message);
				}else{
					XMI11Export.addMessage(message);
				}
				// Only Unisys exports also write an inline ClassifierRole.message idref to each
				// message.
				if(XMI11Export.isUnisysExport()){
					myWriter.writeStartTag("UML", CLASSIFIERROLE_MESSAGE, true);
					myWriter.writeStartTag("Behavioral_Elements.Collaborations.Message");
					myWriter.writeAttribute("xmi.idref", message.getId());
					myWriter.writeCloseBrasket(true);
					myWriter.writeEndTag("UML", CLASSIFIERROLE_MESSAGE);
				}
			} else if(StringImpl.equals("Activation", MClassName)){
				Diagnostic.print("writeMessages Found Activation");
				// Recurses into nested activations, so messages at any depth are found.
				instance.writeMessages(ent);
			}
		}
	}

	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;java/lang/Exception;
	 */
	public virtual void writeXMI11Content()
	{
		XMIClassifierRole instance = this;
		EntityEnumeration enum__0 = ((Container)myElement).childEntities();
		while (enum__0.hasMoreElements()) {
			Entity ent = (Entity)enum__0.next();
			string MClassName = ent.getUniqueName().getMetaclass();
	
			Diagnostic.print("Next child, type = " + MClassName);
	
			// Associations and aggregations are handed to the exporter rather than written inside
			// the role.
			if (StringImpl.equals("EcoAssociation Link", MClassName) ||
				StringImpl.equals("Aggregates Link", MClassName)){
				XMIAssociation assoc = new XMIAssociation(myWriter, ent, myDiagram);
				XMI11Export.addAssociation(assoc);
			} else if (StringImpl.equals("Activation", MClassName)){
				instance.writeMessages(ent);
			} else if (StringImpl.equals("Dependency Link", MClassName)){
				if (XMI11Export.isRoseSpecificExport() && StringImpl.equals("Deployment Diagram", _currentDiagram.getUniqueName().getMetaclass())){
			    	//Association Roles of Classifier Roles are not possible.
					//But they are neccessary to be able to import a Classifier Role's base-class in Rose.
					continue;
			    }
				// In Rose-specific exports the base-class link found by getInstClass is skipped,
				// because the base is already written as ClassifierRole.base.
				if (_assocs.contains(ent) && XMI11Export.isRoseSpecificExport()){
					continue;
				}
				XMIDependency depend = new XMIDependency(myWriter, ent, myDiagram);
				_dependencies.addElement(depend);
			}
			// This is a separate if, not an else-if, so every child is also checked for Object
			// Flow; non-TCC exports record it as incompatible instead of writing it.
			if(StringImpl.equals("Object Flow", MClassName)){
				if(XMI11Export.isTCCSpecificExport() == false){
					XMI11Export.addIncompatibleElement(ent, null);
				}else{
					XMI11Export.addFlow(new XMIFlow(myWriter, ent, myDiagram));
				}
			}
		}
	}
}
}
