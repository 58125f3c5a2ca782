// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), model-extension namespaces: the
// performers that modules register for a metaclass (in a ModelExtensionProvider, under a condition: what
// is done, to which metaclass, below which parent's), the unique-name descriptors they answer with, and
// fully qualified names. The host asks a performer what it may do, has it do it, then creates or finds
// the model elements the descriptors stand for and tells the performer their ids (PerformerHost).
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.OpenAPI3.Model.Extension.Performers
{
	public interface Performer
	{
		bool canPerform(int nAction, PerformerInput objInput);
		void perform(int nAction, PerformerInput objInput, PerformerOutput objOutput);
		/// <summary>Called for each element the host made or found for a descriptor of the output.</summary>
		void afterPerform(UniqueName objUniqueName, int nId);
	}

	public interface PerformerFactory
	{
		Performer createPerformer();
	}

	/// <summary>What performers are registered for (ACTION_*), what they are asked to do (PERFORM_*),
	/// and where the input holds its data (DATA_*).</summary>
	public class PerformerMap
	{
		public const int ACTION_PROPERTIES = 1;
		public const int ACTION_CREATECHILD = 2;
		public const int ACTION_DELETE = 3;
		public const int ACTION_OPENNODECHILDS = 4;
		public const int ACTION_OPENLINKCHILDS = 5;
		public const int ACTION_OPENLINK = 6;
		public const int ACTION_CREATEREF = 7;
		public const int ACTION_LISTCHILDS = 8;
		public const int ACTION_CREATEREFCOLLECTION = 9;

		/// <summary>Read: a property's value, the children listed.</summary>
		public const int PERFORM_GET = 1;
		/// <summary>Change: a property set, an element created or deleted, a link's participant replaced.</summary>
		public const int PERFORM_SET = 2;

		public const int DATA_ELEMENT = 0;
		public const int DATA_PARENT = 1;
		public const int DATA_TEMPLATE = 2;
		public const int DATA_NAME = 3;
		public const int DATA_VALUE = 4;
		public const int DATA_METACLASS = 5;
		public const int DATA_NEW_ELEMENT = 6;
	}

	/// <summary>What a performer is registered for: the action, the element's metaclass and its
	/// parent's (null for any).</summary>
	public class PerformerCondition
	{
		public PerformerCondition(int nAction, string sMetaclass) : this(nAction, sMetaclass, null)
		{
		}

		public PerformerCondition(int nAction, string sMetaclass, string sParentMetaclass)
		{
			Action = nAction;
			Metaclass = sMetaclass;
			ParentMetaclass = sParentMetaclass;
		}

		public int Action { get; private set; }
		public string Metaclass { get; private set; }
		public string ParentMetaclass { get; private set; }

		public bool Matches(int nAction, string sMetaclass, string sParentMetaclass)
		{
			return Action == nAction && (Metaclass == null || Metaclass == sMetaclass) && (ParentMetaclass == null || ParentMetaclass == sParentMetaclass);
		}
	}

	public class PerformerInput
	{
		private readonly object[] m_data = new object[7];

		public object getData(int nIndex) { return m_data[nIndex]; }
		public void setData(int nIndex, object objData) { m_data[nIndex] = objData; }
	}

	public class PerformerOutput
	{
		public object AsObject { get; set; }
	}

	/// <summary>The host's side: the performer registered for an action on a metaclass by the modules
	/// loaded, and the model elements made or found for the descriptors a performer answers with.</summary>
	internal class PerformerHost
	{
		public static Performer Find(int nAction, string sMetaclass, string sParentMetaclass)
		{
			foreach (object loaded in Loaded())
			{
				ModelExtensionProvider provider = loaded as ModelExtensionProvider;
				PerformerFactory factory = provider == null ? null : provider.FindPerformerFactory(nAction, sMetaclass, sParentMetaclass);
				if (factory != null)
					return factory.createPerformer();
			}
			return null;
		}

		/// <summary>The property performer of the metaclass for a property its metadata declares, and for
		/// the name of every element the metadata describes.</summary>
		public static Performer FindForProperty(string sMetaclass, string sProperty)
		{
			foreach (object loaded in Loaded())
			{
				ModelExtensionProvider provider = loaded as ModelExtensionProvider;
				MetaData metaData = provider == null ? null : provider.FindMetaData(sMetaclass);
				if (metaData != null && (metaData.HasProperty(sProperty) || sProperty == "$name"))
					return Find(PerformerMap.ACTION_PROPERTIES, sMetaclass, null);
			}
			return null;
		}

		/// <summary>The model providers of the modules loaded, kept by the model.</summary>
		private static IEnumerable Loaded()
		{
			MemoryModel model = ModelAccess.getInstance() as MemoryModel;
			return model == null ? new object[0] : model.ModelProviders.Loaded();
		}

		public static PerformerInput Input(Element objElement, Entity objParent, PropertyMap objTemplate)
		{
			PerformerInput input = new PerformerInput();
			input.setData(PerformerMap.DATA_ELEMENT, objElement);
			input.setData(PerformerMap.DATA_PARENT, objParent);
			input.setData(PerformerMap.DATA_TEMPLATE, objTemplate);
			return input;
		}

		/// <summary>Has the performer do the action; its output.</summary>
		public static object Perform(Performer objPerformer, int nAction, PerformerInput objInput)
		{
			if (!objPerformer.canPerform(nAction, objInput))
				return null;
			PerformerOutput output = new PerformerOutput();
			objPerformer.perform(nAction, objInput, output);
			return output.AsObject;
		}
	}

	/// <summary>The model extension providers of the modules the module manager loaded since the model
	/// was made: those of each load (category 12: one module, message 1, or all, message 2), as the
	/// manager answers only the modules being loaded, and those it answers when they are asked for (a
	/// host that answers every module's).</summary>
	internal class ModelProviders : EventListener
	{
		private readonly ArrayList m_providers = new ArrayList();

		public ModelProviders()
		{
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(12, this);
		}

		public int Notify(TgEvent objEvent)
		{
			if (objEvent.Message == 1 || objEvent.Message == 2)
				Loaded();
			return 1;
		}

		public IEnumerable Loaded()
		{
			IEnumerator providers = ModuleManagerAccess.Manager == null ? null : ModuleManagerAccess.Manager.GetLoadedProviders("Module.ExtType.Model");
			while (providers != null && providers.MoveNext())
				if (!m_providers.Contains(providers.Current))
					m_providers.Add(providers.Current);
			return m_providers;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	/// <summary>The participants of a link a descriptor stands for: model ids by role.</summary>
	public class Participants
	{
		private readonly ArrayList m_roles = new ArrayList(), m_ids = new ArrayList();

		public bool Add(string sRole, int nId)
		{
			m_roles.Add(sRole);
			m_ids.Add(nId);
			return true;
		}

		public int Count { get { return m_roles.Count; } }
		public string getRole(int nIndex) { return (string)m_roles[nIndex]; }
		public int getId(int nIndex) { return (int)m_ids[nIndex]; }
	}

	/// <summary>Names an element a performer made or found: the host finds the model element by its
	/// unique name (the text getUin gives) or makes one of its metaclass and name.</summary>
	public interface UniqueNameDescriptor
	{
		string getMetaclass();
		string getName();
		void setName(string sName);
		string getUin();
		object getSourceCodeObject();
		bool IsEqual(UniqueNameDescriptor objOther);
		Participants getParticipants();
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils.UniqueName
{
	/// <summary>A descriptor of an element by metaclass, name, namespace and signature; its text is
	/// built from them, and it carries no source object.</summary>
	public class UniqueNameDescriptorAdapter : UniqueNameDescriptor
	{
		private readonly string m_metaclass, m_namespace, m_signature;
		private string m_name;
		private readonly Participants m_participants = new Participants();

		public UniqueNameDescriptorAdapter(string sMetaclass, string sName, string sNamespace, string sSignature)
		{
			m_metaclass = sMetaclass;
			m_name = sName;
			m_namespace = sNamespace;
			m_signature = sSignature;
		}

		public string getMetaclass() { return m_metaclass; }
		public virtual string getName() { return m_name; }
		public virtual void setName(string sName) { m_name = sName; }
		public virtual object getSourceCodeObject() { return null; }
		public Participants getParticipants() { return m_participants; }

		public virtual string getUin()
		{
			return m_metaclass + ":" + (m_namespace == null ? "" : m_namespace + ".") + getName() + m_signature;
		}

		public virtual bool IsEqual(UniqueNameDescriptor objOther)
		{
			return objOther != null && objOther.getUin() == getUin();
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils.FQName
{
	/// <summary>A fully qualified name: its parts (the names of the elements it runs through).</summary>
	public interface IFQName
	{
		string getAsText();
		IFQNamePersonalData getPersonalData();
	}

	public interface IFQNamePersonalData
	{
		int getFQNameCount();
		IFQName getFQName(int nIndex);
	}

	public interface IFQNHelper
	{
		/// <summary>Null for text that is no fully qualified name.</summary>
		IFQName FQNParse(string sText);
		/// <summary>The name of the descriptor's element below the parent, of nParts parts.</summary>
		IFQName CreateForChild(Element objParent, int nParts, UniqueNameDescriptor objChild);
	}

	/// <summary>Fully qualified names as the host writes them: the unique names of their parts joined by
	/// "|".</summary>
	public class FQNHelper : IFQNHelper, IFQName, IFQNamePersonalData
	{
		private readonly string[] m_parts;

		public FQNHelper() : this(new string[0])
		{
		}

		private FQNHelper(string[] parts) { m_parts = parts; }

		public IFQName FQNParse(string sText)
		{
			return string.IsNullOrEmpty(sText) ? null : new FQNHelper(sText.Split('|'));
		}

		public IFQName CreateForChild(Element objParent, int nParts, UniqueNameDescriptor objChild)
		{
			string[] parts = new string[nParts];
			parts[nParts - 1] = objChild.getUin();
			Element element = objParent;
			for (int i = nParts - 2; i >= 0 && element != null; i--, element = element.getParent())
				parts[i] = element.getUniqueName().getUin();
			return new FQNHelper(parts);
		}

		public string getAsText() { return string.Join("|", m_parts); }
		public IFQNamePersonalData getPersonalData() { return this; }
		public int getFQNameCount() { return m_parts.Length; }
		public IFQName getFQName(int nIndex) { return new FQNHelper(new string[] { m_parts[nIndex] }); }
	}
}
