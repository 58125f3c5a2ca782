// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), model utilities: transactions
// and batch processors run in them, creating elements and links as actions do (an entity in the model,
// made by the create performer a module registered for its metaclass when there is one, and its reference
// on the diagram the action is in), finding diagrams and parents, and the model's clipboard.
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

namespace Elrevia.Together.OpenAPI3.Model.Utils.Batch
{
	public enum BatchActionResult
	{
		SUCCESS,
		UNPROCESSED,
		CANT_PROCESS,
		FAILURE,
		ERROR,
		STOP_BATCH,
		BAR_OK = SUCCESS,
		BAR_FAILED = FAILURE,
	}

	/// <summary>Processes the elements of a batch one at a time.</summary>
	public interface BatchActionProcessor
	{
		BatchActionResult ProcessElement(Element objElement);
	}

	/// <summary>Processes a batch in numbered stages.</summary>
	public interface MultiStageBatchActionProcessor
	{
		BatchActionResult ProcessStage(int nStageNumber);
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
	/// <summary>Runs batches in one transaction: the model's delta then holds what they changed.</summary>
	public interface TransactionHelper
	{
		bool ExecuteBatchProcess(MultiStageBatchActionProcessor objProcessor, int nStages);
		bool ExecuteBatchProcess(IdEnumeration ids, BatchActionProcessor objProcessor);
		/// <summary>Runs the processor once, with no element.</summary>
		bool ExecuteBatchProcess(BatchActionProcessor objProcessor);
	}

	/// <summary>Creates model elements as actions do; the model is the in-memory one.</summary>
	public class ModelActionHelper
	{
		private static MemoryModel Model { get { return (MemoryModel)ModelAccess.getInstance(); } }

		/// <summary>An element of a metaclass a create performer is registered for below the parent (a
		/// diagram's entity standing for the package or project it is in) is created when the performer
		/// may; the object framework's elements ("Eco...") only so.</summary>
		public static bool CanCreate(Element objParent, string sMetaclass)
		{
			return CanCreate(objParent, sMetaclass, (Entity)null);
		}

		private static bool CanCreate(Element objParent, string sMetaclass, Entity objTemplate)
		{
			if (objParent == null || sMetaclass == null || bool.TrueString.Equals(objParent.getPropertyValue("ReadOnly")))
				return false;
			Entity container;
			Performer performer = CreatePerformer(EntityOf(objParent), sMetaclass, out container);
			if (performer != null)
				return performer.canPerform(PerformerMap.PERFORM_SET, CreateInput(container, sMetaclass, objTemplate));
			return !Metaclass.IsEcoElement(sMetaclass);
		}

		private static Performer CreatePerformer(Entity objParent, string sMetaclass, out Entity objContainer)
		{
			for (objContainer = objParent; objContainer != null; objContainer = objContainer.childReferenceCollections().hasMoreElements() ? objContainer.getParent() : null)
			{
				Performer performer = PerformerHost.Find(PerformerMap.ACTION_CREATECHILD, sMetaclass, objContainer.getUniqueName().getMetaclass());
				if (performer != null)
					return performer;
			}
			return null;
		}

		private static PerformerInput CreateInput(Entity objParent, string sMetaclass, Entity objTemplate)
		{
			PerformerInput input = PerformerHost.Input(null, objParent, objTemplate);
			input.setData(PerformerMap.DATA_METACLASS, sMetaclass);
			return input;
		}

		/// <summary>A link's template names its client and supplier entities by id.</summary>
		private static Entity LinkTemplate(Entity objTemplate, Entity objClient, Entity objSupplier)
		{
			Entity template = objTemplate ?? Model.createEntityTemplate();
			template.setPropertyValue("Client", objClient.getUniqueName().getID().ToString());
			template.setPropertyValue("Supplier", objSupplier.getUniqueName().getID().ToString());
			return template;
		}

		public static bool CanCreate(int nParentId, string sMetaclass, Entity objTemplate)
		{
			return CanCreate(Model.findElement(nParentId), sMetaclass, objTemplate);
		}

