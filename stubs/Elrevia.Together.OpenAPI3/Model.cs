// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), model namespaces: the host's
// model, kept in memory. Elements have a metaclass, a name, further properties and a parent; each has a
// unique name (a number and a text), which finds it again. Entities are the model's elements (a link's
// participants are its "Client" and "Supplier"); a diagram is a reference collection below its entity,
// holding references to the entities it shows, each reference below its parent reference. Changes made
// in a transaction are gathered in the model's delta and handed to the listeners when it ends. Whoever
// plays the host (an example or a test) builds the model through MemoryModel and publishes it with
// ModelAccess.setInstance. The elements of a metaclass that a loaded module registered performers for
// are theirs: their declared properties, deletion, link participants and children (Performers.cs).
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Model.Utils.FQName;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public interface PropertyMap
	{
		/// <summary>Null for a property the element does not have; "$metaclass" and "$name" are
		/// the element's metaclass and name.</summary>
		string getPropertyValue(string sName);
		Property setPropertyValue(string sName, string sValue);
		bool canSetPropertyValue(string sName, string sValue);
		bool hasProperty(string sName);
		bool hasPropertyValue(string sName, string sValue);
		Property getProperty(string sName);
		/// <summary>The element's properties: each value of each property.</summary>
		PropertyEnumeration properties();
		/// <summary>The values of one property (several when values were added to it).</summary>
		PropertyEnumeration properties(string sName);
		bool canAddProperty(string sName, string sValue);
		/// <summary>Adds a value to a property that holds several.</summary>
		Property addProperty(string sName, string sValue);
	}

	public interface UniqueName
	{
		string getMetaclass();
		int getID();
		/// <summary>The unique name's text, which Model.findElement takes.</summary>
		string getUin();
		/// <summary>The element's name.</summary>
		string getName();
		/// <summary>The name of the project the element is in.</summary>
		string getDomain();
	}

	public interface Element : PropertyMap
	{
		UniqueName getUniqueName();
		/// <summary>The entity the element is in: a reference's is its diagram.</summary>
		Entity getParent();
		Model getModel();
		/// <summary>Whether the element is kept in source code (classes, interfaces and their members).</summary>
		bool IsSourceCodeElement();
		/// <summary>2 an entity, 3 a diagram (reference collection), 4 a reference.</summary>
		int getElementType();
		bool isDeleted();
		bool canDelete();
		void delete();
	}

	public interface Entity : Element
	{
		object getObjectPropertyValue(string sName);
		void setObjectPropertyValue(string sName, object objValue);
		ReferenceCollectionEnumeration childReferenceCollections();
		/// <summary>The entities directly below this one.</summary>
		EntityEnumeration children();
		EntityEnumeration childEntities();
		bool canCreateChildEntity(string sMetaclass, Entity objTemplate);
		Entity createChildEntity(string sMetaclass, Entity objTemplate);
		/// <summary>A link's participants in the role (none for other entities).</summary>
		ElementEnumeration participants(string sRole);
		bool canCreateChildReferenceCollection(string sMetaclass, Entity objTemplate);
		ReferenceCollection createChildReferenceCollection(string sMetaclass, Entity objTemplate);
	}

	/// <summary>An entity holding others (Entity's childEntities, createChildEntity: a link when the
	/// template names its "Client" and "Supplier" by their unique names' ids).</summary>
	public interface Container : Entity
	{
	}

	public interface Participant
	{
		string getRole();
		Element getElement();
	}

	/// <summary>An entity that links others: its participants by role.</summary>
	public interface Link : Entity
	{
		ParticipantEnumeration getParticipants();
		StringEnumeration participantRoles();
		int getParticipantCount();
		bool canSetParticipant(string sRole, Element objOld, Element objNew);
		/// <summary>The participant of the role that is objOld becomes objNew.</summary>
		void setParticipant(string sRole, Element objOld, Element objNew);
	}

	/// <summary>An element with references below it.</summary>
	public interface ReferenceContainer : Element
	{
		/// <summary>The references directly below this one.</summary>
		ReferenceEnumeration references();
		/// <summary>Shows the entity below this one (on a diagram, at its top level); the template carries the
		/// reference's properties.</summary>
		Reference addReference(Entity objEntity, Reference objTemplate);
	}

	public interface Reference : ReferenceContainer
	{
		Entity getEntity();
		Reference getParentReference();
		bool IsCut();
	}

	/// <summary>A diagram: the references it shows; it is an entity of the model too.</summary>
	public interface ReferenceCollection : Reference, Entity
	{
		Reference FindReferenceForOrigin(Entity objEntity);
		ReferenceEnumeration FindReferencesForOrigin(Entity objEntity);
	}

	/// <summary>What a transaction changed: the ids of new, changed and deleted elements.</summary>
	public interface ModelDelta
	{
		bool isTotalUpdateRequired();
		IdEnumeration getNewElements();
		IdEnumeration getChangedElements();
		IdEnumeration getDeletedElements();
		ElementDeltaDetailEnumeration getChangedElementsDetail();
	}

	/// <summary>A value of an element's property.</summary>
	public interface Property
	{
		string getName();
		string getValue();
		Element getElement();
		/// <summary>Sets the element's property to a new value.</summary>
		void setValue(string sValue);
		/// <summary>The properties of a structured value (null for a plain text).</summary>
		PropertyMap getSubproperties();
	}

	public class ElementDeltaDetail
	{
		public ElementDeltaDetail(int nElementId, ElementDeltaDetailType enType, object objDetail)
		{
			ElementId = nElementId;
			DetailType = enType;
			Detail = objDetail;
		}

		public int ElementId { get; private set; }
		public ElementDeltaDetailType DetailType { get; private set; }
		public object Detail { get; private set; }
	}

	public class PropertyChangedDetail
	{
		public PropertyChangedDetail(string sPropertyName) { PropertyName = sPropertyName; }

		public string PropertyName { get; private set; }
	}

}

