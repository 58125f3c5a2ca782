// Stand-in for the modelling host's model-basics module (Elrevia.Together.ModelBasics): the performer bases
// that plug-ins derive from (properties, creating nodes and links, listing child nodes and links, deleting,
// a link's participants, copy, cut and paste, references and reference collections), the design-model
// performers of diagrams, and the converter of property values. A base reads what the host put in the
// performer's input and hands its answer to the output; what a performer does is its subclass's.
using System;
using System.Collections;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.UniqueName;

namespace Elrevia.Together.ModelBasics.BasicPerformers
{
	public abstract class BasicPerformer : Performer
	{
		protected PerformerInput PerformerInput { get; private set; }
		protected PerformerOutput PerformerOutput { get; private set; }

		public bool canPerform(int nAction, PerformerInput objInput)
		{
			PerformerInput = objInput;
			return DoCanPerform(nAction);
		}

		public void perform(int nAction, PerformerInput objInput, PerformerOutput objOutput)
		{
			PerformerInput = objInput;
			PerformerOutput = objOutput;
			DoPerform(nAction);
		}

		public void afterPerform(UniqueName objUniqueName, int nId) { DoAfterPerform(objUniqueName, nId); }

		protected virtual bool DoCanPerform(int nAction) { return true; }
		protected virtual void DoPerform(int nAction) { }
		protected virtual void DoAfterPerform(UniqueName objUniqueName, int nId) { }
	}

	/// <summary>Reads (PERFORM_GET) and sets (PERFORM_SET) a property of the element; null read means
	/// the host's own value.</summary>
	public abstract class BasicPropertyPerformer : BasicPerformer
	{
		protected Element PropertyOwner { get { return (Element)PerformerInput.getData(PerformerMap.DATA_ELEMENT); } }
		private string PropertyName { get { return (string)PerformerInput.getData(PerformerMap.DATA_NAME); } }
		private string PropertyValue { get { return (string)PerformerInput.getData(PerformerMap.DATA_VALUE); } }

		protected override bool DoCanPerform(int nAction)
		{
			return nAction != PerformerMap.PERFORM_SET || DoCanSetValue(PropertyName, PropertyValue ?? "", PropertyOwner);
		}

		protected override void DoPerform(int nAction)
		{
			if (nAction == PerformerMap.PERFORM_GET)
				PerformerOutput.AsObject = DoGetValue(PropertyOwner, PropertyName);
			else if (nAction == PerformerMap.PERFORM_SET)
				PerformerOutput.AsObject = DoSetValue(PropertyName, PropertyValue ?? "", PropertyOwner);
		}

		protected virtual string DoGetValue(Element objElement, string sPropertyName) { return null; }
		protected virtual bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement) { return true; }
		protected virtual bool DoSetValue(string sPropName, string sPropValue, Element objElement) { return false; }
		protected virtual PropertyEnumeration DoProperties(Element objElement, string sPropertyName) { return null; }
		protected virtual bool DoCanAddProperty(Element objElement) { return false; }
		protected virtual Property DoAddProperty(Element objElement, string sName, string sValue) { return null; }

