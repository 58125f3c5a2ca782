using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;

namespace Elrevia.Together.DesignPatterns.Core.Template
{
	internal class TemplateHeader : Header
	{
		private Hashtable m_objProperties;
		private string m_sOwnerNamespaceName;
		private string m_sExtendName = "";

		public TemplateHeader(string name, string sFileName)
		{
			m_sOwnerNamespaceName = name;
			// For "a.b.member" the extension is "member"; with no dot, or a dot only at position
			// 0, it stays empty and only the common keys answer.
			int index = sFileName.LastIndexOf(".");
			if (index > 0)
			{
				m_sExtendName = sFileName.Substring(index + 1);
			}
		}

		/// <summary>
		/// Load pattern.xml
		/// </summary>
		/// <param name="sFileName">pattern.xml's path</param>
		/// <returns></returns>
		public bool Load(string sFileName)
		{			
            // Load always returns true; a bad file shows up only through ExtendedProperties.
            m_objProperties = new ExtendedProperties(sFileName);

			return true;
		}

        /// <summary>
        /// Returns null when the key is missing or the value is not a string.
        /// </summary>
        internal string GetValue(string name)
        {
            return m_objProperties[name] as string;
        }        
		
		/*
		 * This function returns items of pattern.xml
		 * 
		 * @param1 SName: item's name, in pattern.xml this is property's attribute: name="SName"
		 * @return it's property
		 * 
		 */
		public string GetProperty(string sName)
		{
			// These keys are answered the same for every extension; all other keys go to the
			// extension-specific lookup.
			switch(sName)
			{
				case "upid":
					return m_sOwnerNamespaceName;
				case "name":
					if (m_objProperties.ContainsKey("patternDisplayName"))
					{
						return m_objProperties["patternDisplayName"] as string;
					}
                    else
                    {
                        // When there is no "/", LastIndexOf gives -1, so the whole name is used;
                        // "a/Data_Access" becomes "Data Access".
                        int istart = m_sOwnerNamespaceName.LastIndexOf("/");
                        return m_sOwnerNamespaceName.Substring(istart + 1).Replace("_", " ");
                    }
				case "description":
					if (m_objProperties.ContainsKey("patternDescription"))
					{
						return m_objProperties["patternDescription"] as string;
					}
                    else
                    {
                        int istart = m_sOwnerNamespaceName.LastIndexOf("/");
                        return m_sOwnerNamespaceName.Substring(istart + 1).Replace("_", " ");
                    }
				case "language":
					return "C#";				
				case "goal":
					return "SourceCode";
				case "diagrams":
					return "Class Diagram,Package Diagram";
			}		
			
			// Any unknown extension, such as an empty one, answers "" for the remaining keys.
			switch (m_sExtendName)
			{
				case "member":
					return GetMemberProperty(sName);
				case "link":
					return GetLinkProperty(sName);
				case "cs":
					return GetClassProperty(sName);
			}			

			return "";
		}
		
		/* 
		 * we get the "containerMetaclasses" value from pattern.xml
		 * 
		 * @param1 SName, tell us the item's name in pattern.xml, we check for containerMetaclasses here
		 * @return containerMetaclasses' value of current file
		 *  
		 */
		private string GetMemberProperty(string sName)
		{
			switch(sName)
            {
                case "category":
                    return "Member";					
				case "containerMetaclasses":
					if (m_objProperties.Contains("containerMetaclasses"))
					{
						return m_objProperties["containerMetaclasses"] as string;
					}
					// Default when the file names no containers: members can go into classes and
					// interfaces.
					return "Class,Interface";
			}
			return "";			
		}

        /* 
         * we get the "containerMetaclasses" value from pattern.xml
         * 
         * @param1 SName, tell us the item's name in pattern.xml, we check for containerMetaclasses here
         * @return containerMetaclasses' value of current file
         *  
         */
		private string GetLinkProperty(string sName)
		{
			switch(sName)
            {
                case "category":
					return "Link";
				case "containerMetaclasses":
					if (m_objProperties.Contains("containerMetaclasses"))
					{
						return m_objProperties["containerMetaclasses"] as string;
					}
					return "Class";
			}
			return "";	
		}

        /* 
         * tell us the pattern is Class
         * 
         * @param1 SName, tell us the item's name in pattern.xml, we check for containerMetaclasses here
         * @return containerMetaclasses' value of current file
         *  
         */
		private string GetClassProperty(string sName)
		{
			switch(sName)
            {
                case "category":
                    return "Class";
				case "containerMetaclasses":
					if (m_objProperties.Contains("containerMetaclasses"))
					{
						return m_objProperties["containerMetaclasses"] as string;                        
					}
					// Default when the file names no containers: class templates can go into
					// projects, packages or classes.
					return "Project,Package,Class";
			}
			return "";	
		}
	}
}