		/// <summary>A link of a metaclass a create performer is registered for below its client is created
		/// from the client when the performer may.</summary>
		public static bool CanCreateLink(int nContextId, string sMetaclass, int nClientId, int nSupplierId, int nDiagramId, Entity objTemplate)
		{
			Entity client = EntityOf(Model.findElement(nClientId)), supplier = EntityOf(Model.findElement(nSupplierId));
			if (client == null || supplier == null)
				return false;
			Performer performer = PerformerHost.Find(PerformerMap.ACTION_CREATECHILD, sMetaclass, client.getUniqueName().getMetaclass());
			if (performer != null)
				return performer.canPerform(PerformerMap.PERFORM_SET, CreateInput(client, sMetaclass, LinkTemplate(objTemplate, client, supplier)));
			return CanCreate(nContextId, sMetaclass, objTemplate);
		}

		/// <summary>A new entity below the parent's entity, named after its metaclass and number.</summary>
		public static Entity Create(Element objParent, string sMetaclass, Entity objTemplate)
		{
			if (!CanCreate(objParent, sMetaclass, objTemplate))
				return null;
			Entity container;
			Performer performer = CreatePerformer(EntityOf(objParent), sMetaclass, out container);
			if (performer != null)
				return Model.createThrough(performer, container, sMetaclass, objTemplate);
			Model.BeginTransaction();
			try
			{
				Entity parent = EntityOf(objParent);
				int number = 1;
				while (Model.findChild(parent, sMetaclass + number) != null)
					number++;
				Entity entity = (Entity)Model.addElement(parent, sMetaclass, sMetaclass + number);
				ApplyTemplate(entity, objTemplate);
				return entity;
			}
			finally
			{
				Model.EndTransaction();
			}
		}

		/// <summary>A new entity below the parent, shown on the diagram (the diagram entity's reference
		/// collection), below the parent's reference on that diagram (the parent, or the parent entity's).</summary>
		public static Entity Create(int nParentId, string sMetaclass, int nDiagramId, Entity objTemplate)
		{
			Element parent = Model.findElement(nParentId);
			Model.BeginTransaction();
			try
			{
				Entity entity = Create(parent, sMetaclass, objTemplate);
				if (entity != null)
					Show(entity, parent, nDiagramId);
				return entity;
			}
			finally
			{
				Model.EndTransaction();
			}
		}

		/// <summary>A new link from the client to the supplier below the context's entity, shown on the
		/// diagram when one is given (an id of -1 gives none).</summary>
		public static Entity CreateLink(int nContextId, string sMetaclass, int nClientId, int nSupplierId, int nDiagramId, Entity objTemplate)
		{
			if (!CanCreateLink(nContextId, sMetaclass, nClientId, nSupplierId, nDiagramId, objTemplate))
				return null;
			Model.BeginTransaction();
			try
			{
				Entity client = EntityOf(Model.findElement(nClientId)), supplier = EntityOf(Model.findElement(nSupplierId));
				Performer performer = PerformerHost.Find(PerformerMap.ACTION_CREATECHILD, sMetaclass, client.getUniqueName().getMetaclass());
				Entity link = performer != null ? Model.createThrough(performer, client, sMetaclass, LinkTemplate(objTemplate, client, supplier))
					: Model.addLink(EntityOf(Model.findElement(nContextId)), sMetaclass, client, supplier);
				if (link == null)
					return null;
				ApplyTemplate(link, objTemplate);
				if (nDiagramId != -1)
					Show(link, null, nDiagramId);
				return link;
			}
			finally
			{
				Model.EndTransaction();
			}
		}

		private static void Show(Entity objEntity, Element objParent, int nDiagramId)
		{
			Entity diagramEntity = EntityOf(Model.findElement(nDiagramId));
			ReferenceCollectionEnumeration diagrams = diagramEntity == null ? null : diagramEntity.childReferenceCollections();
			if (diagrams == null || !diagrams.hasMoreElements())
				return;
			ReferenceCollection diagram = diagrams.next();
			Reference parent = objParent as Reference ?? (objParent is Entity ? diagram.FindReferenceForOrigin((Entity)objParent) : null);
			if (parent != null && ModelSearchHelper.FindDiagramForReference(parent) != diagram)
				parent = null;
			Model.addReference(diagram, parent, objEntity);
		}

