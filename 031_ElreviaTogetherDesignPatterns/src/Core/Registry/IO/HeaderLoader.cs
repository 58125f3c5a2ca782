/*
 * Reads a pattern's header attributes from the first "patternheader" element of an XML file.
 * Values beginning with "$" are resolved through a properties file named after that XML file.
 */
using System;
using System.Collections;
using Elrevia.Together.Core.Util.XmlUtil;

namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	/// <summary>
	/// Summary description for HeaderLoader.
	/// </summary>
	internal class HeaderLoader : Header
	{
		//fields
		Hashtable      m_objPropsTable;
		Hashtable      m_objHeaderAttributes = new Hashtable();
		
		//constructor
		public HeaderLoader() 
		{
		}
		
		public bool Load( string sFileName )
		{
			bool boIsOk = false;
			try
			{
				// For "Observer.xml" the properties base is "Observer", so Observer.properties or
				// a language variant is used; Load returns true only when a header element is
				// found, and any exception gives false.
				string sBaseName = sFileName.Substring( 0, sFileName.LastIndexOf("."));
				m_objPropsTable = new ExtendedProperties(sBaseName);
				
				XDocument doc = new XDocument( sFileName );
				XDocNodes headerNodes = doc.Root.GetChilds("patternheader");
				if( headerNodes.Count > 0 )
				{
					XDocNode header = headerNodes[0] as XDocNode;
					header.CollectProperties("value", m_objHeaderAttributes );
					boIsOk = true;
				}
			}
			catch( Exception )
			{
			}
			return boIsOk;
		}
		
		public string GetProperty( string sName )
		{
			string propValue = "";
			// An absent name gives ""; a "$" value with no matching key, looked up including the
			// "$", is returned unchanged.
			if( m_objHeaderAttributes.ContainsKey(sName) )
			{
				propValue = m_objHeaderAttributes[sName] as string;
				if( propValue != null && 
					 propValue.StartsWith("$") &&
					 m_objPropsTable.Contains(propValue)
					)
				{ 
					propValue = m_objPropsTable[propValue] as string; 
				}
			}
			return propValue;
		}
	}
}