namespace Elrevia.Together.OpenAPI3.Model.Enums
{
	public interface Enumeration
	{
		bool hasMoreElements();
	}

	public class ModelEnumeration : Enumeration
	{
		private readonly IList m_items;
		private int m_next;

		public ModelEnumeration(IList items) { m_items = items; }

		public bool hasMoreElements() { return m_next < m_items.Count; }

		public int getCount() { return m_items.Count; }
		public object nextElement() { return nextItem(); }

		protected object nextItem() { return m_items[m_next++]; }
	}

	public class ElementEnumeration : ModelEnumeration
	{
		public ElementEnumeration(IList items) : base(items) { }
		public Element next() { return (Element)nextItem(); }
	}

	public class ReferenceEnumeration : ModelEnumeration
	{
		public ReferenceEnumeration(IList items) : base(items) { }
		public Reference next() { return (Reference)nextItem(); }
	}

	public class ReferenceCollectionEnumeration : ModelEnumeration
	{
		public ReferenceCollectionEnumeration(IList items) : base(items) { }
		public ReferenceCollection next() { return (ReferenceCollection)nextItem(); }
	}

	public class ParticipantEnumeration : ModelEnumeration
	{
		public ParticipantEnumeration(IList items) : base(items) { }
		public Participant next() { return (Participant)nextItem(); }
	}

	public class IdEnumeration : ModelEnumeration
	{
		public IdEnumeration(IList items) : base(items) { }
		public int next() { return (int)nextItem(); }
	}

	public class EntityEnumeration : ModelEnumeration
	{
		public EntityEnumeration(IList items) : base(items) { }
		public Entity next() { return (Entity)nextItem(); }
	}

	public class UniqueNameDescriptorEnumeration : ModelEnumeration
	{
		public UniqueNameDescriptorEnumeration(IList items) : base(items) { }
		public UniqueNameDescriptor next() { return (UniqueNameDescriptor)nextItem(); }
	}

	public class PropertyEnumeration : ModelEnumeration
	{
		public PropertyEnumeration(IList items) : base(items) { }
		public Property next() { return (Property)nextItem(); }
	}

	public class StringEnumeration : ModelEnumeration
	{
		public StringEnumeration(IList items) : base(items) { }
		public string next() { return (string)nextItem(); }
	}

	public class ElementDeltaDetailEnumeration : ModelEnumeration
	{
		public ElementDeltaDetailEnumeration(IList items) : base(items) { }
		public ElementDeltaDetail next() { return (ElementDeltaDetail)nextItem(); }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public interface Model
	{
		/// <summary>The unique name of the model's root.</summary>
		UniqueName getUniqueName();
		/// <summary>A detached reference that carries properties for a reference to be added.</summary>
		Reference createReferenceTemplate();
		/// <summary>Null when no element has this unique name.</summary>
		Element findElement(string sUniqueName);
		Element findElement(int nID);
		Model getModel();
		TransactionHelper getTransactionHelper();
		/// <summary>What the last transaction changed.</summary>
		ModelDelta getModelDelta();
		IModelClipboard getModelClipboard();
		IFQNHelper getFQNHelper();
		/// <summary>The element changed outside the model (in its source): its children are read anew
		/// through its performers, and the diagrams are told.</summary>
		void ProcessExternalChanges(int nID);
		/// <summary>Everything may have changed outside the model: the diagrams are built anew.</summary>
		void ForceTotalUpdate();
		/// <summary>The model's projects and all below them are dropped (the solution closes).</summary>
		void ClearContent();
		/// <summary>A detached entity that carries properties for the element an action creates.</summary>
		Entity createEntityTemplate();
		Entity createReferenceCollectionTemplate();
	}

	public class ModelAccess
	{
		private static Model s_model;

		public static Model getInstance() { return s_model; }

		public static void setInstance(Model objModel) { s_model = objModel; }
	}

	/// <summary>Metaclass names and their kinds.</summary>
	public class Metaclass
	{
		public static bool IsClass(string sMetaclass) { return "Class".Equals(sMetaclass); }
		public static bool IsInterface(string sMetaclass) { return "Interface".Equals(sMetaclass); }
		public static bool IsOperation(string sMetaclass) { return "Operation".Equals(sMetaclass); }
		public static bool IsPackage(string sMetaclass) { return "Package".Equals(sMetaclass); }
		public static bool IsGeneralization(string sMetaclass) { return "Generalization Link".Equals(sMetaclass); }
		public static bool IsImplementation(string sMetaclass) { return "Implementation Link".Equals(sMetaclass); }
		/// <summary>The object framework's elements (009's), whose metaclasses begin with "Eco".</summary>
		public static bool IsEcoElement(string sMetaclass) { return sMetaclass != null && sMetaclass.StartsWith("Eco"); }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Enums
{
	public enum ElementDeltaDetailType
	{
		PropertiesChanged,
	}
}

namespace Elrevia.Together.OpenAPI3.Model
{
	/// <summary>The host's model in memory. Entities are made with addElement (links with addLink),
	/// diagrams with addDiagram, and the diagram's references with addReference; the model's root is
	/// the parent of its projects.</summary>
	public class MemoryModel : Elements.Model, TransactionHelper
	{
		private readonly Hashtable m_elements = new Hashtable();
		private readonly Hashtable m_ids = new Hashtable();
		private readonly Element m_root;
		private int m_lastId;
		private int m_transactionDepth;
		private ArrayList m_new = new ArrayList(), m_changed = new ArrayList(), m_deleted = new ArrayList(), m_details = new ArrayList();
		private ModelDelta m_lastDelta = new Delta(new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), false);
		private readonly IModelClipboard m_clipboard;
		private readonly IFQNHelper m_fqnHelper = new FQNHelper();
		// What performers made: each element's source object by id, the elements by descriptor text.
		private readonly Hashtable m_sources = new Hashtable(), m_described = new Hashtable();
		private bool m_totalUpdate;
		private int m_dropping;
		// The model providers of the modules loaded, whose performers the model's elements are handed to.
		internal readonly ModelProviders ModelProviders = new ModelProviders();