		/// <summary>The entity an element stands for: a reference's entity, or the element itself.</summary>
		private static Entity EntityOf(Element objElement)
		{
			Reference reference = objElement as Reference;
			return reference != null ? reference.getEntity() : objElement as Entity;
		}

		/// <summary>The template's element properties ("ElementProperties") are set on the new entity.</summary>
		private static void ApplyTemplate(Entity objEntity, Entity objTemplate)
		{
			Hashtable properties = objTemplate == null ? null : objTemplate.getObjectPropertyValue("ElementProperties") as Hashtable;
			if (properties != null)
				foreach (DictionaryEntry entry in properties)
					objEntity.setPropertyValue((string)entry.Key, (string)entry.Value);
		}
	}

	public class FQNameUtils
	{
		/// <summary>The element's fully qualified name: the text of its unique name, which finds it again.</summary>
		public static string GetElementFQN(Element objElement) { return objElement.getUniqueName().getUin(); }
	}

	public class ModelSearchHelper
	{
		/// <summary>The diagram (reference collection) the reference is on.</summary>
		public static ReferenceCollection FindDiagramForReference(Reference objReference)
		{
			Reference reference = objReference;
			while (reference != null && !(reference is ReferenceCollection))
				reference = reference.getParentReference();
			return reference as ReferenceCollection;
		}

		/// <summary>The diagram the entity is in: the first diagram of the nearest entity above it
		/// that has one (null when none has).</summary>
		public static ReferenceCollection FindDiagramForEntity(Entity objEntity)
		{
			for (Entity entity = objEntity == null ? null : objEntity.getParent(); entity != null; entity = entity.getParent())
			{
				ReferenceCollectionEnumeration diagrams = entity.childReferenceCollections();
				if (diagrams.hasMoreElements())
					return diagrams.next();
			}
			return null;
		}

		/// <summary>The nearest element above this one (a reference's entity's) of the metaclass.</summary>
		public static Element FindParentByMetaclass(Element objElement, string sMetaclass)
		{
			Element element = objElement is Reference ? (Element)((Reference)objElement).getEntity() : objElement;
			while (element != null && !sMetaclass.Equals(element.getPropertyValue("$metaclass")))
				element = element.getParent();
			return element;
		}

		/// <summary>The first class diagram of the entity's package (the entity's nearest parent that
		/// has a class diagram).</summary>
		public static ReferenceCollection FindDefaultClassDiagram(Entity objEntity)
		{
			for (Element element = objEntity; element != null; element = element.getParent())
			{
				Entity entity = element as Entity;
				ReferenceCollectionEnumeration diagrams = entity == null ? null : entity.childReferenceCollections();
				while (diagrams != null && diagrams.hasMoreElements())
				{
					ReferenceCollection diagram = diagrams.next();
					if ("Class Diagram".Equals(diagram.getPropertyValue("$metaclass")))
						return diagram;
				}
			}
			return null;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils.Enums
{
	public class EnumerationConverter
	{
		public static IdEnumeration CreateIdEnumeration(IList ids) { return new IdEnumeration(ids); }
		public static PropertyEnumeration CreatePropertyEnumeration(IList properties) { return new PropertyEnumeration(properties); }
		public static UniqueNameDescriptorEnumeration CreateUniqueNameDescriptorEnumeration(IList descriptors) { return new UniqueNameDescriptorEnumeration(descriptors); }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard
{
	public interface IModelClipboard
	{
		bool IsEmpty { get; }
		bool CanCut(Element objElement);
		bool CanCut(Element[] elements);
		void Cut(Element objElement);
		void Cut(Element[] elements);
		bool CanPaste(Entity objTarget, Entity objTemplate);
		bool CanPaste(Entity objTarget, Element objElement, Entity objTemplate);
		bool Paste(Entity objTarget, Entity objTemplate);
		bool CanPasteShortcut(Element objTarget, Entity objTemplate);
		bool PasteShortcut(Element objTarget, Entity objTemplate);
		void Clear();
	}

	/// <summary>An element on the clipboard (this stand-in's clipboard holds the elements themselves).</summary>
	public interface IModelClipboardItem
	{
	}
}
