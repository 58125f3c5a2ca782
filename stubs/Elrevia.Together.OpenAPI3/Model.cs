// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), model namespaces: the host's
// model, kept in memory. Elements have a metaclass, a name, further properties and a parent; each has a
// unique name (a number and a text), which finds it again. Entities are the model's elements (a link's
// participants are its "Client" and "Supplier"); a diagram is a reference collection below its entity,
// holding references to the entities it shows, each reference below its parent reference. Changes made
// in a transaction are gathered in the model's delta and handed to the listeners when it ends. Whoever
// plays the host (an example or a test) builds the model through MemoryModel and publishes it with
// ModelAccess.setInstance.
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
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

	public interface UniqueName
	{
		string getMetaclass();
		/// <summary>The element's name.</summary>
		string getName();
		int getID();
		/// <summary>The unique name's text, which Model.findElement takes.</summary>
		string getUin();
	}

	public interface Element : PropertyMap
	{
		UniqueName getUniqueName();
		/// <summary>The entity the element is in: a reference's is its diagram.</summary>
		Entity getParent();
		/// <summary>Whether the element is kept in source code (classes, interfaces and their members).</summary>
		bool IsSourceCodeElement();
		bool isDeleted();
		/// <summary>2 an entity, 3 a diagram (reference collection), 4 a reference.</summary>
		int getElementType();
		bool canDelete();
		void delete();
		Model getModel();
	}

	public interface Entity : Element
	{
		bool isDeleted();
		EntityEnumeration childEntities();
		bool canCreateChildEntity(string sMetaclass, Entity objTemplate);
		Entity createChildEntity(string sMetaclass, Entity objTemplate);
		object getObjectPropertyValue(string sName);
		void setObjectPropertyValue(string sName, object objValue);
		ReferenceCollectionEnumeration childReferenceCollections();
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
		ElementEnumeration participants(string sRole);
		int getParticipantCount();
		bool canSetParticipant(string sRole, Element objOld, Element objNew);
		/// <summary>The participant of the role that is objOld becomes objNew.</summary>
		void setParticipant(string sRole, Element objOld, Element objNew);
	}

	/// <summary>An element with references below it.</summary>
	public interface ReferenceContainer : Element
	{
		ReferenceEnumeration references();
	}

	public interface Reference : ReferenceContainer
	{
		Entity getEntity();
		Reference getParentReference();
		/// <summary>The references directly below this one.</summary>
		ReferenceEnumeration references();
		bool isDeleted();
		bool IsCut();
	}

	/// <summary>A diagram: the references it shows; it is an entity of the model too.</summary>
	public interface ReferenceCollection : Reference, Entity
	{
		Reference FindReferenceForOrigin(Entity objEntity);
		/// <summary>Shows the entity on the diagram, at its top level.</summary>
		Reference addReference(Entity objEntity, Reference objTemplate);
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
		public object nextElement() { return nextItem(); }

		protected object nextItem() { return m_items[m_next++]; }
	}

	public class ElementEnumeration : ModelEnumeration
	{
		public ElementEnumeration(IList items) : base(items) { }
		public Element next() { return (Element)nextItem(); }
	}

	public class EntityEnumeration : ModelEnumeration
	{
		public EntityEnumeration(IList items) : base(items) { }
		public Entity next() { return (Entity)nextItem(); }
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

	public class ElementDeltaDetailEnumeration : ModelEnumeration
	{
		public ElementDeltaDetailEnumeration(IList items) : base(items) { }
		public ElementDeltaDetail next() { return (ElementDeltaDetail)nextItem(); }
	}

	public enum ElementDeltaDetailType
	{
		PropertiesChanged,
		ChildrenChanged,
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
		private ModelDelta m_lastDelta = new Delta(new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList());
		private readonly IModelClipboard m_clipboard;

		public MemoryModel()
		{
			m_root = new MemoryEntity(this, null, "Model", "Model");
			m_clipboard = new MemoryClipboard();
		}

		/// <summary>Raised when a transaction has ended, with the model's delta holding its changes.</summary>
		public event EventHandler TransactionEnded;

		/// <summary>Adds an entity under the given parent (the root when null).</summary>
		public Element addElement(Element objParent, string sMetaclass, string sName)
		{
			BeginTransaction();
			try
			{
				return new MemoryEntity(this, objParent ?? m_root, sMetaclass, sName);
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
			return sUniqueName == null ? null : m_elements[sUniqueName] as Element;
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
		public UniqueName getUniqueName() { return m_root.getUniqueName(); }
		public Reference createReferenceTemplate() { return null; }
		public TransactionHelper getTransactionHelper() { return this; }
		public ModelDelta getModelDelta() { return m_lastDelta; }
		public IModelClipboard getModelClipboard() { return m_clipboard; }
		public Entity createEntityTemplate() { return new MemoryEntity(this, null, "Template", null); }
		public Entity createReferenceCollectionTemplate() { return new MemoryEntity(this, null, "Template", null); }

		public void BeginTransaction() { m_transactionDepth++; }

		/// <summary>Ends a transaction; the outermost one hands its changes on as the model's delta.</summary>
		public void EndTransaction()
		{
			if (--m_transactionDepth > 0)
				return;
			m_lastDelta = new Delta(m_new, m_changed, m_deleted, m_details);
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
			m_deleted.Add(objElement.getID());
		}

		private abstract class MemoryElement : Element, UniqueName
		{
			protected readonly MemoryModel m_model;
			private readonly Hashtable m_properties = new Hashtable();
			private readonly Hashtable m_added = new Hashtable();
			private readonly Entity m_parent;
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

			public Elements.Model getModel() { return m_model; }
			public string getName() { return getPropertyValue("$name"); }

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
		}

		private class MemoryEntity : MemoryElement, Link, Container
		{
			internal readonly ArrayList m_participants = new ArrayList();
			internal readonly ArrayList m_references = new ArrayList();

			internal MemoryEntity(MemoryModel objModel, Element objParent, string sMetaclass, string sName) : base(objModel, (Entity)objParent, sMetaclass, sName)
			{
			}

			public override int getElementType() { return 2; }

			public override bool canSetPropertyValue(string sName, string sValue) { return !isDeleted() && getPropertyValue("ReadOnly") != bool.TrueString; }

			public override Property setPropertyValue(string sName, string sValue)
			{
				Property property = base.setPropertyValue(sName, sValue);
				foreach (MemoryReference reference in m_references)
					m_model.noteChanged(reference, sName);
				return property;
			}

			public EntityEnumeration childEntities()
			{
				ArrayList entities = new ArrayList();
				foreach (object child in m_children)
					if (child is MemoryEntity)
						entities.Add(child);
				return new EntityEnumeration(entities);
			}

			public bool canCreateChildEntity(string sMetaclass, Entity objTemplate) { return !isDeleted(); }

			public Entity createChildEntity(string sMetaclass, Entity objTemplate)
			{
				string client = objTemplate == null ? null : objTemplate.getPropertyValue("Client");
				string supplier = objTemplate == null ? null : objTemplate.getPropertyValue("Supplier");
				if (client != null && supplier != null)
					return m_model.addLink(this, sMetaclass, (Entity)m_model.findElement(int.Parse(client)), (Entity)m_model.findElement(int.Parse(supplier)));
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

			/// <summary>Deleting an entity deletes the references that show it.</summary>
			public override void delete()
			{
				foreach (MemoryReference reference in m_references.ToArray())
					if (!reference.m_deleted)
						reference.delete();
				base.delete();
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
				return objNew is Entity && !((Entity)objNew).isDeleted() && IndexOf(sRole, objOld) >= 0;
			}

			public void setParticipant(string sRole, Element objOld, Element objNew)
			{
				int index = IndexOf(sRole, objOld);
				if (index < 0)
					return;
				m_participants[index] = new MemoryParticipant(sRole, objNew);
				setPropertyValue(sRole, objNew.getPropertyValue("$name"));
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

			protected MemoryReference(MemoryModel objModel, MemoryReference objParent, MemoryEntity objEntity, Entity objContainer, string sMetaclass)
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
		/// reference, and is an entity too (holding no diagrams of its own).</summary>
		private class MemoryCollection : MemoryReference, ReferenceCollection
		{
			internal MemoryCollection(MemoryModel objModel, MemoryEntity objEntity, string sMetaclass)
				: base(objModel, null, objEntity, objEntity, sMetaclass)
			{
			}

			public override int getElementType() { return 3; }

			public ReferenceCollectionEnumeration childReferenceCollections() { return new ReferenceCollectionEnumeration(new ArrayList()); }
			public EntityEnumeration childEntities() { return new EntityEnumeration(new ArrayList()); }
			public bool canCreateChildEntity(string sMetaclass, Entity objTemplate) { return false; }
			public Entity createChildEntity(string sMetaclass, Entity objTemplate) { return null; }
			public bool canCreateChildReferenceCollection(string sMetaclass, Entity objTemplate) { return false; }
			public ReferenceCollection createChildReferenceCollection(string sMetaclass, Entity objTemplate) { return null; }

			public Reference addReference(Entity objEntity, Reference objTemplate) { return m_model.addReference(this, null, objEntity); }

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

			internal Delta(ArrayList newIds, ArrayList changedIds, ArrayList deletedIds, ArrayList details)
			{
				m_new = newIds;
				m_changed = changedIds;
				m_deleted = deletedIds;
				m_details = details;
			}

			public bool isTotalUpdateRequired() { return false; }
			public IdEnumeration getNewElements() { return new IdEnumeration(m_new); }
			public IdEnumeration getChangedElements() { return new IdEnumeration(m_changed); }
			public IdEnumeration getDeletedElements() { return new IdEnumeration(m_deleted); }
			public ElementDeltaDetailEnumeration getChangedElementsDetail() { return new ElementDeltaDetailEnumeration(m_details); }
		}

		/// <summary>The model's clipboard: nothing can be cut or pasted in this stand-in.</summary>
		private class MemoryClipboard : IModelClipboard
		{
			public bool IsEmpty { get { return true; } }
			public bool CanCut(Element objElement) { return false; }
			public bool CanCut(Element[] elements) { return false; }
			public void Cut(Element objElement) { }
			public void Cut(Element[] elements) { }
			public bool CanPaste(Entity objTarget, Entity objTemplate) { return false; }
			public bool CanPaste(Entity objTarget, Element objElement, Entity objTemplate) { return false; }
			public bool Paste(Entity objTarget, Entity objTemplate) { return false; }
			public bool CanPasteShortcut(Element objTarget, Entity objTemplate) { return false; }
			public bool PasteShortcut(Element objTarget, Entity objTemplate) { return false; }
			public void Clear() { }
		}
	}
}
