// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), model namespaces: the host's
// model, kept in memory. Elements have a metaclass, a name, further properties and a parent; each has a
// unique name, whose text finds it again. Whoever plays the host (an example or a test) builds the model
// through MemoryModel.addElement and publishes it with ModelAccess.setInstance.
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public interface PropertyMap
	{
		/// <summary>Null for a property the element does not have; "$metaclass" and "$name" are
		/// the element's metaclass and name.</summary>
		string getPropertyValue(string sName);
	}

	public interface UniqueName
	{
		string getMetaclass();
	}

	public interface Element : PropertyMap
	{
		UniqueName getUniqueName();
		Element getParent();
	}

	public interface Model
	{
		/// <summary>Null when no element has this unique name.</summary>
		Element findElement(string sUniqueName);
	}

	public class ModelAccess
	{
		private static Model s_model;

		public static Model getInstance() { return s_model; }

		public static void setInstance(Model objModel) { s_model = objModel; }
	}
}

namespace Elrevia.Together.OpenAPI3.Model
{
	public class MemoryModel : Elements.Model
	{
		private readonly Hashtable m_elements = new Hashtable();
		private readonly Element m_root;
		private int m_lastId;

		/// <summary>The model's root, the parent of its projects.</summary>
		public MemoryModel()
		{
			m_root = new MemoryElement(this, null, "Model", "Model");
		}

		/// <summary>Adds an element under the given parent (the root when null).</summary>
		public Element addElement(Element objParent, string sMetaclass, string sName)
		{
			return new MemoryElement(this, objParent ?? m_root, sMetaclass, sName);
		}

		public Element findElement(string sUniqueName)
		{
			return sUniqueName == null ? null : m_elements[sUniqueName] as Element;
		}

		private class MemoryElement : Element, UniqueName
		{
			private readonly Hashtable m_properties = new Hashtable();
			private readonly Element m_parent;
			private readonly string m_text;

			internal MemoryElement(MemoryModel objModel, Element objParent, string sMetaclass, string sName)
			{
				m_parent = objParent;
				m_properties["$metaclass"] = sMetaclass;
				m_properties["$name"] = sName;
				m_text = sMetaclass + ":" + (++objModel.m_lastId);
				objModel.m_elements[m_text] = this;
			}

			public string getPropertyValue(string sName) { return m_properties[sName] as string; }

			public UniqueName getUniqueName() { return this; }

			public Element getParent() { return m_parent; }

			public string getMetaclass() { return (string)m_properties["$metaclass"]; }

			/// <summary>The unique name's text, which findElement takes.</summary>
			public override string ToString() { return m_text; }
		}
	}
}