		public MemoryModel()
		{
			m_root = new MemoryEntity(this, null, "Model", "Model");
			m_clipboard = new MemoryClipboard(this);
		}

		/// <summary>Raised when a transaction has ended, with the model's delta holding its changes.</summary>
		public event EventHandler TransactionEnded;

		/// <summary>Adds an entity under the given parent (the root when null); a project with its
		/// package diagram.</summary>
		public Element addElement(Element objParent, string sMetaclass, string sName)
		{
			BeginTransaction();
			try
			{
				MemoryEntity entity = new MemoryEntity(this, objParent ?? m_root, sMetaclass, sName);
				if ("Project".Equals(sMetaclass))
					entity.createChildReferenceCollection("Package Diagram", null);
				return entity;
			}
			finally
			{
				EndTransaction();
			}
		}

		/// <summary>Adds a link entity from the client to the supplier under the given parent.</summary>
		public Link addLink(Element objParent, string sMetaclass, Entity objClient, Entity objSupplier)
		{
			BeginTransaction();
			try
			{
				MemoryEntity link = new MemoryEntity(this, objParent ?? m_root, sMetaclass, sMetaclass);
				link.m_participants.Add(new MemoryParticipant("Client", objClient));
				link.m_participants.Add(new MemoryParticipant("Supplier", objSupplier));
				return link;
			}
			finally
			{
				EndTransaction();
			}
		}

		/// <summary>Adds a diagram: an entity of the diagram's metaclass under the parent, and its
		/// reference collection.</summary>
		public ReferenceCollection addDiagram(Element objParent, string sMetaclass, string sName)
		{
			return ((Entity)addElement(objParent, sMetaclass, sName)).createChildReferenceCollection(sMetaclass, null);
		}

		/// <summary>Shows the entity on the diagram: a reference to it below the parent reference (the
		/// diagram itself when null).</summary>
		public Reference addReference(ReferenceCollection objDiagram, Reference objParent, Entity objEntity)
		{
			BeginTransaction();
			try
			{
				return new MemoryReference(this, (MemoryReference)(objParent ?? objDiagram), (MemoryEntity)objEntity);
			}
			finally
			{
				EndTransaction();
			}
		}

		public Element findElement(string sUniqueName)
		{
			return sUniqueName == null ? null : (m_elements[sUniqueName] ?? m_described[sUniqueName]) as Element;
		}

		public Element findElement(int nID) { return m_ids[nID] as Element; }

		/// <summary>The entity of this name directly below the parent (the root when null).</summary>
		public Element findChild(Element objParent, string sName)
		{
			foreach (MemoryElement child in ((MemoryElement)(objParent ?? m_root)).m_children)
				if (child is Entity && sName == child.getPropertyValue("$name"))
					return child;
			return null;
		}

		public Elements.Model getModel() { return this; }
		public TransactionHelper getTransactionHelper() { return this; }
		public ModelDelta getModelDelta() { return m_lastDelta; }
		public IModelClipboard getModelClipboard() { return m_clipboard; }
		public UniqueName getUniqueName() { return m_root.getUniqueName(); }
		/// <summary>A detached reference (to a detached entity) that carries properties for the reference to add.</summary>
		public Reference createReferenceTemplate() { return new MemoryReference(this, null, new MemoryEntity(this, null, "Template", null), null, "Template"); }
		public Entity createEntityTemplate() { return new MemoryEntity(this, null, "Template", null); }
		public Entity createReferenceCollectionTemplate() { return new MemoryEntity(this, null, "Template", null); }
		public IFQNHelper getFQNHelper() { return m_fqnHelper; }

		public void ProcessExternalChanges(int nID)
		{
			MemoryEntity entity = findElement(nID) as MemoryEntity;
			if (entity == null)
				return;
			BeginTransaction();
			try
			{
				readChildren(entity, PerformerMap.ACTION_OPENNODECHILDS);
				readChildren(entity, PerformerMap.ACTION_OPENLINKCHILDS);
				noteChanged(entity, "$name");
				foreach (MemoryElement reference in entity.m_references)
					noteChanged(reference, "$name");
			}
			finally
			{
				EndTransaction();
			}
		}

		public void ClearContent()
		{
			m_dropping++;
			try
			{
				foreach (MemoryElement child in new ArrayList(((MemoryElement)m_root).m_children))
					child.delete();
			}
			finally
			{
				m_dropping--;
			}
		}

		public void ForceTotalUpdate()
		{
			BeginTransaction();
			m_totalUpdate = true;
			EndTransaction();
		}

		/// <summary>The source object a performer made the element for (a reference's, its entity's).</summary>
		public object getSourceObject(Element objElement)
		{
			Reference reference = objElement as Reference;
			Element element = reference != null && !(reference is ReferenceCollection) ? reference.getEntity() : objElement;
			return element == null ? null : m_sources[element.getUniqueName().getID()];
		}

		/// <summary>Has the create performer make an element of the metaclass below the parent, then
		/// makes the model element its descriptor names (null when the performer makes none).</summary>
		public Entity createThrough(Performer objPerformer, Entity objParent, string sMetaclass, Entity objTemplate)
		{
			PerformerInput input = PerformerHost.Input(null, objParent, objTemplate);
			input.setData(PerformerMap.DATA_METACLASS, sMetaclass);
			BeginTransaction();
			try
			{
				return elementFor(objPerformer, (MemoryEntity)objParent, PerformerHost.Perform(objPerformer, PerformerMap.PERFORM_SET, input) as UniqueNameDescriptor);
			}
			finally
			{
				EndTransaction();
			}
		}