		/// <summary>The design-model element of a reference on a diagram.</summary>
		protected IDSElement FindDSElement(Reference objReference) { return new DSReferenceElement(objReference); }
	}

	/// <summary>The metaclass of an element a performer works on.</summary>
	public class ElementMetaInfo
	{
		public ElementMetaInfo(string sMetaclass) { TheMetaclass = sMetaclass; }

		public string TheMetaclass { get; private set; }
	}

	/// <summary>Creates a node below the parent (PERFORM_SET): the subclass sets the descriptor of what
	/// it made.</summary>
	public abstract class BasicCreateNodePerformer : BasicPerformer
	{
		private UniqueNameDescriptor m_descriptor;

		protected Entity Parent { get { return (Entity)PerformerInput.getData(PerformerMap.DATA_PARENT); } }
		protected PropertyMap Template { get { return (PropertyMap)PerformerInput.getData(PerformerMap.DATA_TEMPLATE); } }
		protected ElementMetaInfo ChildMetaInfo { get { return new ElementMetaInfo((string)PerformerInput.getData(PerformerMap.DATA_METACLASS)); } }

		protected void SetDescriptor(UniqueNameDescriptor objDescriptor) { m_descriptor = objDescriptor; }

		protected override bool DoCanPerform(int nAction) { return DoCanCreate(); }

		protected override void DoPerform(int nAction)
		{
			m_descriptor = null;
			DoCreate();
			PerformerOutput.AsObject = m_descriptor;
		}

		protected virtual bool DoCanCreate() { return true; }
		protected virtual void DoCreate() { }
	}

	/// <summary>Creates a link from the parent (its client) to the supplier whose id the template's
	/// "Supplier" holds.</summary>
	public abstract class BasicCreateLinkPerformer : BasicCreateNodePerformer
	{
		protected Element Client { get { return Parent; } }
		protected Element Supplier { get { return FindTemplateElement("Supplier"); } }
		protected ElementMetaInfo ClientMetaInfo { get { return Client == null ? null : new ElementMetaInfo(Client.getUniqueName().getMetaclass()); } }
		protected ElementMetaInfo SupplierMetaInfo { get { return Supplier == null ? null : new ElementMetaInfo(Supplier.getUniqueName().getMetaclass()); } }

		private Element FindTemplateElement(string sRole)
		{
			string sId = Template == null ? null : Template.getPropertyValue(sRole);
			int nId;
			return sId != null && int.TryParse(sId, out nId) ? ModelAccess.getInstance().findElement(nId) : null;
		}

		protected UniqueNameDescriptor CreateLinkUNDescriptor(string sMetaclass, string sName, Element objClient, Element objSupplier)
		{
			if (objClient == null || objSupplier == null)
				return null;
			UniqueNameDescriptor descriptor = new UniqueNameDescriptorAdapter(sMetaclass, sName, null, null);
			descriptor.getParticipants().Add("Client", objClient.getUniqueName().getID());
			descriptor.getParticipants().Add("Supplier", objSupplier.getUniqueName().getID());
			return descriptor;
		}
	}

	/// <summary>Lists the descriptors of the parent's child nodes (PERFORM_GET).</summary>
	public abstract class BasicChildNodesPerformer : BasicPerformer
	{
		private readonly ArrayList m_descriptors = new ArrayList();

		protected void AddDescriptor(UniqueNameDescriptor objDescriptor)
		{
			if (objDescriptor != null)
				m_descriptors.Add(objDescriptor);
		}

		protected override void DoPerform(int nAction)
		{
			m_descriptors.Clear();
			DoGet((Entity)PerformerInput.getData(PerformerMap.DATA_PARENT));
			PerformerOutput.AsObject = EnumerationConverter.CreateUniqueNameDescriptorEnumeration(new ArrayList(m_descriptors));
		}

		protected virtual void DoGet(Entity objEntity) { }
	}

	/// <summary>Lists the descriptors of the links that go out of the parent (PERFORM_GET).</summary>
	public abstract class BasicChildLinksPerformer : BasicChildNodesPerformer
	{
		protected bool SetLinkParticipants(UniqueNameDescriptor objDescriptor, Element objClient, Element objSupplier)
		{
			if (objDescriptor == null || objClient == null || objSupplier == null)
				return false;
			return objDescriptor.getParticipants().Add("Client", objClient.getUniqueName().getID())
				&& objDescriptor.getParticipants().Add("Supplier", objSupplier.getUniqueName().getID());
		}
	}

	/// <summary>Deletes the element (PERFORM_SET) when it may.</summary>
	public abstract class BasicDeletePerformer : BasicPerformer
	{
		private Element Element { get { return (Element)PerformerInput.getData(PerformerMap.DATA_ELEMENT); } }

		protected override bool DoCanPerform(int nAction) { return DoCanDelete(Element); }
		protected override void DoPerform(int nAction) { PerformerOutput.AsObject = DoDelete(Element); }

		protected virtual bool DoCanDelete(Element objElement) { return true; }
		protected virtual bool DoDelete(Element objElement) { return true; }
	}

	/// <summary>A link's participants: one replaced by another (PERFORM_SET); the role is the input's
	/// name, the old participant its element's, the new one its new element. (The model removes no
	/// participant: DoDeleteParticipant is for the modules to override.)</summary>
	public abstract class BasicLinkPerformer : BasicPerformer
	{
		protected Link TheLink { get { return (Link)PerformerInput.getData(PerformerMap.DATA_PARENT); } }
		private string Role { get { return (string)PerformerInput.getData(PerformerMap.DATA_NAME); } }
		private Element Participant { get { return (Element)PerformerInput.getData(PerformerMap.DATA_ELEMENT); } }
		private Element NewParticipant { get { return (Element)PerformerInput.getData(PerformerMap.DATA_NEW_ELEMENT); } }

		protected bool HasParticipant(string sRole, Element objElement)
		{
			ElementEnumeration participants = TheLink.participants(sRole);
			while (participants.hasMoreElements())
				if (participants.next() == objElement)
					return true;
			return false;
		}

		protected override bool DoCanPerform(int nAction)
		{
			return nAction != PerformerMap.PERFORM_SET || DoCanReplaceParticipant(Role, Participant, NewParticipant);
		}

		protected override void DoPerform(int nAction)
		{
			PerformerOutput.AsObject = DoReplaceParticipant(Role, Participant, NewParticipant);
		}

		protected virtual bool DoDeleteParticipant(string sRole, Element objParticipant) { return true; }
		protected virtual bool DoReplaceParticipant(string sRole, Element objOldParticipant, Element objNewParticipant) { return false; }
		protected virtual bool DoCanReplaceParticipant(string sRole, Element objOldParticipant, Element objNewParticipant) { return false; }
	}

	/// <summary>What may be copied or cut: the module's own rule.</summary>
	public abstract class BasicCopyCutPerformer : BasicPerformer
	{
		protected override bool DoCanPerform(int nAction)
		{
			return DoCustomCanCopyCut((IModelClipboardItem)PerformerInput.getData(PerformerMap.DATA_ELEMENT));
		}

		protected virtual bool DoCustomCanCopyCut(IModelClipboardItem objItem) { return true; }
	}

	public abstract class BasicPastePerformer : BasicPerformer
	{
	}

	/// <summary>A reference made on a diagram: the module adds to its design-model element.</summary>
	public abstract class BasicRefCreatePerformer : BasicPerformer
	{
		protected override void DoPerform(int nAction)
		{
			Reference reference = (Reference)PerformerInput.getData(PerformerMap.DATA_ELEMENT);
			AfterDoCreate(reference, (ReferenceCollection)PerformerInput.getData(PerformerMap.DATA_PARENT), new DSReferenceElement(reference), (PropertyMap)PerformerInput.getData(PerformerMap.DATA_TEMPLATE));
		}

		protected virtual void AfterDoCreate(Reference objReference, ReferenceCollection objRefCollection, IDSElement objNewDSElement, PropertyMap template) { }
	}

	/// <summary>A reference collection (diagram) made below the parent: its descriptor.</summary>
	public class BasicCreateRefCollectionPerformer : BasicCreateNodePerformer
	{
		protected override void DoCreate()
		{
			string sMetaclass = ChildMetaInfo.TheMetaclass;
			SetDescriptor(new UniqueNameDescriptorAdapter(sMetaclass, sMetaclass, null, null));
		}
	}

	public class BasicCreateRefCollectionPerformerFactory : PerformerFactory
	{
		public Performer createPerformer() { return new BasicCreateRefCollectionPerformer(); }
	}

	/// <summary>Property values to and from text.</summary>
	public class PropConverter
	{
		private static readonly PropConverter s_instance = new PropConverter();

		public static PropConverter getInstance() { return s_instance; }

		/// <summary>"1" or "0", the form the plug-ins write and compare.</summary>
		public string Bool2Str(bool bValue) { return bValue ? "1" : "0"; }

		/// <summary>"1", or "True" in any case (as a template may carry it), is true; anything else false.</summary>
		public bool Str2Bool(string sValue) { return "1".Equals(sValue) || bool.TrueString.Equals(sValue, StringComparison.OrdinalIgnoreCase); }

		/// <summary>The access names by the codes the model keeps them as ("0" public ... "4" private), the
		/// codes 008's signs (+ # -) and 010's visibility kinds read.</summary>
		private static readonly string[] s_access = { "public", "protected", "protected internal", "internal", "private" };

		/// <summary>An access name ("public", "protected internal"...) as the model keeps it: its code; any
		/// other text as it is.</summary>
		public string Access2Str(string sAccess)
		{
			int nCode = sAccess == null ? -1 : Array.IndexOf(s_access, sAccess.ToLowerInvariant());
			return nCode < 0 ? sAccess : nCode.ToString();
		}

		/// <summary>The access name of the model's code; a missing one is public, any other text as it is.</summary>
		public string Str2Access(string sValue)
		{
			int nCode;
			if (sValue == null || sValue.Length == 0)
				return "public";
			return int.TryParse(sValue, out nCode) && nCode >= 0 && nCode < s_access.Length ? s_access[nCode] : sValue;
		}
	}

	/// <summary>A reference's design-model element: its properties are the reference's own.</summary>
	internal class DSReferenceElement : IDSElement
	{
		private readonly Reference m_reference;

		internal DSReferenceElement(Reference objReference) { m_reference = objReference; }

		public string getProperty(string sName) { return m_reference.getPropertyValue(sName) ?? ""; }
		public void setProperty(string sName, string sValue) { m_reference.setPropertyValue(sName, sValue); }

		public bool IsShortcut
		{
			get { return bool.TrueString.Equals(m_reference.getPropertyValue("Shortcut")); }
			set { m_reference.setPropertyValue("Shortcut", value.ToString()); }
		}
	}
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
	using Elrevia.Together.ModelBasics.BasicPerformers;

	/// <summary>A diagram's properties: its own, as the design model keeps them.</summary>
	public class DMDiagramPropertyPerformer : BasicPropertyPerformer
	{
		protected override string DoGetValue(Element objElement, string sPropName) { return null; }
	}

	/// <summary>Names a diagram of the design model.</summary>
	public class DesignUniqueNameDescriptorAdapter : UniqueNameDescriptorAdapter
	{
		private readonly IDSDiagram m_diagram;

		public DesignUniqueNameDescriptorAdapter(IDSDiagram objDiagram) : this(objDiagram, objDiagram.getProperty("$metaclass"))
		{
		}

		public DesignUniqueNameDescriptorAdapter(IDSDiagram objDiagram, string sMetaclass) : base(sMetaclass, objDiagram.getProperty("$name"), null, null)
		{
			m_diagram = objDiagram;
		}

		/// <summary>The id of the element the diagram belongs to.</summary>
		public int AdditionalData { get; private set; }

		public void setAdditionalData(int nData) { AdditionalData = nData; }

		public override object getSourceCodeObject() { return m_diagram; }
	}
}
