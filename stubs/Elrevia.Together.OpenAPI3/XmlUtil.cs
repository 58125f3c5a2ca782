// Stand-in for the modelling host's XML helper module (Elrevia.Together.Core.Util.XmlUtil): an XML file
// read into a document (or started with the given root element when there is no such file) and written
// back, over System.Xml.
using System.Collections;
using System.IO;
using System.Xml;

namespace Elrevia.Together.Core.Util.XmlUtil
{
	public class XDocument
	{
		private readonly XmlDocument m_document = new XmlDocument();
		private readonly string m_fileName;

		public XDocument(string sFileName, string sRootName)
		{
			m_fileName = sFileName;
			if (File.Exists(sFileName))
				m_document.Load(sFileName);
			else
				m_document.AppendChild(m_document.CreateElement(sRootName));
			Root = new XDocNode(m_document.DocumentElement);
		}

		/// <summary>An XML file that must be there.</summary>
		public XDocument(string sFileName) : this(sFileName, null)
		{
		}

		public XDocNode Root { get; private set; }

		public bool Save()
		{
			m_document.Save(m_fileName);
			return true;
		}

		/// <summary>Leaves the root element only, empty.</summary>
		public void Clear() { Root.Clear(); }
	}

	public class XDocNode
	{
		public XDocNode(XmlElement objElement) { NodeApi = objElement; }

		public XmlElement NodeApi { get; private set; }

		public string Name { get { return NodeApi.Name; } }

		/// <summary>The elements directly below the node.</summary>
		public XDocNodes GetChilds() { return new XDocNodes(NodeApi.SelectNodes("*")); }

		/// <summary>Removes everything below the node and its attributes.</summary>
		public void Clear() { NodeApi.RemoveAll(); }

		/// <summary>Puts each element directly below the node in the table: its name, and the value
		/// of its attribute of this name.</summary>
		public void CollectProperties(string sAttribute, Hashtable objTable)
		{
			foreach (XmlElement child in NodeApi.SelectNodes("*"))
				objTable[child.Name] = child.GetAttribute(sAttribute);
		}

		/// <summary>Every element of this name below the node, at any depth, in document order.</summary>
		public XDocNodes GetChilds(string sName) { return new XDocNodes(NodeApi.GetElementsByTagName(sName)); }

		public XDocNode AddNode(string sName)
		{
			return new XDocNode((XmlElement)NodeApi.AppendChild(NodeApi.OwnerDocument.CreateElement(sName)));
		}

		/// <summary>An empty string when the node has no such attribute.</summary>
		public string GetAttribute(string sName) { return NodeApi.GetAttribute(sName); }

		public string GetAttribute(string sName, string sDefault)
		{
			return NodeApi.HasAttribute(sName) ? NodeApi.GetAttribute(sName) : sDefault;
		}

		public void SetAttribute(string sName, string sValue) { NodeApi.SetAttribute(sName, sValue); }
	}

	public class XDocNodes
	{
		private readonly ArrayList m_nodes = new ArrayList();

		/// <summary>Holds the elements found when it was made, so removing one from the document
		/// leaves the others in place.</summary>
		internal XDocNodes(XmlNodeList objNodes)
		{
			foreach (XmlElement objElement in objNodes)
				m_nodes.Add(objElement);
		}

		public int Count { get { return m_nodes.Count; } }

		/// <summary>On, keeps only the elements directly below the parent.</summary>
		public void SetParentFilter(XDocNode objParent, bool bOn)
		{
			for (int i = m_nodes.Count - 1; bOn && i >= 0; i--)
				if (((XmlElement)m_nodes[i]).ParentNode != objParent.NodeApi)
					m_nodes.RemoveAt(i);
		}

		public XDocNode this[int nIndex] { get { return new XDocNode((XmlElement)m_nodes[nIndex]); } }
	}
}