		/// <summary>The element the descriptor names below the parent: the one made for its source object
		/// before (else for its unique name, unless that one was made for another source object: an element
		/// renamed since keeps its old unique name here), or a new one (a link with the participants it
		/// gives); the performer is told its id.</summary>
		private Entity elementFor(Performer objPerformer, MemoryEntity objParent, UniqueNameDescriptor objDescriptor)
		{
			if (objDescriptor == null)
				return null;
			object source = objDescriptor.getSourceCodeObject();
			MemoryEntity entity = madeFor(source);
			if (entity == null)
			{
				entity = m_described[objDescriptor.getUin()] as MemoryEntity;
				if (entity != null && source != null && m_sources[entity.getID()] != null)
					entity = null;
			}
			if (entity == null || entity.m_deleted)
			{
				entity = new MemoryEntity(this, objParent, objDescriptor.getMetaclass(), objDescriptor.getName() ?? "");
				Participants participants = objDescriptor.getParticipants();
				for (int i = 0; i < participants.Count; i++)
					entity.m_participants.Add(new MemoryParticipant(participants.getRole(i), findElement(participants.getId(i))));
			}
			m_described[objDescriptor.getUin()] = entity;
			m_sources[entity.getID()] = source;
			objPerformer.afterPerform(entity, entity.getID());
			return entity;
		}

		/// <summary>The element a performer made for the source object (null when none).</summary>
		public Element findMadeFor(object objSource) { return madeFor(objSource); }

		/// <summary>The live entity made before for the source object (under another unique name when
		/// the source was renamed since).</summary>
		private MemoryEntity madeFor(object objSource)
		{
			foreach (DictionaryEntry entry in m_sources)
				if (objSource != null && objSource.Equals(entry.Value) && m_ids[entry.Key] is MemoryEntity)
					return (MemoryEntity)m_ids[entry.Key];
			return null;
		}

		/// <summary>The entity's children that its performer for the action lists are made, or kept when
		/// made before. (What the source no longer has stays: the model drops an element when it is
		/// deleted through it.)</summary>
		private void readChildren(MemoryEntity objEntity, int nAction)
		{
			Performer performer = PerformerHost.Find(nAction, objEntity.getMetaclass(), null);
			UniqueNameDescriptorEnumeration descriptors = performer == null ? null : PerformerHost.Perform(performer, PerformerMap.PERFORM_GET, PerformerHost.Input(null, objEntity, null)) as UniqueNameDescriptorEnumeration;
			while (descriptors != null && descriptors.hasMoreElements())
				elementFor(performer, objEntity, descriptors.next());
		}

		public void BeginTransaction() { m_transactionDepth++; }

		/// <summary>Ends a transaction; the outermost one hands its changes on as the model's delta.</summary>
		public void EndTransaction()
		{
			if (--m_transactionDepth > 0)
				return;
			m_lastDelta = new Delta(m_new, m_changed, m_deleted, m_details, m_totalUpdate);
			m_totalUpdate = false;
			m_new = new ArrayList(); m_changed = new ArrayList(); m_deleted = new ArrayList(); m_details = new ArrayList();
			if (TransactionEnded != null)
				TransactionEnded(this, EventArgs.Empty);
		}

		public bool ExecuteBatchProcess(MultiStageBatchActionProcessor objProcessor, int nStages)
		{
			BeginTransaction();
			try
			{
				for (int i = 0; i < nStages; i++)
				{
					BatchActionResult result = objProcessor.ProcessStage(i);
					if (result == BatchActionResult.FAILURE || result == BatchActionResult.ERROR || result == BatchActionResult.STOP_BATCH)
						return false;
				}
				return true;
			}
			finally
			{
				EndTransaction();
			}
		}

		public bool ExecuteBatchProcess(BatchActionProcessor objProcessor)
		{
			BeginTransaction();
			try
			{
				return objProcessor.ProcessElement(null) == BatchActionResult.SUCCESS;
			}
			finally
			{
				EndTransaction();
			}
		}

		public bool ExecuteBatchProcess(IdEnumeration ids, BatchActionProcessor objProcessor)
		{
			bool bAll = true;
			BeginTransaction();
			try
			{
				while (ids.hasMoreElements())
				{
					BatchActionResult result = objProcessor.ProcessElement(findElement(ids.next()));
					if (result == BatchActionResult.STOP_BATCH)
						return false;
					bAll &= result == BatchActionResult.SUCCESS || result == BatchActionResult.UNPROCESSED;
				}
				return bAll;
			}
			finally
			{
				EndTransaction();
			}
		}

		// Each change is in a transaction: the one running, or one of its own (elements are made in
		// their maker's, so they are whole when the delta is handed on).
		private void noteNew(MemoryElement objElement)
		{
			m_new.Add(objElement.getID());
		}

		private void noteChanged(MemoryElement objElement, string sProperty)
		{
			BeginTransaction();
			if (!m_changed.Contains(objElement.getID()))
				m_changed.Add(objElement.getID());
			m_details.Add(new ElementDeltaDetail(objElement.getID(), ElementDeltaDetailType.PropertiesChanged, new PropertyChangedDetail(sProperty)));
			EndTransaction();
		}

		private void noteDeleted(MemoryElement objElement)
		{
			m_elements.Remove(objElement.getUin());
			m_ids.Remove(objElement.getID());
			m_sources.Remove(objElement.getID());
			foreach (DictionaryEntry entry in new Hashtable(m_described))
				if (entry.Value == objElement)
					m_described.Remove(entry.Key);
			m_deleted.Add(objElement.getID());
		}

