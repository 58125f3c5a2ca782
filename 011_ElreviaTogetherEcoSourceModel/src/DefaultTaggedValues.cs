/*
 * Loads tagged-value definitions once from an XML file in the IDE's bin directory and keeps one
 * table per UML metaclass name, each mapping a tag to its TaggedValueDefinition. If the file, its
 * TagDefinitions root or its MetaClasses element is missing, a message box is shown and the tables
 * stay empty.
 */
using System;
using System.IO;
using System.Xml;
using Elrevia.Studio.ToolsAPI;


namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for DefaultTaggedValues.
	/// </summary>
	public class DefaultTaggedValues
	{
		/// <summary>
		/// Maps a metaclass name such as "Class" or "Package" to a Hashtable of tag to
		/// TaggedValueDefinition.
		/// </summary>
		private System.Collections.Hashtable m_TaggedValues = new System.Collections.Hashtable();

		public DefaultTaggedValues()
		{
			IOTAService service = (IOTAService)Elrevia.Studio.ToolsAPI.ElreviaIDE.GetService(typeof(Elrevia.Studio.ToolsAPI.IOTAService));
			string path = Path.Combine(service.BinDirectory, "EcoTaggedValues.xml");
			if (File.Exists(path))
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(path);
				XmlElement root = doc["TagDefinitions"];
				if (root != null)
				{
					XmlElement metaclasses = root["MetaClasses"];

					if (metaclasses != null)
					{
						// A metaclass absent from the file gets no table here; GetDefinitions
						// creates an empty one when asked.
						InterpretNode(metaclasses["Class"], "Class");
						InterpretNode(metaclasses["Attribute"], "Attribute");
						InterpretNode(metaclasses["Operation"], "Operation");
						InterpretNode(metaclasses["Association"], "Association");
						InterpretNode(metaclasses["AssociationEnd"], "AssociationEnd");
						InterpretNode(metaclasses["Package"], "Package");
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(EcoSourceModelResources.GetString("sXmlMetaClassesError"));
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(EcoSourceModelResources.GetString("sXmlTagDefinitionsError"));
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(EcoSourceModelResources.GetString("sXmlOpenError", path));
			}
		}

		private void InterpretNode(XmlElement node, string metatype)
		{
			if (node != null)
			{
				System.Collections.Hashtable table = GetDefinitions(metatype);
				// Every child of the metaclass element must be an element. A missing tag, type or
				// default attribute becomes an empty string, and a tag repeated under one
				// metaclass makes Hashtable.Add throw.
				foreach (XmlElement tagdef in node.ChildNodes)
				{
					TaggedValueDefinition tvd = new TaggedValueDefinition(tagdef.GetAttribute("tag"),
						tagdef.GetAttribute("type"), tagdef.GetAttribute("default"));
					table.Add(tvd.Tag, tvd);
				}
			}
		}

		public System.Collections.Hashtable GetDefinitions(string metatype)
		{
			// Never returns null: an unknown metatype gets a new empty table, which is stored so
			// that later additions to it persist.
			System.Collections.Hashtable retval = (System.Collections.Hashtable)m_TaggedValues[metatype];
			if (retval == null)
			{
				retval = new System.Collections.Hashtable();
				m_TaggedValues.Add(metatype, retval);
			}
			return retval;
		}

		/// <summary>
		/// Created during type initialization, so the file is read before Instance first returns.
		/// </summary>
		private static DefaultTaggedValues m_Instance = new DefaultTaggedValues();
		public static DefaultTaggedValues Instance
		{
			get { return m_Instance; }
		}
	}
}
