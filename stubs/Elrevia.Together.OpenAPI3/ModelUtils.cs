// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), model utilities: transactions
// and batch processors run in them, creating elements and links as actions do (an entity in the model,
// and its reference on the diagram the action is in), finding diagrams and parents, and the model's
// clipboard.
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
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

	public class EnumerationConverter
	{
		public static IdEnumeration CreateIdEnumeration(IList ids) { return new IdEnumeration(ids); }
	}

	/// <summary>Creates model elements as actions do; the model is the in-memory one.</summary>
	public class ModelActionHelper
	{
		private static MemoryModel Model { get { return (MemoryModel)ModelAccess.getInstance(); } }

		public static bool CanCreate(Element objParent, string sMetaclass)
		{
			return objParent != null && sMetaclass != null && !bool.TrueString.Equals(objParent.getPropertyValue("ReadOnly"));
		}

		public static bool CanCreate(int nParentId, string sMetaclass, Entity objTemplate)
		{
			return CanCreate(Model.findElement(nParentId), sMetaclass);
		}

		public static bool CanCreateLink(int nContextId, string sMetaclass, int nClientId, int nSupplierId, int nDiagramId, Entity objTemplate)
		{
			return CanCreate(nContextId, sMetaclass, objTemplate) && EntityOf(Model.findElement(nClientId)) != null && EntityOf(Model.findElement(nSupplierId)) != null;
		}

		/// <summary>A new entity below the parent's entity, named after its metaclass and number.</summary>
		public static Entity Create(Element objParent, string sMetaclass, Entity objTemplate)
		{
			if (!CanCreate(objParent, sMetaclass))
				return null;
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
		/// collection), below the parent's reference when the parent is one on that diagram.</summary>
		public static Entity Create(int nParentId, string sMetaclass, int nDiagramId, Entity objTemplate)
		{
			Element parent = Model.findElement(nParentId);
			Model.BeginTransaction();
			try
			{
				Entity entity = Create(parent, sMetaclass, objTemplate);
				if (entity != null)
					Show(entity, parent as Reference, nDiagramId);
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
				Entity link = Model.addLink(EntityOf(Model.findElement(nContextId)), sMetaclass, client, supplier);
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

		private static void Show(Entity objEntity, Reference objParent, int nDiagramId)
		{
			Entity diagramEntity = EntityOf(Model.findElement(nDiagramId));
			ReferenceCollectionEnumeration diagrams = diagramEntity == null ? null : diagramEntity.childReferenceCollections();
			if (diagrams == null || !diagrams.hasMoreElements())
				return;
			ReferenceCollection diagram = diagrams.next();
			Reference parent = objParent != null && ModelSearchHelper.FindDiagramForReference(objParent) == diagram ? objParent : null;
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
}