		private abstract class MemoryElement : Element, UniqueName
		{
			protected readonly MemoryModel m_model;
			private readonly Hashtable m_properties = new Hashtable();
			private readonly Hashtable m_added = new Hashtable();
			private Entity m_parent;
			private readonly int m_id;
			private readonly string m_text;
			internal readonly ArrayList m_children = new ArrayList();
			internal bool m_deleted;

			protected MemoryElement(MemoryModel objModel, Entity objParent, string sMetaclass, string sName)
			{
				m_model = objModel;
				m_parent = objParent;
				m_properties["$metaclass"] = sMetaclass;
				m_properties["$name"] = sName;
				m_id = ++objModel.m_lastId;
				m_text = sMetaclass + ":" + m_id;
				if (objParent != null)
					((MemoryElement)objParent).m_children.Add(this);
				if (sName == null)
					return;		// a template stays out of the model
				objModel.m_elements[m_text] = this;
				objModel.m_ids[m_id] = this;
				objModel.noteNew(this);
			}

			public virtual string getPropertyValue(string sName) { return m_properties[sName] as string; }

			public virtual Property setPropertyValue(string sName, string sValue)
			{
				m_properties[sName] = sValue;
				m_model.noteChanged(this, sName);
				return new MemoryProperty(this, sName, sValue);
			}

			public virtual bool canSetPropertyValue(string sName, string sValue) { return !m_deleted; }
			public bool hasProperty(string sName) { return getPropertyValue(sName) != null || m_added.ContainsKey(sName); }
			public bool hasPropertyValue(string sName, string sValue) { return sValue == getPropertyValue(sName); }
			public Property getProperty(string sName) { return getPropertyValue(sName) == null ? null : new MemoryProperty(this, sName, getPropertyValue(sName)); }

			public PropertyEnumeration properties()
			{
				ArrayList all = new ArrayList();
				foreach (string name in new ArrayList(m_properties.Keys))
					if (name != "$metaclass" && m_properties[name] is string)
						all.Add(new MemoryProperty(this, name, (string)m_properties[name]));
				foreach (ArrayList values in m_added.Values)
					all.AddRange(values);
				return new PropertyEnumeration(all);
			}

			public PropertyEnumeration properties(string sName)
			{
				if (m_added.ContainsKey(sName))
					return new PropertyEnumeration((ArrayList)m_added[sName]);
				return new PropertyEnumeration(getPropertyValue(sName) == null ? new ArrayList() : new ArrayList { getProperty(sName) });
			}

			public bool canAddProperty(string sName, string sValue) { return canSetPropertyValue(sName, sValue); }

			public Property addProperty(string sName, string sValue)
			{
				if (!m_added.ContainsKey(sName))
					m_added[sName] = new ArrayList();
				Property property = new MemoryProperty(this, sName, sValue);
				((ArrayList)m_added[sName]).Add(property);
				m_model.noteChanged(this, sName);
				return property;
			}

			public object getObjectPropertyValue(string sName) { return m_properties[sName]; }
			public void setObjectPropertyValue(string sName, object objValue) { m_properties[sName] = objValue; }

			public UniqueName getUniqueName() { return this; }
			public Entity getParent() { return m_parent; }
			public abstract int getElementType();

			public bool IsSourceCodeElement()
			{
				return Array.IndexOf(new string[] { "Class", "Interface", "Attribute", "Operation", "Property" }, getMetaclass()) >= 0;
			}
			public string getMetaclass() { return (string)m_properties["$metaclass"]; }
			public string getName() { return getPropertyValue("$name"); }
			public Elements.Model getModel() { return m_model; }

			public string getDomain()
			{
				Element element = this;
				while (element != null && !"Project".Equals(element.getUniqueName().getMetaclass()))
					element = element.getParent();
				return element == null ? null : element.getUniqueName().getName();
			}
			public int getID() { return m_id; }
			public string getUin() { return m_text; }
			public bool isDeleted() { return m_deleted; }
			public virtual bool canDelete() { return !m_deleted; }

			/// <summary>Deletes the element with everything below it, in one transaction.</summary>
			public virtual void delete()
			{
				m_model.BeginTransaction();
				try
				{
					foreach (MemoryElement child in m_children.ToArray())
						if (!child.m_deleted)
							child.delete();
					m_deleted = true;
					if (m_parent != null)
						((MemoryElement)m_parent).m_children.Remove(this);
					m_model.noteDeleted(this);
				}
				finally
				{
					m_model.EndTransaction();
				}
			}

			/// <summary>The unique name's text, which findElement takes.</summary>
			public override string ToString() { return m_text; }

			/// <summary>The element goes below another parent.</summary>
			internal void moveTo(Entity objParent)
			{
				((MemoryElement)m_parent).m_children.Remove(this);
				((MemoryElement)objParent).m_children.Add(this);
				m_parent = objParent;
			}
		}

		private class MemoryEntity : MemoryElement, Link, Container
		{
			internal readonly ArrayList m_participants = new ArrayList();
			internal readonly ArrayList m_references = new ArrayList();

			internal MemoryEntity(MemoryModel objModel, Element objParent, string sMetaclass, string sName) : base(objModel, (Entity)objParent, sMetaclass, sName)
			{
			}

			public override int getElementType() { return 2; }

			public override bool canSetPropertyValue(string sName, string sValue)
			{
				Performer performer = PerformerHost.FindForProperty(getMetaclass(), sName);
				if (performer != null)
					return !isDeleted() && performer.canPerform(PerformerMap.PERFORM_SET, PropertyInput(sName, sValue));
				return !isDeleted() && getPropertyValue("ReadOnly") != bool.TrueString;
			}

			/// <summary>A property the metaclass's metadata declares is its property performer's (the
			/// entity's own value when the performer has none).</summary>
			public override string getPropertyValue(string sName)
			{
				Performer performer = PerformerHost.FindForProperty(getMetaclass(), sName);
				string value = performer == null ? null : PerformerHost.Perform(performer, PerformerMap.PERFORM_GET, PropertyInput(sName, null)) as string;
				return value ?? base.getPropertyValue(sName);
			}

			public override Property setPropertyValue(string sName, string sValue)
			{
				Performer performer = PerformerHost.FindForProperty(getMetaclass(), sName);
				Property property = null;
				if (performer == null)
					property = base.setPropertyValue(sName, sValue);
				else if (true.Equals(PerformerHost.Perform(performer, PerformerMap.PERFORM_SET, PropertyInput(sName, sValue))))
					m_model.noteChanged(this, sName);
				else
					return null;
				foreach (MemoryReference reference in m_references)
					m_model.noteChanged(reference, sName);
				return property ?? new MemoryProperty(this, sName, getPropertyValue(sName));
			}

			public override bool canDelete()
			{
				Performer performer = Performer(PerformerMap.ACTION_DELETE);
				return base.canDelete() && (performer == null || performer.canPerform(PerformerMap.PERFORM_SET, PerformerHost.Input(this, getParent(), null)));
			}

			/// <summary>An entity with a delete performer is deleted when the performer deletes it.</summary>
			public override void delete()
			{
				Performer performer = m_model.m_dropping > 0 ? null : Performer(PerformerMap.ACTION_DELETE);
				if (performer == null || true.Equals(PerformerHost.Perform(performer, PerformerMap.PERFORM_SET, PerformerHost.Input(this, getParent(), null))))
					drop();
			}

			/// <summary>Deletes the entity, what is below it, the links that start or end at it and the
			/// references that show it, with no performer asked.</summary>
			private void drop()
			{
				m_model.m_dropping++;
				try
				{
					foreach (object element in new ArrayList(m_model.m_elements.Values))
						if (element is MemoryEntity && !((MemoryEntity)element).m_deleted && ((MemoryEntity)element).joins(this))
							((MemoryEntity)element).delete();
					foreach (MemoryReference reference in m_references.ToArray())
						if (!reference.m_deleted)
							reference.delete();
					base.delete();
				}
				finally
				{
					m_model.m_dropping--;
				}
			}

			public EntityEnumeration children()
			{
				ArrayList entities = new ArrayList();
				foreach (object child in m_children)
					if (child is MemoryEntity)
						entities.Add(child);
				return new EntityEnumeration(entities);
			}

			public EntityEnumeration childEntities() { return children(); }

			/// <summary>A child is made as the host's actions make it (ModelActionHelper: through the
			/// create performer a module registered for the metaclass, if any); a link, from its client.</summary>
			public bool canCreateChildEntity(string sMetaclass, Entity objTemplate)
			{
				string client = objTemplate == null ? null : objTemplate.getPropertyValue("Client");
				string supplier = objTemplate == null ? null : objTemplate.getPropertyValue("Supplier");
				if (client != null && supplier != null)
					return ModelActionHelper.CanCreateLink(getID(), sMetaclass, int.Parse(client), int.Parse(supplier), -1, objTemplate);
				return ModelActionHelper.CanCreate(getID(), sMetaclass, objTemplate);
			}

			public Entity createChildEntity(string sMetaclass, Entity objTemplate)
			{
				string client = objTemplate == null ? null : objTemplate.getPropertyValue("Client");
				string supplier = objTemplate == null ? null : objTemplate.getPropertyValue("Supplier");
				if (client != null && supplier != null)
					return ModelActionHelper.CreateLink(getID(), sMetaclass, int.Parse(client), int.Parse(supplier), -1, objTemplate);
				return ModelActionHelper.Create(this, sMetaclass, objTemplate);
			}

			public StringEnumeration participantRoles()
			{
				ArrayList roles = new ArrayList();
				foreach (Participant participant in m_participants)
					if (!roles.Contains(participant.getRole()))
						roles.Add(participant.getRole());
				return new StringEnumeration(roles);
			}

			/// <summary>The performer a module registered for the action on the entity's metaclass.</summary>
			private Performer Performer(int nAction) { return PerformerHost.Find(nAction, getMetaclass(), null); }

			private PerformerInput PropertyInput(string sName, string sValue)
			{
				PerformerInput input = PerformerHost.Input(this, getParent(), null);
				input.setData(PerformerMap.DATA_NAME, sName);
				input.setData(PerformerMap.DATA_VALUE, sValue);
				return input;
			}

			public ReferenceCollectionEnumeration childReferenceCollections()
			{
				ArrayList collections = new ArrayList();
				foreach (object child in m_children)
					if (child is ReferenceCollection)
						collections.Add(child);
				return new ReferenceCollectionEnumeration(collections);
			}

			public bool canCreateChildReferenceCollection(string sMetaclass, Entity objTemplate) { return !isDeleted(); }

			public ReferenceCollection createChildReferenceCollection(string sMetaclass, Entity objTemplate)
			{
				m_model.BeginTransaction();
				try
				{
					return new MemoryCollection(m_model, this, sMetaclass);
				}
				finally
				{
					m_model.EndTransaction();
				}
			}

			public ParticipantEnumeration getParticipants() { return new ParticipantEnumeration(m_participants); }

			public ElementEnumeration participants(string sRole)
			{
				ArrayList found = new ArrayList();
				foreach (Participant participant in m_participants)
					if (participant.getRole() == sRole)
						found.Add(participant.getElement());
				return new ElementEnumeration(found);
			}

			public int getParticipantCount() { return m_participants.Count; }

			public bool canSetParticipant(string sRole, Element objOld, Element objNew)
			{
				Performer performer = Performer(PerformerMap.ACTION_OPENLINK);
				return objNew is Entity && !((Entity)objNew).isDeleted() && IndexOf(sRole, objOld) >= 0
					&& (performer == null || performer.canPerform(PerformerMap.PERFORM_SET, ParticipantInput(sRole, objOld, objNew)));
			}

			/// <summary>A link with a link performer changes its participant when the performer does.</summary>
			public void setParticipant(string sRole, Element objOld, Element objNew)
			{
				int index = IndexOf(sRole, objOld);
				Performer performer = Performer(PerformerMap.ACTION_OPENLINK);
				if (index < 0 || performer != null && !true.Equals(PerformerHost.Perform(performer, PerformerMap.PERFORM_SET, ParticipantInput(sRole, objOld, objNew))))
					return;
				if (performer != null)
					m_model.noteChanged(this, sRole);
				m_participants[index] = new MemoryParticipant(sRole, objNew);
				setPropertyValue(sRole, objNew.getPropertyValue("$name"));
			}

			private PerformerInput ParticipantInput(string sRole, Element objOld, Element objNew)
			{
				PerformerInput input = PerformerHost.Input(objOld, this, null);
				input.setData(PerformerMap.DATA_NAME, sRole);
				input.setData(PerformerMap.DATA_NEW_ELEMENT, objNew);
				return input;
			}

			/// <summary>Whether the element is one of the link's participants.</summary>
			private bool joins(Element objElement)
			{
				foreach (Participant participant in m_participants)
					if (participant.getElement() == objElement)
						return true;
				return false;
			}

			private int IndexOf(string sRole, Element objElement)
			{
				for (int i = 0; i < m_participants.Count; i++)
					if (((Participant)m_participants[i]).getRole() == sRole && ((Participant)m_participants[i]).getElement() == objElement)
						return i;
				return -1;
			}
		}

		private class MemoryParticipant : Participant
		{
			private readonly string m_role;
			private readonly Element m_element;

			internal MemoryParticipant(string sRole, Element objElement)
			{
				m_role = sRole;
				m_element = objElement;
			}

			public string getRole() { return m_role; }
			public Element getElement() { return m_element; }
		}

		/// <summary>A reference on a diagram, in the diagram and below its parent reference. A
		/// reference's properties fall back to its entity's.</summary>
		private class MemoryReference : MemoryElement, Reference
		{
			private readonly MemoryEntity m_entity;
			private readonly MemoryReference m_parentReference;
			private readonly ArrayList m_references = new ArrayList();

			internal MemoryReference(MemoryModel objModel, MemoryReference objParent, MemoryEntity objEntity)
				: this(objModel, objParent, objEntity, objParent.Collection, objEntity.getMetaclass())
			{
				objParent.m_references.Add(this);
				objEntity.m_references.Add(this);
			}

			internal MemoryReference(MemoryModel objModel, MemoryReference objParent, MemoryEntity objEntity, Entity objContainer, string sMetaclass)
				: base(objModel, objContainer, sMetaclass, objEntity.getPropertyValue("$name"))
			{
				m_entity = objEntity;
				m_parentReference = objParent;
			}

			public override int getElementType() { return 4; }

			/// <summary>The name is the entity's; other properties the reference's own when set.</summary>
			public override string getPropertyValue(string sName)
			{
				if (sName == "$name")
					return m_entity.getPropertyValue(sName);
				return base.getPropertyValue(sName) ?? (sName == "$metaclass" ? null : m_entity.getPropertyValue(sName));
			}

			public Entity getEntity() { return m_entity; }
			public Reference getParentReference() { return m_parentReference; }
			public bool IsCut() { return false; }

			public ReferenceEnumeration references() { return new ReferenceEnumeration(new ArrayList(m_references)); }

			public Reference addReference(Entity objEntity, Reference objTemplate)
			{
				Reference reference = m_model.addReference(Collection, this is MemoryCollection ? null : this, objEntity);
				PropertyEnumeration properties = objTemplate == null ? null : objTemplate.properties();
				while (properties != null && properties.hasMoreElements())
				{
					Property property = properties.next();
					reference.setPropertyValue(property.getName(), property.getValue());
				}
				return reference;
			}

			public override void delete()
			{
				foreach (MemoryReference child in m_references.ToArray())
					if (!child.m_deleted)
						child.delete();
				base.delete();
				m_entity.m_references.Remove(this);
				if (m_parentReference != null)
					m_parentReference.m_references.Remove(this);
			}

			/// <summary>The diagram the reference is on.</summary>
			internal MemoryCollection Collection { get { return this as MemoryCollection ?? m_parentReference.Collection; } }
		}

		/// <summary>A diagram's reference collection: it stands below its entity, has no parent
		/// reference, and is an entity too (holding no diagrams of its own; a child made in it is
		/// its entity's).</summary>
		private class MemoryCollection : MemoryReference, ReferenceCollection, Container
		{
			internal MemoryCollection(MemoryModel objModel, MemoryEntity objEntity, string sMetaclass)
				: base(objModel, null, objEntity, objEntity, sMetaclass)
			{
			}

			public override int getElementType() { return 3; }

			public ReferenceCollectionEnumeration childReferenceCollections() { return new ReferenceCollectionEnumeration(new ArrayList()); }
			public EntityEnumeration children() { return new EntityEnumeration(new ArrayList()); }
			public EntityEnumeration childEntities() { return children(); }
			public bool canCreateChildEntity(string sMetaclass, Entity objTemplate) { return getEntity().canCreateChildEntity(sMetaclass, objTemplate); }
			public Entity createChildEntity(string sMetaclass, Entity objTemplate) { return getEntity().createChildEntity(sMetaclass, objTemplate); }
			public ElementEnumeration participants(string sRole) { return new ElementEnumeration(new ArrayList()); }
			public bool canCreateChildReferenceCollection(string sMetaclass, Entity objTemplate) { return false; }
			public ReferenceCollection createChildReferenceCollection(string sMetaclass, Entity objTemplate) { return null; }

			public Reference FindReferenceForOrigin(Entity objEntity)
			{
				ReferenceEnumeration found = FindReferencesForOrigin(objEntity);
				return found.hasMoreElements() ? found.next() : null;
			}

			public ReferenceEnumeration FindReferencesForOrigin(Entity objEntity)
			{
				ArrayList found = new ArrayList();
				MemoryEntity entity = objEntity as MemoryEntity;
				if (entity != null)
					foreach (MemoryReference reference in entity.m_references)
						if (reference.Collection == this)
							found.Add(reference);
				return new ReferenceEnumeration(found);
			}
		}

		/// <summary>A value of an element's property; this model's values are plain texts.</summary>
		private class MemoryProperty : Property
		{
			private readonly Element m_element;
			private readonly string m_name, m_value;

			internal MemoryProperty(Element objElement, string sName, string sValue)
			{
				m_element = objElement;
				m_name = sName;
				m_value = sValue;
			}

			public string getName() { return m_name; }
			public string getValue() { return m_value; }
			public Element getElement() { return m_element; }
			public void setValue(string sValue) { m_element.setPropertyValue(m_name, sValue); }
			public PropertyMap getSubproperties() { return null; }
		}

		/// <summary>What one transaction changed.</summary>
		private class Delta : ModelDelta
		{
			private readonly ArrayList m_new, m_changed, m_deleted, m_details;
			private readonly bool m_total;

			internal Delta(ArrayList newIds, ArrayList changedIds, ArrayList deletedIds, ArrayList details, bool bTotal)
			{
				m_total = bTotal;
				m_new = newIds;
				m_changed = changedIds;
				m_deleted = deletedIds;
				m_details = details;
			}

			public bool isTotalUpdateRequired() { return m_total; }
			public IdEnumeration getNewElements() { return new IdEnumeration(m_new); }
			public IdEnumeration getChangedElements() { return new IdEnumeration(m_changed); }
			public IdEnumeration getDeletedElements() { return new IdEnumeration(m_deleted); }
			public ElementDeltaDetailEnumeration getChangedElementsDetail() { return new ElementDeltaDetailEnumeration(m_details); }
		}

		/// <summary>The model's clipboard: a cut holds the elements (a reference stands for its entity);
		/// a paste moves them below the target entity (a diagram's, for a diagram), once, when it holds
		/// elements (a package, or what has diagrams: a project, a diagram's entity, which stands for its
		/// package); a shortcut paste shows them on the target diagram or reference as shortcuts, at the
		/// template's "Location".</summary>
		private class MemoryClipboard : IModelClipboard
		{
			private readonly MemoryModel m_model;
			private readonly ArrayList m_elements = new ArrayList();

			internal MemoryClipboard(MemoryModel objModel) { m_model = objModel; }

			public bool IsEmpty { get { return m_elements.Count == 0; } }
			public bool CanCut(Element objElement) { return objElement != null && !objElement.isDeleted(); }
			public bool CanCut(Element[] elements) { return Array.TrueForAll(elements, CanCut); }
			public void Cut(Element objElement) { Cut(new Element[] { objElement }); }

			public void Cut(Element[] elements)
			{
				m_elements.Clear();
				m_elements.AddRange(elements);
			}

			public bool CanPaste(Entity objTarget, Entity objTemplate)
			{
				foreach (Element element in m_elements)
					if (!CanPaste(objTarget, element, objTemplate))
						return false;
				return !IsEmpty;
			}

			public bool CanPaste(Entity objTarget, Element objElement, Entity objTemplate)
			{
				Entity target = objTarget == null ? null : Target(objTarget);
				return target != null && target != EntityOf(objElement) && (Metaclass.IsPackage(target.getUniqueName().getMetaclass()) || target.childReferenceCollections().hasMoreElements());
			}

			public bool Paste(Entity objTarget, Entity objTemplate)
			{
				if (!CanPaste(objTarget, objTemplate))
					return false;
				m_model.BeginTransaction();
				try
				{
					foreach (Element element in m_elements)
						((MemoryElement)EntityOf(element)).moveTo(Target(objTarget));
				}
				finally
				{
					m_model.EndTransaction();
				}
				Clear();
				return true;
			}

			public bool CanPasteShortcut(Element objTarget, Entity objTemplate) { return !IsEmpty && objTarget is Reference; }

			public bool PasteShortcut(Element objTarget, Entity objTemplate)
			{
				if (!CanPasteShortcut(objTarget, objTemplate))
					return false;
				object location = objTemplate == null ? null : objTemplate.getObjectPropertyValue("Location");
				m_model.BeginTransaction();
				try
				{
					foreach (Element element in m_elements)
					{
						Reference reference = ((Reference)objTarget).addReference(EntityOf(element), null);
						reference.setPropertyValue("Shortcut", bool.TrueString);
						if (location is System.Drawing.Point)
						{
							reference.setPropertyValue("Left", ((System.Drawing.Point)location).X.ToString());
							reference.setPropertyValue("Top", ((System.Drawing.Point)location).Y.ToString());
						}
					}
				}
				finally
				{
					m_model.EndTransaction();
				}
				return true;
			}

			public void Clear() { m_elements.Clear(); }

			private static Entity EntityOf(Element objElement)
			{
				Reference reference = objElement as Reference;
				return reference != null && !(reference is ReferenceCollection) ? reference.getEntity() : (Entity)objElement;
			}

			private static Entity Target(Entity objTarget)
			{
				ReferenceCollection diagram = objTarget as ReferenceCollection;
				return diagram != null ? diagram.getEntity() : objTarget;
			}
		}
	}
}
